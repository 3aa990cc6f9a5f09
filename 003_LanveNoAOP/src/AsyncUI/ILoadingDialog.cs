/*
 * Extends the loading-view contract with a settable work-thread handler property.
 */
namespace LanveNo.AOP.AsyncUI
{
    public interface ILoadingDialog : ILoadingView
    {
        IWorkThreadHandler Handler { get; set; }
    }
}
