/*
 * Drives the UsbPribors program through its static state and its main window. The static
 * constructor gives the settings folder a fresh temporary directory. Databases builds Integrity,
 * Archive and Graphical from scripts and opens them through Program.openDB. OpenDatabases also
 * sets the launch action, object number and flag as a launch from the monitoring system does, and
 * CloseDatabases resets them in finally. Panel builds a device as loading from the database does,
 * and SaveFromWindow reads a Cobalt image in the window and saves it. The tests check saved
 * channels and link rows, the rows a saved panel produces, and reloading by code.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Главное окно с базами (запуск "add/edit" из системы мониторинга) рядом с заглушкой
    // прибора: прочитанный Кобальт сохраняется в таблицы базы, загруженный по коду без прибора
    // показывает те же значения
    public partial class StartWindowTests
    {
        // окна тестов хранят sett.xml (FormMain.Database.cs) в своей папке
        static StartWindowTests()
        {
            // The GUID makes the folder unique, so a sett.xml left by another run is not picked
            // up. A static constructor runs once, before the first test of the class.
            MetaDataProgramm.dirAppData = Path.Combine(Path.GetTempPath(), "usbpribors-" + Guid.NewGuid());
            Directory.CreateDirectory(MetaDataProgramm.dirAppData);
        }

        /// <summary> Базы со схемой и начальными данными, открытые как в Program.Main (Program.openDB) </summary>
        static string Databases()
        {
            // The arguments are script and file pairs, and the seed script fills Integrity.sar
            // after its schema.
            string dir = UsbPriborsDatabaseTests.CreateDatabases("UsbPribors/sql/Integrity.sql", "Integrity.sar", "UsbPribors/sql/Integrity-seed.sql", "Integrity.sar",
                "UsbPribors/sql/Archive.sql", "Archive.sar", "UsbPribors/sql/Graphical.sql", "Graphical.sar");
            // install.xml is placed in the same folder that openDB is given.
            File.Copy(Path.Combine(Root(), "UsbPribors/sql/install.xml"), Path.Combine(dir, "install.xml"));
            // openDB is reached by reflection on the type named UsbPribors.Program and invoked as
            // a static method whose only argument is the folder.
            typeof(FormMain).Assembly.GetType("UsbPribors.Program").GetMethod("openDB").Invoke(null, new object[] { dir });
            return dir;
        }

        /// <summary> Запуск из системы мониторинга: "папка action номер" </summary>
        static void OpenDatabases(string action, string numm)
        {
            Databases();
            // These fields carry the launch arguments, and true for isDBRaldador marks the run as
            // started from the monitoring system.
            MetaDataProgramm.action = action;
            MetaDataProgramm.nummObj = numm;
            MetaDataProgramm.isDBRaldador = true;
        }

        static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Pribors.sln"))) root = Path.GetDirectoryName(root);
            return root;
        }

        static void CloseDatabases()
        {
            // The chained assignment sets both fields to an empty string.
            MetaDataProgramm.action = MetaDataProgramm.nummObj = "";
            MetaDataProgramm.isDBRaldador = false;
        }

        static int Count(string sql)
        {
            // Only the first cell of the first row is read, so the query must return a single
            // count.
            return Convert.ToInt32(Func.SelectDb(DBConnectionManager.connIntegr, sql)[0][0]);
        }

        /// <summary> Кобальт с ключом 11-22-...-77 (тип 1), автовозвратом и интервалом тестовых сообщений 2 </summary>
        static string CobaltImage()
        {
            string file = Path.GetTempFileName();
            // The image is 67*16 = 1072 zero bytes apart from those written below. Its file is a
            // temporary file handed to Start.
            byte[] image = new byte[67 * 16];
            image[17] = 0x20;
            image[18] = 2;
            new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 1, 1 }.CopyTo(image, 28);
            File.WriteAllBytes(file, image);
            return file;
        }

        /// <summary> Окно с прибором на связи: чтение и "Сохранить в базу"; код прибора в базе </summary>
        int SaveFromWindow(string link)
        {
            // Each test that calls this passes its own port path with a fresh image file.
            Start("Cobalt", link, CobaltImage());
            Read();
            form.buttonSaveDB.PerformClick();
            Assert.StartsWith("Прибор сохранен в базу", form.labelState.Text);
            // After a successful save, _idPribor holds the code the device was saved under.
            return form.pribor._idPribor;
        }

        string[] GeneralValues()
        {
            // With searchAll set to true, Find looks through nested controls, and Single fails if
            // the grid is missing or found twice.
            DataGridView g = (DataGridView)form.panelSection.Controls.Find("DGVGenParamm", true).Single();
            // Each row becomes "name=value" from its first two cells, so the lists can be checked
            // with Contains or compared whole.
            return g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray();
        }

        /// <summary> Прибор, собранный как в FormMain.loadPriborDB, с кодом в базе и коммуникатором </summary>
        internal static Pribor Panel(Type type, int idPribor, string komm)
        {
            // The type's constructor receives 0, 8 and the database code as its three arguments.
            Pribor pr = (Pribor)Activator.CreateInstance(type, 0, 8, idPribor);
            // The given communicator goes first in the list and "no" second.
            pr._listKomm.Add(new NN(komm, komm));
            pr._listKomm.Add(new NN("no", "no"));
            pr.initPribor();
            return pr;
        }

        [Fact]
        public void ModemSavedAgainWithOneSimKeepsOnlyFirstChannel()
        {
            Databases();
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into ГОРОД(НАИМЕНОВАНИЕ, [Default]) values ('Москва', true)");
            // модем GSM типа 8: GAuto (createPriborDB) и GL (PriborAuto)
            Pribor[] panels = { Panel(typeof(GAuto), 11, "GT"), Panel(typeof(GL), 12, "GT") };
            // The two device types are written by different methods, and the same index selects a
            // panel and its writer.
            Action<Pribor>[] write = { p => p.kommAutoWriteDB(), p => ((PriborAuto)p).kommWriteDB(0) };
            for (int i = 0; i < panels.Length; i++)
            {
                // Each panel is written twice, first with two SIM cards and then with one. One
                // channel afterwards shows that the second write dropped the second SIM's channel.
                foreach (int sims in new[] { 2, 1 })
                {
                    ((ModemGSM)panels[i]._arrModem[0])._countSIM = sims;
                    write[i](panels[i]);
                }
                Assert.Equal(1, Count("select Count(*) from КАНАЛ inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where КОД_ПРИБОРА = " + panels[i]._idPribor));
            }
        }

        [Fact]
        public void CommunicatorIsLoadedFromItsOwnRows()
        {
            Databases();
            // коммуникатор GE: канал LAN (тип 3, номер 2), канала Wi-Fi (тип 3, номер 1) нет
            Pribor ge = Panel(typeof(GL), 21, "GE");
            // zeroblob(600) fills ДАННЫЕ with a 600-byte blob of zeros.
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into МОДЕМ(КОД_МОДЕМА, КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, НОМЕР_МОДЕМА, ДАННЫЕ) values (21, 21, 6, 1, zeroblob(600))");
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, НОМЕР, ТЕЛЕФОН) values (21, 3, 2, '10.0.0.5')");
            ge.fillFieldKommInDBGE(0);
            // Skip(2).Take(2) reads only mask entries 2 and 3.
            Assert.Equal(new[] { 0, 1 }, ((ModemV6Lav)ge._arrModem[0])._kommGEMaskChannel.Skip(2).Take(2));
            // модуль прибора Lav без строки МОДЕМ: прибор не загружен
            Pribor lav = Panel(typeof(GLav), 22, "GT");
            // Without a МОДЕМ row for the device, loading throws.
            Assert.ThrowsAny<Exception>(() => lav.fillFieldKommInDBLav(0));
            // модуль Ethernet прибора Lav (МОДЕМ тип 3) со связью с ПЦО, загруженный дважды: связь одна
            Pribor eth = Panel(typeof(GLav), 23, "GT");
            Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН) values (230, 3, '10.0.0.1')");
            // Modem 0 is replaced by an IP module whose destination is channel 230, inserted just
            // above.
            eth._arrModem[0] = new ModemIP(2) { _IPAddressLAN = new byte[] { 10, 0, 0, 23 }, _idDestination = 230 };
            // The modem is written before loading so the link rows exist.
            eth.kommInDBUpdate(0);
            eth.fillFieldKommInDBLav(0);
            // A second load must not add a link row, so the count for channel 230 stays 1.
            eth.fillFieldKommInDBLav(0);
            Assert.Equal(1, Count("select Count(*) from КАНАЛЫ_МОДЕМА where КОД_КАНАЛА_ПОЛУЧАТЕЛЯ = 230"));
        }

        [Fact]
        public void PanelSavedFromWindowIsInDatabaseTables()
        {
            // The launch is "add" for object 1, which the block count below relies on.
            OpenDatabases("add", "1");
            try
            {
                int id = SaveFromWindow("/dev/ttyUSB110");
                DataView pr = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТП, ЗАВОДСКОЙ_НОМЕР, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ from ПРИБОР where КОД_ПРИБОРА = " + id);
                // The type code, factory number and test-message interval come from the device
                // read in the window.
                Assert.Equal(30, Convert.ToInt32(pr[0]["КОД_ТП"]));
                Assert.Equal(0x12345, Convert.ToInt32(pr[0]["ЗАВОДСКОЙ_НОМЕР"]));
                Assert.Equal(12, Convert.ToInt32(pr[0]["ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ"]));
                // A saved panel gives one block on object 1, six zones, one key row and one modem
                // of type 6.
                Assert.Equal(1, Count("select Count(*) from БЛОК where КОД_ОБЪЕКТА = 1 and КОД_ПРИБОРА = " + id));
                Assert.Equal(6, Count("select Count(*) from ЗОНА where КОД_ПРИБОРА = " + id));
                Assert.Equal(1, Count("select Count(*) from КЛЮЧИ where КОД_ПРИБОРА = " + id));
                Assert.Equal(1, Count("select Count(*) from МОДЕМ where КОД_ТИПА_МОДЕМА = 6 and КОД_ПРИБОРА = " + id));
                // журнал администратора и событие постановки на обслуживание объекта 1, статус объекта
                Assert.Equal(1, Convert.ToInt32(Func.SelectDb(DBConnectionManager.connArchiv, "select Count(*) from Journal where B = 6 and C = " + id)[0][0]));
                Assert.Equal(1, Convert.ToInt32(Func.SelectDb(DBConnectionManager.connArchiv, "select Count(*) from СОБЫТИЯ where КОД_СОБЫТИЯ = 94 and КОД_ОБЪЕКТА = 1 and КОД_ПРИБОРА = " + id)[0][0]));
                Assert.NotEqual("", Func.SelectDb(DBConnectionManager.connIntegr, "select ObjectState from ОБЪЕКТ where КОД_ОБЪЕКТА = 1")[0][0].ToString());
            }
            finally
            {
                // The launch fields are reset even when an assert fails.
                CloseDatabases();
            }
        }

        [Fact]
        public void PanelLoadedByItsCodeShowsSavedValuesWithoutDevice()
        {
            OpenDatabases("add", "1");
            try
            {
                int id = SaveFromWindow("/dev/ttyUSB111");
                string[] saved = GeneralValues();
                Assert.Contains("Автовозврат для охранных зон=Да", saved);
                Assert.Contains("Номер объекта=101", saved);
                // The key type is kept to compare with the panel reloaded without a device.
                int typeKey = form.pribor._arrKey[0]._typeKey;
                // блок прибора - на объекте 2, разделы - на объекте 1; у зоны 1 нет данных
                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ОБЪЕКТ(КОД_ОБЪЕКТА, НОМЕР_ОБЪЕКТА, НАИМЕНОВАНИЕ, КОД_ПРЕДПРИЯТИЯ) values (2, 102, 'Офис', 1)");
                Func.UpdateDb(DBConnectionManager.connIntegr, "update БЛОК set КОД_ОБЪЕКТА = 2 where КОД_ПРИБОРА = " + id);
                Func.UpdateDb(DBConnectionManager.connIntegr, "update ЗОНА set ДАННЫЕ = null where НОМЕР_ЗОНЫ = 1 and КОД_ПРИБОРА = " + id);
                // The window is disposed and stand cleared, and then a new FormMain is built
                // directly instead of through Start.
                Dispose();
                stand = null;
                // запуск "edit <код прибора>" без прибора на связи
                MetaDataProgramm.action = "edit";
                MetaDataProgramm.nummObj = id.ToString();
                form = new FormMain();
                form.Show();
                Assert.IsType<Cobalt>(form.pribor);
                // The label marks the device as loaded from the database, with its code.
                Assert.Equal("Кобальт № 00-01-23-45 (из базы, код " + id + ")", form.labelPribor.Text);
                // объект прибора - объект его блока
                Assert.Equal(saved.Select(v => v.Replace("Номер объекта=101", "Номер объекта=102")), GeneralValues());
                Assert.Equal(typeKey, form.pribor._arrKey[0]._typeKey);
                // прибор на связи вытесняет прибор из базы: код и объект - из базы (linkPriborDB)
                Dispose();
                Start("Cobalt", "/dev/ttyUSB112", CobaltImage());
                // The connected device must take over the database code, and the label must lose
                // "из базы".
                Assert.True(Wait(() => form.pribor._idPribor == id && !form.labelPribor.Text.Contains("из базы"), 30));
                // The object number 2 comes from the block in the database, not from the launch
                // number 1.
                Assert.Equal(2, form.pribor._nummObj);
            }
            finally
            {
                CloseDatabases();
            }
        }
    }
}
