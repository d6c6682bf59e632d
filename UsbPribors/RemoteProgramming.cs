/*
 * Runs one remote programming session for a single device record, chosen by the action string
 * given to the constructor, and shows its progress in a grid. For "read", the constructor loads a
 * settings file, turns it into a device object, saves it to the Integrity database and writes a
 * journal entry, all synchronously. For "write", it serializes the device's database fields, cuts
 * the bytes into numbered chunks, and starts a 3-second timer. Each tick queues one chunk as a row
 * in the ПЕРЕДАТЬ table and polls that row's status until the chunk is acknowledged. Either flow
 * stores its outcome in mess, and a second timer closes the form 10 seconds later.
 */
namespace UsbPribors
{
    using dllWorkHDD;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using VIBlend.Utilities;
    using VIBlend.WinForms.DataGridView;

    public class RemoteProgramming : Form
    {
        /// <summary>
        /// Start of the current wait. It is reset when sending starts and again each time a chunk
        /// is acknowledged, so the timeout in timer_Tick measures time per chunk.
        /// </summary>
        private DateTime dt;
        private bool isNewPribor;
        /// <summary>
        /// Chunks built by Start, numbered from 1. timer_Tick sends them one at a time in list
        /// order.
        /// </summary>
        private List<remotePockItem> listRMT = new List<remotePockItem>();
        private Pribor pribor;
        /// <summary>
        /// Index into listRMT of the chunk being sent. When it equals the list count, every chunk
        /// has been acknowledged.
        /// </summary>
        private int counter;
        /// <summary>
        /// КОД_ЗАПИСИ of the ПЕРЕДАТЬ row queued for the current chunk, or -1 while no row has been
        /// queued for it.
        /// </summary>
        private int currentKod = -1;
        private IdentificatorPribor identificatorPribor = new IdentificatorPribor();
        /// <summary>
        /// Outcome marker: "gudRead", "gudWrite" or "ahtung". It is set just before timerClose
        /// starts, and timerClose_Tick clears it when it closes the form.
        /// </summary>
        private string mess = "";

        private Timer timer = new Timer();
        private Timer timerClose = new Timer();
        private TimeSpan ts;

        /// <summary>
        /// Settings bytes. getArrFile replaces this buffer when reading, and Start replaces it with
        /// the serialized fields when writing.
        /// </summary>
        private byte[] dataSettings = new byte[1000];
        public int idPribor;
        private string action = "";
        public string dir = "";
        public string dirFile = "";
        public string serNum = "";
        public int typePr;
        public int nummPr;
        private IContainer components;
        private VIBlend.WinForms.DataGridView.vDataGridView dgv;
        private Button btClose;
        private ProgressBar progressBar1;

