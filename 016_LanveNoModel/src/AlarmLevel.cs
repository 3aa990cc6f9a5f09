/*
 * Serializable record for an alarm level: an int No, a name, colour text, a sound held as raw
 * bytes with its name, a remark, and a creation time.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// AlarmLevel 实体类
    /// </summary>
    [Serializable]
    public class AlarmLevel
    {
        #region Model
        private int _no = 0;
        private string _levelname;
        private string _levelcolor;
        /// <summary>
        /// The getter returns the stored array itself, so writing into the returned bytes changes
        /// this object's sound too.
        /// </summary>
        private byte[] _alarmsound;
        private string _soundname;
        private string _remark;
        /// <summary>
        /// Local DateTime.Now at construction; a later set or an object initializer overwrites it.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        public int No
        {
            set { _no = value; }
            get { return _no; }
        }
        public string LevelName
        {
            set { _levelname = value; }
            get { return _levelname; }
        }
        public string LevelColor
        {
            set { _levelcolor = value; }
            get { return _levelcolor; }
        }
        public byte[] AlarmSound
        {
            set { _alarmsound = value; }
            get { return _alarmsound; }
        }
        public string SoundName
        {
            set { _soundname = value; }
            get { return _soundname; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public DateTime CreateDate
        {
            set { _createdate = value; }
            get { return _createdate; }
        }
        #endregion Model
    }
}
