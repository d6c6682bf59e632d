using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dllWorkPort;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Обмен с прибором: чтение и запись конфигурации. Покеты ставит в очередь WorkPort сам прибор
    /// (fillQueue); ответ снимает из очереди покет, на который он пришел, ответы на чтение блоков
    /// собираются в образ настроек; последний ответ (LastPocket) завершает обмен.
    /// </summary>
    public partial class FormMain
    {
        /// <summary> Образ настроек прибора: блок n с (n-1)*16, как его разбирает convertArrInField </summary>
        public byte[] dataSettings;
        /// <summary> Текущий обмен: "read", "write" или "" </summary>
        public string actionRW = "";
        /// <summary> Параметры с неверными значениями (getErrorControlField) - отмечены в таблицах </summary>
        public List<errorParamm> errors = new List<errorParamm>();
        public ToolStripButton buttonRead;
        public ToolStripButton buttonWrite;
        byte[] readBuffer;
        int readLength;
        int countQueueStart;
        Timer timerQueue = new Timer { Interval = 200 };
        /// <summary> Конец обмена (имя действия): части окна в своих файлах пишут свой итог </summary>
        public event Action<string> exchangeEnd;

        void initExchange()
        {
            buttonRead = new ToolStripButton("Прочитать") { Name = "ReadUsb" };
            buttonWrite = new ToolStripButton("Записать") { Name = "WriteUSB" };
            buttonRead.Click += (s, e) => readUsb();
            buttonWrite.Click += (s, e) => writeUsb();
            toolRW.Items.Add(buttonRead);
            toolRW.Items.Add(buttonWrite);
            timerQueue.Tick += (s, e) => progressBar.Value = Math.Min(progressBar.Maximum, Math.Max(0, countQueueStart - wp._countQueue));
            showButtonsRW();
        }

        /// <summary> Кнопки чтения и записи - по списку прибора (_arrButtonRW) </summary>
        void showButtonsRW()
        {
            buttonRead.Visible = buttonWrite.Visible = false;
            if (pribor == null)
                return;
            foreach (itemButtonRW b in pribor._listButtonRW)
            {
                if (b._typeButton == enButtonRW.ReadUsb)
                    buttonRead.Visible = b._isVisibleButton;
                if (b._typeButton == enButtonRW.WriteUSB)
                    buttonWrite.Visible = b._isVisibleButton;
            }
            buttonRead.Enabled = actionRW == "";
            buttonWrite.Enabled = actionRW == "" && MetaDataProgramm.isReadConf;
        }

        public void readUsb()
        {
            readBuffer = new byte[0x10008 * 16];
            readLength = 0;
            startExchange("read", () => pribor.fillQueue("read", pocketNull, dataSettings, pribor.createListPartArray()));
        }

        /// <summary> Запись: при неверных значениях они отмечаются, и ничего не пишется </summary>
        public void writeUsb()
        {
            errors = pribor.getErrorControlField();
            if (errors.Count != 0)
            {
                labelState.Text = "Неверные значения: " + string.Join(", ", errors.ConvertAll(e => e._nameParamm).ToArray());
                string grid = errors[0]._nameGrid.ToLower();
                nameForm = grid.StartsWith("dgvkey") ? "Key" : grid.StartsWith("dgvsh") ? "Zone" : "FormPribor";
                showMenu();
                showSection();
                return;
            }
            startExchange("write", () =>
            {
                // образ из полей; короче прочитанного (Кобальт собирает только его начало) - поверх прочитанного
                byte[] image = pribor.convertFieldInByte(dataSettings);
                if (image.Length < dataSettings.Length)
                    Array.Copy(image, dataSettings, image.Length);
                else
                    dataSettings = image;
                pribor.fillQueue("write", pocketNull, dataSettings, pribor.createListPartArray());
            });
        }

        /// <summary>
        /// На время обмена: без тестовых покетов (очередь не очищается) и без разрыва связи по
        /// пустым чтениям (прибор отвечает не сразу)
        /// </summary>
        void holdLink(bool isExchange)
        {
            wp._isIgnoreEmptyBuff = isExchange;
            if (isExchange)
                wp.offTestPockets();
            else
                wp.onTestPockets();
        }

        /// <summary> Покеты обмена - в очередь; ошибка прибора при их сборке - в журнал, очередь пуста </summary>
        void startExchange(string action, Action fill)
        {
            holdLink(true);
            try
            {
                fill();
            }
            catch (Exception ex)
            {
                writeLogFile.writeException(ex);
                wp._queue.Clear();
                holdLink(false);
                readBuffer = null;
                labelState.Text = "Ошибка: " + ex.Message;
                return;
            }
            countQueueStart = Math.Max(1, wp._countQueue);
            progressBar.Maximum = countQueueStart;
            progressBar.Value = 0;
            labelState.Text = action == "read" ? "Чтение конфигурации" : "Запись конфигурации";
            // после постановки покетов: LastPocket до них обмен не завершит; очередь уже пуста - конец
            actionRW = action;
            timerQueue.Start();
            showButtonsRW();
            if (wp._countQueue == 0)
                endExchange(action);
        }

        /// <summary> Поток порта: ответ на покет из головы очереди </summary>
        void wp_GetPocket(object source, byte[] pock, bool isConnect)
        {
            // тестовый покет прибор шлет сам, это не ответ
            if (pock[2] == 0x64)
                return;
            if (wp._queue.Count != 0)
                wp._queue.Dequeue();
            if (pock[2] == 0x23)
                pocketNull = pock;
            else if (pock[2] == 0x3D && readBuffer != null && pock.Length > 7)
            {
                int position = ((pock[4] << 8 | pock[5]) - 1) * 16;
                if (position >= 0)
                {
                    Array.Copy(pock, 6, readBuffer, position, pock.Length - 7);
                    readLength = Math.Max(readLength, position + pock.Length - 7);
                }
            }
        }

        void wp_LastPocket(object source)
        {
            string action = actionRW;
            if (action != "" && wp._countQueue == 0)
                inForm(() => endExchange(action));
        }

        void endExchange(string action)
        {
            if (actionRW != action)
                return;
            timerQueue.Stop();
            progressBar.Value = progressBar.Maximum;
            actionRW = "";
            holdLink(false);
            labelState.Text = "Конфигурация записана";
            if (action == "read")
            {
                dataSettings = new byte[readLength];
                Array.Copy(readBuffer, dataSettings, readLength);
                readBuffer = null;
                errors.Clear();
                try
                {
                    pribor.convertArrInField(dataSettings);
                    MetaDataProgramm.isReadConf = true;
                    labelState.Text = "Конфигурация прочитана";
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                    labelState.Text = "Ошибка разбора конфигурации";
                }
            }
            if (exchangeEnd != null)
                exchangeEnd(action);
            showButtonsRW();
            showMenu();
            showSection();
        }

        /// <summary>
        /// Связь прервана. Запись кончается так: после покета конца записи прибор перезапускается,
        /// WorkPort снимает покет сам и рвет связь.
        /// </summary>
        void endExchangeByDisconnect()
        {
            if (actionRW == "write" && wp._countQueue == 0)
                endExchange("write");
            else if (actionRW != "")
            {
                timerQueue.Stop();
                actionRW = "";
                holdLink(false);
                readBuffer = null;
                labelState.Text = "Связь с прибором прервана";
            }
        }
    }
}
