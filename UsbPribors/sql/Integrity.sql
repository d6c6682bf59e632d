-- Схема базы Integrity.sar (прежде Access/Jet, здесь SQLite для заглушки stubs/OleDb):
-- только таблицы и поля, которые читает и пишет UsbPribors. Создание файла:
--   sqlite3 Integrity.sar < Integrity.sql
-- Счётчик Jet - INTEGER PRIMARY KEY AUTOINCREMENT, Да/Нет - BIT, OLE/двоичное - BLOB;
-- числа по умолчанию 0, как в Access.
CREATE TABLE ПРИБОР (КОД_ПРИБОРА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ТП INT DEFAULT 0, КОД_ОБЪЕКТА INT DEFAULT 0,
  КОД_РМ INT DEFAULT 0, НОМЕР_ПРИБОРА INT DEFAULT 0, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ BLOB, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ INT DEFAULT 0,
  ID INT DEFAULT 0, IDExternal TEXT, IDProtocol INT DEFAULT 0, ЗАВОДСКОЙ_НОМЕР TEXT, РЕЖИМ INT DEFAULT 0,
  PermanentTest INT DEFAULT 0, ЗАПИСЬ INT DEFAULT 0, ConfigCode INT DEFAULT 0, PermitCode INT DEFAULT 0,
  IgnoreUnknownKey INT DEFAULT 0, СТАТУС_ОХРАНЫ INT DEFAULT 0, ДАТА_ВВОДА DATETIME, ВРЕМЯ_ИЗМЕНЕНИЯ DATETIME,
  ВРЕМЯ_ВЫГРУЗКИ DATETIME, ВРЕМЯ_ПРОГРАММИРОВАНИЯ DATETIME, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE ТИП_ПРИБОРА (КОД_ТП INTEGER PRIMARY KEY, НАИМЕНОВАНИЕ TEXT);
CREATE TABLE ОБЪЕКТ (КОД_ОБЪЕКТА INTEGER PRIMARY KEY AUTOINCREMENT, НОМЕР_ОБЪЕКТА INT DEFAULT 0, НАИМЕНОВАНИЕ TEXT,
  КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0, КОД_РМ INT DEFAULT 0, СТАТУС_ОХРАНЫ INT DEFAULT 0, ObjectState TEXT, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE БЛОК (КОД_БЛОКА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_ТБ INT DEFAULT 0,
  КОД_ОБЪЕКТА INT DEFAULT 0, НОМЕР_БЛОКА INT DEFAULT 0, АДРЕС INT DEFAULT 0, АТРИБУТ INT DEFAULT 0,
  СТАТУС_ОХРАНЫ INT DEFAULT 0, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE РАЗДЕЛ (КОД_РАЗДЕЛА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_БЛОКА INT DEFAULT 0,
  НОМЕР_РАЗДЕЛА INT DEFAULT 0, КОД_ОБЪЕКТА INT DEFAULT 0, КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0, НАИМЕНОВАНИЕ TEXT,
  OnAllow INT DEFAULT 0, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE ЗОНА (КОД_ЗОНЫ INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_БЛОКА INT DEFAULT 0,
  КОД_РАЗДЕЛА INT DEFAULT 0, КОД_ТЗ INT DEFAULT 0, НОМЕР_ЗОНЫ INT DEFAULT 0, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ BLOB,
  КРУГЛОСУТОЧНАЯ INT DEFAULT 0, КОД_ОБЪЕКТА INT DEFAULT 0, КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0, ПЛОЩАДЬ INT DEFAULT 0,
  AlarmButton INT DEFAULT 0, Sense INT DEFAULT 0, СОСТОЯНИЕ INT DEFAULT 0, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE ДАТЧИК (КОД_ДАТЧИКА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ТИПА_ДАТЧИКА INT DEFAULT 0, КОД_ЗОНЫ INT DEFAULT 0,
  НОМЕР_ДАТЧИКА INT DEFAULT 0, КОД_ПРИБОРА INT DEFAULT 0);
CREATE TABLE ПОРОГ (IDZone INT DEFAULT 0, Num INT DEFAULT 0, [Value] INT DEFAULT 0, EventUp INT DEFAULT 0,
  RelayUp INT DEFAULT 0, EventDown INT DEFAULT 0, RelayDown INT DEFAULT 0);
CREATE TABLE ВЫХОД (КОД_ВЫХОДА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_БЛОКА INT DEFAULT 0,
  КОД_ТИПА_ВЫХОДА INT DEFAULT 0, НОМЕР_ВЫХОДА INT DEFAULT 0, КОД_РЕЖИМА INT DEFAULT 0, УПРАВЛЕНИЕ INT DEFAULT 0,
  УДАЛЕН BIT DEFAULT 0);
CREATE TABLE ПЕРСОНАЛ (КОД_ПЕРСОНАЛА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПОДРАЗДЕЛЕНИЯ INT DEFAULT 0,
  КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0);
CREATE TABLE ИДЕНТИФИКАТОР (КОД_ИДЕНТИФИКАТОРА INTEGER PRIMARY KEY AUTOINCREMENT, ИДЕНТИФИКАТОР TEXT,
  НОМЕР_ИДЕНТИФИКАТОРА INT DEFAULT 0, КОД_ТИПА_ИДЕНТИФИКАТОРА INT DEFAULT 0, КОД_ПОДРАЗДЕЛЕНИЯ INT DEFAULT 0,
  КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0, КОД_ПЕРСОНАЛА INT DEFAULT 0, КОД_ПРОПУСКА INT DEFAULT 0, СТАТУС INT DEFAULT 0,
  ДАТА_ВЫДАЧИ DATETIME, ДАТА_ИЗЪЯТИЯ DATETIME, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE КЛЮЧИ (КОД_КЛЮЧА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_ИДЕНТИФИКАТОРА INT DEFAULT 0,
  КОД_ТИПА_КЛЮЧА INT DEFAULT 0, НОМЕР_КЛЮЧА INT DEFAULT 0, ХАРАКТЕРИСТИКА TEXT, ДАННЫЕ BLOB, УДАЛЕН BIT DEFAULT 0);
CREATE TABLE [Р-К] (КОД_ЗАПИСИ INTEGER PRIMARY KEY AUTOINCREMENT, КОД_РАЗДЕЛА INT DEFAULT 0, КОД_КЛЮЧА INT DEFAULT 0);
CREATE TABLE ГОРОД (КОД_ГОРОДА INTEGER PRIMARY KEY AUTOINCREMENT, НАИМЕНОВАНИЕ TEXT, КОД TEXT, ДЛИНА_ГТС INT DEFAULT 0,
  ДЛИНА_GSM INT DEFAULT 0, ПРЕФИКС_МЕЖГОРОДА TEXT, ПРЕФИКС_СТРАНЫ TEXT, [Default] BIT DEFAULT 0);
CREATE TABLE МОДЕМ (КОД_МОДЕМА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_ПРИБОРА INT DEFAULT 0, КОД_ТИПА_МОДЕМА INT DEFAULT 0,
  НОМЕР_МОДЕМА INT DEFAULT 0, КОД_ГОРОДА INT DEFAULT 0, ДАННЫЕ BLOB, ДАННЫЕ2 BLOB, ПРИОРИТЕТ INT DEFAULT 0,
  ТЕСТ INT DEFAULT 0, ТЕСТ_ПОВТОР INT DEFAULT 0, Test INT DEFAULT 0, TestRepeat INT DEFAULT 0, Page INT DEFAULT 0,
  ИДЕНТИФИКАТОР INT DEFAULT 0, ПАРОЛЬ INT DEFAULT 0, ВЕРСИЯ INT DEFAULT 0, GprsEnabled INT DEFAULT 0,
  AlarmAtGprsLost INT DEFAULT 0, LocalPort INT DEFAULT 0, RemotePort INT DEFAULT 0, WanAddress TEXT,
  ОБРАТНЫЙ_КАНАЛ INT DEFAULT 0, СОСТОЯНИЕ INT DEFAULT 0);
CREATE TABLE КАНАЛ (КОД_КАНАЛА INTEGER PRIMARY KEY AUTOINCREMENT, КОД_МОДЕМА INT DEFAULT 0, КОД_ТИПА_КАНАЛА INT DEFAULT 0,
  НОМЕР INT DEFAULT 0, ТЕЛЕФОН TEXT, СОЕДИНЕНИЕ TEXT, ЛОГИН TEXT, ПАРОЛЬ TEXT, WanAddress TEXT, WanPort INT DEFAULT 0,
  BalanceString TEXT, GPRS_Status INT DEFAULT 0, СОСТОЯНИЕ INT DEFAULT 0, ССЫЛКА INT DEFAULT 0);
CREATE TABLE КАНАЛЫ_МОДЕМА (КОД_КАНАЛА_ИСТОЧНИКА INT DEFAULT 0, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ INT DEFAULT 0,
  ПРИОРИТЕТ INT DEFAULT 0, ВРЕМЯ INT DEFAULT 0, ПОРТ INT DEFAULT 0, ProtocolType INT DEFAULT 0);
-- ключи шифрования (128 байт) и настройки ПЦН
CREATE TABLE Page (Num INTEGER PRIMARY KEY, Val BLOB);
CREATE TABLE PCNDB (AutoSyn INT DEFAULT 0, ReversGTS BIT DEFAULT 0);
CREATE TABLE СОБЫТИЯ_СИСТЕМЫ (КОД_СОБЫТИЯ INTEGER PRIMARY KEY);
