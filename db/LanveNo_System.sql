-- LanveNo_System: the tables the data layer reads and writes, in their plainest working form.
-- Written for SQL Server's stand-in here, MariaDB started with --sql-mode=MSSQL (bracketed names).
-- RowVersion columns are watched by the IO server's TableDataMonitor.

CREATE TABLE CommResource (
  Id VARCHAR(50) NOT NULL PRIMARY KEY,
  Name VARCHAR(100),
  Enable BOOLEAN NOT NULL DEFAULT 0,
  IsProject BOOLEAN NOT NULL DEFAULT 0,
  ProjectCode VARCHAR(50),
  CommDelay INT NOT NULL DEFAULT 0,
  GatherTime INT NOT NULL DEFAULT 0,
  Protocal INT NOT NULL DEFAULT 0,
  OpcUrl VARCHAR(200),
  ComName VARCHAR(50),
  ComBaudRate INT, ComParity INT, ComDataBits INT, ComStopBits INT,
  TcpServerIp VARCHAR(50),
  TcpServerPort INT,
  IsTcpServer BOOLEAN NOT NULL DEFAULT 0,
  UdpRemoteIp VARCHAR(50), UdpRemotePort INT, UdpLocalPort INT,
  BACnetLocalPort INT, BACnetBBMDIP VARCHAR(50), BACnetBBMDPort INT, BACnetBBMDTtl INT,
  CustomPluginName VARCHAR(200),
  CustomArgument VARCHAR(1000),
  IsSyncData BOOLEAN NOT NULL DEFAULT 0,
  IOServerNo INT NOT NULL DEFAULT 0, -- the IO server that polls the link (0: this database's own)
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE Equipment (
  Id VARCHAR(50) NOT NULL PRIMARY KEY,
  CommResourceId VARCHAR(50),
  Name VARCHAR(100),
  Enable BOOLEAN NOT NULL DEFAULT 0,
  Dll VARCHAR(200),
  Address VARCHAR(50),
  CommDelay INT NOT NULL DEFAULT 0,
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE [Signal] (
  No INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id VARCHAR(50) NOT NULL,
  EquipmentId VARCHAR(50) NOT NULL,
  Name VARCHAR(100),
  ValueType INT NOT NULL DEFAULT 0,
  Value VARCHAR(200),
  InitialValue VARCHAR(200),
  MaxLimit DECIMAL(18,4), MinLimit DECIMAL(18,4),
  ValueTime DATETIME,
  EnableHistory BOOLEAN NOT NULL DEFAULT 0,
  HistoryNormalPeriod INT, HistoryNormalThreshold DECIMAL(18,4),
  AlarmDelay INT,
  Readable BOOLEAN NOT NULL DEFAULT 0,
  Writeable BOOLEAN NOT NULL DEFAULT 0,
  ReadProgram TEXT,
  Enable BOOLEAN NOT NULL DEFAULT 0,
  Virtual BOOLEAN NOT NULL DEFAULT 0,
  Sensitivity DECIMAL(18,4),
  Unit VARCHAR(50), State0 VARCHAR(50), State1 VARCHAR(50),
  ChannelNo VARCHAR(200),
  ControlCommand TEXT,
  EnableAlarm BOOLEAN NOT NULL DEFAULT 0,
  MinValue DECIMAL(18,4), MinAlarmLevel INT, MinAlarmContent VARCHAR(200), MinReleaseContent VARCHAR(200),
  MinValue2 DECIMAL(18,4), MinAlarmLevel2 INT, MinAlarmContent2 VARCHAR(200), MinReleaseContent2 VARCHAR(200),
  [MaxValue] DECIMAL(18,4), MaxAlarmLevel INT, MaxAlarmContent VARCHAR(200), MaxReleaseContent VARCHAR(200),
  MaxValue2 DECIMAL(18,4), MaxAlarmLevel2 INT, MaxAlarmContent2 VARCHAR(200), MaxReleaseContent2 VARCHAR(200),
  ChangeFactor DECIMAL(18,4),
  Remark VARCHAR(500),
  GroupUpPeriod INT,
  SendType VARCHAR(200),
  SyncGUID CHAR(36),
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE SysParamter (
  ParamterCode VARCHAR(50) NOT NULL PRIMARY KEY,
  ParamterName VARCHAR(100),
  ParamterValue VARCHAR(1000),
  ValueType INT NOT NULL DEFAULT 0,
  CheckRegx VARCHAR(200),
  ParamterType INT NOT NULL DEFAULT 0,
  Remark VARCHAR(500),
  CreateDate DATETIME
);

CREATE TABLE AlarmGroup (
  No CHAR(36) NOT NULL PRIMARY KEY,
  Name VARCHAR(50),
  SendTime VARCHAR(50),
  Code1_1 VARCHAR(50), Code1_2 INT, Code1_3 VARCHAR(50), Code1_3_1 VARCHAR(50), Code1_4 VARCHAR(50), Code1_4_1 VARCHAR(50),
  Code2_1 VARCHAR(50), Code2_2 INT, Code2_3 VARCHAR(50), Code2_3_1 VARCHAR(50),
  Code3_1 INT, Code3_2 VARCHAR(50), Code3_2_1 VARCHAR(50),
  CreateTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- Modules, menus, resource files and templates (DAL.Module, ModuleLang, ModuleMenu, ResourceFile, Template).

CREATE TABLE Module (
  ModuleName VARCHAR(100) NOT NULL PRIMARY KEY,
  ModuleType INT NOT NULL DEFAULT 0,
  Enabled BOOLEAN NOT NULL DEFAULT 0,
  ShowIndex INT NOT NULL DEFAULT 0,
  ViewModelType VARCHAR(200),
  ViewType VARCHAR(200),
  WinSmallIcon LONGBLOB, WinLargeIcon LONGBLOB,
  WinBackground VARCHAR(50),
  IPadSmallIcon LONGBLOB, IPadLargeIcon LONGBLOB,
  CreateDate DATETIME,
  IconSize INT
);

CREATE TABLE ModuleLang (
  ModuleName VARCHAR(100) NOT NULL,
  Language VARCHAR(20) NOT NULL,
  ModuleCaption VARCHAR(100),
  PRIMARY KEY (ModuleName, Language)
);

-- MenuParentID is text ('' or NULL for a root menu); ProjectMenuID, CityID (nearest project/city menu,
-- the menu itself included) are kept by DAL.ModuleMenu; AreaID is a project's area (ProjectArea).
CREATE TABLE ModuleMenu (
  MenuID CHAR(36) NOT NULL PRIMARY KEY,
  MenuParentID VARCHAR(50),
  MenuName VARCHAR(100),
  ModuleName VARCHAR(100),
  MapResourceID CHAR(36), ResourceID CHAR(36), ThumbnailResID CHAR(36), TemplateID CHAR(36),
  LogicEquipID VARCHAR(50),
  IsControlZoom BOOLEAN NOT NULL DEFAULT 0,
  Remark VARCHAR(500),
  CreateDate DATETIME,
  ProjectCode VARCHAR(50),
  NodeType INT NOT NULL DEFAULT 0,
  ProjectUserID CHAR(36),
  ProjectMenuID CHAR(36),
  CityID CHAR(36),
  AreaID CHAR(36)
);

CREATE TABLE ResourceFile (
  ResourceID CHAR(36) NOT NULL PRIMARY KEY,
  ResourceName VARCHAR(200),
  ResourceType INT NOT NULL DEFAULT 0,
  ResourcePath VARCHAR(500),
  ResourceContent LONGBLOB,
  IsZip BOOLEAN NOT NULL DEFAULT 0,
  MaximalZoom DECIMAL(18,4),
  LastUpdateTime DATETIME,
  Remark VARCHAR(500),
  CreateDate DATETIME
);

CREATE TABLE Template (
  TemplateID CHAR(36) NOT NULL PRIMARY KEY,
  TemplateName VARCHAR(100),
  MapResourceID CHAR(36),
  ResourceID CHAR(36),
  ThumbnailResID CHAR(36),
  IsControlZoom BOOLEAN NOT NULL DEFAULT 0,
  Remark VARCHAR(500),
  CreateDate DATETIME
);

-- Logical equipment (BLL LogicEquipment and SL_LogicEquipment share the table), its signals and parameters.
CREATE TABLE LogicEquipment (
  LogicEquipID CHAR(36) NOT NULL PRIMARY KEY,
  EquipCode VARCHAR(50),
  LogicName VARCHAR(100),
  DataType INT NOT NULL DEFAULT 0,
  MenuID CHAR(36),
  Remark VARCHAR(500),
  CreateDate DATETIME,
  AlarmTime VARCHAR(50),
  AlarmGroupNo CHAR(36),
  Specification VARCHAR(100), ModelNumber VARCHAR(100),
  EquipTypeID CHAR(36),
  Manufacturer VARCHAR(100), Installer VARCHAR(100),
  InstallDate DATETIME, InstallSite VARCHAR(200),
  UsedDate DATETIME, UsedYear INT,
  Supplier VARCHAR(100), SupplierContact VARCHAR(50), SupplierTel VARCHAR(50),
  MaintainDept VARCHAR(100), MaintainerID VARCHAR(50),
  EquipPhotoPath VARCHAR(200),
  UseStateID CHAR(36),
  Brand VARCHAR(100),
  CreateUserID CHAR(36),
  LastUpdateTime DATETIME,
  LastUpdateUserID CHAR(36)
);

-- One row per signal, device state (SignalId '') or link state (EquipmentId and SignalId '') of a logical device.
CREATE TABLE LogicSignal (
  LogicSignalID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LogicEquipID CHAR(36) NOT NULL,
  EquipmentId VARCHAR(50),
  SignalId VARCHAR(50),
  CommResourceId VARCHAR(50)
);

CREATE TABLE SL_LogicEquipParamter (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  LogicEquipID CHAR(36),
  ParamterName VARCHAR(100),
  ParamterValue VARCHAR(500),
  Unit VARCHAR(50),
  Remark VARCHAR(500),
  ParamterType INT NOT NULL DEFAULT 0
);

CREATE TABLE AlarmLevel (
  No INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LevelName VARCHAR(50),
  LevelColor VARCHAR(50),
  AlarmSound LONGBLOB,
  SoundName VARCHAR(100),
  Remark VARCHAR(500),
  CreateDate DATETIME
);

CREATE TABLE CustomDictionary (
  DictionaryID CHAR(36) NOT NULL PRIMARY KEY,
  DictionaryName VARCHAR(100),
  Remark VARCHAR(500),
  Pid CHAR(36),
  AddUserID CHAR(36),
  AddTime DATETIME,
  UpdateUserID CHAR(36),
  UpdateTime DATETIME,
  IsUpdate BOOLEAN NOT NULL DEFAULT 0,
  IsDefault BOOLEAN
);

-- Device plug-in types, keyed by the plug-in's name; Template is the serialized equipment template.
CREATE TABLE EquipmentType (
  Dll VARCHAR(200) NOT NULL PRIMARY KEY,
  Name VARCHAR(100),
  Template LONGTEXT
);

CREATE TABLE Linkage (
  No INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LinkageName VARCHAR(100),
  LinkageType INT NOT NULL DEFAULT 0,
  Script TEXT,
  CreateDate DATETIME
);

-- Trigger signals of a linkage.
CREATE TABLE LinkageId (
  No INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LinkageNo INT NOT NULL,
  EquipmentId VARCHAR(50),
  SignalId VARCHAR(50)
);

-- [SQL] is the query the report runs; ReportFile the packed report layout.
CREATE TABLE Report (
  ReportID CHAR(36) NOT NULL PRIMARY KEY,
  ReportCode VARCHAR(50),
  ReportName VARCHAR(200),
  Paramters VARCHAR(1000),
  [SQL] LONGTEXT,
  MenuID CHAR(36),
  ReportFile LONGBLOB,
  CreateDate DATETIME,
  LogicEquipID CHAR(36),
  Times VARCHAR(200)
);

-- Users and groups (with the role and project-area tables their queries join), system log and its
-- log-format configuration, SMS log, offline files, equipment document logs, maintenance schedules.

CREATE TABLE UserGroup (
  GroupID CHAR(36) NOT NULL PRIMARY KEY,
  GroupName VARCHAR(100),
  LoginPageID CHAR(36),
  IsStop BOOLEAN NOT NULL DEFAULT 0,
  Remark VARCHAR(500),
  SyncID VARCHAR(50),
  GroupType INT NOT NULL DEFAULT 0
);

CREATE TABLE [User] (
  UserID CHAR(36) NOT NULL PRIMARY KEY,
  AreaID CHAR(36), GroupID CHAR(36), RoleID CHAR(36),
  Name VARCHAR(50),
  UserName VARCHAR(50),
  PasswordHash VARCHAR(200), PasswordSalt VARCHAR(200),
  UserType INT NOT NULL DEFAULT 0,
  Email VARCHAR(100), Tel VARCHAR(50), Mobile VARCHAR(50),
  IsStop BOOLEAN NOT NULL DEFAULT 0,
  Addr VARCHAR(200),
  Remark VARCHAR(500),
  CreateTime DATETIME,
  SyncID VARCHAR(50),
  RowVersion DATETIME,
  FirstProfessionalID CHAR(36), AssistantProfessionalID CHAR(36),
  CityID CHAR(36),
  ProjectID VARCHAR(50)
);

CREATE TABLE [Role] (
  RoleID CHAR(36) NOT NULL PRIMARY KEY,
  RoleName VARCHAR(100),
  IsControl BOOLEAN NOT NULL DEFAULT 0,
  IsSetup BOOLEAN NOT NULL DEFAULT 0,
  IsStop BOOLEAN NOT NULL DEFAULT 0,
  Remark VARCHAR(500)
);

CREATE TABLE RoleModule (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  RoleID CHAR(36) NOT NULL,
  ModuleName VARCHAR(100) NOT NULL
);

CREATE TABLE ProjectArea (
  AreaID CHAR(36) NOT NULL PRIMARY KEY,
  AreaName VARCHAR(100),
  LeaderID CHAR(36),
  Remark VARCHAR(500),
  CreateTime DATETIME
);

-- LogID: the number AddEx returns (SQL Server: BIGINT IDENTITY).
CREATE TABLE SysLog (
  No CHAR(36) NOT NULL PRIMARY KEY,
  LogID BIGINT NOT NULL AUTO_INCREMENT UNIQUE,
  [Time] DATETIME,
  UserID CHAR(36),
  Content VARCHAR(2000),
  OperType INT NOT NULL DEFAULT 0,
  HostName VARCHAR(100),
  ClientIP VARCHAR(50),
  AppType INT NOT NULL DEFAULT 0
);

-- Operation-log formats by method name, read by BLL.SysLog.BuildOpreationLogs.
CREATE TABLE SysLogConfig (
  MethodName VARCHAR(100) NOT NULL,
  OperType INT NOT NULL DEFAULT 0,
  LogFormat VARCHAR(1000),
  ParamterValues VARCHAR(1000),
  LogSql VARCHAR(2000),
  SQLParamter VARCHAR(1000)
);

CREATE TABLE SmsSendLog (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AlarmNo CHAR(36),
  ReceiveNo VARCHAR(50),
  SMSContent VARCHAR(1000),
  MsgID VARCHAR(100),
  SendState VARCHAR(50),
  AlarmTime DATETIME,
  CreateDate DATETIME
);

CREATE TABLE OffLineFile (
  FileID CHAR(36) NOT NULL PRIMARY KEY,
  MenuID CHAR(36),
  FileType INT NOT NULL DEFAULT 0,
  FilePath VARCHAR(500),
  FileSize BIGINT NOT NULL DEFAULT 0,
  Version VARCHAR(50),
  CreateTime DATETIME,
  LastUpdateTime DATETIME
);

CREATE TABLE EquipmentDocLog (
  DocID CHAR(36) NOT NULL PRIMARY KEY,
  DocName VARCHAR(200),
  DocType INT NOT NULL DEFAULT 0,
  EquipTypeID CHAR(36), FaultTypeID CHAR(36),
  Brand VARCHAR(100), ModelNumber VARCHAR(100),
  SourceMeunID CHAR(36),
  ProcessMethod VARCHAR(2000),
  DocPath VARCHAR(500),
  Remark VARCHAR(500),
  CreateTime DATETIME,
  CreateUserID CHAR(36),
  LastUpdateTime DATETIME,
  LastUpdateUserID CHAR(36)
);

CREATE TABLE MaintainSchedule (
  ScheduleID CHAR(36) NOT NULL PRIMARY KEY,
  ScheduleName VARCHAR(200),
  ScheduleType INT NOT NULL DEFAULT 0,
  IsValid BOOLEAN NOT NULL DEFAULT 0,
  LogicEquipID CHAR(36), MaintainTypeID CHAR(36), MaintainLevelID CHAR(36),
  BeginTime DATETIME, EndTime DATETIME,
  Content VARCHAR(2000),
  MaintainUserIDs VARCHAR(2000),
  CreateTime DATETIME,
  CreateUserID CHAR(36),
  LastUpdateTime DATETIME,
  LastUpdateUserID CHAR(36)
);

-- The maintenance items (dictionary entries) chosen for a schedule.
CREATE TABLE MaintainProject (
  ScheduleID CHAR(36) NOT NULL,
  ContentTypeID CHAR(36) NOT NULL,
  PRIMARY KEY (ScheduleID, ContentTypeID)
);

-- Work orders (DAL.WorkOrder): orders, their handling steps, checkers, evaluations and state names.
CREATE TABLE SL_WorkOrder (
  OrderID CHAR(36) NOT NULL PRIMARY KEY,
  OrderNumber VARCHAR(50),
  OrderName VARCHAR(200),
  OrderTypeID VARCHAR(50),
  State VARCHAR(10) NOT NULL DEFAULT '0',
  LogicEquipID CHAR(36),
  ScheduleID CHAR(36), SeriousLevelID CHAR(36), EmergencyTypeID CHAR(36), FaultTypeID CHAR(36), MaintainTypeID CHAR(36), MaintainLevelID CHAR(36),
  Repair DATETIME,
  Remark VARCHAR(500),
  NoRepairPhoto VARCHAR(500), RepairPhoto VARCHAR(500),
  FaultDesc VARCHAR(1000), RepairDesc VARCHAR(1000), SolutionDesc VARCHAR(1000),
  MaterialNum INT, PlanRepairTime INT, RepairTime INT,
  IsRepair BOOLEAN NOT NULL DEFAULT 0,
  IsCheck BOOLEAN NOT NULL DEFAULT 0,
  Acceptance VARCHAR(500),
  CheckResult INT,
  VisitType INT, Visitor VARCHAR(50), VisitorTime DATETIME, VisitResult INT, VisitRemark VARCHAR(500),
  CreateTime DATETIME,
  CreateUserID CHAR(36),
  LastUpdateTime DATETIME,
  LastUpdateUserID CHAR(36),
  OrderSourceType INT,
  AlarmLogID CHAR(36),
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

-- One row per step: State 1 = assignment of HandleUserID by AllotUserID (8 once handed over), other states = what the handler did.
CREATE TABLE SL_WorkDetail (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  OrderID CHAR(36) NOT NULL,
  State INT NOT NULL DEFAULT 0,
  AllotUserID CHAR(36),
  HandleUserID CHAR(36),
  HandleTime DATETIME,
  HandleNote VARCHAR(1000),
  Reason VARCHAR(1000),
  IsRead BOOLEAN NOT NULL DEFAULT 0,
  IsView BOOLEAN NOT NULL DEFAULT 0,
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE WorkOrderChecker (
  ID CHAR(36) NOT NULL PRIMARY KEY,
  OrderID CHAR(36) NOT NULL,
  CheckUserID CHAR(36) NOT NULL,
  CreateTime DATETIME,
  RowVersion TIMESTAMP(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE WorkOrderEvaluation (
  EvaluationID CHAR(36) NOT NULL PRIMARY KEY,
  OrderID CHAR(36) NOT NULL,
  UserID CHAR(36),
  Score INT, Timeliness INT, CompleteEffect INT,
  Remark VARCHAR(500),
  CreateTime DATETIME
);

CREATE TABLE WorkOrderState (
  State VARCHAR(10) NOT NULL PRIMARY KEY,
  StateName VARCHAR(50)
);
INSERT INTO WorkOrderState (State, StateName) VALUES
  ('0', '待派单'), ('1', '待受理'), ('2', '处理中'), ('3', '暂挂'), ('4', '待审核'),
  ('5', '已完成'), ('6', '退单'), ('7', '已取消'), ('8', '已移交');

-- dbo.GetProjectMenuID(MenuID): the project menu (NodeType 2) a menu belongs to, found by walking up
-- MenuParentID; NULL when there is none. The callers' SQL names it dbo.GetProjectMenuID as on SQL Server,
-- where a MariaDB name a.b means database a: so it lives in a database named dbo, reads ModuleMenu of
-- LanveNo_System and may be executed by every user.
CREATE DATABASE IF NOT EXISTS dbo;
DELIMITER //
CREATE FUNCTION dbo.GetProjectMenuID(p_MenuID VARCHAR(50)) RETURNS VARCHAR(50)
READS SQL DATA
BEGIN
  DECLARE v_MenuID VARCHAR(50) DEFAULT p_MenuID;
  DECLARE v_Depth INT DEFAULT 0;
  WHILE v_MenuID IS NOT NULL AND v_Depth < 100 DO
    IF (SELECT NodeType FROM LanveNo_System.ModuleMenu WHERE MenuID = v_MenuID) = 2 THEN
      RETURN v_MenuID;
    END IF;
    SET v_MenuID = (SELECT NULLIF(MenuParentID, '') FROM LanveNo_System.ModuleMenu WHERE MenuID = v_MenuID);
    SET v_Depth = v_Depth + 1;
  END WHILE;
  RETURN NULL;
END //
DELIMITER ;
GRANT EXECUTE ON dbo.* TO PUBLIC;
