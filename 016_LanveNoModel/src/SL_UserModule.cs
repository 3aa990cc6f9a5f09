/*
 * Links a user's Guid to a module name, held in ModuelName. Neither value is validated.
 */
using System;

namespace LanveNo.Model
{
    public class SL_UserModule
    {
        private Guid _UserID;

        public Guid UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private string _ModuelName;

        public string ModuelName
        {
            get { return _ModuelName; }
            set { _ModuelName = value; }
        }
    }
}
