using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dllWorkPort;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Главное окно: ищет прибор на портах (WorkPort), создает его класс, показывает меню прибора,
    /// разделы настроек, чтение и запись. Части окна - в своих файлах: FormMain.Exchange.cs (обмен
    /// с прибором), FormMain.Sections.cs (разделы настроек); другие разделы добавляют свои файлы,
    /// реализуя init-методы ниже и записывая свои разделы в sections.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary> Подключенный прибор (null - прибора нет) </summary>
        public Pribor pribor;
        /// <summary> Ответ прибора на опознание ("пустой покет"): режим, версии, номер, тип </summary>
        public byte[] pocketNull = new byte[23];
        /// <summary> Имя текущего раздела для enabledButtonMenu ("FormPribor", "Zone", ...) </summary>
        public string nameForm = "FormPribor";
        /// <summary> Построение вида раздела по имени раздела </summary>
        public Dictionary<string, Func<Control>> sections = new Dictionary<string, Func<Control>>();

        /// <summary> Кнопки меню приборов (ключ в Tag) и имена разделов, которые они открывают </summary>
        static readonly Dictionary<string, string> formNames = new Dictionary<string, string> {
            { "pr", "FormPribor" }, { "zn", "Zone" }, { "ky", "Key" }, { "pt", "Partition" },
            { "kmGT", "KommGT" }, { "kmGE", "KommGE" }, { "kmIP", "KommIP" }, { "kmWiFi", "KommWiFi" }, { "km0000", "Komm" },
            { "st", "State" }, { "jl", "Journal" }, { "sl", "Schedule" }, { "ws", "Soft" } };
        /// <summary> Подписи кнопок меню: картинок кнопок (Tag.name2) нет, вместо них пустые </summary>
        static readonly Dictionary<string, string> captions = new Dictionary<string, string> {
            { "pr", "Прибор" }, { "zn", "Зоны" }, { "ky", "Ключи" }, { "pt", "Разделы" },
            { "kmGT", "Коммуникатор GT" }, { "kmGE", "Коммуникатор GE" }, { "kmIP", "Коммуникатор IP" }, { "kmWiFi", "Коммуникатор Wi-Fi" }, { "km0000", "Коммуникатор" },
            { "st", "Состояние" }, { "jl", "Журнал" }, { "sl", "Расписания" }, { "ws", "Обновление ПО" } };

        public WorkPort wp;
        public FlowLayoutPanel panelMenu;
        public Panel panelSection;
        public ToolStrip toolRW;
        public ToolStripProgressBar progressBar;
        public ToolStripLabel labelPribor;
        public ToolStripLabel labelState;
        ImageList imagesMenu = new ImageList();

        public FormMain()
        {
            Text = "UsbPribors";
            Size = new Size(1000, 650);
            panelSection = new Panel { Dock = DockStyle.Fill, Name = "panelSection" };
            panelMenu = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 170, FlowDirection = FlowDirection.TopDown, WrapContents = false, Name = "panelMenu" };
            toolRW = new ToolStrip { Name = "toolRW" };
            progressBar = new ToolStripProgressBar();
            labelPribor = new ToolStripLabel("Прибор не подключен");
            labelState = new ToolStripStatusLabel();
            toolRW.Items.Add(labelPribor);
            toolRW.Items.Add(new ToolStripSeparator());
            StatusStrip status = new StatusStrip();
            status.Items.Add(progressBar);
            status.Items.Add(labelState);
            Controls.Add(panelSection);
            Controls.Add(panelMenu);
            Controls.Add(toolRW);
            Controls.Add(status);

            // порт: опознание прибора - чтение блока 0, прибор отвечает покетом 0x23
            MetaDataProgramm.wp = wp = new WorkPort();
            wp._arrConnect = new List<byte[]> { new sendQueryPocket(0).pocket };
            wp.Connect += wp_Connect;
            wp.DisConnect += wp_DisConnect;
            wp.GetPocket += wp_GetPocket;
            wp.LastPocket += wp_LastPocket;
            Shown += (s, e) => wp.StartThread();
            FormClosing += (s, e) => wp.StopThread();

            initExchange();
            initSettings();
            initState();
            initJournal();
            initSchedule();
            initDevices();
            initDatabase();
            initSoft();
        }

        // части окна в своих файлах: состояние, журнал, расписания, радиоустройства и ключи, база, ПО
        partial void initState();
        partial void initJournal();
        partial void initSchedule();
        partial void initDevices();
        partial void initDatabase();
        partial void initSoft();

        /// <summary> Вызов в потоке окна из потока порта; после закрытия окна - ничего </summary>
        void inForm(Action action)
        {
            try
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(action);
            }
            catch (Exception ex)
            {
                writeLogFile.writeException(ex);
            }
        }

        void wp_Connect(object source, bool isConnect, string port, byte[] resPockets, string nameThread)
        {
            inForm(() => connectPribor(port, resPockets));
        }

        void wp_DisConnect(object source, bool isConnect, bool isError)
        {
            if (MetaDataProgramm.isConnect)
                inForm(disconnectPribor);
        }

        /// <summary>
        /// Прибор ответил на опознание: байты 6-9 - заводской номер, 10 - тип (номер в списке ниже, с 1),
        /// 11 - число зон, 12 и 15 - версия, 13 - режим (modeWorkPribor), 16 - коммуникатор (0 нет, 1 GT, 2 GE),
        /// 17 - версия протокола коммуникатора GE (versProtokolModem).
        /// </summary>
        void connectPribor(string port, byte[] res)
        {
            if (pribor != null || res.Length < 18)
                return;
            pocketNull = res;
            MetaDataProgramm.isConnect = true;
            MetaDataProgramm.isReadConf = false;
            MetaDataProgramm.modePribor = (modeWorkPribor)res[13];
            MetaDataProgramm.versHW1 = res[12];
            MetaDataProgramm.versHW2 = res[15];
            MetaDataProgramm.versProtokolModem = res[17];
            byte[] serial = new byte[4];
            Array.Copy(res, 6, serial, 0, 4);
            MetaDataProgramm.identificatorPribor.setIdentif(serial);
            int identif = MetaDataProgramm.identificatorPribor.identifPriborInt;
            int countZone = res[11];
            Pribor pr;
            switch (res[10])
            {
                case 1: wp._typePribor = enumTypePribor.GranitRele; pr = new GranitNew(identif, countZone, -1); break;
                case 2: wp._typePribor = enumTypePribor.GranitNewAuto; pr = new GranitNewAuto(identif, countZone, -1); break;
                case 3: wp._typePribor = enumTypePribor.GranitNewLav; pr = new GranitNewLav(identif, countZone, -1); break;
                case 4: wp._typePribor = enumTypePribor.GL; pr = new GL(identif, countZone, -1); break;
                case 5: wp._typePribor = enumTypePribor.GranitAuto; pr = new GAuto(identif, countZone, -1); break;
                case 6: wp._typePribor = enumTypePribor.GranitLav; pr = new GLav(identif, countZone, -1); break;
                case 7: wp._typePribor = enumTypePribor.COBALT; pr = new Cobalt(identif, countZone, -1); break;
                case 8: wp._typePribor = enumTypePribor.EPP; pr = new ExpressPowerPro(identif, countZone, -1); break;
                case 9: wp._typePribor = enumTypePribor.ModemGTIPMassStorage; pr = new ModemGtIp(identif, countZone, -1); break;
                default:
                    labelPribor.Text = "Неизвестный прибор (" + res[10] + ") на " + port;
                    return;
            }
            string[] komm = { "no", "GT", "GE" };
            string k = res[16] < komm.Length ? komm[res[16]] : "no";
            pr._listKomm.Add(new NN(k, k));
            pr._listKomm.Add(new NN("no", "no"));
            // коммуникатор, что опознан у прибора: GL читает его настройки, только пока он тот же
            pr._oldTypeModem = k;
            pr.initPribor();
            pr._arrButtonRW();
            pribor = pr;
            pribor.connectPock();

            string name = MetaDataProgramm.getNamePribor(ConvertTypePribor.getTypePribor(countZone));
            MetaDataProgramm.namePriborDisplay = getTypePriborKomm.getDisplayNamePribor(name == "" ? pr.GetType().Name : name, countZone, pr._listKomm, true);
            labelPribor.Text = MetaDataProgramm.namePriborDisplay + " № " + MetaDataProgramm.identificatorPribor.identifPriborString + " (" + port + ")";
            nameForm = "FormPribor";
            showButtonsRW();
            showMenu();
            showSection();
        }

        /// <summary> Прибор отключен: окно без прибора </summary>
        void disconnectPribor()
        {
            endExchangeByDisconnect();
            MetaDataProgramm.isConnect = false;
            MetaDataProgramm.isReadConf = false;
            pribor = null;
            labelPribor.Text = "Прибор не подключен";
            showButtonsRW();
            showMenu();
            showSection();
        }

        /// <summary>
        /// Меню прибора: видимость и картинки кнопок задает enabledButtonMenu по текущему разделу
        /// </summary>
        public void showMenu()
        {
            panelMenu.Controls.Clear();
            if (pribor == null || pribor._arrButtons == null)
                return;
            pribor.enabledButtonMenu(MetaDataProgramm.isAutoUpdate, pocketNull, wp._countQueue, nameForm);
            foreach (LinkLabel link in pribor._arrButtons)
            {
                NN nn = (NN)link.Tag;
                if (link.Text == "")
                {
                    link.Text = captions.ContainsKey(nn.name) ? captions[nn.name] : nn.name;
                    link.Width = panelMenu.Width - 10;
                    link.ImageAlign = ContentAlignment.MiddleRight;
                    link.TextAlign = ContentAlignment.MiddleLeft;
                    link.LinkClicked += (s, e) => selectMenu(((NN)((LinkLabel)s).Tag).name);
                }
                if (nn.name2 != "" && !imagesMenu.Images.ContainsKey(nn.name2))
                    imagesMenu.Images.Add(nn.name2, new Bitmap(16, 16));
                link.ImageList = imagesMenu;
                link.ImageKey = nn.name2;
                link.Font = new Font(link.Font, nn.name2.EndsWith("Curr") ? FontStyle.Bold : FontStyle.Regular);
                panelMenu.Controls.Add(link);
            }
        }

        /// <summary> Переход в раздел по кнопке меню (ключ кнопки: "pr", "zn", "ky", ...) </summary>
        public void selectMenu(string key)
        {
            nameForm = formNames.ContainsKey(key) ? formNames[key] : key;
            showMenu();
            showSection();
        }

        /// <summary> Вид текущего раздела; без прибора или раздела - пусто </summary>
        public void showSection()
        {
            panelSection.Controls.Clear();
            if (pribor == null)
                return;
            string key = sections.ContainsKey(nameForm) ? nameForm : nameForm.StartsWith("Komm") ? "Komm" : nameForm;
            if (!sections.ContainsKey(key))
                return;
            Control view = sections[key]();
            if (view != null)
            {
                view.Dock = DockStyle.Fill;
                panelSection.Controls.Add(view);
            }
        }
    }
}
