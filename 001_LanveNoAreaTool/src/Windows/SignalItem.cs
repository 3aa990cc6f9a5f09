/*
 * Pairs a SignalInfo with a key and optional labels, and builds the text shown when the item is
 * turned into a string.
 */
using System;
using System.Windows.Controls;
using LanveNo.Controls;

namespace LanveNo.AreaTool.Windows
{
    public class SignalItem
    {
        public SignalInfo Signal { get; set; }

        public String Caption { get; set; }

        public String Key { get; set; }

        public String KeyDesc { get; set; }

        /// <summary>
        /// Null and empty Caption or KeyDesc are treated alike and left out; e.g. Key "A", KeyDesc
        /// "x", Caption "Go" gives "A(x) = Go", and without KeyDesc gives "A = Go".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Caption) && string.IsNullOrEmpty(KeyDesc))
                return Key;

            if (string.IsNullOrEmpty(Caption) && !string.IsNullOrEmpty(KeyDesc))
                return string.Format("{0}({1})", Key, KeyDesc);

            if (!string.IsNullOrEmpty(Caption) && string.IsNullOrEmpty(KeyDesc))
                return string.Format("{0} = {1}", Key, Caption);

            return string.Format("{0}({1}) = {2}", Key, KeyDesc, Caption);
        }
    }
}
