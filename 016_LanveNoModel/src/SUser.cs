/*
 * Carries a user returned from another system as simple values: the user key and SAdmin as
 * strings, and the user type as an int that reads 0 when not set.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// OA系统返回用户
    /// </summary>
    public class SUser
    {
        private string _userid;
        public string UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private string _sadmin;
        public string SAdmin
        {
            get { return _sadmin; }
            set { _sadmin = value; }
        }

        private int _usertype;
        public int UserType
        {
            get { return _usertype; }
            set { _usertype = value; }
        }
    }
}
