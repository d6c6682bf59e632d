using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UsbPribors
{
    /// <summary>
    /// Радиоустройства и ключи: кнопки команд прибору рядом с таблицами разделов "Zone" и "Key".
    /// Радиоустройство зоны: обучение (modeWriteRR, "trainingDevice" - регистр обучения 0x37 дает
    /// тип и номер услышанного устройства), добавление, удаление (fillQueueWriteEntityAddDev/DelDev,
    /// затем чтение "changeKommRR" и "Device" - таблица радиоустройств прибора), сброс
    /// (fillQueueWriteEntityResetDev). Ключ у считывателя: добавить в свободный ключ ("addKey"),
    /// найти среди ключей прибора ("findKey"), очистить буфер ("clearBuffKey").
    /// Итог команды - в строке состояния, когда обмен кончился.
    /// </summary>
    public partial class FormMain
    {
        /// <summary> Итог команды из раздела: по концу обмена, с ответами прибора на нее </summary>
        Action<List<byte[]>> afterJob;
        Pribor jobPribor;
        List<byte[]> jobReplies = new List<byte[]>();
        /// <summary> Зона и тип радиоустройства для команд (сохраняются, пока раздел строится заново) </summary>
        int zoneRR = 1;
        int typeRR = -1;

        partial void initDevices()
        {
            wp.GetPocket += (s, pock, isConnect) => { if (afterJob != null && pock[2] != 0x64) lock (jobReplies) jobReplies.Add(pock); };
            // после обработчика окна: обмен уже завершен
            wp.LastPocket += s => { if (afterJob != null && wp._countQueue == 0) inForm(endJob); };
            Func<Control> zone = sections["Zone"], key = sections["Key"];
            sections["Zone"] = () => withDevices(zone());
            sections["Key"] = () => withKeys(key());
            initBackup();
        }

        /// <summary> Команда прибору: покеты - в очередь обмена (как чтение и запись), итог - done </summary>
        void startJob(string action, Action fill, Action<List<byte[]>> done)
        {
            if (pribor == null || actionRW != "")
                return;
            bool failed = false;
            lock (jobReplies)
                jobReplies.Clear();
            jobPribor = pribor;
            afterJob = done;
            startExchange(action, () => { try { fill(); } catch { failed = true; throw; } });
            if (failed)
                afterJob = null;
            else if (actionRW == "")
                endJob();
        }

        void endJob()
        {
            Action<List<byte[]>> done = afterJob;
            if (done == null || actionRW != "")
                return;
            afterJob = null;
            if (pribor != jobPribor)
                return;
            List<byte[]> replies;
            lock (jobReplies)
                replies = new List<byte[]>(jobReplies);
            done(replies);
        }

        static Button button(string text, Action click)
        {
            Button b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => click();
            return b;
        }

        /// <summary> Под таблицей зон: зона, тип, команды и радиоустройства, записанные в приборе </summary>
        Control withDevices(Control zones)
        {
            if (zones == null)
                return null;
            SplitContainer split = new SplitContainer { Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(zones);
            NumericUpDown zone = new NumericUpDown { Name = "zoneRR", Minimum = 1, Maximum = Math.Max(1, pribor._arrLineIN.Count), Width = 60 };
            zone.Value = Math.Min(zone.Maximum, zoneRR);
            zone.ValueChanged += (s, e) => zoneRR = (int)zone.Value;
            ComboBox type = new ComboBox { Name = "typeRR", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
            foreach (TypeDevice td in pribor._arrTypeDevice)
                type.Items.Add(td._nameDevice);
            int index = pribor._arrTypeDevice.FindIndex(td => td._typeDevice == typeRR);
            type.SelectedIndex = index != -1 ? index : type.Items.Count != 0 ? 0 : -1;
            typeRR = type.SelectedIndex != -1 ? pribor._arrTypeDevice[type.SelectedIndex]._typeDevice : -1;
            type.SelectedIndexChanged += (s, e) => typeRR = pribor._arrTypeDevice[type.SelectedIndex]._typeDevice;
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.AddRange(new Control[] { new Label { Text = "Зона", AutoSize = true, Anchor = AnchorStyles.Left }, zone, type,
                button("Обучение", learnDevice), button("Добавить", addDevice), button("Удалить", delDevice), button("Сбросить", resetDevice) });
            split.Panel2.Controls.Add(createGrid("DGVRR", new List<arrFieldObj> {
                new arrFieldObj(null, 0, "nummLine", "Зона", "60"), new arrFieldObj(null, 0, "nameDevice", "Радиоустройство", "260"),
                new arrFieldObj(null, 0, "addressDevice", "Адрес", "60") }, pribor._arrRR.FindAll(r => r._typeDevice != -1), false, true));
            split.Panel2.Controls.Add(tools);
            return split;
        }

        /// <summary>
        /// Обучение: прибор ждет радиоустройство зоны (_waitNumberDevice); в регистре обучения 0x37
        /// - услышанное устройство: тип (байт 13 ответа) и номер (байты 16-21), как в покете добавления
        /// </summary>
        public void learnDevice()
        {
            startJob("devices", () =>
            {
                pribor._waitNumberDevice = zoneRR;
                pribor.fillQueueWriteEntity("modeWriteRR", pocketNull, dataSettings);
                pribor.fillQueueReadEntity("trainingDevice");
            }, replies =>
            {
                byte[] reg = replies.FindLast(p => p[2] == 0x3D && p[5] == 0x37 && p.Length >= 23);
                TypeDevice td = reg == null ? null : pribor._arrTypeDevice.Find(t => t._typeDevice == reg[13]);
                if (td == null)
                {
                    labelState.Text = "Радиоустройство не обнаружено";
                    return;
                }
                pribor._settDev = new settDevice();
                Array.Copy(reg, 16, pribor._settDev._settDev, 0, 6);
                typeRR = td._typeDevice;
                showSection();
                labelState.Text = "Обнаружено: " + td._nameDevice + " № " + BitConverter.ToString(pribor._settDev._settDev);
            });
        }

        public void addDevice()
        {
            changeDevices(() =>
            {
                pribor.fillQueueWriteEntityAddDev(typeRR, zoneRR, -1);
                pribor.fillQueueWriteEntity("modeNoWriteRR", pocketNull, dataSettings);
            }, "Радиоустройство добавлено в зону " + zoneRR);
        }

        public void delDevice()
        {
            changeDevices(() => pribor.fillQueueWriteEntityDelDev(zoneRR), "Радиоустройство зоны " + zoneRR + " удалено");
        }

        public void resetDevice()
        {
            startJob("devices", () =>
            {
                pribor._waitNumberDevice = zoneRR;
                pribor.fillQueueWriteEntityResetDev(zoneRR);
            }, replies => labelState.Text = "Радиоустройство зоны " + zoneRR + " сброшено");
        }

        /// <summary>
        /// Команда, затем чтение радиоустройств прибора, как чтение конфигурации: прочитанные блоки
        /// ложатся в образ с правками полей, образ снова разбирается в поля
        /// </summary>
        void changeDevices(Action command, string message)
        {
            startJob("read", () =>
            {
                byte[] image = pribor.convertFieldInByte(dataSettings);
                readBuffer = new byte[0x10008 * 16];
                Array.Copy(image, readBuffer, image.Length);
                readLength = image.Length;
                command();
                pribor.fillQueueReadEntity("changeKommRR");
                pribor.fillQueueReadEntity("Device");
            }, replies => labelState.Text = message);
        }

        /// <summary> Над таблицей ключей: команды ключа у считывателя </summary>
        Control withKeys(Control keys)
        {
            if (keys == null)
                return null;
            Panel panel = new Panel();
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.AddRange(new Control[] { button("Добавить ключ", addKey), button("Найти ключ", findKey), button("Очистить буфер ключа", clearBuffKey) });
            panel.Controls.Add(keys);
            panel.Controls.Add(tools);
            return panel;
        }

        /// <summary> Код ключа у считывателя: 7 байт с 6-го байта ответа; пустой буфер - null </summary>
        static byte[] keyCode(byte[] reply)
        {
            if (reply == null || reply.Length < 14)
                return null;
            byte[] code = new byte[7];
            Array.Copy(reply, 6, code, 0, 7);
            return Array.Exists(code, b => b != 0 && b != 0xFF) ? code : null;
        }

        /// <summary> Ключ у считывателя - в первый свободный ключ прибора, ключом охраны раздела 1 </summary>
        public void addKey()
        {
            startJob("keys", () => pribor.fillQueueReadEntity("addKey"), replies =>
            {
                byte[] code = keyCode(replies.FindLast(p => p[2] == 0x3F || p[2] == 0x3D));
                Key key = pribor._arrKey.Find(k => k._tma == -1);
                if (code == null)
                    labelState.Text = "Ключ не поднесен к считывателю";
                else if (key == null)
                    labelState.Text = "Нет свободного ключа";
                else
                {
                    // запись ключа в памяти прибора: код, тип (ключ охраны), раздел
                    byte[] b = new byte[16];
                    Array.Copy(code, b, 7);
                    b[7] = 1;
                    b[15] = 1;
                    pribor.arrPriborInByteKey(b, key);
                    showSection();
                    labelState.Text = "Ключ " + key._nummKey + " добавлен: " + key._tmk;
                }
            });
        }

        /// <summary> Прибор ищет ключ у считывателя среди своих ключей: номер ключа в байте 13 ответа </summary>
        public void findKey()
        {
            startJob("keys", () => pribor.fillQueueReadEntity("findKey"), replies =>
            {
                byte[] reply = replies.FindLast(p => p[2] == 0x3F && p[5] == 0x2E);
                if (keyCode(reply) == null)
                    labelState.Text = "Ключ не поднесен к считывателю";
                else if (reply[13] == 0)
                    labelState.Text = "Ключ не найден";
                else
                {
                    Control[] grid = panelSection.Controls.Find("DGVKey", true);
                    if (grid.Length != 0 && reply[13] <= ((DataGridView)grid[0]).RowCount)
                        ((DataGridView)grid[0]).CurrentCell = ((DataGridView)grid[0]).Rows[reply[13] - 1].Cells[0];
                    labelState.Text = "Ключ найден: № " + reply[13];
                }
            });
        }

        public void clearBuffKey()
        {
            startJob("keys", () => pribor.fillQueueReadEntity("clearBuffKey"), replies => labelState.Text = "Буфер ключа очищен");
        }
    }
}
