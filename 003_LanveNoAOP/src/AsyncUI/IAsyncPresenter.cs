namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 异步操作接口
    /// </summary>
    public interface IAsyncPresenter : ILoadingDialog
    {
        #region 属性定义

        /// <summary>
        /// 获取或者设置异步操作显示接口
        /// </summary>
        ILoadingView LoadingView { get; set; }

        #endregion
    }
}
