namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 异步操作显示接口
    /// </summary>
    public interface ILoadingView
    {
        /// <summary>
        /// 显示等待窗体
        /// </summary>
        void ShowLoading();

        /// <summary>
        /// 隐藏等待窗体
        /// </summary>
        void HideLoading();

        /// <summary>
        /// 显示进度
        /// </summary>
        void ShowProcess(int percentage);

        /// <summary>
        /// 显示进度文本
        /// </summary>
        void ShowStatus(string status);
    }
}
