/*
 * Builds the settings views of a connected device as editable tables, one per section, and writes
 * cell edits back into the device object. initSettings stores a deferred builder per section, and
 * each builder returns null until the configuration has been read. createGrid lays fields and
 * items out as a table and asks createCell for every value cell. createCell uses the device's
 * controlField state (_typeControl, _arrNV) to choose a combo box, a text box or a read-only cell,
 * and tags the cell with the field name and item index. grid_CellValueChanged reads that tag back,
 * writes the new value into the device, and rebuilds the whole section; markErrors then paints the
 * cells still listed in errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Разделы настроек: таблица на раздел с именем, которого ждет controlField. Колонки - поля
    /// каталога раздела (_arrField*), строки - списки прибора; у основных параметров и
    /// коммуникаторов поля идут строками. Редактор ячейки и ее текст дает controlField
    /// (_typeControl, _arrNV, getTextParamm), новое значение принимает changeValueControl.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// True only while createGrid is filling rows; grid_CellValueChanged returns at once while
        /// it is set, so the initial values are not written back to the device.
        /// </summary>
        bool isFillGrid;

        /// <summary> Поля пользователей (dgvUsers), у которых свойство Users названо иначе, чем "_" + поле </summary>
        static readonly Dictionary<string, string> userProps = new Dictionary<string, string> { { "numUser", "_NumberUser" }, { "Numm", "_NumberPhone" }, { "Pass", "_Password" } };

        /// <summary>
        /// Registers one builder per section name; the builders run later, each time showSection
        /// opens that section.
        /// </summary>
        void initSettings()
        {
            // The general-parameter grid has a single item (the device itself), so it gets one
            // value column, headed "Значение".
            sections["FormPribor"] = afterRead(() => createGrid("DGVGenParamm", joinFields(pribor._arrFieldGen, pribor._arrFieldGenPCN), new object[] { pribor }, true, false));
            sections["Zone"] = afterRead(() => createGrid("DGVSHParamm", pribor._arrFieldLine, pribor._arrLineIN, false, false));
            sections["Key"] = afterRead(() => createGrid("DGVKey", pribor._arrFieldKey, pribor._arrKey, false, false));
            // у разделов нет каталога полей, а "def" у setParamm - название ключа: название раздела
            // правится в самом разделе (grid_CellValueChanged)
            sections["Partition"] = afterRead(() =>
            {
                // The grid is built read-only, so createCell never consults controlField and reads
                // both columns by reflection; after that only Cells[2], the "def" name column, is
                // unlocked, and the partition number stays fixed.
                DataGridView g = createGrid("DGVPartition", new List<arrFieldObj> {
                    new arrFieldObj(null, 0, "nummPart", "№ раздела", "100"), new arrFieldObj(null, 0, "def", "Название", "200") }, pribor._arrPartition, false, true);
                g.ReadOnly = false;
                foreach (DataGridViewRow row in g.Rows)
                    row.Cells[2].ReadOnly = false;
                return g;
            });
            // таблицы коммуникатора - под именами, которые различает controlField (GL): модем, балансы, температура, пользователи
            sections["Komm"] = afterRead(() =>
            {
                // Four grids are stacked in one column; the loop below adds one 25% row style per
                // grid it finds, so the four rows share the height equally.
                TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 1, RowCount = 4 };
                table.Controls.Add(createGrid("dgvGenParamm", joinFields(pribor._arrFieldModemGen, pribor._arrFieldModemIP, pribor._arrFieldModemWIFI, pribor._arrFieldModemLav,
                    pribor._arrFieldModemAuto, pribor._arrFieldModemPhone), pribor._arrModem, true, false));
                table.Controls.Add(createGrid("dgvBalansParamm", pribor._arrFieldModemBalans, pribor._arrModem, true, false));
                table.Controls.Add(createGrid("dgvTemperatureParamm", pribor._arrFieldModemTemper, pribor._arrModem, true, false));
                table.Controls.Add(createGrid("dgvUsers", pribor._arrFieldUsers, pribor._arrUsers, false, false));
                foreach (Control grid in table.Controls)
                    table.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
                return table;
            });
        }

        /// <summary> Раздел настроек показывается после чтения конфигурации </summary>
        static Func<Control> afterRead(Func<Control> view)
        {
            // The check runs when the builder is called, not when it is registered; until the
            // configuration has been read, showSection gets null and leaves the section panel
            // empty.
            return () => MetaDataProgramm.isReadConf ? view() : null;
        }

        /// <summary>
        /// Concatenates the field catalogs in argument order and skips null ones, so a catalog the
        /// device does not define adds no rows.
        /// </summary>
        static List<arrFieldObj> joinFields(params List<arrFieldObj>[] lists)
        {
            List<arrFieldObj> all = new List<arrFieldObj>();
            foreach (List<arrFieldObj> l in lists)
                if (l != null)
                    all.AddRange(l);
            return all;
        }

        /// <summary> Таблица раздела; ячейки значений помечены NV(поле, индекс элемента) </summary>
        DataGridView createGrid(string name, List<arrFieldObj> fields, IList items, bool fieldsInRows, bool readOnly)
        {
            // Null fields or items give an empty grid instead of an exception.
            if (fields == null)
                fields = new List<arrFieldObj>();
            if (items == null)
                items = new object[0];
            DataGridView g = new DataGridView { Name = name, Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, ReadOnly = readOnly };
            isFillGrid = true;
            g.Columns.Add("name", fieldsInRows ? "Параметр" : "№");
            g.Columns[0].ReadOnly = true;
            g.Columns[0].Width = fieldsInRows ? 350 : 40;
            // With fieldsInRows, columns are items and rows are fields; otherwise the reverse.
            // Example: 3 fields and 2 items without fieldsInRows give a label column plus 3
            // columns and 2 rows, and cell (row 1, column 3) gets fields[2] and items[1].
            int cols = fieldsInRows ? items.Count : fields.Count;
            for (int c = 0; c < cols; c++)
            {
                int width;
                arrFieldObj f = fieldsInRows ? null : fields[c];
                // In field-row mode f is null, so the header is "Значение" for a single item or
                // the item's 1-based number, and the width falls back to 200.
                int i = g.Columns.Add("c" + c, f != null ? f._name : items.Count == 1 ? "Значение" : (c + 1).ToString());
                g.Columns[i].Width = f != null && int.TryParse(f._Value, out width) ? width : 200;
                g.Columns[i].ToolTipText = f != null ? f._def : "";
            }
            for (int r = 0; r < (fieldsInRows ? fields.Count : items.Count); r++)
            {
                DataGridViewRow row = g.Rows[g.Rows.Add()];
                row.Cells[0].Value = fieldsInRows ? fields[r]._name : (r + 1).ToString();
                for (int c = 0; c < cols; c++)
                {
                    // The item index is the column in field-row mode and the row otherwise; it
                    // goes into the cell tag, so edits and error marks address the right item.
                    int index = fieldsInRows ? c : r;
                    bool isEdit;
                    row.Cells[c + 1] = createCell(g.Name, fields[fieldsInRows ? r : c], items[index], index, !readOnly, out isEdit);
                    row.Cells[c + 1].ReadOnly = !isEdit;
                }
            }
            isFillGrid = false;
            // Runs after isFillGrid is cleared and before the edit handler is attached, so
            // painting the errors does not count as an edit.
            markErrors(g);
            g.CellValueChanged += grid_CellValueChanged;
            // Combo box choices are committed as soon as they are picked, so CellValueChanged
            // fires immediately instead of when the cell loses focus.
            g.CurrentCellDirtyStateChanged += (s, e) => { if (g.CurrentCell is DataGridViewComboBoxCell) g.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            // Grid data errors are written to the log instead of going to the grid's default error
            // dialog.
            g.DataError += (s, e) => writeLogFile.write("Таблица " + g.Name + ": " + e.Exception.Message);
            return g;
        }

        /// <summary>
        /// Ячейка поля: по controlField - список ("ComboBox") или текст ("TextBox"), прочее только
        /// показывается. Текст поля без списка - одноименное свойство элемента ("_" + поле; у пользователей - userProps).
        /// </summary>
        DataGridViewCell createCell(string nameGrid, arrFieldObj f, object item, int index, bool isEditGrid, out bool isEdit)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            // Looks up a public instance property, ignoring case, named "_" plus the field name,
            // or the userProps name for user fields; only value-type and string properties are
            // read as text.
            PropertyInfo prop = item.GetType().GetProperty(item is Users && userProps.ContainsKey(f._nameField) ? userProps[f._nameField] : "_" + f._nameField, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            object text = prop != null && (prop.PropertyType.IsValueType || prop.PropertyType == typeof(string)) ? prop.GetValue(item, null) : null;
            isEdit = false;
            if (isEditGrid)
            {
                try
                {
                    // Reset first, so a controlField call that sets no type leaves the cell
                    // read-only instead of reusing the previous field's type.
                    pribor._typeControl = "";
                    pribor.controlField(0, index, nameGrid, f._nameField);
                    isEdit = pribor._typeControl == "ComboBox" || pribor._typeControl == "TextBox";
                    if (pribor._typeControl == "ComboBox")
                    {
                        DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                        HashSet<string> seen = new HashSet<string>();
                        // The list shows each name from _arrNV once, in first-seen order; a
                        // repeated name is skipped.
                        foreach (NV nv in pribor._arrNV)
                            if (seen.Add(nv.name))
                                cb.Items.Add(nv.name);
                        cell = cb;
                    }
                    // Lists, and any other non-TextBox type that has values, show the device's
                    // formatted text instead of the raw property; an empty string becomes null.
                    if (pribor._typeControl == "ComboBox" || (pribor._typeControl != "TextBox" && pribor._arrNV.Count != 0))
                        text = pribor.getTextParamm() == "" ? null : pribor.getTextParamm();
                }
                catch (Exception ex)
                {
                    // If controlField fails, the field falls back to a non-editable cell; the
                    // error is only logged.
                    writeLogFile.writeException(ex);
                    isEdit = false;
                }
            }
            cell.Value = text == null ? null : text.ToString();
            cell.Tag = NVFabric.CreateInt(f._nameField, index);
            cell.ToolTipText = f._def;
            return cell;
        }

        /// <summary> Новое значение ячейки - в прибор; таблица строится заново (от поля зависят другие) </summary>
        void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView g = (DataGridView)sender;
            // Ignores fills in progress, a missing device, the header row and the label column 0.
            if (isFillGrid || pribor == null || e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            DataGridViewCell cell = g.Rows[e.RowIndex].Cells[e.ColumnIndex];
            NV tag = (NV)cell.Tag;
            string text = Convert.ToString(cell.Value);
            if (g.Name == "DGVPartition")
                pribor._arrPartition[tag.value]._def = text;
            else if (cell is DataGridViewComboBoxCell)
            {
                // controlField is called again to reload _arrNV for this field and item; the
                // selected name is mapped back to its value, and a name that is not found changes
                // nothing and does not rebuild.
                pribor.controlField(0, tag.value, g.Name, tag.name);
                NV nv = pribor._arrNV.Find(n => n.name == text);
                if (nv == null)
                    return;
                pribor.changeValueControl(tag.name, nv.value, tag.value);
            }
            else if (g.Name == "dgvUsers" && userProps.ContainsKey(tag.name))
                typeof(Users).GetProperty(userProps[tag.name]).SetValue(pribor._arrUsers[tag.value], text, null);
            else
                pribor.changeValueControl(tag.name, 0, tag.value, text);
            // Errors are matched only by field and item index, so the edit clears that field's
            // errors from every grid.
            errors.RemoveAll(er => er._fieldParamm == tag.name && er._indexC == tag.value);
            // The rebuild is posted instead of run here, because showSection removes the grid
            // whose event is still executing.
            BeginInvoke((Action)(() =>
            {
                int top = g.FirstDisplayedScrollingRowIndex;
                showSection();
                // The rebuilt grid is found by name, searching nested panels as well (the
                // communicator grids sit in a table), so the first visible row can be restored
                // when it is still in range.
                DataGridView grid = panelSection.Controls.Find(g.Name, true).Length != 0 ? (DataGridView)panelSection.Controls.Find(g.Name, true)[0] : null;
                if (grid != null && top >= 0 && top < grid.RowCount)
                    grid.FirstDisplayedScrollingRowIndex = top;
            }));
        }

        /// <summary> Ячейки, которые назвал getErrorControlField (имя таблицы, поле, индекс элемента) </summary>
        void markErrors(DataGridView g)
        {
            foreach (errorParamm er in errors)
            {
                // Grids are matched by name prefix, ignoring case; for example a _nameGrid of
                // "dgv" would match all four communicator grids and "DGVKey" too.
                if (!g.Name.StartsWith(er._nameGrid, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (DataGridViewRow row in g.Rows)
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        NV tag = cell.Tag as NV;
                        // Column 0 cells carry no NV tag, so only value cells are compared.
                        if (tag != null && tag.name == er._fieldParamm && tag.value == er._indexC)
                        {
                            cell.Style.BackColor = Color.LightCoral;
                            cell.ErrorText = "Неверное значение: " + er._nameParamm;
                        }
                    }
            }
        }
    }
}
