/*
 * Database tests for users and user groups with paged searches and stop flags, the system log and
 * operation logs built from rows in SysLogConfig, the SMS send log, offline files, equipment
 * document logs and maintenance schedules. Each test tags its rows with a random key from Key(),
 * so searches by that key find only its own rows and the expected counts stay exact. Each test
 * removes what it wrote at its end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    [Collection("Database")]
    public class UserLogTests
    {
        private readonly BLL.User users = new BLL.User();
        private readonly BLL.UserGroup groups = new BLL.UserGroup();
        private readonly BLL.SysLog logs = new BLL.SysLog();

        /// <summary>
        /// Twelve hex characters of a new Guid; searches use it as a substring of names.
        /// </summary>
        private static string Key() => Guid.NewGuid().ToString("N").Substring(0, 12);
        private static IEnumerable<DataRow> Rows(DataSet ds) => ds.Tables[0].Rows.Cast<DataRow>();

        [Fact]
        public void UsersAreKept()
        {
            string key = Key();
            var group = new Model.UserGroup { GroupName = "g" + key };
            Assert.True(groups.Add(group));
            var a = new Model.User { GroupID = group.GroupID, Name = "a" + key, UserName = "a" + key, Mobile = "13800000001", Email = "a@x.cn" };
            var b = new Model.User { GroupID = group.GroupID, Name = "b" + key, UserName = "b" + key, Mobile = " ", Email = "b@x.cn" };
            Assert.True(users.AddUser(a));
            // Both AddUser and Add are expected to store a user.
            Assert.True(users.Add(b));
            a.Tel = "010-1";
            Assert.True(users.Update(a));
            Assert.Equal("010-1", users.GetModel("a" + key).Tel);
            // Two users match the key, so the count is 2 while page 1 of size 1 holds one row.
            var search = new UserSearch { UserName = key, PageIndex = 1, PageSize = 1 };
            Assert.Equal(2, users.GetUserDataCount(search));
            DataRow row = Rows(users.GetPagedUserData(search)).Single();
            // User b is expected on the first page.
            Assert.Equal("b" + key, row["UserName"]);
            Assert.Equal("g" + key, row["GroupName"]);
            // The user's UpdateStop takes the bare id, while the group's UpdateStop below takes a
            // quoted id list.
            Assert.True(users.UpdateStop(new UpdateStop { ID = a.UserID, IsStop = 1 }));
            Assert.True(users.GetModel(a.UserID).IsStop);
            // IsStop_1 = 1 turns on the stop filter, so only the stopped user a is listed.
            Assert.Equal("a" + key, Rows(users.GetPagedUserData(new UserSearch { UserName = key, IsStop_1 = 1, IsStop = true })).Single()["UserName"]);
            users.GetMobilesAndEmail(group.GroupID.ToString(), true, out string mobiles, out string emails);
            // By group (true): b's mobile is a single space and is left out, while both e-mail
            // addresses are joined with a comma.
            Assert.Equal("13800000001|a@x.cn,b@x.cn", mobiles + "|" + emails);
            users.GetMobilesAndEmail(b.UserID.ToString(), false, out mobiles, out emails);
            // By user (false): the id is b's, whose blank mobile gives an empty string.
            Assert.Equal("|b@x.cn", mobiles + "|" + emails);
            Assert.True(users.Delete(a.UserID));
            // DeleteList takes a list of ids, each in single quotes.
            Assert.True(users.DeleteList("'" + b.UserID + "'"));
            Assert.False(users.Exists(b.UserID));
            Assert.True(groups.Delete(group.GroupID));
        }

        [Fact]
        public void AddingAUserNeedsAnExistingGroupAndAFreeLoginName()
        {
            var group = new Model.UserGroup { GroupName = "g" + Key() };
            groups.Add(group);
            var user = new Model.User { GroupID = group.GroupID, UserName = Key() };
            // AddEx returns -1 when the group does not exist, 1 on success and -2 when the login
            // name is already taken.
            Assert.Equal(-1, users.AddEx(new Model.User { GroupID = Guid.NewGuid(), UserName = user.UserName }));
            Assert.Equal(1, users.AddEx(user));
            Assert.Equal(-2, users.AddEx(new Model.User { GroupID = group.GroupID, UserName = user.UserName }));
            users.Delete(user.UserID);
            groups.Delete(group.GroupID);
        }

        [Fact]
        public void UserGroupsAreKept()
        {
            string key = Key();
            var group = new Model.UserGroup { GroupName = "g" + key, LoginPageID = Guid.NewGuid() };
            var other = new Model.UserGroup { GroupName = "h" + key };
            Assert.True(groups.Add(group));
            Assert.True(groups.Add(other));
            group.Remark = "r";
            Assert.True(groups.Update(group));
            Assert.Equal("r", groups.GetModel(group.GroupID).Remark);
            var search = new UserGroupSearch { GroupName = key, PageIndex = 1, PageSize = 1 };
            Assert.Equal(2, groups.GetUserGroupDataCount(search));
            Assert.Equal("h" + key, Rows(groups.GetPagedUserGroupData(search)).Single()["GroupName"]);
            // Stopping the other group leaves one group found by the stop filter.
            Assert.True(groups.UpdateStop(new UpdateStop { ID = "'" + other.GroupID + "'", IsStop = 1 }));
            Assert.Equal(1, groups.GetUserGroupDataCount(new UserGroupSearch { GroupName = key, IsStop_1 = 1, IsStop = true }));
            // GetGroupNameExist takes a name and a group id to skip; an empty or foreign id finds
            // the name.
            Assert.True(groups.GetGroupNameExist("g" + key, ""));
            Assert.True(groups.GetGroupNameExist("g" + key, other.GroupID.ToString()));
            // Skipping the group itself, its own name counts as free.
            Assert.False(groups.GetGroupNameExist("g" + key, group.GroupID.ToString()));
            var user = new Model.User { GroupID = group.GroupID, UserName = key };
            users.Add(user);
            // The user's group gives its LoginPageID as a string; an unknown user gives "".
            Assert.Equal(group.LoginPageID.ToString(), groups.GetUserMeunIDByUserID(user.UserID.ToString()));
            Assert.Equal("", groups.GetUserMeunIDByUserID(Guid.NewGuid().ToString()));
            users.Delete(user.UserID);
            Assert.True(groups.DeleteList("'" + group.GroupID + "','" + other.GroupID + "'"));
        }

        [Fact]
        public void SystemLogIsWrittenAndSearched()
        {
            Guid user = Guid.NewGuid();
            DateTime t = DateTime.Today;
            // Add returns a Guid, while AddEx returns a number that grows with each insert.
            Guid no = logs.Add(new Model.SysLog { UserID = user, Time = t, Content = "login", OperType = 1 });
            long first = logs.AddEx(new Model.SysLog { UserID = user, Time = t.AddSeconds(10), Content = "a", OperType = 2 });
            Assert.True(logs.AddEx(new Model.SysLog { UserID = user, Time = t.AddSeconds(20), Content = "b", OperType = 2 }) > first);
            Assert.Equal("login", logs.GetModel(no).Content);
            var search = new SysLogSearch { UserID = user, PageIndex = 2, PageSize = 2 };
            Assert.Equal(3, logs.GetSysLogBySearchCount(search));
            // Three entries at +0, +10 and +20 seconds; page 2 of size 2 holds only the oldest,
            // "login", so the newest come first.
            Assert.Equal("login", Rows(logs.GetSysLogBySearch(search)).Single()["Content"]);
            Assert.Equal(2, logs.GetSysLogBySearchCount(new SysLogSearch { UserID = user, OperType = 2 }));
            // The window from +5 to +15 seconds holds only entry "a" at +10.
            Assert.Equal(1, logs.GetSysLogBySearchCount(new SysLogSearch { UserID = user, StarTime = t.AddSeconds(5), EndTime = t.AddSeconds(15) }));
            Assert.True(logs.Delete(no));
            // Removes the two entries written by AddEx, whose numbers are quoted and comma-joined.
            Assert.True(logs.DeleteList(string.Join(",", logs.GetModelList("UserID='" + user + "'").Select(l => "'" + l.No + "'"))));
            Assert.Equal(0, logs.GetRecordCount("UserID='" + user + "'"));
        }

        /// <summary>
        /// Adds a SysLogConfig row with OperType 5 under a unique method name and returns that name
        /// for the log calls.
        /// </summary>
        private static string Configure(string format, string values, string logSql, string sqlParamter)
        {
            string method = "Test" + Key();
            Config.Sql("insert into [SysLogConfig](MethodName,OperType,LogFormat,ParamterValues,LogSql,SQLParamter) values (@p0,5,@p1,@p2,@p3,@p4)", method, format, values, logSql, sqlParamter);
            return method;
        }

        [Fact]
        public void OperationLogIsBuiltFromItsConfiguredFormat()
        {
            string key = Key();
            var group = new Model.UserGroup { GroupName = "g" + key };
            groups.Add(group);
            var moved = new Model.User { UserName = "u" + key, GroupID = group.GroupID };
            // Expected by the test: Who takes the passed user's UserName, and Group takes
            // GroupName from LogSql, whose @GroupID comes from the user's GroupID as named in
            // SQLParamter.
            string method = Configure("{Who} moved into {Group}", @"Who=P:\UserName;Group=F:GroupName", "select GroupName from UserGroup where GroupID=@GroupID", @"GroupID=\GroupID");
            Guid user = Guid.NewGuid();
            logs.WirteOpreationLogs(method, moved, user.ToString(), "host", "127.0.0.1", 1, out string error);
            Assert.Equal("", error);
            Model.SysLog log = logs.GetModelList("UserID='" + user + "'").Single();
            Assert.Equal("u" + key + " moved into g" + key, log.Content);
            // OperType comes from the configuration row, not from the call.
            Assert.Equal(5, log.OperType);
            Assert.Equal("127.0.0.1", log.ClientIP);
            // A method name with no configuration row yields no log entries.
            Assert.Empty(logs.BuildOpreationLogs("Test" + Key(), moved, user.ToString(), "", "", 1, out error));
            // A null object yields nothing and an error containing "param is null".
            Assert.Empty(logs.BuildOpreationLogs(method, null, user.ToString(), "", "", 1, out error));
            Assert.Contains("param is null", error);
            moved.GroupID = Guid.NewGuid();
            // With a GroupID that matches no group, LogSql returns no row and the error reports a
            // record count of zero.
            Assert.Empty(logs.BuildOpreationLogs(method, moved, user.ToString(), "", "", 1, out error));
            Assert.Contains("record count is zero", error);
            string unmatched = Configure("{Who} left", @"Who=P:\UserName;Group=F:GroupName", "", "");
            // The format has one placeholder but the values define two, which yields the "the
            // number of different" error.
            Assert.Empty(logs.BuildOpreationLogs(unmatched, moved, user.ToString(), "", "", 1, out error));
            Assert.Contains("the number of different", error);
            logs.Delete(log.No);
            groups.Delete(group.GroupID);
            Config.Sql("delete from [SysLogConfig] where MethodName in (@p0,@p1)", method, unmatched);
        }

        [Fact]
        public void SmsLogIsWrittenAndSearched()
        {
            var sms = new BLL.SmsSendLog();
            string phone = "139" + Key();
            DateTime t = DateTime.Today;
            int older = sms.Add(new Model.SmsSendLog { ReceiveNo = phone, SMSContent = "alarm 1", SendState = "0", CreateDate = t.AddMinutes(-2) });
            // Returned ids grow; AlarmNo is set only on the newer entry.
            int newer = sms.Add(new Model.SmsSendLog { ReceiveNo = phone, SMSContent = "alarm 2", SendState = "0", CreateDate = t, AlarmNo = Guid.NewGuid() });
            Assert.True(newer > older);
            Model.SmsSendLog read = sms.GetModel(older);
            Assert.Null(read.AlarmNo);
            read.SendState = "1";
            Assert.True(sms.Update(read));
            Assert.Equal("1", sms.GetModel(older).SendState);
            var search = new SmsSearch { ReceiveNo = phone, PageIndex = 2, PageSize = 1 };
            Assert.Equal(2, sms.GetSmsDataBySearchCount(search));
            // Two entries, page 2 of size 1, holds the older one, so the newest come first.
            Assert.Equal(older, Convert.ToInt32(Rows(sms.GetSmsDataBySearch(search)).Single()["ID"]));
            Assert.Equal(1, sms.GetSmsDataBySearchCount(new SmsSearch { ReceiveNo = phone, SMSContent = "alarm 2" }));
            // The window from -1 minute to t holds only the newer entry.
            Assert.Equal(1, sms.GetSmsDataBySearchCount(new SmsSearch { ReceiveNo = phone, StartTime = t.AddMinutes(-1), EndTime = t }));
            Assert.True(sms.Delete(older));
            Assert.True(sms.DeleteList(newer.ToString()));
            Assert.False(sms.Exists(newer));
        }

        [Fact]
        public void OfflineFilesAreKept()
        {
            var files = new BLL.OffLineFile();
            Guid city = Guid.NewGuid();
            // 3221225472 is above int.MaxValue (2147483647), so the round trip shows that the size
            // is kept as a 64-bit value.
            var file = new Model.OffLineFile { MenuID = city, FileType = 1, FilePath = "maps/" + Key() + ".7z", FileSize = 3221225472, Version = "md5a" };
            Guid id = files.Add(file);
            file.Version = "md5b";
            Assert.True(files.Update(file));
            Assert.Equal(3221225472, files.GetModel(id).FileSize);
            DataRow package = Rows(files.GetOfflinePackageData(1)).Single(r => r["FileID"].ToString() == id.ToString());
            // The package row gives the menu id under CityID, with the updated version.
            Assert.Equal(city.ToString() + " md5b", package["CityID"] + " " + package["Version"]);
            // The file has type 1, so asking for type 0 leaves it out.
            Assert.DoesNotContain(Rows(files.GetOfflinePackageData(0)), r => r["FileID"].ToString() == id.ToString());
            Assert.True(files.Delete(id));
            Assert.Null(files.GetModel(id));
        }

        [Fact]
        public void EquipmentDocumentLogsAreKept()
        {
            var docs = new BLL.EquipmentDocLog();
            string name = "doc" + Key();
            var doc = new Model.EquipmentDocLog { DocName = name, DocType = 2, EquipTypeID = Guid.NewGuid(), DocPath = "docs/a.pdf" };
            Guid id = docs.Add(doc);
            doc.ProcessMethod = "reset";
            Assert.True(docs.Update(doc));
            Model.EquipmentDocLog read = docs.GetModelList("DocName='" + name + "'").Single();
            Assert.Equal("reset", read.ProcessMethod);
            Assert.Equal(doc.EquipTypeID, read.EquipTypeID);
            Assert.Null(read.FaultTypeID);
            Assert.True(docs.Delete(id));
            Assert.False(docs.Exists(id));
        }

        [Fact]
        public void MaintenanceSchedulesAreKept()
        {
            var schedules = new BLL.MaintainSchedule();
            string key = Key();
            Guid type = Guid.NewGuid(), oil = Guid.NewGuid(), belt = Guid.NewGuid();
            // Two dictionary entries, oil and belt, under the maintenance type used as Pid.
            Config.Sql("insert into [CustomDictionary](DictionaryID,DictionaryName,Pid) values (@p0,'oil',@p2),(@p1,'belt',@p2)", oil, belt, type);
            var plan = new Model.MaintainSchedule { ScheduleName = "p" + key, IsValid = true, MaintainTypeID = type, BeginTime = DateTime.Today, EndTime = DateTime.Today.AddDays(2) };
            var save = new MaintainSaveData { Maintain = plan };
            save.Project.Add(new MaintainProjectCheck { ContentTypeID = oil, IsCheck = true });
            save.Project.Add(new MaintainProjectCheck { ContentTypeID = belt, IsCheck = false });
            Assert.True(schedules.SaveMaintenPlan(save));
            // Project items come back ordered by name, belt before oil, each with its check state.
            Assert.Equal("belt:False oil:True", string.Join(" ", schedules.GetMaintainProjectModel(plan.ScheduleID).Select(p => p.ContentTypeName + ":" + p.IsCheck)));
            Assert.True(schedules.Add(new Model.MaintainSchedule { ScheduleName = "q" + key, IsValid = true, EndTime = DateTime.Today }));
            var imported = new DataSet();
            imported.Tables.Add().Columns.Add("ScheduleName");
            imported.Tables[0].Rows.Add("r" + key);
            // An imported DataSet needs only a ScheduleName column.
            Assert.True(schedules.MaintenPlanImport(imported));
            // The plan, the one added directly and the imported one all match the key.
            Assert.Equal(3, schedules.GetMaintainScheduleData(new MaintainScheduleSearch { Schedulename = key, Scheduletype = 0 }).Tables[0].Rows.Count);
            // Of this test's three schedules, GetMaintainSchedule is expected to list only the
            // first plan.
            Assert.Equal("p" + key, Rows(schedules.GetMaintainSchedule()).Select(r => r["ScheduleName"].ToString()).Single(n => n.EndsWith(key)));
            plan.Content = "monthly";
            save.Project[1].IsCheck = true;
            // Saving the same data again updates the plan and the check states in place.
            Assert.True(schedules.SaveMaintenPlan(save));
            Assert.Equal("monthly", schedules.GetModel(plan.ScheduleID).Content);
            Assert.All(schedules.GetMaintainProjectModel(plan.ScheduleID), p => Assert.True(p.IsCheck));
            Assert.True(schedules.DeleteList(string.Join(",", schedules.GetModelList("ScheduleName like '%" + key + "'").Select(s => "'" + s.ScheduleID + "'"))));
            // Deleting the schedules also removes their project items.
            Assert.Empty(schedules.GetMaintainProjectModel(plan.ScheduleID));
            Config.Sql("delete from [CustomDictionary] where Pid=@p0", type);
        }
    }
}
