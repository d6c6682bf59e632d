/*
 * Tests the ANet client and servers over loopback TCP, with free ports taken from the OS. In the
 * first test the client reaches the server through Relay, which forwards bytes unchanged and
 * records each frame for later checks; the server side is built inside OnConnectionRequest. The
 * test then checks delivery, the frame header, compression and single delivery of short packets.
 * The second test checks that a host not on the allow list gets a refusal frame, never reaches
 * OnConnectionRequest, and that listening goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ixtario.ANet;
using Xunit;

namespace Tests
{
    // Сервер ANet с белым списком, сервер на каждого клиента и клиент; протокол 7 со сжатием, шифрованием и хэшем
    public class ANetTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS choose a free port; the listener is stopped at once so
        /// the caller can bind that number.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Посредник клиент - сервер: пересылает байты и складывает кадры протокола (длина в первых 4 байтах)
        class Relay
        {
            public readonly int Port = FreePort();
            public readonly List<byte[]> ToServer = new List<byte[]>(), ToClient = new List<byte[]>();
            readonly List<TcpClient> socks = new List<TcpClient>();

            /// <summary>
            /// Accepts exactly one client, then opens the connection to the target and stops
            /// listening; one pump runs per direction, so ToServer holds client frames and ToClient
            /// server frames.
            /// </summary>
            public Relay(int target)
            {
                TcpListener l = new TcpListener(IPAddress.Loopback, Port);
                l.Start();
                new Thread(() =>
                {
                    TcpClient c = l.AcceptTcpClient(), s = new TcpClient("127.0.0.1", target);
                    l.Stop();
                    socks.Add(c); socks.Add(s);
                    new Thread(() => Pump(s.GetStream(), c.GetStream(), ToClient)) { IsBackground = true }.Start();
                    Pump(c.GetStream(), s.GetStream(), ToServer);
                }) { IsBackground = true }.Start();
            }

            static void Pump(NetworkStream from, NetworkStream to, List<byte[]> frames)
            {
                List<byte> buf = new List<byte>();
                byte[] b = new byte[65536];
                int n;
                try
                {
                    while ((n = from.Read(b, 0, b.Length)) > 0)
                    {
                        buf.AddRange(b.Take(n));
                        // A frame's length field counts its own 4 bytes: with 10 bytes buffered
                        // and a length of 6, a 6-byte frame is stored and the 4 remaining bytes
                        // are checked again as the start of the next frame.
                        for (int len; buf.Count >= 4 && buf.Count >= (len = BitConverter.ToInt32(buf.ToArray(), 0)); buf.RemoveRange(0, len))
                            lock (frames) frames.Add(buf.GetRange(0, len).ToArray());
                        // The whole read chunk is forwarded unchanged, whether or not a frame in
                        // it is complete yet.
                        to.Write(b, 0, n);
                    }
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Polls up to 200 times, sleeping 50 ms after each miss (about 10 s), for the first
            /// frame whose byte 8 equals the command; returns null on timeout.
            /// </summary>
            public byte[] WaitFrame(List<byte[]> frames, TypeOfPocket command)
            {
                for (int i = 0; i < 200; i++, Thread.Sleep(50))
                    lock (frames) { byte[] f = frames.FirstOrDefault(x => x[8] == (byte)command); if (f != null) return f; }
                return null;
            }

            /// <summary>
            /// Closing the sockets ends both pumps, whose read errors are swallowed.
            /// </summary>
            public void Close() { foreach (TcpClient s in socks) s.Close(); }
        }

        [Fact]
        public void DataArrivesZippedCryptedHashed()
        {
            // Контейнер ключей RSA: Windows создаёт его с ключом по умолчанию, Mono - лениво, и тогда
            // ExportRSAKey породил бы ключ наибольшей длины (16384 бит, десятки минут)
            foreach (string name in new[] { "ATCPClient31 32", "ATCPServer31 32" })
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024, new CspParameters { KeyContainerName = name, ProviderType = 1, KeyNumber = 1 }))
                    rsa.ToXmlString(false);
            int port = FreePort();
            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost("127.0.0.1", port);
            listen.AddAllowRemoteHost("127.0.0.1");
            ATCPServer server = null;
            byte[] got = null;
            int count = 0;
            ManualResetEvent arrived = new ManualResetEvent(false);
            listen.OnConnectionRequest += (s, e) =>
            {
                server = new ATCPServer(e.Socket, e.NStream, e.Suid, e.Cuid, true, true, AlgoritmHash.Asha256Managed, 1);
                // got keeps the last delivered data and count the number of deliveries, which the
                // second half of the test checks.
                server.OnDataReceived += (s2, d) => { got = d.Data; Interlocked.Increment(ref count); arrived.Set(); };
            };
            Assert.True(listen.Start());
            // The client is given the relay's port rather than the server's, so every frame it
            // sends passes through the relay and is recorded.
            Relay relay = new Relay(port);
            ATCPClient client = new ATCPClient { RemoteHost = "127.0.0.1", RemotePort = relay.Port, SUID = 31, CUID = 32, IsZip = true, IsCrypto = true, Hash = AlgoritmHash.Asha256Managed };
            Assert.True(client.Start());
            // обмен ключами закончен, когда клиент квитирует ключ Rijndael сервера
            Assert.NotNull(relay.WaitFrame(relay.ToServer, TypeOfPocket.Acknowledge));

            // "Объект 12: тревога; " is 33 UTF-8 bytes (12 Cyrillic letters at 2 bytes each, plus
            // 9 ASCII bytes), so the data is 6600 bytes of repeated text.
            byte[] data = Encoding.UTF8.GetBytes(new StringBuilder().Insert(0, "Объект 12: тревога; ", 200).ToString());
            client.TransferData(data);
            Assert.True(arrived.WaitOne(20000));
            Assert.Equal(data, got);
            byte[] frame = relay.WaitFrame(relay.ToServer, TypeOfPocket.Applied);
            Assert.Equal(new byte[] { 7, (byte)AlgoritmHash.Asha256Managed, 1, 1 }, frame.Skip(4).Take(4));
            // With 6600 bytes of data, the compressed frame must be under 660 bytes.
            Assert.True(frame.Length < data.Length / 10);
            // короткие пакеты подряд доставляются по разу: квитанция уходит на каждый (повторы считаются для одного пакета)
            count = 0;
            for (byte i = 0; i < 4; i++)
            {
                Thread.Sleep(300); // квитанция на прежний пакет доходит до клиента, иначе он повторит его
                arrived.Reset();
                client.TransferData(new byte[] { i });
                Assert.True(arrived.WaitOne(20000));
            }
            // The last wait leaves time for any repeated delivery to raise count before it is
            // checked.
            Thread.Sleep(300);
            Assert.Equal(4, count);
            client.Finish(); server.Finish(); listen.Finish(); relay.Close();
        }

        [Fact]
        public void HostNotOnAllowListIsRefusedAndServerListensOn()
        {
            int port = FreePort();
            ATCPListenServer listen = new ATCPListenServer();
            listen.AddListenHost("127.0.0.1", port);
            listen.AddAllowRemoteHost("127.0.0.2");
            bool requested = false;
            listen.OnConnectionRequest += (s, e) => requested = true;
            Assert.True(listen.Start());
            // The second pass shows that the listener still accepts connections after refusing
            // one.
            for (int i = 0; i < 2; i++)
                using (TcpClient c = Connect(port))
                {
                    NetworkStream st = c.GetStream();
                    st.ReadTimeout = 10000;
                    byte[] reply = new byte[64];
                    int n = 0, r;
                    while ((r = st.Read(reply, n, reply.Length - n)) > 0) n += r;
                    // The refusal is a single 34-byte frame: byte 8 holds the packet type, and the
                    // last byte (33) holds the acknowledge kind.
                    Assert.Equal(34, n);
                    Assert.Equal((byte)TypeOfPocket.Acknowledge, reply[8]);
                    Assert.Equal((byte)TypeOfAcknowledge.NotValidIP, reply[33]);
                }
            Assert.False(requested);
            Assert.True(listen.IsListen);
            listen.Finish();
        }

        // слушатель на время разбора подключения остановлен (ATCPListenServer) - повтор подключения
        static TcpClient Connect(int port)
        {
            // Retries every 100 ms; the filter stops catching at i = 50, so the 51st failure
            // (after about 5 s) reaches the test.
            for (int i = 0; ; i++)
                try { return new TcpClient("127.0.0.1", port); }
                catch (SocketException) when (i < 50) { Thread.Sleep(100); }
        }
    }
}
