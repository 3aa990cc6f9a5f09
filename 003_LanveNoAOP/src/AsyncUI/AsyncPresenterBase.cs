namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 异步操作基类
    /// </summary>
    public class AsyncPresenterBase : AOPObject, IAsyncPresenter
    {
        #region 属性定义

        /// <summary>
        /// May stay null; every display method below then does nothing.
        /// </summary>
        ILoadingView loadingView;
        /// <summary>
        /// 获取或者设置异步操作显示接口
        /// </summary>
        public ILoadingView LoadingView
        {
            get { return loadingView; }
            set { loadingView = value; }
        }

        IWorkThreadHandler handler;
        /// <summary>
        /// 设置和获取异步操作挂钩接口
        /// </summary>
        public IWorkThreadHandler Handler
        {
            get { return handler; }
            set { handler = value; }
        }

        #endregion

        #region 方法定义

        /// <summary>
        /// 显示等待窗体
        /// </summary>
        public void ShowLoading()
        {
            // With no view attached, screen logic still runs without a loading indicator.
            if (LoadingView == null)
                return;

            LoadingView.ShowLoading();
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="percentage">百分比</param>
        public void ShowProcess(int percentage)
        {
            if (LoadingView == null)
                return;

            LoadingView.ShowProcess(percentage);
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="status">进度文本</param>
        public void ShowStatus(string status)
        {
            if (LoadingView == null)
                return;

            LoadingView.ShowStatus(status);
        }

        /// <summary>
        /// 隐藏等待窗体
        /// </summary>
        public void HideLoading()
        {
            // The view is hidden before Binding so data is bound only after the wait display
            // closes.
            if (LoadingView != null)
                LoadingView.HideLoading();
            // Binding also runs when LoadingView is null, so subclasses without a view still get
            // this callback here.
            Binding();
        }

        /// <summary>
        /// 子类可以通过重写该方法以绑定数据
        /// </summary>
        protected virtual void Binding()
        {
        }

        #endregion
    }
}
