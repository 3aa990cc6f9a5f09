/*
 * Base class for a worker that runs Run on its own background thread, controlled by a
 * lock-protected IsRunning flag. Start sets the flag and launches the thread. Stop only clears the
 * flag, so Run must watch IsRunning in order to return; Join then aborts the thread and drops it.
 */
using LanveNo.AOP;
using LanveNo.Utils;

namespace LanveNo.IOServerDll
{
    public abstract class Handler:AOPObject
    {
        private object m_Lock;
        private bool m_IsRunning;
        private System.Threading.Thread m_Thread;

        public Handler()
        {
            m_Lock = new object();
            m_IsRunning = false;
        }

        #region 启停

        public virtual void Start()
        {
            IsRunning = true;
            m_Thread = new System.Threading.Thread(Run);
            // A background thread, so it does not keep the process alive.
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public virtual void Stop()
        {
            IsRunning = false;
        }

        public virtual void Join()
        {
            try
            {
                // If Join is called before Start there is no thread; the resulting exception is
                // swallowed.
                m_Thread.Abort();
            }
            catch { }
            m_Thread = null;
        }

        #endregion

        public bool IsRunning
        {
            get
            {
                lock (m_Lock)
                {
                    return m_IsRunning;
                }
            }
            protected set
            {
                lock (m_Lock)
                {
                    m_IsRunning = value;
                }
            }
        }

        protected virtual void Run()
        {

        }
    }
}
