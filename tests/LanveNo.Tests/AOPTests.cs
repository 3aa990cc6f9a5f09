/*
 * Checks the policy-injection handlers against small probe classes. Each probe is built through
 * PolicyInjection, so its calls pass through the handlers named by its attributes. The tests then
 * assert on return values, thrown exceptions, log text read back through TestSetup, and which
 * thread ran the work. Logger is judged by the Sys and Perf logs, Authorization by the IsAuthority
 * flag or a missing IAuthorizationProvider, and WorkThread by a thread id and a counting loading
 * view.
 */
using System;
using System.Threading;
using LanveNo.AOP;
using LanveNo.AOP.AsyncUI;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Xunit;

namespace LanveNo.Tests
{
    [Logger]
    public class LoggedProbe : AOPObject
    {
        public int Add(int a, int b) { return a + b; }

        public void Slow(int delay) { Thread.Sleep(delay); }

        /// <summary>
        /// Still logged in Sys, but the tests expect no Perf timing entry for this method.
        /// </summary>
        [IgnorePerformance]
        public void SlowUntimed(int delay) { Thread.Sleep(delay); }

        /// <summary>
        /// Throws with an inner exception, so the test can check that the outer exception, not the
        /// inner one, reaches the caller and the log.
        /// </summary>
        public void Fail() { throw new InvalidOperationException("probe failed", new TimeoutException("inner")); }
    }

    [Authorization]
    public class GuardedProbe : AOPObject, IAuthorizationProvider
    {
        /// <summary>
        /// The provider flag the Authorization handler reads; while it is false, Run is refused.
        /// </summary>
        public bool IsAuthority { get; set; }

        public int Run() { return 1; }

        [IgnoreAuthorization]
        public int Free() { return 2; }
    }

    [Authorization]
    public class UnguardedProbe : AOPObject
    {
        public int Run() { return 1; }
    }

    public class WorkerProbe : AsyncPresenterBase
    {
        /// <summary>
        /// Sleeps briefly and returns the id of the thread it ran on, so the test can compare it
        /// with its own thread's id.
        /// </summary>
        [WorkThread]
        public int ThreadId() { Thread.Sleep(20); return Thread.CurrentThread.ManagedThreadId; }
    }

    public class LoadingViewProbe : ILoadingView
    {
        /// <summary>
        /// Counts ShowLoading calls; the other view methods do nothing.
        /// </summary>
        public int Shown;
        public void ShowLoading() { Shown++; }
        public void HideLoading() { }
        public void ShowProcess(int percentage) { }
        public void ShowStatus(string status) { }
    }

    public class AOPTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestSetup.Init runs before every test.
        /// </summary>
        public AOPTests()
        {
            TestSetup.Init();
        }

        [Fact]
        public void LoggerLogsCallsAndTimesSlowOnes()
        {
            LoggedProbe probe = PolicyInjection.Create<LoggedProbe>();
            Assert.Equal(5, probe.Add(2, 3));
            probe.Slow(40);
            // The same delay as Slow, so only [IgnorePerformance] separates their Perf entries.
            probe.SlowUntimed(40);

            string sys = TestSetup.ReadLog("Sys");
            Assert.Contains("LanveNo.Tests.LoggedProbe.Add method starting", sys);
            Assert.Contains("LanveNo.Tests.LoggedProbe.Add method end", sys);
            Assert.Contains("LanveNo.Tests.LoggedProbe.SlowUntimed method end", sys);
            string perf = TestSetup.ReadLog("Perf");
            Assert.Contains("Method=LanveNo.Tests.LoggedProbe.Slow;Interval=", perf);
            Assert.Contains("Parameters:delay=40", perf);
            Assert.DoesNotContain("SlowUntimed;Interval", perf);
        }

        [Fact]
        public void LoggerLogsAndRethrowsTheTargetsException()
        {
            LoggedProbe probe = PolicyInjection.Create<LoggedProbe>();
            var ex = Assert.Throws<InvalidOperationException>(() => probe.Fail());
            Assert.Equal("probe failed", ex.Message);
            Assert.Contains("method : LanveNo.Tests.LoggedProbe.Fail error:System.InvalidOperationException: probe failed", TestSetup.ReadLog("Sys"));
        }

        [Fact]
        public void AuthorizationRefusesWhileNotAuthorized()
        {
            GuardedProbe probe = PolicyInjection.Create<GuardedProbe>();
            var ex = Assert.Throws<UnauthorizedAccessException>(() => probe.Run());
            Assert.Equal("Authorization Failed", ex.Message);
            Assert.Equal(2, probe.Free());

            probe.IsAuthority = true;
            Assert.Equal(1, probe.Run());
        }

        [Fact]
        public void AuthorizationRefusesATargetWithoutProvider()
        {
            UnguardedProbe probe = PolicyInjection.Create<UnguardedProbe>();
            var ex = Assert.Throws<UnauthorizedAccessException>(() => probe.Run());
            Assert.Equal("Call Class Not Implement IAuthorizationProvider", ex.Message);
        }

        [Fact]
        public void WorkThreadRunsOffTheCallersThreadBehindTheLoadingView()
        {
            // Wrap intercepts an existing instance; the result is cast back to WorkerProbe so
            // LoadingView can be set on it.
            WorkerProbe probe = (WorkerProbe)PolicyInjection.Wrap(typeof(WorkerProbe), new WorkerProbe());
            LoadingViewProbe view = new LoadingViewProbe();
            probe.LoadingView = view;

            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, probe.ThreadId());
            // One [WorkThread] call shows the loading view exactly once.
            Assert.Equal(1, view.Shown);
        }
    }
}
