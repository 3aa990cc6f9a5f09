/*
 * Method attribute that Unity policy injection turns into a WorkThreadHandler call handler. The
 * handler is given the reportProgress flag and the order stored by the constructors, so its
 * settings are fixed when the attribute is declared.
 */
using System;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 工作线程扩张属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WorkThreadAttribute : HandlerAttribute
    {
        #region 构造方法

        /// <summary>
        /// 初始化一个<seealso cref="WorkThreadAttribute"/>类型的新实例
        /// </summary>
        /// <param name="reportProgress">指示该方法是否允许汇报进度</param>
        public WorkThreadAttribute(bool reportProgress)
        {
            this.reportProgress = reportProgress;
        }

        /// <summary>
        /// 初始化一个<seealso cref="WorkThreadAttribute"/>类型的新实例
        /// </summary>
        /// <param name="reportProgress">指示该方法是否允许汇报进度</param>
        /// <param name="order">执行顺序</param>
        public WorkThreadAttribute(bool reportProgress, int order)
            : this(reportProgress)
        {
            // The single-argument constructor never sets order, so it stays at the int default of
            // 0; only this overload sets it explicitly.
            this.order = order;
        }

        /// <summary>
        /// 初始化一个<seealso cref="WorkThreadAttribute"/>类型的新实例
        /// </summary>
        public WorkThreadAttribute()
            : this(false)
        {
            // A bare [WorkThread] therefore means no progress reporting and order 1.
            this.order = 1;
        }

        #endregion

        #region 方法定义

        public override ICallHandler CreateHandler(IUnityContainer container)
        {
            WorkThreadHandler handler = new WorkThreadHandler(this.reportProgress);
            // The ordering comes from the private order field, not from a value set through the
            // inherited Order property.
            handler.Order = this.order;

            return handler;
        }
        #endregion

        #region 属性定义

        /// <summary>
        /// Passed to every handler this attribute creates.
        /// </summary>
        bool reportProgress;
        /// <summary>
        /// 执行顺序
        /// </summary>
        int order;

        #endregion
    }
}
