/*
 * Converts an EquipmentTemplate, which pairs one Equipment with an array of Signal, to and from
 * XML, either as an in-memory string or as a file. EquipmentTemplate exposes both members as
 * public read/write properties so XmlSerializer writes and reads them. EquipmentTemplateHelper
 * holds four static conversion methods. Each one builds a fresh XmlSerializer and catches every
 * exception, so failure reaches the caller only as null (the reads and the string write) or false
 * (the file write), never as a thrown exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using LanveNo.Model;

namespace LanveNo.AreaTool.Controls.Serialization
{
    /// <summary>
    /// 将设备模板对象类序列化（可递归）
    /// </summary>
    [Serializable]
    public class EquipmentTemplate
    {
        private Equipment _Equipment;
        public Equipment Equipment
        {
            get
            {
                return _Equipment;
            }
            set
            {
                _Equipment = value;
            }
        }

        private Signal[] _Signals;
        public Signal[] Signals
        {
            get
            {
                return _Signals;
            }
            set
            {
                _Signals = value;
            }
        }
    }


    /// <summary>
    ///模板序列化助手类
    ///</summary>
    public abstract class EquipmentTemplateHelper
    {
        /// <summary>
        ///反序列化为对象
        ///</summary>
        public static EquipmentTemplate Deserialize(string xml)
        {
            // A null or malformed string, a DTD in the input (DTD processing is prohibited and no
            // resolver is set), or XML whose root does not match EquipmentTemplate all throw
            // inside the try and come back as null, so null cannot tell these cases apart.
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    using (XmlReader xr = new XmlTextReader(sr) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                    {
                        XmlSerializer xx = new XmlSerializer(typeof(EquipmentTemplate));
                        return (EquipmentTemplate)xx.Deserialize(xr);
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///序列化为xml
        ///</summary>
        public static string Serialize(EquipmentTemplate et)
        {
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    using (XmlWriter xw = new XmlTextWriter(sw))
                    {
                        XmlSerializer xx = new XmlSerializer(typeof(EquipmentTemplate));
                        xx.Serialize(xw, et);
                    }
                    // The StringWriter is read only after the inner using has disposed the
                    // XmlWriter, which flushes its buffered output into it; reading inside that
                    // block could return truncated XML.
                    return sw.ToString();
                }
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        ///从XML序列化文件中反序列化为对象
        ///</summary>
        public static EquipmentTemplate DeserializeFromFile(string filePath)
        {
            try
            {

                // A missing or unreadable file fails the same way as bad XML and returns null.
                using (XmlReader xr = new XmlTextReader(filePath) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                {
                    XmlSerializer xx = new XmlSerializer(typeof(EquipmentTemplate));
                    return (EquipmentTemplate)xx.Deserialize(xr);
                }
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        ///序列化为xml文件
        ///</summary>
        public static bool SerializeToFile(string filePath, EquipmentTemplate et)
        {
            try
            {
                // FileMode.Create overwrites an existing file, so if serializing then throws,
                // false is returned but the old content has already been replaced.
                using (Stream stream = new FileStream(filePath, FileMode.Create))
                {
                    using (XmlWriter xw = new XmlTextWriter(stream, Encoding.UTF8))
                    {
                        XmlSerializer xx = new XmlSerializer(typeof(EquipmentTemplate));
                        xx.Serialize(xw, et);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
