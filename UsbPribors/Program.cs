using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Запуск программы.
    ///   UsbPribors.exe [папка баз] [add|edit номер объекта] - главное окно (программирование прибора по USB);
    ///   UsbPribors.exe action dir dirFile idPribor serNum typePr - окно удаленного программирования.
    /// Папка баз (Integrity.sar, Archive.sar, Graphical.sar, install.xml) по умолчанию - db в текущей папке.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MetaDataProgramm.ApplicationStartupPath = Application.StartupPath;
            MetaDataProgramm.dirAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UsbPribors");
            Directory.CreateDirectory(MetaDataProgramm.dirAppData);
            writeLogFile.dirStart = MetaDataProgramm.dirAppData + "\\UsbPribors.log";

            Application.EnableVisualStyles();
            // шесть аргументов удаленного программирования: действие, папка баз, файл, код прибора, заводской номер, тип
            if (args.Length == 6)
            {
                openDB(args[1]);
                Application.Run(new RemoteProgramming(args[0], args[1], args[2], Convert.ToInt32(args[3]), args[4], Convert.ToInt32(args[5])));
                return;
            }
            MetaDataProgramm.dir = Path.GetFullPath(args.Length > 0 ? args[0] : "db");
            if (args.Length > 2)
            {
                // запуск из системы мониторинга (isDBRaldador): добавить прибор на объект или изменить прибор объекта
                MetaDataProgramm.action = args[1];
                MetaDataProgramm.nummObj = args[2];
                MetaDataProgramm.isDBRaldador = true;
            }
            openDB(MetaDataProgramm.dir);
            Application.Run(new FormMain());
        }

        /// <summary>
        /// Подключения к трем базам папки и версия баз из install.xml (элемент verDB).
        /// Без баз в папке подключения не создаются: прибор программируется по USB и без них.
        /// </summary>
        public static void openDB(string dir)
        {
            if (!File.Exists(dir + "\\Integrity.sar"))
            {
                writeLogFile.write("Нет баз в папке " + dir);
                return;
            }
            DBConnectionManager.connIntegr = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Integrity.sar"));
            DBConnectionManager.connGraph = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Graphical.sar"));
            DBConnectionManager.connArchiv = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Archive.sar"));
            if (File.Exists(dir + "\\install.xml"))
            {
                XElement ver = XDocument.Load(dir + "\\install.xml").Descendants("verDB").FirstOrDefault();
                if (ver != null)
                    MetaDataProgramm.verDB = Convert.ToInt32(ver.Value);
            }
        }
    }
}
