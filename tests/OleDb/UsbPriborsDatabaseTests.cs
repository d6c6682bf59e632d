/*
 * Creates throwaway SQLite databases from the UsbPribors schema scripts and runs the program's own
 * Func helpers and Jet-dialect queries against them. The tests cover inserts that return the new
 * key, positional parameters, channel lookup, Format, Right, Trim and &, delete * from, and the
 * admin journal. They also check what each helper returns for a bad query or a missing database.
 * Each test first calls Connect, which replaces the static connections in DBConnectionManager with
 * ones to its own fresh files. CreateDatabases is also used by the Ixtario tests.
 */
extern alias usb;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using UsbPribors;
using Xunit;
using UsbConnection = usb::System.Data.OleDb.OleDbConnection;

namespace Tests
{
    // Базы Access/Jet программы UsbPribors на заглушке OleDb (SQLite): базы создаются командой
    // README из схем UsbPribors/sql, соединения - как в RemoteProgramming
    public class UsbPriborsDatabaseTests
    {
        /// <summary>
        /// Новая папка с базами, созданными как в README: sqlite3 ФАЙЛ &lt; СХЕМА.sql
        /// </summary>
        internal static string CreateDatabases(params string[] schemaAndFile)
        {
            // Walks up from the output folder to the directory holding Pribors.sln; if no such
            // directory exists, GetDirectoryName reaches null and Path.Combine throws.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Pribors.sln"))) root = Path.GetDirectoryName(root);
            string dir = Path.Combine(Path.GetTempPath(), "oledb-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Even indexes are schema scripts and odd ones database files. For example, four
            // arguments run sqlite3 twice, and naming the same file twice applies both scripts to
            // it in order.
            for (int i = 0; i < schemaAndFile.Length; i += 2)
            {
                // The shell feeds the script to sqlite3 on standard input; sqlite3 creates the
                // file if needed, or adds to an existing one.
                Process p = Process.Start(new ProcessStartInfo("sh", "-c \"sqlite3 '" + Path.Combine(dir, schemaAndFile[i + 1]) +
                    "' < '" + Path.Combine(root, schemaAndFile[i]) + "'\"") { UseShellExecute = false });
                p.WaitForExit();
                // A nonzero exit, such as an SQL error in the script or a missing sqlite3, fails
                // the test.
                Assert.Equal(0, p.ExitCode);
            }
            return dir;
        }

        static void Connect(string dir)
        {
            // File paths are joined with a backslash, as the connection-string helper receives
            // them.
            DBConnectionManager.connIntegr = new UsbConnection(Func.GetConnectionString(dir + "\\Integrity.sar"));
            DBConnectionManager.connArchiv = new UsbConnection(Func.GetConnectionString(dir + "\\Archive.sar"));
        }

        static string Databases()
        {
            return CreateDatabases("UsbPribors/sql/Integrity.sql", "Integrity.sar", "UsbPribors/sql/Archive.sql", "Archive.sar");
        }

        [Fact]
        public void FuncWritesAndReadsRowsWithCyrillicBinaryAndDate()
        {
            Connect(Databases());
            // счётчик, кириллица и дата Now; код строки - Max(ключа), Long Jet читается как int
            int id = Func.InsertDb(DBConnectionManager.connIntegr, "insert into ПРИБОР(КОД_ТП, НОМЕР_ПРИБОРА, ХАРАКТЕРИСТИКА, ДАТА_ВВОДА) values (5, 7, 'Прибор№ 7', Now)", "ПРИБОР", "КОД_ПРИБОРА");
            Assert.Equal(1, id);
            // двоичные ДАННЫЕ и имя - параметрами по порядку, как в createPriborDB
            byte[] data = { 0, 1, 0x7F, 0x80, 0xFF };
            // The values bind by position, so the AddWithValue order must match the placeholders:
            // data, name, id.
            var cmd = DBConnectionManager.connIntegr.CreateCommand();
            cmd.CommandText = "update ПРИБОР set ДАННЫЕ = @Data, ХАРАКТЕРИСТИКА = @Name where КОД_ПРИБОРА = @Id";
            cmd.Parameters.AddWithValue("@Data", data);
            cmd.Parameters.AddWithValue("@Name", "Прибор «Гранит» № 7");
            cmd.Parameters.AddWithValue("@Id", id);
            Assert.Equal(1, cmd.ExecuteNonQuery());

            // Both filters must match, so the fresh row is expected to have УДАЛЕН false, read
            // back as a bool.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select ХАРАКТЕРИСТИКА, ДАННЫЕ, ДАТА_ВВОДА, УДАЛЕН from ПРИБОР where УДАЛЕН = false and КОД_ПРИБОРА = " + id);
            Assert.Equal("Прибор «Гранит» № 7", dv[0]["ХАРАКТЕРИСТИКА"]);
            Assert.Equal(data, (byte[])dv[0]["ДАННЫЕ"]);
            Assert.InRange((DateTime)dv[0]["ДАТА_ВВОДА"], DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
            Assert.Equal(false, dv[0]["УДАЛЕН"]);

            // канал: нет - вставляется, код берётся SelectDbInt<int> по Max; есть - находится
            Assert.Equal(1, Func.GetChannelID(2, 1, 3));
            Assert.Equal(2, Func.GetChannelID(3, 1, 3));
            Assert.Equal(1, Func.GetChannelID(2, 1, 3));
        }

        [Fact]
        public void JetOnlyQueriesOfTheProgramRun()
        {
            Connect(Databases());
            // Without a table and key name, InsertDb returns a bool instead of a key.
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into ГОРОД(НАИМЕНОВАНИЕ, ПРЕФИКС_СТРАНЫ, [Default]) values ('Москва', '7', true)");
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into ТИП_ПРИБОРА(КОД_ТП, НАИМЕНОВАНИЕ) values (5, 'Гранит-5')");
            int id = Func.InsertDb(DBConnectionManager.connIntegr, "insert into ПРИБОР(КОД_ТП, НОМЕР_ПРИБОРА, IDExternal) values (5, 7, ' 12 ')", "ПРИБОР", "КОД_ПРИБОРА");

            // поле Default, Format и &, Right и Trim
            Assert.Equal(7, Func.getDBStateDefault());
            // Format pads 7 to 0007, and & joins it with a space and the type name joined from
            // ТИП_ПРИБОРА.
            Assert.Equal("0007 Гранит-5", Func.SelectDbInt<string>(DBConnectionManager.connIntegr, "select FORMAT(НОМЕР_ПРИБОРА, \"0000\") & ' ' & ТИП_ПРИБОРА.НАИМЕНОВАНИЕ from ПРИБОР left join ТИП_ПРИБОРА on ПРИБОР.КОД_ТП = ТИП_ПРИБОРА.КОД_ТП where КОД_ПРИБОРА = " + id, "", ""));
            // IDExternal ' 12 ' is trimmed to 12, prefixed to 000012, and Right keeps 0012; Max
            // over the one row returns it.
            Assert.Equal("0012", Func.SelectDbInt<string>(DBConnectionManager.connIntegr, "Select Max(Right('0000' & Trim(IDExternal),4)) from ПРИБОР where УДАЛЕН=False", "", ""));

            // журнал администратора в Archive.sar: время ставит Now
            UsbPribors.UpdateStatus.WriteJournalAdmin(3, id, "Прибор 'Гранит'");
            DataView j = Func.SelectDb(DBConnectionManager.connArchiv, "select B, C, E, G from Journal");
            Assert.Equal(3, j[0]["B"]);
            Assert.Equal(id, j[0]["C"]);
            Assert.Equal("Прибор 'Гранит'", j[0]["G"]);
            Assert.InRange((DateTime)j[0]["E"], DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));

            // очередь передачи: delete * from
            Func.InsertDb(DBConnectionManager.connArchiv, "insert into ПЕРЕДАТЬ(КОД_ПРИБОРА, КОД_КОМАНДЫ) values (" + id + ", 97)");
            // The Jet form delete * from must run against the SQLite file, leaving the queue
            // empty.
            Func.UpdateDb(DBConnectionManager.connArchiv, "delete * from ПЕРЕДАТЬ where КОД_ПРИБОРА = " + id + " and КОД_КОМАНДЫ = " + 97);
            Assert.Equal(0, Func.SelectDbInt<int>(DBConnectionManager.connArchiv, "select Count(*) from ПЕРЕДАТЬ", -1, -2));
        }

        [Fact]
        public void QueryMistakesGoThroughTheCallersCatchPaths()
        {
            Connect(Databases());
            // неизвестное поле: OleDbException ловят сами методы Func
            string bad = "select НЕТ_ТАКОГО from ПРИБОР";
            // Every helper catches the OleDb error itself. SelectDb gives an empty view, the out
            // flag becomes 1, the generic form returns its last argument, and InsertDb gives false
            // or -1.
            Assert.Empty(Func.SelectDb(DBConnectionManager.connIntegr, bad));
            int fack;
            Func.SelectDbInt(DBConnectionManager.connIntegr, bad, out fack);
            Assert.Equal(1, fack);
            Func.SelectDbString(DBConnectionManager.connIntegr, bad, out fack);
            Assert.Equal(1, fack);
            Assert.Equal(-1, Func.SelectDbInt<int>(DBConnectionManager.connIntegr, bad, 0, -1));
            Assert.False(Func.InsertDb(DBConnectionManager.connIntegr, "insert into ПРИБОР(НЕТ_ТАКОГО) values (1)"));
            Assert.Equal(-1, Func.InsertDb(DBConnectionManager.connIntegr, "insert into НЕТ_ТАКОЙ(А) values (1)", "НЕТ_ТАКОЙ", "А"));
            // пустой результат - не ошибка
            Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_ПРИБОРА from ПРИБОР", out fack);
            Assert.Equal(2, fack);

            // базы нет: файл не создаётся, открытие - та же ошибка OleDb
            string missing = Path.Combine(Path.GetTempPath(), "oledb-" + Guid.NewGuid());
            DBConnectionManager.connIntegr = new UsbConnection(Func.GetConnectionString(missing + "\\Integrity.sar"));
            // Opening the missing file fails inside SelectDb, which returns an empty view.
            // GetChannelID does not catch this error and throws ArgumentException, and no database
            // file is created.
            Assert.Empty(Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ПРИБОРА from ПРИБОР"));
            Assert.Throws<ArgumentException>(() => Func.GetChannelID(2, 1, 3));
            Assert.False(File.Exists(Path.Combine(missing, "Integrity.sar")));
        }
    }
}
