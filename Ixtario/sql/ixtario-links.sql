-- Начальные данные модулей связи (README, раздел «Сервер Ixtario»; загружаются после ixtario.sql и
-- ixtario-seed.sql): задачи сервера - модули связи, ПЦО с
-- коммуникатором по сети (IPLinkModule, IDTask 300) и концентратор Гранит-L1 (TelLinkModule,
-- IDTask 330), прибор Гранит-8 с двумя зонами, его коммуникаторы (IP и телефонный), события
-- панели (mEvent) и страница шифрования 2 (Pages). Прибор задачи - Module.IDDevice = его ID.
INSERT INTO "Entity" ("ID", "IDClass", "Caption", "State", "CreateDate", "Condition", "ConditionTime") VALUES
(300, 1670, 'ПЦО', 2, now(), 166, now()),
(301, 1600, 'Приёмник ПЦО', 2, now(), 185, now()),
(302, 1340, 'ПЦО: сеть', 2, now(), 180, now()),
(303, 1040, 'Ключ 1', 2, now(), NULL, NULL),
(310, 1840, 'Гранит-8', 2, now(), 166, now()),
(311, 1520, 'Гранит-8: коммуникатор IP', 2, now(), 185, now()),
(312, 1340, 'Гранит-8: сеть', 2, now(), 180, now()),
(313, 1200, 'Гранит-8 - ПЦО', 2, now(), NULL, NULL),
(314, 1560, 'Гранит-8: коммуникатор ГТС', 2, now(), 185, now()),
(315, 1350, 'Гранит-8: ГТС', 2, now(), 180, now()),
(320, 1190, 'Офис', 2, now(), 164, now()),
(321, 1430, 'Офис: раздел 1', 2, now(), NULL, NULL),
(322, 1270, 'Офис: вход', 2, now(), 172, now()),
(323, 1270, 'Офис: окна', 2, now(), 172, now()),
(330, 1680, 'Гранит-L1', 2, now(), 166, now()),
(331, 1560, 'Гранит-L1: модем ГТС', 2, now(), 185, now()),
(332, 1350, 'Гранит-L1: ГТС', 2, now(), 180, now());
INSERT INTO "Module" ("ID", "Number", "IDDevice", "Address") VALUES
(300, 1, 300, 0), (301, 1, 300, NULL), (310, 1, 310, 0), (311, 1, 310, NULL), (314, 2, 310, NULL), (330, 1, 330, 0), (331, 1, 330, NULL);
INSERT INTO "Device" ("ID", "DeviceNumber") VALUES (300, 1), (310, 10), (330, 2);
-- COM-порт концентратора: TelLinkModule открывает COM<ComPort> (ссылку заглушки PanelStub)
INSERT INTO "ConGranitL1" ("ID", "ComPort") VALUES (330, 3);
-- Коммуникаторы: Identificator - адрес в покете; ключ 303 - страница шифрования 1 покета
INSERT INTO "Cryptokey" ("ID", "Number") VALUES (303, 1);
INSERT INTO "Communicator" ("ID", "Identificator", "IDCryptokey") VALUES (301, 1000, NULL), (311, 1001, 303), (314, 2, NULL), (331, 1, NULL);
INSERT INTO "CommObj" ("ID", "Priority") VALUES (311, 1), (314, 2), (331, 1);
INSERT INTO "CommIP" ("ID") VALUES (311);
INSERT INTO "CommGT1" ("ID") VALUES (314), (331);
-- Каналы: приёмник ПЦО слушает UDP 127.0.0.1:5100
INSERT INTO "Line" ("ID", "Number", "IDModule") VALUES (302, 1, 301), (312, 1, 311), (315, 1, 314), (332, 1, 331), (322, 1, 310), (323, 2, 310);
INSERT INTO "Channel" ("ID", "Address") VALUES (302, '127.0.0.1'), (312, '127.0.0.1'), (315, '3512000001'), (332, '3512000000');
INSERT INTO "ChannelEthernet" ("ID", "LAN", "Port") VALUES (302, '127.0.0.1', 5100), (312, '127.0.0.1', NULL);
INSERT INTO "Link" ("ID", "Number", "IDCommunicator", "IDReceiver") VALUES (313, 1, 311, 302);
-- Объект охраны, раздел прибора и две охранные зоны (номера 1, 2)
INSERT INTO "Object" ("ID", "Number", "Address", "ObjectName") VALUES (320, 3, 'ул. Мира, 5', 'Офис');
INSERT INTO "Part" ("ID", "Number", "IDDevice", "IDObject") VALUES (321, 1, 310, 320);
INSERT INTO "Stub" ("ID", "IDPart") VALUES (322, 321), (323, 321);
INSERT INTO "StubSecurity" ("ID") VALUES (322), (323);
SELECT setval(pg_get_serial_sequence('"Entity"', 'ID'), (SELECT max("ID") FROM "Entity"));
-- Задачи: модуль связи (TypeOfTasks.LinkModule) ПЦО 300 и концентратора 330
INSERT INTO "Tasks" ("TypeOfTask", "IDTask") VALUES (1, 300), (1, 330);

-- Коды событий панели Гранит (как в журнале приборов UsbPribors): 1 - постановка на охрану,
-- 2 - снятие, 3 - тревога, 4 - неисправность, 19 - восстановление из тревоги; Status > 2 - тревога
INSERT INTO "mEvent" ("IDEvent", "Status", "Granit") VALUES (4550, 1, 1), (4600, 1, 2), (4620, 3, 3), (4490, 2, 4), (4550, 1, 19);
-- Страница шифрования 2 (128 байт); страница 1 встроена в LinkModule. LoadEncryptionPages кладёт
-- страницу NumPage на место NumPage - 1: её номер в покете (и Cryptokey.Number) - 1
INSERT INTO "Pages" ("NumPage", "Page") SELECT 2, decode(string_agg(md5(i::text), '' ORDER BY i), 'hex') FROM generate_series(1, 8) AS i;
