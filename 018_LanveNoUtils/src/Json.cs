/*
 * Wraps Json.NET serialization. Strings are parsed into a Hashtable, an arbitrary type or an
 * XmlNode, and Hashtables or any object are written back to JSON text. Each method builds its own
 * JsonSerializer and reads from or writes to an in-memory string, so the methods share no state
 * and can be called in any order.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LanveNo.Utils
{
    /// <summary>
    /// [Newtonsoft.Json Json.net]
    /// 封装Json操作类
    /// </summary>
    public class Json
    {
        /// <summary>
        /// 将合法的Json字符串转换到Hashtable
        /// </summary>
        /// <param name="strJson">合法的Json字符串</param>
        /// <returns>Hashtable</returns>
        public static Hashtable JsonStringToHashtable(string strJson)
        {
            Hashtable ht = null;
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                StringReader sr = new StringReader(strJson);
                // Reads the whole string through a JsonTextReader and casts the result to
                // Hashtable. A null strJson makes the StringReader constructor throw, and that
                // exception is rethrown to the caller.
                ht = (Hashtable)serializer.Deserialize(new JsonTextReader(sr), typeof(Hashtable));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ht;
        }

        /// <summary>
        /// 将合法的Json字符串转换到<T>对象
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="strJson">合法的Json字符串</param>
        /// <returns></returns>
        public static T JsonStringTo<T>(string strJson)
        {
            // Unlike JsonStringToHashtable, a null string does not throw here: it returns
            // default(T), which is null for reference types.
            if (strJson == null)
            {
                return default(T);
            }

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                StringReader sr = new StringReader(strJson);
                return (T)serializer.Deserialize(new JsonTextReader(sr), typeof(T));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Hashtable数据结构转换到Json字符串
        /// </summary>
        /// <param name="ht">哈希表</param>
        /// <returns>json字符串</returns>
        public static string HashtableToJsonString(Hashtable ht)
        {
            string strJson = "";
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                StringWriter sw = new StringWriter();
                serializer.Serialize(new JsonTextWriter(sw), ht);
                strJson = sw.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strJson;
        }

        /// <summary>
        /// Uses the same steps as HashtableToJsonString, for any object graph, and returns the JSON
        /// text collected in the StringWriter.
        /// </summary>
        public static string ObjToJsonString(Object obj)
        {
            string strJson = "";
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                StringWriter sw = new StringWriter();
                serializer.Serialize(new JsonTextWriter(sw), obj);
                strJson = sw.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strJson;
        }

        public static XmlNode DeserializeXmlNode(string json, string deserializeRootElementName)
        {
            JsonTextReader reader = new JsonTextReader(new StringReader(json));
            // Moves the reader onto the first token, because ReadJson expects to be positioned on
            // the value it converts.
            reader.Read();
            XmlNodeConverter converter = new XmlNodeConverter();
            // A root element name lets JSON with several top-level properties become one XML
            // document, so {"a":1,"b":2} with "root" gives <root><a>1</a><b>2</b></root>. Null
            // leaves the converter's default setting.
            if (deserializeRootElementName != null)
                converter.DeserializeRootElementName = deserializeRootElementName;
            XmlNode node = (XmlNode)converter.ReadJson(reader, typeof(XmlDocument), null, new JsonSerializer());
            return node;
        }
    }
}
