/*
 * Maps a string value, normally read from a data source, to one of eight images, Source0 through
 * Source7. Update reads the current value for Signal from DataSource and stores it in Value. The
 * Value property then fires the shared change callback, which picks the image. The same callback
 * is attached to every Source property, so replacing an image re-runs the choice at once. Values
 * that are not exactly one of the digits 0 to 7 show Source0.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;

namespace LanveNo.Controls
{
    public class DDiscreteImage:Image, IDynamic, ISystemModule
    {
        /// <summary>
        /// Signal supplies the equipment and signal ids that Update passes to GetData. It has no
        /// change callback, so a new signal takes effect only on the next Update.
        /// </summary>
        public static readonly DependencyProperty SignalProperty =
            DependencyProperty.Register("Signal", typeof(SignalInfo), typeof(DDiscreteImage), new PropertyMetadata(new SignalInfo()));
        /// <summary>
        /// Each SourceN is tied to the ValueChanged callback. Changing any of them re-runs the
        /// selection against the current Value, even when the changed image is not the one
        /// currently shown.
        /// </summary>
        public static readonly DependencyProperty Source0Property =
            DependencyProperty.Register("Source0", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source1Property =
            DependencyProperty.Register("Source1", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source2Property =
            DependencyProperty.Register("Source2", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source3Property =
            DependencyProperty.Register("Source3", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source4Property =
            DependencyProperty.Register("Source4", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source5Property =
            DependencyProperty.Register("Source5", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source6Property =
            DependencyProperty.Register("Source6", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty Source7Property =
            DependencyProperty.Register("Source7", typeof(ImageSource), typeof(DDiscreteImage), new PropertyMetadata(null, ValueChanged));
        /// <summary>
        /// The default is the empty string, which falls through to Source0 once the selection runs.
        /// WPF raises the callback only when the stored value actually changes, so when Update
        /// reads the same string again, no work is done.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
           DependencyProperty.Register("Value", typeof(string), typeof(DDiscreteImage), new PropertyMetadata(string.Empty, ValueChanged));
        public static readonly DependencyProperty ModuleNameProperty =
           DependencyProperty.Register("ModuleName", typeof(string), typeof(DDiscreteImage), new PropertyMetadata(null));

        /// <summary>
        /// A constant name, the same for every instance whatever Signal or Value holds.
        /// </summary>
        public string DynamicName
        {
            get { return "离散图形"; }
        }
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Description("信号")]
        public SignalInfo Signal
        {
            get { return (SignalInfo)GetValue(SignalProperty); }
            set { SetValue(SignalProperty, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("0对应的图片")]
        public ImageSource Source0
        {
            get { return (ImageSource)GetValue(Source0Property); }
            set { SetValue(Source0Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("1对应的图片")]
        public ImageSource Source1
        {
            get { return (ImageSource)GetValue(Source1Property); }
            set { SetValue(Source1Property, value); }
        }
        [System.ComponentModel.Description("2对应的图片")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ImageSource Source2
        {
            get { return (ImageSource)GetValue(Source2Property); }
            set { SetValue(Source2Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("3对应的图片")]
        public ImageSource Source3
        {
            get { return (ImageSource)GetValue(Source3Property); }
            set { SetValue(Source3Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("4对应的图片")]
        public ImageSource Source4
        {
            get { return (ImageSource)GetValue(Source4Property); }
            set { SetValue(Source4Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("5对应的图片")]
        public ImageSource Source5
        {
            get { return (ImageSource)GetValue(Source5Property); }
            set { SetValue(Source5Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("6对应的图片")]
        public ImageSource Source6
        {
            get { return (ImageSource)GetValue(Source6Property); }
            set { SetValue(Source6Property, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("7对应的图片")]
        public ImageSource Source7
        {
            get { return (ImageSource)GetValue(Source7Property); }
            set { SetValue(Source7Property, value); }
        }
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }
        /// <summary>
        /// A plain property with no notification. Assigning it does not trigger a read; the next
        /// Update call does.
        /// </summary>
        public IDynamicDataSource DataSource {get; set;}
        /// <summary>
        /// PropertyMetadata needs a static callback. This one casts the sender back to the owning
        /// instance and forwards to the instance method. The cast holds because the callback is
        /// registered only on properties owned by DDiscreteImage.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DDiscreteImage ddImage = (DDiscreteImage)d;
            ddImage.ValueChanged();
        }
        /// <summary>
        /// Exact string comparisons, checked in order from 0 to 7. For example, "3" selects
        /// Source3, while "03", " 3", "8", "" or null all reach the final branch and show Source0,
        /// the same image as "0". A null SourceN is passed on as it is.
        /// </summary>
        private void ValueChanged()
        {
            if (Value == "0")
                GifHelper.SetAnimatedSource(this, Source0);
            else if (Value == "1")
                GifHelper.SetAnimatedSource(this, Source1);
            else if (Value == "2")
                GifHelper.SetAnimatedSource(this, Source2);
            else if (Value == "3")
                GifHelper.SetAnimatedSource(this, Source3);
            else if(Value == "4")
                GifHelper.SetAnimatedSource(this, Source4);
            else if (Value == "5")
                GifHelper.SetAnimatedSource(this, Source5);
            else if (Value == "6")
                GifHelper.SetAnimatedSource(this, Source6);
            else if (Value == "7")
                GifHelper.SetAnimatedSource(this, Source7);
            else
                GifHelper.SetAnimatedSource(this, Source0);

        }
        /// <summary>
        /// Reads through DataSource with Signal's ids and assigns the result to Value. The image is
        /// selected again only if the string differs from the previous one. With no DataSource the
        /// image stays as it is.
        /// </summary>
        public void Update()
        {
            if (DataSource != null)
            {
                Value = DataSource.GetData(Signal.EquipmentId, Signal.SignalId);
            }
        }
    }
}
