using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using LanveNo.Model;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 文件说明：业务方法的接口
    /// </summary>
    public interface IServiceMethod
    {
        /// <summary>
        /// 获取信号数据
        /// </summary>
        /// <param name="signal">信号</param>
        /// <returns>信号的值</returns>
        string GetSignalData(SignalInfo signal);

        /// <summary>
        /// 获取信号数据（扩展版）
        /// </summary>
        /// <param name="signal">信号</param>
        /// <returns>信号的值信号自身</returns>
        SignalData GetSignalDataEx(SignalInfo signal);

        /// <summary>
        /// 增加项目区域
        /// </summary>
        /// <param name="model">区域model</param>
        /// <returns>成功返回true 否则返回false </returns>
        bool AddProjectArea(ProjectArea model);

        /// <summary>
        /// 删除项目区域
        /// </summary>
        /// <param name="AreaID">ID</param>
        /// <returns>成功返回true 否则返回false </returns>
        bool DeleteSingeProjectArea(Guid AreaID);

        /// <summary>
        /// 检索出某项目下的项目区域数据源
        /// </summary>
        /// <param name="strWhere">检索条件</param>
        /// <returns>项目区域对应的数据源</returns>
        DataSet GetProjectAreaList(string strWhere);

        /// <summary>
        /// 通过调用一个存储过程获得相关模块分类
        /// </summary>
        /// <param name="arr">多个查询条件，数组内部对应着产存储过数中的</param>
        /// <returns>相关模块的数据源</returns>
        DataSet GetModuleMenuDataSet(string[] arr);

        /// <summary>
        /// 获得项目信息
        /// </summary>
        /// <param name="cityID">查询条件，城市ID</param>
        /// <returns>相关的项目数据源</returns>
        DataSet GetProjectDataByCityIDds(Guid cityID);

        /// <summary>
        /// 根据城市菜单和项目区域菜单的ID查询数据
        /// </summary>
        /// <param name="arr">多个查询条件，数组内部对应着产存储过数中的</param>
        /// <returns>通过存储过程查询出来的某个信息</returns>
        DataSet GetProjectDataByCityIDAndAreaID(string[] arr);

        /// <summary>
        /// 根据ID修改项目所在区域的信息
        /// </summary>
        /// <param name="model">项目区域对应的实体</param>
        /// <returns>修改成功返回true 否则返回false</returns>
        bool UpdateProjectArea(ProjectArea model);

        /// <summary>
        /// 信号点值写入
        /// </summary>
        /// <param name="signal">信号帐套</param>
        /// <returns>写入成功返回true 否则返回false</returns>
        bool SetSignalData(SignalInfo signal);

        /// <summary>
        /// 判断传入的信号是否超过报警阈值
        /// </summary>
        /// <param name="signal">信号帐套</param>
        /// <returns>超过报警阈值返回true 否在返回false</returns>
        bool SignalIsAlarm(SignalInfo signal);

        /// <summary>
        /// 更新报警日志
        /// </summary>
        /// <param name="alarmLog">报警日志model</param>
        /// <returns>修改成功返回true 否则返回false</returns>
        bool AlarmLogUpdate(AlarmLog alarmLog);

        /// <summary>
        /// 更新报警日志
        /// </summary>
        /// <param name="alarmLog">报警日志model</param>
        /// <returns>修改成功返回true 否则返回false</returns>
        bool AlarmLogUpdateBatch(AlarmLogBatch alarmLog);

        /// <summary>
        /// 根据用户信息来获取模块菜单入口数据
        /// </summary>
        /// <param name="userInfo">相关联级间的SUser</param>
        /// <returns>对应的菜单模块数据源</returns>
        DataSet GetUserModuleInfo(SUser userInfo);

        /// <summary>
        /// 查询字典表信息
        /// </summary>
        /// <returns>字典表的数据源</returns>
        DataSet GetDictionary();

        /// <summary>
        /// 获取Linkage列表
        /// </summary>
        DataSet GetLinkageData();

        /// <summary>
        /// 根据序号获取Linkage
        /// </summary>
        Linkage GetLinkageNameByNO(int NO);

        /// <summary>
        /// 根据查询条件分页获取报警信息
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>报警数据</returns>
        DataSet GetAlarmDataBySearch(AlarmSearch info);

        /// <summary>
        /// Looks up alarm sound data for the alarm levels in the list. The contract does not say
        /// what happens when the list is empty or null.
        /// </summary>
        DataSet GetAlarmSoundByLeveList(List<string> list);

        /// <summary>
        /// The last query time is passed as a string, not a DateTime, so caller and implementation
        /// must agree on its text format. GetLatestAlarmDataEx takes the same parameter.
        /// </summary>
        DataSet GetLatestAlarmData(string LastTime);

        /// <summary>
        /// 根据条件获取报警信息条数
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>条数</returns>
        int GetAlarmDataBySearchCount(AlarmSearch info);

        /// <summary>
        /// 根据查询条件分页获取停车场信息
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>停车场数据</returns>
        DataSet GetParkingLotBySearch(ParkingLotSearch info);

        /// <summary>
        /// 根据条件获取停车场信息条数
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>条数</returns>
        int GetParkingLotBySearchCount(ParkingLotSearch info);

        /// <summary>
        /// 根据查询条件分页获取通知信息
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>通知数据</returns>
        DataSet GetInformationBySearch(InformationSearch info);

        /// <summary>
        /// 根据条件获取通知信息条数
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>条数</returns>
        int GetInformationBySearchCount(InformationSearch info);

        /// <summary>
        /// 根据查询条件分页获取系统日志数据
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>系统日志数据</returns>
        DataSet GetSysLogDataBySearch(SysLogSearch info);

        /// <summary>
        /// 根据条件获取系统日志条数
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>条数</returns>
        int GetSysLogDataBySearchCount(SysLogSearch info);

        /// <summary>
        /// 添加报警组信息
        /// </summary>
        /// <param name="info">报警组数据</param>
        Guid AddAlarmGroup(AlarmGroup info);

        /// <summary>
        /// 更新报警组信息
        /// </summary>
        /// <param name="info">报警组数据</param>
        bool UpdateAlarmGroup(AlarmGroup info);

        /// <summary>
        /// 添加用户组信息
        /// </summary>
        /// <param name="info">用户组数据</param>
        bool AddUserGroup(UserGroup info);

        /// <summary>
        /// 更新用户组信息
        /// </summary>
        /// <param name="info">用户组数据</param>
        bool UpdateUserGroup(UserGroup info);

        /// <summary>
        /// 添加报表归档信息
        /// </summary>
        /// <param name="info">报表归档数据</param>
        Guid AddReportRecord(ReportRecord info);

        /// <summary>
        /// 更新报表归档信息
        /// </summary>
        /// <param name="info">报表归档数据</param>
        bool UpdateReportRecord(ReportRecord info);

        /// <summary>
        /// 添加角色信息
        /// </summary>
        /// <param name="info">角色数据</param>
        bool AddRole(Role info);

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="info">重置密码数据</param>
        bool ResetPass(ResetPass info);

        /// <summary>
        /// 更新角色信息
        /// </summary>
        /// <param name="info">角色数据</param>
        bool UpdateRole(Role info);

        /// <summary>
        /// 添加报警级别信息
        /// </summary>
        /// <param name="info">报警级别数据</param>
        int AddAlarmLevel(AlarmLevel info);

        /// <summary>
        /// 更新报警级别信息
        /// </summary>
        /// <param name="info">报警级别数据</param>
        bool UpdateAlarmLevel(AlarmLevel info);

        /// <summary>
        /// 根据查询条件分页查询报警通知组信息
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>报警通知组信息</returns>
        DataSet GetPagedAlarmGroupData(PagedAlarmInfo info);

        /// <summary>
        /// 根据查询条件查询报警通知组记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetAlarmGroupDataCount(PagedAlarmInfo info);

        /// <summary>
        /// 获取有效的用户组信息
        /// </summary>
        /// <returns>用户组数据源</returns>
        DataSet GetPagedUserGroupData(UserGroupSearch info);

        /// <summary>
        /// Gets alarm shield data. It takes no arguments, so it has no paging or filter.
        /// </summary>
        DataSet GetAlarmShieldData();

        /// <summary>
        /// 根据查询条件查询用户组记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetUserGroupDataCount(UserGroupSearch info);


        /// <summary>
        /// 根据查询条件分页查询报表归档信息
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>报表归档信息</returns>
        DataSet GetPagedReportRecordData(PagedReportRecordInfo info);

        /// <summary>
        /// 根据查询条件查询报表归档记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetReportRecordDataCount(PagedReportRecordInfo info);


        /// <summary>
        /// 根据查询条件分页查询报表归档信息
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>报表归档信息</returns>
        DataSet GetPagedReportRecordRightData(PagedReportRecordInfo info);

        /// <summary>
        /// 根据查询条件查询报表归档记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetReportRecordRightDataCount(PagedReportRecordInfo info);

        /// <summary>
        /// 获取有效的用户组信息
        /// </summary>
        /// <returns>用户组数据源</returns>
        DataSet GetUserGroupData();

        /// <summary>
        /// 获取有效的用户组信息及用户信息
        /// </summary>
        /// <returns>用户组数据源</returns>
        DataSet GetUserAndGroupData();

        /// <summary>
        /// Counts records using a raw where-clause string supplied by the caller.
        /// </summary>
        int GetRecordCount(string where);

        /// <summary>
        /// 查询项目区域的数据源
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>项目区域对应的信息</returns>
        DataSet GetPagedProjectAreaData(PageInfo info);


        /// <summary>
        /// 获取有效的角色信息
        /// </summary>
        /// <returns>角色数据源</returns>
        DataSet GetRoleData();


        /// <summary>
        /// 获取有效的角色信息
        /// </summary>
        /// <returns>角色数据源</returns>
        DataSet GetRoleToString();

        /// <summary>
        /// 获取Role模块数据
        /// </summary>
        /// <param name="RoleID">角色ID</param>
        /// <returns>角色模块数据</returns>
        DataSet GetRoleModuleData(Guid RoleID);

        /// <summary>
        /// 获取报表的角色
        /// </summary>
        /// <param name="ReportID">报表ID</param>
        /// <returns>报表角色</returns>
        DataSet GetReportRoleByReportID(Guid ReportID);

        /// <summary>
        /// 获取User的角色与权限
        /// </summary>
        /// <param name="userid">用户id</param>
        /// <returns>角色与权限数据</returns>
        DataSet GetUserRoleRightData(Guid userid);

        /// <summary>
        /// 根据角色id与分组id获人或用户名
        /// </summary>
        /// <param name="SeeUserData">用户名、用户组名、角色名</param>
        /// <returns>用户信息</returns>
        DataSet GetUserByRoleAndGroup(SeeUser SeeUserData);

        /// <summary>
        /// Moves users described by the SeeUser argument. The bool result is the only outcome
        /// returned.
        /// </summary>
        bool MoveUserTo(SeeUser MoveUser);
        /// <summary>
        /// 分页获取角色信息
        /// </summary>
        /// <param name="info">检索条件</param>
        /// <returns>包含分页信息的角色数据</returns>
        DataSet GetPagedRoleData(RoleSearch info);


        /// <summary>
        /// 根据查询条件查询用户组权限记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetRoleDataCount(RoleSearch info);

        /// <summary>
        /// 根据查询条件分页查询报警级别信息
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>报警级别信息</returns>
        DataSet GetPagedAlarmLevelData(AlarmLevelInfo info);

        /// <summary>
        /// 根据查询条件查询报警级别记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetAlarmLevelDataCount(AlarmLevelInfo info);

        /// <summary>
        /// 获取有效的报警级别信息
        /// </summary>
        /// <returns>报警级别数据源</returns>
        DataSet GetAlarmLevelData();

        /// <summary>
        /// 分页获取计划任务信息
        /// </summary>
        /// <param name="info">检索条件</param>
        /// <returns>包含分页信息的计划任务数据</returns>
        DataSet GetPagedScheduleData(PagedScheduleInfo info);

        /// <summary>
        /// 根据查询条件查询计划任务记录数
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>记录数</returns>
        int GetScheduleDataCount(PagedScheduleInfo info);

        /// <summary>
        /// 获取有效的业务模块信息
        /// </summary>
        /// <returns>业务模块数据源</returns>
        DataSet GetPagedModuleData();

        /// <summary>
        /// 查询业务模块记录数
        /// </summary>
        /// <returns>记录数</returns>
        int GetModuleDataCount();

        /// <summary>
        /// 角色对模块权限
        /// </summary>
        /// <param name="info">角色对模块权限</param>
        bool SaveRoleModule(SaveRoleModule info);

        /// <summary>
        /// 权限分配给报表
        /// </summary>
        /// <param name="info">权限分配给报表</param>
        bool SaveReportRecordRole(SaveReportRightModule info);

        /// <summary>
        /// 通过sysConfigID查询相应的逻辑设备实体
        /// </summary>
        /// <param name="getid">sysConfigID</param>
        /// <returns>逻辑设备实体</returns>
        Equipment GetEquipmentDataInfo(string getid);


        /// <summary>
        /// 根据模块名称获取模块
        /// </summary>
        /// <param name="ModuleName">模块名</param>
        /// <returns>返回模块</returns>
        Module GetModuleByName(string ModuleName);

        /// <summary>
        /// 获取业务模块
        /// </summary>
        /// <returns>业务模块信息</returns>
        DataSet GetModule();


        /// <summary>
        /// 获取计划任务信息
        /// </summary>
        /// <param name="ScheduleID">计划任务ID</param>
        /// <returns>计划任务信息</returns>
        Schedule GetScheduleByID(int ScheduleID);

        /// <summary>
        /// 获取报警组信息
        /// </summary>
        /// <param name="AlarmID">报警组ID</param>
        /// <returns>报警组信息</returns>
        AlarmGroup GetAlarmGroupModel(Guid AlarmID);

        /// <summary>
        /// 获取用户组信息
        /// </summary>
        /// <param name="UserGroupID">用户组ID</param>
        /// <returns>用户组信息</returns>
        UserGroup GetUserGroupModel(Guid UserGroupID);

        /// <summary>
        /// 获取报表归档信息
        /// </summary>
        /// <param name="ReportRecordID">报表归档ID</param>
        /// <returns>报表归档信息</returns>
        ReportRecord GetReportRecordModel(Guid ReportRecordID);

        /// <summary>
        /// 获取角色信息
        /// </summary>
        /// <param name="RoleID">角色归档ID</param>
        /// <returns>角色归档信息</returns>
        Role GetRoleModel(Guid RoleID);

        /// <summary>
        /// 获取报警级别信息
        /// </summary>
        /// <param name="AlarmLevelNo">报警级别ID</param>
        /// <returns>报警级别信息</returns>
        AlarmLevel GetAlarmLevelModel(int AlarmLevelNo);

        /// <summary>
        /// 删除报警通知组信息
        /// </summary>
        /// <param name="AlarmID">报警组信息</param>
        bool DeleteAlarmGroup(Guid AlarmID);

        /// <summary>
        /// 删除报警信息
        /// </summary>
        /// <param name="NoLst">报警信息NoLst</param>
        bool DeleteAlarmLog(List<string> NoLst);

        /// <summary>
        /// 屏蔽报警信息
        /// </summary>
        /// <param name="AlarmLst">报警信息AlarmLst</param>
        bool ShieldAlarmLog(List<AlarmShield> AlarmLst);

        /// <summary>
        /// 获取统计信息
        /// </summary>
        /// <param name="info">统计查询参数</param>
        DataSet GetStatisticsDataSet(SL_V_WorkOrderSearch info);

        /// <summary>
        /// 获取系统时间
        /// </summary>
        DateTime GetSystemTime();

        /// <summary>
        /// 删除用户组信息
        /// </summary>
        /// <param name="info">用户组信息</param>
        bool DeleteUserGroup(UpdateStop info);

        /// <summary>
        /// 删除报表归档信息
        /// </summary>
        /// <param name="ID">报表归档信息</param>
        bool DeleteReportRecord(Guid ID);

        /// <summary>
        /// 删除报警屏蔽信息
        /// </summary>
        /// <param name="ID">报警屏蔽信息</param>
        bool DeleteAlarmShield(Guid ID);

        /// <summary>
        /// 删除角色信息
        /// </summary>
        /// <param name="us">角色信息</param>
        bool DeleteRole(UpdateStop us);

        /// <summary>
        /// 删除报警级别信息
        /// </summary>
        /// <param name="LevelID">报警级别信息</param>
        bool DeleteAlarmLevel(int LevelID);

        /// <summary>
        /// 获取报警通知组信息
        /// </summary>
        /// <param name="info">参数</param>
        /// <returns>报警通知组信息</returns>
        DataSet GetAlarmGroup(AlarmGroupInfo info);

        /// <summary>
        /// 添加计划任务
        /// </summary>
        /// <param name="info">计划任务数据</param>
        bool AddSchedule(Schedule info);

        /// <summary>
        /// 更新计划任务信息
        /// </summary>
        /// <param name="info">计划任务数据</param>
        bool UpdateSchedule(Schedule info);


        /// <summary>
        /// 删除计划任务信息
        /// </summary>
        /// <param name="ScheduleID">计划任务信息</param>
        bool DeleteSchedule(int ScheduleID);

        /// <summary>
        /// 分页获取用户信息
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>用户分页数据</returns>
        DataSet GetPagedUserData(UserSearch info);

        /// <summary>
        /// 添加用户信息
        /// </summary>
        /// <param name="userInfo">用户数据</param>
        /// <returns>成功返回true 否则返回false</returns>
        bool AddUser(User userInfo);

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="info">用户数据</param>
        /// <returns>成功返回true 否则返回false</returns>
        bool DeleteUser(UpdateStop info);

        /// <summary>
        /// 获取用户信息实体类
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>用户</returns>
        User GetModel(Guid UserID);

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="user">用户数据</param>
        bool UpdateUser(User user);

        /// <summary>
        /// 根据查询条件查询用户记录数
        /// </summary>
        /// <param name="info">用户查询条件</param>
        /// <returns>记录数</returns>
        int GetUserDataCount(UserSearch info);

        /// <summary>
        /// 获取有效的用户信息
        /// </summary>
        /// <returns>用户数据源</returns>
        DataSet GetUserData();

        /// <summary>
        /// Gets all users. Compare GetUserData, which is documented as returning only valid users.
        /// </summary>
        DataSet GetAllUser();

        /// <summary>
        /// 根据用户ID查询用户数据
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>用户实体类</returns>       
        User GetUserModel(string UserID);

        /// <summary>
        /// 通过模块菜单信息查询特定的模块菜单
        /// </summary>
        /// <param name="info">多值查询条件</param>
        /// <returns>数组（符合条件的模块菜单）</returns>
        ModuleMenu[] GetModuleMenuArray(ModuleMenuInfo info);


        /// <summary>
        /// 通过模块菜单ID 查询响应的模块菜单信息
        /// </summary>
        /// <param name="LoginPageID">模块菜单ID</param>
        ModuleMenu GetModuleMenuModel(Guid LoginPageID);

        /// <summary>
        /// 通过传入的string参数查询逻辑设备数据
        /// </summary>
        /// <param name="parameter">对应的逻辑设备名称</param>
        /// <returns>符合条件的逻辑设备数据集</returns>
        DataSet GetEquipmentData(string parameter);

        /// <summary>
        /// 通过传入的信息参数查询逻辑设备的数据
        /// </summary>
        /// <param name="info">对应的条件集合</param>
        /// <returns>对应的逻辑设备模型数组</returns>
        Equipment[] GetEquipmentArray(EquipmentInfo info);

        /// <summary>
        /// 根据传入的信息查询对应的数据
        /// </summary>
        /// <param name="info">对应的查询条件</param>
        /// <returns>符合条件的数据集</returns>
        DataSet GetSignal(SignalInfo info);

        /// <summary>
        /// 通过传入对应的查询条件获取对应信号量
        /// </summary>
        /// <param name="info">对应的查询条件</param>
        /// <returns>对应的数据实体</returns>
        Signal GetSignalModel(SignalInfo info);

        /// <summary>
        /// 根据Logic信号的ID查询对应的信号量
        /// </summary>
        /// <param name="LogicSignalID">逻辑设备ID</param>
        /// <returns>对应的信号ID</returns>
        Signal GetSignalByLogicSignalID(int LogicSignalID);

        /// <summary>
        /// 根据ID修改对应的信号量
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>修改成功返回真 反之 返回fasle</returns>
        bool UpdateSignalModel(Signal model);

        /// <summary>
        /// 通过传入的值获取ModuleMenu数据
        /// </summary>
        /// <param name="moduleName">传回的值</param>
        /// <returns>对应数据的dataSet</returns>
        DataSet GetModuleMenuData(string moduleName);

        /// <summary>
        /// 通过文件资源ID查找文件资源
        /// </summary>
        /// <param name="ResourceIDs">文件ID</param>
        /// <returns>对应的文件数据</returns>
        DataSet GetResourceFileData(string ResourceIDs);

        /// <summary>
        /// 根据文件ID获取文件资源数据
        /// </summary>
        /// <param name="ResourceIDs">文件ID</param>
        /// <returns>对应的文件</returns>
        DataSet GetResourceInfoData(string ResourceIDs);

        /// <summary>
        /// 根据模块菜单ID获取指定的菜单模块
        /// </summary>
        /// <param name="MenuID">菜单模块ID</param>
        /// <returns>对应的菜单模块</returns>
        ModuleMenu GetModuleMenuByMenuID(Guid MenuID);

        /// <summary>
        /// 根据查询条件查询历史数据
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>历史数据记录</returns>
        DataSet GetHistoryDataBySearch(HistoryDataSearch info);

        /// <summary>
        /// 通过参数编号获取参数数据
        /// </summary>
        /// <param name="ParamterCode">编号</param>
        /// <returns>参数数据</returns>
        SysParamter GetSysParamter(string ParamterCode);

        /// <summary>
        /// 依据多个ID查询模块菜单
        /// </summary>
        /// <param name="moduleMenuIDs">模块ID</param>
        /// <returns>模块菜单</returns>
        ModuleMenu[] GetModuleMenuByIDs(string moduleMenuIDs);

        /// <summary>
        /// 获取电力监控的条件
        /// </summary>
        /// <param name="str">关键字</param>
        DataSet GetElectricConditionData(string str);

        /// <summary>
        /// 获取电力监控的下拉框的条件（2期）
        /// </summary>
        DataSet GetElectricConditionData_2();

        /// <summary>
        /// 获取相关联级
        /// </summary>
        DataSet GetLogicSignalData(Guid LogicEquipID);

        /// <summary>
        /// 返回电力监控数据集
        /// </summary>
        DataSet GetElectricReportData(ElectricCondition ElectricCondition);

        /// <summary>
        /// 通过菜单ID 报表信息
        /// </summary>
        /// <param name="MenuID">菜单模块ID</param>
        DataSet GetReportByMenuID(Report MenuID);

        /// <summary>
        /// 根据电力监控功能获取逻辑设备列表
        /// </summary>
        DataSet GetLogicEquipDataByElect(Guid MenuID);

        /// <summary>
        /// 根据报表ID获取报表
        /// </summary>
        /// <param name="ReportID">报表ID</param>
        /// <returns>报表</returns>
        DataSet GetReportByID(Guid ReportID);

        /// <summary>
        /// 根据菜单ID查询对应的逻辑设备ID
        /// </summary>
        /// <param name="MenuID">逻辑设备对应菜单</param>
        /// <returns>对应的逻辑设备名称</returns>
        DataSet GetLogicEquipment(string MenuID);

        /// <summary>
        /// 依据逻辑ID查询逻辑设备数据
        /// </summary>
        /// <param name="LogicEquipID">逻辑设备ID</param>
        /// <returns>对应的数据集</returns>
        DataSet GetLogicEquipmentById(string LogicEquipID);

        /// <summary>
        /// 通过传入的信息查询对应的数据实体
        /// </summary>
        /// <param name="info">查询的参数</param>
        /// <returns>对应的数据实体</returns>
        LogicSignal GetLogicSignalByInfo(SignalInfo info);

        /// <summary>
        /// 根据查询条件获取信号ID
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>信号ID</returns>
        string GetSignalID(SignalSearch info);

        /// <summary>
        /// 通过逻辑设备ID查询对应的逻辑设备信息
        /// </summary>
        /// <param name="LogicEquipID">逻辑设备ID</param>
        /// <returns>对应信息的dataSet</returns>
        DataSet GetLogicSignal(string LogicEquipID);

        /// <summary>
        /// 根据查询条件分页查询短信历史数据
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>短信历史数据</returns>
        DataSet GetSmsDataBySearch(SmsSearch info);

        /// <summary>
        /// 根据查询条件查询短信历史数据记录数
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>记录数</returns>
        int GetSmsDataBySearchCount(SmsSearch info);

        /// <summary>
        /// 通过传入对应的逻辑ID信息查询数据库连接状态
        /// </summary>
        /// <param name="logicEquipIDs">逻辑ID</param>
        /// <returns>对应的逻辑ID的状态</returns>
        int GetNetworkStatus(string logicEquipIDs);

        /// <summary>
        /// 写入报警信息
        /// </summary>
        /// <param name="logicEquipIDs">逻辑设备ID</param>
        /// <returns>写入成功返回true 否则返回false</returns>
        bool LogicEquipIsAlarm(string logicEquipIDs);

        /// <summary>
        /// 通过对应的报表信息查询对应的通讯报表信息
        /// </summary>
        /// <param name="info">查询的报表信息</param>
        /// <returns>查询的结果集</returns>
        DataSet GetCommunicationReport(CommunicationReportInfo info);

        /// <summary>
        /// 通过传入对应的资源ID 查询对应的资源ID信号
        /// </summary>
        /// <param name="CommResourceId">资源ID</param>
        /// <returns>对应的状态值</returns>
        StateData GetCommunicationStatus(string CommResourceId);

        /// <summary>
        /// 根据逻辑设备编码查询设备状态
        /// </summary>
        /// <param name="EquipmentId">逻辑设备ID</param>
        /// <returns>查询的结果值</returns>
        StateData GetEquipmentStatus(string EquipmentId);


        /// <summary>
        /// 根据用户ID查询对应的数据的菜单ID
        /// </summary>
        /// <param name="UserID">用户ID</param>
        string GetUserMeunIDByUserID(string UserID);

        /// <summary>
        /// 根据用户ID查询对应的菜单数据
        /// </summary>
        DataSet GetUserMeunDataByUserID(string UserID);

        /// <summary>
        /// 通过系统参数类型获取参数数据
        /// </summary>
        /// <param name="ParamterType">编号</param>
        /// <returns>参数数据</returns>
        DataSet GetSysParamterData(int ParamterType);

        /// <summary>
        /// 通过逻辑设备ID获取电梯数据
        /// </summary>
        /// <param name="LogicEquipID">逻辑设备ID</param>
        /// <returns>对应的电梯数据集</returns>
        DataSet GetLiftData(string LogicEquipID);

        /// <summary>
        /// 通过一些传入的值获取对应的集合
        /// </summary>
        /// <param name="selectinfo">传入的条件</param>
        DataSet GetTableData(SelectTableData selectinfo);

        /// <summary>
        /// Gets equipment and signal data for the given project code in a single DataSet.
        /// </summary>
        DataSet GetEquipmentAndSignalData(string projectcode);

        /// <summary>
        /// Each Sync method takes its payload as a raw byte array, so the contract fixes no layout.
        /// Sender and receiver must agree on the encoding outside this interface, and changing it
        /// on one server tier only would break syncing with the others.
        /// </summary>
        bool SyncResourceFile(byte[] dsBuffer);

        /// <summary>
        /// Takes the same opaque byte-array payload as the other Sync methods. The bool result is
        /// the only outcome the caller sees.
        /// </summary>
        bool SyncTemplate(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload. The contract gives no per-row result, so a false
        /// return cannot show which entries failed.
        /// </summary>
        bool SyncEquipmentType(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload, in the same style as the other Sync methods.
        /// </summary>
        bool SyncCommResource(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload. The shape of the data must match what the receiving
        /// side expects for equipment.
        /// </summary>
        bool SyncEquipment(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload. The bool result covers the whole buffer, not single
        /// signals.
        /// </summary>
        bool SyncSignal(byte[] dsBuffer);
        /// <summary>
        /// 更新报警日志
        /// </summary>
        bool SyncAlarmLog(byte[] dsBuffer);
        /// <summary>
        /// 添加报警日志
        /// </summary>
        bool AddAlarmLog(byte[] dsAlarms);

        /// <summary>
        /// Takes an opaque byte-array payload for logic equipment, in the same style as the other
        /// Sync methods.
        /// </summary>
        bool SyncLogicEquipment(byte[] dsBuffer);

        /// <summary>
        /// 根据项目编码查询菜单ID
        /// </summary>
        /// <param name="projectCode">项目编码</param>
        string GetModuleMenuIDByProjectCode(string projectCode);

        /// <summary>
        /// Takes an opaque byte-array payload for module menus. Only the bool result tells the
        /// caller whether it succeeded.
        /// </summary>
        bool SyncModuleMenu(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for history data. Its size is not bounded by this
        /// contract.
        /// </summary>
        bool SyncHistoryData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for report data.
        /// </summary>
        bool SyncReportData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for attendance data.
        /// </summary>
        bool SyncAttendanceData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for attendance log data.
        /// </summary>
        bool SyncAttendanceLogData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for user group data.
        /// </summary>
        bool SyncUserGroupData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for user data.
        /// </summary>
        bool SyncUserData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for work order data.
        /// </summary>
        bool SyncWorkOrderData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for work detail data.
        /// </summary>
        bool SyncWorkDetailData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for work order checker data.
        /// </summary>
        bool SyncWorkOrderCheckerData(byte[] dsBuffer);

        /// <summary>
        /// Takes an opaque byte-array payload for working hours log data.
        /// </summary>
        bool SyncWorkingHoursLogData(byte[] dsBuffer);

        /// <summary>
        /// 发送数据采集信号
        /// </summary>
        /// <param name="packet">信号集合</param>
        /// <returns>成功或者失败</returns>
        bool SendSignalData(DataPacket packet);

        /// <summary>
        /// 更新通讯设备状态
        /// </summary>
        /// <param name="packet">状态值</param>
        /// <returns>成功或失败</returns>
        bool UpdateCommunicationState(CommunicationPacket packet);

        /// <summary>
        /// Updates communication resource state from a packet. Compare UpdateCommunicationState,
        /// which takes a CommunicationPacket instead.
        /// </summary>
        bool UpdateCommResourceState(CommResourcePacket packet);

        /// <summary>
        /// 更新通讯设备ID
        /// </summary>
        /// <param name="UpdateIds">产讯设备的ID</param>
        /// <returns>成功或失败</returns>
        bool UpdateCommResourceID(string UpdateIds);

        /// <summary>
        /// 移除通讯设备ID
        /// </summary>
        /// <param name="DeleteIds">移除通讯设备ID</param>
        /// <returns>成功或失败</returns>
        bool RemoveCommResourceID(string DeleteIds);

        /// <summary>
        /// 通过传入的值查询实时信号
        /// </summary>
        /// <param name="logicEquipID">传入的值</param>
        /// <returns>对应的实时信号数据</returns>
        DataSet GetRealTimeSignalData(string logicEquipID);

        /// <summary>
        /// 根据系统参数
        /// </summary>
        /// <param name="ht">哈希表</param>
        /// <returns>成功或失败</returns>
        bool UpdateSysParamters(Hashtable ht);

        /// <summary>
        /// 根据连接池名称获取相应的数据库链接
        /// </summary>
        string GetDbConnection();

        /// <summary>
        /// Returns a connection string as plain text. This is separate from GetDbConnection.
        /// </summary>
        string GetClientDBConnection();

        /// <summary>
        /// 添加控制日志
        /// </summary>
        /// <param name="ModuleCaption">对应的模块标题</param>
        bool AddShowMoudleLog(string ModuleCaption);

        /// <summary>
        /// 获取水费章模块
        /// </summary>
        DataSet GetProjectMenuDataByLevel(int Level);

        /// <summary>
        /// Gets logic equipment data for the given menu ID.
        /// </summary>
        DataSet GetLogicEquipDataByMenuID(Guid MenuID);


        #region 运维扩展

        /// <summary>
        /// The SL_ methods in this region return typed lists instead of DataSets.
        /// </summary>
        List<SL_Module> SL_GetUserModuleInfo(SUser userInfo);        

        /// <summary>
        /// Checks a user's right to a module. The result is only a bool.
        /// </summary>
        bool SL_GetRightValidate(SL_UserModule UserModule);

        /// <summary>
        /// Gets the custom dictionary entries under the parent ID Pid.
        /// </summary>
        List<CustomDictionary> SL_GetCustomDictionaryData(Guid Pid);

        /// <summary>
        /// Adds a custom dictionary entry. SysErrorCode includes CustomDictionaryNameExists and
        /// CustomDictionaryExist, which apply to duplicates.
        /// </summary>
        bool SL_AddCustomDictionary(CustomDictionary customDictionary);

        /// <summary>
        /// Edits an existing custom dictionary entry.
        /// </summary>
        bool SL_EditCustomDictionary(CustomDictionary customDictionary);

        /// <summary>
        /// Gets one custom dictionary entry by its ID.
        /// </summary>
        CustomDictionary SL_GetDictionaryModel(Guid DictionaryID);

        /// <summary>
        /// Deletes a custom dictionary entry by its ID.
        /// </summary>
        bool SL_DeleteCustomDictionary(Guid DictionaryID);

        /// <summary>
        /// The argument is of the same type as the result rows. It is used as the query example.
        /// </summary>
        List<SL_V_LogicEquipment> SL_GetLogicEquipmentData(SL_V_LogicEquipment info);

        /// <summary>
        /// Gets module menus filtered by node type.
        /// </summary>
        List<SL_ModuleMenu> SL_GetModuleMenuData(int NodeType);

        /// <summary>
        /// Gets users filtered by user type.
        /// </summary>
        List<User> SL_GetUserData(int UserType);

        /// <summary>
        /// Gets users linked to the order ID, which is passed as a string rather than a Guid.
        /// </summary>
        List<SmartUser> SL_GetSmartUserData(string OrderID);

        /// <summary>
        /// Adds equipment archive data. SysErrorCode.EquipmentExist covers a duplicate equipment
        /// number.
        /// </summary>
        bool AddEquipmentArchives(Sl_EquipmentOper info);

        /// <summary>
        /// Edits equipment archive data.
        /// </summary>
        bool EditEquipmentArchives(Sl_EquipmentOper info);

        /// <summary>
        /// Gets equipment archive data by logic ID.
        /// </summary>
        Sl_EquipmentOper GetEquipmentOperData(Guid LogicID);

        /// <summary>
        /// Deletes equipment archive data by logic equipment ID.
        /// </summary>
        bool DelEquipmentArchives(Guid LogicEquipmentID);

        /// <summary>
        /// The query argument is of the same type as the result rows.
        /// </summary>
        List<SL_Attendance> GetAttendanceData(SL_Attendance query);

        /// <summary>
        /// Gets attendance log data for the given search conditions.
        /// </summary>
        DataSet GetAttendanceLogData(SL_AttendanceSeach query);

        /// <summary>
        /// Returns the new record's Guid instead of a bool.
        /// </summary>
        Guid AddAttendanceData(Attendance info);

        /// <summary>
        /// Updates an attendance record.
        /// </summary>
        bool UpdateAttendanceData(Attendance info);

        /// <summary>
        /// Returns project menus for the city, typed as SL_ModuleMenu.
        /// </summary>
        List<SL_ModuleMenu> GetProjectDataByCityID(Guid CityMenuID);

        /// <summary>
        /// Gets one attendance record by its ID.
        /// </summary>
        Attendance GetAttendance(Guid ID);

        /// <summary>
        /// The query argument is of the same type as the result rows.
        /// </summary>
        List<EquipmentDoc> GetEquipmentDocList(EquipmentDoc query);

        /// <summary>
        /// Returns the new document's Guid.
        /// </summary>
        Guid AddEquipmentDoc(EquipmentDoc info);

        /// <summary>
        /// Updates an equipment document.
        /// </summary>
        bool UpdateEquipmentDoc(EquipmentDoc info);

        /// <summary>
        /// Gets one equipment document by its ID.
        /// </summary>
        EquipmentDoc GetEquipmentDoc(Guid ID);

        /// <summary>
        /// Deletes an equipment document by its ID.
        /// </summary>
        bool DeleteEquipmentDoc(Guid DocId);

        /// <summary>
        /// This is the typed-list counterpart of GetDictionary, which returns a DataSet.
        /// </summary>
        List<Dictionary> SL_GetDictionary();

        /// <summary>
        /// Parses the uploaded file bytes into a list of logic equipment parameters.
        /// </summary>
        List<SL_LogicEquipParamter> AnalyticalExcel(byte[] bytes);

        /// <summary>
        /// Imports maintenance plans from the uploaded file bytes. Only a bool result comes back.
        /// </summary>
        bool MaintenPlanImport(byte[] bytes);

        /// <summary>
        /// Imports default descriptions from the uploaded file bytes.
        /// </summary>
        bool DefaultDiscriptionImport(byte[] bytes);

        /// <summary>
        /// Reads the same kind of upload as DefaultDiscriptionImport but returns the data as a
        /// DataSet.
        /// </summary>
        DataSet DefaultDiscriptionds(byte[] bytes);

        /// <summary>
        /// Returns the full list of work orders. GetPagedWorkOrderData and GetWorkOrderCount take
        /// the same search type.
        /// </summary>
        List<SL_V_WorkOrder> GetWorkOrderData(SL_V_WorkOrderSearch info);

        /// <summary>
        /// Gets one page of work orders. Use it together with GetWorkOrderCount, passing the same
        /// search conditions, to get the total.
        /// </summary>
        DataSet GetPagedWorkOrderData(SL_V_WorkOrderSearch info);

        /// <summary>
        /// Gets the total work order count for the same search conditions as GetPagedWorkOrderData.
        /// </summary>
        int GetWorkOrderCount(SL_V_WorkOrderSearch info);

        /// <summary>
        /// Gets maintenance schedule data for the given search conditions.
        /// </summary>
        List<MaintainSchedule> GetMaintainScheduleData(MaintainScheduleSearch info);

        /// <summary>
        /// Checks whether the order involves a visitor. See SysErrorCode.WorkOrderVisitor.
        /// </summary>
        bool IsVisitor(Guid OrderID);

        /// <summary>
        /// Gets work logic equipment for the given logic ID.
        /// </summary>
        List<SL_WorkLogicEquipment> GetWorkLogicEquipment(Guid LogicID);

        /// <summary>
        /// Saves a maintenance work order.
        /// </summary>
        bool SaveWordOrderMaintain(SL_WorkOrder info);

        /// <summary>
        /// Updates a maintenance work order.
        /// </summary>
        bool UpdateWordOrderMaintain(SL_WorkOrder info);

        /// <summary>
        /// Gets a maintenance work order by order ID.
        /// </summary>
        SL_WorkOrder GetWordOrderMaintainModel(Guid orderID);

        /// <summary>
        /// Gets maintenance save data by maintenance ID.
        /// </summary>
        MaintainSaveData GetMaintainSaveModel(Guid MaintainID);

        /// <summary>
        /// Saves a maintenance plan.
        /// </summary>
        bool SaveMaintenPlan(MaintainSaveData SaveData);

        /// <summary>
        /// Gets a user's name by user ID.
        /// </summary>
        string GetUserNameByID(Guid UserID);

        /// <summary>
        /// Gets the project ID that owns the given logic ID.
        /// </summary>
        Guid GetProjectIDByLogicID(Guid LogicID);

        /// <summary>
        /// Takes several work detail entries in one call and returns a single bool for all of them.
        /// </summary>
        bool WorkOrderOper(List<SL_WorkDetailEx> info);

        /// <summary>
        /// Distributes a work order.
        /// </summary>
        bool WorkOrderDistribute(WorkOrderDistribute info);

        /// <summary>
        /// Gets the users on a work order.
        /// </summary>
        List<string> WorkOrderUserList(Guid WorkID);

        /// <summary>
        /// Cancels a work order.
        /// </summary>
        bool CancelWordOrder(SL_WorkDetailEx info);

        /// <summary>
        /// Withdraws a work order.
        /// </summary>
        bool WordOrderWithdraw(SL_WorkDetailEx info);

        /// <summary>
        /// Gets the visitor data for a work order.
        /// </summary>
        SL_WorkOrder GetWorkOrderVisitor(Guid WorkOrderID);

        /// <summary>
        /// Records visitor data for a work order.
        /// </summary>
        bool WordOrderVisitor(SL_WorkOrder info);

        /// <summary>
        /// Clock-in returns the new log's Guid. SysErrorCode.AttendanceRangeError applies when the
        /// time is outside the set attendance range.
        /// </summary>
        Guid InAttendance(AttendanceLog attendanceLog);

        /// <summary>
        /// Clock-out. SysErrorCode.AttendanceNotExist applies when there was no clock-in.
        /// </summary>
        Guid OutAttendance(AttendanceLog attendanceLog); 
       #endregion
        #region WIN 2.1

        /// <summary>
        /// 通过文件类型获取离线升级的文件信息
        /// </summary>
        List<OfflinePackage> GetOfflinePackageData(int FileType);

        /// <summary>
        /// 提交故障工单申请
        /// </summary>
        /// <param name="apply">工单申请对象</param>
        /// <returns>工单编号</returns>
        string PostApplyWorkOrder(ApplyWorkOrder apply);

        /// <summary>
        /// 获取待受理工单
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>符合条件的工单记录</returns>
        List<WorkOrderInfo> GetPendingWorkOrder(WorkOrderQueryInfo query);

        /// <summary>
        /// 获取待办给用户的新工单数量
        /// </summary>
        /// <param name="HandleUserID">操作员ID</param>
        /// <returns>工单数</returns>
        int GetNewPendingWorkOrderCount(Guid HandleUserID);

        /// <summary>
        /// 更新工单详细信息浏览状态
        /// </summary>
        /// <param name="OrderInfo">更新参数</param>
        /// <returns>更新是否成功</returns>
        bool UpdateWorkDetailIsView(OperateOrderInfo OrderInfo);

        /// <summary>
        /// Returns the performance URL as a string.
        /// </summary>
        string GetPerformanceUrl();

        /// <summary>
        /// 获取工单处理详细数据
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        /// <returns>工单处理详细数据</returns>
        List<SL_WorkHandleDetail> GetWorkHandleData(Guid OrderID);

        /// <summary>
        /// 获取处理中工单
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>符合条件的工单记录</returns>
        List<WorkOrderInfo> GetProcessingWorkOrder(WorkOrderQueryInfo query);

        /// <summary>
        /// 获取已完成工单
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>符合条件的工单记录</returns>
        List<WorkOrderInfo> GetCompleteWorkOrder(WorkOrderQueryInfo query);

        /// <summary>
        /// 获取打卡信息
        /// </summary>
        Attendance GetAttendanceByID(Guid AttendanceID);

        /// <summary>
        /// 受理工单
        /// </summary>
        /// <param name="acceptOrderInfo">受理工单信息</param>
        /// <returns>是否操作成功</returns>
        bool AcceptWorkOrder(OperateOrderInfo acceptOrderInfo);

        /// <summary>
        /// 工单完成处理
        /// </summary>
        /// <param name="ProcessOrderInfo">工单完成处理信息</param>
        /// <returns>是否操作成功</returns>
        bool ProcessWorkOrder(OperateOrderInfo ProcessOrderInfo);

        /// <summary>
        /// 工单处理中
        /// </summary>
        /// <param name="ProcessOrderInfo">工单处理中</param>
        /// <returns>是否操作成功</returns>
        bool ProcessingWorkOrder(OperateOrderInfo ProcessOrderInfo);

        /// <summary>
        /// 退单
        /// </summary>
        /// <param name="RefundOrderInfo">退单</param>
        /// <returns>是否操作成功</returns>
        bool RefundWorkOrder(OperateOrderInfo RefundOrderInfo);

        /// <summary>
        /// 暂挂
        /// </summary>
        /// <param name="OrderInfo">工单暂挂</param>
        /// <returns>是否操作成功</returns>
        bool HangUpWorkOrder(OperateOrderInfo OrderInfo);

        /// <summary>
        /// 解挂
        /// </summary>
        /// <param name="OrderInfo">工单解挂</param>
        /// <returns>是否操作成功</returns>
        bool UnLockHangWorkOrder(OperateOrderInfo OrderInfo);

        /// <summary>
        /// 完成工单
        /// </summary>
        /// <param name="OrderInfo">工单完成</param>
        /// <returns>是否操作成功</returns>
        bool CompleteWorkOrder(OperateOrderInfo OrderInfo);

        /// <summary>
        /// 审核工单通过
        /// </summary>
        /// <param name="OrderInfo">工单审核通过</param>
        /// <returns>是否操作成功</returns>
        bool CheckPassWorkOrder(OperateOrderInfo OrderInfo);

        /// <summary>
        /// 审核工单不通过
        /// </summary>
        /// <param name="OrderInfo">工单审核不通过</param>
        /// <returns>是否操作成功</returns>
        bool CheckNotPassWorkOrder(OperateOrderInfo OrderInfo);

        /// <summary>
        /// 当前用户是否具备对此工单审核的操作权限
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>审核结果</returns>
        CheckRightResult IsRightCheckWork(CheckRight info);

        /// <summary>
        /// 获取城市菜单列表
        /// </summary>
        List<CityInfo> GetCityList();

        /// <summary>
        /// 获取项目菜单列表
        /// </summary>
        /// <param name="CityID">城市菜单ID</param>
        List<ProjectInfo> GetProjectList(Guid CityID);

        /// <summary>
        /// 获取工单状态列表
        /// </summary>
        List<WorkOrderState> GetWorkOrderStateList();

        /// <summary>
        /// 获取待审核工单
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>符合条件的工单记录</returns>
        List<WorkOrderInfo> GetCheckWorkOrder(WorkOrderCheckQuery query);

        /// <summary>
        /// 获取设备维护计划
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>符合条件的工单记录</returns>
        List<MaintenanceInfo> GetEquitMaintenanceInfo(MaintenanceQuery query);

        /// <summary>
        /// 根据工单id查询工单历史信息
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        /// <returns>工单详细历史记录</returns>
        List<DetailOrderInfo> GetOrderDetailData(Guid OrderID);

        /// <summary>
        /// 获取项目工单
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>项目工单</returns>
        List<MainWorkOrderInfo> GetMainOrderData(QueryMainWorkOrder query);

        /// <summary>
        /// 通过传入的区域ID获取菜单
        /// </summary>
        /// <param name="AreaID">传入的菜单</param>
        /// <returns>返回对应的dataSet</returns>
        DataSet GetSelectModluleMenu(Guid AreaID);

        /// <summary>
        /// 由节点类型获取菜单数据
        /// </summary>
        /// <param name="NodeType">节点类型</param>
        DataSet GetModuleMenuDataByNodeType(int NodeType);


        /// <summary>
        /// 获取某个逻辑设备某个信号的实时数据
        /// </summary>
        /// <param name="logicsignal">实时数据查询条件</param>
        /// <returns>实时数据</returns>
        string GetRealTimeSignalValue(QuerySignalInfo logicsignal);

        /// <summary>
        /// 获取待审核人员
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        /// <returns>待审核人员</returns>
        List<SmartUser> GetCheckUserData(Guid OrderID);

        /// <summary>
        /// 获取最早历史数据时间
        /// </summary>
        /// <returns>最早历史数据时间</returns>
        HistoryData GetFirstHistoryDataTime(HistoryDataSearch info);
        /// <summary>
        /// 区域批量设置主管
        /// </summary>
        /// <param name="arr">对应的区域和项目</param>
        /// <returns>操作成功or失败</returns>
         int BatchUpdateProjectArea(string[] arr);

         /// <summary>
         /// 获取所有的故障条目
         /// </summary>
         /// <param name="info">查询条件</param>
         DataSet GetFauteList(PageInfo info);

         /// <summary>
         /// 增加一个故障
         /// </summary>
         /// <param name="model">定义了的故障类型</param>
         bool AddEquipMentFaultDefinition(EquipmentFaultDefinition model);

         /// <summary>
         /// 更新一个故障
         /// </summary>
         bool UpdateEquipMentFaultDefinition(EquipmentFaultDefinition model);

         /// <summary>
         /// 删除一个故障
         /// </summary>
         /// <param name="ID">故障ID</param>
         bool DeleteEquipMentFaultDefinition(Guid ID);

         /// <summary>
         /// 获取最新的推送报警信息
         /// </summary>
         /// <param name="LastTime">最后查询推送报警时间</param>
         /// <returns>最新的推送报警信息</returns>
         DataSet GetLatestAlarmDataEx(string LastTime);
         /// <summary>
         /// 检查最后新推送报警中是否有移动设定的值(1重要报警、紧急报警 2全部报警)
         /// </summary>
         /// <param name="LastTime">最后查询推送报警时间</param>
         /// <returns>1重要报警、紧急报警 2全部报警)</returns>
         string CheckLatestAlarmLevels( string LastTime);
         /// <summary>
         /// 获取城市的数据
         /// </summary>
         DataSet GetAllCityData();
         /// <summary>
         /// 通过城市ID查询项目数据 可以为空
         /// </summary>
         /// <param name="CityID">城市ID</param>
         DataSet GetProjectData(Guid CityID);
        /// <summary>
         /// 通过用户ID和时间查询值班数据
        /// </summary>
         DataSet GetDutyDataSetByUserAndTime(string[] selct);
         /// <summary>
         /// 获取工单分配管理
         /// </summary>
         /// <param name="query">工单分配查询条件</param>
         DataSet GetWorkOrderUserData(WorkOrderUserQuery query);
         /// <summary>
         /// 获取工单分配管理数量
         /// </summary>
         /// <param name="query">工单分配查询条件</param>
         int GetWorkOrderUserDataCount(WorkOrderUserQuery query);
         /// <summary>
         /// 添加工单分配
         /// </summary>
         /// <param name="model">工单分配实体</param>
         Guid AddWorkOrderUserData(WorkOrderUser model);
         /// <summary>
         /// 删除工单分配
         /// </summary>
         /// <param name="ID">工单分配ID</param>
         bool DeleteWorkOrderUserData(Guid ID);
         /// <summary>
         /// 通过城市ID在UserCity表里查询
         /// </summary>
         /// <param name="Query">查询条件</param>
         DataSet GetUserDataByCityID(UserQuery Query);
         /// <summary>
         /// 根据项目ID查询相关逻辑设备对象集
         /// </summary>
         /// <param name="ProjectID">项目ID</param>
         List<LogicEquipmentInfo> GetLogicEquipmentByProjectID(Guid ProjectID);
         /// <summary>
         /// 获取我的工单统计信息
         /// </summary>
         MyOrderStat GetMyOrderNum(Guid userID);
         /// <summary>
         /// 获取我的工单统计信息
         /// </summary>
         MyCheckOrderStat GetMyCheckOrderNum(Guid userID);
         /// <summary>
         /// 根据sql 查询获取项目工单
         /// </summary>
         List<ProjectArea> GetProjectAreasList(string strSql);
         /// <summary>
         /// 工单转交
         /// </summary>
         /// <param name="info">传入转交ID</param>
         bool TransferOrder(OperateOrderInfoEx info);
         /// <summary>
         /// 获取同区域工单受理人信息
         /// </summary>
         List<UserInfo> GetAreaUserByUserID(Guid UserID);
         /// <summary>
         /// 根据项目ID获取项目主管数据
         /// </summary>
         DataSet GetProjectAreaLeaderData(Guid ProjectID);
        /// <summary>
        /// 获取统计信息
        /// </summary>
        /// <param name="info">统计查询参数</param>
        DataSet GetFaultStatisticDataSet(SL_V_WorkOrderSearch info);
        /// <summary>
        /// 获取统计信息
        /// </summary>
        /// <param name="info">统计查询参数</param>
        DataSet GetMaintenanceEfficiencyDataSet(SL_V_WorkOrderSearch info);
        /// <summary>
        /// 通过区域ID查询用户数据
        /// </summary>
        /// <param name="areaId">关联设备区域的ID</param>
        DataSet GetUserDataByAreaID(Guid areaId);
        /// <summary>
        /// 获取工单完善化报表
        /// </summary>
        DataSet GetFixReport(string[] select);
        /// <summary>
        /// 获取评价小于6的数据
        /// </summary>
        DataSet GetWorkOrderEvaluation(Guid OrderID);
        /// <summary>
        /// 新增1条回访信息
        /// </summary>
        bool AddWorkOrderEvaluation(WorkOrderEvaluation m);
        /// <summary>
        /// 删除一条回访信息
        /// </summary>
        bool DeleteWorkOrderEvaluation(Guid ID);
        /// <summary>
        /// 更新评价回访表数据
        /// </summary>
        bool UpdateWorkOrderEvaluation(WorkOrderEvaluation m);
        /// <summary>
        /// 检查工单自动完成通道是否正常
        /// </summary>
        bool CheckReportAutoCompleteService();
        /// <summary>
        /// 分页获取电梯数据
        /// </summary>
        /// <param name="info">检索条件</param>
        /// <returns>包含分页信息的用户数据</returns>
        DataSet GetPagedLiftData(LiftDataSearch info);
        /// <summary>
        /// 根据查询条件查询电梯记录数
        /// </summary>
        /// <param name="info">用户查询条件</param>
        /// <returns>记录数</returns>
        int GetLiftDataCount(LiftDataSearch info);
        /// <summary>
        /// 获取所有城市的名称
        /// </summary>
        DataSet GetAllCityNames();
        /// <summary>
        /// 获取EBA3菜单列表
        /// </summary>
        DataSet GetModuleMenuDataForEBA3();
        /// <summary>
        /// 通过项目ID 获取相关的EBA菜单数据
        /// </summary>
        DataSet GetModuleMenuDataForEBA3ByProID(string ProjectID);
        /// <summary>
        /// 通过MedulMenuID获取当前未完成的工单列表
        /// </summary>
        DataSet GetActiveWorkOrderByMenuID(string MenuID);
        /// <summary>
        /// 通过userid获取其待办未完成工单
        /// </summary>
        DataSet GetAcitiveUserWorkOrderByUserID(Guid UserID);
        /// <summary>
        /// 获取用户值班数据
        /// </summary>
        /// <param name="info">检索条件</param>
        /// <returns>用户分页数据</returns>
        DataSet GetDuty(SearchDuty info);
        /// <summary>
        /// 根据查询条件查询用户数据数量
        /// </summary>
        /// <param name="info">搜索条件</param>
        /// <returns>数据数量</returns>
        int GetDutyDataCount(SearchDuty info);
        /// <summary>
        /// 增加值班信息
        /// </summary>
        /// <param name="info">值班信息</param>
        bool AddDutyTable(lanveNo.Model.DutySchedule info);
        /// <summary>
        /// 根据Id删除指定的数据
        /// </summary>
        /// <param name="dutyId">数据ID</param>
        bool DeleteDutyData(Guid dutyId);
        /// <summary>
        /// 根据传入的多个查询条件批量删除值班信息
        /// </summary>
        /// <param name="select">查询条件(1 userId、2 startTime、 3 endTime、4 Title)</param>
        bool BatchDeleteDutyData(string[] select);
        /// <summary>
        /// 根据传入的组信息判断是否存在对应的数据
        /// </summary>
        /// <param name="select">查询条件</param>
        /// <returns>存在的数量</returns>
        int ExistDuty(string[] select);
        /// <summary>
        /// 获取某个城市下的相应区域数据
        /// </summary>
        /// <param name="cityId">城市Id</param>
        /// <returns>某个城市下的相应区域数据</returns>
        List<ProjectArea> GetAreaDataSetByCityId(string cityId);
        /// <summary>
        /// 通过ID获取该条记录的实体
        /// </summary>
        /// <param name="ID">考勤时间ID</param>
        AttendanceTimeSet GetAttendanceTimeSetModel(Guid ID);
        /// <summary>
        /// 用户工作表现
        /// </summary>
        /// <returns>用户工作表现</returns>
        DataSet GetUserPerformance(string[] selectStr);
        /// <summary>
        /// 增加一条时间段设置
        /// </summary>
        /// <returns>成功返回true 否则返回false</returns>
        bool SaveAttendanceTime(AttendanceTimeSet model);
        /// <summary>
        /// 获取时间设置数据
        /// </summary>
        DataSet GetAttendanceTimeList(string cityID);
        /// <summary>
        ///  通过选定的城市ID判断是否已经存在对应的设置数据
        /// </summary>
        bool ExistsCity(Guid CityID);
        /// <summary>
        /// 通过选定的城市获取对应的设置数据
        /// </summary>
        AttendanceTimeSet GetModelByCityId(Guid cityId);
        /// <summary>
        /// 删除某个时空设置
        /// </summary>
        bool DeleteAttendanceTimeset(Guid ID);
        /// <summary>
        /// 通过查询条件得到易观察记录的设置故障总条目数
        /// </summary>
        int GetRecordCountOfFaultDefiniton(string strWhere);
        /// <summary>
        /// 通过查询条件得到设置的故障项对象
        /// </summary>
        List<EquipmentFaultDefinition> GetFaultDefinitionsModelList(string strWhere);
        /// <summary>
        /// 通过一个给定的ProjectID 得到水泵报警的设备的对象
        /// </summary>
        List<LogicEquipment> GetPumpLogicEquipmentByProjectID(Guid ProjectID);
        /// <summary>
        /// 增加水泵报警的实体
        /// </summary>
        int AddPumpAlarmModel(PumpAlarm model);
        /// <summary>
        /// 获取水泵报警的实体
        /// </summary>
        PumpAlarm GetPumpAlarmModel(int ID);
        /// <summary>
        /// 通过查询条件获取水泵报警的条目数
        /// </summary>
        int GetPumpAlarmCount(PumpAlarmSearch info);
        /// <summary>
        /// 通过查询条件获取水泵的明细条目数
        /// </summary>
        DataSet GetPumpAlarm(PumpAlarmSearch info);
        /// <summary>
        /// 通过查询条件获取水泵异常监测的数据
        /// </summary>
        DataSet GetPumpAlarmData(PumpAlarmDataSearch info);
        /// <summary>
        /// 通过查询条件获取水泵异常监测的数目
        /// </summary>
        int GetPumpAlarmDataCount(PumpAlarmDataSearch info);
        /// <summary>
        /// 通过主键更新水泵报警的明细
        /// </summary>
        bool UpdatePumpAlarmDetail(PumpAlarm model);
        /// <summary>
        /// 通过ID删除某个水泵报警的条目
        /// </summary>
        bool DeletePumpAlarm(int ID);
        /// <summary>
        /// 通过查询条件获取报警数据
        /// </summary>
        DataSet GetAlarmDataBySearchType(AlarmSearch alarmSearch);
        /// <summary>
        /// 完善化分急工单信息
        /// </summary>
        DataSet GetFixReportPlusComplete(string[] select);

        /// <summary>
        /// 完善化分急工单信息
        /// </summary>
        DataSet GetFixReportPlus(string[] select);
        /// <summary>
        /// 投票问卷实体
        /// </summary>
        /// <param name="ID">主键ID</param>
        SS_Topic GetSS_TopicModelByID(int ID);
        /// <summary>
        /// 通过标题查询相关实体记录集
        /// </summary>
        DataSet GetModelListByName(string topicName);
        /// <summary>
        /// Sends an email. The result is only a bool.
        /// </summary>
        bool SendMail(Email email);
        /// <summary>
        /// Gets a survey topic by ID. GetSS_TopicModelByID takes the same int ID.
        /// </summary>
        SS_Topic GetTopicModel(int ID);
        /// <summary>
        /// Updates a survey topic.
        /// </summary>
        bool UpdateSS_Topic(SS_Topic model);
        /// <summary>
        /// Gets all survey topic data. It takes no filter.
        /// </summary>
        DataSet GetAllTopicDataOBTime();

        /// <summary>
        /// Gets one page of answers. GetAnswerDataCount takes the same search type and gives the
        /// total.
        /// </summary>
        DataSet GetAnswerData(AnswerSearch AnswerSearch);

        /// <summary>
        /// Gets the total answer count for the same search conditions as GetAnswerData.
        /// </summary>
        int GetAnswerDataCount(AnswerSearch AnswerSearch);
        /// <summary>
        /// Adds a whole list of post-user rows in one call and returns a single bool.
        /// </summary>
        bool AddSS_Post_User(List<SS_Post_User> list);
        /// <summary>
        /// Gets the total topic count for the same search conditions as GetSS_TopicList.
        /// </summary>
        int GetTopicRecordCount(TopicSearch topicSearch);
        /// <summary>
        /// Gets the survey topic list for the given search conditions.
        /// </summary>
        DataSet GetSS_TopicList(TopicSearch topicSearch);
        /// <summary>
        /// Gets the survey topic report for the given search conditions.
        /// </summary>
        DataSet GetSS_TopicReport(TopicSearch topicSearch);
        /// <summary>
        /// Gets print data for the given topic search conditions.
        /// </summary>
        DataSet PrintCReprot(TopicSearch topicSearch);
        /// <summary>
        /// Returns an int identifier for the new topic, matching the int ID used by GetTopicModel.
        /// </summary>
        int AddSS_Topic(SS_Topic topic);
        /// <summary>
        /// Deletes a survey answer by its int ID.
        /// </summary>
        bool DeleteSS_Answer(int id);
        /// <summary>
        /// Gets the survey question list for the given search conditions.
        /// </summary>
        DataSet GetSS_QuestionList(QusetionSearch qs);
        /// <summary>
        /// Gets the total question count for the same search conditions as GetSS_QuestionList.
        /// </summary>
        int GetSS_QuestionRecordCount(QusetionSearch qs);
        #endregion
        #region 自控扩展
        /// <summary>
        /// Takes a logic equipment ID, like GetLogicSignalData, but is a separate operation.
        /// </summary>
        DataSet GetLogicSignalDataForTurnON(Guid LogicEquipID);
        /// <summary>
        /// 考勤报表
        /// </summary>
        DataSet GetAttendanceLogDataForKaoQing(SL_AttendanceSeach query);
        /// <summary>
        /// Takes no arguments and returns a DataSet.
        /// </summary>
        DataSet JKtest();
        /// <summary>
      ///  获取跟帖
      /// </summary>
        List<SS_Post_User> GetSS_Post_User_ModelList(SS_Post_User postUser);
        #endregion
    }
}
