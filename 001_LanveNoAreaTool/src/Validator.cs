/*
 * Static helpers that test and read TextBox text as int or decimal, and select or read ComboBox
 * items by their Tag. The Is... methods use TryParse and return false on bad text, while the
 * Get...Nullable methods use Parse and so expect text already passed by the matching Is...OrNull
 * check. Empty text counts as valid and reads back as null.
 */
using System.Windows.Controls;

namespace LanveNo.AreaTool
{
    public abstract class Validator
    {
        #region Textbox 验证方法

        public static bool IsTextBoxInt(TextBox tb)
        {
            int i = 0;
            return int.TryParse(tb.Text, out i);
        }

        public static bool IsTextBoxIntOrNull(TextBox tb)
        {
            if(string.IsNullOrEmpty(tb.Text))
                return true;
            int i = 0;
            return int.TryParse(tb.Text, out i);
        }

        /// <summary>
        /// Both bounds are inclusive: with min 1 and max 10, "10" gives true, while "11" or "abc"
        /// gives false.
        /// </summary>
        public static bool IsTextBoxInt(TextBox tb, int min, int max)
        {
            int i = 0;
            if (!int.TryParse(tb.Text, out i))
            {
                return false;
            }

            return i >= min && i <= max;
        }

        public static int? GetTextBoxIntNullable(TextBox tb)
        {
            if (string.IsNullOrEmpty(tb.Text))
                return null;
            // Whitespace-only or non-numeric text makes int.Parse throw FormatException, and a
            // value beyond int's range throws OverflowException.
            return int.Parse(tb.Text);
        }

        /// <summary>
        /// 判断textbox中的输入值是否为小数
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        public static bool IsTextBoxDecimal(TextBox tb)
        {
            decimal i = 0;
            // Parsing follows the current culture, so whether "1.5" or "1,5" is accepted depends
            // on it.
            return decimal.TryParse(tb.Text, out i);
        }

        public static bool IsTextBoxDecimalOrNull(TextBox tb)
        {
            if (string.IsNullOrEmpty(tb.Text))
                return true;
            decimal i = 0;
            return decimal.TryParse(tb.Text, out i);
        }

        /// <summary>
        /// 获得textbox中的小数值
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        public static decimal? GetTextBoxDecimalNullable(TextBox tb)
        {
            if (string.IsNullOrEmpty(tb.Text))
                return null;
            return decimal.Parse(tb.Text);
        }

        #endregion

        #region Combobox验证方法

        /// <summary>
        /// 根据TAG设置Combobox的当前选中项
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="value"></param>
        public static void SetComboBoxValue(ComboBox cb, string value)
        {
            // Only the first item whose Tag text equals value is selected; if none match, the
            // current selection stays as it was. Items that are not ComboBoxItem make the loop's
            // cast throw.
            foreach (ComboBoxItem cbi in cb.Items)
            {
                if (cbi.Tag != null && cbi.Tag.ToString() == value)
                {
                    cbi.IsSelected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// A null value leaves the selection unchanged; otherwise the number is compared as text,
        /// so a Tag of "07" does not match 7.
        /// </summary>
        public static void SetComboBoxValue(ComboBox cb, int? value)
        {
            if(!value.HasValue)
            {
                return;
            }
            foreach (ComboBoxItem cbi in cb.Items)
            {
                if (cbi.Tag != null && cbi.Tag.ToString() == value.Value.ToString())
                {
                    cbi.IsSelected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// 返回combobox的当前选中项的TAG
        /// </summary>
        /// <param name="cb"></param>
        /// <returns></returns>
        public static string GetComboBoxValue(ComboBox cb)
        {
            // Yields null when nothing is selected or the item has no Tag; otherwise the Tag's
            // string form, e.g. an int Tag of 5 gives "5".
            if (cb.SelectedItem == null)
                return null;
            // Throws InvalidCastException if the selected item is not a ComboBoxItem.
            ComboBoxItem cbi = (ComboBoxItem)cb.SelectedItem;
            if (cbi.Tag == null)
                return null;
            return (string)cbi.Tag.ToString();
        }

        #endregion 
    }
}
