/*
 * Exercises the monitoring client's local database through AccessDatabase over a freshly created
 * SQLite file. One test writes, updates and reads a monitoring object with positional parameters,
 * removes objects reported as removed, and checks the error returns of queries. The other saves,
 * reloads and compacts guarded objects. Each call to LocalPath makes a new folder, so keys start
 * at 1 in every test.
 */
extern alias ixtario;
using System;
using System.Data;
using System.IO;
using Ixtario.DataBase;
using Ixtario.Monitoring;
using Xunit;
using IxParameter = ixtario::System.Data.OleDb.OleDbParameter;

namespace Tests
{
    // Локальная база клиента мониторинга Ixtario (AccessDatabase) на заглушке OleDb (SQLite):
    // база создаётся командой README из Ixtario/sql/Local.sql
    public class IxtarioDatabaseTests
    {
        /// <summary>
        /// Runs Local.sql into a new Monitoring.ldb in a new temp folder and returns the file path.
        /// </summary>
        static string LocalPath()
        {
            return Path.Combine(UsbPriborsDatabaseTests.CreateDatabases("Ixtario/sql/Local.sql", "Monitoring.ldb"), "Monitoring.ldb");
        }

        static AccessDatabase LocalDatabase()
        {
            return new AccessDatabase(LocalPath(), "DB_PASSWORD");
        }

        [Fact]
        public void MonitoringObjectIsWrittenAndSelectedWithParameters()
        {
            AccessDatabase ldb = LocalDatabase();
            DateTime t = new DateTime(2024, 3, 12, 10, 11, 12);
            byte[] data = { 1, 2, 0xFE };
            Ixtario.Monitoring.Object obj = new Ixtario.Monitoring.Object(42, 7, "Склад №1", t, 1, "<b>Тревога</b>", data);
            // The first write into the empty table inserts the row and stores its key 1 in
            // IDObject.
            obj.WriteObject(ldb, 1);
            Assert.Equal(1, obj.IDObject);
            // повторная запись обновляет ту же строку
            obj.Caption = "Склад №2";
            // A second write of the same object updates its row instead of adding one, so the
            // count stays 1.
            obj.WriteObject(ldb, 1);
            Assert.Equal(1, ldb.SelectScalarValue("select Count(*) from [Object]"));

            // The question marks are positional, so the values bind in list order, caption then
            // server, whatever the parameter names say.
            DataTable dt = ldb.SelectTableQuery("select IDObject, Caption, StatusTime, Data, Html from [Object] where Caption = ? and IDServer = ?",
                new IxParameter("@Caption", "Склад №2"), new IxParameter("@Server", 1));
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(1, (int)dt.Rows[0]["IDObject"]);
            Assert.Equal(t, dt.Rows[0]["StatusTime"]);
            Assert.Equal(data, (byte[])dt.Rows[0]["Data"]);
            Assert.Equal("<b>Тревога</b>", dt.Rows[0]["Html"]);
            // объект, удалённый на сервере (REMOVED), удаляется из локальной базы; неизвестный - не пишется
            Ixtario.Monitoring.Monitoring.ldb = ldb;
            Ixtario.Monitoring.Monitoring.ObjectReceived(new Ixtario.Monitoring.Object(42, 7, "Склад №2", t, (int)ObjectStatus.REMOVED), 1);
            Ixtario.Monitoring.Monitoring.ObjectReceived(new Ixtario.Monitoring.Object(43, 7, "Склад №3", t, (int)ObjectStatus.REMOVED), 1);
            Assert.Equal(0, ldb.SelectScalarValue("select Count(*) from [Object]"));

            // ошибка в запросе: пути catch самой AccessDatabase
            Assert.Null(ldb.SelectTableQuery("select НетТакого from [Object] where Caption = ?", new IxParameter("@Caption", "x")));
            Assert.Equal(-1, ldb.SelectScalarValue("select НетТакого from [Object]"));
        }

        [Fact]
        public void GuardedObjectSavesAndReloadsThroughJetQueries()
        {
            string path = LocalPath();
            AccessDatabase ldb = new AccessDatabase(path, "DB_PASSWORD");
            // номер - IIF(IsNull(Max(Number))...), время тревоги - дата строкой, ChangeTime - now
            GuardedObject go = new GuardedObject(1, "Автомобиль 1", "Легковой", "", "356938035643809", 77);
            go.AlarmTime = new DateTime(2024, 3, 12, 10, 11, 12);
            // Save returns the new key; the second object saved gets key 2 and number 2, one past
            // the highest number already stored.
            int id = go.Save(ldb);
            Assert.Equal(2, new GuardedObject(1, "Автомобиль 2", "Грузовой", "", "356938035643810", 78).Save(ldb));

            // This constructor reloads a saved object by its key; the alarm time must come back
            // equal to the value set before saving.
            GuardedObject back = new GuardedObject(ldb, id);
            Assert.Equal(1, back.Number);
            Assert.Equal("Автомобиль 1", back.Name);
            Assert.Equal(go.AlarmTime, back.AlarmTime);
            Assert.Equal(2, new GuardedObject(ldb, 2).Number);

            // сжатие базы (JRO): копия переписывает файл, объекты на месте
            Assert.True(AccessDatabase.CompactDatabase(path, path + ".new", "DB_PASSWORD"));
            Assert.Equal("Автомобиль 2", new GuardedObject(new AccessDatabase(path, "DB_PASSWORD"), 2).Name);
            Assert.False(AccessDatabase.CompactDatabase(path + ".нет", path + ".new", "DB_PASSWORD"));
        }
    }
}
