-- Схема базы Archive.sar (прежде Access/Jet, здесь SQLite для заглушки stubs/OleDb):
-- журнал действий, очередь передачи на приборы (ПЕРЕДАТЬ) и события (СОБЫТИЯ). Создание файла:
--   sqlite3 Archive.sar < Archive.sql
CREATE TABLE Journal (A INTEGER PRIMARY KEY AUTOINCREMENT, B INT DEFAULT 0, C INT DEFAULT 0, D INT DEFAULT 0,
  E DATETIME, F TEXT, G TEXT, I TEXT, J TEXT, K TEXT);
CREATE TABLE ПЕРЕДАТЬ (КОД_ЗАПИСИ INTEGER PRIMARY KEY AUTOINCREMENT, КОД_МОДЕМА INT DEFAULT 0, КОД_КАНАЛА INT DEFAULT 0,
  КОД_ПРИБОРА INT DEFAULT 0, КОД_КОНЦЕНТРАТОРА INT DEFAULT 0, КОД_РМ INT DEFAULT 0, КОД_КОМАНДЫ INT DEFAULT 0,
  ДАННЫЕ BLOB, ПОВТОР INT DEFAULT 0, КОД_МОДУЛЯ INT DEFAULT 0, ССЫЛКА INT DEFAULT 0, ОБЪЕКТ TEXT, КОД INT DEFAULT 0,
  СТАТУС INT DEFAULT 0);
CREATE TABLE СОБЫТИЯ (ВРЕМЯ DATETIME, КОД_ПРЕДПРИЯТИЯ INT DEFAULT 0, КОД_ОБЪЕКТА INT DEFAULT 0, КОД_ПРИБОРА INT DEFAULT 0,
  КОД_БЛОКА INT DEFAULT 0, КОД_РАЗДЕЛА INT DEFAULT 0, КОД_ЗОНЫ INT DEFAULT 0, КОД_СОБЫТИЯ INT DEFAULT 0,
  КОД_ПЕРСОНАЛА INT DEFAULT 0, КОД_КЛЮЧА INT DEFAULT 0, КОД_КАНАЛА INT DEFAULT 0, КОД_КАНАЛА_ОБЪЕКТА INT DEFAULT 0,
  КОД_ПОДРАЗДЕЛЕНИЯ INT DEFAULT 0, КОД_ИДЕНТИФИКАТОРА INT DEFAULT 0, СООБЩЕНИЕ TEXT);
