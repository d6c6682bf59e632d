/*
 * Starts the PanelStub device stub under mono with a type, a port path and an image file, waits
 * for its "ready" line, then opens FormMain and waits until the window has found the device. The
 * stub's output is collected on a background thread into standLines under a lock, so tests can
 * inspect the frames it logged; commands reach the stub through its standard input. xUnit creates
 * a new class instance for each test and calls Dispose afterwards. Dispose closes that test's
 * window, tells the stub to quit and resets the static MetaDataProgramm state, which would
 * otherwise carry over to the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Главное окно UsbPribors рядом с заглушкой прибора (stubs/PanelStub): окно находит
    // прибор и показывает его тип и меню, чтение заполняет разделы, запись меняет образ прибора,
    // неверное значение отмечается и не пишется
    public partial class StartWindowTests : IDisposable
    {
        /// <summary>
        /// Stub process of the current test. Dispose skips it when it is null, either because Start
        /// was never called or because a test has already stopped the stub and cleared it.
        /// </summary>
        Process stand;
        /// <summary>
        /// Written from the stub's output thread and read from the test thread, so every access
        /// locks the list itself.
        /// </summary>
        List<string> standLines = new List<string>();
        FormMain form;

        // заглушка прибора: mono PanelStub.exe <тип> <ссылка> image=<файл>; окно - как при запуске
        void Start(string type, string link, string image)
        {
            ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe") + " " + type + " " + link + " image=" + image);
            si.UseShellExecute = false;
            si.RedirectStandardInput = true;
            si.RedirectStandardOutput = true;
            stand = Process.Start(si);
            // The handler is attached before BeginOutputReadLine so that no line is missed; a null
            // e.Data marks end of stream and is skipped.
            stand.OutputDataReceived += (s, e) => { if (e.Data != null) lock (standLines) standLines.Add(e.Data); };
            stand.BeginOutputReadLine();
            // The form is created only after the stub reports ready, so the window's device search
            // starts against a running stub.
            Assert.True(Wait(() => { lock (standLines) return standLines.Any(l => l.StartsWith("ready")); }, 10));
            form = new FormMain();
            form.Show();
            Assert.True(Wait(() => form.pribor != null, 30));
        }

        public void Dispose()
        {
            if (form != null)
                form.Close();
            if (stand != null)
            {
                // The stub is asked to quit through its input. After 5 s the test moves on whether
                // or not it has exited; it is not killed.
                stand.StandardInput.WriteLine("quit");
                stand.WaitForExit(5000);
            }
            // These statics live outside the form and survive Close, so a connection or read state
            // from one test would otherwise reach the next.
            MetaDataProgramm.versHW1 = MetaDataProgramm.versHW2 = MetaDataProgramm.versProtokolModem = 0;
            MetaDataProgramm.isConnect = MetaDataProgramm.isReadConf = false;
            MetaDataProgramm.isAutoUpdate = isAutoUpdate.None;
        }

        /// <summary>
        /// Polls done every 20 ms for at most seconds * 50 rounds (60 s gives 3000), calling
        /// DoEvents each time so the window's timers and handlers run on this thread. done is
        /// evaluated once more at the end, so a condition met during the last sleep still counts.
        /// Wait(() =&gt; false, 1) is therefore a one-second pause that keeps the window
        /// responsive.
        /// </summary>
        internal static bool Wait(Func<bool> done, int seconds)
        {
            for (int i = 0; i < seconds * 50 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        void Read()
        {
            form.buttonRead.PerformClick();
            // actionRW returns to empty when the exchange ends. The state label is passed as the
            // assertion message, so a failed read reports the window's own text.
            Assert.True(Wait(() => form.actionRW == "", 60));
            Assert.True(MetaDataProgramm.isReadConf, form.labelState.Text);
        }

        string[] MenuShown()
        {
            // Tags hold the menu codes; only visible links are returned, in the panel's control
            // order.
            return form.panelMenu.Controls.Cast<LinkLabel>().Where(l => l.Visible).Select(l => l.Tag.ToString()).ToArray();
        }

        DataGridViewCell Cell(string grid, string field, int index)
        {
            // Cells are found by their NV tag (name and index), not by position. Single throws if
            // no cell or several cells match; zone 3, for example, is index 2.
            DataGridView g = (DataGridView)form.panelSection.Controls.Find(grid, true).Single();
            return g.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .Single(c => c.Tag is NV && ((NV)c.Tag).name == field && ((NV)c.Tag).value == index);
        }

        [Fact]
        public void WindowFindsPanelAndShowsTypeAndMenu()
        {
            Start("GL", "/dev/ttyUSB80", Path.GetTempFileName());
            Assert.IsType<GL>(form.pribor);
            Assert.StartsWith("Галактика 40 № 00-01-23-45", form.labelPribor.Text);
            // до чтения конфигурации GL дает только состояние и журнал
            Assert.Equal(new[] { "st", "jl" }, MenuShown());
            Assert.True(form.buttonRead.Visible);
            Assert.False(form.buttonWrite.Enabled);
        }

        [Fact]
        public void ReadFillsSectionsWithPanelValues()
        {
            string file = Path.GetTempFileName();
            // The image is 1256 blocks of 16 bytes, and the offsets below are byte offsets into
            // it: zone 3's name starts at 16384 + 2 * 16 = 16416.
            byte[] stored = new byte[1256 * 16];
            stored[4032] = 0x09;                                        // ПЦН1 = 1, ПЦН2 = 2
            stored[4033] = 0x20;                                        // автовозврат
            Func.ToAsciiArray("Склад").CopyTo(stored, 16384 + 2 * 16);  // название зоны 3
            File.WriteAllBytes(file, stored);
            Start("GL", "/dev/ttyUSB81", file);
            Read();
            // After a read the menu grows from st and jl to seven sections.
            Assert.Equal(new[] { "pr", "zn", "ky", "pt", "st", "jl", "sl" }, MenuShown());
            Assert.Equal("Да", Cell("DGVGenParamm", "autoSet", 0).Value);
            Assert.Equal("Замкнут, если тревога", Cell("DGVGenParamm", "pcn2mode", 0).Value);
            form.selectMenu("zn");
            Assert.Equal("Склад", Cell("DGVSHParamm", "nameZone", 2).Value);
        }

        [Fact]
        public void WriteStoresChangedValueAndRefusesInvalidOne()
        {
            // Кобальт с нулевым образом: интервал тестовых сообщений 0 - вне списка значений
            string file = Path.GetTempFileName();
            // An all-zero image of 67 blocks of 16 bytes, so every field the window reads starts
            // at 0.
            File.WriteAllBytes(file, new byte[67 * 16]);
            Start("Cobalt", "/dev/ttyUSB82", file);
            Read();
            form.buttonWrite.PerformClick();
            // With the invalid value present, Write returns at once (actionRW stays empty) and
            // marks the cell LightCoral. The one-second pause then gives the stub time to log any
            // frame, and none of its "<< " lines may carry 2C at characters 9 and 10.
            Assert.Equal("", form.actionRW);
            Assert.Equal(Color.LightCoral, Cell("DGVGenParamm", "IWork", 0).Style.BackColor);
            Wait(() => false, 1);
            lock (standLines)
                Assert.DoesNotContain(standLines, l => l.StartsWith("<< ") && l.Substring(9, 2) == "2C");

            Cell("DGVGenParamm", "IWork", 0).Value = "Нет";
            // Changing the cell text updates the device object immediately: _IWork is 1 before
            // Write is pressed.
            Assert.Equal(1, form.pribor._IWork);
            form.buttonWrite.PerformClick();
            Assert.True(Wait(() => form.actionRW == "", 60));
            // After the write, byte 18 of the stub's image holds the same 1 that the model
            // received.
            Assert.Equal(1, File.ReadAllBytes(file)[18]);
        }
    }
}
