/*
 * Reads a GL panel's whole configuration into a backup file through the main window, then writes
 * backups back. An empty file is refused with a parse error, while an edited copy reaches the
 * stub's image at the same offsets.
 */
using System.IO;
using System.Linq;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Резервная копия GL из главного окна рядом с заглушкой прибора (помощники - StartWindowTests)
    public partial class StartWindowTests
    {
        [Fact]
        public void BackupReadsPanelToFileAndWritesItBack()
        {
            // название зоны 3 и блок 2000 (радиоустройства в резервной копии, backupRR)
            string file = Path.GetTempFileName(), backup = Path.GetTempFileName(), empty = Path.GetTempFileName();
            // The image is 2064 blocks of 16 bytes. Zone 3's name sits at 16384 + 2*16 and block
            // 2000 at 1999*16, and both keep these offsets in the backup file.
            byte[] stored = new byte[2064 * 16];
            Func.ToAsciiArray("Склад").CopyTo(stored, 16384 + 2 * 16);
            new byte[] { 0xAA, 0xBB }.CopyTo(stored, 1999 * 16);
            File.WriteAllBytes(file, stored);
            Start("GL", "/dev/ttyUSB95", file);
            Assert.True(form.toolRW.Items["readBackup"].Visible);
            form.readBackup(backup);
            Assert.True(Wait(() => form.labelState.Text.StartsWith("Резервная копия сохранена"), 60), form.labelState.Text);
            byte[] copy = File.ReadAllBytes(backup);
            Assert.Equal(new byte[] { 0xAA, 0xBB }, copy.Skip(1999 * 16).Take(2));
            Assert.Equal("Склад", Func.AsciiArrayToString(copy.Skip(16384 + 32).Take(5).ToArray()));

            form.writeBackup(empty);
            // Checked without waiting, so the parse error is already shown when writeBackup
            // returns.
            Assert.Equal("Ошибка разбора конфигурации", form.labelState.Text);
            // измененная копия - в прибор
            copy[1999 * 16] = 0xCC;
            Func.ToAsciiArray("Архив").CopyTo(copy, 16384 + 32);
            File.WriteAllBytes(backup, copy);
            form.writeBackup(backup);
            Assert.True(Wait(() => form.actionRW == "", 60));
            byte[] image = File.ReadAllBytes(file);
            Assert.Equal(new byte[] { 0xCC, 0xBB }, image.Skip(1999 * 16).Take(2));
            Assert.Equal("Архив", Func.AsciiArrayToString(image.Skip(16384 + 32).Take(5).ToArray()));
        }
    }
}
