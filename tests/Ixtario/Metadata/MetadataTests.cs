/*
 * Checks the metadata layer against a freshly built metadata database. Each test starts with
 * OpenMetadata, which rebuilds the database, points the static Metadata.mdb at it and empties the
 * ID-keyed instance pools. One test walks a class hierarchy, checks member order and content
 * inheritance, then renders insert, update and delete command texts and runs them on the server
 * database. Another saves a new subclass and checks its derived attributes, and a third traces
 * ValueExpression through each domain format code.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixtario.DataBase;
using Ixtario.MetaData;
using Xunit;
using static Ixtario.MetaData.Metadata;

namespace Tests
{
    // Механизм метаданных на базе метаданных (AccessDatabase на заглушке OleDb, SQLite),
    // открытой, как её открывает запуск сервера (Metadata.mdb); команды - процедурам базы сервера
    // (PostgreSQL, .ci/run)
    public class MetadataTests
    {
        static void OpenMetadata()
        {
            // The arguments come in script and file pairs, so the schema script and the test-data
            // script both fill the same Metadata.mdb in the returned folder.
            string dir = UsbPriborsDatabaseTests.CreateDatabases("Ixtario/sql/Metadata.sql", "Metadata.mdb",
                "tests/Ixtario/Metadata/Metadata-test.sql", "Metadata.mdb");
            // Metadata.mdb is static, so this assignment switches every later metadata call in the
            // process to the new database.
            Metadata.mdb = new AccessDatabase(System.IO.Path.Combine(dir, "Metadata.mdb"));
            // пулы экземпляров (по ID) - из прежней базы
            ClassData.Instances.Clear(); MemberData.Instances.Clear(); ContentData.Instances.Clear(); FieldData.Instances.Clear();
            TableData.Instances.Clear(); DomainData.Instances.Clear(); DatatypeData.Instances.Clear();
        }

        [Fact]
        public void HierarchyMembersAndCommandsWriteLocationToServer()
        {
            OpenMetadata();
            // The hierarchy is rooted at class 1000, and the expected list shows it holds the root
            // and its descendants 1010 and 1050 in ID order.
            ClassHyerarchy h = new ClassHyerarchy(1000, 1, Metadata.mdb);
            Assert.Equal(new[] { 1000, 1010, 1050 }, h.Classes.Select(c => c.IDClass));
            // свойства предка - первыми, ключ, тип, заголовок, состояние; затем свои - по типу и порядку
            ClassData location = h.FindClass(1050);
            // Street, House and IDCity are Location's own members, following the four inherited
            // from the root.
            Assert.Equal(new[] { "ID", "IDClass", "Caption", "State", "Street", "House", "IDCity" }, location.MemContents.Select(c => c._MemberName));
            // The key is the table-qualified ID column of the root class, and the read-back query
            // below uses it in its where clause.
            Assert.Equal("[Entity].[ID]", location.ReqFields.Key);
            // содержимое класса-потомка перекрывает содержимое предка
            Assert.Equal(new[] { "1", "0" }, new[] { location, h.FindClass(1010) }.Select(c => c.MemContents.Single(m => m._MemberName == "State").Default));

            // One command object keeps a value per member and renders text by operation code: 1
            // calls InsertLocation, 2 updates the row and 3 deletes it, as the later asserts show.
            Context.DatabaseCommand cmd = new Context.DatabaseCommand(location);
            Dictionary<string, string> values = new Dictionary<string, string> { { "IDClass", "1050" }, { "Street", "ул. Мира" }, { "House", "5'А" } };
            // Members missing from the dictionary get an empty value, so ValueExpression falls
            // back to the member default. State thus becomes 1, while ID and Caption, whose
            // expression is empty, are left out of the call text.
            foreach (ContentData c in location.MemContents)
                cmd.NewValue(c._MemberName, ValueExpression(c._DataFormat, values.ContainsKey(c._MemberName) ? values[c._MemberName] : "", c.Default));
            // The apostrophe in 5'А is doubled inside the quoted literal, and the procedure result
            // comes back through the final Select @res.
            Assert.Equal("Declare @res int; Execute @res =[dbo].[InsertLocation] @IDClass = 1050, @State = 1, @Street = 'ул. Мира', @House = '5''А'; Select @res", cmd.GetCommandText(1));

            SqlServerDatabase sdb = EntityModelTests.Db();
            int id = sdb.SelectScalarValue(cmd.GetCommandText(1));
            string query = location.GetSqlQuery() + " where " + location.ReqFields.Key + " = " + id;
            DataRow row = sdb.SelectTableQuery(query).Rows[0];
            // State goes through Convert.ToInt32, so the check does not depend on the integer type
            // the column is returned as.
            Assert.Equal(new object[] { 1, "ул. Мира", "5'А" }, new[] { System.Convert.ToInt32(row["State"]), row["Street"], row["House"] });

            // Setting ID aims the next commands at the inserted row, and only House changes. The
            // other values stay as they were for the insert.
            cmd.NewValue("ID", id.ToString());
            cmd.NewValue("House", ValueExpression(3, "7"));
            // Both the update and the delete return the row ID. After the delete, the read-back
            // query finds no row.
            Assert.Equal(id, sdb.SelectScalarValue(cmd.GetCommandText(2)));
            Assert.Equal("7", sdb.SelectTableQuery(query).Rows[0]["House"]);
            Assert.Equal(id, sdb.SelectScalarValue(cmd.GetCommandText(3)));
            Assert.Equal(0, sdb.SelectTableQuery(query).Rows.Count);
        }

        [Fact]
        public void SavedSubclassGetsLevelListsPathAndInheritedMembers()
        {
            OpenMetadata();
            // новый класс - копия Location с IDClass 0 под Location
            ClassData flat = new ClassData(1050);
            // With IDClass reset to 0, SaveClass stores the loaded Location copy as a new class
            // and returns 1051.
            flat.IDClass = 0;
            flat.IDParent = 1050;
            flat.ClassName = "Flat";
            flat.ClassCaption = "Квартира";
            int id = flat.SaveClass();
            Assert.Equal(1051, id);
            // The reloaded class below is expected to carry the derived level, lists and path
            // after this call.
            SetClassAttributes();

            flat = new ClassData(id);
            // Level 2 matches the two ancestors in ParentList. ChildrenList "0" marks a class with
            // no descendants, and the path joins captions from the root down.
            Assert.Equal(new object[] { 2, "1000,1050", "0", "Сущность->Местоположение->Квартира" }, new object[] { flat.ClassLevel, flat.ParentList, flat.ChildrenList, flat.ClassPath });
            // An ancestor's ChildrenList holds all its descendants but not itself: 1000 lists
            // 1010, 1050 and 1051, while 1050 lists only 1051.
            Assert.Equal(new[] { "1010,1050,1051", "1051" }, new[] { 1000, 1050 }.Select(c => new ClassData(c).ChildrenList));
            // IsChild is true for the ancestor 1000 and false for 1010, which sits in another
            // branch.
            Assert.True(IsChild(Metadata.mdb, 1000, id));
            Assert.False(IsChild(Metadata.mdb, 1010, id));
            // допустимые классы ссылки на Entity - её потомки, а не все классы между ними
            Metadata.mdb.ExecuteUpdateCommand("Insert into mClass (IDClass, ClassType, ClassName, ChildrenList) values (1030, 2, 'Map', '0')");
            // Map (1030) falls numerically between 1010 and 1051 but is not a descendant. A count
            // of 3 (1010, 1050, 1051) shows the condition follows the descendant list rather than
            // an ID range.
            Assert.Equal(3, Metadata.mdb.SelectScalarValue("Select count(*) from mClass where IDClass" + GetChildrenDiapason(1000)));
            // свойства и содержимое - от Location и Entity
            flat.CreateMemContentsList();
            Assert.Equal(new[] { "ID", "IDClass", "Caption", "State", "Street", "House", "IDCity" }, flat.MemContents.Select(c => c._MemberName));
            Assert.Equal("1", flat.MemContents[3].Default);
        }

        [Fact]
        public void ValuesTakeTheirDomainFormat()
        {
            // 0 - всегда Null; 1 - без кавычек; 2 - значение в кавычках, умолчание без них; 3 - оба в кавычках; 4 - дата или now
            Assert.Equal(new[] { "Null", "5", "7", "", "'a''b'", "Null", "''''", "now", "'01.02.2024'", "now", "null" },
                new[] { ValueExpression(0, "5"), ValueExpression(1, "5", "7"), ValueExpression(1, "", "7"), ValueExpression(1),
                    ValueExpression(2, "a'b", "0"), ValueExpression(2, "", "Null"), ValueExpression(3, "", "'"),
                    ValueExpression(4, "NOW"), ValueExpression(4, "01.02.2024"), ValueExpression(4, "", "now"), ValueExpression(3, "null", "x") });
        }
    }
}
