/*
 * Drives the RemoteProgramming window as a six-argument launch would, against the databases in the
 * directory from Databases(), and judges the outcome by the text in the window's report grid and
 * by rows in the ПЕРЕДАТЬ queue table. The write path is checked twice. In the first run a shell
 * script beside it serves pending queue rows, and the test expects success and exactly one queued
 * chunk. In the second run nothing serves the queue, and the test rewinds the private dt field so
 * the timer's deadline passes. The read path loads a 1024-byte settings file and counts the rows
 * the window adds to the device's tables.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Окно удаленного программирования, открытое как в Program.Main (шесть аргументов), на
    // базах с начальными данными: запись Кобальта № 1 (код 2, на связи) ставит куски настроек в
    // ПЕРЕДАТЬ и ждет СТАТУС, чтение файла настроек заполняет базу
    public partial class StartWindowTests
    {
        /// <summary>
        /// Takes the first child of the control named dgv and returns column 1 of each row.
        /// Convert.ToString turns an empty cell into an empty string, so blank rows never throw.
        /// </summary>
        static string[] Report(RemoteProgramming rp)
        {
            DataGridView g = (DataGridView)rp.Controls.Find("dgv", true).Single().Controls[0];
            return g.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)).ToArray();
        }

        static DataView Queue()
        {
            // Returns the queue columns the write tests assert on. Row order is left to the
            // database, so the tests index row 0 only once a single row is known to exist.
            return Func.SelectDb(DBConnectionManager.connArchiv, "select КОД_ПРИБОРА, КОД_МОДЕМА, КОД_КАНАЛА, КОД_КОМАНДЫ, ДАННЫЕ, СТАТУС from ПЕРЕДАТЬ");
        }

        [Fact]
        public void RemoteWriteQueuesChunksAndSucceedsWhenSenderMarksThemDone()
        {
            string dir = Databases();
            // заглушка программы связи: ожидающие строки ПЕРЕДАТЬ - выполнены
            Process sender = Process.Start(new ProcessStartInfo("sh", Path.Combine(Root(), "stubs/SendQueue/send-queue.sh") + " " + Path.Combine(dir, "Archive.sar") + " 0.2") { UseShellExecute = false });
            // The script is already running when the window is created; its arguments are the path
            // of Archive.sar in the test directory and 0.2.
            RemoteProgramming rp = new RemoteProgramming("write", dir, "", 2, "16909060", 30);
            try
            {
                rp.Show();
                // Wait pumps window messages between polls, so the window's timer keeps ticking
                // while the test waits up to 40 s for the success line.
                Assert.True(Wait(() => Report(rp).Contains("Прибор успешно запрограммирован."), 40));
                DataView q = Queue();
                Assert.Equal(1, q.Count);
                // прибор 2 через свой модем 2 и канал приемника 1; команда 98, данные - кадр Кобальта
                Assert.Equal(new[] { 2, 2, 1, 98, 6 }, new[] { "КОД_ПРИБОРА", "КОД_МОДЕМА", "КОД_КАНАЛА", "КОД_КОМАНДЫ", "СТАТУС" }.Select(c => Convert.ToInt32(q[0][c])));
                // Only the first four bytes of ДАННЫЕ are pinned; the rest of the frame is not
                // compared.
                Assert.Equal(new byte[] { 0x97, 98, 0, 0x80 }, ((byte[])q[0]["ДАННЫЕ"]).Take(4));
            }
            finally
            {
                // Sits in finally, so the script is killed even when an assertion fails, and
                // before the window is closed.
                sender.Kill();
                rp.Close();
            }
        }

        [Fact]
        public void RemoteWriteReportsTimeoutWhenQueueIsNotServed()
        {
            RemoteProgramming rp = new RemoteProgramming("write", Databases(), "", 2, "16909060", 30);
            try
            {
                rp.Show();
                // Without a sender the queued row is never served; waiting for it means the chunk
                // has been queued before dt is rewound.
                Assert.True(Wait(() => Queue().Count == 1, 10));
                // срок окна - 2 минуты от постановки куска (timer_Tick: ts.Minutes > 1), настройки у
                // него нет: начало отсчета переносится на 2 минуты назад, дальше - следующий тик
                FieldInfo dt = typeof(RemoteProgramming).GetField("dt", BindingFlags.NonPublic | BindingFlags.Instance);
                // Going back two minutes makes ts.Minutes equal 2 on the next tick, which passes
                // the > 1 check. A rewind of one minute would leave Minutes at 1 until another
                // minute had passed.
                dt.SetValue(rp, DateTime.Now.AddMinutes(-2));
                Assert.True(Wait(() => Report(rp).Contains("Не удалось запрограммировать прибор."), 10));
                // After the timeout the row is still there with status 0, unlike the 6 seen when
                // the script served it.
                Assert.Equal(0, Convert.ToInt32(Queue()[0]["СТАТУС"]));
            }
            finally
            {
                rp.Close();
            }
        }

        [Fact]
        public void RemoteReadOfSettingsFileFillsDatabase()
        {
            string dir = Databases();
            string file = Path.GetTempFileName();
            // Only byte 18 and bytes 28 to 36 are non-zero; every other byte the reader sees is
            // zero.
            byte[] settings = new byte[1024];
            settings[18] = 2;
            new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 1, 1 }.CopyTo(settings, 28);
            File.WriteAllBytes(file, settings);
            // In read mode the device code is 0, and the device is identified by type 30 and the
            // serial number given here, which the queries below use to find it.
            RemoteProgramming rp = new RemoteProgramming("read", dir, file, 0, "305419896", 30);
            try
            {
                rp.Show();
                // Asserted straight after Show with no Wait, so the read has already finished by
                // the time Show returns.
                Assert.Contains("Конфигурация успешно считана.", Report(rp));
                // Count is used here to fetch the new device's id, which scopes each count below.
                int id = Count("select КОД_ПРИБОРА from ПРИБОР where КОД_ТП = 30 and ЗАВОДСКОЙ_НОМЕР = '305419896'");
                Assert.Equal(1, Count("select Count(*) from БЛОК where КОД_ПРИБОРА = " + id));
                Assert.Equal(6, Count("select Count(*) from ЗОНА where КОД_ПРИБОРА = " + id));
                Assert.Equal(1, Count("select Count(*) from КЛЮЧИ where КОД_ПРИБОРА = " + id));
                Assert.Equal(1, Count("select Count(*) from МОДЕМ where КОД_ПРИБОРА = " + id));
                // событие нового прибора и запись журнала синхронизации
                Assert.Equal(22, Convert.ToInt32(Func.SelectDb(DBConnectionManager.connArchiv, "select КОД_СОБЫТИЯ from СОБЫТИЯ where КОД_ПРИБОРА = " + id)[0][0]));
                Assert.Equal("0002 Кобальт", Func.SelectDb(DBConnectionManager.connArchiv, "select G from Journal where I = 'Автоматическая синхронизация данных' and C = " + id)[0][0]);
                // файл настроек, который нельзя прочитать (нет папки): конструктор окна не падает
                RemoteProgramming bad = new RemoteProgramming("read", dir, Path.Combine(dir, "нет-папки", "s.bin"), 0, "305419896", 30);
                Assert.DoesNotContain("Конфигурация успешно считана.", Report(bad));
                bad.Close();
            }
            finally
            {
                rp.Close();
            }
        }
    }
}
