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

-- The other transports and device plug-ins: a TCP-server link (the device stand-in connects to port
-- 15021), a UDP link (stand-in on 127.0.0.1:15022) and a serial link on the pty pair that
-- tools/start.sh makes with socat; more plug-ins on the TCP-client link.
INSERT INTO CommResource (Id, Name, Enable, IsProject, CommDelay, GatherTime, Protocal, TcpServerIp, TcpServerPort, IsTcpServer, UdpRemoteIp, UdpRemotePort, ComName, ComBaudRate, ComParity, ComDataBits, ComStopBits, IsSyncData)
VALUES ('8a1f0c6e-0000-4000-8000-000000000002', 'TCP服务端采集器', 1, 0, 5, 2, 20, NULL, 15021, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0),
       ('8a1f0c6e-0000-4000-8000-000000000003', 'UDP采集器', 1, 0, 5, 2, 30, NULL, NULL, 0, '127.0.0.1', 15022, NULL, NULL, NULL, NULL, NULL, 0),
       ('8a1f0c6e-0000-4000-8000-000000000004', '串口采集器', 1, 0, 5, 2, 10, NULL, NULL, 0, NULL, NULL, '/tmp/lanveno-tty/io', 9600, 0, 8, 1, 0);

INSERT INTO Equipment (Id, CommResourceId, Name, Enable, Dll, Address, CommDelay)
VALUES ('8a1f0c6e-0000-4000-8000-000000000012', '8a1f0c6e-0000-4000-8000-000000000001', '电压模块', 1, 'LanveNo.Dll8U.ModuleModbus8U', '2', 5),
       ('8a1f0c6e-0000-4000-8000-000000000013', '8a1f0c6e-0000-4000-8000-000000000001', '输出模块', 1, 'LanveNo.Dll8O.ModuleModbus8O', '3', 5),
       ('8a1f0c6e-0000-4000-8000-000000000014', '8a1f0c6e-0000-4000-8000-000000000001', '输入模块', 1, 'LanveNo.Dll16I.ModuleModbus16I', '4', 5),
       ('8a1f0c6e-0000-4000-8000-000000000015', '8a1f0c6e-0000-4000-8000-000000000001', '周界报警', 1, 'LanveNo.DllIRALARM.ModuleIR', '5', 5),
       ('8a1f0c6e-0000-4000-8000-000000000016', '8a1f0c6e-0000-4000-8000-000000000002', '电表', 1, 'LanveNo.DllElectric.ModuleModbusElectric', '6', 5),
       ('8a1f0c6e-0000-4000-8000-000000000017', '8a1f0c6e-0000-4000-8000-000000000003', '电流模块', 1, 'LanveNo.Dll8I20.ModuleModbus8I20', '7', 5),
       ('8a1f0c6e-0000-4000-8000-000000000018', '8a1f0c6e-0000-4000-8000-000000000004', '空调', 1, 'LanveNo.DllVRV.ModuleVRV', '8', 5);

INSERT INTO [Signal] (Id, EquipmentId, Name, ValueType, ChannelNo, Readable, Writeable, Enable, Virtual)
VALUES ('8a1f0c6e-0000-4000-8000-000000000104', '8a1f0c6e-0000-4000-8000-000000000012', '电压1', 2, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000105', '8a1f0c6e-0000-4000-8000-000000000013', '输出1', 1, '0', 1, 1, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000106', '8a1f0c6e-0000-4000-8000-000000000014', '输入1', 1, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000107', '8a1f0c6e-0000-4000-8000-000000000015', '布防', 1, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000108', '8a1f0c6e-0000-4000-8000-000000000016', '电压', 2, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000109', '8a1f0c6e-0000-4000-8000-000000000017', '电流1', 2, '0', 1, 0, 1, 0),
       ('8a1f0c6e-0000-4000-8000-000000000110', '8a1f0c6e-0000-4000-8000-000000000018', '设定温度1', 2, '2', 1, 1, 1, 0);

-- Lua read programs: a value scaled by its script, and a virtual signal computed from two others.
INSERT INTO [Signal] (Id, EquipmentId, Name, ValueType, ChannelNo, Readable, Writeable, Enable, Virtual, ReadProgram)
VALUES ('8a1f0c6e-0000-4000-8000-000000000111', '8a1f0c6e-0000-4000-8000-000000000011', '温度', 2, '4', 1, 0, 1, 0, 'value = tostring(value / 10)'),
       ('8a1f0c6e-0000-4000-8000-000000000112', '8a1f0c6e-0000-4000-8000-000000000011', '合计', 2, NULL, 1, 0, 1, 1, 'value = tostring(getsignalvalue(''寄存器0'') + getsignalvalue(''寄存器1''))');
