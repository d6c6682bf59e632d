-- База данных сервера Ixtario в PostgreSQL, для заглушки SqlClient (stubs/SqlClient):
-- таблицы, которые читает и пишет код, представления q<Класс> (конструкторы классов,
-- модули связи, Monitoring), процедуры Insert/Update/Delete<Класс> (WriteToDatabase) и
-- Insert<Событие> (LinkModule) - функции, возвращающие ID записи, - и функции проверки
-- Check<Класс><Реквизит> (1 - значение принято, 0 - нет). Загрузка: README, раздел «Сервер Ixtario».

-- tinyint SQL Server (заглушка отдаёт numeric(3) как byte)
CREATE DOMAIN tinyint AS numeric(3) CHECK (VALUE BETWEEN 0 AND 255);
-- даты вида 25.12.24 (LinkModule) - день.месяц.год, как в русском SQL Server
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET datestyle TO ''ISO, DMY''', current_database()); END $$;

-- Таблицы: одна на уровень иерархии классов, ID - ID записи Entity (Event); второе имя ID
-- (IDE, IDModule, ...) - так таблицу читают модули связи. Entity.State - int: модули связи пишут
-- туда коды событий (EventEnum), классы читают State как tinyint (представления q<Класс>)
CREATE TABLE "Entity" ("ID" serial PRIMARY KEY, "IDClass" int, "Caption" varchar, "State" int, "ChangeDate" timestamp, "CreateDate" timestamp, "Condition" int, "ConditionTime" timestamp, "StateTime" timestamp, "IDE" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Event" ("ID" serial PRIMARY KEY, "IDClass" int, "Caption" varchar, "State" tinyint, "EventTime" timestamp);
CREATE TABLE "City" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Name" varchar, "Code" varchar);
CREATE TABLE "Post" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDDepartment" int, "Name" varchar);
CREATE TABLE "Map" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Data" bytea, "Name" varchar);
CREATE TABLE "Cryptokey" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" tinyint, "Data" bytea);
CREATE TABLE "Location" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDCity" int, "Street" varchar, "House" varchar, "Latitude" real, "Longitude" real);
CREATE TABLE "Department" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Name" varchar);
CREATE TABLE "Identificator" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Descriptor" varchar, "IDPersona" int, "IDPost" int, "Number" int);
CREATE TABLE "Key" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" int, "IDIdentificator" int, "IDDevice" int);
CREATE TABLE "Persona" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Login" varchar, "IDDepartment" int, "IDPost" int, "Lastname" varchar, "Name" varchar, "Patronymic" varchar, "Password" varchar);
CREATE TABLE "EvLocation" ("ID" int PRIMARY KEY REFERENCES "Event" ON DELETE CASCADE, "IDMobile" int, "Longitude" real, "Latitude" real);
CREATE TABLE "EvCon" ("ID" int PRIMARY KEY REFERENCES "Event" ON DELETE CASCADE, "IDConcentrator" int, "IDConComm" int, "IDConChannel" int);
CREATE TABLE "KeyOperation" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDPart" int);
CREATE TABLE "Mobile" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "SenderType" int, "IMEI" varchar, "Longitude" real, "Latitude" real);
CREATE TABLE "Object" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" smallint, "IDLocation" int, "IDParent" int, "Acronym" varchar, "ObjectName" varchar, "Place" varchar, "Address" varchar, "IDDepartment" int, "IDObject" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Link" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" tinyint, "IDCommunicator" int, "IDReceiver" int);
CREATE TABLE "Sensor" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDLine" int);
CREATE TABLE "Line" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" smallint, "IDModule" int, "IDLine" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Desc" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "DescName" varchar);
CREATE TABLE "Part" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" smallint, "IDDevice" int, "IDObject" int, "IDPart" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Module" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Number" smallint, "IDDevice" int, "Address" int, "IDObject" int, "IDModule" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Mandat" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDDesc" int, "IDObject" int, "IDUser" int);
CREATE TABLE "EventDev" ("ID" int PRIMARY KEY REFERENCES "Event" ON DELETE CASCADE, "IDDevice" int, "IDCommunicator" int, "IDChannel" int, "IDObject" int);
CREATE TABLE "Channel" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Address" varchar, "IDChannel" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "Device" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "DeviceNumber" smallint, "DeviceDescription" varchar, "SerialNumber" int, "ProductionDate" timestamp, "CommCount" int, "ProgramSession" int, "IDDevice" int GENERATED ALWAYS AS ("ID") STORED);
CREATE TABLE "EventAccess" ("ID" int PRIMARY KEY REFERENCES "Event" ON DELETE CASCADE, "IDPart" int);
CREATE TABLE "EvStub" ("ID" int PRIMARY KEY REFERENCES "Event" ON DELETE CASCADE, "IDPart" int, "IDLine" int);
CREATE TABLE "Stub" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "IDPart" int, "IDOutput" int, "Tactics" int, "Regime" tinyint, "Aria" int);
CREATE TABLE "ChannelEthernet" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "LAN" varchar, "Port" int, "Gateway" varchar, "Mask" varchar);
CREATE TABLE "Communicator" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Identificator" int, "IDCryptokey" int);
CREATE TABLE "DeviceObject" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "EventAuding" tinyint);
CREATE TABLE "StubSecurity" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "SirenDelay" int, "StillAlarm" int, "Delay" int);
CREATE TABLE "PCN" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Regime" int);
CREATE TABLE "ChannelGSM_GPRS" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Login" varchar, "Password" varchar, "Connection" varchar, "Port" int);
CREATE TABLE "CommObj" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "Priority" tinyint);
CREATE TABLE "ConGranitL1" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "ComPort" tinyint);
CREATE TABLE "DeviceFire" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "TestInterval" smallint);
CREATE TABLE "CommIP" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "TestInterval" tinyint, "TestRepeat" tinyint, "Sensitivity" tinyint);
CREATE TABLE "CommConGranit" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "TestInterval" tinyint);
CREATE TABLE "DeviceGranit4" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "EnableButton" tinyint);
CREATE TABLE "DeviceGranit" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "StillAlarm" tinyint, "SirenDelay" tinyint, "OnOffNotice" tinyint, "OnDelay" tinyint, "DoubleSensor" tinyint);
CREATE TABLE "DeviceKarat" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "FireSirenStopping" tinyint, "FailOutput" tinyint, "FailAuding" tinyint, "AutoReonset" int, "AttentionOutput" int, "SecuritySession" int);
CREATE TABLE "CommGT1" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "DialingRegime" tinyint, "WaitTime" tinyint, "SwitchTime" tinyint, "Prefix" varchar);
CREATE TABLE "CommGT3" ("ID" int PRIMARY KEY REFERENCES "Entity" ON DELETE CASCADE, "TestInterval" tinyint, "RepeatInterval" tinyint);

-- Таблицы модулей связи (LinkModule, IPLinkModule, TelLinkModule)
CREATE TABLE "LineExt" ("IDLine" int PRIMARY KEY, "Sense" int);
CREATE TABLE "Thresholds" ("IDLine" int, "Number" int, "Value" int, "EventDown" int, "EventUp" int);
CREATE TABLE "PartLine" ("IDLine" int, "IDPart" int);
CREATE TABLE "GuardSession" ("ID" serial PRIMARY KEY, "IDLine" int, "StartSession" timestamp, "EndSession" timestamp);
CREATE TABLE "Parametrs" ("IDModule" int, "Number" int, "Value" int);
CREATE TABLE "Readers" ("Number" int, "IDModule" int, "IDPart" int, "Direction" int);
CREATE TABLE "DeviceExt" ("IDDevice" int PRIMARY KEY, "IDS" int);
CREATE TABLE "Pages" ("NumPage" int PRIMARY KEY, "Page" bytea);
CREATE TABLE "mEvent" ("IDEvent" int, "Status" int, "Granit" int, "Karat" int, "Kurs" int);

-- Классы (EntityEnum, EventEnum) и их родители (Monitoring)
CREATE TABLE "mClass" ("IDClass" int PRIMARY KEY, "IDParent" int, "ClassName" varchar);
INSERT INTO "mClass" VALUES
(1000, 0, 'Entity'), (1010, 1000, 'City'), (1020, 1000, 'Post'), (1030, 1000, 'Map'), (1040, 1000, 'Cryptokey'), (1050, 1000, 'Location'),
(1060, 1000, 'Department'), (1070, 1000, 'Identificator'), (1080, 1070, 'ProxomityCard'), (1090, 1070, 'TouchMemory'), (1100, 1000, 'Key'), (1110, 1100, 'KeyEvent'),
(1120, 1110, 'KeyControl'), (1130, 1110, 'KeyAlarm'), (1140, 1100, 'KeyOperation'), (1150, 1140, 'KeyPass'), (1160, 1140, 'KeySwitch'), (1170, 1000, 'MonitoredEntity'),
(1180, 1170, 'Mobile'), (1190, 1170, 'Object'), (1200, 1170, 'Link'), (1210, 1170, 'Sensor'), (1220, 1210, 'Thermometer'), (1230, 1170, 'Line'),
(1240, 1230, 'LineInput'), (1250, 1240, 'LineControl'), (1260, 1240, 'Stub'), (1270, 1260, 'StubSecurity'), (1280, 1260, 'StubFire'), (1290, 1230, 'LineOutput'),
(1300, 1290, 'Relay'), (1310, 1290, 'Indicator'), (1320, 1310, 'PCN'), (1330, 1230, 'Channel'), (1340, 1330, 'ChannelEthernet'), (1350, 1330, 'ChannelGTS'),
(1360, 1330, 'ChannelGSM'), (1370, 1360, 'ChannelGSM_GPRS'), (1380, 1170, 'Desc'), (1390, 1380, 'DescAdmin'), (1400, 1380, 'DescOperator'), (1410, 1170, 'Part'),
(1420, 1410, 'ReactionAria'), (1430, 1410, 'PartStub'), (1440, 1410, 'AccessPoint'), (1450, 1170, 'Module'), (1460, 1450, 'Periphery'), (1470, 1460, 'ModuleSecond'),
(1480, 1470, 'ModuleBR4'), (1490, 1470, 'ModuleBS4'), (1500, 1460, 'Communicator'), (1510, 1500, 'CommObj'), (1520, 1510, 'CommIP'), (1530, 1510, 'CommTel'),
(1540, 1530, 'CommGSM'), (1550, 1530, 'CommMAD'), (1560, 1530, 'CommGT1'), (1570, 1560, 'CommGT2'), (1580, 1570, 'CommGT3'), (1590, 1500, 'CommCon'),
(1600, 1590, 'CommConIP'), (1610, 1590, 'CommConGranit'), (1620, 1610, 'CommConGSM'), (1630, 1610, 'CommConGT1'), (1640, 1630, 'CommConGT2'), (1650, 1450, 'Device'),
(1660, 1650, 'Concentrator'), (1670, 1660, 'ConComputer'), (1680, 1660, 'ConGranitL1'), (1690, 1680, 'ConGranitL2'), (1700, 1650, 'DeviceObject'), (1710, 1700, 'DeviceKurs'),
(1720, 1710, 'DeviceKurs0'), (1730, 1710, 'DeviceKurs2'), (1740, 1710, 'DeviceKurs1'), (1750, 1710, 'DeviceKurs4'), (1760, 1710, 'DeviceKurs5'), (1770, 1710, 'DeviceKurs3'),
(1780, 1700, 'DeviceFire'), (1790, 1780, 'DeviceGranit4'), (1800, 1780, 'DeviceGranit'), (1810, 1800, 'DeviceGranit3'), (1820, 1800, 'DeviceGranit5'), (1830, 1800, 'DeviceGranit8Old'),
(1840, 1800, 'DeviceGranit8'), (1850, 1780, 'DeviceKarat'), (1860, 1850, 'DeviceKvarz'), (1870, 1850, 'DeviceGranit24'), (1880, 1850, 'DeviceKarat24'), (1890, 1880, 'DeviceKarat31'),
(1900, 1890, 'DeviceKarat32'), (1910, 1000, 'Mandat'), (1920, 1910, 'MandatDesc'), (1930, 1920, 'MandatDescObject'), (1940, 1920, 'MandatDescUser'), (1950, 1000, 'Persona'),
(1960, 1950, 'Client'), (1970, 1950, 'User'), (1980, 1970, 'Administrator'), (1990, 1970, 'Engineer'), (2000, 1970, 'Operator'), (4000, 0, 'Event'),
(4010, 4000, 'EvLocation'), (4020, 4000, 'EvCon'), (4030, 4020, 'EvChannelFault'), (4040, 4020, 'EvChannelNorm'), (4050, 4020, 'EvConCommOn'), (4060, 4020, 'EvConThreedOff'),
(4070, 4020, 'EvConThreedOn'), (4080, 4020, 'EvConCommOff'), (4090, 4020, 'EvDev'), (4100, 4090, 'EvPowerOn'), (4110, 4090, 'EvBatteryOn'), (4120, 4090, 'EvDevNorm'),
(4130, 4090, 'EvTaskforceCall'), (4140, 4090, 'EvBatteryOff'), (4150, 4090, 'EvTaskforceControl'), (4160, 4090, 'EvBoxClosed'), (4170, 4090, 'EvBoxOpened'), (4180, 4090, 'EvDevReset'),
(4190, 4090, 'EvDevFault'), (4200, 4090, 'EvPowerOff'), (4210, 4090, 'EvDevOffLine'), (4220, 4090, 'EvDevUnprogrammed'), (4230, 4090, 'EvDevStubReset'), (4240, 4090, 'EvDevOnLine'),
(4250, 4090, 'EvDevBadProgramming'), (4260, 4090, 'EvBatteryFail'), (4270, 4090, 'EvDevProgramming'), (4280, 4090, 'EvLineState'), (4290, 4090, 'EvFunctionState'), (4300, 4090, 'EvDevStart'),
(4310, 4090, 'EvDevProgrammed'), (4320, 4090, 'EventAccess'), (4330, 4320, 'EvPassEntry'), (4340, 4320, 'EvPassIn'), (4350, 4320, 'EvPassOut'), (4360, 4320, 'EvAccessBlock'),
(4370, 4320, 'EvAccessFault'), (4380, 4320, 'EvAccessNorm'), (4390, 4320, 'EvAccessControl'), (4400, 4320, 'EvPass'), (4410, 4320, 'EvAccessFree'), (4420, 4320, 'EvAccessAlarm'),
(4430, 4090, 'EvStub'), (4440, 4430, 'EvRelayOn'), (4450, 4430, 'EvAttention'), (4460, 4430, 'EvRelayOff'), (4470, 4430, 'EvParametrCritical'), (4480, 4430, 'EvSensorFault'),
(4490, 4430, 'EvStubFault'), (4500, 4430, 'EvSensorNorm'), (4510, 4430, 'EvParametrNormal'), (4520, 4430, 'EvFire'), (4530, 4430, 'EvStubOnBadKey'), (4540, 4430, 'EvStubOnInept'),
(4550, 4430, 'EvStubOn'), (4560, 4430, 'EvStubOnForce'), (4570, 4430, 'EvStubOffBadKey'), (4580, 4430, 'EvStubOffInept'), (4590, 4430, 'EvStubOffForce'), (4600, 4430, 'EvStubOff'),
(4610, 4430, 'EvSensorTrigged'), (4620, 4430, 'EvStubAlarm'), (4630, 4000, 'EvUser');

-- Представления q<Класс>: записи класса и его наследников
CREATE VIEW "qEntity" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate" FROM "Entity";
CREATE VIEW "qCity" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Name", "Code" FROM "Entity" JOIN "City" USING ("ID") WHERE "IDClass" IN (1010);
CREATE VIEW "qPost" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "IDDepartment", "Name" FROM "Entity" JOIN "Post" USING ("ID") WHERE "IDClass" IN (1020);
CREATE VIEW "qMap" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Data", "Name" FROM "Entity" JOIN "Map" USING ("ID") WHERE "IDClass" IN (1030);
CREATE VIEW "qCryptokey" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "Data" FROM "Entity" JOIN "Cryptokey" USING ("ID") WHERE "IDClass" IN (1040);
CREATE VIEW "qLocation" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "IDCity", "Street", "House", "Latitude", "Longitude" FROM "Entity" JOIN "Location" USING ("ID") WHERE "IDClass" IN (1050);
CREATE VIEW "qDepartment" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Name" FROM "Entity" JOIN "Department" USING ("ID") WHERE "IDClass" IN (1060);
CREATE VIEW "qIdentificator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Descriptor", "IDPersona", "IDPost", "Number" FROM "Entity" JOIN "Identificator" USING ("ID") WHERE "IDClass" IN (1070, 1080, 1090);
CREATE VIEW "qProxomityCard" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Descriptor", "IDPersona", "IDPost" FROM "Entity" JOIN "Identificator" USING ("ID") WHERE "IDClass" IN (1080);
CREATE VIEW "qTouchMemory" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Descriptor", "IDPersona", "IDPost" FROM "Entity" JOIN "Identificator" USING ("ID") WHERE "IDClass" IN (1090);
CREATE VIEW "qKey" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice" FROM "Entity" JOIN "Key" USING ("ID") WHERE "IDClass" IN (1100, 1110, 1120, 1130, 1140, 1150, 1160);
CREATE VIEW "qKeyEvent" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice" FROM "Entity" JOIN "Key" USING ("ID") WHERE "IDClass" IN (1110, 1120, 1130);
CREATE VIEW "qKeyControl" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice" FROM "Entity" JOIN "Key" USING ("ID") WHERE "IDClass" IN (1120);
CREATE VIEW "qKeyAlarm" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice" FROM "Entity" JOIN "Key" USING ("ID") WHERE "IDClass" IN (1130);
CREATE VIEW "qKeyOperation" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice", "IDPart" FROM "Entity" JOIN "Key" USING ("ID") JOIN "KeyOperation" USING ("ID") WHERE "IDClass" IN (1140, 1150, 1160);
CREATE VIEW "qKeyPass" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice", "IDPart" FROM "Entity" JOIN "Key" USING ("ID") JOIN "KeyOperation" USING ("ID") WHERE "IDClass" IN (1150);
CREATE VIEW "qKeySwitch" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Number", "IDIdentificator", "IDDevice", "IDPart" FROM "Entity" JOIN "Key" USING ("ID") JOIN "KeyOperation" USING ("ID") WHERE "IDClass" IN (1160);
CREATE VIEW "qMonitoredEntity" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime" FROM "Entity" WHERE "IDClass" IN (1170, 1180, 1190, 1200, 1210, 1220, 1230, 1240, 1250, 1260, 1270, 1280, 1290, 1300, 1310, 1320, 1330, 1340, 1350, 1360, 1370, 1380, 1390, 1400, 1410, 1420, 1430, 1440, 1450, 1460, 1470, 1480, 1490, 1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640, 1650, 1660, 1670, 1680, 1690, 1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qMobile" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "SenderType", "IMEI", "Longitude", "Latitude" FROM "Entity" JOIN "Mobile" USING ("ID") WHERE "IDClass" IN (1180);
CREATE VIEW "qObject" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDLocation", "IDParent", "Acronym", "ObjectName", "Place", "Address" FROM "Entity" JOIN "Object" USING ("ID") WHERE "IDClass" IN (1190);
CREATE VIEW "qLink" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDCommunicator", "IDReceiver" FROM "Entity" JOIN "Link" USING ("ID") WHERE "IDClass" IN (1200);
CREATE VIEW "qSensor" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "IDLine" FROM "Entity" JOIN "Sensor" USING ("ID") WHERE "IDClass" IN (1210, 1220);
CREATE VIEW "qThermometer" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "IDLine" FROM "Entity" JOIN "Sensor" USING ("ID") WHERE "IDClass" IN (1220);
CREATE VIEW "qLine" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1230, 1240, 1250, 1260, 1270, 1280, 1290, 1300, 1310, 1320, 1330, 1340, 1350, 1360, 1370);
CREATE VIEW "qLineInput" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1240, 1250, 1260, 1270, 1280);
CREATE VIEW "qLineControl" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1250);
CREATE VIEW "qStub" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "IDPart", "IDOutput", "Tactics", "Regime", "Aria" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Stub" USING ("ID") WHERE "IDClass" IN (1260, 1270, 1280);
CREATE VIEW "qStubSecurity" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "IDPart", "IDOutput", "Tactics", "Regime", "Aria", "SirenDelay", "StillAlarm", "Delay" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Stub" USING ("ID") JOIN "StubSecurity" USING ("ID") WHERE "IDClass" IN (1270);
CREATE VIEW "qStubFire" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "IDPart", "IDOutput", "Tactics", "Regime", "Aria" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Stub" USING ("ID") WHERE "IDClass" IN (1280);
CREATE VIEW "qLineOutput" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1290, 1300, 1310, 1320);
CREATE VIEW "qRelay" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1300);
CREATE VIEW "qIndicator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule" FROM "Entity" JOIN "Line" USING ("ID") WHERE "IDClass" IN (1310, 1320);
CREATE VIEW "qPCN" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Regime" FROM "Entity" JOIN "Line" USING ("ID") JOIN "PCN" USING ("ID") WHERE "IDClass" IN (1320);
CREATE VIEW "qChannel" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Address" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Channel" USING ("ID") WHERE "IDClass" IN (1330, 1340, 1350, 1360, 1370);
CREATE VIEW "qChannelEthernet" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Address", "LAN", "Port", "Gateway", "Mask" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Channel" USING ("ID") JOIN "ChannelEthernet" USING ("ID") WHERE "IDClass" IN (1340);
CREATE VIEW "qChannelGTS" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Address" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Channel" USING ("ID") WHERE "IDClass" IN (1350);
CREATE VIEW "qChannelGSM" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Address" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Channel" USING ("ID") WHERE "IDClass" IN (1360, 1370);
CREATE VIEW "qChannelGSM_GPRS" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDModule", "Address", "Login", "Password", "Connection", "Port" FROM "Entity" JOIN "Line" USING ("ID") JOIN "Channel" USING ("ID") JOIN "ChannelGSM_GPRS" USING ("ID") WHERE "IDClass" IN (1370);
CREATE VIEW "qDesc" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "DescName" FROM "Entity" JOIN "Desc" USING ("ID") WHERE "IDClass" IN (1380, 1390, 1400);
CREATE VIEW "qDescAdmin" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "DescName" FROM "Entity" JOIN "Desc" USING ("ID") WHERE "IDClass" IN (1390);
CREATE VIEW "qDescOperator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "DescName" FROM "Entity" JOIN "Desc" USING ("ID") WHERE "IDClass" IN (1400);
CREATE VIEW "qPart" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice" FROM "Entity" JOIN "Part" USING ("ID") WHERE "IDClass" IN (1410, 1420, 1430, 1440);
CREATE VIEW "qReactionAria" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice" FROM "Entity" JOIN "Part" USING ("ID") WHERE "IDClass" IN (1420);
CREATE VIEW "qPartStub" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "IDObject" FROM "Entity" JOIN "Part" USING ("ID") WHERE "IDClass" IN (1430);
CREATE VIEW "qAccessPoint" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice" FROM "Entity" JOIN "Part" USING ("ID") WHERE "IDClass" IN (1440);
CREATE VIEW "qModule" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address" FROM "Entity" JOIN "Module" USING ("ID") WHERE "IDClass" IN (1450, 1460, 1470, 1480, 1490, 1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640, 1650, 1660, 1670, 1680, 1690, 1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qPeriphery" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address" FROM "Entity" JOIN "Module" USING ("ID") WHERE "IDClass" IN (1460, 1470, 1480, 1490, 1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640);
CREATE VIEW "qModuleSecond" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address" FROM "Entity" JOIN "Module" USING ("ID") WHERE "IDClass" IN (1470, 1480, 1490);
CREATE VIEW "qModuleBR4" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address" FROM "Entity" JOIN "Module" USING ("ID") WHERE "IDClass" IN (1480);
CREATE VIEW "qModuleBS4" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address" FROM "Entity" JOIN "Module" USING ("ID") WHERE "IDClass" IN (1490);
CREATE VIEW "qCommunicator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") WHERE "IDClass" IN (1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640);
CREATE VIEW "qCommObj" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") WHERE "IDClass" IN (1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580);
CREATE VIEW "qCommIP" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority", "IDCryptokey", "TestInterval", "TestRepeat", "Sensitivity" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") JOIN "CommIP" USING ("ID") WHERE "IDClass" IN (1520);
CREATE VIEW "qCommTel" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") WHERE "IDClass" IN (1530, 1540, 1550, 1560, 1570, 1580);
CREATE VIEW "qCommGSM" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") WHERE "IDClass" IN (1540);
CREATE VIEW "qCommMAD" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") WHERE "IDClass" IN (1550);
CREATE VIEW "qCommGT1" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority", "IDCryptokey", "DialingRegime", "WaitTime", "SwitchTime", "Prefix" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") JOIN "CommGT1" USING ("ID") WHERE "IDClass" IN (1560, 1570, 1580);
CREATE VIEW "qCommGT2" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority", "IDCryptokey", "DialingRegime", "WaitTime", "SwitchTime", "Prefix" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") JOIN "CommGT1" USING ("ID") WHERE "IDClass" IN (1570, 1580);
CREATE VIEW "qCommGT3" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "Priority", "IDCryptokey", "DialingRegime", "WaitTime", "SwitchTime", "Prefix", "TestInterval", "RepeatInterval" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommObj" USING ("ID") JOIN "CommGT1" USING ("ID") JOIN "CommGT3" USING ("ID") WHERE "IDClass" IN (1580);
CREATE VIEW "qCommCon" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") WHERE "IDClass" IN (1590, 1600, 1610, 1620, 1630, 1640);
CREATE VIEW "qCommConIP" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") WHERE "IDClass" IN (1600);
CREATE VIEW "qCommConGranit" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "TestInterval" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommConGranit" USING ("ID") WHERE "IDClass" IN (1610, 1620, 1630, 1640);
CREATE VIEW "qCommConGSM" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "TestInterval" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommConGranit" USING ("ID") WHERE "IDClass" IN (1620);
CREATE VIEW "qCommConGT1" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "TestInterval" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommConGranit" USING ("ID") WHERE "IDClass" IN (1630, 1640);
CREATE VIEW "qCommConGT2" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "IDDevice", "Address", "Identificator", "TestInterval" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Communicator" USING ("ID") JOIN "CommConGranit" USING ("ID") WHERE "IDClass" IN (1640);
CREATE VIEW "qDevice" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") WHERE "IDClass" IN (1650, 1660, 1670, 1680, 1690, 1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qConcentrator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") WHERE "IDClass" IN (1660, 1670, 1680, 1690);
CREATE VIEW "qConComputer" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") WHERE "IDClass" IN (1670);
CREATE VIEW "qConGranitL1" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "ComPort", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "ConGranitL1" USING ("ID") WHERE "IDClass" IN (1680, 1690);
CREATE VIEW "qConGranitL2" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "ComPort", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "ConGranitL1" USING ("ID") WHERE "IDClass" IN (1690);
CREATE VIEW "qDeviceObject" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qDeviceKurs" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1710, 1720, 1730, 1740, 1750, 1760, 1770);
CREATE VIEW "qDeviceKurs0" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1720);
CREATE VIEW "qDeviceKurs2" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1730);
CREATE VIEW "qDeviceKurs1" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1740);
CREATE VIEW "qDeviceKurs4" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1750);
CREATE VIEW "qDeviceKurs5" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1760);
CREATE VIEW "qDeviceKurs3" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") WHERE "IDClass" IN (1770);
CREATE VIEW "qDeviceFire" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") WHERE "IDClass" IN (1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qDeviceGranit4" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "EnableButton", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit4" USING ("ID") WHERE "IDClass" IN (1790);
CREATE VIEW "qDeviceGranit" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit" USING ("ID") WHERE "IDClass" IN (1800, 1810, 1820, 1830, 1840);
CREATE VIEW "qDeviceGranit3" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit" USING ("ID") WHERE "IDClass" IN (1810);
CREATE VIEW "qDeviceGranit5" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit" USING ("ID") WHERE "IDClass" IN (1820);
CREATE VIEW "qDeviceGranit8Old" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit" USING ("ID") WHERE "IDClass" IN (1830);
CREATE VIEW "qDeviceGranit8" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceGranit" USING ("ID") WHERE "IDClass" IN (1840);
CREATE VIEW "qDeviceKarat" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1850, 1860, 1870, 1880, 1890, 1900);
CREATE VIEW "qDeviceKvarz" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1860);
CREATE VIEW "qDeviceGranit24" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1870);
CREATE VIEW "qDeviceKarat24" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1880, 1890, 1900);
CREATE VIEW "qDeviceKarat31" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1890, 1900);
CREATE VIEW "qDeviceKarat32" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime", "Number", "Module"."IDDevice", "Address", "DeviceNumber", "DeviceDescription", "SerialNumber", "ProductionDate", "EventAuding", "TestInterval", "ProgramSession", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession", "CommCount" FROM "Entity" JOIN "Module" USING ("ID") JOIN "Device" USING ("ID") JOIN "DeviceObject" USING ("ID") JOIN "DeviceFire" USING ("ID") JOIN "DeviceKarat" USING ("ID") WHERE "IDClass" IN (1900);
CREATE VIEW "qMandat" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate" FROM "Entity" JOIN "Mandat" USING ("ID") WHERE "IDClass" IN (1910, 1920, 1930, 1940);
CREATE VIEW "qMandatDesc" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "IDDesc" FROM "Entity" JOIN "Mandat" USING ("ID") WHERE "IDClass" IN (1920, 1930, 1940);
CREATE VIEW "qMandatDescObject" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "IDDesc", "IDObject" FROM "Entity" JOIN "Mandat" USING ("ID") WHERE "IDClass" IN (1930);
CREATE VIEW "qMandatDescUser" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "IDDesc", "IDUser" FROM "Entity" JOIN "Mandat" USING ("ID") WHERE "IDClass" IN (1940);
CREATE VIEW "qPersona" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (1950, 1960, 1970, 1980, 1990, 2000);
CREATE VIEW "qClient" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (1960);
CREATE VIEW "qUser" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (1970, 1980, 1990, 2000);
CREATE VIEW "qAdministrator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (1980);
CREATE VIEW "qEngineer" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (1990);
CREATE VIEW "qOperator" AS SELECT "ID", "IDClass", "Caption", "State"::tinyint AS "State", "ChangeDate", "CreateDate", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password" FROM "Entity" JOIN "Persona" USING ("ID") WHERE "IDClass" IN (2000);
CREATE VIEW "qEvent" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime" FROM "Event";
CREATE VIEW "qEvLocation" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDMobile", "Longitude", "Latitude" FROM "Event" JOIN "EvLocation" USING ("ID") WHERE "IDClass" IN (4010);
CREATE VIEW "qEvCon" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4020, 4030, 4040, 4050, 4060, 4070, 4080, 4090, 4100, 4110, 4120, 4130, 4140, 4150, 4160, 4170, 4180, 4190, 4200, 4210, 4220, 4230, 4240, 4250, 4260, 4270, 4280, 4290, 4300, 4310, 4320, 4330, 4340, 4350, 4360, 4370, 4380, 4390, 4400, 4410, 4420, 4430, 4440, 4450, 4460, 4470, 4480, 4490, 4500, 4510, 4520, 4530, 4540, 4550, 4560, 4570, 4580, 4590, 4600, 4610, 4620);
CREATE VIEW "qEvChannelFault" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4030);
CREATE VIEW "qEvChannelNorm" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4040);
CREATE VIEW "qEvConCommOn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4050);
CREATE VIEW "qEvConThreedOff" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4060);
CREATE VIEW "qEvConThreedOn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4070);
CREATE VIEW "qEvConCommOff" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel" FROM "Event" JOIN "EvCon" USING ("ID") WHERE "IDClass" IN (4080);
CREATE VIEW "qEvDev" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4090, 4100, 4110, 4120, 4130, 4140, 4150, 4160, 4170, 4180, 4190, 4200, 4210, 4220, 4230, 4240, 4250, 4260, 4270, 4280, 4290, 4300, 4310, 4320, 4330, 4340, 4350, 4360, 4370, 4380, 4390, 4400, 4410, 4420, 4430, 4440, 4450, 4460, 4470, 4480, 4490, 4500, 4510, 4520, 4530, 4540, 4550, 4560, 4570, 4580, 4590, 4600, 4610, 4620);
CREATE VIEW "qEvPowerOn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4100);
CREATE VIEW "qEvBatteryOn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4110);
CREATE VIEW "qEvDevNorm" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4120);
CREATE VIEW "qEvTaskforceCall" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4130);
CREATE VIEW "qEvBatteryOff" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4140);
CREATE VIEW "qEvTaskforceControl" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4150);
CREATE VIEW "qEvBoxClosed" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4160);
CREATE VIEW "qEvBoxOpened" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4170);
CREATE VIEW "qEvDevReset" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4180);
CREATE VIEW "qEvDevFault" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4190);
CREATE VIEW "qEvPowerOff" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4200);
CREATE VIEW "qEvDevOffLine" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4210);
CREATE VIEW "qEvDevUnprogrammed" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4220);
CREATE VIEW "qEvDevStubReset" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4230);
CREATE VIEW "qEvDevOnLine" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4240);
CREATE VIEW "qEvDevBadProgramming" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4250);
CREATE VIEW "qEvBatteryFail" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4260);
CREATE VIEW "qEvDevProgramming" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4270);
CREATE VIEW "qEvLineState" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4280);
CREATE VIEW "qEvFunctionState" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4290);
CREATE VIEW "qEvDevStart" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4300);
CREATE VIEW "qEvDevProgrammed" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") WHERE "IDClass" IN (4310);
CREATE VIEW "qEventAccess" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4320, 4330, 4340, 4350, 4360, 4370, 4380, 4390, 4400, 4410, 4420);
CREATE VIEW "qEvPassEntry" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4330);
CREATE VIEW "qEvPassIn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4340);
CREATE VIEW "qEvPassOut" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4350);
CREATE VIEW "qEvAccessBlock" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4360);
CREATE VIEW "qEvAccessFault" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4370);
CREATE VIEW "qEvAccessNorm" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4380);
CREATE VIEW "qEvAccessControl" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4390);
CREATE VIEW "qEvPass" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4400);
CREATE VIEW "qEvAccessFree" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4410);
CREATE VIEW "qEvAccessAlarm" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EventAccess" USING ("ID") WHERE "IDClass" IN (4420);
CREATE VIEW "qEvStub" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4430, 4440, 4450, 4460, 4470, 4480, 4490, 4500, 4510, 4520, 4530, 4540, 4550, 4560, 4570, 4580, 4590, 4600, 4610, 4620);
CREATE VIEW "qEvRelayOn" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4440);
CREATE VIEW "qEvAttention" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4450);
CREATE VIEW "qEvRelayOff" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4460);
CREATE VIEW "qEvParametrCritical" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4470);
CREATE VIEW "qEvParametrNormal" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4510);
CREATE VIEW "qEvFire" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4520);
CREATE VIEW "qEvStubOnInept" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4540);
CREATE VIEW "qEvStubOnForce" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime", "IDConcentrator", "IDConComm", "IDConChannel", "IDDevice", "IDCommunicator", "IDChannel", "IDObject", "IDPart", "IDLine" FROM "Event" JOIN "EvCon" USING ("ID") JOIN "EventDev" USING ("ID") JOIN "EvStub" USING ("ID") WHERE "IDClass" IN (4560);
CREATE VIEW "qEvUser" AS SELECT "ID", "IDClass", "Caption", "State", "EventTime" FROM "Event" WHERE "IDClass" IN (4630);

-- Процедуры WriteToDatabase (Insert/Update<Класс>) и Delete<Класс> (Metadata.DatabaseCommand):
-- параметры - как их передаёт код; возвращают ID записи (0 - записи нет)
CREATE FUNCTION "InsertCity"("ID" int = 0, "IDClass" int = 1010, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL, "Code" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1010), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "City" ("ID", "Name", "Code") VALUES (n, "Name", "Code");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCity"("ID" int = 0, "IDClass" int = 1010, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL, "Code" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "City" SET "Name" = "Name", "Code" = "Code" WHERE "City"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCity"("ID" int = 0, "IDClass" int = 1010, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL, "Code" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertPost"("ID" int = 0, "IDClass" int = 1020, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDepartment" int = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1020), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Post" ("ID", "IDDepartment", "Name") VALUES (n, "IDDepartment", "Name");
  RETURN n;
END $$;
CREATE FUNCTION "UpdatePost"("ID" int = 0, "IDClass" int = 1020, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDepartment" int = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Post" SET "IDDepartment" = "IDDepartment", "Name" = "Name" WHERE "Post"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeletePost"("ID" int = 0, "IDClass" int = 1020, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDepartment" int = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertMap"("ID" int = 0, "IDClass" int = 1030, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Data" bytea = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "Caption", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1030), "Caption", "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Map" ("ID", "Data", "Name") VALUES (n, "Data", "Name");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateMap"("ID" int = 0, "IDClass" int = 1030, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Data" bytea = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "Caption" = "Caption", "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Map" SET "Data" = "Data", "Name" = "Name" WHERE "Map"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteMap"("ID" int = 0, "IDClass" int = 1030, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Data" bytea = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCryptokey"("ID" int = 0, "IDClass" int = 1040, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "Data" bytea = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1040), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Cryptokey" ("ID", "Number", "Data") VALUES (n, "Number", "Data");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCryptokey"("ID" int = 0, "IDClass" int = 1040, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "Data" bytea = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Cryptokey" SET "Number" = "Number", "Data" = "Data" WHERE "Cryptokey"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCryptokey"("ID" int = 0, "IDClass" int = 1040, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "Data" bytea = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertLocation"("ID" int = 0, "IDClass" int = 1050, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDCity" int = NULL, "Street" varchar = NULL, "House" varchar = NULL, "Latitude" real = NULL, "Longitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1050), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Location" ("ID", "IDCity", "Street", "House", "Latitude", "Longitude") VALUES (n, "IDCity", "Street", "House", "Latitude", "Longitude");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateLocation"("ID" int = 0, "IDClass" int = 1050, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDCity" int = NULL, "Street" varchar = NULL, "House" varchar = NULL, "Latitude" real = NULL, "Longitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Location" SET "IDCity" = "IDCity", "Street" = "Street", "House" = "House", "Latitude" = "Latitude", "Longitude" = "Longitude" WHERE "Location"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteLocation"("ID" int = 0, "IDClass" int = 1050, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDCity" int = NULL, "Street" varchar = NULL, "House" varchar = NULL, "Latitude" real = NULL, "Longitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDepartment"("ID" int = 0, "IDClass" int = 1060, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1060), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Department" ("ID", "Name") VALUES (n, "Name");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDepartment"("ID" int = 0, "IDClass" int = 1060, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Department" SET "Name" = "Name" WHERE "Department"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDepartment"("ID" int = 0, "IDClass" int = 1060, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Name" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertProxomityCard"("ID" int = 0, "IDClass" int = 1080, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1080), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Identificator" ("ID", "Descriptor", "IDPersona", "IDPost") VALUES (n, "Descriptor", "IDPersona", "IDPost");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateProxomityCard"("ID" int = 0, "IDClass" int = 1080, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Identificator" SET "Descriptor" = "Descriptor", "IDPersona" = "IDPersona", "IDPost" = "IDPost" WHERE "Identificator"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteProxomityCard"("ID" int = 0, "IDClass" int = 1080, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertTouchMemory"("ID" int = 0, "IDClass" int = 1090, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1090), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Identificator" ("ID", "Descriptor", "IDPersona", "IDPost") VALUES (n, "Descriptor", "IDPersona", "IDPost");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateTouchMemory"("ID" int = 0, "IDClass" int = 1090, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Identificator" SET "Descriptor" = "Descriptor", "IDPersona" = "IDPersona", "IDPost" = "IDPost" WHERE "Identificator"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteTouchMemory"("ID" int = 0, "IDClass" int = 1090, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Descriptor" varchar = NULL, "IDPersona" int = NULL, "IDPost" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertKeyControl"("ID" int = 0, "IDClass" int = 1120, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1120), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Key" ("ID", "Number", "IDIdentificator", "IDDevice") VALUES (n, "Number", "IDIdentificator", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateKeyControl"("ID" int = 0, "IDClass" int = 1120, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Key" SET "Number" = "Number", "IDIdentificator" = "IDIdentificator", "IDDevice" = "IDDevice" WHERE "Key"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteKeyControl"("ID" int = 0, "IDClass" int = 1120, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertKeyAlarm"("ID" int = 0, "IDClass" int = 1130, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1130), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Key" ("ID", "Number", "IDIdentificator", "IDDevice") VALUES (n, "Number", "IDIdentificator", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateKeyAlarm"("ID" int = 0, "IDClass" int = 1130, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Key" SET "Number" = "Number", "IDIdentificator" = "IDIdentificator", "IDDevice" = "IDDevice" WHERE "Key"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteKeyAlarm"("ID" int = 0, "IDClass" int = 1130, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertKeyPass"("ID" int = 0, "IDClass" int = 1150, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1150), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Key" ("ID", "Number", "IDIdentificator", "IDDevice") VALUES (n, "Number", "IDIdentificator", "IDDevice");
  INSERT INTO "KeyOperation" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateKeyPass"("ID" int = 0, "IDClass" int = 1150, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Key" SET "Number" = "Number", "IDIdentificator" = "IDIdentificator", "IDDevice" = "IDDevice" WHERE "Key"."ID" = "ID";
  UPDATE "KeyOperation" SET "IDPart" = "IDPart" WHERE "KeyOperation"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteKeyPass"("ID" int = 0, "IDClass" int = 1150, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertKeySwitch"("ID" int = 0, "IDClass" int = 1160, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1160), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Key" ("ID", "Number", "IDIdentificator", "IDDevice") VALUES (n, "Number", "IDIdentificator", "IDDevice");
  INSERT INTO "KeyOperation" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateKeySwitch"("ID" int = 0, "IDClass" int = 1160, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Key" SET "Number" = "Number", "IDIdentificator" = "IDIdentificator", "IDDevice" = "IDDevice" WHERE "Key"."ID" = "ID";
  UPDATE "KeyOperation" SET "IDPart" = "IDPart" WHERE "KeyOperation"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteKeySwitch"("ID" int = 0, "IDClass" int = 1160, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Number" int = NULL, "IDIdentificator" int = NULL, "IDDevice" int = NULL, "IDPart" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertMobile"("ID" int = 0, "IDClass" int = 1180, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "SenderType" int = NULL, "IMEI" varchar = NULL, "Longitude" real = NULL, "Latitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1180), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Mobile" ("ID", "SenderType", "IMEI", "Longitude", "Latitude") VALUES (n, "SenderType", "IMEI", "Longitude", "Latitude");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateMobile"("ID" int = 0, "IDClass" int = 1180, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "SenderType" int = NULL, "IMEI" varchar = NULL, "Longitude" real = NULL, "Latitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Mobile" SET "SenderType" = "SenderType", "IMEI" = "IMEI", "Longitude" = "Longitude", "Latitude" = "Latitude" WHERE "Mobile"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteMobile"("ID" int = 0, "IDClass" int = 1180, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "SenderType" int = NULL, "IMEI" varchar = NULL, "Longitude" real = NULL, "Latitude" real = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertObject"("ID" int = 0, "IDClass" int = 1190, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDLocation" int = NULL, "IDParent" int = NULL, "Address" varchar = NULL, "Acronym" varchar = NULL, "ObjectName" varchar = NULL, "Place" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1190), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Object" ("ID", "Number", "IDLocation", "IDParent", "Address", "Acronym", "ObjectName", "Place") VALUES (n, "Number", "IDLocation", "IDParent", "Address", "Acronym", "ObjectName", "Place");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateObject"("ID" int = 0, "IDClass" int = 1190, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDLocation" int = NULL, "IDParent" int = NULL, "Address" varchar = NULL, "Acronym" varchar = NULL, "ObjectName" varchar = NULL, "Place" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Object" SET "Number" = "Number", "IDLocation" = "IDLocation", "IDParent" = "IDParent", "Address" = "Address", "Acronym" = "Acronym", "ObjectName" = "ObjectName", "Place" = "Place" WHERE "Object"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteObject"("ID" int = 0, "IDClass" int = 1190, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDLocation" int = NULL, "IDParent" int = NULL, "Address" varchar = NULL, "Acronym" varchar = NULL, "ObjectName" varchar = NULL, "Place" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertLink"("ID" int = 0, "IDClass" int = 1200, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDCommunicator" int = NULL, "IDReceiver" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1200), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Link" ("ID", "Number", "IDCommunicator", "IDReceiver") VALUES (n, "Number", "IDCommunicator", "IDReceiver");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateLink"("ID" int = 0, "IDClass" int = 1200, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDCommunicator" int = NULL, "IDReceiver" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Link" SET "Number" = "Number", "IDCommunicator" = "IDCommunicator", "IDReceiver" = "IDReceiver" WHERE "Link"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteLink"("ID" int = 0, "IDClass" int = 1200, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDCommunicator" int = NULL, "IDReceiver" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertThermometer"("ID" int = 0, "IDClass" int = 1220, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "Caption", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1220), "Caption", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Sensor" ("ID", "IDLine") VALUES (n, "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateThermometer"("ID" int = 0, "IDClass" int = 1220, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "Caption" = "Caption", "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Sensor" SET "IDLine" = "IDLine" WHERE "Sensor"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteThermometer"("ID" int = 0, "IDClass" int = 1220, "Caption" varchar = NULL, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertLineControl"("ID" int = 0, "IDClass" int = 1250, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1250), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateLineControl"("ID" int = 0, "IDClass" int = 1250, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteLineControl"("ID" int = 0, "IDClass" int = 1250, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertStubSecurity"("ID" int = 0, "IDClass" int = 1270, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL, "SirenDelay" int = NULL, "StillAlarm" int = NULL, "Delay" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1270), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Stub" ("ID", "IDPart", "IDOutput", "Tactics", "Regime", "Aria") VALUES (n, "IDPart", "IDOutput", "Tactics", "Regime", "Aria");
  INSERT INTO "StubSecurity" ("ID", "SirenDelay", "StillAlarm", "Delay") VALUES (n, "SirenDelay", "StillAlarm", "Delay");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateStubSecurity"("ID" int = 0, "IDClass" int = 1270, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL, "SirenDelay" int = NULL, "StillAlarm" int = NULL, "Delay" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Stub" SET "IDPart" = "IDPart", "IDOutput" = "IDOutput", "Tactics" = "Tactics", "Regime" = "Regime", "Aria" = "Aria" WHERE "Stub"."ID" = "ID";
  UPDATE "StubSecurity" SET "SirenDelay" = "SirenDelay", "StillAlarm" = "StillAlarm", "Delay" = "Delay" WHERE "StubSecurity"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteStubSecurity"("ID" int = 0, "IDClass" int = 1270, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL, "SirenDelay" int = NULL, "StillAlarm" int = NULL, "Delay" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertStubFire"("ID" int = 0, "IDClass" int = 1280, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1280), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Stub" ("ID", "IDPart", "IDOutput", "Tactics", "Regime", "Aria") VALUES (n, "IDPart", "IDOutput", "Tactics", "Regime", "Aria");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateStubFire"("ID" int = 0, "IDClass" int = 1280, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Stub" SET "IDPart" = "IDPart", "IDOutput" = "IDOutput", "Tactics" = "Tactics", "Regime" = "Regime", "Aria" = "Aria" WHERE "Stub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteStubFire"("ID" int = 0, "IDClass" int = 1280, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "IDPart" int = NULL, "IDOutput" int = NULL, "Tactics" int = NULL, "Regime" int = NULL, "Aria" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertRelay"("ID" int = 0, "IDClass" int = 1300, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1300), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateRelay"("ID" int = 0, "IDClass" int = 1300, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteRelay"("ID" int = 0, "IDClass" int = 1300, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertPCN"("ID" int = 0, "IDClass" int = 1320, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Regime" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1320), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "PCN" ("ID", "Regime") VALUES (n, "Regime");
  RETURN n;
END $$;
CREATE FUNCTION "UpdatePCN"("ID" int = 0, "IDClass" int = 1320, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Regime" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "PCN" SET "Regime" = "Regime" WHERE "PCN"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeletePCN"("ID" int = 0, "IDClass" int = 1320, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Regime" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertChannelEthernet"("ID" int = 0, "IDClass" int = 1340, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "LAN" varchar = NULL, "Port" int = NULL, "Gateway" varchar = NULL, "Mask" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1340), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Channel" ("ID", "Address") VALUES (n, "Address");
  INSERT INTO "ChannelEthernet" ("ID", "LAN", "Port", "Gateway", "Mask") VALUES (n, "LAN", "Port", "Gateway", "Mask");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateChannelEthernet"("ID" int = 0, "IDClass" int = 1340, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "LAN" varchar = NULL, "Port" int = NULL, "Gateway" varchar = NULL, "Mask" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Channel" SET "Address" = "Address" WHERE "Channel"."ID" = "ID";
  UPDATE "ChannelEthernet" SET "LAN" = "LAN", "Port" = "Port", "Gateway" = "Gateway", "Mask" = "Mask" WHERE "ChannelEthernet"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteChannelEthernet"("ID" int = 0, "IDClass" int = 1340, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "LAN" varchar = NULL, "Port" int = NULL, "Gateway" varchar = NULL, "Mask" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertChannelGTS"("ID" int = 0, "IDClass" int = 1350, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1350), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Channel" ("ID", "Address") VALUES (n, "Address");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateChannelGTS"("ID" int = 0, "IDClass" int = 1350, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Channel" SET "Address" = "Address" WHERE "Channel"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteChannelGTS"("ID" int = 0, "IDClass" int = 1350, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertChannelGSM"("ID" int = 0, "IDClass" int = 1360, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1360), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Channel" ("ID", "Address") VALUES (n, "Address");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateChannelGSM"("ID" int = 0, "IDClass" int = 1360, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Channel" SET "Address" = "Address" WHERE "Channel"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteChannelGSM"("ID" int = 0, "IDClass" int = 1360, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertChannelGSM_GPRS"("ID" int = 0, "IDClass" int = 1370, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "Login" varchar = NULL, "Password" varchar = NULL, "Connection" varchar = NULL, "Port" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1370), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (n, "Number", "IDModule");
  INSERT INTO "Channel" ("ID", "Address") VALUES (n, "Address");
  INSERT INTO "ChannelGSM_GPRS" ("ID", "Login", "Password", "Connection", "Port") VALUES (n, "Login", "Password", "Connection", "Port");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateChannelGSM_GPRS"("ID" int = 0, "IDClass" int = 1370, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "Login" varchar = NULL, "Password" varchar = NULL, "Connection" varchar = NULL, "Port" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Line" SET "Number" = "Number", "IDModule" = "IDModule" WHERE "Line"."ID" = "ID";
  UPDATE "Channel" SET "Address" = "Address" WHERE "Channel"."ID" = "ID";
  UPDATE "ChannelGSM_GPRS" SET "Login" = "Login", "Password" = "Password", "Connection" = "Connection", "Port" = "Port" WHERE "ChannelGSM_GPRS"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteChannelGSM_GPRS"("ID" int = 0, "IDClass" int = 1370, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDModule" int = NULL, "Address" varchar = NULL, "Login" varchar = NULL, "Password" varchar = NULL, "Connection" varchar = NULL, "Port" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDescAdmin"("ID" int = 0, "IDClass" int = 1390, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1390), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Desc" ("ID", "DescName") VALUES (n, "DescName");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDescAdmin"("ID" int = 0, "IDClass" int = 1390, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Desc" SET "DescName" = "DescName" WHERE "Desc"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDescAdmin"("ID" int = 0, "IDClass" int = 1390, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDescOperator"("ID" int = 0, "IDClass" int = 1400, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1400), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Desc" ("ID", "DescName") VALUES (n, "DescName");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDescOperator"("ID" int = 0, "IDClass" int = 1400, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Desc" SET "DescName" = "DescName" WHERE "Desc"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDescOperator"("ID" int = 0, "IDClass" int = 1400, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "DescName" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertReactionAria"("ID" int = 0, "IDClass" int = 1420, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1420), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Part" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateReactionAria"("ID" int = 0, "IDClass" int = 1420, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Part" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Part"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteReactionAria"("ID" int = 0, "IDClass" int = 1420, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertPartStub"("ID" int = 0, "IDClass" int = 1430, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1430), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Part" ("ID", "Number", "IDDevice", "IDObject") VALUES (n, "Number", "IDDevice", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdatePartStub"("ID" int = 0, "IDClass" int = 1430, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Part" SET "Number" = "Number", "IDDevice" = "IDDevice", "IDObject" = "IDObject" WHERE "Part"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeletePartStub"("ID" int = 0, "IDClass" int = 1430, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertAccessPoint"("ID" int = 0, "IDClass" int = 1440, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1440), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Part" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateAccessPoint"("ID" int = 0, "IDClass" int = 1440, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Part" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Part"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteAccessPoint"("ID" int = 0, "IDClass" int = 1440, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertModuleBR4"("ID" int = 0, "IDClass" int = 1480, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1480), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateModuleBR4"("ID" int = 0, "IDClass" int = 1480, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteModuleBR4"("ID" int = 0, "IDClass" int = 1480, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertModuleBS4"("ID" int = 0, "IDClass" int = 1490, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1490), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateModuleBS4"("ID" int = 0, "IDClass" int = 1490, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteModuleBS4"("ID" int = 0, "IDClass" int = 1490, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommIP"("ID" int = 0, "IDClass" int = 1520, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "TestInterval" int = NULL, "TestRepeat" int = NULL, "Sensitivity" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1520), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator", "IDCryptokey") VALUES (n, "Identificator", "IDCryptokey");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  INSERT INTO "CommIP" ("ID", "TestInterval", "TestRepeat", "Sensitivity") VALUES (n, "TestInterval", "TestRepeat", "Sensitivity");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommIP"("ID" int = 0, "IDClass" int = 1520, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "TestInterval" int = NULL, "TestRepeat" int = NULL, "Sensitivity" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator", "IDCryptokey" = "IDCryptokey" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  UPDATE "CommIP" SET "TestInterval" = "TestInterval", "TestRepeat" = "TestRepeat", "Sensitivity" = "Sensitivity" WHERE "CommIP"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommIP"("ID" int = 0, "IDClass" int = 1520, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "TestInterval" int = NULL, "TestRepeat" int = NULL, "Sensitivity" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommGSM"("ID" int = 0, "IDClass" int = 1540, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1540), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommGSM"("ID" int = 0, "IDClass" int = 1540, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommGSM"("ID" int = 0, "IDClass" int = 1540, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommMAD"("ID" int = 0, "IDClass" int = 1550, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1550), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommMAD"("ID" int = 0, "IDClass" int = 1550, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommMAD"("ID" int = 0, "IDClass" int = 1550, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommGT1"("ID" int = 0, "IDClass" int = 1560, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1560), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator", "IDCryptokey") VALUES (n, "Identificator", "IDCryptokey");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  INSERT INTO "CommGT1" ("ID", "DialingRegime", "WaitTime", "SwitchTime", "Prefix") VALUES (n, "DialingRegime", "WaitTime", "SwitchTime", "Prefix");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommGT1"("ID" int = 0, "IDClass" int = 1560, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator", "IDCryptokey" = "IDCryptokey" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  UPDATE "CommGT1" SET "DialingRegime" = "DialingRegime", "WaitTime" = "WaitTime", "SwitchTime" = "SwitchTime", "Prefix" = "Prefix" WHERE "CommGT1"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommGT1"("ID" int = 0, "IDClass" int = 1560, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommGT2"("ID" int = 0, "IDClass" int = 1570, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1570), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator", "IDCryptokey") VALUES (n, "Identificator", "IDCryptokey");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  INSERT INTO "CommGT1" ("ID", "DialingRegime", "WaitTime", "SwitchTime", "Prefix") VALUES (n, "DialingRegime", "WaitTime", "SwitchTime", "Prefix");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommGT2"("ID" int = 0, "IDClass" int = 1570, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator", "IDCryptokey" = "IDCryptokey" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  UPDATE "CommGT1" SET "DialingRegime" = "DialingRegime", "WaitTime" = "WaitTime", "SwitchTime" = "SwitchTime", "Prefix" = "Prefix" WHERE "CommGT1"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommGT2"("ID" int = 0, "IDClass" int = 1570, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommGT3"("ID" int = 0, "IDClass" int = 1580, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL, "TestGPRS" int = NULL, "RepeatInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1580), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice") VALUES (n, "Number", "IDDevice");
  INSERT INTO "Communicator" ("ID", "Identificator", "IDCryptokey") VALUES (n, "Identificator", "IDCryptokey");
  INSERT INTO "CommObj" ("ID", "Priority") VALUES (n, "Priority");
  INSERT INTO "CommGT1" ("ID", "DialingRegime", "WaitTime", "SwitchTime", "Prefix") VALUES (n, "DialingRegime", "WaitTime", "SwitchTime", "Prefix");
  INSERT INTO "CommGT3" ("ID", "TestInterval", "RepeatInterval") VALUES (n, "TestGPRS", "RepeatInterval");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommGT3"("ID" int = 0, "IDClass" int = 1580, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL, "TestGPRS" int = NULL, "RepeatInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator", "IDCryptokey" = "IDCryptokey" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommObj" SET "Priority" = "Priority" WHERE "CommObj"."ID" = "ID";
  UPDATE "CommGT1" SET "DialingRegime" = "DialingRegime", "WaitTime" = "WaitTime", "SwitchTime" = "SwitchTime", "Prefix" = "Prefix" WHERE "CommGT1"."ID" = "ID";
  UPDATE "CommGT3" SET "TestInterval" = "TestGPRS", "RepeatInterval" = "RepeatInterval" WHERE "CommGT3"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommGT3"("ID" int = 0, "IDClass" int = 1580, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Identificator" int = NULL, "Priority" int = NULL, "IDCryptokey" int = NULL, "DialingRegime" int = NULL, "WaitTime" int = NULL, "SwitchTime" int = NULL, "Prefix" varchar = NULL, "TestGPRS" int = NULL, "RepeatInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommConIP"("ID" int = 0, "IDClass" int = 1600, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1600), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommConIP"("ID" int = 0, "IDClass" int = 1600, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommConIP"("ID" int = 0, "IDClass" int = 1600, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommConGSM"("ID" int = 0, "IDClass" int = 1620, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1620), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  INSERT INTO "CommConGranit" ("ID", "TestInterval") VALUES (n, "TestInterval");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommConGSM"("ID" int = 0, "IDClass" int = 1620, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommConGranit" SET "TestInterval" = "TestInterval" WHERE "CommConGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommConGSM"("ID" int = 0, "IDClass" int = 1620, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommConGT1"("ID" int = 0, "IDClass" int = 1630, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1630), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  INSERT INTO "CommConGranit" ("ID", "TestInterval") VALUES (n, "TestInterval");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommConGT1"("ID" int = 0, "IDClass" int = 1630, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommConGranit" SET "TestInterval" = "TestInterval" WHERE "CommConGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommConGT1"("ID" int = 0, "IDClass" int = 1630, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertCommConGT2"("ID" int = 0, "IDClass" int = 1640, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1640), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Communicator" ("ID", "Identificator") VALUES (n, "Identificator");
  INSERT INTO "CommConGranit" ("ID", "TestInterval") VALUES (n, "TestInterval");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateCommConGT2"("ID" int = 0, "IDClass" int = 1640, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Communicator" SET "Identificator" = "Identificator" WHERE "Communicator"."ID" = "ID";
  UPDATE "CommConGranit" SET "TestInterval" = "TestInterval" WHERE "CommConGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteCommConGT2"("ID" int = 0, "IDClass" int = 1640, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "Identificator" int = NULL, "TestInterval" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertConComputer"("ID" int = 0, "IDClass" int = 1670, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1670), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateConComputer"("ID" int = 0, "IDClass" int = 1670, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteConComputer"("ID" int = 0, "IDClass" int = 1670, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertConGranitL1"("ID" int = 0, "IDClass" int = 1680, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1680), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "ConGranitL1" ("ID", "ComPort") VALUES (n, "ComPort");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateConGranitL1"("ID" int = 0, "IDClass" int = 1680, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "ConGranitL1" SET "ComPort" = "ComPort" WHERE "ConGranitL1"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteConGranitL1"("ID" int = 0, "IDClass" int = 1680, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertConGranitL2"("ID" int = 0, "IDClass" int = 1690, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1690), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "ConGranitL1" ("ID", "ComPort") VALUES (n, "ComPort");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateConGranitL2"("ID" int = 0, "IDClass" int = 1690, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "ConGranitL1" SET "ComPort" = "ComPort" WHERE "ConGranitL1"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteConGranitL2"("ID" int = 0, "IDClass" int = 1690, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "ComPort" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs0"("ID" int = 0, "IDClass" int = 1720, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1720), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs0"("ID" int = 0, "IDClass" int = 1720, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs0"("ID" int = 0, "IDClass" int = 1720, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs2"("ID" int = 0, "IDClass" int = 1730, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1730), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs2"("ID" int = 0, "IDClass" int = 1730, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs2"("ID" int = 0, "IDClass" int = 1730, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs1"("ID" int = 0, "IDClass" int = 1740, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1740), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs1"("ID" int = 0, "IDClass" int = 1740, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs1"("ID" int = 0, "IDClass" int = 1740, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs4"("ID" int = 0, "IDClass" int = 1750, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1750), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs4"("ID" int = 0, "IDClass" int = 1750, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs4"("ID" int = 0, "IDClass" int = 1750, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs5"("ID" int = 0, "IDClass" int = 1760, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1760), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs5"("ID" int = 0, "IDClass" int = 1760, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs5"("ID" int = 0, "IDClass" int = 1760, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKurs3"("ID" int = 0, "IDClass" int = 1770, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1770), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKurs3"("ID" int = 0, "IDClass" int = 1770, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKurs3"("ID" int = 0, "IDClass" int = 1770, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit4"("ID" int = 0, "IDClass" int = 1790, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "EnableButton" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1790), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceGranit4" ("ID", "EnableButton") VALUES (n, "EnableButton");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit4"("ID" int = 0, "IDClass" int = 1790, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "EnableButton" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceGranit4" SET "EnableButton" = "EnableButton" WHERE "DeviceGranit4"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit4"("ID" int = 0, "IDClass" int = 1790, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "EnableButton" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit3"("ID" int = 0, "IDClass" int = 1810, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1810), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceGranit" ("ID", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor") VALUES (n, "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit3"("ID" int = 0, "IDClass" int = 1810, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceGranit" SET "StillAlarm" = "StillAlarm", "SirenDelay" = "SirenDelay", "OnOffNotice" = "OnOffNotice", "OnDelay" = "OnDelay", "DoubleSensor" = "DoubleSensor" WHERE "DeviceGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit3"("ID" int = 0, "IDClass" int = 1810, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit5"("ID" int = 0, "IDClass" int = 1820, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1820), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceGranit" ("ID", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor") VALUES (n, "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit5"("ID" int = 0, "IDClass" int = 1820, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceGranit" SET "StillAlarm" = "StillAlarm", "SirenDelay" = "SirenDelay", "OnOffNotice" = "OnOffNotice", "OnDelay" = "OnDelay", "DoubleSensor" = "DoubleSensor" WHERE "DeviceGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit5"("ID" int = 0, "IDClass" int = 1820, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit8Old"("ID" int = 0, "IDClass" int = 1830, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1830), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceGranit" ("ID", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor") VALUES (n, "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit8Old"("ID" int = 0, "IDClass" int = 1830, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceGranit" SET "StillAlarm" = "StillAlarm", "SirenDelay" = "SirenDelay", "OnOffNotice" = "OnOffNotice", "OnDelay" = "OnDelay", "DoubleSensor" = "DoubleSensor" WHERE "DeviceGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit8Old"("ID" int = 0, "IDClass" int = 1830, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit8"("ID" int = 0, "IDClass" int = 1840, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1840), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceGranit" ("ID", "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor") VALUES (n, "StillAlarm", "SirenDelay", "OnOffNotice", "OnDelay", "DoubleSensor");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit8"("ID" int = 0, "IDClass" int = 1840, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceGranit" SET "StillAlarm" = "StillAlarm", "SirenDelay" = "SirenDelay", "OnOffNotice" = "OnOffNotice", "OnDelay" = "OnDelay", "DoubleSensor" = "DoubleSensor" WHERE "DeviceGranit"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit8"("ID" int = 0, "IDClass" int = 1840, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "StillAlarm" int = NULL, "SirenDelay" int = NULL, "OnOffNotice" int = NULL, "OnDelay" int = NULL, "DoubleSensor" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKvarz"("ID" int = 0, "IDClass" int = 1860, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1860), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceKarat" ("ID", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession") VALUES (n, "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKvarz"("ID" int = 0, "IDClass" int = 1860, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceKarat" SET "FireSirenStopping" = "FireSirenStopping", "FailOutput" = "FailOutput", "FailAuding" = "FailAuding", "AutoReonset" = "AutoReonset", "AttentionOutput" = "AttentionOutput", "SecuritySession" = "SecuritySession" WHERE "DeviceKarat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKvarz"("ID" int = 0, "IDClass" int = 1860, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceGranit24"("ID" int = 0, "IDClass" int = 1870, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1870), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceKarat" ("ID", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession") VALUES (n, "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceGranit24"("ID" int = 0, "IDClass" int = 1870, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceKarat" SET "FireSirenStopping" = "FireSirenStopping", "FailOutput" = "FailOutput", "FailAuding" = "FailAuding", "AutoReonset" = "AutoReonset", "AttentionOutput" = "AttentionOutput", "SecuritySession" = "SecuritySession" WHERE "DeviceKarat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceGranit24"("ID" int = 0, "IDClass" int = 1870, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKarat24"("ID" int = 0, "IDClass" int = 1880, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1880), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceKarat" ("ID", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession") VALUES (n, "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKarat24"("ID" int = 0, "IDClass" int = 1880, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceKarat" SET "FireSirenStopping" = "FireSirenStopping", "FailOutput" = "FailOutput", "FailAuding" = "FailAuding", "AutoReonset" = "AutoReonset", "AttentionOutput" = "AttentionOutput", "SecuritySession" = "SecuritySession" WHERE "DeviceKarat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKarat24"("ID" int = 0, "IDClass" int = 1880, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKarat31"("ID" int = 0, "IDClass" int = 1890, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1890), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceKarat" ("ID", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession") VALUES (n, "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKarat31"("ID" int = 0, "IDClass" int = 1890, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceKarat" SET "FireSirenStopping" = "FireSirenStopping", "FailOutput" = "FailOutput", "FailAuding" = "FailAuding", "AutoReonset" = "AutoReonset", "AttentionOutput" = "AttentionOutput", "SecuritySession" = "SecuritySession" WHERE "DeviceKarat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKarat31"("ID" int = 0, "IDClass" int = 1890, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertDeviceKarat32"("ID" int = 0, "IDClass" int = 1900, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") VALUES (COALESCE(NULLIF("IDClass", 0), 1900), "State", "ChangeDate", "CreateDate", "Condition", "ConditionTime") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES (n, "Number", "IDDevice", "Address");
  INSERT INTO "Device" ("ID", "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession") VALUES (n, "DeviceNumber", "CommCount", "DeviceDescription", "SerialNumber", "ProductionDate", "ProgramSession");
  INSERT INTO "DeviceObject" ("ID", "EventAuding") VALUES (n, "EventAuding");
  INSERT INTO "DeviceFire" ("ID", "TestInterval") VALUES (n, "TestInterval");
  INSERT INTO "DeviceKarat" ("ID", "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession") VALUES (n, "FireSirenStopping", "FailOutput", "FailAuding", "AutoReonset", "AttentionOutput", "SecuritySession");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateDeviceKarat32"("ID" int = 0, "IDClass" int = 1900, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate", "Condition" = "Condition", "ConditionTime" = "ConditionTime" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Module" SET "Number" = "Number", "IDDevice" = "IDDevice", "Address" = "Address" WHERE "Module"."ID" = "ID";
  UPDATE "Device" SET "DeviceNumber" = "DeviceNumber", "CommCount" = "CommCount", "DeviceDescription" = "DeviceDescription", "SerialNumber" = "SerialNumber", "ProductionDate" = "ProductionDate", "ProgramSession" = "ProgramSession" WHERE "Device"."ID" = "ID";
  UPDATE "DeviceObject" SET "EventAuding" = "EventAuding" WHERE "DeviceObject"."ID" = "ID";
  UPDATE "DeviceFire" SET "TestInterval" = "TestInterval" WHERE "DeviceFire"."ID" = "ID";
  UPDATE "DeviceKarat" SET "FireSirenStopping" = "FireSirenStopping", "FailOutput" = "FailOutput", "FailAuding" = "FailAuding", "AutoReonset" = "AutoReonset", "AttentionOutput" = "AttentionOutput", "SecuritySession" = "SecuritySession" WHERE "DeviceKarat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteDeviceKarat32"("ID" int = 0, "IDClass" int = 1900, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Condition" int = NULL, "ConditionTime" timestamp = NULL, "Number" int = NULL, "IDDevice" int = NULL, "Address" int = NULL, "DeviceNumber" int = NULL, "CommCount" int = NULL, "DeviceDescription" varchar = NULL, "SerialNumber" int = NULL, "ProductionDate" timestamp = NULL, "EventAuding" int = NULL, "TestInterval" int = NULL, "ProgramSession" int = NULL, "FireSirenStopping" int = NULL, "FailOutput" int = NULL, "FailAuding" int = NULL, "AutoReonset" int = NULL, "AttentionOutput" int = NULL, "SecuritySession" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertMandatDescObject"("ID" int = 0, "IDClass" int = 1930, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1930), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Mandat" ("ID", "IDDesc", "IDObject") VALUES (n, "IDDesc", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateMandatDescObject"("ID" int = 0, "IDClass" int = 1930, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Mandat" SET "IDDesc" = "IDDesc", "IDObject" = "IDObject" WHERE "Mandat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteMandatDescObject"("ID" int = 0, "IDClass" int = 1930, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDObject" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertMandatDescUser"("ID" int = 0, "IDClass" int = 1940, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDUser" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1940), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Mandat" ("ID", "IDDesc", "IDUser") VALUES (n, "IDDesc", "IDUser");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateMandatDescUser"("ID" int = 0, "IDClass" int = 1940, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDUser" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Mandat" SET "IDDesc" = "IDDesc", "IDUser" = "IDUser" WHERE "Mandat"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteMandatDescUser"("ID" int = 0, "IDClass" int = 1940, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "IDDesc" int = NULL, "IDUser" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertClient"("ID" int = 0, "IDClass" int = 1960, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1960), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Persona" ("ID", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password") VALUES (n, "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateClient"("ID" int = 0, "IDClass" int = 1960, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Persona" SET "Login" = "Login", "IDDepartment" = "IDDepartment", "IDPost" = "IDPost", "Lastname" = "Lastname", "Name" = "Name", "Patronymic" = "Patronymic", "Password" = "Password" WHERE "Persona"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteClient"("ID" int = 0, "IDClass" int = 1960, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertAdministrator"("ID" int = 0, "IDClass" int = 1980, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1980), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Persona" ("ID", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password") VALUES (n, "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateAdministrator"("ID" int = 0, "IDClass" int = 1980, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Persona" SET "Login" = "Login", "IDDepartment" = "IDDepartment", "IDPost" = "IDPost", "Lastname" = "Lastname", "Name" = "Name", "Patronymic" = "Patronymic", "Password" = "Password" WHERE "Persona"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteAdministrator"("ID" int = 0, "IDClass" int = 1980, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEngineer"("ID" int = 0, "IDClass" int = 1990, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 1990), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Persona" ("ID", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password") VALUES (n, "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEngineer"("ID" int = 0, "IDClass" int = 1990, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Persona" SET "Login" = "Login", "IDDepartment" = "IDDepartment", "IDPost" = "IDPost", "Lastname" = "Lastname", "Name" = "Name", "Patronymic" = "Patronymic", "Password" = "Password" WHERE "Persona"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEngineer"("ID" int = 0, "IDClass" int = 1990, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertOperator"("ID" int = 0, "IDClass" int = 2000, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Entity" ("IDClass", "State", "ChangeDate", "CreateDate") VALUES (COALESCE(NULLIF("IDClass", 0), 2000), "State", "ChangeDate", "CreateDate") RETURNING "Entity"."ID" INTO n;
  INSERT INTO "Persona" ("ID", "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password") VALUES (n, "Login", "IDDepartment", "IDPost", "Lastname", "Name", "Patronymic", "Password");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateOperator"("ID" int = 0, "IDClass" int = 2000, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Entity" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Entity"."IDClass"), "State" = "State", "ChangeDate" = "ChangeDate", "CreateDate" = "CreateDate" WHERE "Entity"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "Persona" SET "Login" = "Login", "IDDepartment" = "IDDepartment", "IDPost" = "IDPost", "Lastname" = "Lastname", "Name" = "Name", "Patronymic" = "Patronymic", "Password" = "Password" WHERE "Persona"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteOperator"("ID" int = 0, "IDClass" int = 2000, "State" int = 0, "ChangeDate" timestamp = NULL, "CreateDate" timestamp = NULL, "Login" varchar = NULL, "IDDepartment" int = NULL, "IDPost" int = NULL, "Lastname" varchar = NULL, "Name" varchar = NULL, "Patronymic" varchar = NULL, "Password" varchar = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Entity" WHERE "Entity"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvLocation"("ID" int = 0, "IDClass" int = 4010, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDMobile" int = NULL, "Longitude" real = NULL, "Latitude" real = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4010), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvLocation" ("ID", "IDMobile", "Longitude", "Latitude") VALUES (n, "IDMobile", "Longitude", "Latitude");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvLocation"("ID" int = 0, "IDClass" int = 4010, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDMobile" int = NULL, "Longitude" real = NULL, "Latitude" real = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvLocation" SET "IDMobile" = "IDMobile", "Longitude" = "Longitude", "Latitude" = "Latitude" WHERE "EvLocation"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvLocation"("ID" int = 0, "IDClass" int = 4010, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDMobile" int = NULL, "Longitude" real = NULL, "Latitude" real = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvChannelFault"("ID" int = 0, "IDClass" int = 4030, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4030), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvChannelFault"("ID" int = 0, "IDClass" int = 4030, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvChannelFault"("ID" int = 0, "IDClass" int = 4030, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvChannelNorm"("ID" int = 0, "IDClass" int = 4040, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4040), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvChannelNorm"("ID" int = 0, "IDClass" int = 4040, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvChannelNorm"("ID" int = 0, "IDClass" int = 4040, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvConCommOn"("ID" int = 0, "IDClass" int = 4050, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4050), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvConCommOn"("ID" int = 0, "IDClass" int = 4050, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvConCommOn"("ID" int = 0, "IDClass" int = 4050, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvConThreedOff"("ID" int = 0, "IDClass" int = 4060, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4060), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvConThreedOff"("ID" int = 0, "IDClass" int = 4060, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvConThreedOff"("ID" int = 0, "IDClass" int = 4060, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvConThreedOn"("ID" int = 0, "IDClass" int = 4070, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4070), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvConThreedOn"("ID" int = 0, "IDClass" int = 4070, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvConThreedOn"("ID" int = 0, "IDClass" int = 4070, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvConCommOff"("ID" int = 0, "IDClass" int = 4080, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4080), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvConCommOff"("ID" int = 0, "IDClass" int = 4080, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvConCommOff"("ID" int = 0, "IDClass" int = 4080, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPowerOn"("ID" int = 0, "IDClass" int = 4100, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4100), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPowerOn"("ID" int = 0, "IDClass" int = 4100, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPowerOn"("ID" int = 0, "IDClass" int = 4100, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvBatteryOn"("ID" int = 0, "IDClass" int = 4110, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4110), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvBatteryOn"("ID" int = 0, "IDClass" int = 4110, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvBatteryOn"("ID" int = 0, "IDClass" int = 4110, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevNorm"("ID" int = 0, "IDClass" int = 4120, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4120), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevNorm"("ID" int = 0, "IDClass" int = 4120, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevNorm"("ID" int = 0, "IDClass" int = 4120, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvTaskforceCall"("ID" int = 0, "IDClass" int = 4130, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4130), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvTaskforceCall"("ID" int = 0, "IDClass" int = 4130, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvTaskforceCall"("ID" int = 0, "IDClass" int = 4130, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvBatteryOff"("ID" int = 0, "IDClass" int = 4140, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4140), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvBatteryOff"("ID" int = 0, "IDClass" int = 4140, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvBatteryOff"("ID" int = 0, "IDClass" int = 4140, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvTaskforceControl"("ID" int = 0, "IDClass" int = 4150, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4150), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvTaskforceControl"("ID" int = 0, "IDClass" int = 4150, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvTaskforceControl"("ID" int = 0, "IDClass" int = 4150, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvBoxClosed"("ID" int = 0, "IDClass" int = 4160, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4160), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvBoxClosed"("ID" int = 0, "IDClass" int = 4160, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvBoxClosed"("ID" int = 0, "IDClass" int = 4160, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvBoxOpened"("ID" int = 0, "IDClass" int = 4170, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4170), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvBoxOpened"("ID" int = 0, "IDClass" int = 4170, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvBoxOpened"("ID" int = 0, "IDClass" int = 4170, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevReset"("ID" int = 0, "IDClass" int = 4180, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4180), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevReset"("ID" int = 0, "IDClass" int = 4180, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevReset"("ID" int = 0, "IDClass" int = 4180, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevFault"("ID" int = 0, "IDClass" int = 4190, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4190), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevFault"("ID" int = 0, "IDClass" int = 4190, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevFault"("ID" int = 0, "IDClass" int = 4190, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPowerOff"("ID" int = 0, "IDClass" int = 4200, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4200), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPowerOff"("ID" int = 0, "IDClass" int = 4200, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPowerOff"("ID" int = 0, "IDClass" int = 4200, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevOffLine"("ID" int = 0, "IDClass" int = 4210, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4210), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevOffLine"("ID" int = 0, "IDClass" int = 4210, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevOffLine"("ID" int = 0, "IDClass" int = 4210, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevUnprogrammed"("ID" int = 0, "IDClass" int = 4220, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4220), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevUnprogrammed"("ID" int = 0, "IDClass" int = 4220, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevUnprogrammed"("ID" int = 0, "IDClass" int = 4220, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevStubReset"("ID" int = 0, "IDClass" int = 4230, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4230), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevStubReset"("ID" int = 0, "IDClass" int = 4230, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevStubReset"("ID" int = 0, "IDClass" int = 4230, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevOnLine"("ID" int = 0, "IDClass" int = 4240, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4240), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevOnLine"("ID" int = 0, "IDClass" int = 4240, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevOnLine"("ID" int = 0, "IDClass" int = 4240, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevBadProgramming"("ID" int = 0, "IDClass" int = 4250, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4250), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevBadProgramming"("ID" int = 0, "IDClass" int = 4250, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevBadProgramming"("ID" int = 0, "IDClass" int = 4250, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvBatteryFail"("ID" int = 0, "IDClass" int = 4260, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4260), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvBatteryFail"("ID" int = 0, "IDClass" int = 4260, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvBatteryFail"("ID" int = 0, "IDClass" int = 4260, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevProgramming"("ID" int = 0, "IDClass" int = 4270, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4270), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevProgramming"("ID" int = 0, "IDClass" int = 4270, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevProgramming"("ID" int = 0, "IDClass" int = 4270, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvLineState"("ID" int = 0, "IDClass" int = 4280, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4280), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvLineState"("ID" int = 0, "IDClass" int = 4280, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvLineState"("ID" int = 0, "IDClass" int = 4280, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvFunctionState"("ID" int = 0, "IDClass" int = 4290, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4290), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvFunctionState"("ID" int = 0, "IDClass" int = 4290, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvFunctionState"("ID" int = 0, "IDClass" int = 4290, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevStart"("ID" int = 0, "IDClass" int = 4300, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4300), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevStart"("ID" int = 0, "IDClass" int = 4300, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevStart"("ID" int = 0, "IDClass" int = 4300, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvDevProgrammed"("ID" int = 0, "IDClass" int = 4310, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4310), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvDevProgrammed"("ID" int = 0, "IDClass" int = 4310, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvDevProgrammed"("ID" int = 0, "IDClass" int = 4310, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPassEntry"("ID" int = 0, "IDClass" int = 4330, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4330), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPassEntry"("ID" int = 0, "IDClass" int = 4330, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPassEntry"("ID" int = 0, "IDClass" int = 4330, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPassIn"("ID" int = 0, "IDClass" int = 4340, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4340), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPassIn"("ID" int = 0, "IDClass" int = 4340, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPassIn"("ID" int = 0, "IDClass" int = 4340, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPassOut"("ID" int = 0, "IDClass" int = 4350, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4350), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPassOut"("ID" int = 0, "IDClass" int = 4350, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPassOut"("ID" int = 0, "IDClass" int = 4350, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessBlock"("ID" int = 0, "IDClass" int = 4360, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4360), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessBlock"("ID" int = 0, "IDClass" int = 4360, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessBlock"("ID" int = 0, "IDClass" int = 4360, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessFault"("ID" int = 0, "IDClass" int = 4370, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4370), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessFault"("ID" int = 0, "IDClass" int = 4370, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessFault"("ID" int = 0, "IDClass" int = 4370, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessNorm"("ID" int = 0, "IDClass" int = 4380, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4380), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessNorm"("ID" int = 0, "IDClass" int = 4380, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessNorm"("ID" int = 0, "IDClass" int = 4380, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessControl"("ID" int = 0, "IDClass" int = 4390, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4390), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessControl"("ID" int = 0, "IDClass" int = 4390, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessControl"("ID" int = 0, "IDClass" int = 4390, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvPass"("ID" int = 0, "IDClass" int = 4400, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4400), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvPass"("ID" int = 0, "IDClass" int = 4400, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvPass"("ID" int = 0, "IDClass" int = 4400, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessFree"("ID" int = 0, "IDClass" int = 4410, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4410), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessFree"("ID" int = 0, "IDClass" int = 4410, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessFree"("ID" int = 0, "IDClass" int = 4410, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAccessAlarm"("ID" int = 0, "IDClass" int = 4420, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4420), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EventAccess" ("ID", "IDPart") VALUES (n, "IDPart");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAccessAlarm"("ID" int = 0, "IDClass" int = 4420, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EventAccess" SET "IDPart" = "IDPart" WHERE "EventAccess"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAccessAlarm"("ID" int = 0, "IDClass" int = 4420, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvRelayOn"("ID" int = 0, "IDClass" int = 4440, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4440), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvRelayOn"("ID" int = 0, "IDClass" int = 4440, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvRelayOn"("ID" int = 0, "IDClass" int = 4440, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvAttention"("ID" int = 0, "IDClass" int = 4450, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4450), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvAttention"("ID" int = 0, "IDClass" int = 4450, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvAttention"("ID" int = 0, "IDClass" int = 4450, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvRelayOff"("ID" int = 0, "IDClass" int = 4460, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4460), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvRelayOff"("ID" int = 0, "IDClass" int = 4460, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvRelayOff"("ID" int = 0, "IDClass" int = 4460, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvParametrCritical"("ID" int = 0, "IDClass" int = 4470, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4470), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvParametrCritical"("ID" int = 0, "IDClass" int = 4470, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvParametrCritical"("ID" int = 0, "IDClass" int = 4470, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvParametrNormal"("ID" int = 0, "IDClass" int = 4510, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4510), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvParametrNormal"("ID" int = 0, "IDClass" int = 4510, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvParametrNormal"("ID" int = 0, "IDClass" int = 4510, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvFire"("ID" int = 0, "IDClass" int = 4520, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4520), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvFire"("ID" int = 0, "IDClass" int = 4520, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvFire"("ID" int = 0, "IDClass" int = 4520, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvStubOnInept"("ID" int = 0, "IDClass" int = 4540, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4540), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvStubOnInept"("ID" int = 0, "IDClass" int = 4540, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvStubOnInept"("ID" int = 0, "IDClass" int = 4540, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;
CREATE FUNCTION "InsertEvStubOnForce"("ID" int = 0, "IDClass" int = 4560, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4560), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConComm", "IDConChannel") VALUES (n, "IDConcentrator", "IDConCom", "IDConChannel");
  INSERT INTO "EventDev" ("ID", "IDDevice", "IDCommunicator", "IDChannel", "IDObject") VALUES (n, "IDDevice", "IDCommunicator", "IDChannel", "IDObject");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "UpdateEvStubOnForce"("ID" int = 0, "IDClass" int = 4560, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE "Event" SET "IDClass" = COALESCE(NULLIF("IDClass", 0), "Event"."IDClass"), "Caption" = "Caption", "State" = "State", "EventTime" = "EventTime" WHERE "Event"."ID" = "ID";
  IF NOT FOUND THEN RETURN 0; END IF;
  UPDATE "EvCon" SET "IDConcentrator" = "IDConcentrator", "IDConComm" = "IDConCom", "IDConChannel" = "IDConChannel" WHERE "EvCon"."ID" = "ID";
  UPDATE "EventDev" SET "IDDevice" = "IDDevice", "IDCommunicator" = "IDCommunicator", "IDChannel" = "IDChannel", "IDObject" = "IDObject" WHERE "EventDev"."ID" = "ID";
  UPDATE "EvStub" SET "IDPart" = "IDPart", "IDLine" = "IDLine" WHERE "EvStub"."ID" = "ID";
  RETURN "ID";
END $$;
CREATE FUNCTION "DeleteEvStubOnForce"("ID" int = 0, "IDClass" int = 4560, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDConcentrator" int = NULL, "IDConCom" int = NULL, "IDConChannel" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDObject" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  DELETE FROM "Event" WHERE "Event"."ID" = "ID";
  RETURN CASE WHEN FOUND THEN "ID" ELSE 0 END;
END $$;

-- События зоны, которые LinkModule пишет без своего класса (Insert<Событие>)
CREATE FUNCTION "InsertEvSensorFault"("ID" int = 0, "IDClass" int = 4480, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4480), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubFault"("ID" int = 0, "IDClass" int = 4490, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4490), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvSensorNorm"("ID" int = 0, "IDClass" int = 4500, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4500), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOnBadKey"("ID" int = 0, "IDClass" int = 4530, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4530), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOn"("ID" int = 0, "IDClass" int = 4550, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4550), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOffBadKey"("ID" int = 0, "IDClass" int = 4570, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4570), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOffInept"("ID" int = 0, "IDClass" int = 4580, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4580), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOffForce"("ID" int = 0, "IDClass" int = 4590, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4590), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubOff"("ID" int = 0, "IDClass" int = 4600, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4600), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvSensorTrigged"("ID" int = 0, "IDClass" int = 4610, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4610), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;
CREATE FUNCTION "InsertEvStubAlarm"("ID" int = 0, "IDClass" int = 4620, "Caption" varchar = NULL, "State" int = 157, "EventTime" timestamp = now(), "IDObject" int = NULL, "IDDevice" int = NULL, "IDCommunicator" int = NULL, "IDChannel" int = NULL, "IDPart" int = NULL, "IDLine" int = NULL, "IDConcentrator" int = NULL, "IDConChannel" int = NULL, "IDConCom" int = NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n int;
BEGIN
  INSERT INTO "Event" ("IDClass", "Caption", "State", "EventTime") VALUES (COALESCE(NULLIF("IDClass", 0), 4620), "Caption", "State", "EventTime") RETURNING "Event"."ID" INTO n;
  INSERT INTO "EvCon" ("ID", "IDConcentrator", "IDConChannel", "IDConComm") VALUES (n, "IDConcentrator", "IDConChannel", "IDConCom");
  INSERT INTO "EventDev" ("ID", "IDObject", "IDDevice", "IDCommunicator", "IDChannel") VALUES (n, "IDObject", "IDDevice", "IDCommunicator", "IDChannel");
  INSERT INTO "EvStub" ("ID", "IDPart", "IDLine") VALUES (n, "IDPart", "IDLine");
  RETURN n;
END $$;

-- Проверки реквизитов Check<Класс><Реквизит>(ID записи, новое значение): 1 - принять, 0 - нет.
-- ID<Класс> - запись существует; IDClass - класс или его наследник; Number - в пределах типа;
-- ID - не занят; Identificator, Descriptor, Login - не пусты и не заняты другой записью
CREATE FUNCTION "CheckAccessPointNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckChannelEthernetIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckChannelGSMIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckChannelGSM_GPRSIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckChannelGTSIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckChannelIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1330, 1340, 1350, 1360, 1370))::int $$;
CREATE FUNCTION "CheckChannelNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckCommConGT1IDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1630, 1640))::int $$;
CREATE FUNCTION "CheckCommConIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1590, 1600, 1610, 1620, 1630, 1640))::int $$;
CREATE FUNCTION "CheckCommConIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommConIPIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommConIPIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommConIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommGSMIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommGT1IDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1560, 1570, 1580))::int $$;
CREATE FUNCTION "CheckCommGT1IDCryptokey"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCryptokey" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommGT1IDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommGT3IDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommIPIDCryptokey"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCryptokey" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommIPIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommIPIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommObjIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckCommTelIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommunicatorIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640))::int $$;
CREATE FUNCTION "CheckCommunicatorIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Communicator" WHERE "Identificator" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckCommunicatorNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckConGranitL1IDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1680, 1690))::int $$;
CREATE FUNCTION "CheckConcentratorDeviceNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckConcentratorIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1660, 1670, 1680, 1690))::int $$;
CREATE FUNCTION "CheckCryptokeyNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 255)::int $$;
CREATE FUNCTION "CheckDeviceDeviceNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckDeviceKarat24IDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1880, 1890, 1900))::int $$;
CREATE FUNCTION "CheckDeviceKvarzIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1860))::int $$;
CREATE FUNCTION "CheckDeviceNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckDeviceObjectDeviceNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckDeviceObjectIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900))::int $$;
CREATE FUNCTION "CheckEntityID"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Entity" WHERE "ID" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckEntityIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1000, 1010, 1020, 1030, 1040, 1050, 1060, 1070, 1080, 1090, 1100, 1110, 1120, 1130, 1140, 1150, 1160, 1170, 1180, 1190, 1200, 1210, 1220, 1230, 1240, 1250, 1260, 1270, 1280, 1290, 1300, 1310, 1320, 1330, 1340, 1350, 1360, 1370, 1380, 1390, 1400, 1410, 1420, 1430, 1440, 1450, 1460, 1470, 1480, 1490, 1500, 1510, 1520, 1530, 1540, 1550, 1560, 1570, 1580, 1590, 1600, 1610, 1620, 1630, 1640, 1650, 1660, 1670, 1680, 1690, 1700, 1710, 1720, 1730, 1740, 1750, 1760, 1770, 1780, 1790, 1800, 1810, 1820, 1830, 1840, 1850, 1860, 1870, 1880, 1890, 1900, 1910, 1920, 1930, 1940, 1950, 1960, 1970, 1980, 1990, 2000))::int $$;
CREATE FUNCTION "CheckEvConIDConChannel"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qChannel" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvConIDConCom"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCommCon" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvConIDConcentrator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qConcentrator" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvDevIDChannel"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qChannel" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvDevIDCommunicator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCommunicator" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvDevIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvDevIDObject"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qObject" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvLocationIDMobile"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qMobile" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvStubIDLine"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qLine" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEvStubIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEventAccessIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckEventID"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 > 0 AND NOT EXISTS (SELECT 1 FROM "Event" WHERE "ID" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckEventIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (4000, 4010, 4020, 4030, 4040, 4050, 4060, 4070, 4080, 4090, 4100, 4110, 4120, 4130, 4140, 4150, 4160, 4170, 4180, 4190, 4200, 4210, 4220, 4230, 4240, 4250, 4260, 4270, 4280, 4290, 4300, 4310, 4320, 4330, 4340, 4350, 4360, 4370, 4380, 4390, 4400, 4410, 4420, 4430, 4440, 4450, 4460, 4470, 4480, 4490, 4500, 4510, 4520, 4530, 4540, 4550, 4560, 4570, 4580, 4590, 4600, 4610, 4620, 4630))::int $$;
CREATE FUNCTION "CheckIdentificatorDescriptor"(int, varchar) RETURNS int LANGUAGE sql AS $$ SELECT ($2 <> '' AND NOT EXISTS (SELECT 1 FROM "Identificator" WHERE "Descriptor" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckIdentificatorIDPersona"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPersona" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckIdentificatorIDPost"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPost" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyEventIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyIDIdentificator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qIdentificator" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 2147483647)::int $$;
CREATE FUNCTION "CheckKeyOperationIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyPassIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeyPassIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeySwitchIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckKeySwitchIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckLineControlIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckLineIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckLineInputIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1240, 1250, 1260, 1270, 1280))::int $$;
CREATE FUNCTION "CheckLineInputNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckLineNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckLineOutputIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1290, 1300, 1310, 1320))::int $$;
CREATE FUNCTION "CheckLineOutputNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckLinkIDCommunicator"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCommunicator" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckLinkIDReceiver"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qChannel" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckLinkNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 255)::int $$;
CREATE FUNCTION "CheckLocationIDCity"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qCity" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckMandatDescIDDesc"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDesc" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckMandatDescObjectIDObject"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qObject" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckMandatDescUserIDUser"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qUser" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckModuleBR4IDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckModuleBS4IDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckModuleNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckModuleSecondIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1470, 1480, 1490))::int $$;
CREATE FUNCTION "CheckModuleSecondIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckObjectIDLocation"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qLocation" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckObjectNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckPCNIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPartIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPartNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckPartStubIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPartStubIDObject"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qObject" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPartStubNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckPeripheryIDDevice"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDevice" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPeripheryNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckPersonaIDDepartment"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDepartment" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPersonaIDPost"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPost" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckPersonaLogin"(int, varchar) RETURNS int LANGUAGE sql AS $$ SELECT ($2 <> '' AND NOT EXISTS (SELECT 1 FROM "Persona" WHERE "Login" = $2 AND "ID" <> $1))::int $$;
CREATE FUNCTION "CheckPostIDDepartment"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qDepartment" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckReactionAriaNumber"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 BETWEEN 1 AND 32767)::int $$;
CREATE FUNCTION "CheckRelayIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckSensorIDLine"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qLine" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckStubIDClass"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT ($2 IN (1260, 1270, 1280))::int $$;
CREATE FUNCTION "CheckStubIDModule"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qModule" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckStubIDOutput"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qLineOutput" WHERE "ID" = $2 $$;
CREATE FUNCTION "CheckStubIDPart"(int, int) RETURNS int LANGUAGE sql AS $$ SELECT count(*)::int FROM "qPart" WHERE "ID" = $2 $$;
