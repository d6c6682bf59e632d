using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixtario.ANet;
using Ixtario.DataBase;
using Ixtario.Logging;
using Ixtario.Monitoring;
using Ixtario.Tasks;

namespace Ixtario
{
    /// <summary>
    /// Запуск сервера Ixtario: настройки, базы данных, журнал, задачи и приём клиентов мониторинга.
    /// Ixtario.exe [client] [файл настроек]; с client - пример клиента мониторинга.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Настройки (Ixtario.ini рядом с программой): строки Имя=Значение, ';' - комментарий
        /// </summary>
        static Dictionary<string, string> settings = new Dictionary<string, string>();
        /// <summary>
        /// Папка файла настроек: от неё считаются относительные пути
        /// </summary>
        static string settingsFolder;
        /// <summary>
        /// Запросы клиента мониторинга: имя запроса - пакет сервера для пульта клиента
        /// </summary>
        static readonly string[] requests = { "CategoryList", "ObjectList", "ObjectStruct" };
        static List<ATCPServer> clients = new List<ATCPServer>();

        static int Main(string[] args)
        {
            // программа рассчитана на русскую культуру: имена файлов журнала, даты в запросах
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("ru-RU");
            List<string> a = new List<string>(args);
            bool client = a.Remove("client");
            string path = Path.GetFullPath(a.Count > 0 ? a[0] : Path.Combine(Application.StartupPath, "Ixtario.ini"));
            settingsFolder = Path.GetDirectoryName(path);
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith(";"))
                    settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return client ? RunClient() : RunServer();
        }

        /// <summary>
        /// Сервер: журнал, базы, задачи из таблицы Tasks, приём клиентов; до Ctrl+C или конца ввода
        /// </summary>
        static int RunServer()
        {
            Log.Initialize(FilePath("LogPath"));
            Monitoring.Monitoring.sdb = OpenDatabase();
            Monitoring.Monitoring.mdb = MetaData.Metadata.mdb = new AccessDatabase(FilePath("Metadata"));
            Monitoring.Monitoring.GlobalIndex = new Dictionary<int, GlobalIndexItem>();
            Write("Main", "Сервер запущен", settings["Server"] + "/" + settings["Database"]);

            List<Task> tasks = new List<Task>();
            foreach (DataRow row in Monitoring.Monitoring.sdb.SelectTableQuery("SELECT TypeOfTask, IDTask FROM Tasks ORDER BY ID").Rows)
            {
                Task task = CreateTask((TypeOfTasks)Convert.ToInt32(row["TypeOfTask"]), Convert.ToInt32(row["IDTask"]));
                tasks.Add(task);
                // протокол обмена модуля связи (CSV) - в папку LinkLog, если она задана
                if (task is LinkModule && settings["LinkLog"] != "")
                {
                    ((LinkModule)task).LogPath = FilePath("LinkLog");
                    ((LinkModule)task).IsLog = true;
                }
                Write("Start", task.GetType().Name + " " + task.IDTask, task.Start() ? "запущена" : "не запущена");
            }

            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost(settings["ListenHost"], int.Parse(settings["ListenPort"]));
            // пустой список - принимаются все адреса
            foreach (string host in settings["AllowHosts"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                listen.AddAllowRemoteHost(host.Trim());
            listen.OnConnectionRequest += ClientConnected;
            Write("Listen", settings["ListenHost"] + ":" + settings["ListenPort"], listen.Start() ? "приём клиентов" : "порт не открыт");

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();

            listen.Finish();
            lock (clients)
                foreach (ATCPServer server in clients)
                    server.Finish();
            foreach (Task task in tasks)
                Write("Shutdown", task.GetType().Name + " " + task.IDTask, task.Shutdown() ? "остановлена" : "не остановлена");
            Write("Main", "Сервер остановлен", "");
            Log.Instance.Dispose();
            return 0;
        }

        /// <summary>
        /// Задача своего вида; модуль связи - по прибору: концентратор Гранит-L1 на COM-порту
        /// (TelLinkModule) или коммуникаторы по сети (IPLinkModule)
        /// </summary>
        static Task CreateTask(TypeOfTasks type, int idTask)
        {
            SqlServerDatabase db = OpenDatabase();
            switch (type)
            {
                case TypeOfTasks.LinkModule:
                    if (db.SelectTableQuery("SELECT ID FROM qConGranitL1 WHERE IDDevice = @IDDevice", new SqlParameter("@IDDevice", idTask)).Rows.Count > 0)
                        return new TelLinkModule(db, idTask);
                    return new IPLinkModule(db, idTask);
                case TypeOfTasks.WebServer:
                    return new WebServer(db, idTask);
                case TypeOfTasks.MailServer:
                    return new MailServer(db, idTask);
                default:
                    return new ControlModule(db, idTask);
            }
        }

        /// <summary>
        /// Клиент прошёл приветствие: свой ATCPServer; SUID клиента - его пульт (Desc), на запросы
        /// уходят пакеты Monitoring для этого пульта
        /// </summary>
        static void ClientConnected(object sender, ConnectionRequestEventArgs e)
        {
            CreateKeyContainer("ATCPServer" + e.Suid + " " + e.Cuid);
            ATCPServer server = new ATCPServer(e.Socket, e.NStream, e.Suid, e.Cuid, bool.Parse(settings["Zip"]), bool.Parse(settings["Crypto"]),
                (AlgoritmHash)Enum.Parse(typeof(AlgoritmHash), settings["Hash"]), clients.Count);
            // приветствие не ушло или чтение не запустилось - ATCPServer уже закрыт (Finish)
            if (!server.IsConnected)
                return;
            lock (clients)
                clients.Add(server);
            Write("ClientConnected", e.RemotePoint.ToString(), "пульт " + e.Suid);
            server.OnDataReceived += (s, d) =>
            {
                byte[] reply;
                // одно соединение с базой на всех клиентов
                lock (clients)
                    switch (Encoding.UTF8.GetString(d.Data))
                    {
                        case "CategoryList": reply = Monitoring.Monitoring.CreateCategoryList(); break;
                        case "ObjectList": reply = Monitoring.Monitoring.CreateObjectList(e.Suid); break;
                        case "ObjectStruct": reply = Monitoring.Monitoring.CreateObjectStruct(e.Suid); break;
                        default: return;
                    }
                server.TransferData(reply);
            };
        }

        /// <summary>
        /// Пример клиента мониторинга: запрашивает у сервера категории, объекты своего пульта и их
        /// структуру, сохраняет их в локальной базе и показывает охраняемые объекты
        /// </summary>
        static int RunClient()
        {
            Monitoring.Monitoring.ldb = new AccessDatabase(FilePath("Local"));
            int desc = int.Parse(settings["Desc"]), idserver = int.Parse(settings["ServerID"]);
            CreateKeyContainer("ATCPClient" + desc + " " + idserver);
            ATCPClient client = new ATCPClient { RemoteHost = settings["ListenHost"], RemotePort = int.Parse(settings["ListenPort"]), SUID = desc, CUID = idserver,
                IsZip = bool.Parse(settings["Zip"]), IsCrypto = bool.Parse(settings["Crypto"]), Hash = (AlgoritmHash)Enum.Parse(typeof(AlgoritmHash), settings["Hash"]) };
            int step = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            client.OnDataReceived += (s, d) =>
            {
                object data = Monitoring.Monitoring.DeserializeInstance(d.Data);
                if (data is CategoryList)
                {
                    Monitoring.Monitoring.CategoryListReceived((CategoryList)data, idserver);
                    Console.WriteLine("Категорий: " + ((CategoryList)data).CatList.Count);
                }
                else if (data is ObjectList)
                    Monitoring.Monitoring.ObjectListReceived((ObjectList)data, idserver);
                if (++step < requests.Length)
                    client.TransferData(Encoding.UTF8.GetBytes(requests[step]));
                else
                    done.Set();
            };
            client.Start();
            // сразу после приветствия стороны обмениваются ключами; запрос - когда обмен стих
            for (int i = 0; i < 300 && (client.LastPocketTime == DateTime.MinValue || DateTime.Now - client.LastPocketTime < TimeSpan.FromSeconds(1)); i++)
                Thread.Sleep(100);
            if (!client.IsConnected)
            {
                Console.WriteLine("Нет подключения к серверу " + settings["ListenHost"] + ":" + settings["ListenPort"]);
                client.Finish();
                return 1;
            }
            client.TransferData(Encoding.UTF8.GetBytes(requests[0]));
            bool received = done.WaitOne(30000);
            client.Finish();
            // охраняемые объекты этого сервера в локальной базе
            foreach (DataRow row in Monitoring.Monitoring.ldb.SelectTableQuery("SELECT Caption, Data FROM [Object] WHERE IDServer = ?", new OleDbParameter("@IDServer", idserver)).Rows)
            {
                GuardedObject go = row["Data"] == DBNull.Value ? null : Monitoring.Monitoring.DeserializeInstance((byte[])row["Data"]) as GuardedObject;
                if (go != null)
                    Console.WriteLine("Объект {0} «{1}»: {2}, {3}, {4}", go.Number, row["Caption"], go.Status.GetExistCaption, go.Status.GetActionCaption, go.Status.GetExpressionCaption);
            }
            return received ? 0 : 1;
        }

        /// <summary>
        /// Контейнер ключей RSA, который ANet открывает при обмене ключами (ExportRSAKey). Windows при
        /// первом обращении создаёт в нём ключ длины по умолчанию; Mono - только при использовании, и
        /// ExportRSAKey породил бы ключ наибольшей длины (16384 бит, десятки минут)
        /// </summary>
        static void CreateKeyContainer(string name)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = name, ProviderType = 1, KeyNumber = 1 }))
                rsa.ToXmlString(false);
        }

        static SqlServerDatabase OpenDatabase()
        {
            return new SqlServerDatabase(settings["Server"], settings["Database"], false, settings["User"], settings["Password"]);
        }

        static string FilePath(string name)
        {
            return Path.Combine(settingsFolder, settings[name]);
        }

        /// <summary>
        /// Строка журнала и консоли
        /// </summary>
        static void Write(string method, string comment, string data)
        {
            Log.Instance.Write(1, "Program", method, comment, data);
            Console.WriteLine(comment + " " + data);
        }
    }
}
