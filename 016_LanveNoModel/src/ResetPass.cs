/*
 * Holds the input for a password change: the old password, the new one entered twice, the user's
 * ID as a string, and a hash and salt. It has no logic, so comparing NewPass with RepeatNewPass
 * and deriving the hash from the password and salt fall to whatever code uses it.
 */
namespace LanveNo.Model
{
    /// 
    /// 密码实体
    /// 
  public   class ResetPass
    {
        private string _OldPass;

        public string OldPass
        {
            get { return _OldPass; }
            set { _OldPass = value; }
        }
        private string _NewPass;

        public string NewPass
        {
            get { return _NewPass; }
            set { _NewPass = value; }
        }
        private string _RepeatNewPass;

        public string RepeatNewPass
        {
            get { return _RepeatNewPass; }
            set { _RepeatNewPass = value; }
        }
        private string _UserID;

        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        private string _PasswordHash;

        public string PasswordHash
        {
            get { return _PasswordHash; }
            set { _PasswordHash = value; }
        }
        private string _PasswordSalt;

        public string PasswordSalt
        {
            get { return _PasswordSalt; }
            set { _PasswordSalt = value; }
        }
    }
}
