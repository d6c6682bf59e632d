-- Схема локальной базы клиента мониторинга Ixtario (ldb, GuardedObject; прежде Access/Jet,
-- здесь SQLite для заглушки stubs/OleDb): таблицы, которые читают и пишут Monitoring,
-- Monitoring.Object и GuardedObject. Создание файла:  sqlite3 Monitoring.ldb < Local.sql
-- [Object] несёт поля обоих классов, что в неё пишут. Числа по умолчанию 0, как в Access.
CREATE TABLE Category (IDCategory INTEGER PRIMARY KEY AUTOINCREMENT, IDFormat INT DEFAULT 0, IDServer INT DEFAULT 0,
  CategoryName TEXT, Persistent INT DEFAULT 0);
CREATE TABLE Class (IDClass INT DEFAULT 0, IDCategory INT DEFAULT 0, ClassName TEXT);
CREATE TABLE Relation (IDRelation INTEGER PRIMARY KEY AUTOINCREMENT, IDChild INT DEFAULT 0, IDParent INT DEFAULT 0,
  Identifying INT DEFAULT 0);
CREATE TABLE [Object] (IDObject INTEGER PRIMARY KEY AUTOINCREMENT, IDServer INT DEFAULT 0, IDInstance INT DEFAULT 0,
  IDClass INT DEFAULT 0, IDCategory INT DEFAULT 0, Status INT DEFAULT 0, StatusTime DATETIME, Caption TEXT,
  Data BLOB, Html TEXT, IDOriginal INT DEFAULT 0, IDType INT DEFAULT 0, [Number] INT DEFAULT 0, [Name] TEXT,
  [Type] TEXT, Comment TEXT, Address TEXT, Telephone TEXT, Latitude TEXT, Longitude TEXT, IMEI TEXT, State TEXT,
  AlarmTime DATETIME, ChangeTime DATETIME, AlarmObject BIT DEFAULT 0);
CREATE TABLE [Link] (IDChild INT DEFAULT 0, IDParent INT DEFAULT 0, IDRelation INT DEFAULT 0);
CREATE TABLE Command (IDObject INT DEFAULT 0, IDCommand INT DEFAULT 0, CommandName TEXT);
CREATE TABLE EventType (IDEventType INTEGER PRIMARY KEY, Alarm BIT DEFAULT 0);
CREATE TABLE [Event] (IDEvent INTEGER PRIMARY KEY AUTOINCREMENT, IDServer INT DEFAULT 0, IDInstance INT DEFAULT 0,
  IDClass INT DEFAULT 0, IDCategory INT DEFAULT 0, Status INT DEFAULT 0, StatusTime DATETIME, Caption TEXT,
  EventTime DATETIME, ArrivalTime DATETIME, Data BLOB, Html TEXT, IDObject INT DEFAULT 0, IDEventType INT DEFAULT 0,
  IDOriginal INT DEFAULT 0, IDReference INT DEFAULT 0, IDReaction INT DEFAULT 0);
CREATE VIEW qEvent AS SELECT [Event].*, EventType.Alarm FROM [Event] LEFT JOIN EventType ON [Event].IDEventType = EventType.IDEventType;
CREATE TABLE Sensor (IDSensor INTEGER PRIMARY KEY AUTOINCREMENT, IDObject INT DEFAULT 0, [Name] TEXT, State TEXT,
  Status INT DEFAULT 0, StatusTime DATETIME);
CREATE TABLE Motion (IDMotion INTEGER PRIMARY KEY AUTOINCREMENT, IDObject INT DEFAULT 0, Latitude TEXT, Longitude TEXT,
  MotionTime DATETIME, SatellitesCount INT DEFAULT 0, Speed INT DEFAULT 0);
