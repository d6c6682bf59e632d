-- Схема базы метаданных Ixtario (mdb: Metadata.mdb, Monitoring.mdb; прежде Access/Jet,
-- здесь SQLite для заглушки stubs/OleDb): таблицы m*, которые читает и пишет Metadata.
-- Создание файла:  sqlite3 Metadata.mdb < Metadata.sql
-- Счётчик Jet - INTEGER PRIMARY KEY AUTOINCREMENT; числа по умолчанию 0, как в Access.
CREATE TABLE mClass (IDClass INTEGER PRIMARY KEY AUTOINCREMENT, IDParent INT DEFAULT 0, IDEntity INT DEFAULT 0,
  IDTable INT DEFAULT 0, ClassType INT DEFAULT 0, ClassName TEXT, ClassCaption TEXT, ClassDescription TEXT,
  ClassLevel INT DEFAULT 0, ChildrenList TEXT, ParentList TEXT, ClassPath TEXT);
CREATE TABLE mMember (IDMember INTEGER PRIMARY KEY AUTOINCREMENT, IDClass INT DEFAULT 0, IDDomain INT DEFAULT 0,
  IDField INT DEFAULT 0, IsVirtual INT DEFAULT 0, MemberName TEXT, MemberCaption TEXT, MemberDescription TEXT,
  MemberType INT DEFAULT 0, MemberRole INT DEFAULT 0, MemberLevel INT DEFAULT 0, MemberIndex INT DEFAULT 0,
  IsHidden INT DEFAULT 0, UpdateTime INT DEFAULT 0, Reference INT DEFAULT 0, Relation INT DEFAULT 0,
  ServerFormat TEXT, AccessFormat TEXT);
CREATE TABLE mContent (IDContent INTEGER PRIMARY KEY AUTOINCREMENT, IDMember INT DEFAULT 0, IDClass INT DEFAULT 0,
  Initialization INT DEFAULT 0, Interface INT DEFAULT 0, Notation INT DEFAULT 0, [Default] TEXT, Definition TEXT, ReferClass INT DEFAULT 0);
CREATE TABLE mBound (IDBound INTEGER PRIMARY KEY AUTOINCREMENT, IDContent INT DEFAULT 0, Minimum INT DEFAULT 0,
  Maximum INT DEFAULT 0, Increment INT DEFAULT 0, Restriction INT DEFAULT 0, [Default] TEXT);
CREATE TABLE mEnum (IDEnum INTEGER PRIMARY KEY AUTOINCREMENT, IDContent INT DEFAULT 0, IDBound INT DEFAULT 0,
  Status INT DEFAULT 0, EnumName TEXT, EnumCaption TEXT, EnumDescription TEXT);
CREATE TABLE mDomain (IDDomain INTEGER PRIMARY KEY AUTOINCREMENT, IDDomaintype INT DEFAULT 0, IDDatatype INT DEFAULT 0,
  Quantity INT DEFAULT 0, ValueSize INT DEFAULT 0, DomainName TEXT, DomainDescription TEXT, Definition TEXT);
CREATE TABLE mDomaintype (IDDomaintype INTEGER PRIMARY KEY AUTOINCREMENT, Function INT DEFAULT 0,
  DataFormat INT DEFAULT 0, Uniqueness INT DEFAULT 0);
CREATE TABLE mDatatype (IDDatatype INTEGER PRIMARY KEY AUTOINCREMENT, DataFormat INT DEFAULT 0,
  DatatypeSize INT DEFAULT 0, DatatypeName TEXT, Description TEXT, Sinonym TEXT, SinonymAccess TEXT);
CREATE TABLE mTable (IDTable INTEGER PRIMARY KEY AUTOINCREMENT, TableName TEXT, TableDescription TEXT);
CREATE TABLE mField (IDField INTEGER PRIMARY KEY AUTOINCREMENT, IDTable INT DEFAULT 0, IDDomain INT DEFAULT 0,
  IDParent INT DEFAULT 0, FieldType INT DEFAULT 0, FieldName TEXT, FieldDescription TEXT);
CREATE TABLE mIndex (IDIndex INTEGER PRIMARY KEY AUTOINCREMENT, IDClass INT DEFAULT 0, IDMember INT DEFAULT 0,
  [Unique] INT DEFAULT 0, IndexName TEXT);
CREATE TABLE mIndexItem (IDIndex INT DEFAULT 0, IDMember INT DEFAULT 0, ItemNumber INT DEFAULT 0, Sorting INT DEFAULT 0);
CREATE TABLE mDependence (IDMember INT DEFAULT 0, IDKey INT DEFAULT 0, [Index] INT DEFAULT 0, IDClass INT DEFAULT 0);
CREATE TABLE mExpression (ID INTEGER PRIMARY KEY AUTOINCREMENT, IDClass INT DEFAULT 0, IDMember INT DEFAULT 0,
  ExpressionType INT DEFAULT 0, ExpressionNumber INT DEFAULT 0, Expression TEXT);
