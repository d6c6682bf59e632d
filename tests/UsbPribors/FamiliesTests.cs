/*
 * Runs each remaining panel family through the main window beside the stub. The detected class
 * must match, and every listed menu must show a non-empty grid. One list parameter is then
 * changed, written and parsed back from the stub's image by a fresh instance of the same class. A
 * second test edits GL communicator users, the SIM count and a partition name, then checks their
 * bytes and a new read. Write clicks the write button, requires actionRW to be write at once, and
 * waits up to 120 seconds for it to clear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Поиск, чтение и запись прочих семейств приборов (GL и Кобальт - в тестах выше) через главное окно рядом
    // с заглушкой прибора; коммуникатор и названия разделов GL
    public partial class StartWindowTests
    {
        void Write()
        {
            form.buttonWrite.PerformClick();
            Assert.Equal("write", form.actionRW);
            Assert.True(Wait(() => form.actionRW == "", 120));
        }

        static IEnumerable<DataGridView> Grids(Control c)
        {
            // Depth-first: a DataGridView is returned without searching its children, and any
            // other control is searched recursively.
            return c.Controls.Cast<Control>().SelectMany(x => x is DataGridView ? new[] { (DataGridView)x } : Grids(x));
        }

        [Fact]
        public void EachFamilyIsFoundReadEditedAndWritten()
        {
            // ExpressPowerPro: значения из списков (SMS, оповещение, звук 48; пределы температуры 100 и 50)
            byte[] epp = new byte[92 * 16];
            epp[240] = epp[272] = epp[336] = 48;
            epp[816] = 100;
            epp[832] = 50;
            // GAuto: пользователь 1 (с 0x78) - телефон 89123456789, пароль "1234" с 24-го байта
            byte[] gauto = new byte[0x78 + 32];
            new byte[] { 8, 9, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0xFF, 0xFF, 0xFF, 0xFF }.CopyTo(gauto, 0x78);
            Func.ToAsciiArray("1234").CopyTo(gauto, 0x78 + 24);
            foreach (string family in new[] { "GranitNew", "GranitNewAuto komm=GT", "GranitNewLav", "GAuto komm=GT", "GLav komm=GT", "ExpressPowerPro", "ModemGtIp" })
            {
                // Words after the type, such as komm=GT, are appended to the image path passed to
                // Start. ExpressPowerPro and GAuto get prepared images, and the rest get an empty
                // file.
                string type = family.Split(' ')[0], file = Path.GetTempFileName();
                File.WriteAllBytes(file, type == "ExpressPowerPro" ? epp : type == "GAuto" ? gauto : new byte[0]);
                Start(type, "/dev/ttyUSB120", file + family.Substring(type.Length));
                Assert.Equal(type, form.pribor.GetType().Name);
                // у модема нет ни меню, ни чтения и записи
                Assert.Equal(type != "ModemGtIp", form.buttonRead.Visible);
                if (type != "ModemGtIp")
                {
                    Read();
                    if (type == "GAuto")
                    {
                        // пароль, прочитанный и модемом, и самим прибором, не удваивается ("12341234")
                        form.selectMenu("kmGT");
                        Assert.Equal("1234", Cell("dgvUsers", "Pass", 0).Value);
                    }
                    foreach (string key in MenuShown().Where(k => "pr zn ky pt kmGT km0000".Split(' ').Contains(k)))
                    {
                        form.selectMenu(key);
                        Assert.Contains(Grids(form.panelSection), g => g.RowCount != 0);
                    }
                    form.selectMenu("pr");
                    // Choosing an editable list cell with at least two choices, and a choice
                    // different from its current value, means the write always changes something.
                    DataGridViewComboBoxCell cell = ((DataGridView)form.panelSection.Controls[0]).Rows.Cast<DataGridViewRow>()
                        .SelectMany(r => r.Cells.OfType<DataGridViewComboBoxCell>()).First(c => !c.ReadOnly && c.Items.Count > 1);
                    NV field = (NV)cell.Tag;
                    string text = cell.Items.Cast<string>().First(i => i != Convert.ToString(cell.Value));
                    cell.Value = text;
                    // The Pribor is kept because the panel restarts after the write. The file
                    // image is padded or cut to form.dataSettings.Length before back parses it.
                    Pribor pr = form.pribor;
                    Write();
                    // записанный образ прибора (после записи он перезапускается) тот же класс разбирает в выбранное значение
                    Pribor back = (Pribor)Activator.CreateInstance(pr.GetType(), 0, pr._countZone, -1);
                    back._listKomm.AddRange(pr._listKomm);
                    back.initPribor();
                    byte[] image = File.ReadAllBytes(file);
                    Array.Resize(ref image, form.dataSettings.Length);
                    back.convertArrInField(image);
                    back.controlField(0, 0, "DGVGenParamm", field.name);
                    Assert.Equal(text, back.getTextParamm());
                }
                // Every family uses the same link name, so form and stand are disposed and cleared
                // before the next Start.
                Dispose();
                form = null;
                stand = null;
            }
        }

        [Fact]
        public void GlCommunicatorAndPartitionNamesAreReadEditedAndWritten()
        {
            string file = Path.GetTempFileName();
            byte[] stored = new byte[1256 * 16];
            stored[50] = 2;                                             // коммуникатор GT: две SIM
            // пользователь 1: телефон +791234567890, время дозвона 30 сек.
            new byte[] { 0xFB, 7, 9, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0xFF, 0xFF, 0, 1 }.CopyTo(stored, 118);
            File.WriteAllBytes(file, stored);
            Start("GL", "/dev/ttyUSB121", file + " komm=GT");
            Read();
            form.selectMenu("kmGT");
            Assert.Equal("2", Cell("dgvGenParamm", "countSIM", 0).Value);
            Assert.Equal("1", Cell("dgvUsers", "numUser", 0).Value);
            Assert.Equal("+791234567890", Cell("dgvUsers", "Numm", 0).Value);
            Cell("dgvUsers", "Numm", 1).Value = "+79007654321";
            // A fixed one-second pause: the condition never holds, so Wait runs all 20 polls and
            // its false result is ignored.
            Wait(() => false, 1);
            Cell("dgvUsers", "Pass", 1).Value = "4321";
            Cell("dgvGenParamm", "countSIM", 0).Value = "1";
            form.selectMenu("pt");
            Cell("DGVPartition", "def", 0).Value = "Склад";
            Write();
            byte[] image = File.ReadAllBytes(file);
            Assert.Equal(1, image[50]);
            Assert.Equal(Func.ToAsciiArray("Склад"), image.Skip(17024).Take(5));
            // пользователь 2 (с 118 + 38): телефон, пароль с 30-го байта; при новом чтении - в таблице
            Assert.Equal(new byte[] { 0xFB, 7, 9, 0, 0, 7, 6, 5, 4, 3, 2, 1, 0xFF }, image.Skip(156).Take(13));
            Assert.Equal(Func.ToAsciiArray("4321"), image.Skip(156 + 30).Take(4));
            // After the write the panel must be found again; the new read must then show user 2's
            // number and password in the table.
            Assert.True(Wait(() => form.pribor != null, 30));
            Read();
            form.selectMenu("kmGT");
            Assert.Equal("+79007654321", Cell("dgvUsers", "Numm", 1).Value);
            Assert.Equal("4321", Cell("dgvUsers", "Pass", 1).Value);
        }
    }
}
