/*
 * Learns, adds, deletes and resets GL radio devices, and adds, writes and finds keys, all from the
 * main window. The stub is fed block and key commands, and its image file and logged traffic are
 * checked. Job runs one window action and waits up to 60 seconds for it to end with the expected
 * status.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Радиоустройства и ключи GL из главного окна рядом с заглушкой прибора (помощники - StartWindowTests)
    public partial class StartWindowTests
    {
        void Job(Action job, string message)
        {
            job();
            Assert.True(Wait(() => form.actionRW == "" && form.labelState.Text.StartsWith(message), 60), form.labelState.Text);
        }

        [Fact]
        public void DevicesAndKeysChangePanelTables()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[1256 * 16]);
            Start("GL", "/dev/ttyUSB93", file);
            Read();
            form.selectMenu("zn");
            Job(form.learnDevice, "Радиоустройство не обнаружено");
            // прибор слышит Термо-Р2 (13), затем Розетку-Р2 (14): тип и номер в регистре обучения 0x37
            string[] heard = { "000000000000000D0000010203040506", "000000000000000E00000A0B0C0D0E0F" };
            for (int zone = 1; zone <= 2; zone++)
            {
                ((NumericUpDown)form.panelSection.Controls.Find("zoneRR", true).Single()).Value = zone;
                stand.StandardInput.WriteLine("block 55 " + heard[zone - 1]);
                Job(form.learnDevice, "Обнаружено: " + (zone == 1 ? "Термо-Р2" : "Розетка-Р2"));
                Job(form.addDevice, "Радиоустройство добавлено в зону " + zone);
            }
            byte[] image = File.ReadAllBytes(file);
            Assert.Equal(new byte[] { 0, 13, 0, 1, 1, 2, 3, 4, 5, 6 }, image.Skip(2304 + 6).Take(10));
            Assert.Equal(new byte[] { 1, 14, 0, 2, 10, 11, 12, 13, 14, 15 }, image.Skip(2320 + 6).Take(10));
            Assert.Equal(2, ((DataGridView)form.panelSection.Controls.Find("DGVRR", true).Single()).RowCount);

            ((NumericUpDown)form.panelSection.Controls.Find("zoneRR", true).Single()).Value = 1;
            Job(form.delDevice, "Радиоустройство зоны 1 удалено");
            Assert.Equal(0, File.ReadAllBytes(file)[2304 + 7]);
            Assert.Equal("Розетка-Р2 (Радиоустройство)", Cell("DGVRR", "nameDevice", 0).Value);
            // The log is cleared first, so any match can only come from the reset. With the
            // 3-character prefix and 3 characters per byte, position 66 is byte 21 of the logged
            // frame.
            lock (standLines)
                standLines.Clear();
            Job(form.resetDevice, "Радиоустройство зоны 1 сброшено");
            lock (standLines)
                Assert.Contains(standLines, l => l.StartsWith("<< 17-FF-2C-00-00-37-00-00-04-") && l.Substring(66, 2) == "01");

            // два ключа у считывателя - в ключи 1 и 2, запись - в ключи прибора
            form.selectMenu("ky");
            Job(form.addKey, "Ключ не поднесен к считывателю");
            stand.StandardInput.WriteLine("key 0102030405060A");
            // The status shows the key's seven bytes reversed; the key table from 1024 stores them
            // in the order given, followed by 1.
            Job(form.addKey, "Ключ 1 добавлен: 0A060504030201");
            stand.StandardInput.WriteLine("key 11121314151617");
            Job(form.addKey, "Ключ 2 добавлен");
            Assert.Equal("17161514131211", Cell("DGVKey", "tmk", 1).Value);
            form.buttonWrite.PerformClick();
            Assert.True(Wait(() => form.actionRW == "", 60));
            image = File.ReadAllBytes(file);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 10, 1 }, image.Skip(1024).Take(8));
            Assert.Equal(new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 1 }, image.Skip(1040).Take(8));
            // The zone 2 device added before the key write is still in its record.
            Assert.Equal(14, image[2320 + 7]);

            Assert.True(Wait(() => form.pribor != null, 30));
            // The second key presented is still in the reader buffer, so findKey reports it until
            // the buffer is cleared.
            Job(form.findKey, "Ключ найден: № 2");
            Job(form.clearBuffKey, "Буфер ключа очищен");
            Job(form.findKey, "Ключ не поднесен к считывателю");
        }
    }
}
