/*
 * Reaches controls in the form's current section by name and presses its buttons, checking that
 * actionRW names the expected action and then returns to empty. One test writes status blocks into
 * the stub's image and reads them into the failure and line grids. It then turns on auto-update
 * and changes a block through the stub's input to see the grid refresh. The other test sets the
 * stub's clock, reads it, and then sets it from the computer's clock.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Раздел "Состояние" главного окна рядом с заглушкой прибора: блоки состояния в
    // таблицах каталогов, автообновление; часы прибора - чтение и установка по часам компьютера
    public partial class StartWindowTests
    {
        Control Part(string name)
        {
            // Searches nested controls. Single fails unless exactly one control has that name in
            // the current section, so selectMenu must be called first.
            return form.panelSection.Controls.Find(name, true).Single();
        }

        string Value(string grid, int row, int column)
        {
            return Convert.ToString(((DataGridView)Part(grid)).Rows[row].Cells[column].Value);
        }

        void Click(string button, string action)
        {
            ((Button)Part(button)).PerformClick();
            // Checked right after PerformClick, so the click must set actionRW before the exchange
            // completes.
            Assert.Equal(action, form.actionRW);
            Assert.True(Wait(() => form.actionRW == "", 60));
        }

        [Fact]
        public void StateShowsPanelBlocksAndRefreshesWhileAutoUpdate()
        {
            string file = Path.GetTempFileName();
            byte[] stored = new byte[251 * 16];
            // A block's offset is (block - 1) * 16: block 209 starts at 208 * 16 = 3328, and block
            // 210 at 3344.
            stored[208 * 16] = 1;                                       // блок 209: сеть 220В
            stored[209 * 16 + 2] = 5;                                   // блок 210: состояние зоны 1
            stored[209 * 16 + 6] = 6;                                   // и зоны 2
            File.WriteAllBytes(file, stored);
            Start("GL", "/dev/ttyUSB90", file);
            form.selectMenu("st");
            Click("buttonReadState", "state");
            Assert.Equal("Сеть 220В.", Value("DGVStateFailure", 0, 0));
            Assert.Equal("1", Value("DGVStateFailure", 0, 1));
            Assert.Equal("5", Value("DGVStateLine", 0, 3));
            Assert.Equal("6", Value("DGVStateLine", 1, 3));

            ((CheckBox)Part("checkAutoUpdate")).Checked = true;
            // While auto-update is on, no menu links are visible; turning it off brings back st
            // and jl.
            Assert.Empty(MenuShown());
            // Changes the block in the running stub. No read button is pressed, so the grid can
            // reach 7 only through auto-update.
            stand.StandardInput.WriteLine("block 209 07");
            Assert.True(Wait(() => Value("DGVStateFailure", 0, 1) == "7", 30));
            ((CheckBox)Part("checkAutoUpdate")).Checked = false;
            Assert.Equal(new[] { "st", "jl" }, MenuShown());
        }

        [Fact]
        public void ClockIsReadAndSetFromComputer()
        {
            Start("GL", "/dev/ttyUSB92", Path.GetTempFileName());
            stand.StandardInput.WriteLine("clock 2020-01-02 03:04:05");
            form.selectMenu("st");
            Click("buttonReadState", "state");
            // Seconds are not compared, only the date, hour and minute set on the stub before the
            // read.
            Assert.StartsWith("Время прибора: 02.01.2020 03:04", Part("labelClock").Text);
            Click("buttonSetClock", "clock");
            // Only the date is compared, so the assertion holds across minute changes but not
            // across midnight.
            Assert.StartsWith("Время прибора: " + DateTime.Now.ToString("dd.MM.yyyy"), Part("labelClock").Text);
            Assert.Equal("Время установлено", form.labelState.Text);
        }
    }
}
