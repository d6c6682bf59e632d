-- База Graphical.sar (прежде Access/Jet, здесь SQLite для заглушки stubs/OleDb). UsbPribors
-- открывает с ней соединение (DBConnectionManager.connGraph), но таблиц её не читает и не пишет,
-- так что файл пуст. Создание файла:  sqlite3 Graphical.sar < Graphical.sql
VACUUM;
