namespace LanveNo.Protocol.Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LanveNo.Protocol.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string AdUserError {
            get {
                return ResourceManager.GetString("AdUserError", resourceCulture);
            }
        }
        
        internal static string AlarmLevelNameExist {
            get {
                return ResourceManager.GetString("AlarmLevelNameExist", resourceCulture);
            }
        }
        
        internal static string AlarmLogLevelExist {
            get {
                return ResourceManager.GetString("AlarmLogLevelExist", resourceCulture);
            }
        }
        
        internal static string ArgumentError {
            get {
                return ResourceManager.GetString("ArgumentError", resourceCulture);
            }
        }
        
        internal static string AttendanceNotExist {
            get {
                return ResourceManager.GetString("AttendanceNotExist", resourceCulture);
            }
        }
        
        internal static string AttendanceRangeError {
            get {
                return ResourceManager.GetString("AttendanceRangeError", resourceCulture);
            }
        }
        
        internal static string AuthorizationFailed {
            get {
                return ResourceManager.GetString("AuthorizationFailed", resourceCulture);
            }
        }
        
        internal static string ClientAppTypeError {
            get {
                return ResourceManager.GetString("ClientAppTypeError", resourceCulture);
            }
        }
        
        internal static string ClientTokenIDError {
            get {
                return ResourceManager.GetString("ClientTokenIDError", resourceCulture);
            }
        }
        
        internal static string ClientVersionLower {
            get {
                return ResourceManager.GetString("ClientVersionLower", resourceCulture);
            }
        }
        
        internal static string ControlCommandError {
            get {
                return ResourceManager.GetString("ControlCommandError", resourceCulture);
            }
        }
        
        internal static string ControlFailed {
            get {
                return ResourceManager.GetString("ControlFailed", resourceCulture);
            }
        }
        
        internal static string CurrentUserNoControl {
            get {
                return ResourceManager.GetString("CurrentUserNoControl", resourceCulture);
            }
        }
        
        internal static string CustomDictionaryExist {
            get {
                return ResourceManager.GetString("CustomDictionaryExist", resourceCulture);
            }
        }
        
        internal static string CustomDictionaryNameExists {
            get {
                return ResourceManager.GetString("CustomDictionaryNameExists", resourceCulture);
            }
        }
        
        internal static string EquipIDIsNULL {
            get {
                return ResourceManager.GetString("EquipIDIsNULL", resourceCulture);
            }
        }
        
        internal static string EquipmentExist {
            get {
                return ResourceManager.GetString("EquipmentExist", resourceCulture);
            }
        }
        
        internal static string EquipmentNotExists {
            get {
                return ResourceManager.GetString("EquipmentNotExists", resourceCulture);
            }
        }
        
        internal static string FaultTypeIDIsNULL {
            get {
                return ResourceManager.GetString("FaultTypeIDIsNULL", resourceCulture);
            }
        }
        
        internal static string GroupServerNoControl {
            get {
                return ResourceManager.GetString("GroupServerNoControl", resourceCulture);
            }
        }
        
        internal static string InterfaceNotExists {
            get {
                return ResourceManager.GetString("InterfaceNotExists", resourceCulture);
            }
        }
        
        internal static string InvalidDigitalValue {
            get {
                return ResourceManager.GetString("InvalidDigitalValue", resourceCulture);
            }
        }
        
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        internal static string LoginNameExists {
            get {
                return ResourceManager.GetString("LoginNameExists", resourceCulture);
            }
        }
        
        internal static string ModbusRequestEmpty {
            get {
                return ResourceManager.GetString("ModbusRequestEmpty", resourceCulture);
            }
        }
        
        internal static string ModbusResponseError {
            get {
                return ResourceManager.GetString("ModbusResponseError", resourceCulture);
            }
        }
        
        internal static string NextServiceMachineNameOrIPError {
            get {
                return ResourceManager.GetString("NextServiceMachineNameOrIPError", resourceCulture);
            }
        }
        
        internal static string NotSupported {
            get {
                return ResourceManager.GetString("NotSupported", resourceCulture);
            }
        }
        
        internal static string ObjectNotExists {
            get {
                return ResourceManager.GetString("ObjectNotExists", resourceCulture);
            }
        }
        
        internal static string OldPassError {
            get {
                return ResourceManager.GetString("OldPassError", resourceCulture);
            }
        }
        
        internal static string OPCWriteError {
            get {
                return ResourceManager.GetString("OPCWriteError", resourceCulture);
            }
        }
        
        internal static string ReceiveResponseError {
            get {
                return ResourceManager.GetString("ReceiveResponseError", resourceCulture);
            }
        }
        
        internal static string ReferenceSignalAddressEmpty {
            get {
                return ResourceManager.GetString("ReferenceSignalAddressEmpty", resourceCulture);
            }
        }
        
        internal static string ReferenceSignalChannelTypeEmpty {
            get {
                return ResourceManager.GetString("ReferenceSignalChannelTypeEmpty", resourceCulture);
            }
        }
        
        internal static string ReferenceSignalNotExists {
            get {
                return ResourceManager.GetString("ReferenceSignalNotExists", resourceCulture);
            }
        }
        
        internal static string ResponseError {
            get {
                return ResourceManager.GetString("ResponseError", resourceCulture);
            }
        }
        
        internal static string RoleCited {
            get {
                return ResourceManager.GetString("RoleCited", resourceCulture);
            }
        }
        
        internal static string RoleNameExist {
            get {
                return ResourceManager.GetString("RoleNameExist", resourceCulture);
            }
        }
        
        internal static string SendRequestError {
            get {
                return ResourceManager.GetString("SendRequestError", resourceCulture);
            }
        }
        
        internal static string ServerUnauthorized {
            get {
                return ResourceManager.GetString("ServerUnauthorized", resourceCulture);
            }
        }
        
        internal static string SessionExpired {
            get {
                return ResourceManager.GetString("SessionExpired", resourceCulture);
            }
        }
        
        internal static string SessionReadError {
            get {
                return ResourceManager.GetString("SessionReadError", resourceCulture);
            }
        }
        
        internal static string SignalAddressEmpty {
            get {
                return ResourceManager.GetString("SignalAddressEmpty", resourceCulture);
            }
        }
        
        internal static string SignalChannelTypeEmpty {
            get {
                return ResourceManager.GetString("SignalChannelTypeEmpty", resourceCulture);
            }
        }
        
        internal static string SignalDenyWrite {
            get {
                return ResourceManager.GetString("SignalDenyWrite", resourceCulture);
            }
        }
        
        internal static string SignalNotExists {
            get {
                return ResourceManager.GetString("SignalNotExists", resourceCulture);
            }
        }
        
        internal static string UnkownException {
            get {
                return ResourceManager.GetString("UnkownException", resourceCulture);
            }
        }
        
        internal static string UserGroupCited {
            get {
                return ResourceManager.GetString("UserGroupCited", resourceCulture);
            }
        }
        
        internal static string UserGroupNameExist {
            get {
                return ResourceManager.GetString("UserGroupNameExist", resourceCulture);
            }
        }
        
        internal static string UserInfoError {
            get {
                return ResourceManager.GetString("UserInfoError", resourceCulture);
            }
        }
        
        internal static string UserIsMaintain {
            get {
                return ResourceManager.GetString("UserIsMaintain", resourceCulture);
            }
        }
        
        internal static string UserIsStoped {
            get {
                return ResourceManager.GetString("UserIsStoped", resourceCulture);
            }
        }
        
        internal static string WorkOrderOtherNotFinished {
            get {
                return ResourceManager.GetString("WorkOrderOtherNotFinished", resourceCulture);
            }
        }
        
        internal static string WorkOrderUserIsExists {
            get {
                return ResourceManager.GetString("WorkOrderUserIsExists", resourceCulture);
            }
        }
        
        internal static string WorkOrderVisitor {
            get {
                return ResourceManager.GetString("WorkOrderVisitor", resourceCulture);
            }
        }
    }
}