        public RemoteProgramming(string action, string dir, string dirFile, int idPribor, string serNum, int typePr)
        {
            this.InitializeComponent();
            ((global::VIBlend.WinForms.DataGridView.Hierarchy)this.dgv.RowsHierarchy).Visible = false;
            ((global::VIBlend.WinForms.DataGridView.Hierarchy)this.dgv.ColumnsHierarchy).Visible = false;
            VIBlend.WinForms.DataGridView.HierarchyItem item = ((VIBlend.WinForms.DataGridView.Hierarchy)dgv.ColumnsHierarchy).Items.Add("Номер прибора");
            VIBlend.WinForms.DataGridView.HierarchyItem item2 = ((VIBlend.WinForms.DataGridView.Hierarchy)dgv.ColumnsHierarchy).Items.Add("Название прибора");
            VIBlend.WinForms.DataGridView.HierarchyItem item3 = ((VIBlend.WinForms.DataGridView.Hierarchy)dgv.ColumnsHierarchy).Items.Add("Статус программирования");
            item.Width = 150;
            item2.Width = 220;
            // The third column takes the rest of the grid width. With the designer width of 612,
            // that is 612 - 370 = 242.
            item3.Width = dgv.Width - (150 + 220);
            this.progressBar1.Style = ProgressBarStyle.Marquee;

            this.Text = "Удаленное программирование. Прибор " + MetaDataProgramm.getNamePribor(typePr);
            try
            {
                this.action = action;
                this.dir = dir;
                this.dirFile = dirFile;
                this.idPribor = idPribor;
                this.serNum = serNum;
                this.typePr = typePr;
            }
            catch
            {
                writeLogFileDll.writeLogFile.write("Неверные входные параметры:", true);
                writeLogFileDll.writeLogFile.write("------------------------------", true);
                writeLogFileDll.writeLogFile.write("Action = '" + action + "'", true);
                writeLogFileDll.writeLogFile.write("Dir = '" + dir + "'", true);
                writeLogFileDll.writeLogFile.write("DirFile = '" + dirFile + "'", true);
                writeLogFileDll.writeLogFile.write("Id прибора = " + idPribor, true);
                writeLogFileDll.writeLogFile.write("Type прибора = " + typePr, true);
                Environment.Exit(0);
            }
            writeLogFileDll.writeLogFile.write("Action = '" + action + "'", true);
            writeLogFileDll.writeLogFile.write("путь = '" + dir + "'", true);
            writeLogFileDll.writeLogFile.write("путь в файлу = '" + dirFile + "'", true);
            writeLogFileDll.writeLogFile.write("Id прибора = " + idPribor, true);
            writeLogFileDll.writeLogFile.write("Type прибора = " + typePr, true);
            // The three connections are stored in the static DBConnectionManager, so every later
            // query in this form goes through them. dir must hold all three .sar files.
            DBConnectionManager.connIntegr = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Integrity.sar"));
            DBConnectionManager.connGraph = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Graphical.sar"));
            DBConnectionManager.connArchiv = new System.Data.OleDb.OleDbConnection(Func.GetConnectionString(dir + "\\Archive.sar")); 
            this.timer.Tick += new EventHandler(this.timer_Tick);
            timerClose.Interval = 10000;
            timerClose.Tick += new EventHandler(timerClose_Tick);

            // The work runs inside the constructor, before the form is shown. Any action other
            // than "write" or "read" leaves the form idle until the user closes it.
            if (action == "write")
            {
                remoteWrite();
            }
            else if (action == "read")
            {
                remoteRead();
                // pribor stays null only when the read stops before convertArrToFile creates the
                // device object. Failures after that point still reach the journal insert below.
                if (pribor == null)
                    return;
                // Builds a label from the device number padded to four digits and the type name.
                // Single quotes are doubled so the label can sit inside the SQL literal of the
                // insert.
                string ver = Func.SelectDbInt<string>(DBConnectionManager.connIntegr, "select FORMAT(НОМЕР_ПРИБОРА, \"0000\") & ' ' & ТИП_ПРИБОРА.НАИМЕНОВАНИЕ from ПРИБОР left join ТИП_ПРИБОРА on ПРИБОР.КОД_ТП = ТИП_ПРИБОРА.КОД_ТП where КОД_ПРИБОРА = " + pribor._idPribor, "", "");
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, F, G, I, K) values (10, 2, " + pribor._idPribor + ", Now, 'C02" + pribor._idPribor + "', '" + (ver ?? "").Replace("'", "''") + "', 'Автоматическая синхронизация данных', '-1')");
            }
        }

