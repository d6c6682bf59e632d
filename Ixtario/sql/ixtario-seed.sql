-- Начальные данные сервера Ixtario для запуска (README, раздел «Сервер Ixtario»; загружаются после ixtario.sql):
-- задачи сервера, пульт оператора 100 и два объекта охраны, выданные пульту мандатами.

-- Задачи сервера: TypeOfTask - значение Ixtario.Tasks.TypeOfTasks (0 - ControlModule, 1 - модуль
-- связи: IPLinkModule, для концентратора Гранит-L1 - TelLinkModule, 2 - WebServer, 3 - MailServer);
-- IDTask - ID прибора, который задача обслуживает (0 - никакого)
CREATE TABLE "Tasks" ("ID" serial PRIMARY KEY, "TypeOfTask" int, "IDTask" int);
INSERT INTO "Tasks" ("TypeOfTask", "IDTask") VALUES (2, 0), (3, 0);

-- Пульт 100 (Desc в Ixtario.ini), объекты 101 (на охране, 164) и 102 (снят, 162), мандаты 103, 104
INSERT INTO "Entity" ("ID", "IDClass", "Caption", "State", "CreateDate", "Condition", "ConditionTime") VALUES
(100, 1400, 'Пульт 1', 2, now(), 161, now()),
(101, 1190, 'Магазин', 2, now(), 164, now()),
(102, 1190, 'Склад', 2, now(), 162, now()),
(103, 1930, NULL, 2, now(), NULL, NULL),
(104, 1930, NULL, 2, now(), NULL, NULL);
INSERT INTO "Desc" ("ID", "DescName") VALUES (100, 'Пульт 1');
INSERT INTO "Object" ("ID", "Number", "Address", "ObjectName") VALUES (101, 1, 'ул. Мира, 1', 'Магазин'), (102, 2, 'ул. Мира, 3', 'Склад');
INSERT INTO "Mandat" ("ID", "IDDesc", "IDObject") VALUES (103, 100, 101), (104, 100, 102);
-- следующие записи Entity - после этих
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('"Entity"', 'ID'), (SELECT max("ID") FROM "Entity")); END $$;
