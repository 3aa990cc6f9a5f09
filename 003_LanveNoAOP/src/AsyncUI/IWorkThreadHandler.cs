namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 工作线程扩张
    /// </summary>
    public interface IWorkThreadHandler
    {
        /// <summary>
        /// 报告进度
        /// </summary>
        void ReportProgress(int percentage);
    }
}
