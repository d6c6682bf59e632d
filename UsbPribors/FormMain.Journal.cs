/*
 * Reads the device event journal for a chosen period and clears it, then shows the result in a
 * grid. readJournal resets the collected list and the border flag, then queues the record-count
 * request. journal_GetPocket runs on the port thread and queues the next request from each reply:
 * first it walks back one record at a time to find the period's left border, then it queues the
 * whole range up to the last record and collects each reply as a JournalItem. When exchangeEnd
 * reports "journal", the collected list becomes the device journal. After "clearJournal", the
 * device journal list is rebuilt with createArrJournal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Раздел "Журнал": чтение журнала за период и его очистка (fillQueueWriteEntity "clearJournal").
    /// Чтение за период: fillQueue("readJournalLastEvent") - число записей прибора (последняя -
    /// перед ним); левая граница периода ищется от последней записи назад по одной
    /// (fillQueueReadEntityLeftBorderJournal), пока время записи не раньше начала периода; затем
    /// записи от границы до последней (fillQueueReadEntityJournal). Ответ на запись: индекс в байтах
    /// 6-9, событие, номер, атрибут, время (сек, мин, час, день, месяц, год - BCD); текст записи -
    /// JournalItem.
    /// </summary>
    public partial class FormMain
    {
        /// <summary> Начало периода журнала </summary>
        public DateTime journalFrom = DateTime.Today.AddMonths(-1);
        /// <summary>
        /// Records collected during the current read. The list is replaced at each read and handed
        /// to pribor._arrJournal when the read ends.
        /// </summary>
        List<JournalItem> journalRead = new List<JournalItem>();
        /// <summary>
        /// Index of the device's last record: the reported record count minus one, so -1 when the
        /// journal is empty.
        /// </summary>
        int journalLast;
        /// <summary>
        /// True while the left border is being searched, so record replies are compared with
        /// journalFrom instead of being stored.
        /// </summary>
        bool isJournalBorder;

        partial void initJournal()
        {
            sections["Journal"] = journalView;
            wp.GetPocket += journal_GetPocket;
            exchangeEnd += action =>
            {
                if (action == "journal")
                {
                    pribor._arrJournal = journalRead;
                    labelState.Text = journalRead.Count == 0 ? "Журнал пуст" : "Журнал прочитан: записей " + journalRead.Count;
                }
                if (action == "clearJournal")
                {
                    pribor.createArrJournal();
                    labelState.Text = "Журнал очищен";
                }
            };
        }

        public void readJournal()
        {
            startService("journal", "Чтение журнала", () =>
            {
                journalRead = new List<JournalItem>();
                isJournalBorder = true;
                pribor.fillQueue("readJournalLastEvent", pocketNull, dataSettings, new List<NV>());
            });
        }

        public void clearJournal()
        {
            startService("clearJournal", "Очистка журнала", () => pribor.fillQueueWriteEntity("clearJournal", pocketNull, dataSettings));
        }

        /// <summary> Поток порта: число записей, поиск левой границы периода, записи журнала </summary>
        void journal_GetPocket(object source, byte[] pock, bool isConnect)
        {
            // Only 0x3F replies of at least 11 bytes are handled, and only while the journal
            // service runs. The index in bytes 6-9 is read before the register is checked.
            if (service != "journal" || pock.Length < 11 || pock[2] != 0x3F)
                return;
            int index = BitConverter.ToInt32(pock, 6);
            // Count reply: with 5 records, journalLast is 4 and the border search starts at record
            // 4. With 0 records, nothing more is queued.
            if (pock[5] == 0x26)
            {
                journalLast = index - 1;
                if (journalLast >= 0)
                    pribor.fillQueueReadEntityLeftBorderJournal(journalLast);
            }
            else if (pock[5] == 0x15 && pock.Length >= 20)
            {
                if (!isJournalBorder)
                {
                    journalRead.Add(new JournalItem(Func.getEventType(pock[10]), index, pock[10], pock[11], pock[12],
                        pock[13].ToString("X2"), pock[14].ToString("X2"), pock[15].ToString("X2"),
                        pock[16].ToString("X2"), pock[17].ToString("X2"), pock[18].ToString("X2"), pribor));
                    return;
                }
                // Border search: the record's time decides whether to step one record further
                // back. A time that cannot be converted counts as outside the period.
                bool inPeriod;
                try
                {
                    byte[] time = new byte[6];
                    Array.Copy(pock, 13, time, 0, 6);
                    inPeriod = OtherProcedure.ConvertByteToDateTime(time) >= journalFrom;
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                    inPeriod = false;
                }
                if (inPeriod && index > 0)
                    pribor.fillQueueReadEntityLeftBorderJournal(index - 1);
                else
                {
                    isJournalBorder = false;
                    // Trace: journalLast is 4, records 4 and 3 are in the period and record 2 is
                    // earlier, so the search stops at 2 and records 3..4 are queued. If record 0
                    // is still in the period, the range starts at 0.
                    pribor.fillQueueReadEntityJournal(inPeriod ? index : index + 1, journalLast);
                }
            }
        }

        Control journalView()
        {
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Label from = new Label { Text = "Период с", AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
            DateTimePicker picker = new DateTimePicker { Name = "pickerJournal", Value = journalFrom };
            // Only the date is kept, so the period starts at midnight of the chosen day.
            picker.ValueChanged += (s, e) => journalFrom = picker.Value.Date;
            Button read = new Button { Name = "buttonReadJournal", Text = "Прочитать журнал", AutoSize = true };
            read.Click += (s, e) => readJournal();
            Button clear = new Button { Name = "buttonClearJournal", Text = "Очистить журнал", AutoSize = true };
            clear.Click += (s, e) => clearJournal();
            tools.Controls.AddRange(new Control[] { from, picker, read, clear });

            DataGridView g = new DataGridView { Name = "DGVJournal", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            // колонки - каталог журнала прибора (ширина - в имени поля): номер, событие, номер, атрибут, время
            foreach (arrFieldObj f in pribor._arrFieldJournal ?? new List<arrFieldObj>())
            {
                int width;
                // Each catalog field gets a column, and a field name that parses as an integer is
                // taken as that column's width.
                int c = g.Columns.Add("c" + g.Columns.Count, f._name);
                if (int.TryParse(f._nameField, out width))
                    g.Columns[c].Width = width;
            }
            // Rows are added only when the catalog exists, because without it the grid has no
            // columns.
            if (pribor._arrFieldJournal != null)
                foreach (JournalItem item in pribor._arrJournal ?? new List<JournalItem>())
                    g.Rows.Add(item._number, item._textEvent, item._numm, item._attr, item._dateTime);
            Panel view = new Panel();
            view.Controls.Add(g);
            view.Controls.Add(tools);
            return view;
        }
    }
}
