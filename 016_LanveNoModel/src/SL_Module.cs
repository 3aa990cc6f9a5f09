/*
 * Describes one module: its name, an integer type, view-model and view type names, a language and
 * a caption. Each property wraps one field with no checks, and nothing here turns the type-name
 * strings into actual types.
 */
namespace LanveNo.Model
{
    public class SL_Module
    {
        private string _ModuleName;

        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; }
        }
        private int _ModuleType;

        public int ModuleType
        {
            get { return _ModuleType; }
            set { _ModuleType = value; }
        }
        /// <summary>
        /// Held as a string, so a misspelled type name is accepted when assigned.
        /// </summary>
        private string _ViewModelType;

        public string ViewModelType
        {
            get { return _ViewModelType; }
            set { _ViewModelType = value; }
        }
        private string _ViewType;

        public string ViewType
        {
            get { return _ViewType; }
            set { _ViewType = value; }
        }
        private string _Language;

        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        private string _ModuleCaption;

        public string ModuleCaption
        {
            get { return _ModuleCaption; }
            set { _ModuleCaption = value; }
        }
    }
}
