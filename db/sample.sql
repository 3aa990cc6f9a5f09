-- The plainest configuration that makes the program do its work here: one TCP-client link to the
-- device stand-in (stubs/ModbusDevice) on this machine, one device on it driven by the Test module,
-- a few signals on its channels (channel 2 writable), and ServerWorkMode 0.
INSERT INTO SysParamter (ParamterCode, ParamterName, ParamterValue, ValueType, ParamterType, CreateDate)
VALUES ('ServerWorkMode', 'IO服务工作模式', '0', 1, 0, '2026-01-01');

INSERT INTO CommResource (Id, Name, Enable, IsProject, CommDelay, GatherTime, Protocal, TcpServerIp, TcpServerPort, IsTcpServer, IsSyncData)
VALUES ('8a1f0c6e-0000-4000-8000-000000000001', 'TCP采集器', 1, 0, 5, 1, 20, '127.0.0.1', 15020, 0, 0);

INSERT INTO Equipment (Id, CommResourceId, Name, Enable, Dll, Address, CommDelay)
VALUES ('8a1f0c6e-0000-4000-8000-000000000011', '8a1f0c6e-0000-4000-8000-000000000001', '测试模块', 1, 'LanveNo.DllTest.ModuleModbusTest', '1', 5);

INSERT INTO [Signal] (Id, EquipmentId, Name, ValueType, ChannelNo, Readable, Writeable, Enable, Virtual)
VALUES ('8a1f0c6e-0000-4000-8000-000000000101', '8a1f0c6e-0000-4000-8000-000000000011', '寄存器0', 2, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000102', '8a1f0c6e-0000-4000-8000-000000000011', '寄存器1', 2, '1', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000103', '8a1f0c6e-0000-4000-8000-000000000011', '设定值', 2, '2', 1, 1, 1, 0);
