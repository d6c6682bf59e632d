/*
 * Builds a GL configuration image in a temporary file, starts the main window on the device stub
 * with it, and opens the "sl" section. It checks that the schedule, interval and holiday grids
 * show the stored values, then edits them through the grids. After pressing Write, it reads the
 * file back and checks the changed bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Расписания и праздники GL из главного окна рядом с заглушкой прибора (помощники - StartWindowTests)
    public partial class StartWindowTests
    {
        /// <summary>
        /// Searches panelSection recursively by control name; Single throws unless exactly one
        /// match exists, so a duplicated or missing grid fails the test here.
        /// </summary>
        DataGridView Grid(string name)
        {
            return (DataGridView)form.panelSection.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Stores minutes since midnight as a two-byte short in BitConverter order; 1440 still
        /// fits.
        /// </summary>
        static void Minutes(byte[] image, int position, int minutes)
        {
            BitConverter.GetBytes((short)minutes).CopyTo(image, position);
        }

        [Fact]
        public void SchedulesShowPanelAndWriteChanges()
        {
            // сценарий 1 "Полив по графику" (16 знаков, без нуля в конце): включен, пн 8:00-18:00; сценарий 2 "Свет": вт 8:00 - ср 18:00, тип 8;
            // праздник 25.12.23
            string file = Path.GetTempFileName();
            // 1256 × 16 = 20096 bytes, the same image size the stub reads and writes back.
            byte[] stored = new byte[1256 * 16];
            Func.ToAsciiArray("Полив по графику").CopyTo(stored, 16048);
            Func.ToAsciiArray("Свет").CopyTo(stored, 16064);
            stored[19040] = 2;
            // Schedule blocks are 64 bytes apart (19040, 19104). Start minutes begin at offset 1
            // and end minutes at offset 17, two bytes per weekday. So +2 is Monday, and 480 shows
            // as "8:0".
            Minutes(stored, 19040 + 1 + 2, 480);
            Minutes(stored, 19040 + 17 + 2, 1080);
            // Tuesday starts at 480, and Wednesday has start 1440 and end 1080. The asserted grid
            // shows this as one Tuesday 8:0 to Wednesday 18:0 row.
            Minutes(stored, 19104 + 1 + 4, 480);
            Minutes(stored, 19104 + 17 + 4, 1440);
            Minutes(stored, 19104 + 17 + 6, 1080);
            stored[19104 + 50] = 8;
            new byte[] { 25, 12, 23 }.CopyTo(stored, 18944);
            File.WriteAllBytes(file, stored);
            Start("GL", "/dev/ttyUSB94", file);
            Read();
            form.selectMenu("sl");
            DataGridView schedules = Grid("DGVSchedule");
            // The empty type cell has a null value, so it is mapped to "" before comparing.
            Assert.Equal(new object[] { "Полив по графику", "Включен", "" }, schedules.Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value ?? ""));
            Assert.Equal(new object[] { "Свет", "Отключен", "8. Автоматизация охраны периметра" }, schedules.Rows[1].Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value));
            Assert.Equal(new object[] { "Понедельник", "8:0", "Понедельник", "18:0" }, Grid("DGVDateTimeSchedule").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            Assert.Equal("25.12.2023", Grid("DGVHoliday").Rows[0].Cells[1].Value);

            ((ComboBox)form.panelSection.Controls.Find("nummSchedule", true).Single()).SelectedIndex = 1;
            Wait(() => Grid("DGVDateTimeSchedule").RowCount == 1 && Equals(Grid("DGVDateTimeSchedule").Rows[0].Cells[2].Value, "Среда"), 5);
            Assert.Equal(new object[] { "Вторник", "8:0", "Среда", "18:0" }, Grid("DGVDateTimeSchedule").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            // новый интервал - четверг; время окончания 20:30
            form.panelSection.Controls.Find("nummSchedule", true).Single().Parent.Controls.OfType<Button>().First(b => b.Text == "Добавить интервал").PerformClick();
            Grid("DGVDateTimeSchedule").Rows[1].Cells[3].Value = "20:30";
            // The condition never holds, so this only lets the form process the edit for the
            // timeout.
            Wait(() => false, 1);
            Assert.Equal(new object[] { "Четверг", "0:1", "Четверг", "20:30" }, Grid("DGVDateTimeSchedule").Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            Grid("DGVSchedule").Rows[1].Cells[1].Value = "Ночное освещение дома";
            Wait(() => false, 1);
            // A 21-character name is rejected with this message; the next edit uses an accepted
            // 4-character one.
            Assert.Equal("Название сценария не может содержать более 16 символов", form.labelState.Text);
            Grid("DGVSchedule").Rows[1].Cells[1].Value = "Ночь";
            Wait(() => false, 1);
            Grid("DGVHoliday").Rows[1].Cells[1].Value = "01.01.2024";
            Wait(() => false, 1);

            form.buttonWrite.PerformClick();
            Assert.True(Wait(() => form.actionRW == "", 60));
            byte[] image = File.ReadAllBytes(file);
            Assert.Equal("Ночь", Func.AsciiArrayToString(image.Skip(16064).Take(4).ToArray()));
            // A name shorter than 16 characters is followed by a zero byte, unlike the
            // 16-character name.
            Assert.Equal(0, image[16068]);
            // Thursday is offset +8. The new interval starts at minute 1, and 20:30 is stored as
            // 1230.
            Assert.Equal(1, BitConverter.ToInt16(image, 19104 + 1 + 8));
            Assert.Equal(1230, BitConverter.ToInt16(image, 19104 + 17 + 8));
            // The added holiday follows the first as day, month and two-digit year.
            Assert.Equal(new byte[] { 25, 12, 23, 1, 1, 24 }, image.Skip(18944).Take(6));
        }
    }
}
