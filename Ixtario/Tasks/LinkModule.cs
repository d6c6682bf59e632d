/*
 * Turns packets from security controllers into event records and holds one communication module's
 * shared state. EventProcessing takes a LogRecord whose sender and recipient GetModemByID has
 * filled and branches on the sender's device class and a code byte. It resolves blocks, zones,
 * relays, keys and readers through the Get* queries, then passes each record to EventWrite, which
 * runs a per-event stored procedure and raises OnEventReceived. Its TypeOfReceipt result drives
 * SendReceipt, which hands the payload to the virtual SendReceiptData. Alongside sit an XOR cipher
 * over CryptPages, packet assembly from lstBuf, per-channel counters in ModList and an optional
 * CSV log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Threading;
using System.Net;
using System.Net.Sockets;

using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    public partial class LinkModule : Task
    {
        #region События

        /// <summary>
        /// Событие возникает при создании события обмена модуля связи
        /// </summary>
        public event EventHandler<EventReceivedArgs> OnEventReceived;

        /// <summary>
        /// Событие возникает при приеме пакета
        /// </summary>
        public event EventHandler<DataReceivedArgs> OnDataReceived;
        #endregion

        #region Классы данных

        /// <summary>
        /// Событие обмена модуля связи
        /// </summary>
        public class EventReceivedArgs : EventArgs
        {
            /// <summary>
            /// The code carried here is whatever integer the stored procedure returned in
            /// EventWrite. EventWrite raises OnEventReceived only after that call succeeds, so a
            /// failed insert never produces this argument.
            /// </summary>
            private int idevent;

            /// <summary>
            /// Код события
            /// </summary>
            public int IDEvent
            {
                get { return idevent; }
            }

            /// <summary>
            /// Конструктор события обмена
            /// </summary>
            public EventReceivedArgs(int idevent)
            {
                this.idevent = idevent;
            }
        }

        /// <summary>
        /// Событие модуля связи с данными, полученными от внешнего устройства
        /// </summary>
        public class DataReceivedArgs : EventArgs
        {
            /// <summary>
            /// The constructor stores the byte array reference without copying it, so handlers see
            /// the same buffer EventProcessing is parsing. In the EvPass branch that buffer has
            /// byte 6 masked in place, so shared buffers can change after the event fires.
            /// </summary>
            private int iddevice;
            private byte[] data;

            /// <summary>
            /// Идентификатор устройства-отправителя
            /// </summary>
            public int IDDevice
            {
                get { return iddevice; }
            }

            /// <summary>
            /// Принятые данные
            /// </summary>
            public byte[] Data
            {
                get { return data; }
            }

            /// <summary>
            /// Конструктор события принятия данных
            /// </summary>
            public DataReceivedArgs(int sourcedevice, byte[] sourceData)
            {
                iddevice = sourcedevice;
                data = sourceData;
            }
        }

        /// <summary>
        /// Событие модуля связи с пакетом данных
        /// </summary>
        public class PocketReceivedArgs : EventArgs
        {
            private int idtask;
            private int datalength;

            /// <summary>
            /// Идентификтор модуля связи
            /// </summary>
            public int IDTask
            {
                get { return idtask; }
            }

            /// <summary>
            /// Длина полученного пакета
            /// </summary>
            public int DataLength
            {
                get { return datalength; }
            }

            /// <summary>
            /// Конструктор события с пакетом данных
            /// </summary>
            public PocketReceivedArgs(int idtask, int datalength)
            {
                this.idtask = idtask;
                this.datalength = datalength;
            }
        }

        /// <summary>
        /// Информация о команде 
        /// </summary>
        protected class Command
        {
            /// <summary>
            /// Состояния команды
            /// </summary>
            public enum CommandStatus : int
            {
                /// <summary>
                /// Новая команда
                /// </summary>
                New = 0,
                /// <summary>
                /// Ожидание ответа
                /// </summary>
                WaitRecept = 1,
                /// <summary>
                /// Возникли проблемы с получением данных
                /// </summary>
                DeadData = 2,
                /// <summary>
                /// Доставлено от Veda к датчику
                /// </summary>
                DeliveredData = 3,
                /// <summary>
                /// Ожидание ответа от пользователя
                /// </summary>
                WaitTimeOut = 4,
                /// <summary>
                /// Доставлено из-за рассинхронизации переменных
                /// </summary>
                DeliveredNotSyncIDS = 5,
                /// <summary>
                /// Доставлено
                /// </summary>
                OK = 6
            }

            /// <summary>
            /// Plain field bag for one end of a queued command. The Command constructor sets only
            /// IDChannel here, and SendPacket then replaces both ends with objects from
            /// GetInfoByChannelID, which fill only Address and Port.
            /// </summary>
            public class Device
            {
                public int IDDevice;
                public EntityEnum IDClass;
                public byte IDS;
                public byte EncryptionPage;
                public int IDModule;
                public int ModuleIdentificator;
                public int IDChannel;
                public EntityEnum ModuleClass;
                public EntityEnum ChannelClass;
                public string Address;
                public int Port;
            }

            /// <summary>
            /// Данные включаемые в команду
            /// </summary>
            private byte[] data;
            /// <summary>
            /// SendPacket sets both id and idcommand from the same IDCommand argument, so for
            /// commands built there the two are always equal.
            /// </summary>
            private int id, idcommand;
            private Device Sender, Recepient;
            private CommandStatus status;
            /// <summary>
            /// Stamped with DateTime.UtcNow by the constructor, unlike event records, which
            /// EventWrite stamps with local DateTime.Now; compare the two with care.
            /// </summary>
            private DateTime statustime;

            /// <summary>
            /// Данные включаемые в команду
            /// </summary>
            public byte[] Data
            {
                get { return data; }
                set { data = value; }
            }
            /// <summary>
            /// Идентификатор команды
            /// </summary>
            public int ID
            {
                get { return id; }
                set { id = value; }
            }
            /// <summary>
            /// Идентификатор команды для Modbus
            /// </summary>
            public int IDCommand
            {
                get { return idcommand; }
                set { idcommand = value; }
            }
            /// <summary>
            /// Информация об устройстве-отправителе команды
            /// </summary>
            public Device Source
            {
                get { return Sender; }
                set { Sender = value; }
            }
            /// <summary>
            /// Информация об устройстве-получателе
            /// </summary>
            public Device Destination
            {
                get { return Recepient; }
                set { Recepient = value; }
            }
            /// <summary>
            /// Состояние команды
            /// </summary>
            public CommandStatus Status
            {
                get { return status; }
                set { status = value; }
            }
            /// <summary>
            /// Время установки состояния команды
            /// </summary>
            public DateTime StatusTime
            {
                get { return statustime; }
                set { statustime = value; }
            }

            /// <summary>
            /// Конструктор для создания команд 
            /// </summary>
            public Command(byte[] data, int Idcommand, int sourceChannel, int destinationChannel)
            {
                // Every new command starts in status New with a UTC timestamp, and both ends are
                // created here, so Source and Destination are never null right after construction.
                Data = data;
                Source = new Device();
                Destination = new Device();
                Source.IDChannel = sourceChannel;
                Destination.IDChannel = destinationChannel;
                Status = CommandStatus.New;
                StatusTime = DateTime.UtcNow;
                IDCommand = Idcommand;
            }
        }

        /// <summary>
        /// Одно устройство (Пульт, блок, прибор и т.д.)
        /// </summary>
        protected struct Device
        {
            /// <summary>
            /// Идентификтор устройства
            /// </summary>
            public int IDDevice;
            /// <summary>
            /// Класс устройства
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// Состояние устройства
            /// </summary>
            public byte State;
            /// <summary>
            /// Время установки состояния
            /// </summary>
            public DateTime StateTime;
            /// <summary>
            /// Состояние охраны устройства
            /// </summary>
            public Ixtario.Classes.Device.Condition_Enum GuardState;
            /// <summary>
            /// Системная переменная устройства
            /// </summary>
            public byte IDS;
            /// <summary>
            /// Атрибут устройства
            /// </summary>
            public int Attribute;
            /// <summary>
            /// Информация об устройстве-базовом блоке
            /// </summary>
            public Block UBlock;
            /// <summary>
            /// Регим зон концентратора
            /// </summary>
            public byte Regime;
            /// <summary>
            /// Информация о сетевом модуле
            /// </summary>
            public Modul UModule;
        }

        /// <summary>
        /// Концентратор, Прибор, Детектор
        /// </summary>
        protected struct Block
        {
            /// <summary>
            /// Идентификатор базового блока
            /// </summary>
            public int IDBlock;
            /// <summary>
            /// Адрес базового блока
            /// </summary>
            public int Address;
            /// <summary>
            /// Класс базового блока
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// Информация о разделе, принадлежащему этому базовому блоку
            /// </summary>
            public Partition UPart;
            /// <summary>
            /// Информация о шлейфе, принадлежащему этому базовому блоку
            /// </summary>
            public Line ULine;
        }

        /// <summary>
        /// Канал модуля связи
        /// </summary>
        protected struct Channel
        {
            /// <summary>
            /// Идентификатор канала модуля связи
            /// </summary>
            public int IDChannel;
            /// <summary>
            /// Класс канала модуля связи
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// состояние канала
            /// </summary>
            public Ixtario.Classes.Channel.Condition_Enum State;
            /// <summary>
            /// Время установки состояния
            /// </summary>
            public DateTime StateTime;
            /// <summary>
            /// Адрес с которого отправлены пакеты
            /// </summary>
            public string Address;
            /// <summary>
            /// Порт с которого отправлены пакеты
            /// </summary>
            public int Port;
            /// <summary>
            /// Информация о канале связи
            /// </summary>
            public Link ULink;
        }

        /// <summary>
        /// Раздел
        /// </summary>
        protected struct Partition
        {

            /// <summary>
            /// Идентификатор раздела
            /// </summary>
            public int IDPartition;
            /// <summary>
            /// Класс раздела
            /// </summary>
            public EntityEnum IDClass;
        }

        /// <summary>
        /// Линия - зона, реле, ЛК...
        /// </summary>
        protected struct Line
        {
            /// <summary>
            /// Идентификатор линии
            /// </summary>
            public int IDLine;
            /// <summary>
            /// Класс линии
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// Состояние
            /// </summary>
            public byte State;
            /// <summary>
            /// Время установки состояния
            /// </summary>
            public DateTime StateTime;


        }

        /// <summary>
        /// Ключ доступа
        /// </summary>
        protected struct Key
        {
            /// <summary>
            /// Идентификатор Ключа
            /// </summary>
            public int IDKey;
            /// <summary>
            /// Идентификатор Идентификтора
            /// </summary>
            public int IDIdentifier;
            /// <summary>
            /// True если указанный ключ подал сигнал "Тревога"
            /// </summary>
            public bool isAlarm;
            /// <summary>
            /// True если указанный ключ заблокирован
            /// </summary>
            public bool isBlocked;
            /// <summary>
            /// Класс ключа доступа
            /// </summary>
            public EntityEnum IDClass;
        }

        /// <summary>
        /// Протокол обмена
        /// </summary>
        protected struct Link
        {
            /// <summary>
            /// Идентификатор протокола обмена
            /// </summary>
            public int IDLink;
            /// <summary>
            /// Класс протокола обмена
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// Состояние протокола обмена
            /// </summary>
            public byte State;
            /// <summary>
            /// Время установки состояния
            /// </summary>
            public DateTime StateTime;
        }

        /// <summary>
        /// Модуль связи
        /// </summary>
        protected struct Modul
        {
            /// <summary>
            /// Иденификатор модуля связи
            /// </summary>
            public int IDModule;
            /// <summary>
            /// Класс модуля связи
            /// </summary>
            public EntityEnum IDClass;
            /// <summary>
            /// Состояние модуля связи
            /// </summary>
            public byte State;
            /// <summary>
            /// Время установки состояния
            /// </summary>
            public DateTime StateTime;
            /// <summary>
            /// Страницы шифрования модуля связи
            /// </summary>
            public byte PageCryption;
            /// <summary>
            /// Счетчик команд модуля связи
            /// </summary>
            public ushort IDK;
            /// <summary>
            /// Канал связи модуля связи 
            /// </summary>
            public Channel UChannel;
            /// <summary>
            /// Идентификатор модуля связи 
            /// </summary>
            public uint Identificator;
        }

        /// <summary>
        /// Персонал
        /// </summary>
        protected struct Personal
        {
            /// <summary>
            /// Идентификтор 
            /// </summary>
            public int IDPersonal;
            /// <summary>
            /// Идентификатор должности
            /// </summary>
            public int IDPost;
            /// <summary>
            /// Иденификатор отдела
            /// </summary>
            public int IDDepartment;
        }

        /// <summary>
        /// Информация о событии
        /// </summary>
        protected struct Record
        {
            /// <summary>
            /// Код события из таблицы EventDev
            /// </summary>
            public EventEnum IDEvent;
            /// <summary>
            /// Время события
            /// </summary>
            public DateTime EventTime;
            /// <summary>
            /// Время фактического события (время восстановления события "Связь отсутствует"-время устройства)
            /// </summary>
            public DateTime FactEventTime;
            /// <summary>
            /// Тип события 2 - управляемое, 1 - неуправляемое
            /// </summary>
            public int EventType;
            /// <summary>
            /// Состояние объекта 1 нормальное 2 тревожное 0 неопределенное
            /// </summary>
            public int Status;
            /// <summary>
            /// Комментарии
            /// </summary>
            public string Comment;
            /// <summary>
            /// Тревога
            /// </summary>
            public bool isAlarm;

        }

        /// <summary>
        /// Источник события
        /// </summary>
        protected struct Source
        {
            /// <summary>
            /// Идентификтор объекта
            /// </summary>
            public int IDObject;
            /// <summary>
            /// Идентификтор отдела
            /// </summary>
            public int IDDepartment;
        }

        /// <summary>
        /// Отправитель или получатель с описанием их устройства
        /// </summary>
        protected struct SenderRecepient
        {
            /// <summary>
            /// Описание устройства получателя или отправителя
            /// </summary>
            public Device UDevice;
        }

        /// <summary>
        /// Событие
        /// </summary>
        protected struct LogRecord
        {
            /// <summary>
            /// Описание события
            /// </summary>
            public Record Log;
            /// <summary>
            /// Данные получателя
            /// </summary>
            public SenderRecepient Recepient;
            /// <summary>
            /// Данные источника
            /// </summary>
            public SenderRecepient Sender;
            /// <summary>
            /// Данные персонала
            /// </summary>
            public Personal OwnerKey;
            /// <summary>
            /// Данные ключа доступа
            /// </summary>
            public Key Identificator;
            /// <summary>
            /// Идентификатор персонала
            /// </summary>
            public int IDPersonal;
            /// <summary>
            /// Данные источника
            /// </summary>
            public Source SourceEvent;
        }
        #endregion Классы данных

        /// <summary>
        /// Перечисление ответов
        /// </summary>
        protected enum TypeOfReceipt
        {
            /// <summary>
            /// Не нужен ответ
            /// </summary>
            None,
            /// <summary>
            /// Отправить ответ с нулевой длиной
            /// </summary>
            Empty,
            /// <summary>
            /// Отрицательный ответ
            /// </summary>
            Negative,
            /// <summary>
            /// Положительный ответ
            /// </summary>
            Positive,
            /// <summary>
            /// Положительный сверх всякой меры
            /// </summary>
            SuperPositive,
            /// <summary>
            /// Cсинхронизация
            /// </summary>
            ChangeIDK,
            /// <summary>
            /// Доступ разрешен
            /// </summary>
            AllowAccess,
            /// <summary>
            /// Загадочный тест
            /// </summary>
            MysteryTest
        }

        /// <summary>
        /// In-memory view of one row of qCommCon and its channels, built by LoadModuleList. The
        /// Update*Count methods and UpdateChannelStatus find entries here by scanning for matching
        /// module and channel IDs.
        /// </summary>
        public class Module
        {
            public string Caption { get; set; }
            public int ID { get; set; }
            public byte Number { get; set; }
            public Communicator.Condition_Enum State { get; set; }
            /// <summary>
            /// LoadModuleList replaces this initial empty list with one presized to the channel
            /// count and ordered by channel Number.
            /// </summary>
            public List<Channel> lstC = new List<Channel>();
            /// <summary>
            /// Конструктор класса 
            /// </summary>
            /// <param name="id"></param>
            /// <param name="number"></param>
            /// <param name="caption"></param>
            public Module(int id, byte number, string caption)
            {
                ID = id;
                Number = number;
                Caption = caption.Trim();
            }

            /// <summary>
            /// The three counters start at zero and change only through UpdatePocketsCount,
            /// UpdateBytesCount and UpdateEventsCount. State starts from the qChannel Condition
            /// column and is later overwritten by UpdateChannelStatus.
            /// </summary>
            public class Channel
            {
                public int ID { get; set; }
                public byte Number { get; set; }
                public string Caption { get; set; }
                public string Address { get; set; }
                public Ixtario.Classes.Channel.Condition_Enum State { get; set; }
                public int PocketsCount { get; set; }
                public int EventsCount { get; set; }
                public int BytesCount { get; set; }
                /// <summary>
                /// Конструктор класса 
                /// </summary>
                /// <param name="id"></param>
                /// <param name="number"></param>
                /// <param name="caption"></param>
                /// <param name="address"></param>
                public Channel(int id, byte number, string caption, string address)
                {
                    ID = id;
                    Number = number;
                    Caption = caption.Trim();
                    Address = address.Trim();
                }
            }

        }

        #region Переменные

        /// <summary>
        /// Список каналов связи
        /// </summary>
        public List<Module> ModList = new List<Module>();
        /// <summary>
        /// Ключи шифрования
        /// </summary>
        internal System.Collections.ObjectModel.Collection<byte[]> CryptPages = new System.Collections.ObjectModel.Collection<byte[]>();

        /// <summary>
        /// Буфер дочерних потоков
        /// </summary>
        protected System.Collections.ObjectModel.Collection<byte[]> lstBuf = new System.Collections.ObjectModel.Collection<byte[]>();
        /// <summary>
        /// Время до отключения
        /// </summary>
        protected int length = 0;
        /// <summary>
        /// Смещение от начала собираемой посылки
        /// </summary>
        protected int seek = 0;

        /// <summary>
        /// Очередь команд
        /// </summary>
        protected List<Command> commandBuffer;
        /// <summary>
        /// Текущая посылка данных
        /// </summary>
        protected byte[] pocket;

        /// <summary>
        /// Количество полученных посылок
        /// </summary>
        private int pocketsCount;
        /// <summary>
        /// Количество полученных событий
        /// </summary>
        private int eventsCount;
        /// <summary>
        /// Количество полученных байт
        /// </summary>
        private int bytesCount;
        /// <summary>
        /// True если проводится протоколирование данных реального обмена с пультом.
        /// </summary>
        private bool isLog;
        /// <summary>
        /// Устанавливается когда разрывается соединение с внешним устройством
        /// </summary>
        internal bool isNeedShutdown;
        /// <summary>
        /// Таймер, контролирующий, закрытие тестовых событий
        /// </summary>
        private Timer TestChecker;

        #endregion

        #region Работа с файлом протокола обмена

        /// <summary>
        /// The LogPath setter never stores an empty string, but this starting value is empty. If
        /// IsLog is switched on before LogPath is set, CreateLog builds the file name from a lone
        /// backslash.
        /// </summary>
        private string logPath = "";
        private string logFilePath = "";
        /// <summary>
        /// A non-null fLog is the only test WriteToLog uses for an open log. The writer wraps fs,
        /// and closing the writer in CloseLog also closes that stream.
        /// </summary>
        private System.IO.StreamWriter fLog = null;
        private System.IO.FileStream fs = null;

        /// <summary>
        /// Полный путь до файла протокола обмена с пультом
        /// </summary>
        public string LogFilePath
        {
            get
            {
                return logFilePath;
            }
        }

        /// <summary>
        /// Путь до файла протокола обмена с пультом
        /// </summary>
        public string LogPath
        {
            get
            {
                return logPath;
            }
            set
            {
                // Empty or unchanged values are ignored. When logging is active, the current file
                // is closed and a new one is opened in the new folder, so every path change starts
                // a fresh file rather than moving the old one.
                if ((logPath != value) && (value != ""))
                {
                    logPath = value;

                    if (IsLog)
                    {
                        CloseLog();
                        CreateLog();
                    }
                }
            }
        }

        /// <summary>
        /// Воодит в протокол данные, полученные от пульта
        /// </summary>
        /// <param name="dt">Время, отраженное в лог-файле</param>
        /// <param name="data">Данные, записываемые в лог-файл</param>
        internal void WriteToLog(DateTime dt, byte[] data, byte[] decdata)
        {
            // Does nothing when no file is open, so callers can log every packet without first
            // checking IsLog.
            if (fLog != null)
            {
                string buf = "";

                // Each record is one semicolon-separated line: timestamp, raw bytes as two-digit
                // hex each followed by a space, decoded bytes the same way, and a trailing
                // semicolon. For data {0x0A, 0xFF} with no decoded bytes the line ends ";0A FF
                // ;;".
                buf = buf + dt.ToString("dd.MM.yyyy HH:mm:ss.fff") + ";";

                for (int i = 0; i < data.Length; i++)
                    buf = buf + data[i].ToString("X2") + " ";

                buf += ";";

                // A null decdata leaves the middle field empty but keeps both separators, so the
                // timestamp, raw and decoded columns stay in fixed positions for CSV readers.
                if (decdata != null)
                {
                    for (int i = 0; i < decdata.Length; i++)
                        buf = buf + decdata[i].ToString("X2") + " ";
                }

                buf += ";";

                fLog.WriteLine(buf);
            }
        }

        /// <summary>
        /// Воодит в протокол данные, полученные от пульта
        /// </summary>
        /// <param name="dt">Время, отраженное в лог-файле</param>
        /// <param name="data">Данные, записываемые в лог-файл</param>
        internal void WriteToLog(DateTime dt, byte[] data)
        {
            // Convenience overload for raw-only records, which produces an empty decoded column.
            WriteToLog(dt, data, null);
        }

        /// <summary>
        /// Создает файл протокола обмена реального с устройством
        /// </summary>
        /// <returns></returns>
        private bool CreateLog()
        {
            // Appends the separator to the logPath field itself, so the stored path changes the
            // first time a log is created.
            if (!(logPath.EndsWith("\\"))) logPath = logPath + "\\";

            try
            {
                // The name combines IDTask with local time down to milliseconds, so each call
                // normally opens a new file, and Append only matters if that exact name already
                // exists. FileShare.Read lets other processes read the file while it is open, and
                // AutoFlush pushes each WriteLine straight to disk.
                logFilePath = logPath + IDTask + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmssfff") + ".csv";
                fs = new System.IO.FileStream(logFilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                fLog = new System.IO.StreamWriter(fs);
                fLog.AutoFlush = true;
                return true;
            }
            catch
            {
                // Any failure returns false and leaves fLog untouched. The IsLog setter ignores
                // this result, so isLog can be true with no open file, in which case WriteToLog
                // quietly writes nothing.
                return false;
            }
        }

        /// <summary>
        /// Закрывает файл протокола обмена с пультом
        /// </summary>
        /// <returns></returns>
        private bool CloseLog()
        {
            try
            {
                // When no writer is open, fLog is null and the NullReferenceException lands in the
                // catch, so CloseLog returns false instead of throwing.
                fLog.Flush();
                fLog.Close();
                fLog = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Возвращает значение True если проводится протоколирование данных реального обмена
        /// Устанавливает или возвращает значение True если необходимо проводить протоколирование данных реального обмена
        /// </summary>
        public bool IsLog
        {
            get
            {
                return isLog;
            }
            set
            {
                // Acts only on a real change, so setting true twice does not open a second file
                // and setting false twice does not try to close twice.
                if (isLog != value)
                {
                    isLog = value;

                    if (isLog)
                    {
                        CreateLog();
                    }
                    else
                    {
                        CloseLog();
                    }
                }
            }
        }
        #endregion

        #region Конструкторы класса

        public int PocketsCount
        {
            get { return pocketsCount; }
            set { pocketsCount = value; }
        }
        public int BytesCount
        {
            get { return bytesCount; }
            set { bytesCount = value; }
        }
        public int EventsCount
        {
            get { return eventsCount; }
            set { eventsCount = value; }
        }

        /// <summary>
        /// Конструктор объекта модуля связи
        /// </summary>
        public LinkModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
            //Создаем обьект для хранения очереди команд
            commandBuffer = new List<Command>();
            //Создаем объект для хранения ключей шифрования

            LoadEncryptionPages();
            //Заполняем список каналов связи
            LoadModuleList();

            // The callback first runs 10 ms after construction and then every 60000 ms on a
            // thread-pool thread. Keeping the timer in the TestChecker field holds a reference to
            // it for the life of this object.
            TimerCallback tcb = TestCheckerTick;
            TestChecker = new Timer(tcb, null, 10, 60000);

        }

        private void TestCheckerTick(object stateInfo)
        {
            Console.WriteLine(String.Format("Сработка контролирующего таймера"));
        }

        #endregion

        #region Обработчики  событий

        /// <summary>
        /// Обработка события, полученных от концентраторов
        /// </summary>
        /// <param name="rec">кодированное событие, хранящее структуру LogRecord</param>
        /// <param name="data">Данные, полученные от конентратора и фильтруемые обработчиком</param>
        /// <returns>True если необходимо выслать запрос</returns>
        protected TypeOfReceipt EventProcessing(ref LogRecord rec, byte[] data)
        {
            // Receipt starts as Positive, and every early return below hands back that value
            // without reaching the final EventWrite. A packet that fails a lookup or a length
            // check is therefore acknowledged positively but leaves no event record. Because rec
            // is passed by ref, block, zone, key and attribute fields filled here stay visible to
            // the caller.
            TypeOfReceipt receipt = TypeOfReceipt.Positive;
            EventEnum eventID = EventEnum.None;
            System.Collections.BitArray baEvent = null;

            short Zone;

            DataTable source;

            // Sender device classes with no case here skip all parsing and fall through to the
            // final EventWrite, so they are logged with whatever IDEvent the caller put in rec.
            switch (rec.Sender.UDevice.IDClass)
            {
                case EntityEnum.DeviceGranit4:
                case EntityEnum.DeviceGranit3:

                case EntityEnum.DeviceGranit5:

                case EntityEnum.DeviceGranit8Old:

                case EntityEnum.DeviceGranit8:

                    // Granit packets must carry at least five bytes because the event code is read
                    // from data[4].
                    if (data.Length < 5)
                        return receipt;

                    // Выясняем идентификатор события концентратора
                    source = Connection.SelectTableQuery("SELECT IDEvent, Status FROM mEvent WHERE Granit=" + (data[4] & 0x7f) + ";");
                    // The query above masks data[4] with 0x7F, so 0x85 and 0x05 both look up
                    // Granit code 5. An mEvent Status above 2 marks the record as an alarm. The
                    // mapped code is kept in eventID so the zone loops below can restore it after
                    // a per-zone remap.
                    try
                    {
                        if (source.Rows.Count != 0)
                        {
                            rec.Log.IDEvent = (EventEnum)source.Rows[0][0];
                            if (((int)source.Rows[0][1] > 2))
                            {
                                rec.Log.isAlarm = true;
                            }
                            else
                            {
                                rec.Log.isAlarm = false;
                            }
                            eventID = rec.Log.IDEvent;
                        }
                        else
                            return receipt;
                    }
                    finally
                    {
                        // The finally block disposes the table even when the missing-row path
                        // returns from inside the try.
                        if (source != null)
                            source.Dispose();
                    }


                    // Every Granit event needs the device's base block at address 0. Without it
                    // the packet is acknowledged but nothing is written.
                    if (!GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice))
                        return receipt;

                    switch (rec.Log.IDEvent)
                    {

                        case EventEnum.EvDevProgrammed:

                            // For every Granit model except Granit4, the first four bytes are read
                            // as a UInt32 program identifier. CheckIDProg compares it with the
                            // stored ProgramSession and may change the event to
                            // EvDevBadProgramming.
                            if (rec.Sender.UDevice.IDClass != EntityEnum.DeviceGranit4)
                                CheckIDProg(ref rec.Log, BitConverter.ToUInt32(data, 0), rec.Sender.UDevice.IDDevice);

                            break;

                        case EventEnum.EvStubOn:

                        case EventEnum.EvStubOff:

                            // Arming asks for the SuperPositive acknowledgement, while disarming
                            // keeps Positive.
                            if (rec.Log.IDEvent == EventEnum.EvStubOn)
                                receipt = TypeOfReceipt.SuperPositive;

                            // data[3] is taken as a key number. When the key is found, at most one
                            // remap applies, in order: an alarm key, then a blocked key, then a
                            // failed interval check. Each replaces the event with one of two
                            // numeric codes, chosen by whether the original event was arming or
                            // disarming.
                            if (GetKeyByNumber(ref rec, data[3], rec.Sender.UDevice.IDDevice))
                            {

                                if (rec.Identificator.isAlarm)
                                    rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4560 : 4590);
                                else
                                {
                                    if (rec.Identificator.isBlocked)
                                        rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4530 : 4570);
                                    else if (!ControlInterval(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Log.IDEvent, rec.Log.EventTime))
                                        rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4540 : 4580);
                                }

                            }
                            else
                            {
                                // With no matching key, data[0] is read as a zone mask: BitArray
                                // index 0 is the least significant bit, and bit i stands for zone
                                // i+1. For example, 0x05 writes one record for zone 1 and one for
                                // zone 3.
                                baEvent = new System.Collections.BitArray(new byte[] { data[0] });

                                for (int i = 0; i < 8; i++)
                                {
                                    // IDEvent is reset to the mapped code on every pass because
                                    // the interval remap of an earlier zone would otherwise carry
                                    // over to the next zone.
                                    rec.Log.IDEvent = eventID;
                                    if (baEvent[i])
                                    {
                                        if (GetZoneByNumber(ref rec.Sender.UDevice.UBlock, (byte)(i + 1), rec.Sender.UDevice.IDDevice))
                                        {
                                            if (!ControlInterval(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Log.IDEvent, rec.Log.EventTime))
                                                rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4540 : 4580);

                                            EventWrite(ref rec);
                                        }
                                    }
                                }
                                // Each zone has already been written, so this path returns before
                                // the final EventWrite to avoid an extra record without a zone.
                                return receipt;
                            }
                            break;

                        case EventEnum.EvStubFault:

                        case EventEnum.EvStubAlarm:

                            // Same bit-per-zone scheme as the key-less arming path. A zone whose
                            // line is of class StubFire turns EvStubAlarm into EvFire for that
                            // zone only, because the code is reset on each pass.
                            baEvent = new System.Collections.BitArray(new byte[] { data[0] });

                            for (int i = 0; i < 8; i++)
                            {
                                rec.Log.IDEvent = eventID;
                                if (baEvent[i])
                                {
                                    if (GetZoneByNumber(ref rec.Sender.UDevice.UBlock, (byte)(i + 1), rec.Sender.UDevice.IDDevice))
                                    {
                                        if ((rec.Sender.UDevice.UBlock.ULine.IDClass == EntityEnum.StubFire) && (rec.Log.IDEvent == EventEnum.EvStubAlarm))
                                            rec.Log.IDEvent = EventEnum.EvFire;

                                        EventWrite(ref rec);
                                    }
                                }
                            }
                            return receipt;

                        case EventEnum.EvBoxClosed:
                        case EventEnum.EvBoxOpened:
                            rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Firmware;
                            break;

                        case EventEnum.EvPowerOn:
                        case EventEnum.EvPowerOff:
                            rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Power;
                            break;

                        case EventEnum.EvBatteryOn:
                        case EventEnum.EvBatteryOff:
                        case EventEnum.EvBatteryFail:
                            rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Battary;
                            break;

                        default:
                            break;
                    }
                    break;

                case EntityEnum.DeviceKvarz:
                case EntityEnum.DeviceGranit24:
                case EntityEnum.DeviceKarat24:
                case EntityEnum.DeviceKarat31:
                case EntityEnum.DeviceKarat32:

                    // Each raise below copies OnDataReceived into a local before the null check. A
                    // handler removed between the check and the call therefore cannot cause a
                    // NullReferenceException.
                    EventHandler<DataReceivedArgs> DataReceived = null;

                    short charLevel = 0;

                    if (data.Length < 2)
                        return receipt;

                    // Frames starting with 0x92 carry the system variable IDS in data[6] and need
                    // at least seven bytes. All other first bytes are handled by the 0x67
                    // sub-formats further down.
                    if (data[0] == 0x92)
                    {
                        if (data.Length < 7)
                            return receipt;

                        rec.Sender.UDevice.IDS = data[6];

                        #region Ответ главного(только от Керитов) и пожарного алгоритмов

                        // A 0xFE frame stores the new IDS in DeviceExt and raises OnDataReceived.
                        // It is not excluded from the chain below, so processing then continues
                        // into the Karat code lookup with code 254.
                        if (data[1] == 0xfe)
                        {
                            DataReceived = OnDataReceived;
                            Connection.ExecuteUpdateCommand("UPDATE DeviceExt SET IDS=" + rec.Sender.UDevice.IDS + " WHERE IDDevice=" + rec.Sender.UDevice.IDDevice + ";");

                            if (DataReceived != null)
                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                        }
                        #endregion

                        #region Ответ станций
                        if (data[1] == 0x55)
                        {

                            // A 0x55 frame names a relay by the Int16 in data[2..3], in
                            // BitConverter byte order. An unknown relay ends processing; a known
                            // one raises OnDataReceived and returns without writing an event
                            // record.
                            if (!GetRelayByNumber(ref rec.Sender.UDevice.UBlock.ULine, BitConverter.ToInt16(data, 2), rec.Sender.UDevice.IDDevice))
                                return receipt;

                            DataReceived = OnDataReceived;
                            if (DataReceived != null)
                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                           
                            return receipt;
                        }
                        #endregion

                        #region Ответ камер
                        else if (data[1] == 0x4c)
                        {
                            // A 0x4C frame is handed to OnDataReceived subscribers and returns
                            // without writing an event record.
                            switch (data[2])
                            {
                                case 1:
                                    break;
                                case 2:
                                    charLevel = BitConverter.ToInt16(data, 3);
                                    break;
                                case 3:
                                    break;
                            }
                            DataReceived = OnDataReceived;
                            if (DataReceived != null)
                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                            
                            return receipt;
                        }
                        #endregion
                        else
                        {
                            // Выясняем идентификатор события конфигуратора
                            source = Connection.SelectTableQuery("SELECT IDEvent, Status FROM mEvent WHERE Karat=" + (int)data[1] + ";");
                            // For any other second byte, data[1] is the event code looked up in
                            // the Karat column of mEvent. As in the Granit branch, Status above 2
                            // marks an alarm and eventID keeps the mapped code.
                            try
                            {
                                if (source.Rows.Count != 0)
                                {
                                    rec.Log.IDEvent = (EventEnum)source.Rows[0][0];
                                    if ( ((int)source.Rows[0][1] > 2) )
                                    {
                                        rec.Log.isAlarm = true;
                                    }
                                    else
                                    {
                                        rec.Log.isAlarm = false;
                                    }
                                    eventID = rec.Log.IDEvent;
                                }
                                else
                                    return receipt;
                            }
                            finally
                            {
                                if (source != null)
                                    source.Dispose();
                            }

                            switch (rec.Log.IDEvent)
                            {
                                case EventEnum.EvSensorFault:

                                case EventEnum.EvSensorNorm:

                                case EventEnum.EvSensorTrigged:

                                    // Sensor and relay events name their line by the Int16 in
                                    // data[2..3]. If the line or relay is not configured for this
                                    // device, the packet yields no record.
                                    if (!GetLineByNumber(ref rec.Sender.UDevice.UBlock.ULine, BitConverter.ToInt16(data, 2), rec.Sender.UDevice.IDDevice))
                                        return receipt;

                                    break;

                                case EventEnum.EvRelayOn:

                                case EventEnum.EvRelayOff:

                                    if (!GetRelayByNumber(ref rec.Sender.UDevice.UBlock.ULine, BitConverter.ToInt16(data, 2), rec.Sender.UDevice.IDDevice))
                                        return receipt;

                                    break;

                                case EventEnum.EvDevStubReset:
                                    #region
                                    // A stub reset sets Condition to 172 on every stub of this
                                    // device whose current Condition is one of the four listed
                                    // codes. When the UInt16 in data[4..5] is 255, the initiator
                                    // is resolved with code 68 and subscribers get the raw frame.
                                    // The final EventWrite then logs the reset itself.
                                    GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                                    Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=172"
                                        + ", ConditionTime='" + rec.Log.EventTime + "' WHERE Condition IN (4620,4520,4450,4490"
                                        + ") AND ID IN (SELECT ID FROM qStub LEFT JOIN qModule ON qStub.IDModule=qModule.ID WHERE IDDevice=" + rec.Sender.UDevice.IDDevice + ");");
                                    if (BitConverter.ToUInt16(data, 4) == 255)
                                    {
                                        rec.IDPersonal = IdentifyInitiator(rec.Sender.UDevice.IDDevice, 68);
                                        DataReceived = OnDataReceived;
                                        if (DataReceived != null)
                                            DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                    }
                                    #endregion

                                    break;

                                case EventEnum.EvStubOn:

                                case EventEnum.EvStubOff:

                                    if (rec.Log.IDEvent == EventEnum.EvStubOn)
                                        receipt = TypeOfReceipt.SuperPositive;

                                    // Arming and disarming name a partition by data[2]. The Int16
                                    // in data[4..5] is the key or zone number that triggered it.
                                    if (!GetPartitionByNumber(ref rec.Sender.UDevice.UBlock.UPart, data[2], rec.Sender.UDevice.IDDevice))
                                        return receipt;

                                    Zone = BitConverter.ToInt16(data, 4);

                                    // A value of 255 takes the initiator path: code 68 for arming,
                                    // 71 for disarming, plus a raise of OnDataReceived. The break
                                    // still reaches the final EventWrite, so the on or off record
                                    // is written without any key remap.
                                    if (Zone == 255)
                                    {
                                        #region Был ли тест?

                                        if (rec.Log.IDEvent == EventEnum.EvStubOn)
                                        {
                                            rec.IDPersonal = IdentifyInitiator(rec.Sender.UDevice.IDDevice, 68);
                                            DataReceived = OnDataReceived;
                                            if (DataReceived != null)
                                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                        }
                                        else
                                        {
                                            rec.IDPersonal = IdentifyInitiator(rec.Sender.UDevice.IDDevice, 71);
                                            DataReceived = OnDataReceived;
                                            if (DataReceived != null)
                                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                        }

                                        #endregion

                                        break;
                                    }

                                    // Numbers above 255 are rebuilt from the high byte alone. For
                                    // example, bytes 4..5 = 0x02, 0x01 read as 258, and 1 + 255
                                    // makes the number used 256.
                                    if (Zone > 255)
                                        Zone = Convert.ToInt16(data[5] + 255);

                                    // The result of this lookup is ignored. If no key matches,
                                    // rec.Identificator keeps whatever flags it already held, and
                                    // those flags still drive the remap below.
                                    GetKeyByNumber(ref rec, Zone, rec.Sender.UDevice.IDDevice);

                                    if (rec.Identificator.isAlarm)
                                        rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4560 : 4590);
                                    else
                                    {
                                        if (rec.Identificator.isBlocked)
                                            rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4530 : 4570);
                                        else if (!ControlInterval(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Log.IDEvent, rec.Log.EventTime))
                                            rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4540 : 4580);
                                    }

                                    break;

                                case EventEnum.EvAttention:

                                case EventEnum.EvStubFault:

                                case EventEnum.EvFire:

                                case EventEnum.EvStubAlarm:

                                    // On a Kvarz device, an alarm-class key named in data[4..5]
                                    // produces an extra EvTaskforceCall record first. The original
                                    // code is then restored, so the zone event is still written
                                    // afterwards.
                                    if (rec.Sender.UDevice.IDClass == EntityEnum.DeviceKvarz)
                                    {
                                        Zone = BitConverter.ToInt16(data, 4);
                                        if (GetKeyByNumber(ref rec, Zone, rec.Sender.UDevice.IDDevice))
                                        {
                                            if (rec.Identificator.IDClass == EntityEnum.KeyAlarm)
                                            {
                                                GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                                                eventID = rec.Log.IDEvent;
                                                rec.Log.IDEvent = EventEnum.EvTaskforceCall;
                                                EventWrite(ref rec);
                                                rec.Log.IDEvent = eventID;
                                            }
                                        }
                                    }


                                    // The zone number comes from the single byte data[2]. An
                                    // unknown zone ends processing without a record, including
                                    // after the extra Kvarz record has already been written.
                                    if (!GetZoneByNumber(ref rec.Sender.UDevice.UBlock, data[2], rec.Sender.UDevice.IDDevice))
                                        return receipt;

                                    break;

                                case EventEnum.EvTaskforceCall:

                                    // The event is recorded against the base block and the key
                                    // named by the Int16 in data[4..5], and it stays
                                    // EvTaskforceCall when the key's class is KeyAlarm.
                                    GetKeyByNumber(ref rec, BitConverter.ToInt16(data, 4), rec.Sender.UDevice.IDDevice);
                                    GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                                    if (rec.Identificator.IDClass == EntityEnum.KeyAlarm)
                                        rec.Log.IDEvent = EventEnum.EvTaskforceCall;
                                    break;

                                case EventEnum.EvDevNorm:

                                case EventEnum.EvDevFault:

                                    // Вычисляем исправность концентратора по номерам разделов
                                    if (data[2] < 200)
                                    {

                                        // Values of data[2] below 200 name the block address to
                                        // evaluate; 200 and above are handled by the else branch
                                        // against the base block.
                                        if (!GetBlockByAddress(ref rec.Sender.UDevice.UBlock, data[2], rec.Sender.UDevice.IDDevice))
                                            return receipt;

                                        int x1 = (rec.Log.IDEvent == EventEnum.EvDevFault ? 0 : 1);


                                        // IsolateFailureEvent writes one recovery or failure
                                        // record per handled flag and leaves Attribute as the
                                        // original value XOR its returned mask y. The test below
                                        // therefore equals the original attribute and is nonzero
                                        // exactly when any flag was set on entry.
                                        int y = IsolateFailureEvent(ref rec, x1 == 1);

                                        if ((rec.Sender.UDevice.Attribute ^ y) != 0)
                                        {
                                            rec.Log.IDEvent = eventID;

                                            // For a nonzero block address, a set ControlZone flag
                                            // is cleared and StartFail is set in its place before
                                            // the final record is written.
                                            if ((data[2] > 0) && (rec.Sender.UDevice.Attribute & (int)DeviceAtribute.ControlZone) != 0)
                                            {
                                                rec.Sender.UDevice.Attribute ^= (int)DeviceAtribute.ControlZone;
                                                rec.Sender.UDevice.Attribute |= (int)DeviceAtribute.StartFail;
                                            }

                                        }
                                        else
                                            return receipt;


                                    }
                                    else
                                    {
                                        // For data[2] of 200 or more, the base block is used. A
                                        // set 256 bit is cleared and replaced by ControlZone.
                                        if (!GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice))
                                            return receipt;

                                        if ((rec.Sender.UDevice.Attribute & 256) != 0)
                                        {
                                            rec.Sender.UDevice.Attribute ^= 256;
                                            rec.Sender.UDevice.Attribute |= ((int)DeviceAtribute.ControlZone);
                                        }
                                    }

                                    break;

                                default:
                                    // Any other Karat-family event only needs the base block and
                                    // is written by the final EventWrite.
                                    GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The 0x67 0x40 status frame needs twelve bytes and carries IDS in
                        // data[11]. data[2] selects a start, raw-forward, programmed or
                        // unprogrammed event for block 0.
                        if (data[0] == 0x67 && data[1] == 0x40)
                        {
                            if (data.Length < 12)
                                return receipt;

                            rec.Sender.UDevice.IDS = data[11];

                            if (!GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice))
                                return receipt;

                            // Событие нулевого блока
                            switch (data[2])
                            {
                                // A data[2] value outside 0..3 leaves IDEvent as the caller
                                // supplied it, and the check below writes a record only when that
                                // value is not None.
                                case 0:
                                    rec.Log.IDEvent = EventEnum.EvDevStart;
                                    break;
                                case 1:
                                    DataReceived = OnDataReceived;
                                    if (DataReceived != null)
                                        DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                    
                                    break;
                                case 2:
                                    rec.Log.IDEvent = EventEnum.EvDevProgrammed;
                                    CheckIDProg(ref rec.Log, BitConverter.ToUInt32(data, 7), rec.Sender.UDevice.IDDevice);
                                    break;
                                case 3:
                                    rec.Log.IDEvent = EventEnum.EvDevUnprogrammed;
                                    break;
                            }

                            if (rec.Log.IDEvent != EventEnum.None)
                                EventWrite(ref rec);

                            // запоминаем Атрибуты старые
                            rec.Sender.UDevice.Attribute = BitConverter.ToUInt16(data, 3);
                            // The attribute word is the UInt16 in data[3..4]. On every device
                            // class except Kvarz, bit 7 (value 128) is toggled before the flags
                            // are read.
                            if (rec.Sender.UDevice.IDClass != EntityEnum.DeviceKvarz)
                                rec.Sender.UDevice.Attribute ^= 128;

                            // A clear ControlZone flag puts every module of this device into
                            // condition 4050, stamped with the record's event time.
                            if ((rec.Sender.UDevice.Attribute & (int)DeviceAtribute.ControlZone) == 0)
                            {
                                Connection.ExecuteUpdateCommand("UPDATE [Entity] SET [Condition]=4050, [ConditionTime]='" + rec.Log.EventTime + "' WHERE [ID] in (Select [ID] from [Module] where [IDDevice]=" + rec.Sender.UDevice.IDDevice + ");");
                            }

                            // A clear 256 bit resets parameters 8 and 30 to zero on every module
                            // of this device where either parameter is above zero.
                            if ((rec.Sender.UDevice.Attribute & 256) == 0)
                            {
                                source = Connection.SelectTableQuery("SELECT Module.IDModule FROM Module INNER JOIN Parametrs ON Module.IDModule=Parametrs.IDModule WHERE Parametrs.Number IN (8,30) AND Value>0 AND IDDevice=" + rec.Sender.UDevice.IDDevice);
                                try
                                {
                                    foreach (System.Data.DataRow rw in source.Rows)
                                    {
                                        SetAttribute(Convert.ToInt32(rw["IDModule"]), false, 8);
                                        SetAttribute(Convert.ToInt32(rw["IDModule"]), false, 30);
                                    }
                                }
                                finally
                                {
                                    if (source != null)
                                        source.Dispose();
                                }
                            }

                            // Выделяем изменившееся состояние устройства
                            int x = IsolateFailureEvent(ref rec, false);

                            // Если наблюдается изменение состояния устройства
                            if ((rec.Sender.UDevice.Attribute ^ x) != 0)
                            {
                                // Формируем событие
                                rec.Log.IDEvent = EventEnum.EvDevFault;
                                // As in the Karat branch, the test above is nonzero whenever the
                                // attribute word, after the 128 toggle, had any bit set. This
                                // includes flags that IsolateFailureEvent does not handle, so a
                                // device-fault record follows the per-flag records.
                                EventWrite(ref rec);
                            }

                            // Событие нормы в норме
                            rec.Log.IDEvent = EventEnum.EvDevNorm;
                            // Сбрасываем все атрибуты
                            rec.Sender.UDevice.Attribute = ~rec.Sender.UDevice.Attribute;
                            // Together with the complement on the line above, these XORs give ~A
                            // with bits 24, 25 and StartFail flipped, where A is the attribute
                            // before IsolateFailureEvent; the mask x cancels out. For A = 0 the
                            // result has every bit set except those three.
                            rec.Sender.UDevice.Attribute ^= x;
                            rec.Sender.UDevice.Attribute ^= 16777216;
                            rec.Sender.UDevice.Attribute ^= 33554432;
                            rec.Sender.UDevice.Attribute ^= (int)DeviceAtribute.StartFail;

                            EventWrite(ref rec);

                            switch (data[2])
                            {
                                case 0:
                                case 2:
                                case 3:
                                    // Start, programmed and unprogrammed frames ask for
                                    // SuperPositive; other data[2] values keep Positive.
                                    receipt = TypeOfReceipt.SuperPositive;
                                    break;
                            }

                            if (rec.Sender.UDevice.IDClass == EntityEnum.DeviceKvarz)
                            {
                                Console.Write("Почини меня! AnalyzeZoneStatus..");
                            }

                            // All records for this frame have already been written above, so the
                            // method returns before the final EventWrite.
                            return receipt;

                        }
                        else if (data[0] == 0x67 && data[1] == 0x41)
                        {
                            // The 0x67 0x41 zone frame holds r = data[3] as the first zone number,
                            // z = length − 9 packed state bytes from data[4], and IDS in data[z +
                            // 8], which is the last byte. A 13-byte frame gives z = 4, so bytes
                            // 4..7 carry eight zone states.
                            int r = 0;

                            int z = 0;

                            z = data.Length - 9;

                            if (z < 0)
                                return receipt;

                            r = data[3];

                            rec.Sender.UDevice.IDS = data[z + 8];

                            DataReceived = OnDataReceived;
                            if (DataReceived != null)
                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                            

                            // Parameter 30 is cleared on the base block whenever such a frame
                            // arrives.
                            if (GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice))
                                SetAttribute(rec.Sender.UDevice.UBlock.IDBlock, false, 30); // Снимаем аттрибут неразобранного сообщения

                            // When z is zero this copies nothing, and AnalyzeZoneStatus then only
                            // rebuilds the comment and module records.
                            byte[] zonesData = new byte[z];

                            Array.Copy(data, 4, zonesData, 0, z);

                            AnalyzeZoneStatus(ref rec, zonesData, r, z);

                            return receipt;

                        }
                        else if (data[0] == 0x67 && data[1] == 0x43)
                        {

                            // The 0x67 0x43 block-status frame needs six bytes and nonzero data[3]
                            // and data[4]. data[4] is the block address, and IDS is taken from the
                            // last byte.
                            if (data.Length < 6 || data[3] == 0 || data[4] == 0)
                                return receipt;

                            rec.Sender.UDevice.IDS = data[data.Length - 1];

                            if (!GetBlockByAddress(ref rec.Sender.UDevice.UBlock, data[4], rec.Sender.UDevice.IDDevice))
                                return receipt;

                            DataReceived = OnDataReceived;
                            if (DataReceived != null)
                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                            

                            // Bit 2 of data[5] is reported first as a box-opened or box-closed
                            // record with Attribute set to Firmware alone.
                            rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Firmware;

                            if ((data[5] & 4) != 0)
                                rec.Log.IDEvent = EventEnum.EvBoxOpened;
                            else
                                rec.Log.IDEvent = EventEnum.EvBoxClosed;

                            EventWrite(ref rec);

                            rec.Sender.UDevice.Attribute = 0;

                            // Fault bits of data[5] are rebuilt into Attribute. Bit 0 sets 256 and
                            // bit 30. Bit 1 counts only at address 1. Bit 3 counts only on a BR4
                            // block and bit 4 only on a BS4 block.
                            if ((data[5] & 1) != 0)
                            {
                                rec.Sender.UDevice.Attribute |= 256;
                                rec.Sender.UDevice.Attribute |= 1073741824;
                            }

                            if ((data[5] & 2) != 0 && data[4] == 1)
                                rec.Sender.UDevice.Attribute |= 65536;

                            if ((data[5] & 8) != 0 && rec.Sender.UDevice.UBlock.IDClass == EntityEnum.ModuleBR4)
                                rec.Sender.UDevice.Attribute |= 2048;

                            if ((data[5] & 16) != 0 && rec.Sender.UDevice.UBlock.IDClass == EntityEnum.ModuleBS4)
                                rec.Sender.UDevice.Attribute |= 4096;

                            // Any collected flag makes the final record EvDevFault. Otherwise
                            // EvDevNorm is written with one of two fixed attribute words, chosen
                            // by whether the block sits at address 1.
                            if (rec.Sender.UDevice.Attribute != 0)
                                rec.Log.IDEvent = EventEnum.EvDevFault;
                            else
                            {
                                if (data[4] == 1)
                                    rec.Sender.UDevice.Attribute = 1073746176;
                                else
                                    rec.Sender.UDevice.Attribute = 1073811712;

                                rec.Log.IDEvent = EventEnum.EvDevNorm;
                            }

                            // Blocks at address 6 and above also carry two state bytes in
                            // data[6..7]. The first zone is 24 + (address − 6) × 4 + 1, so address
                            // 7 covers zones 29..32. These are the same zones AnalyzeZoneStatus
                            // maps back to address 7.
                            if (data[4] >= 6 && data.Length >= 8)
                            {
                                byte[] zonesData = new Byte[2];

                                Array.Copy(data, 6, zonesData, 0, zonesData.Length);

                                AnalyzeZoneStatus(ref rec, zonesData, 24 + ((data[4] - 6) * 4) + 1, 2);
                                DetermineDevicesStatus(data[4], rec.Sender.UDevice.IDDevice);
                            }


                        }

                    }
                    // Frames that get here, including the 0x43 status and all 0x92 events that
                    // break, reach the single EventWrite at the end.
                    break;

                // Kurs packets need five bytes. The frame type is in data[4], unlike the other
                // families, which use data[0].
                case EntityEnum.DeviceKurs2:
                case EntityEnum.DeviceKurs1:

                    if (data.Length < 5)
                        return receipt;

                    switch (data[4])
                    {
                        case 0x92:

                            if (data.Length < 7)
                                return receipt;

                            // Выясняем идентификатор события концентратора
                            source = Connection.SelectTableQuery("SELECT IDEvent, Status FROM mEvent WHERE Kurs=" + (int)data[1] + ";");
                            // The query above looks up data[1] in the Kurs column of mEvent. As
                            // before, Status above 2 marks an alarm and eventID keeps the mapped
                            // code.
                            try
                            {
                                if (source.Rows.Count != 0)
                                {
                                    rec.Log.IDEvent = (EventEnum)source.Rows[0][0];
                                    if ( ((int)source.Rows[0][1] > 2) )
                                    {
                                        rec.Log.isAlarm = true;
                                    }
                                    else
                                    {
                                        rec.Log.isAlarm = false;
                                    }
                                    eventID = rec.Log.IDEvent;
                                }
                                else
                                    return receipt;
                            }
                            finally
                            {
                                if (source != null)
                                    source.Dispose();
                            }
                            // Every 0x92 Kurs event is first bound to the base block, and the
                            // lookup result is ignored.
                            GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                            try
                            {
                                // Bytes 10..15 are used as raw year, month, day, hour, minute and
                                // second values. A packet too short for them, or any invalid
                                // combination, throws inside the try and falls back to EventTime.
                                rec.Log.FactEventTime = new DateTime(data[10], data[11], data[12], data[13], data[14], data[15]);
                            }
                            catch
                            {
                                rec.Log.FactEventTime = rec.Log.EventTime;
                            }

                            switch (rec.Log.IDEvent)
                            {
                                case EventEnum.EvPowerOn:

                                case EventEnum.EvRelayOff:

                                    // These two events name a relay by the Int16 in data[6..7],
                                    // raise OnDataReceived, and are then written by the final
                                    // EventWrite.
                                    if (data.Length < 8 || !GetRelayByNumber(ref rec.Sender.UDevice.UBlock.ULine, BitConverter.ToInt16(data, 6), rec.Sender.UDevice.IDDevice))
                                        return receipt;
                                    DataReceived = OnDataReceived;
                                    if (DataReceived != null)
                                        DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                    
                                    break;

                                case EventEnum.EvParametrCritical:

                                case EventEnum.EvParametrNormal:

                                    // Parameter events bind zone 5 and pass the UInt16 in
                                    // data[8..9] and the trend byte data[7] to CheckSensorStatus.
                                    // They always return without the final record.
                                    if (data.Length >= 10 && GetZoneByNumber(ref rec.Sender.UDevice.UBlock, 5, rec.Sender.UDevice.IDDevice))
                                        CheckSensorStatus(ref rec, BitConverter.ToUInt16(data, 8), false, data[7]);
                                    return receipt;

                                case EventEnum.EvDevNorm:

                                case EventEnum.EvDevFault:

                                    if (data.Length < 8)
                                        return receipt;

                                    // Device norm and fault take their attribute word from
                                    // data[6..7] for the final record.
                                    rec.Sender.UDevice.Attribute = BitConverter.ToUInt16(data, 6);

                                    break;

                                case EventEnum.EvStubOn:

                                case EventEnum.EvStubOff:

                                    if (data.Length < 10)
                                        return receipt;

                                    // The Int16 in data[8..9] names the key; bytes 0xFF 0xFF read
                                    // as −1, which marks a change made without a key.
                                    Zone = BitConverter.ToInt16(data, 8);
                                    bool isChange = true;

                                    if (GetKeyByNumber(ref rec, Zone, rec.Sender.UDevice.IDDevice))
                                    {
                                        isChange = false;
                                        // isChange decides between a key record and per-zone
                                        // records. In regimes 0, 1 and 4, data[6] above 3 switches
                                        // to zones, below 3 binds that zone and keeps the key
                                        // record, and exactly 3 keeps the key record with no zone.
                                        // Regimes 2 and 3 switch when data[6] is above 1. Any
                                        // other regime keeps the key record.
                                        switch (rec.Sender.UDevice.Regime)
                                        {
                                            case 0:
                                            case 1:
                                            case 4: // Первые три зоны
                                                if (data[6] > 3)
                                                    isChange = true;
                                                if (data[6] < 3)
                                                {
                                                    GetZoneByNumber(ref rec.Sender.UDevice.UBlock, data[6], rec.Sender.UDevice.IDDevice);
                                                    isChange = false;
                                                }
                                                break;

                                            case 2:
                                            case 3: // Одна следующая зона
                                                if (data[6] > 1)
                                                    isChange = true;
                                                break;
                                        }
                                        if (!isChange)
                                        {
                                            if (rec.Identificator.isAlarm)
                                                rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4560 : 4590);
                                            else
                                            {
                                                if (rec.Identificator.isBlocked)
                                                    rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4530 : 4570);
                                                else if (!ControlInterval(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Log.IDEvent, rec.Log.EventTime))
                                                    rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4540 : 4580);
                                            }
                                        }

                                    }

                                    // On the zone path, bits 0..3 of data[6] stand for zones 1..4.
                                    // Each configured zone gets its own record, and the method
                                    // returns before the final write.
                                    if (isChange)
                                    {
                                        if (Zone == -1)
                                        {
                                            DataReceived = OnDataReceived;
                                            if (DataReceived != null)
                                                DataReceived(this, new DataReceivedArgs(rec.Sender.UDevice.IDDevice, data));
                                        }

                                        baEvent = new System.Collections.BitArray(new byte[] { data[6] });

                                        for (int i = 0; i < 4; i++)
                                        {
                                            rec.Log.IDEvent = eventID;
                                            if (baEvent[i])
                                            {
                                                if (GetZoneByNumber(ref rec.Sender.UDevice.UBlock, (byte)(i + 1), rec.Sender.UDevice.IDDevice))
                                                {
                                                    if (!ControlInterval(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Log.IDEvent, rec.Log.EventTime))
                                                        rec.Log.IDEvent = (EventEnum)((rec.Log.IDEvent == EventEnum.EvStubOn) ? 4540 : 4580);

                                                    EventWrite(ref rec);
                                                }
                                            }
                                        }

                                        return receipt;
                                    }

                                    break;

                                case EventEnum.EvAttention:

                                case EventEnum.EvStubFault:

                                case EventEnum.EvStubAlarm:

                                    // Bits 0..3 of data[6] again stand for zones 1..4. A fire line
                                    // turns an alarm into EvFire, and a security line turns a
                                    // fault or attention into an alarm, each for that zone only.
                                    baEvent = new System.Collections.BitArray(new byte[] { data[6] });

                                    for (int i = 0; i < 4; i++)
                                    {
                                        rec.Log.IDEvent = eventID;
                                        if (baEvent[i])
                                        {
                                            if (GetZoneByNumber(ref rec.Sender.UDevice.UBlock, (byte)(i + 1), rec.Sender.UDevice.IDDevice))
                                            {
                                                if ((rec.Sender.UDevice.UBlock.ULine.IDClass == EntityEnum.StubFire) && (rec.Log.IDEvent == EventEnum.EvStubAlarm))
                                                    rec.Log.IDEvent = EventEnum.EvFire;
                                                if ((rec.Sender.UDevice.UBlock.ULine.IDClass == EntityEnum.StubSecurity) && ((rec.Log.IDEvent == EventEnum.EvStubFault) || (rec.Log.IDEvent == EventEnum.EvAttention)))
                                                    rec.Log.IDEvent = EventEnum.EvStubAlarm;

                                                EventWrite(ref rec);
                                            }
                                        }
                                    }
                                    return receipt;

                                case EventEnum.EvTaskforceControl:

                                    if (data.Length < 10)
                                        return receipt;

                                    // The key comes from data[8..9]. The record becomes
                                    // EvTaskforceCall only when that key's alarm flag is set.
                                    GetKeyByNumber(ref rec, BitConverter.ToInt16(data, 8), rec.Sender.UDevice.IDDevice);
                                    GetBlockByAddress(ref rec.Sender.UDevice.UBlock, 0, rec.Sender.UDevice.IDDevice);
                                    if (rec.Identificator.isAlarm)
                                        rec.Log.IDEvent = EventEnum.EvTaskforceCall;

                                    break;

                                case EventEnum.EvPass:

                                    if (data.Length < 10)
                                        return receipt;

                                    // A data[6] above 127 marks a card code built from three
                                    // little-endian bytes. For data[7..9] = 01 02 03 the code is 1
                                    // + 256 × (2 + 256 × 3) = 197121. data[6] is then masked in
                                    // place to its low two bits, which give the reader number.
                                    if (data[6] > 127) // если пришел код карты
                                    {
                                        GetKeyByIdentNumber(ref rec, data[7] + 256 * (data[8] + 256 * (data[9])), rec.Sender.UDevice.IDDevice);
                                        data[6] &= 0x03;
                                        if (!GetInfoByReaderNumber(ref rec, data[6]))
                                            return receipt;
                                    }
                                    else
                                    {
                                        // Without a card code, the key comes from data[8..9] and
                                        // the reader number is data[6] as received.
                                        GetKeyByNumber(ref rec, BitConverter.ToInt16(data, 8), rec.Sender.UDevice.IDDevice);
                                        if (!GetInfoByReaderNumber(ref rec, data[6]))
                                            return receipt;
                                    }

                                    break;

                                case EventEnum.EvPassEntry:

                                case EventEnum.EvAccessBlock:

                                case EventEnum.EvAccessFault:

                                case EventEnum.EvAccessNorm:

                                case EventEnum.EvAccessFree:

                                    // Bits 0 and 1 of data[6] stand for readers 1 and 2, with one
                                    // record for each configured reader.
                                    baEvent = new System.Collections.BitArray(new byte[] { data[6] });

                                    for (int i = 0; i < 2; i++)
                                        if (baEvent[i])
                                            if (GetInfoByReaderNumber(ref rec, (byte)(i + 1)))
                                                EventWrite(ref rec);
                                    return receipt;

                                case EventEnum.EvAccessAlarm:

                                    baEvent = new System.Collections.BitArray(new byte[] { data[6] });

                                    // Bit i of data[6] selects zone |i − 3|, so bits 0, 1, 2 and 3
                                    // map to zones 3, 2, 1 and 0.
                                    for (int i = 0; i < 4; i++)
                                        if (baEvent[i])
                                            if (GetZoneByNumber(ref rec.Sender.UDevice.UBlock, (byte)(Math.Abs(i - 3)), rec.Sender.UDevice.IDDevice))
                                                EventWrite(ref rec);
                                    return receipt;

                                case EventEnum.EvBoxClosed:
                                case EventEnum.EvBoxOpened:
                                    rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Firmware;
                                    break;
                                case EventEnum.EvPowerOff:
                                    rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Power;
                                    break;
                                case EventEnum.EvBatteryOn:
                                case EventEnum.EvBatteryOff:
                                case EventEnum.EvBatteryFail:
                                    rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Battary;
                                    break;
                            }
                            break;

                        // Frame types 0xB8, 0x38, 0x68 and 0x7E only choose the receipt. They
                        // still break out to the final EventWrite, which writes a record with the
                        // IDEvent the caller supplied.
                        case 0xb8:
                            receipt = TypeOfReceipt.None;
                            break;

                        case 0x38:
                            receipt = TypeOfReceipt.None;
                            break;

                        case 0x68:
                            receipt = TypeOfReceipt.AllowAccess;
                            break;

                        case 0x7e:
                            receipt = TypeOfReceipt.MysteryTest;
                            break;
                    }
                    break;
            }

            // Common exit for every branch that breaks instead of returning.
            EventWrite(ref rec);
            return receipt;

        }

        #endregion

        #region Работа с информацией о модулях связи

        /// <summary>
        /// Загрузка информации о модулях связи
        /// </summary>
        protected void LoadModuleList()
        {
            // Each module row is added at index i, so ModList[i] matches dt.Rows[i]. The nested
            // channel query fills that entry's lstC in channel-Number order.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qCommCon WHERE IDDevice=" + IDTask + ";"))
            {
                ModList = new List<LinkModule.Module>(dt.Rows.Count);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ModList.Add(new LinkModule.Module(Convert.ToInt32(dt.Rows[i]["ID"]), Convert.ToByte(dt.Rows[i]["Number"]), dt.Rows[i]["Caption"].ToString()));

                    using (DataTable ds = Connection.SelectTableQuery("SELECT * FROM qChannel WHERE IDModule=" + dt.Rows[i]["ID"].ToString() + " ORDER BY Number;"))
                    {
                        ModList[i].lstC = new List<LinkModule.Module.Channel>(ds.Rows.Count);

                        for (int j = 0; j < ds.Rows.Count; j++)
                        {
                            ModList[i].lstC.Add(new LinkModule.Module.Channel(Convert.ToInt32(ds.Rows[j]["ID"]), Convert.ToByte(ds.Rows[j]["Number"]), ds.Rows[j]["Caption"].ToString().Trim(), ds.Rows[j]["Address"].ToString().Trim()));

                            // The Condition column is unboxed straight to the channel enum, so it
                            // must hold an integer value of the enum's underlying type.
                            ModList[i].lstC[j].State = (Ixtario.Classes.Channel.Condition_Enum)ds.Rows[j]["Condition"];
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Only the matching channel's counter is incremented. The task-wide pocketsCount is not
        /// touched here. The scan stops at the first module with that ID, whether or not a channel
        /// matched.
        /// </summary>
        internal void UpdatePocketsCount(int IDModule, int IDChannel)
        {
            for (int i = 0; i < ModList.Count; i++)
            {
                if (ModList[i].ID == IDModule)
                {
                    for (int j = 0; j < ModList[i].lstC.Count; j++)
                        if (ModList[i].lstC[j].ID == IDChannel)
                        {
                            ModList[i].lstC[j].PocketsCount++;
                            break;
                        }
                    break;
                }
            }
        }

        internal void UpdateBytesCount(int IDModule, int IDChannel, int length)
        {
            for (int i = 0; i < ModList.Count; i++)
            {
                if (ModList[i].ID == IDModule)
                {
                    for (int j = 0; j < ModList[i].lstC.Count; j++)
                        if (ModList[i].lstC[j].ID == IDChannel)
                        {
                            ModList[i].lstC[j].BytesCount += length;
                            break;
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike the pocket counter, this also increments the task-wide eventsCount, but only when
        /// the channel is found.
        /// </summary>
        internal void UpdateEventsCount(int IDModule, int IDChannel)
        {
            for (int i = 0; i < ModList.Count; i++)
            {
                if (ModList[i].ID == IDModule)
                {
                    for (int j = 0; j < ModList[i].lstC.Count; j++)
                        if (ModList[i].lstC[j].ID == IDChannel)
                        {
                            ModList[i].lstC[j].EventsCount++;
                            eventsCount++;
                            break;
                        }
                    break;
                }
            }
        }


        #endregion

        #region Работа с сессиями охраны

        /// <summary>
        /// Обновляет состояние сессии 
        /// </summary>
        /// <param name="IDPart">если задан то обновляется состоение сессии ЗПУ Оператора</param>
        /// <param name="IDLine">если задан то обновляется состоение сессии охранного раздела</param>
        /// <param name="IDEvent">Код события становиться нажатой кнопки на панели</param>
        /// <param name="date">Время события</param>
        private void UpdateSession(int idpart, int idline, EventEnum idevent, DateTime date)
        {
            // Selects the stubs to update: a single stub by ID when idline is nonzero, otherwise
            // every stub of the partition idpart.
            using (DataTable dt = Connection.SelectTableQuery("SELECT ID FROM Stub WHERE " + (idline != 0 ? "ID=" + idline : "IDPart=" + idpart) + ";"))
            {
                DataTable ds;
                foreach (DataRow dr in dt.Rows)
                {
                    ds = Connection.SelectTableQuery("SELECT * FROM GuardSession WHERE IDLine=" + dr[0] + " AND EndSession Is NULL;");
                    try
                    {
                        switch (idevent)
                        {
                            case EventEnum.EvStubOn:

                                // Arming opens a session only when the stub has no open one, so
                                // repeated arming events do not stack sessions.
                                if (ds.Rows.Count == 0)
                                    Connection.ExecuteInsertCommand("INSERT INTO GuardSession (IDLine,StartSession) VALUES (" + dr[0] + ",'" + date.ToString("yyyy-dd-MM HH:mm:ss") + "');", "GuardSession", "ID");

                                break;

                            case EventEnum.EvStubOff:

                                // Disarming closes only the first open session returned. Events
                                // other than arming and disarming change nothing.
                                if (ds.Rows.Count > 0)
                                    Connection.ExecuteUpdateCommand("UPDATE GuardSession SET EndSession='" + date.ToString("yyyy-dd-MM HH:mm:ss") + "' WHERE ID=" + ds.Rows[0]["ID"] + ";");

                                break;

                        }
                    }
                    finally
                    {
                        if (ds != null)
                            ds.Dispose();
                    }
                }
            }
        }

        #endregion

        #region Автомат состояний для работы контроллера

        #region Important variable for all rutines;
        /// <summary>
        /// Проверка состояния сенсора контроллера
        /// </summary>
        /// <param name="rec"></param>
        protected virtual void CheckSensorStatus(ref LogRecord rec, ushort temp, bool TestEvent, byte trend)
        {
            // The base version ignores its arguments. The Kurs parameter events call it with a
            // 16-bit reading and a trend byte, and an override in effect handles them.
            return;
        }

        #endregion
        #endregion Автомат состояний для работы контроллера

        #region Обслуживание интервалов времени

        /// <summary>
        /// Контроль попадания значения в интервал времени
        /// </summary>
        /// <param name="IDPart">Идентификатор раздела типа LocalPart</param>
        /// <param name="IDEvent">Код цифрового события на контроллере</param>
        /// <param name="dateTime">Дата и время цифрового события</param>
        /// <returns></returns>
        private bool ControlInterval(int IDPart, EventEnum IDEvent, DateTime dateTime)
        {
            return true;
        }

        private static void CheckIntervals(DateTime dateTime, ref bool logic, ref bool result, ref bool ControlInterval, DataTable dt)
        {
            int beginTime = 0;
            int endTime = 0;

            foreach (DataRow rw in dt.Rows)
            {
                beginTime = Convert.ToInt32(dt.Rows[0]["BeginTime"]);
                endTime = Convert.ToInt32(dt.Rows[0]["EndTime"]);
                logic = Convert.ToBoolean(dt.Rows[0]["Logic"]);

                if (beginTime >= dateTime.TimeOfDay.TotalMinutes && endTime <= dateTime.TimeOfDay.TotalMinutes)
                {
                    ControlInterval = true;
                    result = true;
                    break;
                }
                else
                    ControlInterval = false;
            }

        }

        #endregion

        #region Протоколирование атрибута результатов выполнения автоматов

        private void SetAttribute(int IDBlock, bool OnOff, int Number)
        {
            // Writes 0 or 1 into parameter Number of module IDBlock, but only if that parameter
            // row already exists; no row is created.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM Parametrs WHERE IDModule=" + IDBlock + " AND Number=" + Number + ";"))
            {
                if (dt.Rows.Count > 0)
                {
                    if (!OnOff)
                        Connection.ExecuteUpdateCommand("UPDATE Parametrs SET Value=0 WHERE IDModule=" + IDBlock + " AND Number=" + Number + ";");
                    else
                        Connection.ExecuteUpdateCommand("UPDATE Parametrs SET Value=1 WHERE IDModule=" + IDBlock + " AND Number=" + Number + ";");
                }
            }
        }
        #endregion

        #region "Работа с сервисными функциями (алгоритмы интерпретации событий)"

        /// <summary>
        /// Разбирает состояния зон, реле и линий контроля из посылки концентратора
        /// </summary>
        /// <param name="rec">Структура хранит всю необходимую информацию о событии</param>
        /// <param name="buff">Упакованные состояния (по два на байт)</param>
        /// <param name="FirstZone">Номер первой зоны</param>
        /// <param name="CountZone">Количество байт состояний</param>
        private void AnalyzeZoneStatus(ref LogRecord rec, byte[] buff, int FirstZone, int CountZone)
        {
            // lists holds comma-separated zone numbers per outcome. Entries 0..5 are zone on, off,
            // alarm, fault, attention and fire; 6..7 are relay on and off; 8..10 are control line
            // norm, triggered and fault.
            string[] lists = new string[11];
            string modules = "";
            EventEnum status = EventEnum.None;
            int zone, value;
            LogRecord lineRec;

            for (int i = 0; i < lists.Length; i++)
                lists[i] = "";

            for (int i = 1; i <= CountZone * 2; i++)
            {
                zone = FirstZone + i - 1;
                // Two states are packed per byte: odd i reads the low nibble and even i the high
                // nibble, shifted down by the division. For buff[0] = 0x9A and FirstZone 29, zone
                // 29 gets 10 and zone 30 gets 9.
                value = buff[(i - 1) / 2] & (i % 2 == 0 ? 0xF0 : 0x0F);
                if (value >= 16)
                    value /= 16;

                // Zones 1..24 belong to the module at address 0. Higher zones map by (zone − 25) /
                // 4 + 6, so zones 25..28 go to address 6 and 29..32 to address 7. Zones whose
                // module is missing are skipped.
                using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM Module INNER JOIN Entity ON Module.IDModule = Entity.IDE WHERE Address=" + (zone > 24 ? (zone - 25) / 4 + 6 : 0) + " AND IDDevice=" + rec.Sender.UDevice.IDDevice))
                {
                    if (dt.Rows.Count == 0)
                        continue;

                    // The module class selects the decoding: BR4 modules hold relays and control
                    // lines, and BS4 modules and the controllers themselves hold guard zones.
                    // Other classes leave the zone unreported.
                    switch ((EntityEnum)dt.Rows[0]["IDClass"])
                    {
                        case EntityEnum.ModuleBR4:

                            using (DataTable ds = Connection.SelectTableQuery("SELECT * FROM Line INNER JOIN Module ON Line.IDModule = Module.IDModule INNER JOIN Entity ON Line.IDLine = Entity.IDE WHERE IDClass=" + (int)EntityEnum.Relay + " AND Line.Number=" + zone + " AND IDDevice=" + rec.Sender.UDevice.IDDevice))
                            {
                                if (ds.Rows.Count > 0)
                                {
                                    status = GetRelayStatus(value);
                                    switch (status)
                                    {
                                        case EventEnum.EvRelayOn:
                                            lists[6] = lists[6] + (lists[6].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvRelayOff:
                                            lists[7] = lists[7] + (lists[7].Length > 0 ? "," : "") + zone;
                                            break;
                                    }
                                    // Module IDs collect with a leading comma and may repeat. The
                                    // final query prefixes "0" so the IN list stays valid even
                                    // when nothing was collected.
                                    modules = modules + "," + ds.Rows[0]["IDModule"];

                                    if (status != EventEnum.None)
                                        Connection.ExecuteUpdateCommand("UPDATE Entity SET State=" + (int)status + ", StateTime='" + rec.Log.EventTime + "' WHERE IDE=" + ds.Rows[0]["IDLine"]);
                                }
                            }

                            using (DataTable ds = Connection.SelectTableQuery("SELECT * FROM Line INNER JOIN Module ON Line.IDModule = Module.IDModule INNER JOIN Entity ON Line.IDLine = Entity.IDE WHERE IDClass=" + (int)EntityEnum.LineControl + " AND Line.Number=" + zone + " AND IDDevice=" + rec.Sender.UDevice.IDDevice))
                            {
                                if (ds.Rows.Count > 0)
                                {
                                    status = GetLCStatus(value);
                                    switch (status)
                                    {
                                        case EventEnum.EvSensorNorm:
                                            lists[8] = lists[8] + (lists[8].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvSensorTrigged:
                                            lists[9] = lists[9] + (lists[9].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvSensorFault:
                                            lists[10] = lists[10] + (lists[10].Length > 0 ? "," : "") + zone;
                                            break;
                                    }

                                    if (status != EventEnum.None)
                                        Connection.ExecuteUpdateCommand("UPDATE Entity SET State=" + (int)status + ", StateTime='" + rec.Log.EventTime + "' WHERE IDE=" + ds.Rows[0]["IDLine"]);
                                }
                            }
                            break;

                        case EntityEnum.ModuleBS4:
                        case EntityEnum.DeviceKvarz:
                        case EntityEnum.DeviceGranit24:
                        case EntityEnum.DeviceKarat24:
                        case EntityEnum.DeviceKarat31:
                        case EntityEnum.DeviceKarat32:

                            // The status is decoded before the line lookup. A zone with no
                            // security or fire line in a partition is skipped entirely, with no
                            // comment and no state update.
                            status = GetZoneStatus(value);

                            using (DataTable ds = Connection.SelectTableQuery("SELECT * FROM Line INNER JOIN Module ON Line.IDModule = Module.IDModule INNER JOIN Entity ON Line.IDLine = Entity.IDE INNER JOIN PartLine ON Line.IDLine = PartLine.IDLine INNER JOIN Part ON PartLine.IDPart = Part.IDPart WHERE IDClass IN (" + (int)EntityEnum.StubSecurity + "," + (int)EntityEnum.StubFire + ") AND Line.Number=" + zone + " AND Module.IDDevice=" + rec.Sender.UDevice.IDDevice))
                            {
                                if (ds.Rows.Count > 0)
                                {
                                    switch (status)
                                    {
                                        case EventEnum.EvStubOn:
                                            lists[0] = lists[0] + (lists[0].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvStubOff:
                                            lists[1] = lists[1] + (lists[1].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvStubAlarm:
                                            lists[2] = lists[2] + (lists[2].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvStubFault:
                                            lists[3] = lists[3] + (lists[3].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvAttention:
                                            lists[4] = lists[4] + (lists[4].Length > 0 ? "," : "") + zone;
                                            break;
                                        case EventEnum.EvFire:
                                            lists[5] = lists[5] + (lists[5].Length > 0 ? "," : "") + zone;
                                            break;
                                    }

                                    // UpdateSession changes sessions only for arming and
                                    // disarming, so other statuses pass through it without effect.
                                    UpdateSession(0, Convert.ToInt32(ds.Rows[0]["IDLine"]), status, rec.Log.EventTime);

                                    modules = modules + "," + ds.Rows[0]["IDModule"];

                                    if (status != EventEnum.None)
                                        Connection.ExecuteUpdateCommand("UPDATE Entity SET State=" + (int)status + ", StateTime='" + rec.Log.EventTime + "' WHERE IDE=" + ds.Rows[0]["IDLine"]);
                                }
                            }
                            break;
                    }
                }
            }

            // Assigning the zone header replaces any Comment the caller set, while the relay and
            // control-line parts append. With no zone entries, those parts are added to the
            // existing comment.
            if (lists[0].Length > 0 || lists[1].Length > 0 || lists[2].Length > 0 || lists[3].Length > 0 || lists[4].Length > 0 || lists[5].Length > 0)
            {
                rec.Log.Comment = "Состояние зон. ";
                rec.Log.Comment += (lists[0].Length > 0 ? "   На охране:" + lists[0] + "." : "");
                rec.Log.Comment += (lists[1].Length > 0 ? "   Сняты:" + lists[1] + "." : "");
                rec.Log.Comment += (lists[2].Length > 0 ? "   В тревоге:" + lists[2] + "." : "");
                rec.Log.Comment += (lists[3].Length > 0 ? "   Неисправны:" + lists[3] + "." : "");
                rec.Log.Comment += (lists[4].Length > 0 ? "   Внимание:" + lists[4] + "." : "");
                rec.Log.Comment += (lists[5].Length > 0 ? "   Пожар:" + lists[5] + "." : "");
            }

            if (lists[6].Length > 0 || lists[7].Length > 0)
            {
                rec.Log.Comment += "Состояние реле. ";
                rec.Log.Comment += (lists[6].Length > 0 ? "   Включены:" + lists[6] + "." : "");
                rec.Log.Comment += (lists[7].Length > 0 ? "   Выключены:" + lists[7] + "." : "");
            }

            if (lists[8].Length > 0 || lists[9].Length > 0 || lists[10].Length > 0)
            {
                rec.Log.Comment += "Состояние ЛК. ";
                rec.Log.Comment += (lists[8].Length > 0 ? "   В норме:" + lists[8] + "." : "");
                rec.Log.Comment += (lists[9].Length > 0 ? "   В сработке:" + lists[9] + "." : "");
                rec.Log.Comment += (lists[10].Length > 0 ? "  Неисправны:" + lists[10] + "." : "");
            }

            // Формируем события состояния линий по каждому блоку
            using (DataTable dt = Connection.SelectTableQuery("SELECT Object.IDObject, Object.IDDepartment, Module.IDModule FROM Module INNER JOIN Object ON Module.IDObject = Object.IDObject  WHERE IDModule IN (0" + modules + ");"))
            {
                // One EvLineState record is written per module row returned, carrying the built
                // comment and the object and department of that module.
                foreach (DataRow rw in dt.Rows)
                {
                    // Partition and line are zeroed and the block ID is set to the module. For a
                    // nonzero device ID, EventWrite therefore takes its device branch and finds
                    // the object through that module. Key and owner fields start at their
                    // defaults.
                    lineRec = new LogRecord();
                    if (rw["IDDepartment"] != DBNull.Value)
                        lineRec.SourceEvent.IDDepartment = Convert.ToInt32(rw["IDDepartment"]);
                    if (rw["IDObject"] != DBNull.Value)
                        lineRec.SourceEvent.IDObject = Convert.ToInt32(rw["IDObject"]);
                    lineRec.Sender.UDevice = rec.Sender.UDevice;
                    lineRec.Log = rec.Log;
                    lineRec.Sender.UDevice.UBlock.IDBlock = Convert.ToInt32(rw["IDModule"]);
                    lineRec.Sender.UDevice.UBlock.UPart.IDPartition = 0;
                    lineRec.Sender.UDevice.UBlock.ULine.IDLine = 0;
                    lineRec.Log.IDEvent = EventEnum.EvLineState;
                    lineRec.Recepient = rec.Recepient;
                    lineRec.Sender.UDevice.Attribute = 0;
                    EventWrite(ref lineRec);
                }
            }
        }

        /// <summary>
        /// Определяет событие по состоянию зоны
        /// </summary>
        /// <param name="Status">Код состояния зоны</param>
        /// <returns>Событие зоны</returns>
        private EventEnum GetZoneStatus(int Status)
        {
            // Codes 8..15 have their own table: 8 off, 9..11 on, 12 and 15 attention, 13 fire, 14
            // fault. For 0..7, 0 is off, 1..3 and 6 are on, and 4, 5 and 7 are alarm. Anything
            // else gives None.
            if ((Status & 8) != 0)
            {
                switch (Status)
                {
                    case 8:
                        return EventEnum.EvStubOff;
                    case 9:
                    case 10:
                    case 11:
                        return EventEnum.EvStubOn;
                    case 12:
                    case 15:
                        return EventEnum.EvAttention;
                    case 13:
                        return EventEnum.EvFire;
                    case 14:
                        return EventEnum.EvStubFault;
                    default:
                        return EventEnum.None;
                }
            }

            switch (Status)
            {
                case 0:
                    return EventEnum.EvStubOff;
                case 1:
                case 2:
                case 3:
                    return EventEnum.EvStubOn;
                case 4:
                case 5:
                case 7:
                    return EventEnum.EvStubAlarm;
                case 6:
                    return EventEnum.EvStubOn;
            }

            return EventEnum.None;
        }

        /// <summary>
        /// Определяет событие по состоянию линии контроля
        /// </summary>
        /// <param name="Status">Код состояния ЛК</param>
        /// <returns>Событие ЛК</returns>
        private EventEnum GetLCStatus(int Status)
        {
            // Only the low two bits matter for 0..15: 0 is norm, 1 is fault, 2 is triggered, and 3
            // gives None. For example, 13 = 0b1101 gives fault.
            switch (Status)
            {
                case 0:
                case 4:
                case 8:
                case 12:
                    return EventEnum.EvSensorNorm;
                case 1:
                case 5:
                case 9:
                case 13:
                    return EventEnum.EvSensorFault;
                case 2:
                case 6:
                case 10:
                case 14:
                    return EventEnum.EvSensorTrigged;
                default:
                    return EventEnum.None;
            }
        }

        /// <summary>
        /// Определяет событие по состоянию реле
        /// </summary>
        /// <param name="Status">Код состояния реле</param>
        /// <returns>Событие реле</returns>
        private EventEnum GetRelayStatus(int Status)
        {
            // Values 8..14 mean on, while 0..7 and 15 mean off. Values outside 0..15 give None, so
            // the relay's stored state is left as it was.
            switch (Status)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 15:
                    return EventEnum.EvRelayOff;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    return EventEnum.EvRelayOn;
                default:
                    return EventEnum.None;
            }
        }

        /// <summary>
        /// Изолирует неисправности отдельных устройств
        /// </summary>
        /// <param name="rec">Структура хранит всю необходимую информацию о событии</param>
        /// <param name="Recovery">устанавливается если произошло событие "неисправность зоны"</param>
        /// <returns>Устанавливается если произошло событие "Неисправность контроллера/Неисправность зоны"</returns>
        private int IsolateFailureEvent(ref LogRecord rec, bool Recovery)
        {
            // Handles the power, battery and case flags, plus, on BR4 blocks, the four
            // control-line bits 12..15. Each set flag gets one record with Attribute narrowed to
            // that flag. Recovery chooses the restore events over the failure events.
            int ca = rec.Sender.UDevice.Attribute;
            int StupidInteger = 0;

            // Неисправность цепи питания 220 В
            if ((ca & (int)DeviceAtribute.Power) != 0)
            {
                // Формируем событие
                if (Recovery)
                    rec.Log.IDEvent = EventEnum.EvPowerOn;
                else
                    rec.Log.IDEvent = EventEnum.EvPowerOff;

                rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Power;
                EventWrite(ref rec);
                StupidInteger |= (int)DeviceAtribute.Power;
            }

            // Неисправность аккумулятора
            if ((ca & (int)DeviceAtribute.Battary) != 0)
            {
                // Формируем событие
                if (Recovery)
                    rec.Log.IDEvent = EventEnum.EvBatteryOn;
                else
                    rec.Log.IDEvent = EventEnum.EvBatteryOff;

                rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Battary;
                EventWrite(ref rec);
                StupidInteger |= (int)DeviceAtribute.Battary;
            }

            // Вскрытие корпуса
            if ((ca & (int)DeviceAtribute.Firmware) != 0)
            {
                // Формируем событие
                if (Recovery)
                    rec.Log.IDEvent = EventEnum.EvBoxClosed;
                else
                    rec.Log.IDEvent = EventEnum.EvBoxOpened;

                rec.Sender.UDevice.Attribute = (int)DeviceAtribute.Firmware;
                EventWrite(ref rec);
                StupidInteger |= (int)DeviceAtribute.Firmware;
            }

            if (rec.Sender.UDevice.UBlock.IDClass == EntityEnum.ModuleBR4)
            {
                // Если присутствует одна ЛК
                for (int i = 1; i <= 4; i++)
                {
                    int x = Convert.ToInt32(Math.Pow(2, 11 + i));

                    // Если наблюдается неисправность ЛК
                    if ((ca & x) != 0)
                    {
                        // Формируем событие
                        if (Recovery)
                            rec.Log.IDEvent = EventEnum.EvSensorNorm;
                        else
                            rec.Log.IDEvent = EventEnum.EvSensorFault;


                        rec.Sender.UDevice.Attribute = x;

                        // Выясняем идентификатор ЛК
                        using (DataTable dt = Connection.SelectTableQuery("SELECT IDLine FROM Line WHERE Number=" + (24 + 4 * (rec.Sender.UDevice.UBlock.Address - 6) + i) + " AND IDModule=" + rec.Sender.UDevice.UBlock.IDBlock + ";"))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                rec.Sender.UDevice.UBlock.ULine.IDLine = Convert.ToInt32(dt.Rows[0]["IDLine"]);
                                EventWrite(ref rec);
                                StupidInteger |= x;
                            }
                        }
                    }
                }

                rec.Sender.UDevice.UBlock.ULine.IDLine = 0;
            }

            // Flags in the mask are known to be set in ca, so the XOR clears exactly them. The
            // caller sees the unhandled flags in Attribute and the handled ones in the return
            // value.
            rec.Sender.UDevice.Attribute = ca ^ StupidInteger;
            return StupidInteger;
        }

        private void CheckIDProg(ref Record rec, UInt32 IDProg, int IDDevice)
        {
            // Only a stored ProgramSession that differs from IDProg changes the record. A missing
            // device row leaves the event as it was.
            using (DataTable dt = Connection.SelectTableQuery("SELECT ProgramSession FROM Device WHERE IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    if (IDProg != Convert.ToUInt32(dt.Rows[0][0]))
                        rec.IDEvent = EventEnum.EvDevBadProgramming;
                }
            }
        }

        private void GetKeyByIdentNumber(ref LogRecord rec, int identNumber, int IDDevice)
        {
            #region

            // Получаем структурированные данные об идинтификаторе пользователя
            using (DataTable dt = Connection.SelectTableQuery("SELECT qIdentificator.ID AS IdentID, qKey.ID AS KeyID, qIdentificator.IDPersona, qIdentificator.IDPost, qIdentificator.IDClass AS IdentClass FROM qIdentificator LEFT JOIN qKey ON qIdentificator.ID=qKey.IDIdentificator WHERE (qIdentificator.Number = " + identNumber + ") AND (qKey.IDDevice = " + IDDevice + ");"))
            {
                // Fills the key, identifier, owner and class only when a row is found and reports
                // nothing back. Callers cannot tell a miss from a hit, and on a miss the previous
                // values stay in rec.
                if (dt.Rows.Count != 0)
                {
                    rec.Identificator.IDIdentifier = Convert.ToInt32(dt.Rows[0]["IdentID"]);
                    rec.Identificator.IDKey = Convert.ToInt32(dt.Rows[0]["KeyID"]);
                    rec.OwnerKey.IDPersonal = Convert.ToInt32(dt.Rows[0]["IDPersona"]);
                    rec.OwnerKey.IDPost = Convert.ToInt32(dt.Rows[0]["IDPost"]);
                    rec.Identificator.IDClass = (EntityEnum)(dt.Rows[0]["IdentClass"]);
                }
            }

            #endregion
        }

        /// <summary>
        /// Получаем структурированные данные об ключах пользователя
        /// </summary>
        /// <param name="rec">Семейство пар "номер / значение" записаное в структуру LogRecord</param>
        /// <param name="keyNumber">Номер ключа доступа пользователя</param>
        /// <param name="IDDevice">Идентификатор устройства контроллера отправившего событие типа Key</param>
        /// <returns>True если информация об ключе найдена</returns>
        private bool GetKeyByNumber(ref LogRecord rec, short keyNumber, int IDDevice)
        {
            // Returns true and fills the key, identifier, owner and class from the first matching
            // row. On false, rec is left unchanged.
            using (DataTable dt = Connection.SelectTableQuery(" SELECT qKey.*, qIdentificator.IdPersona, qIdentificator.IDPost, qIdentificator.IDClass as IdentClass  FROM qKey LEFT JOIN qIdentificator ON qKey.IDIdentificator = qIdentificator.ID WHERE (qKey.Number = " + keyNumber + ") AND (qKey.IDDevice = " + IDDevice + ");"))
            {
                if (dt.Rows.Count != 0)
                {
                    rec.Identificator.IDIdentifier = Convert.ToInt32(dt.Rows[0]["IDIdentificator"]);
                    rec.Identificator.IDKey = Convert.ToInt32(dt.Rows[0]["ID"]);
                    rec.OwnerKey.IDPersonal = Convert.ToInt32(dt.Rows[0]["IdPersona"]);
                    rec.OwnerKey.IDPost = Convert.ToInt32(dt.Rows[0]["IDPost"]);
                    rec.Identificator.IDClass = (EntityEnum)(dt.Rows[0]["IdentClass"]);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Получаем структурированные данные об считывателе СКУД
        /// </summary>
        /// <param name="rec">Семейство пар "номер / значение" записаное в структуру LogRecord</param>
        /// <param name="ReaderNumber">Номер считывателя</param>
        /// <returns>true если информация о считывателе найдена</returns>
        private bool GetInfoByReaderNumber(ref LogRecord rec, byte ReaderNumber)
        {
            // Binds the record to the reader's partition, module, object and department. For
            // EvPass with a nonzero Direction, direction 1 selects code 4340 and any other value
            // 4350, whatever the identifier.
            using (DataTable dt = Connection.SelectTableQuery("SELECT Part.IDPart, Module.IDModule, Entity.IDClass, Module.Address, Part.IDObject, Object.IDDepartment, Readers.Direction FROM Readers INNER JOIN Module ON Readers.IDModule=Module.IDModule INNER JOIN Entity ON Module.IDModule=Entity.IDE INNER JOIN Part ON Readers.IDPart=Part.IDPart INNER JOIN Object ON Part.IDObject=Object.IDObject WHERE Readers.Number=" + ReaderNumber + " AND Module.IDDevice=" + rec.Sender.UDevice.IDDevice + ";"))
            {
                if (dt.Rows.Count > 0)
                {
                    rec.Sender.UDevice.UBlock.UPart.IDPartition = Convert.ToInt32(dt.Rows[0]["IDPart"]);
                    rec.Sender.UDevice.UBlock.IDBlock = Convert.ToInt32(dt.Rows[0]["IDModule"]);
                    rec.Sender.UDevice.UBlock.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    rec.Sender.UDevice.UBlock.Address = Convert.ToInt32(dt.Rows[0]["Address"]);
                    if (dt.Rows[0]["IDObject"] != DBNull.Value)
                        rec.SourceEvent.IDObject = Convert.ToInt32(dt.Rows[0]["IDObject"]);
                    if (dt.Rows[0]["IDDepartment"] != DBNull.Value)
                        rec.SourceEvent.IDDepartment = Convert.ToInt32(dt.Rows[0]["IDDepartment"]);
                    if (rec.Log.IDEvent == EventEnum.EvPass && Convert.ToInt32(dt.Rows[0]["Direction"]) != 0)
                    {
                        if (rec.Identificator.IDIdentifier != 0)
                            rec.Log.IDEvent = (EventEnum)((Convert.ToInt32(dt.Rows[0]["Direction"]) == 1) ? 4340 : 4350);
                        else
                            rec.Log.IDEvent = (EventEnum)((Convert.ToInt32(dt.Rows[0]["Direction"]) == 1) ? 4340 : 4350);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получаем структурированные данные об линии контроллера
        /// </summary>
        /// <param name="source">Семейство пар "номер / значение" записаное в структуру Line</param>
        /// <param name="Number">Номер линии</param>
        /// <param name="IDDevice">ID устройства контроллера</param>        
        /// <returns>true если информация о линии найдена </returns>
        private bool GetLineByNumber(ref Line source, short Number, int IDDevice)
        {
            // Only the first matching row is used, and on a miss the line is left unchanged.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qLine LEFT JOIN qModule ON qLine.IDModule=qModule.ID WHERE qLine.Number=" + Number + " AND IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    source.IDLine = Convert.ToInt32(dt.Rows[0]["ID"]);
                    source.IDClass = (EntityEnum)(dt.Rows[0]["[qLine].[IDClass]"]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получаем структурированные данные об реле контроллера
        /// </summary>
        /// <param name="source">Семейство пар "номер / значение" записаное в структуру Line</param>
        /// <param name="relayNumber">Номер реле</param>
        /// <param name="IDDevice">ID устройства контроллера</param>
        /// <returns>true если информация о блоке реле найдена</returns>
        private bool GetRelayByNumber(ref Line source, short relayNumber, int IDDevice)
        {
            // Relays are matched by number among this device's modules, and only the first row is
            // used.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qRelay LEFT JOIN qModule ON qRelay.IDModule=qModule.ID WHERE qRelay.Number=" + relayNumber + " AND qModule.IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    source.IDLine = Convert.ToInt32(dt.Rows[0]["[qRelay].[ID]"]);
                    source.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получаем структурированные данные об зоне контроллера 
        /// </summary>
        /// <param name="source">Семейство пар "номер / значение" записаное в структуру Block</param>
        /// <param name="zoneNumber">Номер зоны контроллера (концентратора)</param>
        /// <param name="IDDevice">ID устройства контроллера</param>
        /// <returns>Возвращает признак имеется ли информацию о зоне контроллера</returns>
        protected bool GetZoneByNumber(ref Block source, byte zoneNumber, int IDDevice)
        {
            // Sets the line and its partition together. A stub without a partition yields a DBNull
            // IDPart for the conversion.
            using (DataTable dt = Connection.SelectTableQuery("SELECT qStub.ID AS ID, qStub.IDClass AS IDClass, qPart.ID AS IDPart FROM qStub LEFT JOIN qPart ON qStub.IDPart=qPart.ID WHERE qStub.Number=" + zoneNumber + " AND IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    source.ULine.IDLine = Convert.ToInt32(dt.Rows[0]["ID"]);
                    source.ULine.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    source.UPart.IDPartition = Convert.ToInt32(dt.Rows[0]["IDPart"]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получаем структурированные данные о базовом блоке
        /// </summary>
        /// <param name="source">Семейство пар "номер / значение" записаное в структуру Block</param>
        /// <param name="blockAddress">Адрес блока</param>
        /// <param name="IDDevice">ID устройства контроллера</param>
        /// <returns>Возвращает признак есть ли информация о базовом блоке </returns>
        private bool GetBlockByAddress(ref Block source, int blockAddress, int IDDevice)
        {
            // Callers pass 0 for the device's base block. On success the requested address is
            // stored with the block, so later steps such as the control-line numbering in
            // IsolateFailureEvent can use it.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qModule WHERE Address=" + blockAddress + " AND IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    source.IDBlock = Convert.ToInt32(dt.Rows[0]["ID"]);
                    source.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    source.Address = blockAddress;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получаем структурированные данные о разделе
        /// </summary>
        /// <param name="source">Семейство пар "номер / значение" записаное в структуру Partition</param>
        /// <param name="partNumber">Номер раздела</param>
        /// <param name="IDDevice">ID устройства контроллера</param>
        /// <returns>Возвращает признак есть ли информация о разделе</returns>
        private bool GetPartitionByNumber(ref Partition source, byte partNumber, int IDDevice)
        {
            // Only the partition ID and class are set. The block and line fields of the record are
            // not touched.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qPart WHERE Number=" + partNumber + " AND IDDevice=" + IDDevice + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    source.IDPartition = Convert.ToInt32(dt.Rows[0]["ID"]);
                    source.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Работа с событиями

        /// <summary>
        /// Записывает информацию о событии обмена в БД
        /// </summary>
        /// <param name="rec">Информация о событии</param>
        /// <returns>Возвращает признак было ли записано событие в результате обработки данных</returns>
        protected bool EventWrite(ref LogRecord rec)
        {
            // Writes one event through a stored procedure named after the event and updates the
            // related entity and object conditions. It then bumps the recipient channel's event
            // counter, updates guard sessions and raises OnEventReceived. It returns false and
            // logs to the console on any exception.
            int eventID = -1;
            string text = "",
                condition = "";
            int intCondition = 0,
                idobject = 0;

            try
            {
                // The receive time on the record is replaced by the local time of writing, and
                // every later step uses this value.
                rec.Log.EventTime = DateTime.Now;

                // Records with no partition and no line describe the device, module or channel.
                // Records with either one describe a zone or partition. When all three IDs are
                // zero, neither branch runs and only the time and recipient parameters are sent.
                if (( rec.Sender.UDevice.UBlock.UPart.IDPartition == 0) && (rec.Sender.UDevice.UBlock.ULine.IDLine == 0) && (rec.Sender.UDevice.IDDevice != 0))
                {
                    idobject = Connection.SelectScalarValue("SELECT IDObject FROM Module WHERE ID=" + rec.Sender.UDevice.UBlock.IDBlock + ";");
                    eventID = rec.Sender.UDevice.IDDevice;
                    // The device branch always passes the sender's communicator and channel as
                    // procedure parameters. Device events also add @IDDevice.
                    condition = " @IDCommunicator = " + rec.Sender.UDevice.UModule.IDModule +
                            ", @IDChannel = " + rec.Sender.UDevice.UModule.UChannel.IDChannel;

                    // Listed device events choose condition 167, 170 or 166 for the device. Events
                    // not listed leave intCondition at 0, and UpdateEntity is still called with
                    // that value.
                    switch (rec.Log.IDEvent)
                    {
                        // События контроллеров Granit
                        case EventEnum.EvBatteryOff:
                        case EventEnum.EvBoxOpened:
                        case EventEnum.EvPowerOff:
                        case EventEnum.EvBatteryFail:
                            intCondition = 167;
                            condition = condition + ", @IDDevice = " + rec.Sender.UDevice.IDDevice;
                            break;

                        case EventEnum.EvDevOffLine:
                            intCondition = 170;
                            condition = condition + ", @IDDevice = " + rec.Sender.UDevice.IDDevice;
                            break;

                        case EventEnum.EvPowerOn:
                        case EventEnum.EvBatteryOn:
                        case EventEnum.EvBoxClosed:
                        case EventEnum.EvDevOnLine:
                        case EventEnum.EvDevStart:
                        case EventEnum.EvDevProgrammed:
                            intCondition = 166;
                            condition = condition + ", @IDDevice = " + rec.Sender.UDevice.IDDevice;
                            break;

                        // Channel events target the channel entity instead of the device and do
                        // not add @IDDevice.
                        case EventEnum.EvChannelNorm:
                            eventID = rec.Sender.UDevice.UModule.UChannel.IDChannel;
                            intCondition = 181;
                            break;

                        case EventEnum.EvChannelFault:
                            eventID = rec.Sender.UDevice.UModule.UChannel.IDChannel;
                            intCondition = 182;
                            break;
                    }

                    UpdateEntity(eventID, intCondition, rec.Log.EventTime);
                }
                else if ((rec.Sender.UDevice.UBlock.UPart.IDPartition != 0) || (rec.Sender.UDevice.UBlock.ULine.IDLine != 0))
                {
                    // The object is looked up by partition ID, which is 0 when only a line is
                    // known.
                    idobject = Connection.SelectScalarValue("SELECT IDObject FROM Part WHERE ID=" + rec.Sender.UDevice.UBlock.UPart.IDPartition + ";");

                    // Conditions are mapped only for security and fire lines. Other line classes
                    // keep intCondition at 0 for the line update.
                    if ((rec.Sender.UDevice.UBlock.ULine.IDClass == EntityEnum.StubFire) || (rec.Sender.UDevice.UBlock.ULine.IDClass == EntityEnum.StubSecurity))
                        switch (rec.Log.IDEvent)
                        {
                            case EventEnum.EvStubFault:
                            case EventEnum.EvFire:
                            case EventEnum.EvStubAlarm:
                                intCondition = 174;
                                break;
                            case EventEnum.EvAttention:
                                intCondition = 173;
                                break;
                            case EventEnum.EvStubOn:
                                intCondition = 172;
                                break;
                            case EventEnum.EvStubOff:
                                intCondition = 171;
                                break;
                        }

                    UpdateEntity(rec.Sender.UDevice.UBlock.ULine.IDLine, intCondition, rec.Log.EventTime);
                    // The object's overall condition is recomputed after every zone or partition
                    // event, using the alarm flag and the stub conditions.
                    UpdateObjectCondition(idobject, rec.Log);


                    // This assignment replaces the condition string with the full device,
                    // communicator, channel, partition and line parameter list.
                    condition =
                            " @IDDevice = " + rec.Sender.UDevice.IDDevice +
                            ", @IDCommunicator = " + rec.Sender.UDevice.UModule.IDModule +
                            ", @IDChannel = " + rec.Sender.UDevice.UModule.UChannel.IDChannel +
                            ", @IDPart = " + rec.Sender.UDevice.UBlock.UPart.IDPartition +
                            ", @IDLine = " + rec.Sender.UDevice.UBlock.ULine.IDLine;
                }

                // The procedure is named "Insert" plus the enum member name. A numeric code with
                // no named member, such as those set by the key remaps, produces its digits
                // instead.
                text = "Insert" + rec.Log.IDEvent;

                // The comma is added only when earlier parameters exist, so the list stays
                // well-formed in all three cases. Event time is formatted dd.MM.yy HH:mm:ss.
                condition = condition + ((condition.Length == 0) ? "" : ", ") +
                    "@EventTime = '" + rec.Log.EventTime.ToString("dd.MM.yy HH:mm:ss") +
                    "', @IDConcentrator = " + rec.Recepient.UDevice.IDDevice +
                    ", @IDConChannel = " + rec.Recepient.UDevice.UModule.UChannel.IDChannel +
                    ", @IDConCom = " + rec.Recepient.UDevice.UModule.IDModule;


                eventID = -1;
                // The batch captures the procedure's return value and selects it, so eventID
                // becomes the new record's ID for the object update and the event argument.
                eventID = Connection.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + text + "] " + condition + "; Select @id");

                // An object ID of 0 or below is not written onto the new record.
                if (idobject > 0)
                {
                    Connection.ExecuteUpdateCommand("UPDATE [EventDev] SET IDObject=" + idobject + " WHERE ID=" + eventID + ";");
                }


                // The counter belongs to the receiving side's module and channel, not the
                // sender's.
                UpdateEventsCount(rec.Recepient.UDevice.UModule.IDModule, rec.Recepient.UDevice.UModule.UChannel.IDChannel);

                // Arming and disarming also open or close guard sessions, by line when one is set
                // and otherwise by partition.
                if (rec.Log.IDEvent == EventEnum.EvStubOn || rec.Log.IDEvent == EventEnum.EvStubOff)
                    UpdateSession(rec.Sender.UDevice.UBlock.UPart.IDPartition, rec.Sender.UDevice.UBlock.ULine.IDLine, rec.Log.IDEvent, rec.Log.EventTime);

                // The handler is copied to a local before the null check, so removing the last
                // subscriber concurrently cannot cause a NullReferenceException.
                var OEventReceived = OnEventReceived;

                if (OEventReceived != null)
                    OEventReceived(this, new EventReceivedArgs(eventID));

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в EventWrite:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Обновляет состояние объекта в котором произошло событие
        /// </summary>
        /// <param name="idobject">Идентификатор объекта</param>
        /// <param name="rec">Информация о событии</param>
        private void UpdateObjectCondition(int idobject, Record rec)
        {
            // The result is Alarm if the record is an alarm. Otherwise it is Off when no stub has
            // a non-null condition other than 171, On when every stub's condition is 172, and
            // Partially in between. For three stubs all at 172, the first count is 3 and the
            // second 0, giving On.
            Ixtario.Classes.Object.Condition_Enum condition = Ixtario.Classes.Object.Condition_Enum.Partially;

            if (rec.isAlarm)
                condition = Ixtario.Classes.Object.Condition_Enum.Alarm;
            else
            {
                DataTable dt;
                using (dt = Connection.SelectTableQuery("SELECT COUNT(*) AS Code FROM qStub LEFT OUTER JOIN Part ON qStub.IDPart = Part.ID WHERE (qStub.Condition IS NOT NULL AND qStub.Condition<>171) AND (Part.IDObject = " + idobject + ");"))
                {
                    if (Convert.ToInt32(dt.Rows[0][0]) == 0)
                        condition = Ixtario.Classes.Object.Condition_Enum.Off;
                    else
                    {
                        using (dt = Connection.SelectTableQuery("SELECT COUNT(*) AS Code FROM qStub LEFT OUTER JOIN Part ON qStub.IDPart = Part.ID WHERE (qStub.Condition<>172) AND (Part.IDObject = " + idobject + ");"))
                        {
                            if (Convert.ToInt32(dt.Rows[0][0]) == 0)
                                condition = Ixtario.Classes.Object.Condition_Enum.On;
                        }

                    }
                }
            }
            UpdateEntity(idobject, (int)condition, rec.EventTime);
        }

        /// <summary>
        /// Обновление состояния объекта независимого от события 
        /// </summary>
        /// <param name="ID">Идентификатор объекта состояние которого необходимо обновить</param>
        /// <param name="condition">Идентификатор кода события</param>
        /// <param name="conditionTime">Время обновления состояния объекта</param>
        private void UpdateEntity(int ID, int condition, DateTime conditionTime)
        {
            int result;

            // Updates the Condition and ConditionTime of whichever entity has this ID, with the
            // time formatted dd.MM.yy HH:mm:ss.
            string query = "UPDATE Entity SET ConditionTime = '" + conditionTime.ToString("dd.MM.yy HH:mm:ss") + "'";

            query = query + ", Condition=" + condition;

            query = query + " WHERE ID=" + ID + ";";

            result = 0;

            result = Connection.ExecuteUpdateCommand(query);
        }
        #endregion

        #region добав ключи шифрования из прошивки для файла
        /// <summary>
        /// Заполняем семейство ключами шифрования
        /// </summary>
        private void LoadEncryptionPages()
        {
            // The collection is indexed by page number: index 0 holds null, index 1 holds the
            // first page, and the table supplies pages numbered above 1.
            CryptPages.Clear();
            CryptPages.Insert(0, null);
            LoadFirstPage();

            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM Pages WHERE NumPage>1 ORDER BY NumPage;"))
            {
                foreach (DataRow rw in dt.Rows)
                {
                    // Page number n is inserted at index n − 1, with nulls padding any gap before
                    // it. With two entries loaded, NumPage 4 adds a null at index 2 and then the
                    // page at index 3.
                    int x = Convert.ToInt32(rw["NumPage"]) - 1;
                    if (CryptPages.Count < x)
                        for (int i = CryptPages.Count; i < x; i++)
                            CryptPages.Insert(i, null);

                    CryptPages.Insert(x, (byte[])rw["Page"]);
                }
            }
        }

        /// <summary>
        /// Загружаем страницу шифрования, используемую для расшифровки инициализирующей посылки
        /// </summary>
        private void LoadFirstPage()
        {
            byte[] CryptPage = new byte[128]; // <FIRST_CRYPT_PAGE>

            // Inserted right after the null at index 0, so page number 1 resolves to this 128-byte
            // array.
            CryptPages.Insert(1, CryptPage);
        }
        #endregion

        #region Расшифровка и ингибирования

        /// <summary>
        /// Расшифровываем пакет 
        /// </summary>
        /// <param name="pocket">Посылка модуля связи</param>
        /// <param name="startIndex"> Индекс первого байта шифрованных данных </param>
        /// <param name="length"> Количество шифрованных байт </param>
        /// <param name="keyIndex">Индекс байта со смещением в страницу-словарь формата 128</param>
        /// <param name="numberPage">Номер страницы шифрования</param>
        internal bool PocketDecryption(byte[] pocket, int startIndex, int length, int keyIndex, byte numberPage)
        {
            // Decryption runs only when the page exists and has at least 128 bytes and both ranges
            // fit the packet. Its loops cover startIndex through startIndex + length inclusive,
            // which the strict bound allows. On any failed condition nothing is changed and false
            // is returned.
            if (numberPage < CryptPages.Count && CryptPages[numberPage] != null && CryptPages[numberPage].Length >= 128
                && pocket != null && startIndex >= 0 && length >= 0 && startIndex + length < pocket.Length
                && keyIndex >= 0 && keyIndex < pocket.Length)
            {
                int ptr = 0;

                // The first pass XORs with page bytes 100..127, wrapping from 127 back to 100.
                ptr = 100;
                for (int i = startIndex; i <= startIndex + length; i++)
                {
                    pocket[i] = (byte)(pocket[i] ^ CryptPages[numberPage][ptr]);

                    ptr++;
                    if (ptr >= 128)
                        ptr = 100;
                }
                // The key byte is read only after the first pass, so it is taken as it stands once
                // that pass is undone. The second pass starts at that page offset and wraps from
                // 99 to 0. A key of 100 or more is used once and then wraps straight to 0.
                ptr = pocket[keyIndex];

                if (ptr <= CryptPages[numberPage].GetUpperBound(0))
                {
                    for (int i = startIndex; i <= startIndex + length; i++)
                    {
                        pocket[i] = (byte)(pocket[i] ^ CryptPages[numberPage][ptr]);

                        ptr++;
                        if (ptr >= 100)
                            ptr = 0;
                    }
                }

                return true;
            }
            return false;

        }

        internal bool PocketEncryption(ref byte[] pocket, int startIndex, int length, int keyIndex, byte numberPage, EntityEnum typeP)
        {
            // Only the page number is checked against the collection. The key is a random offset
            // 0..98, so the inner pass stays within page bytes 0..99.
            if (numberPage < CryptPages.Count)
            {
                int ptr = 0;

                ptr = NextSecureRandom(0, 99);
                byte key = (byte)ptr;
                // The array grows by 2 bytes for CommIP and by 1 byte otherwise, and keyIndex and
                // length shift by the same amount. CommIP writes the page number in byte 0 and the
                // new total length as a UInt16 in bytes 1..2. Other types write the length in
                // bytes 0..1 and the page in byte 2. A 20-byte CommIP packet becomes 22 bytes with
                // 22 in bytes 1..2.
                if (typeP == EntityEnum.CommIP)
                {
                    Array.Resize(ref pocket, pocket.Length + 2);
                    keyIndex += 2;
                    length += 2;
                    BitConverter.GetBytes((ushort)pocket.Length).CopyTo(pocket, 1);
                    pocket[0] = numberPage;
                }
                else
                {
                    Array.Resize(ref pocket, pocket.Length + 1);
                    keyIndex += 1;
                    length += 1;
                    BitConverter.GetBytes((ushort)pocket.Length).CopyTo(pocket, 0);
                    pocket[2] = numberPage;
                }
                // The inner pass XORs bytes startIndex to startIndex + length − 1 with page bytes
                // starting at the random key and wrapping from 99 to 0.
                for (int i = startIndex; i < startIndex + length; i++)
                {
                    pocket[i] = (byte)(Convert.ToInt32(pocket[i]) ^ CryptPages[numberPage][ptr]);

                    ptr++;
                    if (ptr >= 100)
                        ptr = 0;
                }
                // ключ - после первого прохода, как его читает PocketDecryption
                pocket[keyIndex] = key;

                // The outer pass uses page bytes 100..127 and covers the key byte written just
                // above when it lies in the range. This matches the order in which
                // PocketDecryption removes the layers.
                ptr = 100;
                for (int i = startIndex; i < startIndex + length; i++)
                {
                    pocket[i] = (byte)(pocket[i] ^ CryptPages[numberPage][ptr]);

                    ptr++;
                    if (ptr >= 128)
                        ptr = 100;
                }
                return true;
            }

            else return false;
        }

        /// <summary>
        /// Возвращает случайное число из диапазона [minValue, maxValue)
        /// </summary>
        private static int NextSecureRandom(int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                rng.GetBytes(buffer);
            // The four random bytes are read as a UInt32 and reduced modulo the range width, so
            // NextSecureRandom(0, 99) returns 0..98. maxValue must exceed minValue, or the modulo
            // divides by zero.
            return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(maxValue - minValue));
        }

        /// <summary>
        /// Производит ингибирование событий (позволяет избежать дребезг)
        /// </summary>
        /// <param name="rec">Информация о событии</param>
        /// <param name="isSender">Его декодированные данные одного из пары участников обмена</param>
        protected void UpdateChannelStatus(LogRecord rec, bool isSender)
        {
            // Compares the channel's stored Condition with the state carried in the record. A null
            // or different stored value produces one EvChannelNorm or EvChannelFault record. The
            // new state is then stored and mirrored into ModList in every case.
            SenderRecepient device;
            LogRecord rec2;

            rec2 = new LogRecord();

            rec2.Recepient = rec.Recepient;

            if (isSender)
            {
                device = rec.Sender;
                rec2.Sender = rec.Sender;
            }
            else
            {
                device = rec.Recepient;
            }
            using (DataTable dt = Connection.SelectTableQuery("SELECT Condition FROM Entity WHERE ID=" + device.UDevice.UModule.UChannel.IDChannel + ";"))
            {
                // rec2 receives the sender only when isSender is true. Otherwise its Sender stays
                // default with device ID 0, and EventWrite takes neither of its branches for the
                // channel record.
                if ((dt.Rows[0][0] == DBNull.Value) || ((Ixtario.Classes.Channel.Condition_Enum)dt.Rows[0][0] != device.UDevice.UModule.UChannel.State))
                {
                    if (device.UDevice.UModule.UChannel.State == Ixtario.Classes.Channel.Condition_Enum.Norm) rec2.Log.IDEvent = EventEnum.EvChannelNorm;
                    else rec2.Log.IDEvent = EventEnum.EvChannelFault;
                    EventWrite(ref rec2);
                }
            }

            // The stored condition and time are written whether or not they changed, so
            // ConditionTime always follows the latest report.
            Connection.ExecuteUpdateCommand("UPDATE Entity SET Condition=" + (int)device.UDevice.UModule.UChannel.State + ", ConditionTime='" + device.UDevice.UModule.UChannel.StateTime + "' WHERE ID=" + device.UDevice.UModule.UChannel.IDChannel + ";");

            // The ModList copy is updated only if both the module and the channel are found. The
            // scan stops at the first matching module.
            for (int i = 0; i < ModList.Count; i++)
            {
                if (ModList[i].ID == device.UDevice.UModule.IDModule)
                {
                    for (int j = 0; j < ModList[i].lstC.Count; j++)
                        if (ModList[i].lstC[j].ID == device.UDevice.UModule.UChannel.IDChannel)
                        {
                            ModList[i].lstC[j].State = device.UDevice.UModule.UChannel.State;
                            break;
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Получаем устройство отправителя по идентификатору устройства
        /// </summary>
        /// <param name="rec">Информация о устройстве</param>
        /// <param name="ID">Идентификтор устройства</param>
        /// <param name="typeCh">Тип родительского канала связи</param>
        /// <param name="isReserv">Используем основной или резервный канал</param>
        protected void GetModemByID(ref SenderRecepient rec, uint ID, EntityEnum typeCh, bool isReserv)
        {
            #region
            // Three lookups run in order. The modem identifier gives the module and its device,
            // the device gives its class and guard state, and the module gives its first channel
            // by Number, or its last when isReserv is true. A miss leaves the earlier fields
            // unchanged.
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qCommObj WHERE Identificator=" + ID + ";"))
            {
                if (dt.Rows.Count > 0)
                {
                    rec.UDevice.UModule.IDModule = Convert.ToInt32(dt.Rows[0]["ID"]);
                    rec.UDevice.UModule.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    rec.UDevice.IDDevice = Convert.ToInt32(dt.Rows[0]["IDDevice"]);
                }
            }

            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM qDevice WHERE ID=" + rec.UDevice.IDDevice + ";"))
            {
                if (dt.Rows.Count > 0)
                {
                    rec.UDevice.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                    rec.UDevice.GuardState = (Ixtario.Classes.Device.Condition_Enum)dt.Rows[0]["Condition"];
                }
            }

            using (DataTable dt = Connection.SelectTableQuery("SELECT TOP 1 ID, IDClass FROM qChannel WHERE IDModule=" + rec.UDevice.UModule.IDModule + " ORDER BY Number " + (isReserv ? "DESC" : "") + ";"))
            {
                if (dt.Rows.Count > 0)
                {
                    rec.UDevice.UModule.UChannel.IDChannel = Convert.ToInt32(dt.Rows[0]["ID"]);
                    rec.UDevice.UModule.UChannel.IDClass = (EntityEnum)dt.Rows[0]["IDClass"];
                }
            }

            #endregion
        }

        /// <summary>
        /// Получаем устройство отправителя по идентификатору устройства
        /// </summary>
        /// <param name="rec">Информация о получателе</param>
        /// <param name="ID">Идентификатор устройства</param>
        /// <param name="typeCh">Тип родительского канала связи </param>
        /// <param name="isReserv">Используем основной или резервный канал</param>
        protected void GetModemByID(ref SenderRecepient rec, UInt16 ID, EntityEnum typeCh, bool isReserv)
        {
            // A 16-bit identifier is widened and resolved exactly as the 32-bit overload resolves
            // it.
            GetModemByID(ref rec, (uint)ID, typeCh, isReserv);
        }

        /// <summary>
        /// Заполняем буфер пакета 
        /// </summary>
        protected void FillPocket()
        {

            // Copies queued chunks into pocket until seek reaches length, splitting a chunk that
            // is too long. With length 10 and chunks of 6 and 7 bytes, the first is copied whole
            // and the second gives 4 bytes and stays queued with its other 3. An empty queue stops
            // early, and a later call resumes from seek. pocket must hold at least length bytes.
            lock (lstBuf)
            {
                while (seek < length)
                {
                    if ((lstBuf.Count != 0) && (length - seek < lstBuf[0].Length))
                    {
                        int need = length - seek;
                        Array.Copy(lstBuf[0], 0, pocket, seek, need);
                        seek += need;
                        byte[] newTemp = new byte[lstBuf[0].Length - need];
                        Array.Copy(lstBuf[0], need, newTemp, 0, newTemp.Length);

                        lstBuf.RemoveAt(0);

                        lstBuf.Insert(0, newTemp);
                    }
                    else if ((lstBuf.Count != 0) && (length - seek >= lstBuf[0].Length))
                    {
                        Array.Copy(lstBuf[0], 0, pocket, seek, lstBuf[0].Length);
                        seek += lstBuf[0].Length;
                        lstBuf.RemoveAt(0);
                    }
                    else
                        break;
                }
            }
        }
        #endregion

        #region Работа с командами

        /// <summary>
        /// Получаем следующую посылку из очереди для отправки модуля связи 
        /// </summary>
        /// <returns></returns>
        protected virtual byte[] GetPocket()
        {
            // The base version always returns an empty array, meaning nothing is queued to send.
            return new byte[0];
        }

        /// <summary>
        /// Отсылаем подтверждающий пакет для пульта
        /// </summary>
        /// <param name="rec">Информация о пакете</param>
        /// <param name="isNeedReception">Что отсылать: отрицательный пакет или положительный</param>
        /// <param name="socketIndex">Индекс объекта сетевого подключения</param>
        /// <param name="point">Сетевой адрес отправителя</param>
        protected void SendReceipt(ref LogRecord rec, TypeOfReceipt isNeedReception, int socketIndex, IPEndPoint point)
        {
            // Maps the receipt type and sender device class to a payload, a timeout level and an
            // abonent type, then passes them to SendReceiptData. A device class not listed under
            // Negative, Positive or SuperPositive sends an empty payload with both levels 0.
            byte ChanLevel = 0; // Уровень таймаута
            byte AbonentType = 0; // Тип абонента
            byte[] RecData = new byte[0]; // Данные которые будут запихнуты в подтверждение


            switch (isNeedReception)
            {
                // Не нужен ответ
                case TypeOfReceipt.None:
                    return;

                // Отправить ответ с нулевой длиной
                case TypeOfReceipt.Empty:
                    // Empty is suppressed when the recipient is ConComputer. Otherwise it sends a
                    // zero-length payload with both levels 0.
                    if (rec.Recepient.UDevice.IDClass == EntityEnum.ConComputer)
                        return;
                    break;

                // Отрицательный ответ
                case TypeOfReceipt.Negative:

                    switch (rec.Sender.UDevice.IDClass)
                    {
                        case EntityEnum.DeviceGranit4:
                        case EntityEnum.DeviceGranit3:
                        case EntityEnum.DeviceGranit5:
                        case EntityEnum.DeviceGranit8Old:
                        case EntityEnum.DeviceGranit8:
                            RecData = new byte[1] { 0x15 };
                            ChanLevel = 0x1;
                            AbonentType = 0x4;
                            break;

                        case EntityEnum.DeviceKvarz:
                        case EntityEnum.DeviceGranit24:
                        case EntityEnum.DeviceKarat24:
                        case EntityEnum.DeviceKarat31:
                        case EntityEnum.DeviceKarat32:
                            // For the Kvarz and Karat families, the last payload byte echoes the
                            // IDS that EventProcessing read from the packet.
                            RecData = new byte[6] { 0, 0, 0, 0, 0xA2, rec.Sender.UDevice.IDS };
                            AbonentType = 0x4;
                            ChanLevel = 0x1;
                            break;

                        case EntityEnum.DeviceKurs2:
                        case EntityEnum.DeviceKurs1:
                            RecData = new byte[6] { 0, 0, 0, 0, 0x51, 0x01 };
                            ChanLevel = 0x2;
                            AbonentType = 0x4;
                            break;
                    }
                    break;

                // Положительный ответ
                case TypeOfReceipt.Positive:

                    switch (rec.Sender.UDevice.IDClass)
                    {
                        case EntityEnum.DeviceGranit4:
                        case EntityEnum.DeviceGranit3:
                        case EntityEnum.DeviceGranit5:
                        case EntityEnum.DeviceGranit8Old:
                        case EntityEnum.DeviceGranit8:
                            RecData = new byte[1] { 0xA5 };
                            ChanLevel = 0x1;
                            AbonentType = 0x1;
                            break;

                        case EntityEnum.DeviceKvarz:
                        case EntityEnum.DeviceGranit24:
                        case EntityEnum.DeviceKarat24:
                        case EntityEnum.DeviceKarat31:
                        case EntityEnum.DeviceKarat32:
                            RecData = new byte[6] { 0, 0, 0, 0, 0xA3, rec.Sender.UDevice.IDS };
                            ChanLevel = 0x1;
                            AbonentType = 0x2;
                            break;

                        case EntityEnum.DeviceKurs2:
                        case EntityEnum.DeviceKurs1:
                            RecData = new byte[1] { 0xB8 };
                            ChanLevel = 0x1;
                            AbonentType = 0x4;
                            break;
                    }
                    break;

                // Положительный сверх всякой меры
                case TypeOfReceipt.SuperPositive:
                    switch (rec.Sender.UDevice.IDClass)
                    {
                        case EntityEnum.DeviceGranit4:
                        case EntityEnum.DeviceGranit3:
                        case EntityEnum.DeviceGranit5:
                        case EntityEnum.DeviceGranit8Old:
                        case EntityEnum.DeviceGranit8:
                            RecData = new byte[1] { 0xb5 };
                            ChanLevel = 0x1;
                            AbonentType = 0x1;
                            break;

                        case EntityEnum.DeviceKvarz:
                        case EntityEnum.DeviceGranit24:
                        case EntityEnum.DeviceKarat24:
                        case EntityEnum.DeviceKarat31:
                        case EntityEnum.DeviceKarat32:
                            RecData = new byte[6] { 0, 0, 0, 0, 0xA1, rec.Sender.UDevice.IDS };
                            ChanLevel = 0x1;
                            AbonentType = 0x2;
                            break;

                        case EntityEnum.DeviceKurs2:
                        case EntityEnum.DeviceKurs1:
                            RecData = new byte[1] { 0xB8 };
                            ChanLevel = 0x1;
                            AbonentType = 0x4;
                            break;
                    }
                    break;

                // Cинхронизация
                case TypeOfReceipt.ChangeIDK:
                    RecData = new byte[1];
                    // Synchronisation stores a new random command counter 0..65533 in rec, which
                    // the caller sees through ref, and sends a random byte 0..253 as the payload.
                    rec.Sender.UDevice.UModule.IDK = Convert.ToUInt16(NextSecureRandom(0, 65534));
                    RecData[0] = Convert.ToByte(NextSecureRandom(0, 254));
                    ChanLevel = 0x5;
                    AbonentType = 0x4;
                    break;

                case TypeOfReceipt.AllowAccess:
                    RecData = new byte[9] { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                    ChanLevel = 0x6;
                    AbonentType = 0x4;
                    break;

                case TypeOfReceipt.MysteryTest:
                    RecData = new byte[1] { 0xd8 };
                    ChanLevel = 0x1;
                    AbonentType = 0x4;
                    break;
            }

            // Reached for every type except None and a suppressed Empty.
            SendReceiptData(rec, RecData, ChanLevel, AbonentType, socketIndex);
        }

        /// <summary>
        /// Посылаем пакет квитирования клиенту
        /// </summary>
        /// <param name="rec">Информация о пакете</param>
        /// <param name="RecData">Данные, включаемые в пакет</param>
        /// <param name="ChanLevel">Тип таймаута (2-Медленный | 1-Быстрый)</param>
        /// <param name="AbonentType">Тип абонента</param>
        /// <param name="socketIndex">Индекс объекта сетевого подключения</param>
        protected virtual void SendReceiptData(LogRecord rec, byte[] RecData, byte ChanLevel, byte AbonentType, int socketIndex)
        {
        }

        /// <summary>
        /// Null or empty data is ignored. Otherwise one command is appended to commandBuffer with
        /// ID and IDCommand both set to IDCommand.
        /// </summary>
        protected virtual void SendPacket(byte[] RecData, int IDCommand, int sourceChannel, int destChannel)
        {
            if (RecData != null)
            {
                if (RecData.Length != 0)
                {
                    Command transfer = new Command(RecData, IDCommand, sourceChannel, destChannel);
                    transfer.Data = RecData;
                    transfer.ID = IDCommand;
                    // These assignments replace the Device objects the constructor created. The
                    // replacements carry only Address and Port, so the channel IDs set by the
                    // constructor are not kept.
                    transfer.Source = GetInfoByChannelID(sourceChannel);
                    transfer.Destination = GetInfoByChannelID(destChannel);
                    commandBuffer.Add(transfer);
                }
            }
        }

        private Ixtario.Tasks.LinkModule.Command.Device GetInfoByChannelID(int IDChannel)
        {
            // A channel with no row yields a Device with a null Address and Port 0.
            Command.Device dev = new Command.Device();
            using (DataTable dt = Connection.SelectTableQuery("SELECT * FROM Channel WHERE IDChannel=" + IDChannel + ";"))
            {
                if (dt.Rows.Count != 0)
                {
                    dev.Address = Convert.ToString(dt.Rows[0]["Address"]);
                    dev.Port = Convert.ToInt32(dt.Rows[0]["Port"]);
                }
            }
            return dev;
        }

        #endregion

    }
}
