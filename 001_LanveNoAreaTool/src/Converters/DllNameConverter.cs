/*
 * Maps an equipment type's Dll value to its Name for WPF bindings, one way only. The lookup table
 * is filled lazily on the first Convert call from GetModelList("") and reused by that converter
 * instance afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using LanveNo.BLL;

namespace LanveNo.AreaTool.Converters
{
    public class DllNameConverter:IValueConverter
    {
        private Dictionary<string, string> m_Dic = null;
        public DllNameConverter()
        {
            this.m_Dic = null;
        }

        #region IValueConverter


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (this.m_Dic == null)
            {
                m_Dic = new Dictionary<string, string>();
                LanveNo.BLL.EquipmentType typeBll = new LanveNo.BLL.EquipmentType();
                List<LanveNo.Model.EquipmentType> list = typeBll.GetModelList("");
                foreach (LanveNo.Model.EquipmentType et in list)
                {
                    // Dictionary.Add throws ArgumentException if two records share a Dll value.
                    this.m_Dic.Add(et.Dll, et.Name);
                }
            }

            // Non-string input makes the cast throw, and a null value makes ContainsKey throw;
            // unknown Dll values yield an empty string.
            string dll = (string)value;
            if (this.m_Dic.ContainsKey(dll))
                return this.m_Dic[dll];
            else
                return string.Empty;
        }

        /// <summary>
        /// Because this throws, bindings using the converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
