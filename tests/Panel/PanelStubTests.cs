/*
 * Drives a real WorkPort against the PanelStub process on a pseudo-terminal link. PanelStand
 * starts the stub with a panel type, link name and image file, and talks to it through stdin and
 * stdout. PanelLink owns the WorkPort, keeps the identification answer and copies read answers
 * into an image. Each test goes Connect, Read, change a field, write through Exchange, and then
 * checks the stub's image file directly. MetaDataProgramm.wp and the hardware versions are static,
 * so PanelLink sets them on creation and clears the versions on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using dllWorkPort;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Через WorkPort с заглушкой прибора (stubs/PanelStub) на псевдотерминале: поиск и
    // опознание, чтение конфигурации в поля прибора, запись изменённого поля и чтение его обратно
    public class PanelStubTests
    {
        // Заглушка: mono PanelStub.exe <тип> <ссылка> image=<файл>, команды на stdin
        class PanelStand : IDisposable
        {
            Process process;
            public List<string> lines = new List<string>();

            public PanelStand(string type, string link, string image)
            {
                ProcessStartInfo si = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe") + " " + type + " " + link + " image=" + image);
                si.UseShellExecute = false;
                si.RedirectStandardInput = true;
                si.RedirectStandardOutput = true;
                process = Process.Start(si);
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
                process.BeginOutputReadLine();
                // Start-up blocks until the stub prints a line beginning with ready, for at most
                // 10 seconds, so no traffic is sent before it listens.
                Assert.True(Wait(() => lines.Any(l => l.StartsWith("ready")), 10));
            }

            public void Command(string text)
            {
                process.StandardInput.WriteLine(text);
            }

            public void Dispose()
            {
                Command("quit");
                process.WaitForExit(5000);
            }
        }

        // Главное окно программы в малом: WorkPort с покетом опознания (чтение блока 0), ответы
        // чтения собираются в образ настроек, принятый ответ убирает покет из очереди
        class PanelLink : IDisposable
        {
            public WorkPort wp = MetaDataProgramm.wp = new WorkPort();
            public byte[] pocketNull, image;
            public List<byte[]> received = new List<byte[]>();
            /// <summary>
            /// Auto-reset: each Connect call consumes one identification answer, so the second
            /// Connect in a test waits for a fresh one after the panel restarts.
            /// </summary>
            AutoResetEvent connected = new AutoResetEvent(false);

            public PanelLink()
            {
                // The last byte is filled with calcCheckSumm over the whole array while that byte
                // is still 0; 0x3D is also the code GetPocket treats as a read answer.
                byte[] query = { 7, 0xFF, 0x3D, 0, 0, 0, 0 };
                query[6] = Func.calcCheckSumm(query);
                wp._arrConnect = new List<byte[]> { query };
                wp.Connect += (s, isConnect, port, res, name) => { pocketNull = res; connected.Set(); };
                wp.GetPocket += (s, res, isConnect) =>
                {
                    lock (received) received.Add(res);
                    if (res[2] == 0x64)
                        return;                                         // тестовый покет прибора
                    if (res[2] == 0x3D && image != null)
                    {
                        // Bytes 4-5 carry a big-endian block number counted from 1, and each block
                        // is 16 bytes. For example, res[4]=0 and res[5]=3 give offset (3-1)*16 =
                        // 32. Data starts at byte 6, the last byte is left out, and the copy is
                        // clipped to the end of the image.
                        int pos = ((res[4] << 8 | res[5]) - 1) * 16;
                        Array.Copy(res, 6, image, pos, Math.Min(res.Length - 7, image.Length - pos));
                    }
                    // Each answer that is not a test pocket removes one queued pocket; Exchange
                    // relies on this to see the queue drain.
                    if (wp._countQueue > 0)
                        wp._queue.Dequeue();
                };
                wp.StartThread();
            }

            public Pribor Connect()
            {
                Assert.True(connected.WaitOne(20000));
                Assert.Equal(0x23, pocketNull[2]);
                MetaDataProgramm.versHW1 = pocketNull[12];
                MetaDataProgramm.versHW2 = pocketNull[15];
                // Serial is bytes 6-9 in the machine's byte order (BitConverter), and the zone
                // count is byte 11. Byte 10 equal to 4 selects GL, and any other value selects
                // Cobalt.
                int zones = pocketNull[11], serial = BitConverter.ToInt32(pocketNull, 6);
                Pribor pr = pocketNull[10] == 4 ? new GL(serial, zones, -1) : new Cobalt(serial, zones, -1);
                // Byte 16 gives GT for 1, GE for 2 and no otherwise; two communicator entries go
                // in before initPribor, as GlConfigurationTests also builds GL.
                string komm = pocketNull[16] == 1 ? "GT" : pocketNull[16] == 2 ? "GE" : "no";
                pr._listKomm.Add(new NN(komm, komm));
                pr._listKomm.Add(new NN("no", "no"));
                pr.initPribor();
                return pr;
            }

            // Очередь заполняется без тестовых покетов (как при чтении/записи в программе) и
            // ждётся до пустой
            public void Exchange(Action fill)
            {
                // Test pockets are switched off and leftover pockets are waited out before fill,
                // so the queue holds only this exchange. The 60-second wait ends when GetPocket
                // has dequeued the last pocket; the flags are then restored in reverse order.
                wp._isIgnoreEmptyBuff = true;
                wp.offTestPockets();
                Assert.True(Wait(() => wp._countQueue == 0, 10));
                fill();
                Assert.True(Wait(() => wp._countQueue == 0, 60));
                wp.onTestPockets();
                wp._isIgnoreEmptyBuff = false;
            }

            public byte[] Read(Pribor pr, int size)
            {
                // The image must exist before the read queue is filled, because GetPocket copies
                // only while image is not null; it is parsed only after the queue has drained.
                image = new byte[size];
                Exchange(() => pr.fillQueue("read", pocketNull, image, pr.createListPartArray()));
                pr.convertArrInField(image);
                return image;
            }

            public void Dispose()
            {
                wp.StopThread();
                MetaDataProgramm.versHW1 = MetaDataProgramm.versHW2 = 0;
            }
        }

        static bool Wait(Func<bool> done, int seconds)
        {
            // Polls every 50 ms, so 10 seconds means up to 200 checks. The final done() call lets
            // a condition met during the last sleep still count.
            for (int i = 0; i < seconds * 20 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        [Fact]
        public void GlIsFoundReadWrittenAndReadBackThroughWorkPort()
        {
            string file = Path.GetTempFileName();
            byte[] stored = new byte[1256 * 16];
            stored[4032] = 0x09;                                        // ПЦН1 = 1, ПЦН2 = 2
            stored[4033] = 0x20;                                        // автовзятие
            File.WriteAllBytes(file, stored);
            using (PanelStand stand = new PanelStand("GL", "/dev/ttyUSB70", file))
            using (PanelLink link = new PanelLink())
            {
                Pribor pr = link.Connect();
                Assert.IsType<GL>(pr);
                Assert.Equal(40, pr._countZone);
                link.Read(pr, stored.Length);
                Assert.Equal(1, pr._autoSet);
                Assert.Equal(2, pr._pcn2mode);

                pr._autoSet = 0;
                byte[] changed = pr.convertFieldInByte(link.image);
                link.Exchange(() => pr.fillQueue("write", link.pocketNull, changed, pr.createListPartArray()));
                Assert.Equal(0, File.ReadAllBytes(file)[4033]);

                // после записи прибор перезапускается: WorkPort находит его снова
                pr = link.Connect();
                link.Read(pr, stored.Length);
                Assert.Equal(0, pr._autoSet);
                Assert.Equal(2, pr._pcn2mode);
            }
        }

        [Fact]
        public void CobaltIsReadWrittenAndFrameWithWrongChecksumIsIgnored()
        {
            string file = Path.GetTempFileName();
            byte[] stored = new byte[67 * 16];
            stored[10] = 25;                                            // чувствительность зоны 4
            for (int i = 0; i < 7; i++)
                stored[28 + i] = (byte)(i + 1);                         // ключ 1: номер 07..01
            stored[35] = 2;                                             // ключ 1: тип 2
            File.WriteAllBytes(file, stored);
            using (PanelStand stand = new PanelStand("Cobalt", "/dev/ttyUSB71", file))
            using (PanelLink link = new PanelLink())
            {
                Pribor pr = link.Connect();
                Assert.IsType<Cobalt>(pr);
                link.Read(pr, stored.Length);
                Assert.Equal(25, pr._arrLineIN[3]._sencitiv);

                pr._arrLineIN[3]._sencitiv = 40;
                // Unlike the GL test, the write image starts all zero, so byte 35 can come only
                // from the parsed key fields. The convertFieldInByte result is clipped into it, so
                // the queue gets exactly stored.Length bytes.
                byte[] changed = new byte[stored.Length];
                byte[] bytes = pr.convertFieldInByte(changed);
                Array.Copy(bytes, changed, Math.Min(bytes.Length, changed.Length));
                link.Exchange(() => pr.fillQueue("write", link.pocketNull, changed, pr.createListPartArray()));
                Assert.Equal(2, File.ReadAllBytes(file)[35]);           // тип ключа 2 записан как прочитан, не 0
                link.Read(pr, stored.Length);
                Assert.Equal(40, pr._arrLineIN[3]._sencitiv);

                // покет прибора с неверной контрольной суммой WorkPort отбрасывает, верный - отдаёт
                stand.Command("send 87-FF-3F-00-00-77-00");
                // The pause gives WorkPort time to take the bad frame before the good one follows,
                // so once the good frame is seen, the bad one has had its chance.
                Thread.Sleep(1500);
                stand.Command("frame FF-3F-00-00-77");
                // The good frame shows up as a 7-byte answer with 0x77 at byte 5. The raw frame
                // sent earlier ends in 0, so an answer with 0 at byte 6 would mean the bad frame
                // was passed on.
                Assert.True(Wait(() => { lock (link.received) return link.received.Any(r => r.Length == 7 && r[5] == 0x77); }, 10));
                lock (link.received)
                    Assert.DoesNotContain(link.received, r => r.Length == 7 && r[5] == 0x77 && r[6] == 0);
            }
        }
    }
}
