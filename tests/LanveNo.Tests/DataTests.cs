/*
 * Runs BLL and DBUtility code against the database. It covers cascading deletes of a link's
 * devices and signals, system parameters read with a typed default, and a TableDataMonitor polling
 * a filtered CommResource query. Rows are tagged with fresh Ids or project codes so the tests
 * don't see each other's data. Each test removes what it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LanveNo.DBUtility;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// xUnit doesn't run tests in the same collection in parallel with each other.
    /// </summary>
    [Collection("Database")]
    public class DataTests
    {
        [Fact] // the delete dialogs' counts, then a link deleted with what is beneath it
        public void LinkIsDeletedWithItsDevicesAndSignals()
        {
            var links = new LanveNo.BLL.CommResource();
            var devices = new LanveNo.BLL.Equipment();
            var signals = new LanveNo.BLL.Signal();
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource());
                var device = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "1");
                var signal = config.Signal(device, "0", true);
                // the device editor's address check: taken on the link, but not by the device itself
                Assert.True(devices.Exists(link.Id, "1"));
                Assert.False(devices.Exists(device.Id, link.Id, "1"));
                Assert.Equal(device.Id, devices.GetModelListByCommResource(link.Id).Single().Id);
                Assert.Equal(1, devices.GetCountByCommResource(link.Id));
                Assert.Equal(1, signals.GetCountByCommResource(link.Id));

                // Deleting the link also removes the device and signal beneath it, as the three
                // null reads confirm.
                Assert.True(links.Delete(link.Id));
                Assert.Null(links.GetModel(link.Id));
                Assert.Null(devices.GetModel(device.Id));
                Assert.Null(signals.GetModel(signal.No));
            }
        }

        [Fact]
        public void SystemParameterIsReadWithItsDefault()
        {
            var parameters = new LanveNo.BLL.SysParamter();
            string code = "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The code is new, so the given default comes back.
            Assert.Equal(5, parameters.GetParamterValue(code, 5));

            Assert.True(parameters.Add(new LanveNo.Model.SysParamter { ParamterCode = code, ParamterName = "test", ParamterValue = "2", CreateDate = DateTime.Now }));
            Assert.Equal(2, parameters.GetParamterValue(code, 0));
            Assert.True(parameters.UpdateSysParamters(new System.Collections.Hashtable { { code, "x" } }));
            // "x" is not a number, so the int read falls back to its default of 7, while the
            // string read returns "x" as stored.
            Assert.Equal(7, parameters.GetParamterValue(code, 7));
            Assert.Equal("x", parameters.GetParamterValue(code, ""));
            Assert.True(parameters.Delete(code));
        }

        [Fact] // what the IO server's following (IOServerFollowTests) doesn't show: the first poll is the baseline, a row leaving SQLWhere is deleted
        public void MonitorStartsFromItsBaselineAndReportsARowLeavingItsFilterAsDeleted()
        {
            string project = "monitor" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var links = new LanveNo.BLL.CommResource();
            var before = new LanveNo.Model.CommResource { Id = Config.NewId(), Name = "before", ProjectCode = project };
            links.Add(before);
            var events = new List<string>();
            // Polls CommResource by its Id key and RowVersion column, but only over rows with this
            // test's project code.
            var monitor = new TableDataMonitor("CommResource", "Id", "RowVersion", 200) { SQLWhere = "ProjectCode='" + project + "'" };
            // The three change arguments are joined with '|'. Both this handler and Wait lock
            // events, so adding and reading don't overlap.
            monitor.TableDataChanged += (s, i, u, d) => { lock (events) events.Add(i + "|" + u + "|" + d); };
            monitor.Start();
            try
            {
                // Several poll intervals pass with the row already present and no event is raised,
                // so the first poll only sets the baseline.
                Thread.Sleep(600);
                Assert.Empty(events);
                // Moving the row out of SQLWhere must be reported as "||" plus its Id, with only
                // the last argument filled.
                before.ProjectCode = "elsewhere";
                links.Update(before);
                Wait(events, "||" + before.Id);
                Assert.Single(events);
            }
            finally
            {
                // Stops polling and removes the row even if an assertion failed.
                monitor.Stop();
                links.Delete(before.Id);
            }
        }

        /// <summary>
        /// Checks up to 50 times, 100 ms apart, for about five seconds in all. It then fails
        /// through Assert.Contains, so the message lists the events seen.
        /// </summary>
        private static void Wait(List<string> events, string expected)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (events)
                    if (events.Contains(expected))
                        return;
                Thread.Sleep(100);
            }
            Assert.Contains(expected, events);
        }
    }
}