        private bool getArrFile()
        {
            bool ret = false;
            try
            {
                FileStream f = new FileStream(dirFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                // Both branches give a 1024-byte buffer. A shorter file leaves the trailing bytes
                // zero, and a longer one makes Read throw, so the method returns false.
                if (f.Length != 1024)
                    dataSettings = new byte[1024];
                else
                    dataSettings = new byte[f.Length];

                f.Read(dataSettings, 0, (int)f.Length);
                f.Close();
                ret = true;
            }
            catch
            {

            }
            return ret;
        }

        /// <summary>
        /// Fills pribor from dataSettings. isNewPribor records whether idPribor already had a
        /// ПРИБОР row before the read. _idPribor is then replaced by the isPriborDB lookup on the
        /// identifier derived from serNum.
        /// </summary>
        private bool convertArrToFile()
        {
            bool ret = false;
            try
            {
                string mes = "";
                identificatorPribor.setIdentif(serNum);
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select НОМЕР_ПРИБОРА from ПРИБОР where КОД_ПРИБОРА = " + idPribor);
                if (dv != null && dv.Count > 0)
                {
                    isNewPribor = false;
                    mes = "Прибор №" + Convert.ToInt32(dv[0]["НОМЕР_ПРИБОРА"]) + "'" + identificatorPribor.identifPriborString + "'";
                }
                else
                {
                    isNewPribor = true;
                    mes = "Прибор '" + identificatorPribor.identifPriborString + "'";
                }
                this.Text = "Удаленное программирование. " + mes + " (" + MetaDataProgramm.getNamePribor(typePr) + ")";

                pribor = connectPribor(new Pribor(idPribor, 0));
                pribor._identifPribor = identificatorPribor.identifPriborInt;
                ConvertTypePribor.getStringTypePribor(typePr);
                pribor._idPribor = pribor.isPriborDB(pribor._identifPribor.ToString());
                pribor.convertArrInField(dataSettings);
                pribor.createArrObj();
                pribor.loadObjToPart();
                // Takes the largest IDExternal among rows not marked deleted, left-padded with
                // zeros and cut to its last four characters. The new device gets the
                // Func.convertHexToInt value of that string plus one.
                dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(Right('0000' & Trim(IDExternal),4)) from ПРИБОР where УДАЛЕН=False");

                if (dv != null && dv.Count > 0)
                    pribor._idExternal = Func.convertHexToInt(dv[0][0].ToString()) + 1;
                else
                    pribor._idExternal = 1;
                ret = true;
            }
            catch (Exception e)
            {
                writeLogFileDll.writeLogFile.writeException(e);
            }
            return ret;
        }

        /// <summary>
        /// Runs after convertArrToFile. The update and the raw event are written before the
        /// createPriborDB result is checked. The event uses the first БЛОК row of the device, so
        /// with no such row the indexing throws and the outer catch returns false without logging.
        /// </summary>
        private bool writePriborDB()
        {
            bool ret = false;
            try
            {
                int idPribor = pribor.createPriborDB("", dataSettings);
                Func.UpdateDb(DBConnectionManager.connIntegr, "update ПРИБОР set ЗАПИСЬ = 0, ВРЕМЯ_ВЫГРУЗКИ = Now, ВРЕМЯ_ПРОГРАММИРОВАНИЯ = Now where КОД_ПРИБОРА = " + pribor._idPribor);
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_БЛОКА, КОД_ОБЪЕКТА from БЛОК where КОД_ПРИБОРА = " + pribor._idPribor);
                // Event code 22 is written for a device that had no ПРИБОР row before the read,
                // and 52 otherwise.
                int v = isNewPribor ? 22 : 52;
                EventWriter ewriter = new EventWriter(DBConnectionManager.connIntegr, DBConnectionManager.connArchiv);
                ewriter.WriteRawEvent(0, Convert.ToInt32(dv[0]["КОД_ОБЪЕКТА"]), pribor._idPribor, Convert.ToInt32(dv[0]["КОД_БЛОКА"]), 0, 0, v, 1, 0, 0, 0, 0, 0, "");
                try
                {
                    dgv.RowsHierarchy.Clear();
                    dgv.RowsHierarchy.Items.Add("1");
                    dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[0], DateTime.Now.ToString());
                    dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[1], "Чтение конфигурации");
                    // This idPribor is the local result of createPriborDB, which hides the field.
                    // -1 and -2 are reported as failures, and any other value counts as success.
                    if (idPribor == -1)
                    {
                        dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[2], "Не выполнено");
                        writeLogFileDll.writeLogFile.write("При сохранении конфигурации прибора произошла ошибка.");
                    }
                    else if (idPribor == -2)
                    {
                        dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[2], "Не выполнено");
                        writeLogFileDll.writeLogFile.write("Некорректный серийный номер. Сохранение конфигурации в систему 'Лавина' отменено.");
                    }
                    else
                    {
                        dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[0], dgv.ColumnsHierarchy.Items[2], "Выполнено");
                        writeLogFileDll.writeLogFile.write("Конфигурация прибора успешно сохранена в систему Лавина. ");
                    }
                    dgv.Refresh();
                    ret = true;
                }
                catch (Exception ee)
                {
                    writeLogFileDll.writeLogFile.writeException(ee);
                }
            }
            catch
            {

            }
            return ret;
        }

        /// <summary>
        /// Sending only starts when both loadData and Start succeed. Otherwise the timer never
        /// runs, and the form stays open with no closing timer.
        /// </summary>
        private void remoteWrite()
        {
            if (!loadData()) return;
            if (!Start(pribor)) return;
            this.dt = DateTime.Now;
            this.timer.Interval = 3000;
            this.timer.Start();
        }

        /// <summary>
        /// Each step runs only if the one before it returned true. A failure leaves mess empty, so
        /// timerClose is never started and the form does not close by itself.
        /// </summary>
        private void remoteRead()
        {
            if (!getArrFile())
                return;
            if (!convertArrToFile())
                return;
            if (!writePriborDB())
                return;
            mess = "gudRead";
            DrawRow("Конфигурация успешно считана.", Color.Green);
            this.timerClose.Start();
        }

        /// <summary>
        /// Reads the device number for the title and builds pribor from its database fields. A
        /// serNum that Convert.ToInt32 cannot parse throws here, and the method returns false.
        /// </summary>
        private bool loadData()
        {
            bool ret = false;
            try
            {
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select НОМЕР_ПРИБОРА from ПРИБОР where КОД_ПРИБОРА = " + idPribor);
                if (dv != null && dv.Count > 0)
                    nummPr = Convert.ToInt32(dv[0]["НОМЕР_ПРИБОРА"]);
                if (serNum != "")
                {
                    // Shows the serial as big-endian hex. For example, "258" is 0x102, whose
                    // little-endian bytes 02 01 00 00 are reversed and printed as "00-00-01-02".
                    byte[] serial = BitConverter.GetBytes(Convert.ToInt32(serNum));
                    Array.Reverse(serial);
                    string ss = BitConverter.ToString(serial, 0, 4);
                    this.Text = "Удаленное программирование. Прибор №" + nummPr + " '" + ss + "' (" + MetaDataProgramm.getNamePribor(typePr) + ")";
                }
                else
                    this.Text = "Удаленное программирование. Прибор №" + nummPr + " (" + MetaDataProgramm.getNamePribor(typePr) + ")";

                pribor = new Pribor(idPribor, 0);
                writeLogFileDll.writeLogFile.write("create pribor", true);
                pribor = connectPribor(pribor);
                writeLogFileDll.writeLogFile.write("connect pribor", true);
                pribor.fillFieldInDB();
                writeLogFileDll.writeLogFile.write("fill pribor", true);
                ret = true;
            }
            catch (Exception e)
            {
                writeLogFileDll.writeLogFile.writeException(e);
            }
            return ret;
        }
        /// <summary>
        /// Clears earlier ПЕРЕДАТЬ rows with command 97 for this device, serializes the fields with
        /// _configState set to 35, and saves a copy to SETTINGS.BIN. It then fills listRMT with the
        /// chunks that timer_Tick sends.
        /// </summary>
        private bool Start(Pribor pribor)
        {
            writeLogFileDll.writeLogFile.write("Start", true);
            bool ret = false;
            try
            {
                Func.UpdateDb(DBConnectionManager.connArchiv, "delete * from ПЕРЕДАТЬ where КОД_ПРИБОРА = " + pribor._idPribor + " and КОД_КОМАНДЫ = " + 97);
                writeLogFileDll.writeLogFile.write("удалить передать", true);
                pribor._configState = 35;
                dataSettings = pribor.convertFieldInByte(dataSettings);
                writeLogFileDll.writeLogFile.write("сформировали массив", true);
                FileStream f = new FileStream(MetaDataProgramm.dirAppData + "\\SETTINGS.BIN", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                f.Write(dataSettings, 0, dataSettings.Length);
                f.Close();

                // Cuts the bytes into 8000-byte pieces numbered from 1. For example, 20000 bytes
                // give three chunks of 8000, 8000 and 4000.
                for (int i = 0; i < (dataSettings.Length / 8000) + 1; i++)
                {
                    int iz = dataSettings.Length - (i * 8000);
                    int sz = iz > 8000 ? 8000 : iz;
                    byte[] byteArray = new byte[sz];
                    Array.Copy(dataSettings, (i * 8000), byteArray, 0, byteArray.Length);
                    this.listRMT.Add(new remotePockItem(i + 1, byteArray, DateTime.Now));
                }
                writeLogFileDll.writeLogFile.write("порезали массив на куски", true);
                ret = true;
            }
            catch (Exception e)
            {
                writeLogFileDll.writeLogFile.writeException(e);
            }
            return ret;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // While chunks remain, each tick reads the status of the queued row. If no row
            // matches, which includes currentKod being -1, the current chunk is sent and its new
            // record code is kept.
            if (this.listRMT.Count > this.counter)
            {
                int pack_lgtd = 0;
                remotePockItem item = this.listRMT[this.counter];
                DataView dv = Func.SelectDb(DBConnectionManager.connArchiv, "select СТАТУС from ПЕРЕДАТЬ where КОД_ЗАПИСИ = " + currentKod);
                if (dv != null)
                {
                    try
                    {
                        if (dv.Count > 0)
                        {
                            writeLogFileDll.writeLogFile.write("Статус " + dv[0]["СТАТУС"].ToString());
                            listRMT[this.counter]._statusDB = Convert.ToInt32(dv[0]["СТАТУС"]);
                            // Status 4 returns at once, which skips the redraw and the timeout
                            // check for this tick. Status 6 moves to the next chunk and restarts
                            // its timer, and that chunk is sent on the following tick. Any other
                            // status only waits.
                            switch (Convert.ToInt32(dv[0]["СТАТУС"]))
                            {
                                case 4:
                                    return;

                                case 6:
                                    this.counter++;
                                    currentKod = -1;
                                    pack_lgtd = -1;
                                    dt = DateTime.Now;
                                    break;
                            }
                        }
                        else
                            pack_lgtd = SendCobaltRemoteProgrammingCommand(ref item);
                    }
                    catch (Exception error)
                    {
                        writeLogFileDll.writeLogFile.writeException(error);
                    }
                }
                else
                {
                    // A null result from the status query is treated like a missing row, so the
                    // current chunk is sent again.
                    pack_lgtd = SendCobaltRemoteProgrammingCommand(ref item);
                }
                try
                {
                    // A positive result is the new ПЕРЕДАТЬ record code. pack_lgtd is -1 after an
                    // acknowledgement, so nothing is logged then, because currentKod was just
                    // reset to -1.
                    if (pack_lgtd > 0)
                    {
                        currentKod = pack_lgtd;
                        if (listRMT.Count > this.counter)
                            listRMT[counter]._kodRecord = pack_lgtd;
                        writeLogFileDll.writeLogFile.write("Отправлен в передать " + DateTime.Now, true);
                    }
                    else if (this.currentKod != -1)
                    {
                        writeLogFileDll.writeLogFile.write("Не отправлен в передать " + DateTime.Now, true);
                    }
                }
                catch (Exception ee)
                {
                    writeLogFileDll.writeLogFile.writeException(ee);
                }
                // ts.Minutes is only the minutes part of the span. For waits under an hour, "> 1"
                // means two or more minutes without an acknowledgement.
                this.ts = DateTime.Now - this.dt;
                try
                {
                    DrawRow();
                }
                catch(Exception ee)
                {
                    writeLogFileDll.writeLogFile.writeException(ee);
                }
                if (this.ts.Minutes > 1)
                {
                    mess = "ahtung";
                    DrawRow("Не удалось запрограммировать прибор.", Color.Red);
                    writeLogFileDll.writeLogFile.write("Время вышло.", true);
                    this.timer.Stop();
                    this.timerClose.Start();
                }
            }
            else if (this.listRMT.Count == this.counter)
            {
                // Reached once the last chunk is acknowledged. Stopping the timer keeps the next
                // DrawRow() rebuild from wiping out the message row added here.
                mess = "gudWrite";
                DrawRow("Прибор успешно запрограммирован.", Color.Green);
                this.timer.Stop();
                this.timerClose.Start();
            }
        }
        private int SendCobaltRemoteProgrammingCommand(ref remotePockItem rmt)
        {
            // Queues chunk rmt as command 98 for this device, and returns the new record code, or
            // a value of zero or less when nothing was queued.
            int ret = RemoteProgrammingPribor.SendCommand(pribor, pribor._idPribor, 98, ref rmt, 0, "Кобальт программирование", 0, 0, 0);
            writeLogFileDll.writeLogFile.write("программирование res " + ret, true);
            if (ret <= 0)
                writeLogFileDll.writeLogFile.write(" SendCommand = " + ret, true);
            return ret;
        }

        private void DrawRow(string text, Color color)
        {
            // Adds one message row below the existing rows, with the text in the middle column and
            // both other cells blank.
            HierarchyItem item = dgv.RowsHierarchy.Items.Add("");
            GridCellStyle stl = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;
            stl.TextColor = color;
            stl.TextColorSelected = color;
            dgv.CellsArea.SetCellValue(item, dgv.ColumnsHierarchy.Items[0], "");
            dgv.CellsArea.SetCellValue(item, dgv.ColumnsHierarchy.Items[1], text);
            dgv.CellsArea.SetCellValue(item, dgv.ColumnsHierarchy.Items[2], "");
            dgv.CellsArea.SetCellDrawStyle(item, stl);
            dgv.Refresh();
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            // The three outcomes are handled the same way: mess is cleared and the timer stopped
            // before closing, so a repeated tick does nothing. The button click closes the form
            // through btClose_Click as well.
            if (this.mess == "ahtung")
            {
                this.mess = "";
                this.timerClose.Stop();
                this.btClose.PerformClick();
                Close();
            }
            if (mess == "gudRead")
            {
                this.mess = "";
                this.timerClose.Stop();
                this.btClose.PerformClick();
                Close();
            }
            if (mess == "gudWrite")
            {
                this.mess = "";
                this.timerClose.Stop();
                this.btClose.PerformClick();
                Close();
            }

        }

        private void DrawRow()
        {
            try
            {
                // Rebuilds the grid from listRMT on each call. Message rows that DrawRow(text,
                // color) added earlier are removed by this clear.
                dgv.RowsHierarchy.Clear();
                int n = 0;
                for (n = 0; n < listRMT.Count; n++)
                {
                    dgv.RowsHierarchy.Items.Add(listRMT[n]._num.ToString());
                    dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[n], dgv.ColumnsHierarchy.Items[0], listRMT[n]._dtime.ToString());
                    dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[n], dgv.ColumnsHierarchy.Items[1], "Запись конфигурации (" + (n + 1) + ")");
                    dgv.CellsArea.SetCellValue(dgv.RowsHierarchy.Items[n], dgv.ColumnsHierarchy.Items[2], listRMT[n]._statusText);
                }
                dgv.Refresh();
            }
            catch (Exception e)
            {
                writeLogFileDll.writeLogFile.writeException(e);
            }
        }

        private Pribor connectPribor(Pribor pribor)
        {
            // Only type 30 is handled. When pribor is null or its runtime type name is not
            // "COBALT", a new Cobalt is set up with six zones and one NN entry. For any other
            // type, the object passed in is returned unchanged.
            if (typePr == 30)
            {
                if (pribor == null || pribor.GetType().Name != "COBALT")
                {
                    pribor = new Cobalt(0, 5, idPribor);
                    pribor._countZone = 6;
                    pribor._listKomm.Add(new NN("GE", "GE"));
                    pribor.initPribor();
                }
            }
            return pribor;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid is docked to the top, with the progress bar and the close
        /// button below it. The constructor then hides the header hierarchies and adds the three
        /// columns.
        /// </summary>
        private void InitializeComponent()
        {
            VIBlend.WinForms.DataGridView.DataGridLocalization localization4 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            this.dgv = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.btClose = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();

            this.dgv.AllowAnimations = true;
            this.dgv.AllowCellMerge = true;
            this.dgv.AllowClipDrawing = true;
            this.dgv.AllowContextMenuColumnChooser = true;
            this.dgv.AllowContextMenuFiltering = true;
            this.dgv.AllowContextMenuGrouping = true;
            this.dgv.AllowContextMenuSorting = true;
            this.dgv.AllowCopyPaste = false;
            this.dgv.AllowDefaultContextMenu = true;
            this.dgv.AllowDragDropIndication = true;
            this.dgv.AllowHeaderItemHighlightOnCellSelection = true;
            this.dgv.AutoUpdateOnListChanged = false;
            this.dgv.BackColor = System.Drawing.SystemColors.Control;
            this.dgv.BindingProgressEnabled = false;
            this.dgv.BindingProgressSampleRate = 0x4e20;
            this.dgv.BorderColor = System.Drawing.Color.Empty;
            this.dgv.CellsArea.AllowCellMerge = true;
            this.dgv.CellsArea.ConditionalFormattingEnabled = false;
            this.dgv.ColumnsHierarchy.AllowDragDrop = false;
            this.dgv.ColumnsHierarchy.AllowResize = true;
            this.dgv.ColumnsHierarchy.AutoStretchColumns = false;
            this.dgv.ColumnsHierarchy.Fixed = false;
            this.dgv.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgv.EnableColumnChooser = false;
            this.dgv.EnableResizeToolTip = true;
            this.dgv.EnableToolTips = true;
            this.dgv.FilterDisplayMode = VIBlend.WinForms.DataGridView.FilterDisplayMode.Default;
            this.dgv.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dgv.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.DISPLAY_ALL;
            this.dgv.GroupingEnabled = false;
            this.dgv.HorizontalScroll = 0;
            this.dgv.HorizontalScrollBarLargeChange = 20;
            this.dgv.HorizontalScrollBarSmallChange = 5;
            this.dgv.ImageList = null;
            this.dgv.Localization = localization4;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgv.MultipleSelectionEnabled = true;
            this.dgv.Name = "dgv";
            this.dgv.PivotColumnsTotalsEnabled = false;
            this.dgv.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.DISPLAY_BOTH;
            this.dgv.PivotRowsTotalsEnabled = false;
            this.dgv.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.DISPLAY_BOTH;
            this.dgv.RowsHierarchy.AllowDragDrop = false;
            this.dgv.RowsHierarchy.AllowResize = true;
            this.dgv.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.dgv.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.dgv.RowsHierarchy.Fixed = false;
            this.dgv.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.dgv.ScrollBarsEnabled = true;
            this.dgv.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.dgv.SelectionBorderEnabled = false;
            this.dgv.SelectionBorderWidth = 2;
            this.dgv.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.CELL_SELECT;
            this.dgv.Size = new System.Drawing.Size(612, 193);
            this.dgv.TabIndex = 1;
            this.dgv.Text = "vDataGridView1";
            this.dgv.ToolTipDuration = 5000;
            this.dgv.ToolTipShowDelay = 0x5dc;
            this.dgv.VerticalScroll = 0;
            this.dgv.VerticalScrollBarLargeChange = 20;
            this.dgv.VerticalScrollBarSmallChange = 5;
            this.dgv.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.LAVANDA;
            this.dgv.VirtualModeCellDefault = false;

            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(492, 198);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(108, 23);
            this.btClose.TabIndex = 2;
            this.btClose.Text = "Закрыть";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);

            this.progressBar1.Location = new System.Drawing.Point(12, 200);
            this.progressBar1.MarqueeAnimationSpeed = 50;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(460, 17);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 4;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(612, 226);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.dgv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoteProgramming";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Удаленное программирование";
            this.ResumeLayout(false);
        }
    }
}
