/*
 * Runs the server executable under mono as a child process, against freshly created databases and
 * a copy of its settings file rewritten to a free loopback port. The tests check the server
 * through its console output, its log file, a raw TCP connection and a protocol client. Settings
 * builds the folder and the settings file. Run starts a process and merges its stdout and stderr
 * into one StringBuilder. Server waits until that text shows clients are being accepted. Each test
 * closes the server's standard input to stop it and waits for it to exit.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ixtario;
using Ixtario.ANet;
using Ixtario.DataBase;
using Ixtario.Monitoring;
using Xunit;

namespace Tests
{
    // Запуск сервера Ixtario так, как его запускает README: mono Ixtario.exe [client] <файл настроек>,
    // на базе Ixtario (PostgreSQL) с начальными данными Ixtario/sql/ixtario-seed.sql (.ci/run)
    public class StartTests
    {
        /// <summary>
        /// Resolved next to the test assembly, so the server binary must be in the test output
        /// folder; Run passes it quoted, so a space in the path is kept.
        /// </summary>
        static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixtario.exe");

        /// <summary>
        /// Папка с базами метаданных (и категориями) и клиента и с Ixtario.ini на свободном порту
        /// </summary>
        internal static string Settings(out int port)
        {
            // Arguments come in pairs of schema path and database file, relative to the repository
            // root. Both metadata scripts target the same Metadata.mdb, so the seed script runs
            // into the file that the schema script has just built.
            string dir = UsbPriborsDatabaseTests.CreateDatabases("Ixtario/sql/Metadata.sql", "Metadata.mdb",
                "Ixtario/sql/Metadata-seed.sql", "Metadata.mdb", "Ixtario/sql/Local.sql", "Monitoring.ldb");
            // Binding to port 0 makes the OS pick a free port; the listener is stopped at once so
            // the server can bind the same number.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string ini = Path.Combine(dir, "Ixtario.ini");
            // The template must contain the exact text ListenPort=5000; otherwise Replace changes
            // nothing and the server keeps the template's port instead of the chosen one.
            File.WriteAllText(ini, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixtario.ini")).Replace("ListenPort=5000", "ListenPort=" + port));
            return ini;
        }

        static Process Run(string args, StringBuilder output)
        {
            // The first argument to mono is the quoted executable path, and args follow as given,
            // so callers quote their own paths.
            Process p = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Exe + "\" " + args)
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 } };
            // MONO_IOMAP=all lets the mono runtime resolve backslash separators and file names
            // whose case differs; the UTF-8 locale matches StandardOutputEncoding, so the Cyrillic
            // messages the tests look for decode intact.
            p.StartInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            p.StartInfo.EnvironmentVariables["LANG"] = "C.UTF-8";
            // Both streams append to the same builder under a lock on it, because the output and
            // error handlers can run on different threads; the null Data at end of stream adds an
            // empty line.
            DataReceivedEventHandler add = (s, e) => { lock (output) output.AppendLine(e.Data); };
            p.OutputDataReceived += add;
            p.ErrorDataReceived += add;
            // Start must come before BeginOutputReadLine and BeginErrorReadLine; without these
            // calls the handlers never fire and nothing reaches the builder.
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>
        /// Polls the merged output every 100 ms for at most 300 rounds, about 30 seconds, for the
        /// accept message. The Assert then fails the test if the message never appeared.
        /// </summary>
        internal static Process Server(string ini, StringBuilder output)
        {
            Process server = Run("\"" + ini + "\"", output);
            for (int i = 0; i < 300 && !output.ToString().Contains("приём клиентов"); i++) Thread.Sleep(100);
            Assert.Contains("приём клиентов", output.ToString());
            return server;
        }

        // Задачи WebServer и MailServer из таблицы Tasks запускаются и с концом ввода останавливаются
        [Fact]
        public void ServerStartsTasksAndShutsThemDownAtEndOfInput()
        {
            StringBuilder output = new StringBuilder();
            string ini = Settings(out _);
            Process server = Server(ini, output);
            // Task messages are checked only after the accept message was seen, in the same
            // captured text.
            Assert.Contains("WebServer 0 запущена", output.ToString());
            Assert.Contains("MailServer 0 запущена", output.ToString());
            // End of standard input is the stop signal; the server gets 20 seconds to exit with
            // code 0 and log both tasks as stopped.
            server.StandardInput.Close();
            Assert.True(server.WaitForExit(20000));
            Assert.Equal(0, server.ExitCode);
            Assert.Contains("WebServer 0 остановлена", output.ToString());
            Assert.Contains("MailServer 0 остановлена", output.ToString());
            // Single requires exactly one .log file anywhere under the Log folder beside the
            // settings file; it is read as code page 1251, and the fields in it are separated by
            // semicolons.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(Path.GetDirectoryName(ini), "Log"), "*.log", SearchOption.AllDirectories).Single(), Encoding.GetEncoding(1251));
            Assert.Contains("Program.Main;Сервер запущен;127.0.0.1/Ixtario;", log);
            Assert.Contains("Program.Main;Сервер остановлен;", log);
            // WebServer запускается снова: при работе (перезапуск) и после Shutdown
            Ixtario.Tasks.WebServer web = new Ixtario.Tasks.WebServer(null, 0);
            Assert.True(web.Start());
            Assert.True(web.Start());
            Assert.True(web.Shutdown());
            Assert.True(web.Start());
            web.Shutdown();
        }

        // Клиенту пульта 100 уходят категории, оба его объекта и их карточки по шаблону WebForms\Object.html;
        // клиента с адреса не из AllowHosts сервер отвергает
        [Fact]
        public void ServerAnswersDeskRequestsAndRefusesHostNotAllowed()
        {
            StringBuilder output = new StringBuilder();
            Process server = Server(Settings(out int port), output);
            try
            {
                using (TcpClient refused = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                {
                    refused.Connect(IPAddress.Loopback, port);
                    byte[] reply = new byte[64];
                    refused.GetStream().ReadTimeout = 10000;
                    // One Read must return 34 bytes, and the last of them carries the acknowledge
                    // type; the ten-second read timeout keeps the test from hanging if no reply
                    // comes.
                    Assert.Equal(34, refused.GetStream().Read(reply, 0, reply.Length));
                    Assert.Equal((byte)TypeOfAcknowledge.NotValidIP, reply[33]);
                }

                // контейнер ключей RSA с ключом по умолчанию, как его создаёт Windows (см. ANetTests)
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "ATCPClient100 1", ProviderType = 1, KeyNumber = 1 }))
                    rsa.ToXmlString(false);
                ATCPClient client = new ATCPClient { RemoteHost = "127.0.0.1", RemotePort = port, SUID = 100, CUID = 1, IsZip = true, IsCrypto = true, Hash = AlgoritmHash.Asha256Managed };
                // Hands each received payload from the client's event thread to the test thread.
                BlockingCollection<byte[]> replies = new BlockingCollection<byte[]>();
                client.OnDataReceived += (s, d) => replies.Add(d.Data);
                Assert.True(client.Start());
                // Loops while no packet has arrived yet or the last one is under a second old,
                // checking every 100 ms for at most 30 seconds. The loop ends once the link has
                // been quiet for a second, or ends without failing when time runs out.
                for (int i = 0; i < 300 && (client.LastPocketTime == DateTime.MinValue || DateTime.Now - client.LastPocketTime < TimeSpan.FromSeconds(1)); i++) Thread.Sleep(100);
                // Each request is sent as UTF-8 and waits up to 20 seconds for one reply. Replies
                // are taken in arrival order, so every ask consumes the next reply whatever it
                // answers.
                Func<string, object> ask = request =>
                {
                    client.TransferData(Encoding.UTF8.GetBytes(request));
                    Assert.True(replies.TryTake(out byte[] data, 20000));
                    return Ixtario.Monitoring.Monitoring.DeserializeInstance(data);
                };

                CategoryList categories = (CategoryList)ask("CategoryList");
                // Names are sorted before comparison, so the server may send the seven categories
                // in any order.
                Assert.Equal(new[] { "Карта", "Объект", "Персона", "Прибор", "Раздел", "Событие", "Шлейф" }, categories.CatList.Select(c => c.CategoryName).OrderBy(n => n));
                Assert.Equal(1190, categories.CatList.Single(c => c.CategoryName == "Объект").Classes.Single().IDСlass);

                ObjectList objects = (ObjectList)ask("ObjectList");
                Assert.Equal(new[] { 101, 102 }, objects.ObjList.Select(o => o.IDInstance).OrderBy(id => id));
                // Each list entry carries its own serialized instance in Data, which is
                // deserialized a second time.
                GuardedObject shop = (GuardedObject)Ixtario.Monitoring.Monitoring.DeserializeInstance(objects.ObjList.Single(o => o.IDInstance == 101).Data);
                Assert.Equal(new object[] { 1, enumStatusExist.On, enumStatusAction.Activ }, new object[] { shop.Number, shop.stExist, shop.stAction });

                ObjectList structure = (ObjectList)ask("ObjectStruct");
                // Trim removes surrounding whitespace from the rendered card before the exact
                // comparison.
                Assert.Equal("<html><body><h3>Склад</h3><p>Объект № 2, ул. Мира, 3</p></body></html>", structure.ObjList.Single(o => o.IDInstance == 102).Html.Trim());
                client.Finish();
            }
            finally
            {
                // Runs even after a failed assertion, so the server is told to stop; its exit is
                // not asserted here.
                server.StandardInput.Close();
                server.WaitForExit(20000);
            }
        }

        // Пример клиента сохраняет категории и объекты в локальной базе и показывает охраняемые объекты
        [Fact]
        public void ClientExampleStoresCategoriesAndObjectsInLocalDatabase()
        {
            StringBuilder output = new StringBuilder(), clientOutput = new StringBuilder();
            string ini = Settings(out _);
            Process server = Server(ini, output);
            try
            {
                // The client argument starts the client mode with the same settings file; it must
                // finish within 60 seconds with code 0.
                Process client = Run("client \"" + ini + "\"", clientOutput);
                Assert.True(client.WaitForExit(60000));
                Assert.Equal(0, client.ExitCode);
                Assert.Contains("Объект 1 «Магазин»: Обслуживается, На охране, Норма", clientOutput.ToString());
                Assert.Contains("Объект 2 «Склад»: Обслуживается, Снят с охраны, Норма", clientOutput.ToString());

                // Opened only after the client process has exited, so its writes to the local file
                // are complete.
                AccessDatabase ldb = new AccessDatabase(Path.Combine(Path.GetDirectoryName(ini), "Monitoring.ldb"));
                // The seven categories counted for server 1 match the seven names that the desk
                // test expects.
                Assert.Equal(7, ldb.SelectScalarValue("select Count(*) from Category where IDServer = 1"));
                int category = ldb.SelectScalarValue("select IDCategory from Category where CategoryName = 'Объект'");
                // The category key read just above is concatenated into the query; both objects
                // must carry the rendered address in Html.
                Assert.Equal(2, ldb.SelectScalarValue("select Count(*) from [Object] where IDClass = 1190 and IDCategory = " + category + " and Html like '%ул. Мира%'"));
                Assert.Equal(164, ldb.SelectScalarValue("select Status from [Object] where IDInstance = 101"));
            }
            finally
            {
                server.StandardInput.Close();
                server.WaitForExit(20000);
            }
        }
    }
}
