/*
 * Extends SmartUser with a single IsCheck flag, which is false until set.
 */
namespace LanveNo.Model
{
    public class SL_UserCheck : SmartUser
    {
        private bool _IsCheck;

        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }
    }
}
