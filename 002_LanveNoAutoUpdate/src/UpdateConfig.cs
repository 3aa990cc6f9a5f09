namespace LanveNo.AutoUpdate
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// The root element name must stay UpdateConfig, or saved and downloaded files stop loading.
    /// </summary>
    [XmlRoot(ElementName = "UpdateConfig")]
    public class UpdateConfig
    {

        public string UpdateUrl;
        public string PackVersion;
        public string PackDesc;
        public bool EnForceMode;
        public bool SilentMode;

        /// <summary>
        /// Empty strings rather than null, so every field is written when saved.
        /// </summary>
        public UpdateConfig()
        {
            UpdateUrl = "";
            PackDesc = "";
            PackVersion = "";
            EnForceMode = false;
            SilentMode = false;
        }

        /** <summary>
         * Save this class to XML file.
         * </summary>
         * <param name="FileName">The xml file name and path to saving</param>
         * <returns>Return true if save successfully.</returns>
         */
        public bool SaveConfig(string FileName)
        {
            FileStream FS = null;

            try
            {
                // Create overwrites an existing file. A failed save can therefore leave it
                // truncated.
                FS = new FileStream(FileName, FileMode.Create);
                XmlSerializer Serializer = new XmlSerializer(typeof(UpdateConfig));
                XmlSerializerNamespaces names = new XmlSerializerNamespaces();
                names.Add("", ""); //这一行可忽略命名空间

                Serializer.Serialize(FS, this, names);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (FS != null)
                {
                    FS.Close();
                    FS.Dispose();
                }
            }
        }

        /** <summary>
         * Load a UpdateConfig class from a xml file.
         * </summary>
         * <param name="FileName">The xml file name and path to saving.</param>
         * <returns>Return null if load fail.</returns>
         */
        public static UpdateConfig LoadConfig(string FileName)
        {
            FileStream FS = null;

            try
            {
                FS = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                XmlSerializer Serializer = new XmlSerializer(typeof(UpdateConfig));

                System.Xml.XmlReader R = System.Xml.XmlReader.Create(FS);

                object o = Serializer.Deserialize(R);

                return (UpdateConfig)o;
            }
            catch
            {
                return null;
            }
            finally
            {
                // Runs on every path, so the file is never left open after a failed parse.
                if (FS != null)
                {
                    FS.Close();
                    FS.Dispose();
                }
            }

        }
    }
}
