-- Категории мониторинга в базе метаданных (Monitoring.CreateCategoryList; загружаются после
-- Metadata.sql): классы сервера с теми же IDClass, что в базе сервера; наследников нет ('0').
INSERT INTO mClass (IDClass, IDParent, ClassType, ClassName, ClassCaption, ChildrenList) VALUES
(1190, 1170, 2, 'Object', 'Объект', '0'),
(1650, 1450, 2, 'Device', 'Прибор', '0'),
(1030, 1000, 2, 'Map', 'Карта', '0'),
(1950, 1000, 2, 'Persona', 'Персона', '0'),
(1230, 1170, 2, 'Line', 'Шлейф', '0'),
(1410, 1170, 2, 'Part', 'Раздел', '0'),
(4000, 0, 2, 'Event', 'Событие', '0');
