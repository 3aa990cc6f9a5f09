namespace LanveNo.Protocol
{
    /// <summary>
    /// 文件说明：系统级错误码定义
    /// </summary>
    public enum SysErrorCode
    {
        /// <summary>
        /// 执行业务无错误，业务功能正常返回或成功处理
        /// </summary>
        NoError = 0,

        /// <summary>
        /// 未知异常。建议：服务执行时遇到意外的不可预知的错误，可返回该错误码。建议记录日志，告知用户发生了错误，可稍后再试
        /// </summary>
        UnkownException = 10000,

        /// <summary>
        /// 授权失败。建议：一般表示当前帐户没有权限访问该权限内容的情况下返回此错误码，要求用户输入正确的用户名和密码再试
        /// </summary>
        AuthorizationFailed = 10001,

        /// <summary>
        /// 用户名或密码错误
        /// </summary>
        UserInfoError = 10002,

        /// <summary>
        /// 此用户已被停用
        /// </summary>
        UserIsStoped = 10003,

        /// <summary>
        /// 客户端令牌（编号）错误
        /// </summary>
        ClientTokenIDError = 10004,

        /// <summary>
        /// 客户端应用类型错误
        /// </summary>
        ClientAppTypeError = 10005,

        /// <summary>
        /// 接口不存在
        /// </summary>
        InterfaceNotExists = 10006,

        /// <summary>
        /// 登录帐户名已存在
        /// </summary>
        LoginNameExists = 10007,

        /// <summary>
        /// 不能删除该用户组
        /// </summary>
        UserGroupCited = 10008,

        /// <summary>
        /// 不能删除该角色
        /// </summary>
        RoleCited = 10009,

        /// <summary>
        /// 旧密码错误
        /// </summary>
        OldPassError = 10011,

        /// <summary>
        /// 此用户已被锁定
        /// </summary>
        UserIsMaintain = 10012,

        /// <summary>
        /// 报警级别名称已存在
        /// </summary>
        AlarmLevelNameExist = 10013,

        /// <summary>
        /// 下级服务机器名和IP地址错误
        /// </summary>
        NextServiceMachineNameOrIPError = 10014,

        /// <summary>
        /// Active Directory调用错误
        /// </summary>
        AdUserError = 10015,

        /// <summary>
        /// 用户组名称已存在
        /// </summary>
        UserGroupNameExist = 10016,

        /// <summary>
        /// 角色名称已存在
        /// </summary>
        RoleNameExist = 10010,

        /// <summary>
        /// 报警等级已存在
        /// </summary>
        AlarmLogLevelExist = 10017,
        /// <summary>
        /// 工单中存在客人（电源供应商和园林）
        /// </summary>
        WorkOrderVisitor = 10018,
        
        /// <summary>
        /// 数据字典名已存在
        /// </summary>
        CustomDictionaryNameExists = 10019,

        /// <summary>
        /// 数据字典已存在
        /// </summary>
        CustomDictionaryExist=10020,
        /// <summary>
        /// 设备编号已存在
        /// </summary>
        EquipmentExist=10021,
        
        #region 业务级错误码

        /// <summary>
        /// 下级服务无此机器信息、端口号错误或服务未开启
        /// </summary>
        EquipmentNotExists = 20005,

        /// <summary>
        /// 信号不存在
        /// </summary>
        SignalNotExists = 20006,

        /// <summary>
        /// 信号拒绝写入
        /// </summary>
        SignalDenyWrite = 20007,

        /// <summary>
        /// OPC写值异常建议：底层OPC服务通讯异常。建议系统管理员排查通讯异常原因或联系实施工程师处理
        /// </summary>
        OPCWriteError = 20008,

        /// <summary>
        /// OPC会话读值异常建议：底层OPC服务通讯异常。建议系统管理员排查通讯异常原因或联系实施工程师处理
        /// </summary>
        SessionReadError = 20009,

        /// <summary>
        /// OPC会话已过期建议：底层OPC服务通讯异常。建议系统管理员排查通讯异常原因或联系实施工程师处理
        /// </summary>
        SessionExpired = 20010,

        /// <summary>
        /// Modbus响应异常建议：底层Modbus服务通讯异常。建议系统管理员排查通讯异常原因或联系实施工程师处理
        /// </summary>
        ModbusResponseError = 20011,

        /// <summary>
        /// Modbus请求为空建议：联系实施工程师查看资源配置。
        /// </summary>
        ModbusRequestEmpty = 20012,

        /// <summary>
        /// 信号地址为空建议：联系实施工程师查看资源配置。
        /// </summary>
        SignalAddressEmpty = 20013,

        /// <summary>
        /// 信号通道类型为空建议：联系实施工程师查看资源配置。
        /// </summary>
        SignalChannelTypeEmpty = 20014,

        /// <summary>
        /// 参考信号点不存在建议：联系实施工程师查看资源配置。
        /// </summary>
        ReferenceSignalNotExists = 20015,

        /// <summary>
        /// 参考信号地址为空建议：联系实施工程师查看资源配置。
        /// </summary>
        ReferenceSignalAddressEmpty = 20016,

        /// <summary>
        /// 参考信号通道类型为空建议：联系实施工程师查看资源配置。
        /// </summary>
        ReferenceSignalChannelTypeEmpty = 20017,

        /// <summary>
        /// 信号不支持原始写入建议：该功能不支持。
        /// </summary>
        NotSupported = 20018,

        /// <summary>
        /// 数字量值无效建议：联系实施工程师查看资源配置。
        /// </summary>
        InvalidDigitalValue = 20019,

        /// <summary>
        /// 发送Modbus请求异常建议：底层Modbus服务通讯异常。建议排查通讯异常原因
        /// </summary>
        SendRequestError = 20020,

        /// <summary>
        /// 接收Modbus响应异常建议：底层Modbus服务通讯异常。建议排查通讯异常原因
        /// </summary>
        ReceiveResponseError = 20021,

        /// <summary>
        /// 参数异常建议：客户端传参异常。建议根据该接口定义的参数传参。
        /// </summary>
        ArgumentError = 20022,

        /// <summary>
        /// 对象不存在。建议：返回该错误码表示一个或多个请求对象不存在。
        /// </summary>
        ObjectNotExists = 20023,

        /// <summary>
        /// 当前用户无控制权。建议：尝试请求控制或申请控制权再试。
        /// </summary>
        CurrentUserNoControl = 20024,

        /// <summary>
        /// 写值命令执行错误。建议：底层服务异常。。建议联系开发人员处理。
        /// </summary>
        ControlCommandError = 20025,

        /// <summary>
        /// 无效值。建议：写值时写入一个无效值，建议检查传入值和目标点之间的关系再试。
        /// </summary>
        InvalidValue = 20026,

        /// <summary>
        /// 控制命令执行失败。建议：底层服务异常。。建议联系开发人员处理。
        /// </summary>
        ControlFailed = 20027,
        /// <summary>
        /// 统计设备ID为空建议：无设备信息
        /// </summary>
        EquipIDIsNULL = 20028,
        /// <summary>
        /// 统计故障类型ID为空建议：无故障类型信息
        /// </summary>
        FaultTypeIDIsNULL = 20029,
        /// <summary>
        /// 有其他工单未处理完成
        /// </summary>
        WorkOrderOtherNotFinished = 20030,
        /// <summary>
        /// 集团服务器无此功能
        /// </summary>
        GroupServerNoControl=20031,
        /// <summary>
        /// 客户端版本过低
        /// </summary>
        ClientVersionLower=20032,
        /// <summary>
        /// 服务端未授权(集团级客户端请求城市级服务端出错)
        /// </summary>
        ServerUnauthorized=20033,
        /// <summary>
        /// 工单分配中有影响
        /// </summary>
        WorkOrderUserIsExists=20034,
        /// <summary>
        /// 打卡时间不在指定考勤时间范围
        /// </summary>
        AttendanceRangeError=20035,
          /// <summary>
        /// 未上班打卡的出勤异常
        /// </summary>
        AttendanceNotExist =20036,
        #endregion
    }
}
