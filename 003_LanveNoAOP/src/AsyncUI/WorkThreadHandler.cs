/*
 * Runs an intercepted method call on a BackgroundWorker thread while the calling thread waits, and
 * shows and hides a loading dialog when the call's target implements ILoadingDialog. The
 * configured handler passes each call to a fresh per-call copy. That copy starts the worker with
 * the invocation and pipeline delegate, registers itself as the dialog's Handler, polls IsBusy
 * every 10 ms, and then returns the result that worker_DoWork stored. With reportProgress true,
 * ReportProgress forwards percentages through the worker to the dialog's ShowProcess.
 */
using System;
using Microsoft.Practices.Unity.InterceptionExtension;
using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using System.Threading;

namespace LanveNo.AOP.AsyncUI
{
    /// <summary>
    /// 多线程后台处理
    /// </summary>
    [ConfigurationElementType(typeof(CustomCallHandlerData))]
    public class WorkThreadHandler : ICallHandler, IWorkThreadHandler
    {
        /// <summary>
        /// Fixed at construction and copied into each per-call instance, so copies set up progress
        /// reporting the same way.
        /// </summary>
        private readonly bool reportProgress;
        ILoadingDialog loadingForm;
        BackgroundWorker worker;
        IMethodReturn methodReturn;
        /// <summary>
        /// False on the configured instance and true on the copies made in Invoke; only copies
        /// create a worker.
        /// </summary>
        private bool servesOneCall;
       
        /// <summary>
        /// 构造函数
        /// </summary>
        public WorkThreadHandler(bool reportProgress)
        {
            this.reportProgress = reportProgress;
        } 

         

        #region ICallHandler Members

        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (getNext == null)
            {
                throw new ArgumentNullException("getNext");
            }

            if (!servesOneCall)
            {
                // Each call gets its own handler so worker, dialog and result stay with that call.
                WorkThreadHandler call = new WorkThreadHandler(reportProgress);
                call.servesOneCall = true;
                // Order is copied so the per-call copy keeps the configured position in the
                // pipeline.
                call.Order = Order;
                return call.Invoke(input, getNext);
            }

            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            if (reportProgress)
            {
                worker.WorkerReportsProgress = true;
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);

            }

            //异步处理
            worker.RunWorkerAsync(new object[] { input, getNext });  

            // Targets that do not implement ILoadingDialog run without a dialog, and loadingForm
            // stays null.
            loadingForm = input.Target as ILoadingDialog;
           
            //显示loading dialog
            if (loadingForm != null)
            {
                // The dialog gets this per-call copy, so its ReportProgress calls reach this
                // call's worker.
                loadingForm.Handler = this;
                loadingForm.ShowLoading();
                 
            } 

            //阻塞调用线程，直到worker结束
            while (worker.IsBusy == true)
            {
                // Invoke returns only after IsBusy turns false, so methodReturn has by then been
                // set by worker_DoWork.
                Thread.Sleep(10);
               
            }
            
            // An exception returned by the next handler arrives inside this IMethodReturn and is
            // not thrown here.
            return methodReturn;
        }

        /// <summary>
        /// BackgroundWorker.ReportProgress throws InvalidOperationException when
        /// WorkerReportsProgress is false, that is when reportProgress was false.
        /// </summary>
        public void ReportProgress(int percentage)
        {
            worker.ReportProgress(percentage);
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The array order matches what Invoke packed: index 0 is the invocation, index 1 the
            // pipeline delegate.
            object[] args = e.Argument as object[];

            IMethodInvocation input = args[0] as IMethodInvocation;
            GetNextHandlerDelegate getNext = args[1] as GetNextHandlerDelegate;
            // getNext() yields the next handler or the target method, which here runs on the
            // worker thread.
            methodReturn = getNext()(input, getNext);
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            loadingForm.ShowProcess(e.ProgressPercentage);

        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (loadingForm != null)
            {
                 loadingForm.HideLoading();
               
            }
        }

        #endregion

        #region ICallHandler 成员


        public int Order { get; set; }

        #endregion
    }
}
