using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// База мониторинга и раскладка окна. Запуск из системы мониторинга (add - код объекта, edit - код
    /// прибора) с базами: прибор на связи ищется в базе по заводскому номеру (isPriborDB), после
    /// чтения кнопка "Сохранить в базу" пишет его туда (createPriborDB: прибор, блок, разделы,
    /// зоны, ключи, модемы, журнал и статусы); edit без прибора на связи показывает прибор из базы
    /// (fillFieldInDB). Раскладка: ширины колонок таблиц разделов хранит sett.xml (XMLSettings).
    /// </summary>
    public partial class FormMain
    {
        public ToolStripButton buttonSaveDB;
        /// <summary> Показан прибор из базы, а не с порта </summary>
        bool isPriborFromDB;
        /// <summary> Прибор, в каталоги полей которого загружены ширины колонок из sett.xml </summary>
        Pribor layoutPribor;

        partial void initDatabase()
        {
            initLayout();
            if (DBConnectionManager.connIntegr == null || MetaDataProgramm.action == "")
                return;
            buttonSaveDB = new ToolStripButton("Сохранить в базу") { Name = "WriteRemote" };
            buttonSaveDB.Click += (s, e) => savePriborDB();
            // сохраняется, как и пишется, прочитанная конфигурация вне обмена
            buttonWrite.EnabledChanged += (s, e) => buttonSaveDB.Enabled = buttonWrite.Enabled;
            toolRW.Items.Add(buttonSaveDB);

            // прибор на связи вытесняет прибор из базы; после опознания - его код и объект в базе
            wp.Connect -= wp_Connect;
            wp.Connect += (source, isConnect, port, res, nameThread) =>
            {
                inForm(() => { if (isPriborFromDB) pribor = null; isPriborFromDB = false; });
                wp_Connect(source, isConnect, port, res, nameThread);
                inForm(linkPriborDB);
            };
            if (MetaDataProgramm.action == "edit")
                loadPriborDB(Convert.ToInt32(MetaDataProgramm.nummObj));
        }

        /// <summary>
        /// Код прибора в базе по заводскому номеру, объект прибора и разделов (createArrObj: add -
        /// объект запуска, edit - из базы)
        /// </summary>
        void linkPriborDB()
        {
            if (pribor == null)
                return;
            pribor._idPribor = pribor.isPriborDB(pribor._identifPribor.ToString());
            pribor.createArrObj();
            pribor.loadObjToPart();
        }

        /// <summary>
        /// Прибор из базы по коду: класс по типу (ПРИБОР.КОД_ТП), зоны и коммуникатор - по строкам
        /// прибора, поля - fillFieldInDB
        /// </summary>
        public void loadPriborDB(int idPribor)
        {
            // код прибора - параметром запроса; зоны и коммуникатор - по строкам прибора
            OleDbCommand cmd = new OleDbCommand("select КОД_ТП, ЗАВОДСКОЙ_НОМЕР, " +
                "(select Count(*) from ЗОНА where УДАЛЕН = false and КОД_ПРИБОРА = ПРИБОР.КОД_ПРИБОРА) as countZone, " +
                "(select Max(КОД_ТИПА_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = ПРИБОР.КОД_ПРИБОРА) as typeModem " +
                "from ПРИБОР where КОД_ПРИБОРА = @Id and УДАЛЕН = false", DBConnectionManager.connIntegr);
            cmd.Parameters.Add(new OleDbParameter("@Id", OleDbType.Integer) { Value = idPribor });
            DataTable dt = new DataTable();
            if (DBConnectionManager.connIntegr.State != ConnectionState.Open) DBConnectionManager.connIntegr.Open();
            // ошибка запроса - как пустая выборка (Func.SelectDb)
            try { new OleDbDataAdapter(cmd).Fill(dt); } catch (OleDbException) { }
            if (dt.Rows.Count == 0)
            {
                labelPribor.Text = "Прибора с кодом " + idPribor + " нет в базе";
                return;
            }
            DataRow row = dt.Rows[0];
            int typePr = Convert.ToInt32(row["КОД_ТП"]);
            int identif = Convert.ToInt32(row["ЗАВОДСКОЙ_НОМЕР"]);
            int countZone = Convert.ToInt32(row["countZone"]);
            int typeModem = row["typeModem"] is DBNull ? 0 : Convert.ToInt32(row["typeModem"]);
            Pribor pr;
            switch (typePr)
            {
                case 28: pr = new GL(identif, countZone, idPribor); break;
                case 29: pr = new ExpressPowerPro(identif, countZone, idPribor); break;
                case 30: pr = new Cobalt(identif, countZone, idPribor); break;
                default:
                    labelPribor.Text = "Прибор с кодом " + idPribor + ": тип " + typePr + " не программируется";
                    return;
            }
            ConvertTypePribor.getStringTypePribor(typePr);
            string komm = typeModem == 6 ? "GE" : typeModem == 4 ? "GT" : "no";
            pr._listKomm.Add(new NN(komm, komm));
            pr._listKomm.Add(new NN("no", "no"));
            pr.initPribor();
            pr._arrButtonRW();
            pr.fillFieldInDB();
            pribor = pr;
            isPriborFromDB = true;
            MetaDataProgramm.isReadConf = true;
            MetaDataProgramm.identificatorPribor.setIdentif(identif.ToString());
            labelPribor.Text = MetaDataProgramm.getNamePribor(typePr) + " № " + MetaDataProgramm.identificatorPribor.identifPriborString + " (из базы, код " + idPribor + ")";
            nameForm = "FormPribor";
            showButtonsRW();
            showMenu();
            showSection();
        }

        /// <summary> Прочитанный (или загруженный из базы) прибор - в базу </summary>
        public void savePriborDB()
        {
            if (pribor == null || !MetaDataProgramm.isReadConf || actionRW != "")
                return;
            int res;
            try
            {
                linkPriborDB();
                res = pribor.createPriborDB("", dataSettings);
            }
            catch (Exception ex)
            {
                writeLogFile.writeException(ex);
                res = -1;
            }
            labelState.Text = res == -2 ? "Неверный заводской номер: прибор не сохранен в базу" :
                res == -1 ? "Ошибка сохранения прибора в базу" : "Прибор сохранен в базу (код " + pribor._idPribor + ")";
            // объект прибора и разделов - как сохранены
            showSection();
        }

        /// <summary> sett.xml в dirAppData: читается при запуске, пишется при закрытии окна </summary>
        void initLayout()
        {
            XMLSettings.checkAvailabilityAndLoad(pribor);
            panelSection.ControlAdded += (s, e) => layoutSection(e.Control);
            FormClosing += (s, e) => saveLayout();
        }

        void saveLayout()
        {
            if (layoutPribor == null)
                return;
            try
            {
                XMLSettings.SaveWidthColumns(layoutPribor);
                XMLSettings.saveXMLDataToFile();
            }
            catch (Exception ex)
            {
                writeLogFile.writeException(ex);
            }
        }

        /// <summary> Каталог полей таблицы раздела, колонки которой (с 1-й) - его поля по порядку </summary>
        List<arrFieldObj> layoutFields(string nameGrid)
        {
            switch (nameGrid)
            {
                case "DGVSHParamm": return pribor._arrFieldLine;
                case "DGVKey": return pribor._arrFieldKey;
                case "DGVUsers": return pribor._arrFieldUsers;
                case "DGVStateLine": return pribor._arrFieldStateLine;
                case "DGVStateDevice": return pribor._arrFieldStateDevice;
            }
            return null;
        }

        /// <summary>
        /// Новый вид раздела: ширины колонок - из каталога полей прибора (для нового прибора - из
        /// sett.xml), изменение ширины пользователем - в каталог
        /// </summary>
        void layoutSection(Control view)
        {
            if (pribor == null)
                return;
            if (layoutPribor != pribor)
            {
                saveLayout();
                layoutPribor = pribor;
                try
                {
                    XMLSettings.LoadWidthColumns(pribor);
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                }
            }
            DataGridView g = view as DataGridView;
            List<arrFieldObj> fields = g == null ? null : layoutFields(g.Name);
            if (fields != null)
            {
                int width;
                for (int i = 1; i < g.Columns.Count && i <= fields.Count; i++)
                    if (int.TryParse(fields[i - 1]._Value, out width) && width >= g.Columns[i].MinimumWidth)
                        g.Columns[i].Width = width;
                g.ColumnWidthChanged += (s, e) =>
                {
                    if (e.Column.Index > 0 && e.Column.Index <= fields.Count)
                        fields[e.Column.Index - 1]._Value = e.Column.Width.ToString();
                };
            }
            foreach (Control c in view.Controls)
                layoutSection(c);
        }
    }
}
