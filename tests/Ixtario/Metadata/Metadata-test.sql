-- Метаданные для тестов MetadataTests (загружаются после Ixtario/sql/Metadata.sql): классы сервера
-- Entity (1000) -> City (1010), Location (1050) с теми же IDClass, таблицами и полями, что в базе
-- сервера (Ixtario/sql/ixtario.sql); списки предков и потомков - как их пишет SetClassAttributes.
INSERT INTO mClass (IDClass, IDParent, IDEntity, IDTable, ClassType, ClassName, ClassCaption, ClassDescription, ClassLevel, ChildrenList, ParentList, ClassPath) VALUES
(1000, 0, 1000, 1, 1, 'Entity', 'Сущность', 'Корень иерархии', 0, '1010,1050', '0', 'Сущность'),
(1010, 1000, 1000, 3, 2, 'City', 'Город', '', 1, '0', '1000', 'Сущность->Город'),
(1050, 1000, 1000, 2, 2, 'Location', 'Местоположение', '', 1, '0', '1000', 'Сущность->Местоположение');
INSERT INTO mTable (IDTable, TableName, TableDescription) VALUES (1, 'Entity', 'Сущности'), (2, 'Location', 'Местоположения'), (3, 'City', 'Города');
-- FieldType 0 - ключ таблицы; IDParent - поле таблицы предка
INSERT INTO mField (IDField, IDTable, IDDomain, IDParent, FieldType, FieldName) VALUES
(1, 1, 1, 0, 0, 'ID'), (2, 1, 1, 0, 1, 'IDClass'), (3, 1, 2, 0, 1, 'Caption'), (4, 1, 1, 0, 1, 'State'),
(5, 2, 1, 1, 0, 'ID'), (6, 2, 1, 0, 1, 'IDCity'), (7, 2, 2, 0, 1, 'Street'), (8, 2, 2, 0, 1, 'House'),
(9, 3, 1, 1, 0, 'ID'), (10, 3, 2, 0, 1, 'Name');
-- домены: целое (формат 1 - без кавычек) и строка (формат 3 - в кавычках)
INSERT INTO mDatatype (IDDatatype, DataFormat, DatatypeSize, DatatypeName, Description, Sinonym, SinonymAccess) VALUES
(1, 1, 4, 'int', 'Целое', 'int', 'Long'), (2, 3, 255, 'nvarchar', 'Строка', 'nvarchar', 'Text');
INSERT INTO mDomaintype (IDDomaintype, Function, DataFormat, Uniqueness) VALUES (1, 0, 1, 0), (2, 0, 3, 0);
INSERT INTO mDomain (IDDomain, IDDomaintype, IDDatatype, Quantity, ValueSize, DomainName, DomainDescription, Definition) VALUES
(1, 1, 1, 1, 4, 'Целое', '', ''), (2, 2, 2, 1, 255, 'Строка', '', '');
-- свойства: MemberRole 1-4 - ключ, тип, заголовок, состояние; MemberType 2 - ссылка (Reference - класс)
INSERT INTO mMember (IDMember, IDClass, IDDomain, IDField, MemberName, MemberCaption, MemberDescription, MemberType, MemberRole, MemberIndex, Reference) VALUES
(1, 1000, 1, 1, 'ID', 'Код', '', 1, 1, 1, 0), (2, 1000, 1, 2, 'IDClass', 'Класс', '', 1, 2, 2, 0),
(3, 1000, 2, 3, 'Caption', 'Название', '', 1, 3, 3, 0), (4, 1000, 1, 4, 'State', 'Состояние', '', 1, 4, 4, 0),
(5, 1050, 1, 6, 'IDCity', 'Город', '', 2, 0, 1, 1010), (6, 1050, 2, 7, 'Street', 'Улица', '', 1, 0, 2, 0),
(7, 1050, 2, 8, 'House', 'Дом', '', 1, 0, 3, 0), (8, 1010, 2, 10, 'Name', 'Название города', '', 1, 0, 1, 0);
-- содержимое: элемент управления (enumInterface) и значение по умолчанию; Location задаёт своё State
INSERT INTO mContent (IDMember, IDClass, Interface, [Default], Definition) VALUES
(1, 1000, 0, '', ''), (2, 1000, 0, '', ''), (3, 1000, 2, '', ''), (4, 1000, 4, '0', ''),
(5, 1050, 3, '', ''), (6, 1050, 2, '', ''), (7, 1050, 2, '', ''), (8, 1010, 2, '', ''), (4, 1050, 4, '1', '');
-- запрос класса (ExpressionType 0 - выборка)
INSERT INTO mExpression (IDClass, IDMember, ExpressionType, ExpressionNumber, Expression) VALUES
(1050, 0, 0, 0, 'Select [Entity].[ID], [Entity].[State], [Location].[Street], [Location].[House] from [Entity] inner join [Location] on [Entity].[ID] = [Location].[ID]');
