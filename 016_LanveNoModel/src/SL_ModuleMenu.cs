/*
 * Holds one menu's Guid together with its display name and the name of its city, as three
 * independent properties.
 */
using System;

namespace LanveNo.Model
{
    public class SL_ModuleMenu
    {
        private Guid _MenuID;

        public Guid MenuID
        {
            get { return _MenuID; }
            set { _MenuID = value; }
        }
        private string _MenuName;

        public string MenuName
        {
            get { return _MenuName; }
            set { _MenuName = value; }
        }
        private string _CityName;

        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }
    }
}
