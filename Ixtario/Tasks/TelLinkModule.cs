/*
 * Turns a serial-line byte stream into packets and answers each one. The port comes from the
 * qConGranitL1 row for IDTask; COM1 at 9600 baud is the fallback. DataReceived reads each chunk
 * and passes it to PocketProcessing, which queues it in lstBuf. GetPocket reads the packet length
 * from the first two bytes, and FillPocket runs until seek equals length; the finished packet then
 * goes to DataProcessing. DataProcessing decodes the header, looks up sender and recipient,
 * updates database counters and states, and answers through SendReceipt. The fields length, seek,
 * pocket and lstBuf carry a partial packet between events, and the port is only opened by Start.
 */
using System;
using System.IO.Ports;
using System.Collections;
using System.Text;
using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Класс модуля линка.
    /// Организует трансляцию данных между объектами среды и интерфейсом работы с КА.
    /// </summary>
    public class TelLinkModule : LinkModule, IDisposable
    {
        /// <summary>
        /// Событие, происходящее при получении пакета данных с линии связи.
        /// </summary>
        public event EventHandler<PocketReceivedArgs> OnPocketReceived;
        /// <summary>
        /// COM-порт, для организации работы по линии связи.
        /// </summary>
        private SerialPort port;
        /// <summary>
        /// Запрос на выборку данных о модеме по его телефону.
        /// </summary>
        private string sqlGetModemByTelephone;
        /// <summary>
        /// Запрос на обновление состояния модулей.
        /// </summary>
        private String sqlUpdateModulesCondition;
        /// <summary>
        /// Переменная-сигнализатор выгрузки модуля.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="connection">SqlConnection - соединение с SQL-сервером</param>
        public TelLinkModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
            // The query takes its channel address from the @Address parameter.
            // sqlUpdateModulesCondition gets no value here, so it stays null until it is set
            // through its property.
            sqlGetModemByTelephone = "SELECT Module.IDDevice, Module.IDModule, Line.IDLine, Channel.IDChannel, Entity.IDClass FROM Channel INNER JOIN Line ON Channel.IDLine = Line.IDLine INNER JOIN Module ON Line.IDModule = Module.IDModule INNER JOIN Entity ON Module.IDModule = Entity.IDE WHERE Channel.Address = @Address;";
            // Создание порта
            GeneratePort();
            // This runs after GeneratePort, so the port already exists when the module list is
            // loaded.
            LoadModuleList();
        }

        /// <summary>
        /// Создание COM-порта по настройкам концентратора.
        /// </summary>
        private void GeneratePort()
        {
            // IDTask is inserted straight into the query text, and the using block disposes the
            // returned table.
            using (System.Data.DataTable tbl = Connection.SelectTableQuery("SELECT * FROM qConGranitL1 WHERE IDDevice=" + IDTask + ";"))
            {
                // Stored settings are used only when a row exists and its first column is not
                // DBNull.
                if (tbl.Rows.Count > 0 && tbl.Rows[0][0] != DBNull.Value)
                {
                    try
                    {
                        // A ComPort value of 3 gives "COM3". A conversion or constructor failure
                        // is caught below, so port stays null.
                        port = new SerialPort("COM" + Convert.ToInt32(tbl.Rows[0]["ComPort"]), 9600);
                        port.DtrEnable = true;
                        // The driver read buffer is 500 bytes.
                        port.ReadBufferSize = 500;
                        port.DataReceived += new SerialDataReceivedEventHandler(DataReceived);
                    }
                    catch (Exception ex)
                    {
                        // The error is only printed, and construction goes on to the fallback
                        // below.
                        Console.WriteLine("Ошибка в GeneratePort:" + ex.Message);
                    }
                }
                // This branch runs when there was no row, the first column was DBNull, or the port
                // constructor threw.
                if (port == null)
                {
                    // The default port gets the same settings and handler as a configured one.
                    port = new SerialPort("COM1", 9600);
                    port.DtrEnable = true;
                    port.ReadBufferSize = 500;
                    port.DataReceived += new SerialDataReceivedEventHandler(DataReceived);
                }
            }
        }

        ///<summary>
        ///Запрос на выборку данных о модеме по его телефону.
        ///</summary>
        public string SqlQueryGetModemByTelephone
        {
            get { return sqlGetModemByTelephone; }
            set { sqlGetModemByTelephone = value; }
        }
        /// <summary>
        /// Запрос на обновление состояния модулей.
        /// </summary>
        public string SqlQueryUpdateModulesCondition
        {
            get { return sqlUpdateModulesCondition; }
            set { sqlUpdateModulesCondition = value; }
        }

        /// <summary>
        /// Метод, запускающий работу задачи.
        /// </summary>
        public override bool Start()
        {
            // Clearing the shutdown flag lets a read error restart the port again. Resetting
            // length and lstBuf throws away any packet that was only partly received.
            isNeedShutdown = false;
            length = 0;
            lstBuf.Clear();

            if (port != null)
            {
                try
                {
                    // An open port is closed first so that Start can be called again, as
                    // DataReceived does after a read error.
                    if (port.IsOpen)
                        port.Close();
                    // A threshold of 2 raises the event once the two length bytes of a new packet
                    // can be read.
                    port.ReceivedBytesThreshold = 2;
                    port.Open();
                }
                catch (Exception ex)
                {
                    // Open failures are only printed, and the return value reports the port's real
                    // state.
                    Console.WriteLine("Ошибка в Start:" + ex.Message);
                }

                return port.IsOpen;
            }
            else
                return false;
        }

        /// <summary>
        /// Метод, останавливающий работу задачи.
        /// </summary>
        public override bool Shutdown()
        {
            // The flag is set before closing so that DataReceived's catch block does not reopen
            // the port.
            isNeedShutdown = true;
            try
            {
                port.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в Shutdown:" + ex.Message);
            }
            // Returns true when the port ended up closed.
            return !port.IsOpen;
        }

        /// <summary>
        /// Обработчик реакции на получение информации по линии связи.
        /// </summary>
        /// <param name="sender">Объект-источник вызова</param>
        /// <param name="e">Аргументы события</param>
        void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The event can fire when nothing is queued, and an empty read is skipped.
            if (port.BytesToRead == 0)
                return;

            // The buffer is sized to the bytes queued right now, and more may arrive during the
            // read.
            Byte[] rbuf = new Byte[port.BytesToRead];
            int readbytes = 0;

            try
            {
                readbytes = port.Read(rbuf, 0, rbuf.Length);
                // BytesCount adds up the raw bytes from every chunk, before any packet is
                // assembled.
                BytesCount += readbytes;

                // Вызов события OnPocketReceived
                EventHandler<PocketReceivedArgs> handler = OnPocketReceived;
                // The delegate is copied into a local so that an unsubscribe between the check and
                // the call cannot cause a null call.
                if (handler != null)
                    handler(this, new PocketReceivedArgs(IDTask, readbytes));
                // The raw chunk is logged before it is added to any packet.
                if (IsLog)
                    WriteToLog(DateTime.Now, rbuf);
            }
            catch
            {
                // A failure in the read, a subscriber or the log restarts the port unless Shutdown
                // was called. The chunk is dropped, and Start also clears any partial packet.
                if(!isNeedShutdown)
                    this.Start();
                return;
            }
            // Only chunks that were read without an exception reach packet assembly.
            if (readbytes > 0)
                PocketProcessing(rbuf, readbytes);
        }
        #region ---------------------------------------------------Обработка пакетов------------------------------------------------

        /// <summary>
        /// Буфферизация и первичная обработка получаемых данных.
        /// </summary>
        /// <param name="rbuf">Полученные данные</param>
        /// <param name="readbytes">Количество прочитанных байт</param>
        private void PocketProcessing(byte[] rbuf, int readbytes)
        {
            // Only the bytes actually read are copied, so a later chunk from the same buffer
            // cannot be mixed in.
            if (readbytes != 0)
            {
                byte[] b = new byte[readbytes];
                Array.Copy(rbuf, 0, b, 0, readbytes);
                lstBuf.Add(b);
            }

            // The loop can finish several packets from one event, and it exits on the first
            // incomplete one.
            while (true)
            {
                if (lstBuf.Count != 0)
                {
                    // A header is parsed only when no packet is in progress, that is, when length
                    // is 0.
                    if (length == 0)
                        pocket = GetPocket();

                    // GetPocket returns an empty array while the length bytes are not yet all
                    // received, so the method waits for more data.
                    if (pocket.Length > 0)
                    {
                        // A packet counts as complete once length and seek are equal after
                        // FillPocket.
                        FillPocket();
                        if (length == seek)
                        {
                            if (length != 0 && seek != 0)
                            {
                                // After processing, the state is reset for the next packet and the
                                // threshold goes back to the 2-byte header size.
                                DataProcessing(pocket);
                                seek = 0;
                                length = 0;
                                pocket = null;
                                port.ReceivedBytesThreshold = 2;
                            }
                        }
                        else
                        {
                            // While bytes are still missing, the threshold is set to the remaining
                            // count; for length 40 and seek 15, the next event comes once 25 bytes
                            // are queued. If seek is greater than length, the loop runs again.
                            if (length > seek)
                            {
                                port.ReceivedBytesThreshold = length - seek;
                                return;
                            }
                            else
                                continue;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        #region Общие методы

        /// <summary>
        /// Преобразует буфер входных пакетов в полноценный пакет выбранной длины.
        /// </summary>
        /// <returns>Полноценый пакет</returns>
        protected override byte[] GetPocket()
        {
            byte[] pocket = new byte[0];
            // Only the start of a new packet is parsed, and the first queued chunk must hold its
            // first byte.
            if (length == 0 && lstBuf.Count != 0)
            {
                // The length is big-endian with the top bit of the first byte dropped; bytes 0x80
                // 0x2C give 44. Reverse is needed because BitConverter reads in machine order, low
                // byte first on little-endian.
                if (lstBuf[0].Length >= 2)
                {
                    Byte[] numarr = { (byte)(lstBuf[0][0] & 127), lstBuf[0][1] };

                    Array.Reverse(numarr);
                    length = BitConverter.ToInt16(numarr, 0);
                }
                else if (lstBuf.Count > 1)
                {
                    // When the first chunk holds a single byte, chunks are gathered until at least
                    // 4 bytes are queued. With fewer, length stays 0 and an empty array is
                    // returned.
                    int count = 0;
                    for (int i = 0; i < lstBuf.Count; i++)
                    {
                        count += lstBuf[i].Length;
                        if (count > 3)
                        {
                            Byte[] dataByte = new Byte[4];
                            int reststart = 0;
                            for (int j = 0; j <= i; j++)
                            {
                                // Замены длины
                                if (j == i)
                                    Array.Copy(lstBuf[j], 0, dataByte, reststart, 4 - reststart);
                                else
                                    lstBuf[j].CopyTo(dataByte, reststart);
                                reststart += lstBuf[j].Length;
                            }
                            // Закончили копировать, можно определять длину пакета: два первых байта, старший первым
                            length = (dataByte[0] & 127) << 8 | dataByte[1];
                            break;
                        }
                    }
                }

                // A non-zero length gets a zeroed buffer and seek restarts at 0. A zero length
                // returns an empty array, so PocketProcessing waits.
                if (length > 0)
                {
                    pocket = new Byte[length];
                    seek = 0;
                }
            }
            return pocket;
        }

        /// <summary>
        /// Организует обработку входящих пакетов.
        /// </summary>
        /// <param name="pocket">Пакет</param>
        private void DataProcessing(Byte[] pocket)
        {
            // Пакет короче заголовка не обрабатывается
            if (pocket == null || pocket.Length < 8)
                return;

            // Only packets of at least 8 bytes are counted.
            PocketsCount++;
            LogRecord rec = new LogRecord();

            //Абстрактные данные
            rec.Recepient.UDevice.StateTime = rec.Recepient.UDevice.UModule.StateTime = rec.Recepient.UDevice.UModule.UChannel.StateTime = DateTime.UtcNow;
            //Вызывающее устройство
            rec.Sender.UDevice.StateTime = rec.Sender.UDevice.UModule.StateTime = rec.Sender.UDevice.UModule.UChannel.StateTime = rec.Recepient.UDevice.UModule.UChannel.StateTime;

            // Bit 0 of byte 3 picks the recipient channel class: 0 gives ChannelGTS and 1 gives
            // ChannelGSM. The remaining bits, byte 3 >> 1, are the recipient identifier.
            rec.Recepient.UDevice.UModule.UChannel.IDClass = ((pocket[3] & 1) == 0) ? EntityEnum.ChannelGTS : EntityEnum.ChannelGSM;
            // The top bit of byte 7 picks the sender channel class in the same way.
            rec.Sender.UDevice.UModule.UChannel.IDClass = pocket[7] >> 7 == 0 ? EntityEnum.ChannelGTS : EntityEnum.ChannelGSM;

            // Определение адреса КА-получателя
            GetModemByID(ref rec.Recepient, Convert.ToUInt16(pocket[3] >> 1), rec.Recepient.UDevice.UModule.UChannel.IDClass, false);

            // The original bytes are copied before decryption so the log gets both forms.
            Byte[] temp = new Byte[pocket.Length];
            pocket.CopyTo(temp, 0);

            // A non-zero byte 2 is passed to PocketDecryption along with offsets. For a 40-byte
            // packet the offsets are 5, 18 and 38.
            if (pocket[2] != 0)
                PocketDecryption(pocket, 5, pocket.GetUpperBound(0) - 16 - 5, pocket.GetUpperBound(0) - 1, pocket[2]);
            if (IsLog)
                WriteToLog(DateTime.Now, temp, pocket);

            // Counters are charged to the recipient module and channel found by GetModemByID.
            UpdatePocketsCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel);
            UpdateBytesCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel, pocket.Length);

            // Определение модема, от которого пришло сообщение
            if (pocket[4] != 0xAA)
            {
                // For every packet type except 0xAA, the recipient channel is marked Norm.
                rec.Recepient.UDevice.UModule.UChannel.State = Ixtario.Classes.Channel.Condition_Enum.Norm;
                UpdateChannelStatus(rec, false);

                // Определение модема-отправителя
                GetModemByID(ref rec.Sender, Convert.ToUInt16(pocket[6] + pocket[5] * 256 & 0x7FFF), rec.Sender.UDevice.UModule.UChannel.IDClass, (pocket[7] & 0x40) == 0 ? false : true);
                // The sender ID is (byte6 + byte5*256) & 0x7FFF, because + binds tighter than &;
                // bytes 0x81 0x02 give 258. If the top bit of byte 5 is clear, the recipient is
                // GSM and no sender module was found, the sender is looked up by phone number.
                if ((pocket[5] >> 7 == 0 && rec.Recepient.UDevice.UModule.UChannel.IDClass == EntityEnum.ChannelGSM) && rec.Sender.UDevice.UModule.IDModule == 0)
                {
                    rec.Sender.UDevice.UModule.UChannel.IDClass = EntityEnum.ChannelGSM;
                    // The number starts 16 bytes before the last index; for a 40-byte packet that
                    // is index 23.
                    GetModemInfoByTelephone(rec.Sender, ExtractTelNum(pocket, pocket.GetUpperBound(0) - 16));
                }
                rec.Sender.UDevice.UModule.UChannel.State = Ixtario.Classes.Channel.Condition_Enum.Norm;
                UpdateChannelStatus(rec, true);
            }

            // Проверяем является ли пакет квитанцией?
            TypeOfReceipt rt = TypeOfReceipt.Positive;
            Byte[] bytes = new Byte[0];

            // Byte 4 picks the packet type. 0xFF means no receipt, while 0xFD and 0xFC get a
            // positive one with no payload. 0xAA updates module status from byte 7, and any other
            // value carries data.
            switch (pocket[4])
            {
                case 0xff: rt = TypeOfReceipt.None; break;
                case 0xFD: break;
                case 0xFC: break;
                case 0xAA: UpdateModuleStatus(rec.Recepient, pocket[7]); break;
                default:
                    {
                        // The payload is sent on only for a sender with non-zero GuardState and a
                        // packet of at least 25 bytes. A 40-byte packet gives 15 bytes, from index
                        // 8 to 22; anything else gets a negative receipt.
                        if (rec.Sender.UDevice.GuardState != 0 && pocket.Length >= 25)
                        {
                            bytes = new byte[pocket.Length - 25];
                            Array.Copy(pocket, 8, bytes, 0, bytes.Length);
                        }
                        else
                            rt = TypeOfReceipt.Negative;
                        break;
                    }
            }

            // EventProcessing picks the final receipt type and can itself return None to suppress
            // the reply.
            if (rt != TypeOfReceipt.None)
            {
                // Генерация квитанции для отправления назад
                rt = EventProcessing(ref rec, bytes);
                if (rt != TypeOfReceipt.None)
                    SendReceipt(ref rec, rt, -1, null);
            }
            #endregion
        }

        #region Обработка посылок-команд

        /// <summary>
        /// Отправка пакета-команды по линии связи.
        /// </summary>
        /// <param name="RecData">Данные команды</param>
        /// <param name="IDCommand">Идентификатор команды</param>
        protected override void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            // The base call runs first, and the packet is built only when commandBuffer then holds
            // an entry.
            base.SendPacket(RecData, IDCommand, sourceChannel, destChannel);
            if (commandBuffer.Count != 0)
            {
                // The outgoing frame is 33 bytes longer than RecData.
                byte[] pocket = new byte[RecData.Length + 33];
                // Encryption is applied only when the destination's EncryptionPage is positive.
                if (commandBuffer[0].Destination.EncryptionPage > 0)
                    PocketEncryption(ref pocket, 25, pocket.GetUpperBound(0) - 24, pocket.GetUpperBound(0) - 1, commandBuffer[0].Destination.EncryptionPage,
                        EntityEnum.CommTel);
                // The last byte holds the checksum. It is computed over the whole array, including
                // that byte while it is still zero.
                pocket[pocket.GetUpperBound(0)] = CalculateCRC(pocket);
                port.Write(pocket, 0, pocket.Length);
            }
        }
        #endregion

        #region Квитирование пакетов

        /// <summary>
        /// Задает квитанцию.
        /// Обязательный метод. Если заданная в протоколе квитанция не нужна, оставить пустым
        /// </summary>
        protected override void SendReceiptData(LogRecord rec, Byte[] RecData, Byte ChanLevel, Byte AbonentType, int socketIndex)
        {
            // Генерация квитанции для отправления назад
            Byte[] receipt = new Byte[0];
            // The 11-byte receipt keeps the incoming header layout. Byte 1 is the length's low
            // byte and byte 0 is 0.
            receipt = new Byte[11];
            receipt[1] = 11;
            // The identifier goes in bits 1-7 with bit 0 clear. Convert.ToByte throws
            // OverflowException when Identificator is 128 or more.
            receipt[3] = Convert.ToByte(rec.Recepient.UDevice.UModule.Identificator << 1);
            DateTime currentDateTime = DateTime.Now;
            // Bytes 4-9 hold the local time: second, minute, hour, day, month, then the year
            // modulo 1000 cast to a byte.
            receipt[4] = (Byte)currentDateTime.Second;
            receipt[5] = (Byte)currentDateTime.Minute;
            receipt[6] = (Byte)currentDateTime.Hour;
            receipt[7] = (Byte)currentDateTime.Day;
            receipt[8] = (Byte)currentDateTime.Month;
            receipt[9] = (Byte)(currentDateTime.Year % 1000);
            // The checksum fills the last byte, as in SendPacket.
            receipt[receipt.GetUpperBound(0)] = CalculateCRC(receipt);
            port.Write(receipt, 0, receipt.Length);
        }
        #endregion

        #region Определение квитанции

        /// <summary>
        /// Sets Condition and ConditionTime on the module's qChannel rows, chosen by IDClass lists
        /// that always include 0. Status 0 gives 181 to classes 1360 and 1350, and 3 gives 182 to
        /// both. Status 1 gives 182 to 1360, and 181 to 1350 only for CommGT1 or CommGT2. Status 2
        /// gives 181 to 1360 and 182 to 1350, and any other status changes nothing.
        /// </summary>
        protected void UpdateModuleStatus(LinkModule.SenderRecepient rec, byte status)
        {
            string strClass = "0";
            switch (status)
            {
                case 0:
                    strClass = "0," + 1360 + "," + 1350;
                    // StateTime is inserted as text using the current culture's date format.
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 181 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");
                    break;

                case 1:
                    if (rec.UDevice.UModule.IDClass == EntityEnum.CommGT1 || rec.UDevice.UModule.IDClass == EntityEnum.CommGT2)
                        strClass = "0," + 1350;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 181 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");

                    strClass = "0," + 1360;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 182 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");
                    break;
                case 2:

                    strClass = "0," + 1360;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 181 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");

                    strClass = "0," + 1350;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 182 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");
                    break;
                case 3:
                    strClass = "0," + 1360 + "," + 1350;
                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + 182 + ", ConditionTime='" +
                        rec.UDevice.UModule.UChannel.StateTime + "' WHERE ID IN (SELECT ID FROM qChannel WHERE IDModule=" +
                        rec.UDevice.UModule.IDModule + " AND IDClass IN (" + strClass + "));");
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Вычисление контрольной суммы 
        /// </summary>
        /// <param name="RData">Массив для проверки</param>
        /// <returns></returns>
        private byte CalculateCRC(byte[] RData)
        {
            // The checksum is the byte sum modulo 256, bit-inverted, then bit-reversed by
            // ToByteArray. A sum of 0x01 inverts to 0xFE and comes out as 0x7F.
            int num = 0;

            //Складываем все байты массива
            for (int i = RData.GetLowerBound(0); i < RData.Length; i++)
            {
                num += RData[i];
                num &= 0xFF;
            }
            //Преобразовываем полученную сумму в массив Bit
            BitArray ba = new BitArray(new byte[] { (byte)num });
            // BitArray stores bit 0 of the byte at index 0, and ToByteArray moves it to the top
            // bit, which reverses the bit order.
            return (byte)(ToByteArray(ba.Not())[0] & 0xFF);
        }

        /// <summary>
        /// Метод, преобразовывающий массив логических значений
        /// в массив байт.
        /// </summary>
        /// <param name="bits">Логический массив</param>
        /// <returns>Массив байт</returns>
        private static byte[] ToByteArray(BitArray bits)
        {
            //Создаем массив байт с количеством элементов длина массива Bit разделеного на 8,
            //если еще есть остаток деления добавляем один байт.
            int byteCount = bits.Count / 8;
            // A partial final group of bits still gets its own byte.
            if (bits.Count % 8 != 0)
                byteCount++;
            byte[] bytes = new byte[byteCount];
            // начальное число
            int byteIndex = 0;
            // Добавление позиция в байте
            int bitIndex = 0;
            // Цикл для каждого бит
            for (int i = 0; i < bits.Count; i++)
            {
                // Index i goes to bit 7 - i of the byte, so the first bit becomes the most
                // significant.
                if (bits[i])
                    bytes[byteIndex] |= (byte)(1 << (7 - bitIndex));

                bitIndex++;
                // если бит = 8 устанавливаем позицию в ноль и переходим к следующему байту. 
                if (bitIndex == 8)
                {
                    bitIndex = 0;
                    byteIndex++;
                }
            }
            return bytes;
        }

        /// <summary>
        /// Передача данных модулю.
        /// </summary>
        /// <param name="rec">Модули - получатель и отправитель</param>
        /// <param name="strTel">Номер</param>
        private void GetModemInfoByTelephone(LinkModule.SenderRecepient rec, string strTel)
        {
            // определение номера возможно он уже есть.
            using (System.Data.DataTable tbl = Connection.SelectTableQuery("SELECT * FROM qChannel WHERE Address='" + (strTel ?? "").Replace("'", "''") + "'"))
            {
                // The first qChannel row whose Address equals the number supplies module, channel
                // and class. Quotes are doubled and a null number becomes an empty string.
                if (tbl.Rows.Count > 0)
                {
                    rec.UDevice.UModule.IDModule = Convert.ToInt32(tbl.Rows[0]["IDModule"]);
                    rec.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(tbl.Rows[0]["ID"]);
                    rec.UDevice.UModule.UChannel.IDClass = (EntityEnum)tbl.Rows[0]["IDClass"];
                }
            }

            // The module row is looked up with IDModule as it now stands, either from the query
            // above or the value already in rec.
            using (System.Data.DataTable tbl = Connection.SelectTableQuery("SELECT * FROM qCommObj WHERE ID='" + rec.UDevice.UModule.IDModule + "'"))
            {
                if (tbl.Rows.Count > 0)
                {
                    // Class and device are filled only when a module row exists.
                    rec.UDevice.UModule.IDClass = (EntityEnum)tbl.Rows[0]["IDClass"];
                    rec.UDevice.IDDevice = Convert.ToInt32(tbl.Rows[0]["IDDevice"]);
                }
            }
        }
        #endregion
        #region----------------------------------------------------------Служебные методы------------------------------------------------------------

        /// <summary>
        /// Выборка номера телефона из пакета
        /// </summary>
        /// <param name="pocket">Пакет</param>
        /// <param name="startIndex">Начало номера в пакете</param>
        /// <returns>Номер телефона</returns>
        private static string ExtractTelNum(byte[] pocket, int startIndex)
        {
            // A null packet or an out-of-range start gives an empty string.
            if (pocket == null || startIndex < 0 || startIndex >= pocket.Length)
                return string.Empty;
            ASCIIEncoding enc = new ASCIIEncoding();
            // The number ends at the first 0xFF byte after startIndex, or at the packet end if
            // there is none. For a 40-byte packet starting at 23 with no 0xFF, bytes 23-39 are
            // decoded as ASCII and trimmed.
            int endIndex = Array.IndexOf(pocket, (byte)255, startIndex);
            if (endIndex < 0)
                endIndex = pocket.Length;
            return enc.GetString(pocket, startIndex, endIndex - startIndex).Trim();
        }
        #endregion
        #region Реализация IDisposable

        /// <summary>
        /// Деструктор.
        /// </summary>
        ~TelLinkModule()
        {
            // The finalizer passes false, so the port object is not touched during finalization.
            Dispose(false);
        }

        /// <summary>
        /// Процедура освобождения ресурсов.
        /// </summary>
        /// <param name="disposing">Процедура действий</param>
        protected void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // Освобождение управляемых ресурсов
                    if (port.IsOpen)
                        port.Close();
                    // The port is closed first only if it is open, then disposed.
                    port.Dispose();
                }
                // Освобождение локальных ресурсов
                disposed = true;
            }
        }

        /// <summary>
        /// Освобождение памяти.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because disposal has already run.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
