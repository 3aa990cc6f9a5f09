/*
 * Two plain holder classes pair a display name with an identifier, one as a nullable Guid and one
 * as text, and both return the name as their string form.
 */
using System;

namespace LanveNo.AreaTool.Windows
{
    public class ItemInfo
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        Guid? _id;
        public Guid? ID
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public override string ToString()
        {
            // Gives null if Name was never set.
            return Name;
        }
    }

    public class ItemTextInfo
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The identifier is stored as given, with no parsing or format check.
        /// </summary>
        string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
