/*
 * Builds the schedule section from the device's schedule items, their intervals and its holiday
 * list, and writes each edit straight back into those fields. createSchedule builds three grids
 * with newGrid and fills their cells through textCell and comboCell. The interval grid shows only
 * the scenario picked in the selector (_nummSchedule). Each grid's CellValueChanged handler checks
 * the edited cell and updates the matching item. For interval edits it also refreshes the item
 * bytes with fillArrByte. It then queues showSection with BeginInvoke, so the rebuild runs after
 * the current grid event finishes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using writeLogFileDll;

namespace UsbPribors
{
    /// <summary>
    /// Расписания и календарь (GL, раздел "Schedule"): сценарии прибора (_arrSchedule, ScheduleItem) -
    /// название, состояние и тип из мастера сценариев (createWizardSchedule: _listModeSchedule);
    /// интервалы выбранного сценария (_nummSchedule) - таблица DGVDateTimeSchedule, дни и время в ней
    /// дает controlField; праздничные дни (_arrHoliday). Правки - в поля прибора, в прибор их пишет
    /// запись конфигурации (блоки "Schedule", "nameSchedule", "ScheduleDay").
    /// </summary>
    public partial class FormMain
    {
        partial void initSchedule()
        {
            sections["Schedule"] = afterRead(createSchedule);
        }

        Control createSchedule()
        {
            // With no schedules there is no section control. A selected scenario index out of
            // range falls back to the first scenario.
            if (pribor._arrSchedule == null || pribor._arrSchedule.Count == 0)
                return null;
            if (pribor._nummSchedule < 0 || pribor._nummSchedule >= pribor._arrSchedule.Count)
                pribor._nummSchedule = 0;
            ScheduleItem current = pribor._arrSchedule[pribor._nummSchedule];

            DataGridView schedules = newGrid("DGVSchedule", "№", "Название", "Состояние", "Сценарий");
            // The leading empty entry lets a scenario whose wizard type is not in
            // _listModeSchedule show an empty cell.
            List<string> modes = new List<string> { "" };
            modes.AddRange(pribor._listModeSchedule.ConvertAll(m => m._displayValue));
            ComboBox select = new ComboBox { Name = "nummSchedule", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            foreach (ScheduleItem s in pribor._arrSchedule)
            {
                TypeSchedule mode = pribor._listModeSchedule.Find(m => m._numm == s._typeWizard);
                DataGridViewCell cellMode = comboCell(modes, mode != null ? mode._displayValue : "");
                cellMode.ToolTipText = mode != null ? mode._def : "";
                // The state text from getStringForDgv is stripped of spaces and parentheses so it
                // can match one of the two combo items. Any other text leaves the cell empty.
                addRow(schedules, textCell(s._numm.ToString()), textCell(s._nameSchedule),
                    comboCell(new[] { "Включен", "Отключен" }, s.getStringForDgv().Trim(' ', '(', ')')), cellMode);
                select.Items.Add(s._numm + ". " + s._nameSchedule);
            }
            schedules.CellValueChanged += (s, e) => changeSchedule(schedules, e);

            // интервалы выбранного сценария: столбец - indexSwitch controlField
            DataGridView intervals = newGrid("DGVDateTimeSchedule", "День начала", "Время начала", "День окончания", "Время окончания");
            for (int r = 0; r < current._list.Count; r++)
            {
                DataGridViewCell[] cells = new DataGridViewCell[4];
                for (int c = 0; c < 4; c++)
                {
                    // The cell kind is read from _typeControl after controlField. It is cleared
                    // first, so a value from an earlier call cannot turn this cell into a list.
                    pribor._typeControl = "";
                    pribor.controlField(c, r, intervals.Name, "");
                    // Text cells show minutes from the start of the day as hours:minutes without
                    // padding: 545 becomes "9:5", which changeInterval parses back to 545. Column
                    // 1 uses the start time and the other columns the end time.
                    int t = c == 1 ? current._list[r]._timeStart : current._list[r]._timeEnd;
                    cells[c] = pribor._typeControl == "ComboBox" ? comboCell(pribor._arrNV.ConvertAll(nv => nv.name), pribor.getTextParamm()) : textCell(t / 60 + ":" + t % 60);
                }
                addRow(intervals, cells);
            }
            intervals.CellValueChanged += (s, e) => changeInterval(current, intervals, e);
            // The selection is set before the handler is attached, so building the section does
            // not trigger another rebuild.
            select.SelectedIndex = pribor._nummSchedule;
            select.SelectedIndexChanged += (s, e) =>
            {
                pribor._nummSchedule = select.SelectedIndex;
                BeginInvoke((Action)showSection);
            };
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.AddRange(new Control[] { new Label { Text = "Интервалы сценария", AutoSize = true, Anchor = AnchorStyles.Left }, select,
                button("Добавить интервал", () => addInterval(current)),
                button("Удалить интервал", () => delInterval(current, intervals.CurrentCell != null ? intervals.CurrentCell.RowIndex : current._list.Count - 1)) });

            // календарь праздников
            DataGridView holidays = newGrid("DGVHoliday", "№", "Праздник (дд.мм.гггг)");
            foreach (HolidayItem h in pribor._arrHoliday)
                addRow(holidays, textCell(h._numm.ToString()), textCell(h._isCheck ? h._dt.ToString("dd.MM.yyyy") : ""));
            holidays.CellValueChanged += (s, e) => changeHoliday(holidays, e);

            schedules.Columns[3].Width = 330;
            holidays.Columns[1].Width = 150;
            holidays.Dock = DockStyle.Right;
            holidays.Width = 210;
            SplitContainer left = new SplitContainer { Orientation = Orientation.Horizontal, Dock = DockStyle.Fill };
            left.Panel1.Controls.Add(schedules);
            left.Panel2.Controls.Add(intervals);
            left.Panel2.Controls.Add(tools);
            Panel panel = new Panel();
            panel.Controls.Add(left);
            panel.Controls.Add(holidays);
            return panel;
        }

        /// <summary> Таблица раздела расписаний; первый столбец, кроме интервалов, - номер, только для чтения </summary>
        DataGridView newGrid(string name, params string[] columns)
        {
            DataGridView g = new DataGridView { Name = name, Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            foreach (string c in columns)
                g.Columns[g.Columns.Add("c" + g.Columns.Count, c)].Width = 120;
            // Every grid except the interval grid starts with a narrow, read-only number column.
            if (name != "DGVDateTimeSchedule")
            {
                g.Columns[0].ReadOnly = true;
                g.Columns[0].Width = 40;
            }
            // A combo selection is committed at once, so CellValueChanged fires when an item is
            // chosen rather than when the cell is left.
            g.CurrentCellDirtyStateChanged += (s, e) => { if (g.CurrentCell is DataGridViewComboBoxCell) g.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            // Handling DataError writes the problem to the log instead of showing the grid's
            // default error dialog.
            g.DataError += (s, e) => writeLogFile.write("Таблица " + g.Name + ": " + e.Exception.Message);
            return g;
        }

        static void addRow(DataGridView g, params DataGridViewCell[] cells)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.Cells.AddRange(cells);
            g.Rows.Add(row);
        }

        static DataGridViewCell textCell(string text)
        {
            return new DataGridViewTextBoxCell { Value = text };
        }

        static DataGridViewComboBoxCell comboCell(IEnumerable<string> items, string value)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
            foreach (string i in items)
                if (!cell.Items.Contains(i))
                    cell.Items.Add(i);
            // Each item is added once. A value not in the list leaves the cell empty, because a
            // combo cell cannot hold a value outside its items.
            cell.Value = cell.Items.Contains(value) ? value : null;
            return cell;
        }

        void changeSchedule(DataGridView g, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            ScheduleItem s = pribor._arrSchedule[e.RowIndex];
            string text = Convert.ToString(g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // Names are limited to 16 bytes as produced by Func.ToAsciiArray. A longer name is
            // rejected and the item keeps its old name.
            if (e.ColumnIndex == 1 && Func.ToAsciiArray(text).Length > 16)
                labelState.Text = "Название сценария не может содержать более 16 символов";
            else if (e.ColumnIndex == 1)
                s._nameSchedule = text;
            else if (e.ColumnIndex == 2)
                s._stateSchedule = text == "Включен" ? 2 : 1;
            else if (e.ColumnIndex == 3)
            {
                // State "Включен" is stored as 2 and anything else as 1. A scenario type not found
                // in the list, including the empty entry, becomes 0.
                TypeSchedule mode = pribor._listModeSchedule.Find(m => m._displayValue == text);
                s._typeWizard = mode != null ? mode._numm : 0;
            }
            BeginInvoke((Action)showSection);
        }

        /// <summary> День - из списка controlField, время - "ч:м" (минуты с начала дня, до 24:0) </summary>
        void changeInterval(ScheduleItem s, DataGridView g, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DateTimeItem item = s._list[e.RowIndex];
            string text = Convert.ToString(g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (e.ColumnIndex == 0 || e.ColumnIndex == 2)
            {
                // controlField is called for the edited cell so that _arrNV holds its choices. The
                // chosen name is mapped back to its value, and an unknown name changes nothing.
                pribor.controlField(e.ColumnIndex, e.RowIndex, g.Name, "");
                NV nv = pribor._arrNV.Find(n => n.name == text);
                if (nv != null && e.ColumnIndex == 0)
                    item._dayWeekStart = nv.value;
                else if (nv != null)
                    item._dayWeekEnd = nv.value;
            }
            else
            {
                string[] hm = text.Split(':');
                int h, m;
                // Accepted times run from 0:0 to 24:0: "24:0" gives 1440, while "24:1", "9:60" or
                // "-1:0" are rejected with a message and leave the item unchanged.
                if (hm.Length == 2 && int.TryParse(hm[0], out h) && int.TryParse(hm[1], out m) && h >= 0 && m >= 0 && m < 60 && h * 60 + m <= 1440)
                {
                    if (e.ColumnIndex == 1)
                        item._timeStart = h * 60 + m;
                    else
                        item._timeEnd = h * 60 + m;
                }
                else
                    labelState.Text = "Неверное время: " + text;
            }
            // The item's byte form is refreshed after every edit, including a rejected one.
            s.fillArrByte();
            BeginInvoke((Action)showSection);
        }

        /// <summary> Новый интервал - день после последнего; после воскресенья AddItem его не добавляет </summary>
        void addInterval(ScheduleItem s)
        {
            int count = s._list.Count;
            s.AddItem();
            // AddItem reports nothing when it adds no interval, so comparing the list length
            // before and after shows whether one was added.
            if (s._list.Count == count)
                labelState.Text = "Интервал не добавлен: последний интервал кончается в воскресенье";
            s.fillArrByte();
            showSection();
        }

        void delInterval(ScheduleItem s, int index)
        {
            // An index outside the list, such as -1 from an empty grid, is ignored.
            if (index < 0 || index >= s._list.Count)
                return;
            s.DelItem(index);
            s.fillArrByte();
            showSection();
        }

        /// <summary> Праздник: дата "дд.мм.гггг"; пустая строка - дня нет </summary>
        void changeHoliday(DataGridView g, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            HolidayItem h = pribor._arrHoliday[e.RowIndex];
            string text = Convert.ToString(g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Trim();
            DateTime dt;
            // An empty cell unchecks the holiday. Otherwise only an exact dd.MM.yyyy date is
            // accepted, so a single-digit day or month is rejected and the holiday keeps its old
            // date.
            if (text == "")
                h._isCheck = false;
            else if (DateTime.TryParseExact(text, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                h._isCheck = true;
                h._dt = dt;
            }
            else
                labelState.Text = "Неверная дата: " + text;
            BeginInvoke((Action)showSection);
        }
    }
}
