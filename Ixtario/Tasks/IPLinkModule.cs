/*
 * Receives UDP datagrams on sockets bound to the Ethernet channel endpoints read from the
 * database, joins their bytes into length-prefixed packets, checks each packet's table-driven CRC
 * and decrypts it when its first byte is nonzero. Accepted packets are matched to an entry in an
 * in-memory modem table indexed by modem ID, channel states and counters are updated, and a
 * receipt may be sent back through the socket the packet came in on. The constructor fills the CRC
 * table and the modem table, and builds sockets. Receiving only begins in Start, which rebuilds
 * the sockets and arms one BeginReceive on each; every ReceiveCallback processes its datagram
 * under a lock on lstBuf and then arms the next receive. Shutdown and Dispose set isNeedShutdown
 * before closing the sockets, so receive errors from closed sockets do not restart the module,
 * while errors on live sockets call Start again.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Net;
using System.Net.Sockets;
using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Реализует модуль взаимодействия с устройствами по сети ethernet.
    /// </summary>
    public class IPLinkModule : LinkModule, IDisposable
    {
        /// <summary>
        /// Возникает при приеме пакета, при этом обработчик получает информацию, содержащуюся в
        /// экземпляре типа PocketReceivedArgs.
        /// </summary>
        public event EventHandler<PocketReceivedArgs> OnPocketReceived;
        /// <summary>
        /// Коллекция используемых для приема сокетов.
        /// </summary>
        private Collection<UdpClient> socket = new Collection<UdpClient>();
        /// <summary>
        /// Массив таблицы модемов.
        /// </summary>
        private Modem[] modems = new Modem[0];
        /// <summary>
        /// Таблица CRC8.
        /// </summary>
        private byte[] MyCRC = new byte[256];

        /// <summary>
        /// Структура, описывающая текущее состояние таблицы модемов.
        /// </summary>
        private struct Modem
        {
            /// <summary>
            /// Id модема.
            /// </summary>
            public int ID;
            /// <summary>
            /// Кодпакета модема.
            /// </summary>
            public ushort IDK;
            /// <summary>
            /// IP-адрес (задан при первом приеме по UDP).
            /// </summary>
            public string IP;
            /// <summary>
            /// Номер порта (задан при первом приеме по UDP).
            /// </summary>
            public int Port;
            /// <summary>
            /// Номер страницы шифрования.
            /// </summary>
            public byte EncryptionPage;
            /// <summary>
            /// Трафик в байтах.
            /// </summary>
            public long Traffic;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="connection">База данных.</param>
        /// <param name="idTask">Задание.</param>
        public IPLinkModule(SqlServerDatabase connection, int idTask) : base(connection, idTask)
        {
            // The CRC table is filled first because every packet check goes through it. The modem
            // table is loaded before the sockets are created, and no receive is started here, only
            // in Start.
            LoadCRCArray();
            LoadModemArray();
            LoadModuleList();
            GenerateSocket();
        }
        /// <summary>
        /// Rebuilds the modem table so that a modem's database ID is its array index. Entries that
        /// already exist keep their packet code, traffic, address and port across a reload.
        /// </summary>
        private void LoadModemArray()
        {
            // Keeps the previous entries, because the modems field is replaced by a new, larger
            // array below.
            Modem[] temp = new Modem[modems.Length];
            modems.CopyTo(temp, 0);
            // Because of ORDER BY ID, the last row holds the largest ID, and that ID sets the
            // array size.
            DataTable table = Connection.SelectTableQuery("SELECT ID FROM qCommObj WHERE IDClass IN (1580,1520) ORDER BY ID;");
            try
            {
                if (table.Rows.Count > 0)
                {
                    // The size is the largest ID plus one. For example, rows with IDs 3, 7 and 12
                    // give an array of 13 slots, of which only 3, 7 and 12 get filled below; all
                    // other slots stay default with ID 0.
                    modems = new Modem[Convert.ToInt32(table.Rows[table.Rows.Count - 1]["ID"]) + 1];
                    // Each old entry is put back into the slot matching its own ID in the resized
                    // array.
                    foreach (Modem m in temp)
                        if (m.ID <= modems.Length) modems[m.ID] = m;
                    Modem md;
                    DataTable keys;
                    foreach (DataRow row in table.Rows)
                        if (row[0] != DBNull.Value)
                        {
                            // Starts from the current slot value, so an entry carried over from
                            // the old array keeps its fields. A zero ID marks a new slot, which
                            // then takes the ID from the row.
                            md = modems[Convert.ToInt32(row["ID"])];
                            if (md.ID == 0) md.ID = Convert.ToInt32(row["ID"]);
                            // Reads the key page number for this modem. With a LEFT JOIN, a modem
                            // that has no key still returns a row with a null Number, and then
                            // EncryptionPage is left unchanged (0 for a new slot).
                            keys = Connection.SelectTableQuery("SELECT [Cryptokey].[Number] FROM Communicator LEFT JOIN Cryptokey ON Communicator.IDCryptokey=Cryptokey.ID WHERE Communicator.ID=" + md.ID + ";");
                            try
                            {
                                if (keys.Rows[0]["Number"] != DBNull.Value) md.EncryptionPage = Convert.ToByte(keys.Rows[0]["Number"]);
                            }
                            finally
                            {
                                if (keys != null) keys.Dispose();
                            }
                            // Modem is a struct, so md is a copy; without this write-back the ID
                            // and page set above would be lost.
                            modems[md.ID] = md;
                        }
                }
            }
            finally
            {
                if (table != null) table.Dispose();
            }
        }
        /// <summary>
        /// The finalizer passes false, so it only marks the object as disposed. Sockets are closed
        /// only by an explicit Dispose or by Shutdown.
        /// </summary>
        ~IPLinkModule()
        {
            Dispose(false);
        }
        /// <summary>
        /// True, если объект IPLinkModule утилизирован.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Утилизация неуправляемых ресурсов, используемых в IPLinkModule.
        /// </summary>
        /// <param name="disposing">Если true, то освобождаются все ресурсы.</param>
        protected void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // как в Shutdown: ошибки приёма закрытых сокетов не перезапускают модуль
                    isNeedShutdown = true;
                    // Closing a socket ends its pending BeginReceive. The callback then throws in
                    // EndReceive, and the catch there sees the flag set just above.
                    foreach (UdpClient udp in socket)
                        udp.Close();
                    // With the collection empty, a late callback finds neither IndexOf nor
                    // Contains matching its socket, so it neither processes data nor restarts.
                    socket.Clear();
                }
                disposed = true;
            }
        }
        /// <summary>
        /// Освобождает все ресурсы, занятые экземпляром класса IPLinkModule принудительно,
        /// то есть не ожидая сборщика.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The resources are already released, so the finalizer does not need to run for this
            // object.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Создает UdpClient для каждого совпадения IP-адреса и номера порта соединения из БД.
        /// </summary>
        private void GenerateSocket()
        {
            // Old sockets are closed first, because a new UdpClient bound to the same local
            // address and port as one still open can fail.
            foreach (UdpClient udp in socket)
            {
                udp.Close();
            }
            socket.Clear();
            // Selects the LAN address and port of the Ethernet channels that belong to modules of
            // the device whose ID is IDTask.
            DataTable table = Connection.SelectTableQuery("SELECT qChannelEthernet.LAN, qChannelEthernet.ID, qChannelEthernet.Port FROM qChannelEthernet LEFT JOIN qCommunicator ON qChannelEthernet.IDModule = qCommunicator.ID WHERE qCommunicator.IDDevice = " + IDTask + ";");
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    // Each row has its own try, so a bad address or a busy port is written to the
                    // console and the other rows still get their sockets.
                    try
                    {
                        // Rows with a null port get no socket. The UdpClient constructor binds to
                        // the parsed, trimmed LAN address and the given port.
                        if (row["Port"] != DBNull.Value)
                            socket.Add(new UdpClient(new IPEndPoint(IPAddress.Parse(Convert.ToString(row["LAN"]).Trim()), Convert.ToInt32(row["Port"]))));
                        // Sets DontFragment on the socket most recently added to the collection.
                        socket[socket.Count - 1].DontFragment = true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Ошибка в GenerateSocket:" + e.Message);
                    }
                }
            }
            finally
            {
                if (table != null) table.Dispose();
            }
        }
        /// <summary>
        /// Обрабатывает прием пакета, вызывается по окончанию чтения из сокета. Повторное чтение
        /// осуществляется в конце после обработки полученного пакета.
        /// </summary>
        /// <param name="ar">Состояние текущего асинхронного запроса.</param>
        public void ReceiveCallback(IAsyncResult ar)
        {
            long time = DateTime.Now.Ticks;
            // AsyncState holds the UdpClient that was passed to BeginReceive, either in Start or
            // at the end of this method.
            UdpClient udp = (UdpClient)ar.AsyncState;
            // Placeholder endpoint; EndReceive replaces it with the sender's address and port,
            // which are later used for the reply.
            IPEndPoint point = new IPEndPoint(new IPAddress(0), 0);
            byte[] readbuffer;
            try
            {
                // EndReceive throws when the socket has been closed. The catch below then decides
                // whether to restart.
                readbuffer = udp.EndReceive(ar, ref point);
                if (IsLog) WriteToLog(DateTime.Now, readbuffer);
                // Each datagram counts as 42 bytes plus its payload; a 100-byte datagram adds 142
                // to BytesCount.
                BytesCount += 42 + readbuffer.Length;
                EventHandler<PocketReceivedArgs> pr;
                // The delegate is copied into a local first, so a handler removed between the null
                // check and the call cannot cause a null invocation.
                pr = OnPocketReceived;
                if (pr != null)
                    pr(this, new PocketReceivedArgs(IDTask, readbuffer.Length)); //Вызов собатия обновления
                // The index is -1 when the socket was removed by Shutdown, Dispose or
                // GenerateSocket. The datagram is then dropped and no new receive is armed, which
                // ends the loop for that socket.
                int socketIndex = socket.IndexOf(udp);
                if (socketIndex != -1)
                {
                    // буфер покетов общий у всех сокетов модуля: приёмы разбираются по одному
                    lock (lstBuf) PocketProcessing(readbuffer, readbuffer.Length, socketIndex, point);
                    // The next receive is armed only after processing finishes, so each socket has
                    // one receive pending at a time. The index also tells DataProcessing which
                    // socket to answer on.
                    socket[socketIndex].BeginReceive(new AsyncCallback(ReceiveCallback), socket[socketIndex]);
                    time -= DateTime.Now.Ticks;
                }
            }
            catch
            {
                // перезапуск - по ошибке сокета модуля, а не сокета, закрытого прошлым перезапуском
                lock (lstBuf)
                    if (!isNeedShutdown && socket.Contains(udp))
                        Start();
            }
        }
        /// <summary>
        /// Обрабатывает пакеты, формирует ответы, делает запись в журнал, вызывает события об изменении 
        /// состояний элементов.
        /// </summary>
        /// <param name="rbuf">Массив полученных байтов.</param>
        /// <param name="readbytes">Длинна пакета.</param>
        /// <param name="socketIndex">Индекс сокета.</param>
        /// <param name="point">Адрес передающего модема.</param>
        private void PocketProcessing(byte[] rbuf, int readbytes, int socketIndex, IPEndPoint point)
        {
            // Only the bytes actually read are copied, so each lstBuf chunk holds exactly one
            // datagram's data.
            if (readbytes != 0) // Добавление полученных пакетов в буфер
            {
                byte[] bytes = new byte[readbytes];
                Array.Copy(rbuf, 0, bytes, 0, readbytes);
                lstBuf.Add(bytes);
            }
            // Each pass takes out one complete packet. The loop returns when the buffer is empty,
            // when the length cannot be read yet, or when the current packet is still short of
            // data.
            while (true)
            {
                if (lstBuf.Count != 0) // Если объем полученных байт больше нуля
                {
                    // A new packet is started only when length is 0. Otherwise the partial packet
                    // from earlier datagrams keeps filling, since pocket, length and seek stay set
                    // between calls.
                    if (length == 0) pocket = GetPocket(); // Попытка получения длины пакета
                    // GetPocket returns an empty array when it could not work out a length, so the
                    // loop waits for more data.
                    if (pocket.Length > 0) // Если удалось успешно получить длину пакета
                    {
                        FillPocket(); // Наполнение пакета данными из списка lstBuf
                        // The packet is complete once seek has reached the declared length.
                        if ((length == seek) && (length != 0) && (seek != 0)) // Если наполнен до конца
                        {
                            // A packet is kept only if it has at least 19 bytes and its last byte
                            // equals the CRC of all bytes before it. For example, for a 25-byte
                            // packet, bytes 0 to 23 are checked against byte 24. Failed packets
                            // are dropped silently.
                            if (pocket.Length >= 19 && CRC(pocket, 0, pocket.Length - 1) == pocket[pocket.Length - 1]) 
                                DataProcessing(pocket, socketIndex, point); // Полученный пакет данных обрабатываеться
                            // The state is reset whether or not the packet passed, so the next
                            // pass reads a fresh length header.
                            seek = 0; // Сброс указателя на текущую позицию внутри pocket
                            length = 0; // Сброс длины пакета в 0, для того чтобы на следующем круге цикла было начало
                            pocket = null;
                        } else if (length > seek)
                        { // Если наполнен не до конца
                            // Waits for the next datagram. The lock in ReceiveCallback keeps the
                            // partial state from being used by two sockets at the same time.
                            return;
                        }
                    }
                    else return; // Если не удалось обработать пакет данных
                }
                else {
                    return; // Нечего обрабатывать
                }
            }
        }
        /// <summary>
        /// Расчёт CRC.
        /// </summary>
        /// <param name="pocket">Массив, для которой необходимо расчитать CRC.</param>
        /// <param name="startIndex">Позиция, с которой необходимо начинать расчёт CRC.</param>
        /// <param name="length">Длина массива, для которого необходим расчет CRC.</param>
        /// <returns>Контрольная сумма принятого пакета.</returns>
        private byte CRC(byte[] pocket, int startIndex, int length)
        {
            // Table-driven CRC starting from 0. Each byte is XORed with the running value, and the
            // result indexes MyCRC to give the new value. A length of 0 returns 0.
            byte crc = 0;
            for (int n = startIndex; n < startIndex + length; n++)
            {
                crc = MyCRC[crc ^ pocket[n]];
            }
            return crc;
        }
        /// <summary>
        /// Кодирование пакетов и обработка команд и квитанций.
        /// </summary>
        /// <param name="pocket">Пакет.</param>
        /// <param name="socketIndex">Индекс сокета в массиве.</param>
        /// <param name="point">Адрес посылающего автомата.</param>
        private void DataProcessing(byte[] pocket, int socketIndex, IPEndPoint point)
        {
            // Counts only packets that passed the length and CRC checks in PocketProcessing.
            PocketsCount += 1; //Полученные пакеты данных
            // The value stays None unless a branch below picks a receipt type. Only a non-None
            // type leads to event processing and a reply.
            TypeOfReceipt typeOfReceipt = TypeOfReceipt.None;
            byte[] recData = new byte[0];
            LogRecord rec = new LogRecord();
            rec.Recepient.UDevice.IDDevice = IDTask;
            // Sender and recipient, at device, module and channel level, all share one UTC
            // timestamp.
            rec.Recepient.UDevice.StateTime = rec.Recepient.UDevice.UModule.StateTime =
            rec.Recepient.UDevice.UModule.UChannel.StateTime = DateTime.UtcNow;
            rec.Sender.UDevice.StateTime = rec.Sender.UDevice.UModule.StateTime =
            rec.Sender.UDevice.UModule.UChannel.StateTime = rec.Recepient.UDevice.UModule.UChannel.StateTime;
            // Keeps the received bytes before in-place decryption, so the log gets both the raw
            // and the decoded form.
            byte[] temp = new byte[pocket.Length]; pocket.CopyTo(temp, 0);
            if (pocket[0] != 0)
            {
                // Decrypts in place using the page number in byte 0, from offset 3 with
                // pocket.Length-4 and pocket.Length-3 as the next arguments; a 30-byte packet
                // gives 26 and 27. Bytes 0 to 2 and the CRC byte are left as they are.
                PocketDecryption(pocket, 3, pocket.GetUpperBound(0) - 3, pocket.GetUpperBound(0) - 2, pocket[0]);
                // The page is stored on the recipient. It is later compared with the modem's
                // configured page, and SendReceiptData uses it to encrypt the reply.
                rec.Recepient.UDevice.UModule.PageCryption = pocket[0];
            }
            if (IsLog) WriteToLog(DateTime.Now, temp, pocket);

            // The sender is looked up by the 32-bit identifier in bytes 6 to 9. If IDModule stays
            // 0, none of the branches below run and the receipt type stays None.
            GetModemByID(ref rec.Sender, BitConverter.ToUInt32(pocket, 6), EntityEnum.ChannelEthernet, false);
            if (rec.Sender.UDevice.UModule.IDModule != 0)
            {
                // IDModule is used directly as an index into modems. This relies on LoadModemArray
                // having sized the table to the largest modem ID.
                modems[rec.Sender.UDevice.UModule.IDModule].Traffic += 42 + pocket.Length;
                // The latest source address and port are stored in the modem entry. SendPacket
                // later uses them to reach GSM/GPRS destinations.
                modems[rec.Sender.UDevice.UModule.IDModule].IP = rec.Sender.UDevice.UModule.UChannel.Address = point.Address.ToString();
                modems[rec.Sender.UDevice.UModule.IDModule].Port = rec.Sender.UDevice.UModule.UChannel.Port = point.Port;
                rec.Recepient.UDevice.UModule.IDClass = EntityEnum.CommConIP;
                rec.Recepient.UDevice.UModule.UChannel.IDClass = EntityEnum.ChannelEthernet;
                // Fills in the recipient side (channel, address, module, identifier) from the link
                // table, starting from the sender's module ID.
                GetModemInfoByLink(ref rec.Recepient, rec.Sender.UDevice.UModule.IDModule);
                rec.Recepient.UDevice.UModule.UChannel.State = Ixtario.Classes.Channel.Condition_Enum.Norm;
                // The recipient channel is marked Norm for every packet from a known sender. The
                // sender channel is marked Norm further down, and only when the encryption page
                // matches.
                UpdateChannelStatus(rec, false);
                UpdatePocketsCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel);
                UpdateBytesCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel, 42 + pocket.Length);
                // A sender whose guard state is Offline gets a Negative receipt without any
                // further checks.
                if (rec.Sender.UDevice.GuardState != Ixtario.Classes.Device.Condition_Enum.Offline)
                {
                    // A page mismatch leaves the type as None, so no receipt is sent.
                    if (rec.Recepient.UDevice.UModule.PageCryption == modems[rec.Sender.UDevice.UModule.IDModule].EncryptionPage)
                    {
                        rec.Sender.UDevice.UModule.UChannel.State = Ixtario.Classes.Channel.Condition_Enum.Norm;
                        UpdateChannelStatus(rec, true);
                        // Bytes 4 and 5 hold the packet code. It must equal the code expected in
                        // the modem table; otherwise a ChangeIDK receipt is sent.
                        rec.Sender.UDevice.UModule.IDK = BitConverter.ToUInt16(pocket, 4);
                        if (rec.Sender.UDevice.UModule.IDK == modems[rec.Sender.UDevice.UModule.IDModule].IDK)
                        {
                            // Byte 3 selects the packet type. Only type 0 with a payload leads to
                            // a receipt.
                            switch (pocket[3])
                            {
                                case 0: // positionAnswer
                                    // The payload starts at byte 18. Unencrypted packets set aside
                                    // 19 bytes and encrypted ones 21. A 30-byte unencrypted packet
                                    // gives 11 bytes (18 to 28) and an encrypted one gives 9.
                                    int length = pocket[0] == 0 ? pocket.Length - 19 : pocket.Length - 21;
                                    // If there is no payload, the type stays None and no receipt
                                    // is sent.
                                    if (length > 0)
                                    {
                                        recData = new byte[length];
                                        Array.Copy(pocket, 18, recData, 0, length); // Копируем в answer
                                        typeOfReceipt = TypeOfReceipt.Positive;
                                    }
                                    break;
                                case 3:
                                    // For the two device classes checked here, and only when the
                                    // packet has at least 24 bytes, the value in bytes 21 and 22
                                    // is passed on as a test reading with trend 0.
                                    if (rec.Sender.UDevice.IDClass == EntityEnum.DeviceKurs1 ||
                                        rec.Sender.UDevice.IDClass == EntityEnum.DeviceKurs2)
                                    if (pocket.GetUpperBound(0) > 22)
                                            CheckSensorStatus(ref rec, BitConverter.ToUInt16(pocket, 21), true, 0);
                                    typeOfReceipt = TypeOfReceipt.None;
                                    break;
                                case 0x04: // Дата/время
                                    typeOfReceipt = TypeOfReceipt.None;
                                    break;
                                case 0x08:
                                    typeOfReceipt = TypeOfReceipt.None;
                                    break;
                                default: // Запросы, не требующие ответа
                                    typeOfReceipt = TypeOfReceipt.None;
                                    break;
                            }
                        }
                        else typeOfReceipt = TypeOfReceipt.ChangeIDK;
                    }
                }
                else typeOfReceipt = TypeOfReceipt.Negative;
            }
            // ChangeIDK skips EventProcessing and goes straight to a receipt. Positive and
            // Negative pass through EventProcessing, which can replace or cancel the type. Every
            // path except ChangeIDK moves the expected packet code forward.
            if (typeOfReceipt != TypeOfReceipt.None)
            {
                if (typeOfReceipt != TypeOfReceipt.ChangeIDK)
                    typeOfReceipt = EventProcessing(ref rec, recData);
                if (typeOfReceipt != TypeOfReceipt.None)
                    SendReceipt(ref rec, typeOfReceipt, socketIndex, point);
                if (typeOfReceipt != TypeOfReceipt.ChangeIDK) 
                    IncreasingIDK(rec.Sender.UDevice.UModule.IDModule);
            }
            else { IncreasingIDK(rec.Sender.UDevice.UModule.IDModule); }
        }
        /// <summary>
        /// Увеличение IDK для указанного модема.
        /// </summary>
        /// <param name="IDModule">Индекс модема в таблице модемов IPModule.</param>
        /// <returns>Возвращает номер пакета.</returns>
        private ushort IncreasingIDK(int IDModule)
        {
            // The code counts up until it reaches 32560. A call at 32560 or above picks a random
            // value from 1 to 32559, since the upper bound of Next is excluded. For example, 32559
            // becomes 32560, and the call after that picks a random value.
            if (modems[IDModule].IDK < 32560) modems[IDModule].IDK++; 
            else modems[IDModule].IDK = Convert.ToUInt16(new Random().Next(1, 32560));
            return modems[IDModule].IDK;
        }
        /// <summary>
        /// Формирует ответ и посылает его в сеть.
        /// </summary>
        /// <param name="rec">Отправитель/Получатель.</param>
        /// <param name="RecData">Пакет данных квитанции.</param>
        /// <param name="ChanLevel">Квалификатор квитанции.</param>
        /// <param name="AbonentType">Тип устройства.</param>
        /// <param name="socketIndex">Номер сокета для отправки.</param>
        protected override void SendReceiptData(LogRecord rec, byte[] RecData, byte ChanLevel, byte AbonentType, int socketIndex)
        {
            // The layout is 18 header bytes, then the data, then one CRC byte. With 5 data bytes
            // the packet has 24 bytes: data in 18 to 22 and the CRC in 23.
            byte[] pocket = new byte[RecData.Length + 19];
            pocket[3] = ChanLevel; // Квалификатор квитанции
            pocket[17] = AbonentType; // Тип устройства
            RecData.CopyTo(pocket, 18);
            // BitConverter turns the int length into 4 bytes; only the first two are copied, into
            // bytes 1 and 2.
            Array.Copy(BitConverter.GetBytes(pocket.Length), 0, pocket, 1, 2); // Длина пакета
            // The recipient channel's address bytes are written starting at offset 12.
            IPAddress.Parse(rec.Recepient.UDevice.UModule.UChannel.Address).GetAddressBytes().CopyTo(pocket, 12); // IP-адрес
            Array.Copy(BitConverter.GetBytes(rec.Recepient.UDevice.UModule.Identificator), 0, pocket, 6, 4); // ID получателя
            // Stores the sender's code from the received packet (set from bytes 4 and 5 in
            // DataProcessing) into the modem table, so the receipt repeats the code the sender
            // used.
            modems[rec.Sender.UDevice.UModule.IDModule].IDK = rec.Sender.UDevice.UModule.IDK;
            Array.Copy(BitConverter.GetBytes(modems[rec.Sender.UDevice.UModule.IDModule].IDK), 0, pocket, 4, 2); // Кодпакета
            // The reply is encrypted only if the incoming packet was, since PageCryption is set
            // only when byte 0 was nonzero.
            if (rec.Recepient.UDevice.UModule.PageCryption > 0)
                PocketEncryption(ref pocket, 3, pocket.Length - 4, pocket.GetUpperBound(0) - 2,
               rec.Recepient.UDevice.UModule.PageCryption, EntityEnum.CommIP);
            // The CRC is computed after encryption, so it covers the bytes that are actually sent.
            pocket[pocket.GetUpperBound(0)] = CRC(pocket, 0, pocket.Length - 1); // CRC
            // The reply goes out through the socket that received the packet, to the address and
            // port the packet came from.
            socket[socketIndex].Send(pocket, pocket.Length, new IPEndPoint(IPAddress.Parse(rec.Sender.UDevice.UModule.UChannel.Address), 
                rec.Sender.UDevice.UModule.UChannel.Port));
        }
        /// <summary>
        /// Формирует пакет и отправляет его в сеть.
        /// </summary>
        /// <param name="RecData">Пакет данных.</param>
        /// <param name="IDCommand">ID команды.</param>
        /// <param name="sourceChannel">ID исходного канала.</param>
        /// <param name="destChannel">ID конечного устройства.</param>
        protected override void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            // Only the first entry of commandBuffer is sent. Nothing is sent when the buffer is
            // empty after the base call.
            base.SendPacket(RecData, IDCommand, sourceChannel, destChannel);
            if (commandBuffer.Count != 0)
            {
                // The layout is: length in bytes 1 and 2, type in byte 3, code in bytes 4 and 5,
                // source identifier from byte 6, address from byte 12, command ID in bytes 18 to
                // 21, data from byte 22, then one IDS byte and the CRC. With 3 data bytes the
                // packet has 27 bytes: IDS in byte 25 and the CRC in byte 26.
                byte[] pocket = new byte[24 + commandBuffer[0].Data.Length];
                BitConverter.GetBytes((ushort)pocket.Length).CopyTo(pocket, 1);
                // Command ID 1000 uses type byte 0x08; every other command uses 0x02.
                pocket[3] = (byte)(commandBuffer[0].IDCommand == 1000 ? 0x08 : 0x02);
                pocket[17] = 0x04;
                BitConverter.GetBytes(commandBuffer[0].ID).CopyTo(pocket, 18);
                if (commandBuffer[0].Data.Length != 0) commandBuffer[0].Data.CopyTo(pocket, 22);
                pocket[22 + commandBuffer[0].Data.Length] = commandBuffer[0].Destination.IDS;
                IPAddress.Parse(commandBuffer[0].Source.Address).GetAddressBytes().CopyTo(pocket, 12);
                BitConverter.GetBytes(commandBuffer[0].Source.ModuleIdentificator).CopyTo(pocket, 6);
                // The packet code comes from the destination modem's entry, which IncreasingIDK
                // and SendReceiptData keep up to date.
                BitConverter.GetBytes(modems[commandBuffer[0].Destination.IDModule].IDK).CopyTo(pocket, 4);
                if (commandBuffer[0].Destination.EncryptionPage > 0)
                    PocketEncryption(ref pocket, 3, pocket.GetUpperBound(0) - 2, pocket.GetUpperBound(0) - 2,
                    commandBuffer[0].Destination.EncryptionPage, commandBuffer[0].Destination.ModuleClass);
                // As in SendReceiptData, the CRC is written last, over every byte before it.
                pocket[pocket.GetUpperBound(0)] = CRC(pocket, 0, pocket.Length - 1);
                foreach (UdpClient udp in socket)
                    if (((IPEndPoint)udp.Client.LocalEndPoint).Address.ToString() == commandBuffer[0].Source.Address &&
                        ((IPEndPoint)udp.Client.LocalEndPoint).Port == (commandBuffer[0].Destination.IDClass == EntityEnum.DeviceKurs1 ? 1235 : commandBuffer[0].Source.Port))
                    {
                        try
                        {
                            // GSM/GPRS destinations are reached at the address and port last seen
                            // in DataProcessing. All other destinations use the address and port
                            // stored in the command.
                            if (commandBuffer[0].Destination.ChannelClass == EntityEnum.ChannelGSM_GPRS)
                                udp.Send(pocket, pocket.Length, modems[commandBuffer[0].Destination.IDModule].IP, modems[commandBuffer[0].Destination.IDModule].Port);
                            else
                            udp.Send(pocket, pocket.Length, commandBuffer[0].Destination.Address, commandBuffer[0].Destination.Port);
                        }
                        catch (Exception e)
                        {
                            // A failed send is only written to the console, and the loop goes on
                            // to the other sockets.
                            Console.WriteLine("Ошибка в SendPacket:" + e.Message);
                        }
                    }
            }
        }
        /// <summary>
        /// Закрывает сокеты и присваивает null всем сокетам.
        /// </summary>
        /// <returns>Возвращает true, если при закрытии сокетов не возникло
        /// нештатной ситуации.</returns>
        public override bool Shutdown()
        {
            try
            {
                // Setting the flag before closing means the callbacks that fail on these sockets
                // will not call Start.
                isNeedShutdown = true;
                for (int i = 0; i < socket.Count; i++)
                {
                    socket[i].Close();
                    socket[i] = null;
                }
                socket.Clear();
                // Returns true only if all sockets were closed without an exception.
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Shutdown:" + e.Message);
                return false;
            }
        }
        /// <summary>
        /// Регистрирующая функция ReceiveCallback для асинхронного ответа 
        /// приложения на входящие пакеты данных.
        /// </summary>
        /// <returns>Возвращает true, в случае корректного завершения работы.</returns>
        public override bool Start()
        {
            try
            {
                // Clearing the flag lets a later socket error restart the module again. Resetting
                // length and lstBuf drops any partial packet left from before.
                isNeedShutdown = false;
                length = 0;
                lstBuf.Clear();
                // GenerateSocket closes the current sockets before binding new ones. Each new
                // socket then gets exactly one pending receive.
                GenerateSocket();
                foreach (UdpClient udp in socket)
                    udp.BeginReceive(new AsyncCallback(ReceiveCallback), udp);
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Start:" + e.Message);
            }
            // Returns true even when an exception was caught and written to the console.
            return true;
        }
        /// <summary>
        /// Служит для расчёта CRC8 (DALLAS).
        /// </summary>
        /// <param name="pocket">Массив, для которого необходимо расчитать CRC.</param>
        /// <param name="startIndex">Позиция, с которой необходимо начинать расчёт CRC.</param>
        /// <param name="length">Длина массива, для которого необходим расчет CRC.</param>
        /// <returns>Контрольная сумма принятого пакета.</returns>
        private static byte CRC8(byte[] pocket, int startIndex, int length)
        {
            // Bitwise CRC starting from 0. Each byte is fed through AddCRC8 one bit at a time.
            byte crc = 0;
            for (int n = startIndex; n < startIndex + length; n++)
                AddCRC8(pocket[n], ref crc);
            return crc;

        }
        /// <summary>
        /// Функция расчёта контрольной суммы.
        /// </summary>
        /// <param name="b">Байт, для которого необходимо расчитать CRC.</param>
        /// <param name="crc">Контрольная суммапринятого пакета.</param>
        private static void AddCRC8(byte b, ref byte crc)
        {
            for (byte i = 8; i > 0; i--)
            {
                // Bits are taken lowest first. When the low bits of crc and b differ, crc is
                // shifted right and XORed with 0x18; otherwise it is only shifted. Then b moves on
                // to its next bit.
                if (((crc ^ b) & 1) != 0)
                    crc = Convert.ToByte((crc >> 1) ^ 0x18);
                else crc >>= 1;
                b >>= 1;
            }
        }
        /// <summary>
        /// Получает пакет из очереди коллекции lstBuf (получает длину пакета).
        /// </summary>
        /// <returns>В случае успешного получения длины пакета и выделения 
        /// памяти под него возвращает массив pocket.</returns>
        protected override byte[] GetPocket()
        {
            // An empty array tells PocketProcessing that no packet could be started yet.
            byte[] pocket = new byte[0];
            if (length == 0 && lstBuf.Count != 0)
            {
                // When the first chunk has at least 3 bytes, the length is read from its bytes 1
                // and 2.
                if (lstBuf[0].Length >= 3)
                    length = BitConverter.ToInt16(lstBuf[0], 1);
                else if (lstBuf.Count > 1)
                {
                    int n = 0;
                    for (int i = 0; i < lstBuf.Count; i++)
                    {
                        n += lstBuf[i].Length;
                        if (n > 3)
                        {
                            byte[] temp = new byte[4];
                            int p = 0;
                            for (int j = 0; j <= i; j++)
                            {
                                if (j != i)
                                    lstBuf[j].CopyTo(temp, p);
                                else
                                    Array.Copy(lstBuf[j], 0, temp, p, 4 - p);
                                p += lstBuf[j].Length;
                            }
                            length = BitConverter.ToInt32(temp, 0);
                            break;
                        }
                    }
                }
                // A positive length allocates the packet and sets the fill position back to 0.
                if (length > 0)
                {
                    pocket = new byte[length];
                    seek = 0;
                }
                else if (length < 0)
                {
                    length = 0;
                    lstBuf.Clear();
                }
            }
            return pocket;
        }
        /// <summary>
        /// Служит для записи температуры, пришедшей от "Кварца-ГЦ2", и работы с её
        /// значением (отображение состояния, фиксация событий).
        /// </summary>
        /// <param name="rec">Отправитель/Получатель</param>
        /// <param name="temp">Температура</param>
        /// <param name="TestEvent">Фиксация ответа на тестовое событие</param>
        /// <param name="trend">Тренд темтературы</param>
        protected override void CheckSensorStatus(ref LogRecord rec, UInt16 temp, bool TestEvent, byte trend)
        {
            // When the state stays None, no event is written and no state is updated.
            EventEnum newstate = EventEnum.None;
            // Trend 0 is treated as trend 1. DataProcessing always passes 0 here, with TestEvent
            // set to true.
            if (trend == 0) trend = 1;
            // Looks up line number 5 on the sender's device. If there is no such row, nothing is
            // stored and no state changes.
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM Line INNER JOIN Module ON Line.IDModule = Module.IDModule " +
                "INNER JOIN Entity ON Line.IDLine = Entity.IDE WHERE Line.Number=5 AND IDDevice=" + rec.Sender.UDevice.IDDevice + ";"))
            {
                if (table.Rows.Count > 0)
                {
                    // temp is unsigned, so this matches only the value 0.
                    if (temp <= 0)// Нет связи с внешним датчиком
                        newstate = EventEnum.EvStubFault;
                    else
                    {
                        // Stores the reading before the thresholds are checked, so it is saved
                        // even when no event follows.
                        Connection.ExecuteUpdateCommand("UPDATE LineExt SET Sense=" + temp + " WHERE IDLine=" + table.Rows[0]["IDLine"] + ";");
                        // Threshold 1 is the lower bound. Threshold 2 is read only when the
                        // reading is not below it. For example, with 10 and 40: a reading of 5
                        // gives EventDown of row 1, 50 gives EventUp of row 2, and 25 gives
                        // nothing when TestEvent is true.
                        using (DataTable THtable_down = Connection.SelectTableQuery("SELECT * FROM Thresholds WHERE Number=1 AND IDLine=" + table.Rows[0]["IDLine"] + ";"))
                        {
                            if (THtable_down.Rows.Count > 0) // Проверка минимальной температуры
                            {
                                if (Convert.ToUInt16(THtable_down.Rows[0]["Value"]) > temp)
                                    newstate = (EventEnum)THtable_down.Rows[0]["EventDown"];
                                else
                                {
                                    using (DataTable THtable_up = Connection.SelectTableQuery("SELECT * FROM Thresholds WHERE Number=2 AND IDLine=" + table.Rows[0]["IDLine"] + ";"))
                                    {
                                        if (THtable_up.Rows.Count > 0) // Проверка максимальной температуры
                                        {
                                            if (Convert.ToUInt16(THtable_up.Rows[0]["Value"]) < temp)
                                                newstate = (EventEnum)THtable_up.Rows[0]["EventUp"];
                                            else
                                            {
                                                // Between the thresholds, and only for non-test
                                                // calls, trend 2 takes EventUp from the lower row
                                                // and trend 1 takes EventDown from the upper row.
                                                if (!TestEvent)
                                                    if (trend == 2) newstate = (EventEnum)THtable_down.Rows[0]["EventUp"];
                                                    else if (trend == 1) newstate = (EventEnum)THtable_up.Rows[0]["EventDown"];
                                            }
                                        }
                                    }
                                }
                            }
                        }           
                    }
                }
                if (newstate != EventEnum.None)
                {
                    if ((EventEnum)table.Rows[0]["State"] != newstate)
                    {
                        GetZoneByNumber(ref rec.Sender.UDevice.UBlock, 5, rec.Sender.UDevice.IDDevice);
                        rec.Log.IDEvent = newstate;
                        EventWrite(ref rec);
                    }
                    else
                        Connection.ExecuteUpdateCommand("UPDATE Entity SET State=" + (int)newstate + ", StateTime=CURRENT_TIMESTAMP WHERE IDE=" + table.Rows[0]["IDLine"] + ";");
                }
            }
        }
        /// <summary>
        /// Получает информацию о модеме/ПЦО, обменивающемся с исходным.
        /// </summary>
        /// <param name="recepient">Отправитель/Получатель.</param>
        /// <param name="IDSourceModem">Индекс исходного модема.</param>
        private void GetModemInfoByLink(ref SenderRecepient recepient, int IDSourceModem)
        {
            // Three lookups in a chain: the link gives the receiver channel, the channel gives the
            // class, address and module, and the module gives the class, identifier and device. If
            // a query returns no rows, the fields it would set keep their earlier values.
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qLink WHERE IDCommunicator=" + IDSourceModem + ";"))
            {
                if (table.Rows.Count > 0)
                {
                    recepient.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(table.Rows[0]["IDReceiver"]);
                }
            }
            // Uses the channel ID from the previous query. If the link was not found, this is
            // whatever IDChannel already held.
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qChannel WHERE ID=" + recepient.UDevice.UModule.UChannel.IDChannel + ";"))
            {
                if (table.Rows.Count > 0)
                {
                    recepient.UDevice.UModule.UChannel.IDClass = (EntityEnum)table.Rows[0]["IDClass"];
                    recepient.UDevice.UModule.UChannel.Address = table.Rows[0]["Address"].ToString().Trim();
                    recepient.UDevice.UModule.IDModule = Convert.ToInt32(table.Rows[0]["IDModule"]);
                }
            }
            // Uses the module ID set by the channel query just above.
            using (DataTable table = Connection.SelectTableQuery("SELECT * FROM qCommConIP WHERE ID=" + recepient.UDevice.UModule.IDModule + ";"))
            {
                if (table.Rows.Count > 0)
                {
                    recepient.UDevice.UModule.IDClass = (EntityEnum)table.Rows[0]["IDClass"];
                    recepient.UDevice.UModule.Identificator = Convert.ToUInt32(table.Rows[0]["Identificator"]);
                    recepient.UDevice.IDDevice = Convert.ToInt32(table.Rows[0]["IDDevice"]);
                }
            }
        }
        /// <summary>
        /// Наполнение массива CRC8.
        /// </summary>
        private void LoadCRCArray()
        {
            // Fills the 256-entry lookup table used by CRC. The table is indexed by the running
            // CRC value XORed with a data byte.
            MyCRC[0] = 0;
            MyCRC[1] = 94;
            MyCRC[2] = 188;
            MyCRC[3] = 226;
            MyCRC[4] = 97;
            MyCRC[5] = 63;
            MyCRC[6] = 221;
            MyCRC[7] = 131;
            MyCRC[8] = 194;
            MyCRC[9] = 156;
            MyCRC[10] = 126;
            MyCRC[11] = 32;
            MyCRC[12] = 163;
            MyCRC[13] = 253;
            MyCRC[14] = 31;
            MyCRC[15] = 65;
            MyCRC[16] = 157;
            MyCRC[17] = 195;
            MyCRC[18] = 33;
            MyCRC[19] = 127;
            MyCRC[20] = 252;
            MyCRC[21] = 162;
            MyCRC[22] = 64;
            MyCRC[23] = 30;
            MyCRC[24] = 95;
            MyCRC[25] = 1;
            MyCRC[26] = 227;
            MyCRC[27] = 189;
            MyCRC[28] = 62;
            MyCRC[29] = 96;
            MyCRC[30] = 130;
            MyCRC[31] = 220;
            MyCRC[32] = 35;
            MyCRC[33] = 125;
            MyCRC[34] = 159;
            MyCRC[35] = 193;
            MyCRC[36] = 66;
            MyCRC[37] = 28;
            MyCRC[38] = 254;
            MyCRC[39] = 160;
            MyCRC[40] = 225;
            MyCRC[41] = 191;
            MyCRC[42] = 93;
            MyCRC[43] = 3;
            MyCRC[44] = 128;
            MyCRC[45] = 222;
            MyCRC[46] = 60;
            MyCRC[47] = 98;
            MyCRC[48] = 190;
            MyCRC[49] = 224;
            MyCRC[50] = 2;
            MyCRC[51] = 92;
            MyCRC[52] = 223;
            MyCRC[53] = 129;
            MyCRC[54] = 99;
            MyCRC[55] = 61;
            MyCRC[56] = 124;
            MyCRC[57] = 34;
            MyCRC[58] = 192;
            MyCRC[59] = 158;
            MyCRC[60] = 29;
            MyCRC[61] = 67;
            MyCRC[62] = 161;
            MyCRC[63] = 255;
            MyCRC[64] = 70;
            MyCRC[65] = 24;
            MyCRC[66] = 250;
            MyCRC[67] = 164;
            MyCRC[68] = 39;
            MyCRC[69] = 121;
            MyCRC[70] = 155;
            MyCRC[71] = 197;
            MyCRC[72] = 132;
            MyCRC[73] = 218;
            MyCRC[74] = 56;
            MyCRC[75] = 102;
            MyCRC[76] = 229;
            MyCRC[77] = 187;
            MyCRC[78] = 89;
            MyCRC[79] = 7;
            MyCRC[80] = 219;
            MyCRC[81] = 133;
            MyCRC[82] = 103;
            MyCRC[83] = 57;
            MyCRC[84] = 186;
            MyCRC[85] = 228;
            MyCRC[86] = 6;
            MyCRC[87] = 88;
            MyCRC[88] = 25;
            MyCRC[89] = 71;
            MyCRC[90] = 165;
            MyCRC[91] = 251;
            MyCRC[92] = 120;
            MyCRC[93] = 38;
            MyCRC[94] = 196;
            MyCRC[95] = 154;
            MyCRC[96] = 101;
            MyCRC[97] = 59;
            MyCRC[98] = 217;
            MyCRC[99] = 135;
            MyCRC[100] = 4;
            MyCRC[101] = 90;
            MyCRC[102] = 184;
            MyCRC[103] = 230;
            MyCRC[104] = 167;
            MyCRC[105] = 249;
            MyCRC[106] = 27;
            MyCRC[107] = 69;
            MyCRC[108] = 198;
            MyCRC[109] = 152;
            MyCRC[110] = 122;
            MyCRC[111] = 36;
            MyCRC[112] = 248;
            MyCRC[113] = 166;
            MyCRC[114] = 68;
            MyCRC[115] = 26;
            MyCRC[116] = 153;
            MyCRC[117] = 199;
            MyCRC[118] = 37;
            MyCRC[119] = 123;
            MyCRC[120] = 58;
            MyCRC[121] = 100;
            MyCRC[122] = 134;
            MyCRC[123] = 216;
            MyCRC[124] = 91;
            MyCRC[125] = 5;
            MyCRC[126] = 231;
            MyCRC[127] = 185;
            MyCRC[128] = 140;
            MyCRC[129] = 210;
            MyCRC[130] = 48;
            MyCRC[131] = 110;
            MyCRC[132] = 237;
            MyCRC[133] = 179;
            MyCRC[134] = 81;
            MyCRC[135] = 15;
            MyCRC[136] = 78;
            MyCRC[137] = 16;
            MyCRC[138] = 242;
            MyCRC[139] = 172;
            MyCRC[140] = 47;
            MyCRC[141] = 113;
            MyCRC[142] = 147;
            MyCRC[143] = 205;
            MyCRC[144] = 17;
            MyCRC[145] = 79;
            MyCRC[146] = 173;
            MyCRC[147] = 243;
            MyCRC[148] = 112;
            MyCRC[149] = 46;
            MyCRC[150] = 204;
            MyCRC[151] = 146;
            MyCRC[152] = 211;
            MyCRC[153] = 141;
            MyCRC[154] = 111;
            MyCRC[155] = 49;
            MyCRC[156] = 178;
            MyCRC[157] = 236;
            MyCRC[158] = 14;
            MyCRC[159] = 80;
            MyCRC[160] = 175;
            MyCRC[161] = 241;
            MyCRC[162] = 19;
            MyCRC[163] = 77;
            MyCRC[164] = 206;
            MyCRC[165] = 144;
            MyCRC[166] = 114;
            MyCRC[167] = 44;
            MyCRC[168] = 109;
            MyCRC[169] = 51;
            MyCRC[170] = 209;
            MyCRC[171] = 143;
            MyCRC[172] = 12;
            MyCRC[173] = 82;
            MyCRC[174] = 176;
            MyCRC[175] = 238;
            MyCRC[176] = 50;
            MyCRC[177] = 108;
            MyCRC[178] = 142;
            MyCRC[179] = 208;
            MyCRC[180] = 83;
            MyCRC[181] = 13;
            MyCRC[182] = 239;
            MyCRC[183] = 177;
            MyCRC[184] = 240;
            MyCRC[185] = 174;
            MyCRC[186] = 76;
            MyCRC[187] = 18;
            MyCRC[188] = 145;
            MyCRC[189] = 207;
            MyCRC[190] = 45;
            MyCRC[191] = 115;
            MyCRC[192] = 202;
            MyCRC[193] = 148;
            MyCRC[194] = 118;
            MyCRC[195] = 40;
            MyCRC[196] = 171;
            MyCRC[197] = 245;
            MyCRC[198] = 23;
            MyCRC[199] = 73;
            MyCRC[200] = 8;
            MyCRC[201] = 86;
            MyCRC[202] = 180;
            MyCRC[203] = 234;
            MyCRC[204] = 105;
            MyCRC[205] = 55;
            MyCRC[206] = 213;
            MyCRC[207] = 139;
            MyCRC[208] = 87;
            MyCRC[209] = 9;
            MyCRC[210] = 235;
            MyCRC[211] = 181;
            MyCRC[212] = 54;
            MyCRC[213] = 104;
            MyCRC[214] = 138;
            MyCRC[215] = 212;
            MyCRC[216] = 149;
            MyCRC[217] = 203;
            MyCRC[218] = 41;
            MyCRC[219] = 119;
            MyCRC[220] = 244;
            MyCRC[221] = 170;
            MyCRC[222] = 72;
            MyCRC[223] = 22;
            MyCRC[224] = 233;
            MyCRC[225] = 183;
            MyCRC[226] = 85;
            MyCRC[227] = 11;
            MyCRC[228] = 136;
            MyCRC[229] = 214;
            MyCRC[230] = 52;
            MyCRC[231] = 106;
            MyCRC[232] = 43;
            MyCRC[233] = 117;
            MyCRC[234] = 151;
            MyCRC[235] = 201;
            MyCRC[236] = 74;
            MyCRC[237] = 20;
            MyCRC[238] = 246;
            MyCRC[239] = 168;
            MyCRC[240] = 116;
            MyCRC[241] = 42;
            MyCRC[242] = 200;
            MyCRC[243] = 150;
            MyCRC[244] = 21;
            MyCRC[245] = 75;
            MyCRC[246] = 169;
            MyCRC[247] = 247;
            MyCRC[248] = 182;
            MyCRC[249] = 232;
            MyCRC[250] = 10;
            MyCRC[251] = 84;
            MyCRC[252] = 215;
            MyCRC[253] = 137;
            MyCRC[254] = 107;
            MyCRC[255] = 53;
        }
    }
}
