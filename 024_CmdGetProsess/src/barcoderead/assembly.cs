/*
 * Defines four event-argument types that carry values from whoever raises an event to its
 * handlers: a message with a color, a barcode string with a type and color, a bool status with a
 * type string, and four strings for added barcode data. Each class takes all its values in its
 * constructor and exposes them only through get-only properties, so a payload cannot change after
 * it is built. The classes share no state.
 */
using System;

namespace barcoderead
{
    //<!--信息显示事件程序-->
    public class DisplayMessageEvent : EventArgs
    {
        private System.Drawing.Color GetMessageColor;
        /// <summary>
        /// The empty-string initializer is always overwritten by the constructor, so a null
        /// argument reaches handlers as null, not as an empty string.
        /// </summary>
        private String GetMessageString = "";
        //建构子设定
        public DisplayMessageEvent(String getstring, System.Drawing.Color getcolor)
        {
            this.GetMessageString = getstring;
            this.GetMessageColor = getcolor;
        }
        public String getstring
        {
            get
            {
                return this.GetMessageString;
            }
        }
        public System.Drawing.Color getcolor
        {
            get
            {
                return this.GetMessageColor;
            }
        }
    }
    //<!--信息显示事件程序-->
    public class DisplayBarCodeMessageEvent : EventArgs
    {
        private System.Drawing.Color GetMessageColor;
        private String GetMessageType = "";
        private String GetBarCodeString = "";
        //建构子设定
        public DisplayBarCodeMessageEvent(String gettype, String getstring, System.Drawing.Color getcolor)
        {
            this.GetMessageType = gettype;
            this.GetBarCodeString = getstring;
            this.GetMessageColor = getcolor;
        }
        public String gettype
        {
            get
            {
                return this.GetMessageType;
            }
        }
        public String getstring
        {
            get
            {
                return this.GetBarCodeString;
            }
        }
        public System.Drawing.Color getcolor
        {
            get
            {
                return this.GetMessageColor;
            }
        }
    }
    //<!--设定TEXTBOX状态信息显示事件程序-->
    public class SetTestBoxStatusEvent : EventArgs
    {
        /// <summary>
        /// Pairs a flag with a type string; nothing here gives the string a meaning or checks its
        /// value, so any string is passed through.
        /// </summary>
        private bool GetTextStatus = false;
        private String GetButtonType = "";
        //建构子设定
        public SetTestBoxStatusEvent(bool getstatus, String gettype)
        {
            this.GetTextStatus = getstatus;
            this.GetButtonType = gettype;
        }
        public bool getstatus
        {
            get
            {
                return this.GetTextStatus;
            }
        }
        public String gettype
        {
            get
            {
                return this.GetButtonType;
            }
        }
    }
    //<!--增加BarCode数据事件程序-->
    class AddBarCodeDataEvent : EventArgs
    {
        /// <summary>
        /// With no access modifier this class is internal, so only code in the same assembly can
        /// create or handle it, unlike the three public classes above.
        /// </summary>
        private String InPutSN = "";
        private String ReadBlueAddr = "";
        private String ReadWIFIAddr = "";
        private String DataOperate = "";
        //建构子设定
        public AddBarCodeDataEvent(String getsn, String getblue, String getwifi, String gettype)
        {
            this.InPutSN = getsn;
            this.ReadBlueAddr = getblue;
            this.ReadWIFIAddr = getwifi;
            this.DataOperate = gettype;
        }
        public String getsn
        {
            get
            {
                return this.InPutSN;
            }
        }
        public String getblue
        {
            get
            {
                return this.ReadBlueAddr;
            }
        }
        public String getwifi
        {
            get
            {
                return this.ReadWIFIAddr;
            }
        }
        /// <summary>
        /// Returns the fourth constructor argument unchanged; no check limits it to particular
        /// values.
        /// </summary>
        public String gettype
        {
            get
            {
                return this.DataOperate;
            }
        }
    }
}
