/*
 * Exposes each call of IServiceMethod as a thin pass-through to a WCFBaseClient. Every method
 * forwards its one argument, or none, together with a string literal equal to its own method name.
 * It returns whatever the client call returns. Typed results come from Custom<T>, where T is the
 * method's return type. Most DataSet results come from QueryData, while a few use Custom<DataSet>
 * or QueryDataEx. The client set in the constructor is the only state, and every call goes through
 * it. No call has to come before another, and no method here keeps results or reuses them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.Protocol;
using LanveNo.AOP;
using LanveNo.Utils;
using System.Collections;
using System.ServiceModel;

namespace LanveNo.WCFShare
{
    /// <summary>
    /// The Logger attribute and the AOPObject base cover the whole class, while IgnorePerformance
    /// marks six methods one by one. No method has a try/catch, so any exception raised inside
    /// Custom, QueryData or QueryDataEx reaches the caller unchanged. No method checks its
    /// arguments before forwarding them. Null, empty or out-of-range values reach the client
    /// exactly as the caller passed them.
    /// </summary>
    [Logger]
    public class WCFCustomMethod : AOPObject, IServiceMethod
    {
        /// <summary>
        /// Set only by the constructor and never reassigned anywhere in the class. All methods
        /// share this one reference, so whatever the client does about concurrency or connection
        /// state applies to every call made through this object.
        /// </summary>
        private WCFBaseClient wcfClient;
     
        /// <summary>
        /// The constructor runs no null check. A null client builds without error, and the first
        /// method call then throws NullReferenceException when it dereferences wcfClient. The
        /// object needs no open or connect step here and can be called right after construction.
        /// </summary>
        public WCFCustomMethod(WCFBaseClient wcf)
        {
            // Keeps the caller's reference without copying or wrapping it. The client stays owned
            // by the caller, and another object may hold and use the same instance.
            this.wcfClient = wcf;
        }

        public LanveNo.Model.Equipment GetEquipmentDataInfo(string getid)
        {
            // The id string goes out as given. A null or empty getid is not rejected here, and the
            // Equipment returned is whatever Custom<Equipment> yields.
            return this.wcfClient.Custom<LanveNo.Model.Equipment>("GetEquipmentDataInfo", getid);
        }
       
        public Model.Module GetModuleByName(string ModuleName)
        {
            // The module name goes through as is, with no trimming or case change. Names that
            // differ only in spacing or case are sent as different values.
            return wcfClient.Custom<Model.Module>("GetModuleByName", ModuleName);
        }

        /// <summary>
        /// IgnorePerformance is one of six such markers in this class. Adding or removing it leaves
        /// the forwarded name and argument unchanged.
        /// </summary>
        [IgnorePerformance]
        public string GetSignalData(SignalInfo signal)
        {
            // Takes the same SignalInfo as GetSignalDataEx but asks Custom for a plain string, so
            // this call sends the name "GetSignalData" and that one sends "GetSignalDataEx".
            return wcfClient.Custom<string>("GetSignalData",signal);
        }

        [IgnorePerformance]
        public SignalData GetSignalDataEx(SignalInfo signal)
        {
            // The structured twin of GetSignalData. The only differences are the name string and
            // the requested type SignalData.
            return wcfClient.Custom<SignalData>("GetSignalDataEx", signal);
        }

        public bool SetSignalData(SignalInfo signal)
        {
            // Unlike the signal reads around it, this call sends a SignalInfo to be written and
            // returns only the bool that Custom<bool> produces.
            return wcfClient.Custom<bool>("SetSignalData", signal);
        }
        [IgnorePerformance]
        public bool SignalIsAlarm(SignalInfo signal)
        {
            // Also carries IgnorePerformance, like the two signal reads above it. It returns the
            // bool from Custom with no further processing.
            return wcfClient.Custom<bool>("SignalIsAlarm", signal);
        }

        public DataSet GetUserModuleInfo(SUser userInfo)
        {
            // Asks QueryData for a DataSet with the SUser object. SL_GetUserModuleInfo takes the
            // same SUser but sends a different name and wants a List<SL_Module>.
            return wcfClient.QueryData("GetUserModuleInfo", userInfo);
        }


        public DataSet GetDictionary()
        {
            // Uses the name-only QueryData form. SL_GetDictionary, by contrast, passes an explicit
            // null to Custom and expects a List<Dictionary>.
            return wcfClient.QueryData("GetDictionary");
        }

        public DataSet GetPagedUserData(UserSearch info)
        {
            // Paired with GetUserDataCount: both take a UserSearch, so one filter object can drive
            // both a page query and a total-count query. An overload with the same name string,
            // taking PagedAlarmLogInfo, appears further down.
            return wcfClient.QueryData("GetPagedUserData", info);
        }

        public int GetUserDataCount(UserSearch info)
        {
            // The count half of the UserSearch pair. The int is returned as Custom<int> delivers
            // it, and no paging arithmetic happens in this class.
            return wcfClient.Custom<int>("GetUserDataCount", info);
        }

        public DataSet GetUserData()
        {
            // Sends no argument, through the one-argument QueryData form. No filter or page
            // information leaves this method.
            return wcfClient.QueryData("GetUserData");
        }

        public DataSet GetPagedModuleData()
        {
            // Despite the paged name, this method passes no paging or filter object, only the name
            // string.
            return wcfClient.QueryData("GetPagedModuleData");
        }

        public int GetModuleDataCount()
        {
            // Passes an explicit null as the argument instead of calling a name-only form. Methods
            // here differ in this, so changing null to no argument, or the reverse, picks a
            // different client call path.
            return wcfClient.Custom<int>("GetModuleDataCount", null);
        }

        public bool SaveModuleRight(Model.Module info)
        {
            // Sends the whole Module object and returns the success flag from Custom<bool>.
            return wcfClient.Custom<bool>("SaveModuleRight", info);
        }

        public DataSet GetPagedAlarmGroupData(PagedAlarmInfo info)
        {
            // Shares the name string "GetPagedAlarmGroupData" with the PagedAlarmLogInfo overload
            // further down. The compile-time type of the argument picks the C# overload, but both
            // send the same name, so only the argument object tells them apart once forwarded.
            return wcfClient.QueryData("GetPagedAlarmGroupData", info);
        }

        public int GetAlarmGroupDataCount(PagedAlarmInfo info)
        {
            // Spelled "GetAlarmGroupDataCount", which differs from "GetAlarGroupmDataCount" used
            // by the PagedAlarmLogInfo count further down. The strings are matched by value, so
            // changing either spelling changes what is sent.
            return wcfClient.Custom<int>("GetAlarmGroupDataCount", info);
        }

        public DataSet GetPagedScheduleData(PagedScheduleInfo info)
        {
            // Forms a page and count pair with GetScheduleDataCount over the same
            // PagedScheduleInfo type.
            return wcfClient.QueryData("GetPagedScheduleData", info);
        }

        public int GetScheduleDataCount(PagedScheduleInfo info)
        {
            // Returns the int from Custom<int>, the count side of the schedule paging pair.
            return wcfClient.Custom<int>("GetScheduleDataCount", info);
        }

        public Schedule GetScheduleByID(int ScheduleID)
        {
            // The int id is forwarded without a range check, so zero or negative ids go out
            // unchanged.
            return wcfClient.Custom<Schedule>("GetScheduleByID", ScheduleID);
        }

        public DataSet GetLinkageData()
        {
            // The name-only QueryData form: no filter is sent, and the DataSet is returned as
            // received.
            return wcfClient.QueryData("GetLinkageData");
        }

        public Linkage GetLinkageNameByNO(int LinkageNO)
        {
            // Looks up by an int number and returns a whole Linkage object, not just a name
            // string.
            return wcfClient.Custom<Linkage>("GetLinkageNameByNO", LinkageNO);
        }

        public  bool DeleteUser(UpdateStop info)
		{
            // Takes an UpdateStop object instead of an id. DeleteUserGroup and DeleteRole use the
            // same argument type.
            return wcfClient.Custom<bool>("DeleteUser", info);
		}

        public bool DeleteAlarmGroup(Guid AlarmID)
		{
            // The Guid is sent as is. Guid.Empty is not treated specially here.
            return wcfClient.Custom<bool>("DeleteAlarmGroup", AlarmID);
		}

        public DataSet GetProjectAreaList(string strWhere)
		{
            // strWhere goes into QueryData verbatim. This class adds, escapes or checks nothing in
            // the string.
            return wcfClient.QueryData("GetProjectAreaList", strWhere);
		}

        public DataSet GetAlarmGroup(AlarmGroupInfo info)
		{
            // Passes an AlarmGroupInfo, not a Guid. GetAlarmGroupModel takes a Guid and returns a
            // single AlarmGroup.
            return wcfClient.QueryData("GetAlarmGroup", info);
		}

        public Model.User GetModel(Guid UserID)
		{
            // The generic name "GetModel" stands for a user lookup by Guid. GetUserModel further
            // down takes a string UserID and sends a different name.
            return wcfClient.Custom<Model.User>("GetModel", UserID);
		}

        public bool UpdateUser(User user)
        {
            // Sends the full User object and returns the bool from Custom, as AddUser does.
            return wcfClient.Custom<bool>("UpdateUser", user);
        }

        public bool AddUser(User info)
		{
            return wcfClient.Custom<bool>("AddUser", info);
		}

        public Guid AddAlarmGroup(AlarmGroup info)
        {
            // Unlike UpdateAlarmGroup, which returns bool, this add returns a Guid from
            // Custom<Guid>.
            return wcfClient.Custom<Guid>("AddAlarmGroup", info);
        }

        public bool UpdateAlarmGroup(AlarmGroup info)
        {
            return wcfClient.Custom<bool>("UpdateAlarmGroup", info);
        }

        public bool AlarmLogUpdate(AlarmLog info)
        {
            // Updates one AlarmLog. AlarmLogUpdateBatch further down sends an AlarmLogBatch under
            // its own name.
            return wcfClient.Custom<bool>("AlarmLogUpdate", info);
        }

        public DataSet GetAlarmDataBySearch(AlarmSearch info)
        {
            // Page and count pair with GetAlarmDataBySearchCount over one AlarmSearch type.
            // GetAlarmDataBySearchType takes the same type but goes through Custom<DataSet>.
            return wcfClient.QueryData("GetAlarmDataBySearch", info);
        }

        public int GetAlarmDataBySearchCount(AlarmSearch info)
        {
            // The count half of the AlarmSearch pair, returned as an int from Custom<int>.
            return wcfClient.Custom<int>("GetAlarmDataBySearchCount", info);
        }

        public DataSet GetSysLogDataBySearch(SysLogSearch info)
        {
            // Page and count pair with GetSysLogDataBySearchCount over SysLogSearch.
            return wcfClient.QueryData("GetSysLogDataBySearch", info);
        }

        public int GetSysLogDataBySearchCount(SysLogSearch info)
        {
            return wcfClient.Custom<int>("GetSysLogDataBySearchCount", info);
        }

        public Model.AlarmGroup GetAlarmGroupModel(System.Guid AlarmID)
        {
            // Returns one AlarmGroup object from a Guid. Compare GetAlarmGroup, which returns a
            // DataSet from AlarmGroupInfo.
            return wcfClient.Custom<Model.AlarmGroup>("GetAlarmGroupModel", AlarmID);
        }

        public DataSet GetPagedAlarmGroupData(PagedAlarmLogInfo info)
        {
            // The PagedAlarmLogInfo overload. It sends the same name string as the PagedAlarmInfo
            // version further up, for example GetPagedAlarmGroupData(logInfo) and
            // GetPagedAlarmGroupData(alarmInfo) both send "GetPagedAlarmGroupData".
            return wcfClient.QueryData("GetPagedAlarmGroupData", info);
        }

        public int GetAlarGroupmDataCount(PagedAlarmLogInfo info)
        {
            // The name string carries the spelling "GetAlarGroupmDataCount" exactly as the method
            // does, which differs from GetAlarmGroupDataCount further up.
            return wcfClient.Custom<int>("GetAlarGroupmDataCount", info);
        }

        public DataSet GetHistoryDataBySearch(HistoryDataSearch info)
		{
            // HistoryDataSearch is also the argument of GetFirstHistoryDataTime, which returns a
            // single HistoryData instead of a DataSet.
            return wcfClient.QueryData("GetHistoryDataBySearch", info);
		}

        public bool AddSchedule(Schedule info)
		{
            // AddSchedule and UpdateSchedule both send a whole Schedule and return Custom's bool.
            return wcfClient.Custom<bool>("AddSchedule", info);
		}

        public bool UpdateSchedule(Schedule info)
        {
            return wcfClient.Custom<bool>("UpdateSchedule", info);
        }

        public bool DeleteSchedule(int ScheduleID)
        {
            // Deletes by the same int id that GetScheduleByID uses, with no check here that the id
            // exists.
            return wcfClient.Custom<bool>("DeleteSchedule", ScheduleID);
        }

        public ModuleMenu[] GetModuleMenuArray(ModuleMenuInfo info)
        {
            // Returns a typed ModuleMenu array. GetModuleMenuByIDs further down also returns an
            // array, but builds it from a string of ids.
            return wcfClient.Custom<ModuleMenu[]>("GetModuleMenuArray", info);
        }

        public DataSet GetEquipment(EquipmentInfo info)
        {
            // Same EquipmentInfo as GetEquipmentArray. This one wants a DataSet through QueryData,
            // the other an Equipment[] through Custom.
            return wcfClient.QueryData("GetEquipment" ,info);
        }

        public Equipment[] GetEquipmentArray(EquipmentInfo info)
        {
            return wcfClient.Custom<Equipment[]>("GetEquipmentArray", info);
        }

        public DataSet GetEquipmentData(string parameter)
        {
            // The string parameter is forwarded unchanged into QueryData.
            return wcfClient.QueryData("GetEquipmentData", parameter);
        }

        public DataSet GetSignal(SignalInfo info)
        {
            // GetSignal, GetSignalModel and the signal-data calls further up all take SignalInfo.
            // Here the result is a DataSet from QueryData.
            return wcfClient.QueryData("GetSignal", info);
        }

        public Model.Signal GetSignalModel(SignalInfo info)
        {
            // Returns a single Signal through Custom. UpdateSignalModel sends such a Signal back.
            return wcfClient.Custom<Model.Signal>("GetSignalModel", info);
        }

        public bool UpdateSignalModel(Model.Signal model)
        {
            return wcfClient.Custom<bool>("UpdateSignalModel" ,model);
        }

        public Model.Signal GetSignalByLogicSignalID(int LogicSignalID)
        {
            // Looks a Signal up by an int logic id, a key different from the SignalInfo used by
            // GetSignalModel.
            return wcfClient.Custom<Model.Signal>("GetSignalByLogicSignalID", LogicSignalID);
        }

        public DataSet GetPagedUserData(PagedAlarmLogInfo info)
        {
            // Second overload of GetPagedUserData, selected at compile time by the
            // PagedAlarmLogInfo argument. The name string sent is the same as for the UserSearch
            // version.
            return wcfClient.QueryData("GetPagedUserData", info);
        }

        public int GetUserDataCount(PagedAlarmLogInfo info)
        {
            // Matches the GetPagedUserData(PagedAlarmLogInfo) overload and, like it, sends the
            // same name string as its UserSearch twin.
            return wcfClient.Custom<int>("GetUserDataCount", info);
        }

        public DataSet GetModuleMenuData(string moduleName)
        {
            return wcfClient.QueryData("GetModuleMenuData", moduleName);
        }

        public DataSet GetResourceFileData(string ResourceIDs)
        {
            // GetResourceFileData and GetResourceInfoData both take a ResourceIDs string and
            // differ only in the name sent.
            return wcfClient.QueryData("GetResourceFileData", ResourceIDs);
        }

        public DataSet GetResourceInfoData(string ResourceIDs)
        {
            return wcfClient.QueryData("GetResourceInfoData",  ResourceIDs);
        }

        public Model.ModuleMenu GetModuleMenuByMenuID(System.Guid MenuID)
        {
            return wcfClient.Custom<Model.ModuleMenu>("GetModuleMenuByMenuID", MenuID);
        }

        public Model.SysParamter GetSysParamter(string ParamterCode)
        {
            return wcfClient.Custom<Model.SysParamter>("GetSysParamter", ParamterCode);
        }

        public Model.ModuleMenu[] GetModuleMenuByIDs(string moduleMenuIDs)
        {
            // The requested type is written fully qualified, but it is the same Model.ModuleMenu
            // array type the method declares.
            return wcfClient.Custom<LanveNo.Model.ModuleMenu[]>("GetModuleMenuByIDs", moduleMenuIDs);
        }

        public DataSet GetTableData(SelectTableData selectinfo)
        {
            // SelectTableData is forwarded whole. Which table or columns it selects is not read or
            // checked here.
            return wcfClient.QueryData("GetTableData", selectinfo);
        }

        public DataSet GetEquipmentAndSignalData(string projectcode)
        {
            return wcfClient.QueryData("GetEquipmentAndSignalData", projectcode);
        }

        public bool SyncResourceFile(byte[] dsBuffer)
        {
            // The first of a run of Sync methods. Each one passes its byte array reference
            // unchanged, without copying it, and returns Custom's bool. A null or empty array is
            // not rejected here.
            return wcfClient.Custom<bool>("SyncResourceFile", dsBuffer);
        }

        public bool SyncTemplate(byte[] dsBuffer)
        {
            // Same byte-array-to-bool pattern as SyncResourceFile. Only the name string differs.
            return wcfClient.Custom<bool>("SyncTemplate", dsBuffer);
        }

        public bool SyncEquipmentType(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncEquipmentType", dsBuffer);
        }

        public bool SyncCommResource(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncCommResource", dsBuffer);
        }

        public bool SyncEquipment(byte[] dsBuffer)
        {
            // SyncEquipment, SyncSignal and the following Sync calls differ only in the name
            // string. Copying one to add another means changing that literal.
            return wcfClient.Custom<bool>("SyncEquipment", dsBuffer);
        }

        public bool SyncSignal(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncSignal", dsBuffer);
        }

        public bool SyncAlarmLog(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncAlarmLog", dsBuffer);
        }

        public bool AddAlarmLog(byte[] dsAlarms)
        {
            // Sits among the Sync calls and has the same byte[] to bool shape, but sends its own
            // name "AddAlarmLog" and names its parameter dsAlarms.
            return wcfClient.Custom<bool>("AddAlarmLog", dsAlarms);
        }
        public bool SyncLogicEquipment(byte[] dsBuffer)
        {
            // SyncLogicEquipment and the report, attendance, user and work-order Sync calls below
            // follow the same pattern, each with a distinct name string.
            return wcfClient.Custom<bool>("SyncLogicEquipment", dsBuffer);
        }

        public bool SyncReportData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncReportData", dsBuffer);
        }
        public bool SyncAttendanceData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncAttendanceData", dsBuffer);
        }
        public bool SyncAttendanceLogData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncAttendanceLogData", dsBuffer);
        }
        public bool SyncUserGroupData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncUserGroupData", dsBuffer);
        }
        public bool SyncUserData(byte[] dsBuffer)
        {
            // SyncUserData is a separate call from SyncUserGroupData just above. Swapping their
            // name strings would send each buffer under the other's name.
            return wcfClient.Custom<bool>("SyncUserData", dsBuffer);
        }

        public bool SyncWorkOrderData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncWorkOrderData", dsBuffer);
        }

        public bool SyncWorkDetailData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncWorkDetailData", dsBuffer);
        }

        public bool SyncWorkOrderCheckerData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncWorkOrderCheckerData", dsBuffer);
        }

        public bool SyncWorkingHoursLogData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncWorkingHoursLogData", dsBuffer);
        }
        public string GetModuleMenuIDByProjectCode(string projectCode)
        {
            // Returns a string from a project code. SyncModuleMenu and SyncHistoryData below go
            // back to the byte[] to bool pattern.
            return wcfClient.Custom<string>("GetModuleMenuIDByProjectCode", projectCode);
        }
        public bool SyncModuleMenu(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncModuleMenu", dsBuffer);
        }
        public bool SyncHistoryData(byte[] dsBuffer)
        {
            return wcfClient.Custom<bool>("SyncHistoryData", dsBuffer);
        }

        public bool SendSignalData(DataPacket packet)
        {
            // Sends a DataPacket and returns a bool, the only call here that takes this packet
            // type.
            return wcfClient.Custom<bool>("SendSignalData", packet);
        }

        public bool UpdateCommunicationState(CommunicationPacket packet)
        {
            // UpdateCommunicationState and UpdateCommResourceState take different packet types,
            // CommunicationPacket and CommResourcePacket, and send different names.
            return wcfClient.Custom<bool>("UpdateCommunicationState", packet);
        }
        public bool UpdateCommResourceState(CommResourcePacket packet)
        {
            return wcfClient.Custom<bool>("UpdateCommResourceState", packet);
        }
    
        public bool UpdateCommResourceID(string UpdateIds)
        {
            // The ids come as one string. Any splitting or format rule for it is not applied here.
            return wcfClient.Custom<bool>("UpdateCommResourceID", UpdateIds);
        }

        public bool RemoveCommResourceID(string DeleteIds)
        {
            // The removal twin of UpdateCommResourceID, also taking a single string of ids.
            return wcfClient.Custom<bool>("RemoveCommResourceID", DeleteIds);
        }

        public DataSet GetParkingLotBySearch(ParkingLotSearch info)
        {
            // Page and count pair with GetParkingLotBySearchCount over ParkingLotSearch.
            return wcfClient.QueryData("GetParkingLotBySearch", info);
        }

        public int GetParkingLotBySearchCount(ParkingLotSearch info)
        {
            return wcfClient.Custom<int>("GetParkingLotBySearchCount", info);
        }
       //信息维护同步
        public DataSet GetInformationBySearch(InformationSearch info)
        {
            // Page and count pair with GetInformationBySearchCount over InformationSearch.
            return wcfClient.QueryData("GetInformationBySearch", info);
        }

        public int GetInformationBySearchCount(InformationSearch info)
        {
            return wcfClient.Custom<int>("GetInformationBySearchCount", info);
        }

        //用电报告
        public DataSet GetElectricConditionData(string str)
        {
            // Takes a plain string. GetElectricConditionData_2 further down takes no argument and
            // sends its own name.
            return wcfClient.QueryData("GetElectricConditionData", str);
        }

        public DataSet GetElectricReportData(ElectricCondition ElectricCondition)
        {
            // The parameter has the same name as its type, ElectricCondition. The object is
            // forwarded as is.
            return wcfClient.QueryData("GetElectricReportData", ElectricCondition);
        }

        public DataSet GetReportByMenuID(Report report)
        {
            // Takes a Report object. GetReportByLogicEquipID further down also takes a Report but
            // sends a different name.
            return wcfClient.QueryData("GetReportByMenuID", report);
        }

        public DataSet GetReportByID(Guid ReportID)
        {
            // Looks up by Guid and still gets a DataSet from QueryData, not a typed Report.
            return wcfClient.QueryData("GetReportByID", ReportID); 
        }

        public DataSet GetLogicEquipment(string MenuID)
        {
            // GetLogicEquipment, GetLogicEquipmentById and GetLogicSignal all take string ids,
            // unlike GetLogicSignalData, which takes a Guid.
            return wcfClient.QueryData("GetLogicEquipment", MenuID);
        }

        public DataSet GetLogicEquipmentById(string LogicEquipID)
        {
            return wcfClient.QueryData("GetLogicEquipmentById", LogicEquipID);
        }
        public DataSet GetLogicSignal(string LogicEquipID)
        {
            return wcfClient.QueryData("GetLogicSignal", LogicEquipID);
        }

        public DataSet GetSmsDataBySearch(SmsSearch info)
        {
            // Page and count pair with GetSmsDataBySearchCount over SmsSearch.
            return wcfClient.QueryData("GetSmsDataBySearch", info);
        }

        public int GetSmsDataBySearchCount(SmsSearch info)
        {
            return wcfClient.Custom<int>("GetSmsDataBySearchCount", info);
        }

        public DataSet GetPagedUserGroupData(UserGroupSearch info)
        {
            // Page and count pair with GetUserGroupDataCount over UserGroupSearch.
            return wcfClient.QueryData("GetPagedUserGroupData", info);
        }

        public int GetUserGroupDataCount(UserGroupSearch info)
        {
            return wcfClient.Custom<int>("GetUserGroupDataCount", info);
        }

        public bool AddUserGroup(UserGroup info)
        {
            // AddUserGroup and UpdateUserGroup both send a whole UserGroup and return a bool.
            return wcfClient.Custom<bool>("AddUserGroup", info);
        }

        public bool UpdateUserGroup(UserGroup info)
        {
            return wcfClient.Custom<bool>("UpdateUserGroup", info);
        }

        public UserGroup GetUserGroupModel(Guid UserGroupID)
        {
            return wcfClient.Custom<UserGroup>("GetUserGroupModel", UserGroupID);
        }

        public bool DeleteUserGroup(UpdateStop info)
		{
            // Uses the same UpdateStop argument type as DeleteUser and DeleteRole.
            return wcfClient.Custom<bool>("DeleteUserGroup", info);
		}

        public DataSet GetPagedRoleData(RoleSearch info)
        {
            // Page and count pair with GetRoleDataCount over RoleSearch.
            return wcfClient.QueryData("GetPagedRoleData", info);
        }

        public int GetRoleDataCount(RoleSearch info)
        {
            return wcfClient.Custom<int>("GetRoleDataCount", info);
        }

        public bool AddRole(Role info)
		{
            return wcfClient.Custom<bool>("AddRole", info);
		}

        public bool UpdateRole(Role info)
        {
            return wcfClient.Custom<bool>("UpdateRole", info);
        }

        public Role GetRoleModel(Guid UserGroupID)
		{
            // The Guid parameter is named UserGroupID but goes out under "GetRoleModel" and asks
            // for a Role.
            return wcfClient.Custom<Role>("GetRoleModel", UserGroupID);
		}

        public bool DeleteRole(UpdateStop us)
		{
            return wcfClient.Custom<bool>("DeleteRole", us);
		}

        public DataSet GetModule()
		{
            // A name-only QueryData call with no filter.
            return wcfClient.QueryData("GetModule");
		}

        public ModuleMenu GetModuleMenuModel(Guid LoginPageID)
		{
            // The Guid parameter is named LoginPageID and requests a ModuleMenu through Custom.
            return wcfClient.Custom<ModuleMenu>("GetModuleMenuModel", LoginPageID);
		}

        public bool SaveRoleModule(SaveRoleModule info)
		{
            return wcfClient.Custom<bool>("SaveRoleModule", info);
		}

        public DataSet GetUserByRoleAndGroup(SeeUser SeeUserData)
		{
            // The SeeUser object is forwarded as is. MoveUserTo further down sends the same type
            // under a different name.
            return wcfClient.QueryData("GetUserByRoleAndGroup", SeeUserData);
		}

        public DataSet GetUserGroupData()
		{
            return wcfClient.QueryData("GetUserGroupData");
		}

        public DataSet GetRoleData()
		{
            return wcfClient.QueryData("GetRoleData");
		}

        public DataSet GetRoleModuleData(Guid RoleID)
		{
            // Takes a role Guid and returns a DataSet. SaveRoleModule sends the matching
            // SaveRoleModule object.
            return wcfClient.QueryData("GetRoleModuleData", RoleID);
		}

        /// <summary>
        /// 编辑项目区域
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
         public bool UpdateProjectArea(ProjectArea model)
         {
             // Sends the full ProjectArea and returns Custom's bool. AddProjectArea just below has
             // the same shape.
             return wcfClient.Custom<bool>("UpdateProjectArea", model);
         }

         public bool AddProjectArea(ProjectArea model)
         {
             return wcfClient.Custom<bool>("AddProjectArea", model);
         }

         public DataSet GetUserRoleRightData(Guid userid)
         {
             // Asks for a DataSet by user Guid through QueryData.
             return wcfClient.QueryData("GetUserRoleRightData", userid);
         }

        public DataSet GetPagedAlarmLevelData(AlarmLevelInfo info)
		{
            // Page and count pair with GetAlarmLevelDataCount over AlarmLevelInfo.
            return wcfClient.QueryData("GetPagedAlarmLevelData", info);
		}

        public int GetAlarmLevelDataCount(AlarmLevelInfo info)
		{
            return wcfClient.Custom<int>("GetAlarmLevelDataCount", info);
		}

        public DataSet GetPagedProjectAreaData(PageInfo info)
		{
            // Takes a PageInfo, the same type GetFauteList takes further down.
            return wcfClient.QueryData("GetPagedProjectAreaData", info);
		}

        public int GetRecordCount(string where)
		{
            // The generic name "GetRecordCount" is sent with a raw where string. Nothing in the
            // name or here ties it to one table.
            return wcfClient.Custom<int>("GetRecordCount", where);
		}

        public int AddAlarmLevel(AlarmLevel info)
		{
            // Returns an int, not a bool or Guid like most add calls here. AddSS_Topic and
            // AddPumpAlarmModel also return int.
            return wcfClient.Custom<int>("AddAlarmLevel", info);
		}

        public  bool UpdateAlarmLevel(AlarmLevel info)
        {
            return wcfClient.Custom<bool>("UpdateAlarmLevel", info);
        }

        public AlarmLevel GetAlarmLevelModel(int AlarmLevelNo)
		{
            // Looks up by an int level number. DeleteAlarmLevel takes an int named LevelID.
            return wcfClient.Custom<AlarmLevel>("GetAlarmLevelModel", AlarmLevelNo);
		}

        public bool DeleteAlarmLevel(int LevelID)
		{
            return wcfClient.Custom<bool>("DeleteAlarmLevel", LevelID);
		}
        
        public DataSet GetUserAndGroupData()
		{
            return wcfClient.QueryData("GetUserAndGroupData");
		}

        public DataSet GetAllUser()
        {
            return wcfClient.QueryData("GetAllUser");
        }

        public DataSet GetAlarmSoundByLeveList(List<string> list)
        {
            // The List<string> reference is passed without copying, and an empty or null list goes
            // out unchanged.
            return wcfClient.QueryData("GetAlarmSoundByLeveList", list);
        }

        public DataSet GetElectricConditionData_2()
        {
            // Takes no argument, unlike the string-taking GetElectricConditionData.
            return wcfClient.QueryData("GetElectricConditionData_2");
        }

        public int GetNetworkStatus(string logicEquipIDs)
        {
            // Returns an int status from a string of logic equipment ids. LogicEquipIsAlarm takes
            // the same string.
            return wcfClient.Custom<int>("GetNetworkStatus", logicEquipIDs);
        }
        /// <summary>
        /// Carries IgnorePerformance, as the signal alarm check further up does.
        /// </summary>
        [IgnorePerformance]
        public bool LogicEquipIsAlarm(string logicEquipIDs)
        {
            return wcfClient.Custom<bool>("LogicEquipIsAlarm", logicEquipIDs);
        }

        public DataSet GetLogicSignalData(System.Guid LogicEquipID)
        {
            // Takes a Guid. GetLogicSignalDataForTurnON takes the same Guid but uses
            // Custom<DataSet> and a different name.
            return wcfClient.QueryData("GetLogicSignalData", LogicEquipID);
        }

        public DataSet GetPagedReportRecordData(PagedReportRecordInfo info)
        {
            // GetPagedReportRecordData, GetReportRecordDataCount and their Right variants share
            // the PagedReportRecordInfo type, forming two page and count pairs.
            return wcfClient.QueryData("GetPagedReportRecordData", info);
        }

        public int GetReportRecordDataCount(PagedReportRecordInfo info)
        {
            return wcfClient.Custom<int>("GetReportRecordDataCount", info);
        }

        public DataSet GetPagedReportRecordRightData(PagedReportRecordInfo info)
        {
            return wcfClient.QueryData("GetPagedReportRecordRightData", info);
        }

        public int GetReportRecordRightDataCount(PagedReportRecordInfo info)
        {
            return wcfClient.Custom<int>("GetReportRecordRightDataCount", info);
        }

        public Guid AddReportRecord(ReportRecord info)
        {
            // AddReportRecord returns a Guid. UpdateReportRecord returns a bool.
            return wcfClient.Custom<Guid>("AddReportRecord", info);
        }

        public bool UpdateReportRecord(ReportRecord info)
        {
            return wcfClient.Custom<bool>("UpdateReportRecord", info);
        }

        public ReportRecord GetReportRecordModel(Guid ReportRecordID)
        {
            return wcfClient.Custom<ReportRecord>("GetReportRecordModel", ReportRecordID);
        }

        public bool SaveReportRecordRole(SaveReportRightModule info)
        {
            return wcfClient.Custom<bool>("SaveReportRecordRole", info);
        }

        public DataSet GetCommunicationReport(CommunicationReportInfo info)
        {
            // CommunicationReportInfo is forwarded to QueryData whole.
            return wcfClient.QueryData("GetCommunicationReport", info);
        }

        public bool DeleteReportRecord(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteReportRecord", ID);
        }

        public User GetUserModel(string UserID)
        {
            // Takes UserID as a string, unlike GetModel, which takes a Guid.
            return wcfClient.Custom<User>("GetUserModel", UserID);
        }
          
        public DataSet GetLogicEquipDataByElect(Guid MenuID)
        {
            return wcfClient.QueryData("GetLogicEquipDataByElect", MenuID);
        }

        public bool MoveUserTo(LanveNo.Model.SeeUser MoveUser)
        {
            // Sends a SeeUser and returns a bool. GetUserByRoleAndGroup uses the same type to read
            // data.
            return wcfClient.Custom<bool>("MoveUserTo", MoveUser);
        }

        public bool ResetPass(ResetPass info)
        {
            return wcfClient.Custom<bool>("ResetPass", info);
        }
        public StateData GetCommunicationStatus(string CommResourceId)
        {
            // GetCommunicationStatus and GetEquipmentStatus both return StateData from a string id
            // and differ only in the name sent.
            return wcfClient.Custom<StateData>("GetCommunicationStatus", CommResourceId);
        }
        public StateData GetEquipmentStatus(string EquipmentId)
        {
            return wcfClient.Custom<StateData>("GetEquipmentStatus", EquipmentId);
        }

        public DataSet GetAlarmLevelData()
        {
            return wcfClient.QueryData("GetAlarmLevelData");
        }

        public DataSet GetLatestAlarmData(string LastTime)
        {
            // LastTime is a string and is not parsed or formatted here. GetLatestAlarmDataEx and
            // CheckLatestAlarmLevels take the same kind of string.
            return wcfClient.QueryData("GetLatestAlarmData",LastTime);
        }


        public bool AlarmLogUpdateBatch(AlarmLogBatch alarmLog)
        {
            // The batch form of AlarmLogUpdate, taking an AlarmLogBatch instead of one AlarmLog.
            return wcfClient.Custom<bool>("AlarmLogUpdateBatch", alarmLog);
        }

        public string GetUserMeunIDByUserID(string UserID)
        {
            // Returns the menu ids as one string. GetUserMeunDataByUserID takes the same UserID
            // string.
            return wcfClient.Custom<string>("GetUserMeunIDByUserID", UserID);
        }


        public DataSet GetUserMeunDataByUserID(string UserID)
        {
            // The only method in this class that calls QueryDataEx instead of QueryData or
            // Custom<DataSet>.
            return wcfClient.QueryDataEx("GetUserMeunDataByUserID", UserID);
        }
  
        /// <summary>
        /// 删除单条报警信息
        /// </summary>
        /// <returns></returns>
        public bool DeleteAlarmLog(List<string> NoLst)
        {
            // The list of strings goes out unchanged. An empty list is not short-circuited here.
            return wcfClient.Custom<bool>("DeleteAlarmLog", NoLst);
        }

        public bool ShieldAlarmLog(List<AlarmShield> AlarmLst)
        {
            // Passes a List<AlarmShield>. DeleteAlarmShield and GetAlarmShieldData work with the
            // same shield entries by Guid and as a DataSet.
            return wcfClient.Custom<bool>("ShieldAlarmLog", AlarmLst);
        }
        /// <summary>
        /// 获取系统当前时间，用于UPS监视同步服务器与本地时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetSystemTime()
        {
            // Passes an explicit null and asks for a DateTime. This class does no time-zone or
            // offset adjustment on the result.
            return wcfClient.Custom<DateTime>("GetSystemTime", null);
        }

        public DataSet GetAlarmShieldData()
        {
            return wcfClient.QueryData("GetAlarmShieldData");
        }

        public bool DeleteAlarmShield(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteAlarmShield", ID);
        }

        public DataSet GetSysParamterData(int ParamterType)
        {
            // The int type code goes to QueryData with no range check.
            return wcfClient.QueryData("GetSysParamterData", ParamterType);
        }

        public DataSet GetRealTimeSignalData(string logicEquipID)
        {
            return wcfClient.QueryData("GetRealTimeSignalData", logicEquipID);
        }

        public bool UpdateSysParamters(Hashtable ht)
        {
            // The Hashtable reference is sent as is. Its keys and values are neither read nor
            // checked here.
            return wcfClient.Custom<bool>("UpdateSysParamters", ht);
        }

        public string GetDbConnection()
        {
            // Passes string.Empty rather than null as the argument, as do GetClientDBConnection
            // and GetRoleToString.
            return wcfClient.Custom<string>("GetDbConnection",string.Empty);
        }

        public string GetClientDBConnection()
        {
            return wcfClient.Custom<string>("GetClientDBConnection", string.Empty);
        }


        public DataSet GetReportRoleByReportID(System.Guid ReportID)
        {
            return wcfClient.QueryData("GetReportRoleByReportID", ReportID);
        }

        public DataSet GetRoleToString()
        {
            // Also sends string.Empty, but through QueryData, and gets a DataSet despite the
            // ToString in its name.
            return wcfClient.QueryData("GetRoleToString", string.Empty);
        }

        public LanveNo.Model.LogicSignal GetLogicSignalByInfo(LanveNo.Protocol.SignalInfo info)
        {
            // Takes a Protocol SignalInfo and returns a Model LogicSignal. Both types are written
            // fully qualified.
            return wcfClient.Custom<LanveNo.Model.LogicSignal>("GetLogicSignalByInfo", info);
        }
        #region 页面权限
        public bool AddShowMoudleLog(string ModuleCaption)
        {
            // Sends the module caption string and returns the bool from Custom.
            return wcfClient.Custom<bool>("AddShowMoudleLog", ModuleCaption);
        }

        #endregion
        #region 新 云 监 UPS客户端

        public List<LanveNo.Model.SL_Module> SL_GetUserModuleInfo(SUser userInfo)
        {
            // The typed twin of GetUserModuleInfo: the same SUser argument, but a different name
            // and a List<SL_Module> result.
            return wcfClient.Custom<List<SL_Module>>("SL_GetUserModuleInfo", userInfo);
        }
        /// <summary>
        /// 用户模块右键菜单权限验证
        /// </summary>
        /// <param name="UserModule"></param>
        /// <returns></returns>
        public bool SL_GetRightValidate(LanveNo.Model.SL_UserModule UserModule)
        {
            // The SL_UserModule object goes out whole and a bool comes back.
            return wcfClient.Custom<bool>("SL_GetRightValidate", UserModule);
        }
        #region 自定义字典

        public List<LanveNo.Model.CustomDictionary> SL_GetCustomDictionaryData(System.Guid Pid)
        {
            // Returns a list of CustomDictionary entries for a parent Guid. SL_GetDictionaryModel
            // further down returns one entry by its own Guid.
            return wcfClient.Custom<List<LanveNo.Model.CustomDictionary>>("SL_GetCustomDictionaryData", Pid);
        }
        /// <summary>
        /// 添加字典
        /// </summary>
        /// <param name="customDictionary"></param>
        /// <returns></returns>
        public bool SL_AddCustomDictionary(LanveNo.Model.CustomDictionary customDictionary)
        {
            // The add, edit and delete dictionary calls that follow all return Custom's bool and
            // send distinct names.
            return wcfClient.Custom<bool>("SL_AddCustomDictionary", customDictionary);
        }
        /// <summary>
        /// 编辑字典
        /// </summary>
        /// <param name="customDictionary"></param>
        /// <returns></returns>
        public bool SL_EditCustomDictionary(LanveNo.Model.CustomDictionary customDictionary)
        {
            return wcfClient.Custom<bool>("SL_EditCustomDictionary", customDictionary);
        }
        /// <summary>
        /// 删除字典
        /// </summary>
        /// <param name="DictionaryID"></param>
        /// <returns></returns>
        public bool SL_DeleteCustomDictionary(System.Guid DictionaryID)
        {
            return wcfClient.Custom<bool>("SL_DeleteCustomDictionary", DictionaryID);
        }

        public List<LanveNo.Model.SL_V_LogicEquipment> SL_GetLogicEquipmentData(LanveNo.Model.SL_V_LogicEquipment info)
        {
            // The SL_V_LogicEquipment argument is used as the query, and the result is a list of
            // the same type.
            return wcfClient.Custom<List<SL_V_LogicEquipment>>("SL_GetLogicEquipmentData", info); ;
        }

        public List<LanveNo.Model.SL_ModuleMenu> SL_GetModuleMenuData(int NodeType)
        {
            // Takes NodeType as an int and returns a list. GetModuleMenuDataByNodeType further
            // down takes the same int but returns a DataSet.
            return wcfClient.Custom<List<LanveNo.Model.SL_ModuleMenu>>("SL_GetModuleMenuData", NodeType);
        }
        #endregion
        /// <summary>
        /// 获取运维人员列表内容
        /// </summary>
        /// <param name="UserType">用户类型 -1为全部</param>
        /// <returns></returns>
        public List<LanveNo.Model.User> SL_GetUserData(int UserType)
        {
            // The int is forwarded untouched, so any range rule on UserType is not enforced here.
            return wcfClient.Custom<List<LanveNo.Model.User>>("SL_GetUserData", UserType);
        }

        public List<LanveNo.Model.SmartUser> SL_GetSmartUserData(string OrderID)
        {
            // Returns a list of SmartUser for an order id given as a string. GetCheckUserData
            // takes a Guid instead.
            return wcfClient.Custom<List<LanveNo.Model.SmartUser>>("SL_GetSmartUserData", OrderID);
        }
        /// <summary>
        /// 新增设备建档
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool AddEquipmentArchives(LanveNo.Model.Sl_EquipmentOper info)
        {
            return wcfClient.Custom<bool>("AddEquipmentArchives", info);
        }


        public Sl_EquipmentOper GetEquipmentOperData(Guid LogicID)
        {
            // Reads a Sl_EquipmentOper by logic Guid. AddEquipmentArchives and
            // EditEquipmentArchives send such an object back.
            return wcfClient.Custom<Sl_EquipmentOper>("GetEquipmentOperData", LogicID);
        }

        public bool EditEquipmentArchives(Sl_EquipmentOper info)
        {
            return wcfClient.Custom<bool>("EditEquipmentArchives", info);
        }

        /// <summary>
        /// 获取考勤信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<SL_Attendance> GetAttendanceData(SL_Attendance query)
        {
            // The same SL_Attendance type is both the query and the element type of the result
            // list.
            return wcfClient.Custom<List<SL_Attendance>>("GetAttendanceData", query);
        }
        /// <summary>
        /// 添加考勤数据
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public Guid AddAttendanceData(Attendance info)
        {
            // The add returns a Guid. The update just below returns a bool for the same Attendance
            // type.
            return wcfClient.Custom<Guid>("AddAttendanceData", info);
        }

        public bool UpdateAttendanceData(Attendance info)
        {
            return wcfClient.Custom<bool>("UpdateAttendanceData", info);
        }
        /// <summary>
        /// 通过城市ID获取项目数据
        /// </summary>
        /// <param name="CityMenuID"></param>
        /// <returns></returns>
        public List<SL_ModuleMenu> GetProjectDataByCityID(Guid CityMenuID)
        {
            return wcfClient.Custom<List<SL_ModuleMenu>>("GetProjectDataByCityID", CityMenuID);
        }

        public Attendance GetAttendance(Guid ID)
        {
            // GetAttendance and GetAttendanceByID both map a Guid to an Attendance but send
            // different names.
            return wcfClient.Custom<Attendance>("GetAttendance", ID);
        }

        /// <summary>
        /// 设备文档
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<EquipmentDoc> GetEquipmentDocList(EquipmentDoc query)
        {
            // EquipmentDoc is both the query and the element type. The add, update, get and delete
            // calls below use the same type or its Guid.
            return wcfClient.Custom<List<EquipmentDoc>>("GetEquipmentDocList", query);
        }
        /// <summary>
        /// 添加设备文档信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public Guid AddEquipmentDoc(EquipmentDoc info)
        {
            return wcfClient.Custom<Guid>("AddEquipmentDoc", info);
        }

        public bool UpdateEquipmentDoc(EquipmentDoc info)
        {
            return wcfClient.Custom<bool>("UpdateEquipmentDoc", info);
        }

        public EquipmentDoc GetEquipmentDoc(Guid ID)
        {
            return wcfClient.Custom<EquipmentDoc>("GetEquipmentDoc", ID);
        }
        /// <summary>
        /// 删除设备档案
        /// </summary>
        /// <param name="LogicEquipmentID"></param>
        /// <returns></returns>
        public bool DelEquipmentArchives(System.Guid LogicEquipmentID)
        {
            // Deletes archives by logic equipment Guid. DeleteEquipmentDoc, just below, deletes
            // one document by its own id.
            return wcfClient.Custom<bool>("DelEquipmentArchives", LogicEquipmentID);
        }

        public bool DeleteEquipmentDoc(Guid DocId)
        {
            return wcfClient.Custom<bool>("DeleteEquipmentDoc", DocId);
        }

        public DataSet GetProjectMenuDataByLevel(int Level)
        {
            // The int level goes to QueryData as is.
            return wcfClient.QueryData("GetProjectMenuDataByLevel", Level);
        }

        public DataSet GetLogicEquipDataByMenuID(Guid MenuID)
        {
            return wcfClient.QueryData("GetLogicEquipDataByMenuID", MenuID);
        }

        public List<LanveNo.Model.Dictionary> SL_GetDictionary()
        {
            // Passes an explicit null. GetDictionary further up uses the name-only QueryData form
            // instead.
            return wcfClient.Custom<List<Dictionary>>("SL_GetDictionary", null);
        }

        public List<LanveNo.Model.SL_LogicEquipParamter> AnalyticalExcel(byte[] bytes)
        {
            // The byte array is sent as is and a typed list comes back. The bytes are not
            // inspected here.
            return wcfClient.Custom<List<SL_LogicEquipParamter>>("AnalyticalExcel", bytes);
        }

        public DataSet GetAttendanceLogData(SL_AttendanceSeach query)
        {
            // Gets its DataSet through Custom<DataSet> instead of QueryData.
            // GetAttendanceLogDataForKaoQing takes the same search type the same way.
            return wcfClient.Custom<DataSet>("GetAttendanceLogData", query);
        }


        public bool DefaultDiscriptionImport(byte[] bytes)
        {
            // Shares its byte[] argument shape with DefaultDiscriptionds. This one returns a bool,
            // the other a DataSet.
            return wcfClient.Custom<bool>("DefaultDiscriptionImport", bytes);
        }



        public DataSet DefaultDiscriptionds(byte[] bytes)
        {
            return wcfClient.Custom<DataSet>("DefaultDiscriptionds", bytes);
        }

        public List<LanveNo.Model.SL_V_WorkOrder> GetWorkOrderData(LanveNo.Model.SL_V_WorkOrderSearch info)
        {
            // The list, statistics, page and count calls that follow all take
            // SL_V_WorkOrderSearch, so one search object can feed each of them.
            return wcfClient.Custom<List<SL_V_WorkOrder>>("GetWorkOrderData", info);
        }

        public DataSet GetStatisticsDataSet(SL_V_WorkOrderSearch info)
        {
            return wcfClient.QueryData("GetStatisticsDataSet", info);
        }

        public DataSet GetPagedWorkOrderData(SL_V_WorkOrderSearch info)
        {
            return wcfClient.QueryData("GetPagedWorkOrderData", info);
        }

        public int GetWorkOrderCount(SL_V_WorkOrderSearch info)
        {
            // The count that goes with GetPagedWorkOrderData, returned as an int.
            return wcfClient.Custom<int>("GetWorkOrderCount", info);
        }
        /// <summary>
        /// 通过任务获取逻辑设备
        /// </summary>
        /// <param name="LogicID"></param>
        /// <returns></returns>
        public List<LanveNo.Model.SL_WorkLogicEquipment> GetWorkLogicEquipment(Guid LogicID)
        {
            // Looks up by Guid and returns a list of SL_WorkLogicEquipment.
            return wcfClient.Custom<List<SL_WorkLogicEquipment>>("GetWorkLogicEquipment", LogicID);
        }

        public bool SaveWordOrderMaintain(LanveNo.Model.SL_WorkOrder info)
        {
            // Save and update use the same SL_WorkOrder type under different names.
            // GetWordOrderMaintainModel reads one back by Guid.
            return wcfClient.Custom<bool>("SaveWordOrderMaintain", info);
        }

        public bool UpdateWordOrderMaintain(LanveNo.Model.SL_WorkOrder info)
        {
            return wcfClient.Custom<bool>("UpdateWordOrderMaintain", info);
        }

        public LanveNo.Model.SL_WorkOrder GetWordOrderMaintainModel(Guid orderID)
        {
            return wcfClient.Custom<SL_WorkOrder>("GetWordOrderMaintainModel", orderID);
        }

        public Guid GetProjectIDByLogicID(Guid LogicID)
        {
            // Returns a Guid derived from a logic Guid.
            return wcfClient.Custom<Guid>("GetProjectIDByLogicID", LogicID);
        }
        /// <summary>
        /// 打卡入库
        /// </summary>
        /// <param name="attendanceLog"></param>
        /// <returns>项目ID</returns>
        public Guid InAttendance(AttendanceLog attendanceLog)
        {
            // InAttendance and OutAttendance both take an AttendanceLog and return a Guid.
            return wcfClient.Custom<Guid>("InAttendance", attendanceLog);
        }
        /// <summary>
        /// 打卡结束
        /// </summary>
        /// <param name="attendanceLog"></param>
        /// <returns></returns>
        public Guid OutAttendance(AttendanceLog attendanceLog)
        {
            return wcfClient.Custom<Guid>("OutAttendance", attendanceLog);
        }


        /// <summary>
        /// IOS下载离线包
        /// </summary>
        /// <returns></returns>
        public List<OfflinePackage> GetOfflinePackageData(int FileType)
        {
            // The int FileType is forwarded without validation.
            return wcfClient.Custom<List<OfflinePackage>>("GetOfflinePackageData", FileType);
        }


        /// <summary>
        /// 手持机将维护数据批量编辑到工单操作明细表
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool WorkOrderOper(List<SL_WorkDetailEx> info)
        {
            // The whole list goes in one call, and one bool comes back for all entries.
            return wcfClient.Custom<bool>("WorkOrderOper", info);
        }

        /// <summary>
        /// POST手持机申请工单
        /// </summary>
        /// <param name="apply"></param>
        /// <returns></returns>
        public string PostApplyWorkOrder(ApplyWorkOrder apply)
        {
            // Returns a string, not a bool, unlike most of the work-order operations below.
            return wcfClient.Custom<string>("PostApplyWorkOrder", apply);
        }

        public List<WorkOrderInfo> GetCurrentWorkOrder(Guid UserID)
        {
            // Returns a list of WorkOrderInfo for a user Guid. The pending, processing and
            // complete queries below return the same element type.
            return wcfClient.Custom<List<WorkOrderInfo>>("GetCurrentWorkOrder", UserID);
        }


        public List<SL_WorkHandleDetail> GetWorkHandleData(Guid OrderID)
        {
            return wcfClient.Custom<List<SL_WorkHandleDetail>>("GetWorkHandleData", OrderID);
        }


        public List<LanveNo.Model.WorkOrderInfo> GetPendingWorkOrder(LanveNo.Model.WorkOrderQueryInfo query)
        {
            // The pending, processing and complete queries share WorkOrderQueryInfo and differ
            // only in the name string.
            return wcfClient.Custom<List<WorkOrderInfo>>("GetPendingWorkOrder", query);
        }

        public List<LanveNo.Model.WorkOrderInfo> GetProcessingWorkOrder(LanveNo.Model.WorkOrderQueryInfo query)
        {
            return wcfClient.Custom<List<WorkOrderInfo>>("GetProcessingWorkOrder", query);
        }

        public List<LanveNo.Model.WorkOrderInfo> GetCompleteWorkOrder(LanveNo.Model.WorkOrderQueryInfo query)
        {
            return wcfClient.Custom<List<WorkOrderInfo>>("GetCompleteWorkOrder", query);
        }



        public string GetSignalID(LanveNo.Model.SignalSearch info)
        {
            // Returns a string id from a SignalSearch.
            return wcfClient.Custom<string>("GetSignalID", info);
        }


        public bool CancelWordOrder(LanveNo.Model.SL_WorkDetailEx info)
        {
            // CancelWordOrder and WordOrderWithdraw both take SL_WorkDetailEx and return a bool.
            return wcfClient.Custom<bool>("CancelWordOrder", info);
        }

        public LanveNo.Model.Attendance GetAttendanceByID(System.Guid AttendanceID)
        {
            return wcfClient.Custom<Attendance>("GetAttendanceByID", AttendanceID);
        }

        public bool AcceptWorkOrder(LanveNo.Model.OperateOrderInfo acceptOrderInfo)
        {
            // The accept, process, refund, hang-up, unlock, complete and check calls that follow
            // all take OperateOrderInfo and return a bool. Only the name string selects which
            // action is sent.
            return wcfClient.Custom<bool>("AcceptWorkOrder", acceptOrderInfo);
        }


        public bool ProcessWorkOrder(LanveNo.Model.OperateOrderInfo ProcessOrderInfo)
        {
            return wcfClient.Custom<bool>("ProcessWorkOrder", ProcessOrderInfo);
        }

        public bool ProcessingWorkOrder(LanveNo.Model.OperateOrderInfo ProcessOrderInfo)
        {
            // ProcessWorkOrder and ProcessingWorkOrder send different names with the same argument
            // type, so they are separate calls.
            return wcfClient.Custom<bool>("ProcessingWorkOrder", ProcessOrderInfo);
        }

        public bool RefundWorkOrder(LanveNo.Model.OperateOrderInfo RefundOrderInfo)
        {
            return wcfClient.Custom<bool>("RefundWorkOrder", RefundOrderInfo);
        }


        public bool HangUpWorkOrder(LanveNo.Model.OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("HangUpWorkOrder", OrderInfo);
        }


        public bool UnLockHangWorkOrder(LanveNo.Model.OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("UnLockHangWorkOrder", OrderInfo);
        }

        public bool CompleteWorkOrder(LanveNo.Model.OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("CompleteWorkOrder", OrderInfo);
        }


        public bool CheckPassWorkOrder(LanveNo.Model.OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("CheckPassWorkOrder", OrderInfo);
        }


        public bool CheckNotPassWorkOrder(LanveNo.Model.OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("CheckNotPassWorkOrder", OrderInfo);
        }

        public List<CityInfo> GetCityList()
        {
            // Passes an explicit null and returns a List<CityInfo>.
            return wcfClient.Custom<List<CityInfo>>("GetCityList", null);
        }

        public List<ProjectInfo> GetProjectList(Guid CityID)
        {
            // The city Guid selects the projects, and a typed list comes back.
            return wcfClient.Custom<List<ProjectInfo>>("GetProjectList", CityID);
        }


        public List<WorkOrderState> GetWorkOrderStateList()
        {
            // Another call with an explicit null argument. It returns a List<WorkOrderState>.
            return wcfClient.Custom<List<WorkOrderState>>("GetWorkOrderStateList", null);
        }


        public List<WorkOrderInfo> GetCheckWorkOrder(WorkOrderCheckQuery query)
        {
            // Returns WorkOrderInfo entries, as the other work-order list queries do, but from a
            // WorkOrderCheckQuery.
            return wcfClient.Custom<List<WorkOrderInfo>>("GetCheckWorkOrder", query);
        }

        public List<MaintenanceInfo> GetEquitMaintenanceInfo(MaintenanceQuery query)
        {
            return wcfClient.Custom<List<MaintenanceInfo>>("GetEquitMaintenanceInfo", query);
        }


        public bool WordOrderVisitor(LanveNo.Model.SL_WorkOrder info)
        {
            // WordOrderVisitor writes with an SL_WorkOrder. IsVisitor and GetWorkOrderVisitor read
            // by Guid.
            return wcfClient.Custom<bool>("WordOrderVisitor", info);
        }


        public bool IsVisitor(System.Guid OrderID)
        {
            return wcfClient.Custom<bool>("IsVisitor", OrderID);
        }

        public DataSet GetModuleMenuDataByNodeType(int NodeType)
        {
            return wcfClient.QueryData("GetModuleMenuDataByNodeType", NodeType);
        }

        public bool WorkOrderDistribute(LanveNo.Model.WorkOrderDistribute info)
        {
            // Sends a WorkOrderDistribute object and returns a bool.
            return wcfClient.Custom<bool>("WorkOrderDistribute", info);
        }

        public bool WordOrderWithdraw(LanveNo.Model.SL_WorkDetailEx info)
        {
            return wcfClient.Custom<bool>("WordOrderWithdraw", info);
        }

        public List<DetailOrderInfo> GetOrderDetailData(Guid OrderID)
        {
            // Detail and main order queries return DetailOrderInfo and MainWorkOrderInfo lists
            // respectively.
            return wcfClient.Custom<List<DetailOrderInfo>>("GetOrderDetailData", OrderID);
        }

        public List<MainWorkOrderInfo> GetMainOrderData(QueryMainWorkOrder query)
        {
            return wcfClient.Custom<List<MainWorkOrderInfo>>("GetMainOrderData", query);
        }

        public SL_WorkOrder GetWorkOrderVisitor(Guid WorkOrderID)
        {
            return wcfClient.Custom<SL_WorkOrder>("GetWorkOrderVisitor", WorkOrderID);
        }

        public CheckRightResult IsRightCheckWork(CheckRight info)
        {
            // The only call here that returns a CheckRightResult. It is built from the CheckRight
            // argument.
            return wcfClient.Custom<CheckRightResult>("IsRightCheckWork" , info);
        }

        public List<MaintainSchedule> GetMaintainScheduleData(MaintainScheduleSearch info)
        {
            // MaintainScheduleSearch in, a list of MaintainSchedule out.
            return wcfClient.Custom<List<MaintainSchedule>>("GetMaintainScheduleData", info);

        }


        public bool MaintenPlanImport(byte[] bytes)
        {
            // Byte[] import returning a bool, the same shape as DefaultDiscriptionImport.
            return wcfClient.Custom<bool>("MaintenPlanImport", bytes);
        }

        public string GetRealTimeSignalValue(QuerySignalInfo logicsignal)
        {
            // Takes a QuerySignalInfo and returns the value as a string.
            return wcfClient.Custom<string>("GetRealTimeSignalValue", logicsignal);
        }


        public MaintainSaveData GetMaintainSaveModel(Guid MaintainID)
        {
            // GetMaintainSaveModel reads a MaintainSaveData by Guid, and SaveMaintenPlan sends one
            // back.
            return wcfClient.Custom<MaintainSaveData>("GetMaintainSaveModel", MaintainID);
        }

        public string GetUserNameByID(Guid UserID)
        {
            return wcfClient.Custom<string>("GetUserNameByID", UserID);
        }

        public bool SaveMaintenPlan(MaintainSaveData SaveData)
        {
            return wcfClient.Custom<bool>("SaveMaintenPlan", SaveData);
        }


        public CustomDictionary SL_GetDictionaryModel(Guid DictionaryID)
        {
            return wcfClient.Custom<CustomDictionary>("SL_GetDictionaryModel", DictionaryID);
        }

        public List<String> WorkOrderUserList(Guid WorkID)
        {
            // Returns a List<String> for a work Guid.
            return wcfClient.Custom<List<String>>("WorkOrderUserList", WorkID);
        }


        public int GetNewPendingWorkOrderCount(Guid HandleUserID)
        {
            // Returns the int count for the handling user's Guid.
            return wcfClient.Custom<int>("GetNewPendingWorkOrderCount", HandleUserID);
        }


        public bool UpdateWorkDetailIsView(OperateOrderInfo OrderInfo)
        {
            return wcfClient.Custom<bool>("UpdateWorkDetailIsView", OrderInfo);
        }


        public string GetPerformanceUrl()
        {
            // Passes an explicit null and returns a string.
            return wcfClient.Custom<string>("GetPerformanceUrl", null);
        }
        /// <summary>
        /// 升降机控制柜页面
        /// </summary>
        /// <param name="LogicEquipID"></param>
        /// <returns></returns>
        public DataSet GetLiftData(String LogicEquipID)
        {
            // The string id goes to QueryData unchanged.
            return wcfClient.QueryData("GetLiftData", LogicEquipID);
        }


        public List<SmartUser> GetCheckUserData(Guid OrderID)
        {
           return  wcfClient.Custom<List<SmartUser>>("GetCheckUserData", OrderID);
        }


        public HistoryData GetFirstHistoryDataTime(HistoryDataSearch info)
        {
            // Takes the same HistoryDataSearch as GetHistoryDataBySearch but returns a single
            // HistoryData through Custom.
            return wcfClient.Custom<HistoryData>("GetFirstHistoryDataTime", info);
        }

        public bool DeleteSingeProjectArea(Guid AreaID)
        {
            return wcfClient.Custom<bool>("DeleteSingeProjectArea", AreaID);
        }

        public DataSet GetModuleMenuDataSet(string[] arr)
        {
            // GetModuleMenuDataSet, GetProjectDataByCityIDAndAreaID and BatchUpdateProjectArea
            // take string arrays. The array layout is not checked here.
            return wcfClient.QueryData("GetModuleMenuDataSet", arr);
        }

        public DataSet GetProjectDataByCityIDAndAreaID(string[] arr)
        {
            return wcfClient.QueryData("GetProjectDataByCityIDAndAreaID", arr);
        }

        public DataSet GetSelectModluleMenu(Guid AreaID)
        {
            return wcfClient.QueryData("GetSelectModluleMenu", AreaID);
        }

        public int BatchUpdateProjectArea(string[] arr)
        {
            // Returns an int from the string array instead of a bool.
            return wcfClient.Custom<int>("BatchUpdateProjectArea", arr);
        }

        public DataSet GetProjectDataByCityIDds(Guid cityID)
        {
            return wcfClient.QueryData("GetProjectDataByCityIDds", cityID);
        }


        public DataSet GetFauteList(PageInfo strWhere)
        {
            // The PageInfo parameter is named strWhere but is passed as an object, not a string.
            return wcfClient.QueryData("GetFauteList", strWhere);
        }
        public bool AddEquipMentFaultDefinition(EquipmentFaultDefinition model)
        {
            // The add, update and delete fault-definition calls that follow return Custom's bool.
            // Delete takes only the Guid.
            return wcfClient.Custom<bool>("AddEquipMentFaultDefinition", model);

        }

        public bool UpdateEquipMentFaultDefinition(EquipmentFaultDefinition model)
        {
            return wcfClient.Custom<bool>("UpdateEquipMentFaultDefinition", model);

        }

        public bool DeleteEquipMentFaultDefinition(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteEquipMentFaultDefinition", ID);

        }

        /// <summary>
        /// 获取最新报警数等级报警
        /// </summary>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        [IgnorePerformance]
        public DataSet GetLatestAlarmDataEx(string LastTime)
        {
            // Carries IgnorePerformance, like CheckLatestAlarmLevels, which takes the same
            // LastTime string.
            return wcfClient.QueryData("GetLatestAlarmDataEx", LastTime);
        }

        /// <summary>
        /// Returns the levels as a String from Custom. No parsing happens here.
        /// </summary>
        [IgnorePerformance]
        public String CheckLatestAlarmLevels(string LastTime)
        {
             return  wcfClient.Custom<String>("CheckLatestAlarmLevels", LastTime);
        }


        public DataSet GetAllCityData()
        {
            // Passes an explicit null to QueryData instead of using the name-only form.
            // GetAllCityNames and GetModuleMenuDataForEBA3 do the same.
            return wcfClient.QueryData("GetAllCityData",null);
        }

        public DataSet GetProjectData(Guid CityID)
        {
            return wcfClient.QueryData("GetProjectData", CityID);
        }

        public DataSet GetDutyDataSetByUserAndTime(string[] selct)
        {
            // The string array is forwarded as is.
            return wcfClient.QueryData("GetDutyDataSetByUserAndTime", selct);
        }

        public DataSet GetWorkOrderUserData(WorkOrderUserQuery query)
        {
            // Page and count pair with GetWorkOrderUserDataCount over WorkOrderUserQuery.
            return wcfClient.QueryData("GetWorkOrderUserData", query);
        }

        public int GetWorkOrderUserDataCount(WorkOrderUserQuery query)
        {
            return wcfClient.Custom<int>("GetWorkOrderUserDataCount", query);
        }

        public Guid AddWorkOrderUserData(WorkOrderUser model)
        {
            // The add returns a Guid, and the delete just below takes a Guid.
            return wcfClient.Custom<Guid>("AddWorkOrderUserData", model);
        }

        public bool DeleteWorkOrderUserData(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteWorkOrderUserData", ID);
        }

        public DataSet GetUserDataByCityID(UserQuery Query)
        {
            return wcfClient.QueryData("GetUserDataByCityID", Query);
        }

        public List<LogicEquipmentInfo> GetLogicEquipmentByProjectID(Guid ProjectID)
        {
            // Returns a typed list of LogicEquipmentInfo. GetPumpLogicEquipmentByProjectID takes
            // the same Guid but returns LogicEquipment.
            return wcfClient.Custom<List<LogicEquipmentInfo>>("GetLogicEquipmentByProjectID", ProjectID);
        }

        public MyOrderStat GetMyOrderNum(Guid userID)
        {
            // GetMyOrderNum and GetMyCheckOrderNum take the user's Guid and return the MyOrderStat
            // and MyCheckOrderStat types respectively.
            return wcfClient.Custom<MyOrderStat>("GetMyOrderNum", userID);
        }

        public MyCheckOrderStat GetMyCheckOrderNum(Guid userID)
        {
            return wcfClient.Custom<MyCheckOrderStat>("GetMyCheckOrderNum", userID);
        }

        public List<ProjectArea> GetProjectAreasList(string strSql)
        {
            // The strSql string is forwarded as is, and a List<ProjectArea> comes back.
            return wcfClient.Custom<List<ProjectArea>>("GetProjectAreasList", strSql);
        }

        public DataSet GetReportByLogicEquipID(Report report)
        {
            return wcfClient.QueryData("GetReportByLogicEquipID", report);
        }

        /// <summary>
        /// 工单转发
        /// </summary>
        /// <returns></returns>
        public bool TransferOrder(OperateOrderInfoEx info)
        {
            // Takes OperateOrderInfoEx, not the OperateOrderInfo used by the other order actions.
            return wcfClient.Custom<bool>("TransferOrder", info);
        }

        public List<UserInfo> GetAreaUserByUserID(Guid UserID)
        {
            // Returns a List<UserInfo> for the given user Guid.
            return wcfClient.Custom<List<UserInfo>>("GetAreaUserByUserID", UserID);
        }

        /// <summary>
        /// 用户登录时，获取区域负责人列表（不包括自己）
        /// </summary>
        /// <param name="ProjectID"></param>
        /// <returns></returns>
        public DataSet GetProjectAreaLeaderData(Guid ProjectID)
        {
            return wcfClient.QueryData("GetProjectAreaLeaderData", ProjectID);
        }

        public DataSet GetFaultStatisticDataSet(SL_V_WorkOrderSearch info)
        {
            // GetFaultStatisticDataSet and GetMaintenanceEfficiencyDataSet share the
            // SL_V_WorkOrderSearch type with the work-order queries further up.
            return wcfClient.QueryData("GetFaultStatisticDataSet", info);
        }

        public DataSet GetReportHistory(ReportHistoryCondition rhc)
        {
            // The ReportHistoryCondition object goes to QueryData whole.
            return wcfClient.QueryData("GetReportHistory", rhc);
        }

        public DataSet GetMaintenanceEfficiencyDataSet(SL_V_WorkOrderSearch info)
        {
            return wcfClient.QueryData("GetMaintenanceEfficiencyDataSet", info);
        }


        public DataSet GetUserDataByAreaID(Guid areaId)
        {
            return wcfClient.QueryData("GetUserDataByAreaID", areaId);

        }

        public DataSet GetWorkOrderEvaluation(Guid OrderID)
        {
            // Reads evaluations by order Guid. The add, delete and update evaluation calls below
            // return a bool.
            return wcfClient.QueryData("GetWorkOrderEvaluation", OrderID);
        }

        public bool AddWorkOrderEvaluation(WorkOrderEvaluation m)
        {
            return wcfClient.Custom<bool>("AddWorkOrderEvaluation", m);
        }

        public bool DeleteWorkOrderEvaluation(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteWorkOrderEvaluation", ID);
        }

        public bool CheckReportAutoCompleteService()
        {
            // Passes an explicit null and returns the bool from Custom.
            return wcfClient.Custom<bool>("CheckReportAutoCompleteService", null);
        }

        public bool UpdateWorkOrderEvaluation(WorkOrderEvaluation m)
        {
            return wcfClient.Custom<bool>("UpdateWorkOrderEvaluation", m);
        }

        public DataSet GetPagedLiftData(LiftDataSearch info)
        {
            // Page and count pair with GetLiftDataCount over LiftDataSearch.
            return wcfClient.QueryData("GetPagedLiftData", info);
        }

        public int GetLiftDataCount(LiftDataSearch info)
        {
            return wcfClient.Custom<int>("GetLiftDataCount", info);
        }
        public DataSet GetAllCityNames()
        {
            return wcfClient.QueryData("GetAllCityNames", null);
        }

        public DataSet GetFixReport(String[] select)
        {
            // GetFixReport goes through QueryData, while GetFixReportPlus and
            // GetFixReportPlusComplete use Custom<DataSet> with the same string array.
            return wcfClient.QueryData("GetFixReport", select);
        }

        public DataSet GetModuleMenuDataForEBA3()
        {
            return wcfClient.QueryData("GetModuleMenuDataForEBA3", null);
        }

        public DataSet GetModuleMenuDataForEBA3ByProID(string ProjectID)
        {
            // The project id string is forwarded unchanged.
            return wcfClient.QueryData("GetModuleMenuDataForEBA3ByProID", ProjectID);
        }

        public DataSet GetActiveWorkOrderByMenuID(String MenuID)
        {
            // Takes MenuID as a String. GetAcitiveUserWorkOrderByUserID takes a Guid.
            return wcfClient.QueryData("GetActiveWorkOrderByMenuID", MenuID); 
        }

        public DataSet GetAcitiveUserWorkOrderByUserID(Guid UserID)
        {
            return wcfClient.QueryData("GetAcitiveUserWorkOrderByUserID", UserID);
        }

        public DataSet GetDuty(SearchDuty info)
        {
            // Page and count pair with GetDutyDataCount over SearchDuty.
            return wcfClient.QueryData("GetDuty", info);
        }

        public int GetDutyDataCount(SearchDuty info)
        {
            return wcfClient.Custom<int>("GetDutyDataCount", info);
        }

        public bool AddDutyTable(lanveNo.Model.DutySchedule info)
        {
            // The DutySchedule type is referenced through the lanveNo namespace as written.
            return wcfClient.Custom<bool>("AddDutyTable", info);
        }

        public bool DeleteDutyData(Guid dutyId)
        {
            return wcfClient.Custom<bool>("DeleteDutyData", dutyId);
        }

        public bool BatchDeleteDutyData(string[] select)
        {
            // BatchDeleteDutyData returns a bool, while ExistDuty returns an int for the same kind
            // of string array.
            return wcfClient.Custom<bool>("BatchDeleteDutyData", select);
        }

        public int ExistDuty(string[] select)
        {
            return wcfClient.Custom<int>("ExistDuty", select);
        }

        public List<LanveNo.Model.ProjectArea> GetAreaDataSetByCityId(string cityId)
        {
            // Takes cityId as a string, unlike the Guid city ids used by GetProjectList and
            // GetModelByCityId.
            return wcfClient.Custom<List<ProjectArea>>("GetAreaDataSetByCityId", cityId);
        }

        public LanveNo.Model.AttendanceTimeSet GetAttendanceTimeSetModel(Guid ID)
        {
            // Reads an AttendanceTimeSet by Guid. SaveAttendanceTime sends one back.
            return wcfClient.Custom<AttendanceTimeSet>("GetAttendanceTimeSetModel", ID);
        }
        public DataSet GetUserPerformance(string[] selectStr)
        {
            // Uses Custom<DataSet> for a string array, as GetAttendanceTimeList below does for a
            // single string.
            return wcfClient.Custom<DataSet>("GetUserPerformance", selectStr);
        }

        public bool SaveAttendanceTime(AttendanceTimeSet model)
        {
            return wcfClient.Custom<bool>("SaveAttendanceTime", model);
        }

        public DataSet GetAttendanceTimeList(string dateTimes)
        {
            return wcfClient.Custom<DataSet>("GetAttendanceTimeList", dateTimes);
        }

        public bool ExistsCity(Guid CityID)
        {
            // Returns a bool for a city Guid. GetModelByCityId and DeleteAttendanceTimeset take
            // Guids too.
            return wcfClient.Custom<bool>("ExistsCity", CityID);
        }

        public AttendanceTimeSet GetModelByCityId(Guid cityId)
        {
            return wcfClient.Custom<AttendanceTimeSet>("GetModelByCityId", cityId);
        }

        public bool DeleteAttendanceTimeset(Guid ID)
        {
            return wcfClient.Custom<bool>("DeleteAttendanceTimeset", ID);
        }

        public List<LogicEquipment> GetPumpLogicEquipmentByProjectID(Guid ProjectID)
        {
            return wcfClient.Custom<List<LogicEquipment>>("GetPumpLogicEquipmentByProjectID", ProjectID);

        }

        public int GetRecordCountOfFaultDefiniton(string strWhere)
        {
            // Count and list calls over the same strWhere string for fault definitions.
            return wcfClient.Custom<int>("GetRecordCountOfFaultDefiniton", strWhere);
        }

        public List<EquipmentFaultDefinition> GetFaultDefinitionsModelList(string strWhere)
        {
            return wcfClient.Custom<List<EquipmentFaultDefinition>>("GetFaultDefinitionsModelList", strWhere);
        }

        public PumpAlarm GetPumpAlarmModel(int ID)
        {
            // Reads a PumpAlarm by int id. AddPumpAlarmModel returns an int, and the update
            // returns a bool.
            return wcfClient.Custom<PumpAlarm>("GetPumpAlarmModel", ID);
        }

        public int AddPumpAlarmModel(PumpAlarm model)
        {
            return wcfClient.Custom<int>("AddPumpAlarmModel", model);
        }


        public int GetPumpAlarmCount(PumpAlarmSearch info)
        {
            // The PumpAlarmSearch type drives the count, list and record queries. Each DataSet
            // comes from Custom<DataSet>, not QueryData.
            return wcfClient.Custom<int>("GetPumpAlarmCount", info);
        }

        public DataSet GetPumpAlarm(PumpAlarmSearch info)
        {
            return wcfClient.Custom<DataSet>("GetPumpAlarm", info);
        }

        public bool UpdatePumpAlarmDetail(PumpAlarm model)
        {
            return wcfClient.Custom<bool>("UpdatePumpAlarmDetail", model);
        }

        public bool DeletePumpAlarm(int ID)
        {
            return wcfClient.Custom<bool>("DeletePumpAlarm", ID);
        }


        public DataSet GetPumpAlarmRecord(PumpAlarmSearch info)
        {
            return wcfClient.Custom<DataSet>("GetPumpAlarmRecord", info);
        }

        public int GetPumpAlarmRecordCount(PumpAlarmSearch info)
        {
            return wcfClient.Custom<int>("GetPumpAlarmRecordCount", info);
        }

        public DataSet GetPumpAlarmData(PumpAlarmDataSearch info)
        {
            // Page and count pair over PumpAlarmDataSearch, again through Custom.
            return wcfClient.Custom<DataSet>("GetPumpAlarmData", info);
        }

        public int GetPumpAlarmDataCount(PumpAlarmDataSearch info)
        {
            return wcfClient.Custom<int>("GetPumpAlarmDataCount", info);
        }

        public DataSet GetAlarmDataBySearchType(AlarmSearch alarmSearch)
        {
            // Same AlarmSearch type as GetAlarmDataBySearch, but sent under a different name
            // through Custom<DataSet>.
            return wcfClient.Custom<DataSet>("GetAlarmDataBySearchType", alarmSearch);
        }

        public DataSet GetFixReportPlusComplete(string[] select)
		{
            return wcfClient.Custom<DataSet>("GetFixReportPlusComplete", select);
		}

        public DataSet GetFixReportPlus(String[] select)
		{
            return wcfClient.Custom<DataSet>("GetFixReportPlus", select);
		}
        public SS_Topic GetSS_TopicModelByID(int ID)
		{
            // GetSS_TopicModelByID and GetTopicModel both map an int to an SS_Topic and differ
            // only in the name string.
            return wcfClient.Custom<SS_Topic>("GetSS_TopicModelByID", ID);
		}

        public DataSet GetModelListByName(string topicName)
		{
            // Takes a topic name string and returns a DataSet from Custom.
            return wcfClient.Custom<DataSet>("GetModelListByName", topicName);
		}
        public bool SendMail(Email email)
		{
            // The Email object goes out whole and a bool comes back.
            return wcfClient.Custom<bool>("SendMail", email);
		}
        public SS_Topic GetTopicModel(int ID)
		{
            return wcfClient.Custom<SS_Topic>("GetTopicModel", ID);
		}
        public bool UpdateSS_Topic(SS_Topic model)
		{
            return wcfClient.Custom<bool>("UpdateSS_Topic", model);
		}

        public DataSet GetAllTopicDataOBTime()
        {
            // Passes an explicit null and requests a DataSet through Custom.
            return wcfClient.Custom<DataSet>("GetAllTopicDataOBTime", null);
        }
        public DataSet GetAnswerData(AnswerSearch AnswerSearch)
		{
            // Page and count pair over AnswerSearch.
            return wcfClient.Custom<DataSet>("GetAnswerData", AnswerSearch);
		}

        public int GetAnswerDataCount(AnswerSearch AnswerSearch)
		{
            return wcfClient.Custom<int>("GetAnswerDataCount", AnswerSearch);
		}
        public bool AddSS_Post_User(List<SS_Post_User> list)
		{
            // The list of SS_Post_User goes out in one call and one bool comes back.
            return wcfClient.Custom<bool>("AddSS_Post_User", list);
		}
        public DataSet GetSS_TopicReport(TopicSearch topicSearch)
		{
            // The report, list, count and print calls share TopicSearch. PrintCReprot sends its
            // name spelled as the method is.
            return wcfClient.Custom<DataSet>("GetSS_TopicReport", topicSearch);
		}
        public DataSet GetSS_TopicList(TopicSearch topicSearch)
		{
            return wcfClient.Custom<DataSet>("GetSS_TopicList", topicSearch);
		}
        public int GetTopicRecordCount(TopicSearch topicSearch)
		{
            return wcfClient.Custom<int>("GetTopicRecordCount", topicSearch);
		}
        public DataSet PrintCReprot(TopicSearch topicSearch)
		{
            return wcfClient.Custom<DataSet>("PrintCReprot", topicSearch);
		}

        public int AddSS_Topic(SS_Topic topic)
		{
            // AddSS_Topic returns an int, as AddAlarmLevel does.
            return wcfClient.Custom<int>("AddSS_Topic", topic);
		}

        public bool DeleteSS_Answer(int id)
		{
            return wcfClient.Custom<bool>("DeleteSS_Answer", id);
		}

        public DataSet GetSS_QuestionList(QusetionSearch qs)
		{
            // Page and count pair over QusetionSearch.
            return wcfClient.Custom<DataSet>("GetSS_QuestionList", qs);
		}

        public int GetSS_QuestionRecordCount(QusetionSearch qs)
		{
            return wcfClient.Custom<int>("GetSS_QuestionRecordCount", qs);
		}
        public DataSet GetLogicSignalDataForTurnON(System.Guid LogicEquipID)
		{
            return wcfClient.Custom<DataSet>("GetLogicSignalDataForTurnON", LogicEquipID);
		}
        public DataSet GetAttendanceLogDataForKaoQing(SL_AttendanceSeach query)
		{
            return wcfClient.Custom<DataSet>("GetAttendanceLogDataForKaoQing", query);
		}
        /// <summary>
        /// 测试用接口
        /// </summary>
        /// <returns></returns>
        public DataSet JKtest()
		{
            // Passes an explicit null through Custom<DataSet>.
            return wcfClient.Custom<DataSet>("JKtest", null);
		}

        public List<SS_Post_User> GetSS_Post_User_ModelList(SS_Post_User postUser)
        {
            // The SS_Post_User argument acts as the query, and a list of the same type comes back.
            return wcfClient.Custom<List<SS_Post_User>>("GetSS_Post_User_ModelList", postUser);

        }
        #endregion

    }
}
