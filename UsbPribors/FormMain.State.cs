using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dllWorkPort;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Раздел "Состояние": блоки состояния прибора (fillQueueReadEntity "stateGenParamm",
    /// "stateLineParamm", "stateKommGSMParamm", "stateLineRR") в таблицах каталогов _arrFieldState*,
    /// чтение по кнопке и раз в 3 секунды, пока включено автообновление (isAutoUpdate.State), и часы
    /// прибора: чтение (fillQueueReadEntityDateTime, ответ - BCD, OtherProcedure.ConvertByteToDateTime)
    /// и установка по часам компьютера (fillQueueWriteEntityWriteDateTime).
    /// Раскладки блоков состояния код приборов не описывает: поле каталога - байт блоков по порядку;
    /// у зон и радиоустройств запись на каждый элемент - столько байт, сколько полей в каталоге.
    /// </summary>
    public partial class FormMain
    {
        /// <summary> Прочитанные блоки состояния: блок n с (n-1)*16 </summary>
        public byte[] stateData;
        /// <summary> Первый и последний блок, которые читает каждая часть состояния </summary>
        Dictionary<string, int[]> stateBlocks = new Dictionary<string, int[]>();
        /// <summary> Время прибора, прочитанное последним </summary>
        public string clockText = "";
        Timer timerState = new Timer { Interval = 3000 };
        /// <summary> Обмен раздела ("state", "clock", "journal", ...): задан до покетов, actionRW - после них </summary>
        string service = "";

        partial void initState()
        {
            sections["State"] = stateView;
            wp.GetPocket += state_GetPocket;
            exchangeEnd += action =>
            {
                service = "";
                if (action == "state")
                    labelState.Text = "Состояние прочитано";
                if (action == "clock")
                    labelState.Text = "Время установлено";
            };
            timerState.Tick += (s, e) =>
            {
                if (pribor == null)
                    MetaDataProgramm.isAutoUpdate = isAutoUpdate.None;
                else if (MetaDataProgramm.isAutoUpdate == isAutoUpdate.State && actionRW == "")
                    readState();
            };
            timerState.Start();
        }

        /// <summary> Обмен не чтения и не записи конфигурации: свой текст в строке состояния </summary>
        void startService(string action, string text, Action fill)
        {
            if (actionRW != "")
                return;
            service = action;
            startExchange(action, fill);
            if (actionRW == action)
                labelState.Text = text;
        }

        public void readState()
        {
            startService("state", "Чтение состояния", () =>
            {
                stateData = new byte[0x100 * 16];
                foreach (string part in new string[] { "stateGenParamm", "stateLineParamm", "stateKommGSMParamm", "stateLineRR" })
                    stateBlocks[part] = queueBlocks(part);
                pribor.fillQueueReadEntityDateTime();
            });
        }

        /// <summary> Время компьютера - в прибор, затем чтение его часов </summary>
        public void writeClock()
        {
            DateTime now = DateTime.Now;
            startService("clock", "Установка времени", () =>
            {
                pribor.fillQueueWriteEntityWriteDateTime(now.Second, now.Minute, now.Hour, now.Day, now.Month, now.Year, now.DayOfWeek);
                pribor.fillQueueReadEntityDateTime();
            });
        }

        /// <summary>
        /// Покеты части состояния - в очередь порта (прибор ставит их в MetaDataProgramm.wp, здесь -
        /// в отдельную очередь, чтобы узнать их блоки); возвращает первый и последний блок
        /// </summary>
        int[] queueBlocks(string part)
        {
            WorkPort parts = MetaDataProgramm.wp = new WorkPort();
            try
            {
                pribor.fillQueueReadEntity(part);
            }
            finally
            {
                MetaDataProgramm.wp = wp;
            }
            int[] range = { int.MaxValue, 0 };
            foreach (ObjPockets p in parts._queue)
            {
                int block = p.pocket[4] << 8 | p.pocket[5];
                range[0] = Math.Min(range[0], block);
                range[1] = Math.Max(range[1], block + (p.pocket[1] == 0xFF ? 1 : p.pocket[1]) - 1);
                wp.AddPocketWrite(p.pocket);
            }
            return range;
        }

        /// <summary> Поток порта: блоки состояния - в stateData, ответ часов - в clockText </summary>
        void state_GetPocket(object source, byte[] pock, bool isConnect)
        {
            if (pock.Length < 7)
                return;
            int position = ((pock[4] << 8 | pock[5]) - 1) * 16;
            if (service == "state" && pock[2] == 0x3D && position >= 0 && position + pock.Length - 7 <= stateData.Length)
                Array.Copy(pock, 6, stateData, position, pock.Length - 7);
            if (pock[2] == 0x3F && (pock[5] == 0x34 || pock[5] == 0x44) && pock.Length > 12)
            {
                try
                {
                    byte[] time = new byte[6];
                    Array.Copy(pock, 6, time, 0, 6);
                    clockText = OtherProcedure.ConvertByteToDateTime(time).ToString("dd.MM.yyyy HH:mm:ss");
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                    clockText = BitConverter.ToString(pock, 6, 6);
                }
            }
        }

        Control stateView()
        {
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Button read = new Button { Name = "buttonReadState", Text = "Прочитать состояние", AutoSize = true };
            read.Click += (s, e) => readState();
            CheckBox auto = new CheckBox { Name = "checkAutoUpdate", Text = "Автообновление", AutoSize = true, Checked = MetaDataProgramm.isAutoUpdate == isAutoUpdate.State };
            auto.CheckedChanged += (s, e) =>
            {
                MetaDataProgramm.isAutoUpdate = auto.Checked ? isAutoUpdate.State : isAutoUpdate.None;
                showMenu();
            };
            Label clock = new Label { Name = "labelClock", Text = "Время прибора: " + clockText, AutoSize = true, Padding = new Padding(10, 6, 0, 0) };
            Button setClock = new Button { Name = "buttonSetClock", Text = "Установить время компьютера", AutoSize = true };
            setClock.Click += (s, e) => writeClock();
            tools.Controls.AddRange(new Control[] { read, auto, clock, setClock });

            TableLayoutPanel grids = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            grids.Controls.Add(stateGrid("DGVStateFailure", pribor._arrFieldStateFailure, "stateGenParamm", true));
            grids.Controls.Add(stateGrid("DGVStateKomm", pribor._arrFieldStateKomm, "stateKommGSMParamm", true));
            grids.Controls.Add(stateGrid("DGVStateLine", pribor._arrFieldStateLine, "stateLineParamm", false));
            grids.Controls.Add(stateGrid("DGVStateDevice", pribor._arrFieldStateDevice, "stateLineRR", false));
            for (int i = 0; i < 4; i++)
                grids.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            Panel view = new Panel();
            view.Controls.Add(grids);
            view.Controls.Add(tools);
            return view;
        }

        /// <summary>
        /// Таблица каталога: поля строками (прибор, коммуникатор) или колонками, по записи на строку
        /// </summary>
        DataGridView stateGrid(string name, List<arrFieldObj> fields, string part, bool fieldsInRows)
        {
            if (fields == null)
                fields = new List<arrFieldObj>();
            byte[] data = new byte[0];
            int[] range;
            if (stateData != null && stateBlocks.TryGetValue(part, out range) && range[0] <= range[1])
            {
                data = new byte[(range[1] - range[0] + 1) * 16];
                Array.Copy(stateData, (range[0] - 1) * 16, data, 0, data.Length);
            }
            DataGridView g = new DataGridView { Name = name, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            g.Columns.Add("name", fieldsInRows ? "Параметр" : "№");
            if (fieldsInRows)
            {
                g.Columns[0].Width = 250;
                g.Columns.Add("value", "Значение");
                for (int k = 0; k < fields.Count; k++)
                    g.Rows.Add(fields[k]._name, k < data.Length ? data[k].ToString() : "");
                return g;
            }
            foreach (arrFieldObj f in fields)
            {
                int width;
                int c = g.Columns.Add("c" + g.Columns.Count, f._name);
                if (int.TryParse(f._Value, out width))
                {
                    g.Columns[c].Width = Math.Max(width, 20);
                    g.Columns[c].Visible = width != 0;
                }
            }
            for (int r = 0; fields.Count != 0 && r < data.Length / fields.Count; r++)
            {
                DataGridViewRow row = g.Rows[g.Rows.Add()];
                row.Cells[0].Value = r + 1;
                for (int k = 0; k < fields.Count; k++)
                    row.Cells[k + 1].Value = data[r * fields.Count + k];
            }
            return g;
        }
    }
}
