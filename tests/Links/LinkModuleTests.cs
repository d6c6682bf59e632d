extern alias ixtario;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Ixtario.DataBase;
using Ixtario.Tasks;
using Xunit;
using SqlParameter = ixtario::System.Data.SqlClient.SqlParameter;

namespace Tests
{
    // X2-X4: модули связи, как их создаёт запуск сервера, на начальных данных
    // 003_Ixtario/sql/ixtario-links.sql: коммуникатор (stubs/Communicator) шлёт покеты по UDP,
    // события пишутся в базу Ixtario, состояния зон меняются
    public class LinkModuleTests
    {
        // Гранит-8 (прибор 310): тревога по зоне 1 (код 3), восстановление из тревоги зоны 2 (код 19)
        const string Alarm = "01000000 03", Restore = "02000000 13";

        // Сервер работает в культуре с днём впереди (ru-RU): даты в запросах модулей связи
        static T InRussianCulture<T>(Func<T> run)
        {
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("ru-RU");
            try { return run(); }
            finally { CultureInfo.DefaultThreadCurrentCulture = culture; }
        }

        static string[] Communicator(SqlServerDatabase db, params string[] data)
        {
            byte[] key = (byte[])db.SelectTableQuery("SELECT Page FROM Pages WHERE NumPage=2").Rows[0][0];
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Communicator.exe") +
                " 127.0.0.1:5100 1001 page=1 key=" + BitConverter.ToString(key).Replace("-", "") + " " + string.Join(" ", data.Select(d => d.Replace(" ", ""))));
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            using (Process p = Process.Start(si))
            {
                string[] lines = p.StandardOutput.ReadToEnd().Split('\n');
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return lines.Where(l => l.StartsWith("<< ")).ToArray();
            }
        }

        // Зона 1 на охране, зона 2 в тревоге; возвращает последний ID события
        static int Prepare(SqlServerDatabase db)
        {
            db.SelectTableQuery("UPDATE Entity SET Condition=CASE ID WHEN @Line1 THEN 172 ELSE 174 END WHERE ID IN (@Line1, @Line2)", new SqlParameter("@Line1", 322), new SqlParameter("@Line2", 323));
            return Convert.ToInt32(db.SelectTableQuery("SELECT COALESCE(MAX(ID), 0) FROM Event").Rows[0][0]);
        }

        // Два события зон после last: тревога зоны 1 и постановка зоны 2; зона 1 в тревоге, зона 2 на охране
        static void AssertAlarmAndRestore(SqlServerDatabase db, int last)
        {
            DataTable events = db.SelectTableQuery("SELECT Event.IDClass, EvStub.IDLine FROM Event INNER JOIN EvStub ON Event.ID=EvStub.ID WHERE Event.ID>@Last ORDER BY Event.ID", new SqlParameter("@Last", last));
            Assert.Equal(new[] { "4620 322", "4550 323" }, events.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray());
            DataTable lines = db.SelectTableQuery("SELECT Condition FROM Entity WHERE ID IN (@Line1, @Line2) ORDER BY ID", new SqlParameter("@Line1", 322), new SqlParameter("@Line2", 323));
            Assert.Equal(new object[] { 174, 172 }, lines.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
        }

        [Fact]
        public void IPLinkModuleWritesAlarmAndRestoreAndSendsReceipts()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            int last = Prepare(db);

            IPLinkModule module = new IPLinkModule(db, 300);
            string[] receipts;
            try
            {
                module.Start();
                receipts = InRussianCulture(() => Communicator(db, "bad:" + Alarm, Alarm, Restore));
            }
            finally { module.Shutdown(); }

            // квитанции: положительная на тревогу, "сверхположительная" на постановку
            Assert.Equal(new[] { "A5", "B5" }, receipts.Select(r => r.Split('-')[18]).ToArray());
            AssertAlarmAndRestore(db, last);
        }

        [Fact]
        public void IsLogTracesReceivedPocketsToCsv()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            string dir = Path.Combine(Path.GetTempPath(), "links" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            IPLinkModule module = new IPLinkModule(db, 300);
            try
            {
                module.LogPath = dir;
                module.IsLog = true;
                module.Start();
                InRussianCulture(() => Communicator(db, Alarm));
            }
            finally
            {
                module.Shutdown();
                module.IsLog = false;
            }

            // строка принятых байт, затем строка покета: шифрованный и расшифрованный (данные с байта 18)
            string[][] trace = File.ReadAllLines(module.LogFilePath).Where(l => l.Contains(";")).Select(l => l.Split(';')).ToArray();
            Assert.StartsWith(Path.Combine(dir, "300_"), module.LogFilePath.Replace('\\', '/'));
            Assert.Equal(2, trace.Length);
            Assert.Equal(trace[0][1], trace[1][1]);
            Assert.Equal("01 00 00 00 03", string.Join(" ", trace[1][2].Split(' ').Skip(18).Take(5)));
            Assert.NotEqual(trace[1][1], trace[1][2]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TelLinkModuleWritesEventsFromConcentrator()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            int last = Prepare(db);

            // концентратор - заглушка PanelStub на COM3 (qConGranitL1.ComPort) в рабочей папке сервера
            string dir = Path.Combine(Path.GetTempPath(), "links" + Guid.NewGuid().ToString("N")), cwd = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir);
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe") + " GranitL1 " + Path.Combine(dir, "COM3"));
            si.UseShellExecute = false;
            si.RedirectStandardInput = true;
            si.RedirectStandardOutput = true;
            List<string> lines = new List<string>();
            using (Process stub = Process.Start(si))
            {
                stub.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
                stub.BeginOutputReadLine();
                Func<string, int, bool> wait = (prefix, count) => SpinWait.SpinUntil(() => { lock (lines) return lines.Count(l => l.StartsWith(prefix)) >= count; }, 20000);
                Assert.True(wait("ready", 1));
                Environment.CurrentDirectory = dir;
                TelLinkModule module = new TelLinkModule(db, 330);
                try
                {
                    Assert.True(module.Start());
                    Environment.CurrentDirectory = cwd;
                    InRussianCulture(() =>
                    {
                        // событие: модем-получатель 1 (концентратор), отправитель 2 (Гранит-8); квитанция на каждое
                        stub.StandardInput.WriteLine("event 1 2 " + Alarm.Replace(" ", ""));
                        Assert.True(wait("<< ", 1));
                        stub.StandardInput.WriteLine("event 1 2 " + Restore.Replace(" ", ""));
                        return wait("<< ", 2);
                    });
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                    module.Shutdown();
                    stub.StandardInput.WriteLine("quit");
                    stub.WaitForExit(5000);
                }
                Assert.True(wait("<< ", 2), string.Join("\n", lines));
            }
            Directory.Delete(dir, true);

            AssertAlarmAndRestore(db, last);
        }
    }
}
