extern alias ixtario;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ixtario.DataBase;
using Xunit;
using SqlParameter = ixtario::System.Data.SqlClient.SqlParameter;

namespace Tests
{
    // Модули связи в сервере, запущенном как в README (StartTests), на начальных данных
    // Ixtario/sql/ixtario-links.sql: коммуникатор (stubs/Communicator) шлёт покеты по UDP модулю
    // ПЦО 300, концентратор (stubs/PanelStub) - на COM3 модуля 330; события пишутся в базу Ixtario
    public class LinkModuleTests
    {
        // Гранит-8 (прибор 310): тревога по зоне 1 (код 3), восстановление из тревоги зоны 2 (код 19)
        const string Alarm = "0100000003", Restore = "0200000013";

        // Рабочая папка сервера - папка настроек: там COM-порт концентратора
        static Process Server(string ini, StringBuilder output)
        {
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(ini);
            try { return StartTests.Server(ini, output); }
            finally { Environment.CurrentDirectory = cwd; }
        }

        static void Stop(Process server)
        {
            server.StandardInput.Close();
            Assert.True(server.WaitForExit(20000));
        }

        // Коммуникатор 1001 со страницей шифрования 1 (строка Pages 2); квитанции
        static string[] Communicator(SqlServerDatabase db, params string[] data)
        {
            byte[] key = (byte[])db.SelectTableQuery("SELECT Page FROM Pages WHERE NumPage=2").Rows[0][0];
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Communicator.exe") +
                " 127.0.0.1:5100 1001 page=1 key=" + BitConverter.ToString(key).Replace("-", "") + " " + string.Join(" ", data));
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

        // Покет с неверной CRC не пишет ничего, тревога и восстановление - два события и квитанции
        [Fact]
        public void ServerWritesAlarmAndRestoreFromCommunicator()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            int last = Prepare(db);
            StringBuilder output = new StringBuilder();
            Process server = Server(StartTests.Settings(out _), output);
            string[] receipts;
            try
            {
                Assert.Contains("IPLinkModule 300 запущена", output.ToString());
                receipts = Communicator(db, "bad:" + Alarm, Alarm, Restore);
            }
            finally { Stop(server); }

            // квитанции, шифрованные страницей коммуникатора (байт 0): положительная на тревогу, "сверхположительная" на постановку
            Assert.Equal(new[] { "01 A5", "01 B5" }, receipts.Select(r => r.Substring(3, 2) + " " + r.Split('-')[18]).ToArray());
            AssertAlarmAndRestore(db, last);
        }

        // Сервер (Ixtario.ini: LinkLog=Log) ведёт протокол обмена модуля связи ПЦО 300
        [Fact]
        public void ServerTracesLinkExchangeToCsv()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            string ini = StartTests.Settings(out _);
            Process server = Server(ini, new StringBuilder());
            try { Communicator(db, Alarm); }
            finally { Stop(server); }

            // строка принятых байт, затем строка покета: шифрованный и расшифрованный (данные с байта 18)
            string csv = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(ini), "Log"), "300_*.csv").Single();
            string[][] trace = File.ReadAllLines(csv).Select(l => l.Split(';')).ToArray();
            Assert.Equal(2, trace.Length);
            Assert.Equal(trace[0][1], trace[1][1]);
            Assert.Equal("01 00 00 00 03", string.Join(" ", trace[1][2].Split(' ').Skip(18).Take(5)));
            Assert.NotEqual(trace[1][1], trace[1][2]);
        }

        // Те же события через концентратор Гранит-L1 на COM3 (qConGranitL1.ComPort), квитанция на каждое
        [Fact]
        public void ServerWritesEventsFromConcentrator()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            int last = Prepare(db);
            string ini = StartTests.Settings(out _);
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe") + " GranitL1 " + Path.Combine(Path.GetDirectoryName(ini), "COM3"));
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
                StringBuilder output = new StringBuilder();
                Process server = Server(ini, output);
                try
                {
                    Assert.Contains("TelLinkModule 330 запущена", output.ToString());
                    // модем-получатель 1 (концентратор), отправитель 2 (коммуникатор ГТС Гранит-8)
                    stub.StandardInput.WriteLine("event 1 2 " + Alarm);
                    Assert.True(wait("<< ", 1));
                    stub.StandardInput.WriteLine("event 1 2 " + Restore);
                    Assert.True(wait("<< ", 2));
                    // состояние модуля (тип AA) 3: каналы модема-получателя 1 (канал ГТС 332) неисправны
                    db.SelectTableQuery("UPDATE Entity SET Condition=180 WHERE ID=332");
                    stub.StandardInput.WriteLine("frame 0002AA000003");
                    Func<int, bool> condition = c => SpinWait.SpinUntil(() => Convert.ToInt32(db.SelectTableQuery("SELECT Condition FROM Entity WHERE ID=332").Rows[0][0]) == c, 20000);
                    Assert.True(condition(182));
                    // состояние 0 (исправны, 181) и первый байт следующего покета; его остаток (состояние 3) - отдельно
                    stub.StandardInput.WriteLine("send 80090002AA0000005380");
                    Assert.True(condition(181));
                    stub.StandardInput.WriteLine("send 090002AA000003E3");
                    Assert.True(condition(182));
                }
                finally
                {
                    Stop(server);
                    stub.StandardInput.WriteLine("quit");
                    stub.WaitForExit(5000);
                }
            }
            AssertAlarmAndRestore(db, last);
        }
    }
}
