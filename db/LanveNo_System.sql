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

-- B9: modules, menus, resource files and templates (DAL.Module, ModuleLang, ModuleMenu, ResourceFile, Template).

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
