using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Threading;

namespace Ixtario.ANet
{
    public class ATCPSocket : IDisposable
    {
        #region Fields
        protected TcpClient remoteSock;                                             // Сетевой поток, связанный с подключенным сокетом
        protected NetworkStream WorkingStream;
        protected List<IPEndPoint> localIP = new List<IPEndPoint>();                // Список IP-адресов локального узла
        protected List<IPAddress> remoteIP = new List<IPAddress>();                 // Список IP-адресов узла - получателя данных
        private RSACryptoServiceProvider RSAOwner;                                  // Это локальный RSA-провайдер
        private RSACryptoServiceProvider RSARemote;                                 // Это RSA-провайдер - получателя данных
        private RijndaelManaged RMOwner;
        private RijndaelManaged RMRemote;
        private byte repeatTotal = 0;
        private Guid lastSentID = Guid.Empty;                                       // id последнего отправленного пакета
        protected System.Timers.Timer timeOutTimer;                                 // Таймер ожидания ответа от узла - получателя данных
        protected string myType;                                                    // Тип сокета: ATCPClient, ATCPServer    

        protected AHash.HashAlgoritm hash = AHash.HashAlgoritm.ANone;          // Тип хэш-функции проверки целостности
        protected bool isNeedStop;                                                  // Флаг запрета переустановки тайм-аута на чтение сокета
        protected bool isZip;                                                       // Флаг указывающий об использовании сжатия в сокете
        protected bool isCrypto;                                                    // Флаг указывающий об использовании шифрования в сокете
        protected byte repeatCount = 3;                                             // Количество попыток доставки
        protected byte protoVer = 7;                                                // Версия протокола обмена
        protected string localHost;                                                 // Свойство адреса локального узла для удобочитаемости 
        protected int localPort;                                                    // Локальный порт
        protected string remoteHost;                                                // Свойство адреса узла - получателя данных для удобочитаемости
        protected int remoteport;                                                   // Порт узла-получателя данных
        protected int suid;                                                         // Уникальный идентификатор локального узла в системе
        protected int cuid;                                                         // Уникальный идентификатор на узле-получателе данных 
        protected int pocketLength = 0;
        protected byte lostTestCount;                                               // Счётчик неответившего пинга
        protected List<TransData> listOfTransData;                                  // Список отправляемых данных на узел-приёмник
        protected List<byte[]> pockets = new List<byte[]>();
        protected int pocketSeek = 0;
        protected DateTime lastPocketTime;                                          // Время последнего полученного из сокета пакета
        protected byte[] pocket;                                                    // Текущий обрабатываемый пакет
        protected byte[] ReadBuffer;
        protected ReadWriteState tempState;
        protected bool disposed = false;
        
        #endregion End of Fields

        #region Constructors
        // Конструктор класса
        public ATCPSocket()
        {
            listOfTransData = new List<TransData>();
            timeOutTimer = new System.Timers.Timer(3000);
            timeOutTimer.AutoReset = false;
            timeOutTimer.Elapsed += new ElapsedEventHandler(timeOutTimer_Elapsed);
            myType = GetType().Name;
        }

        // Деструктор класса
        ~ATCPSocket()
        {
            Dispose(false);
        }
        #endregion End of Constructors

        #region Properties

        public bool IsConnected
        {
            get
            {
                if (remoteSock != null)
                {
                    try
                    {
                        return remoteSock.Connected;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Ошибка в IsConnected:" + e.Message);
                        return false;
                    }
                }
                else return false;
            }
        }
        /// <summary>
        /// Флаг, показывающий необходимость сжатия данных при передаче. В случае отличия флагов на сторонах клиент-сервер
        /// алгоритм передачи не соответствует версии 7) работа будет невозможна!!!
        /// </summary>
        public bool IsZip
        {
            get { return isZip; }
            set { isZip = value;  }
        }

        /// <summary>
        /// Флаг, показывающий необходимость шифрования данных при передаче. В случае отличия флагов на сторонах клиент-сервер
        /// алгоритм передачи не соответствует версии 7 работа будет невозможна!!!
        /// </summary>
        public bool IsCrypto
        {
            get { return isCrypto; }
            set { isCrypto = value;  }
        }
        
        public AlgoritmHash Hash
        {
            get { return (AlgoritmHash)hash; }
            set { hash = (AHash.HashAlgoritm)value;  }
        }
        
        /// <summary>
        /// Свойство для получения/установки LocalHost ATCPClient объекта
        /// </summary>
        public virtual string LocalHost 
        {
            get { return localHost; }
            set
            {
                List<IPAddress> temp = GetIPAddressList(value);
                if (temp.Count != 0)
                {
                    foreach (IPAddress ip in temp)
                    {
                        localIP.Add(new IPEndPoint(ip, localPort));
                    }
                    localHost = value;
                }
            } 
        }

        /// <summary>
        /// Свойство для получения/установки RemoteHost узла-приёмника
        /// </summary>
        public string RemoteHost 
        {
            get { return remoteHost; }
            set
            {
                remoteIP = GetIPAddressList(value);
                if (remoteIP.Count != 0)
                    remoteHost = value;
            } 
        }
        /// <summary>
        /// Свойство для получения/установки RemotePort узла-приёмника
        /// </summary>
        public int RemotePort 
        {
            get { return remoteport; }
            
            set
            {
                if (remoteport != value)
                    if (value > 0 && value < 65536)
                        remoteport = value;
            } 
        }
        /// <summary>
        /// Свойство для получения/установки идентификатора source 
        /// </summary>
        public int SUID 
        {
            get { return suid; }
            set { suid = value; }
        }
        /// <summary>
        /// Свойство для получения/установки идентификатора cource 
        /// </summary>
        public int CUID 
        {
            get { return cuid; }
            set { cuid = value; }
        }
        /// <summary>
        /// Свойство для установки количества попыток пересылки данных
        /// </summary>
        public byte RepeatCount 
        {
            get { return repeatCount; }
            set { repeatCount = value; }
        }
        /// <summary>
        /// Возвращает дату/время последнего принятого по сокету пакета
        /// </summary>
        public DateTime LastPocketTime 
        {
            get { return lastPocketTime; }
        }
        #endregion End of Properties

        #region Methods

        /// <summary>
        /// Этот метод вызывается асинхронно после выполнения операции чтения из сокета. 
        /// Тут определяется готовность принятого пакета данных полученных по сокету.
        /// После обработки пакета, в случае потери связи начинается процедура восстановления
        /// посредством метода Restart.
        /// </summary>
        /// <param name="ar"></param>
        protected virtual void ReadCallBack(IAsyncResult ar)
        {
            timeOutTimer.Enabled = false;
            bool cLost = false;
            tempState = (ReadWriteState)ar.AsyncState;
            int countReadBytes = 0;

            try
            {
                countReadBytes = tempState.WorkingStream.EndRead(ar);
                if (countReadBytes == 0)// потеря связи
                {
                    cLost = true;
                }
                if (pockets.Count > 30)
                {
                    pocketSeek = 0;
                    pocketLength = 0;
                    pockets.Clear();
                    pockets.TrimExcess();
                }
            }
            catch
            {
                cLost = true;
            }

            if (countReadBytes != 0 && !cLost)
            {
                lastPocketTime = DateTime.Now;
                tempState.CountReadBytes = countReadBytes;
                pockets.Add(tempState.ReadBuffer);
                countReadBytes = 0;
                while (true)
                {
                    if (pockets.Count != 0)
                    {
                        if(pocketLength == 0)
                            pocket = GetPocket();
                        if (pocketLength != 0 && pocket.Length == 0)   // Заявленная длина пакета недопустима
                        {
                            pocketSeek = 0;
                            pocketLength = 0;
                            pocket = null;
                            pockets.Clear();
                            pockets.TrimExcess();
                            cLost = true;
                            break;
                        }
                        if (pocket.Length > 0)
                        {
                            FillPocket(pocket);
                            if (pocketLength == pocketSeek && pocketLength != 0 && pocketSeek != 0)
                            {
                                DataProcessing(pocket);
                                pocketSeek = 0;
                                pocketLength = 0;
                                pocket = null;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                            break;
                    }
                    else
                    {
                        pockets.TrimExcess();
                        break;
                    }
                }
            }

            if (!cLost)
            {
                try
                {
                    if (pocketLength - pocketSeek <= 65535 && pocketLength - pocketSeek > 0)
                        tempState.RemoteSock.ReceiveBufferSize = pocketLength - pocketSeek;
                    else
                        tempState.RemoteSock.ReceiveBufferSize = 65535;
                    tempState.ReadBuffer = new byte[tempState.RemoteSock.ReceiveBufferSize];
                    tempState.WorkingStream.BeginRead(tempState.ReadBuffer, 0, tempState.ReadBuffer.Length,
                                            new AsyncCallback(ReadCallBack), tempState);
                }
                catch
                {
                    cLost = true;
                }
            }
            if (cLost)
                Restart();
        }

        /// <summary>
        /// Этот метод вызывается когда закрывается сокет в методах WriteCallBack и ReadCallBack.
        /// Если метод вызван из сокета-сервера, то он просто закрывается и метод получения данных 
        /// асинхронно ожидает нового подключения клиентов.
        /// Если метод вызван из сокета-клиента, то сокет-клиент переподключается
        /// </summary>
       
        protected void Restart()
        {
            if (myType == "ATCPClient")
            {
                if (!isNeedStop)
                {
                    Thread.Sleep(5000);
                    Start();
                }
            }
            else
                Finish();
        }

        /// <summary>
        /// Метод для заполнения пакетов из очереди pockets, при этом если pocketLength равняется pocketSeek,
        /// те пакет значения заполнен полностью, то возвращается напрямую. pocketSeek используется для указания
        /// заполненности пакета данными, изначально равняется 0. pocketLength - указывает количество байт которую
        /// должен содержать принимаемый пакет. В случае заполнения пакета не полностью, метод записывает очередные
        /// байты в пакет и записывает текущее количество байт в pocketSeek. Как только значения pocketSeek и pocketLength
        /// сравняются(те метод записал количество байт по заявленному pocketLength, пакет заполнен нужным количеством
        /// данных), данная процедура завершается методом DataProcessing.
        /// </summary>
        /// <param name="pocket">Текущий обрабатываемый пакет</param>
        protected void FillPocket(byte[] pocket)
        {
            Monitor.Enter(pockets);
            try
            {
            while (pocketSeek < pocketLength)
            {
                if (pockets.Count != 0)
                {
                    int remaining = pocketLength - pocketSeek;
                    if (remaining < pockets[0].Length)
                    {
                        Array.Copy(pockets[0], 0, pocket, pocketSeek, remaining);
                        pocketSeek += remaining;
                        byte[] temp = new byte[pockets[0].Length - remaining];
                        Array.Copy(pockets[0], remaining, temp, 0, temp.Length);
                        pockets.RemoveAt(0);
                        pockets.Insert(0, temp);
                    }
                    else
                    {
                        Array.Copy(pockets[0], 0, pocket, pocketSeek, pockets[0].Length);
                        pocketSeek += pockets[0].Length;
                        pockets.RemoveAt(0);
                    }
                }
                else
                    break;
            }
            }
            finally
            {
                Monitor.Exit(pockets);
            }
        }

        /// <summary>
        /// Метод для получения первого целого пакета данных из очереди заполненных сокетом данных.
        /// Проверяется является ли количество байт в текущем заполняемом пакете равным нулю, что означает
        /// завершённость обработки предыдущего пакета. Далее проверяется достаточна ли длина принятого
        /// промежуточного массива байт для получения из него pocketLength, являющегося индикатором
        /// завершённости заполнения текущего заполняемого пакета. Формировании данного поля начинается
        /// на стороне отсылки непосредственно из метода SendData начиная со второй версии протокола.
        /// В случае если клиент узнал, что принятый массив дынных не достаточен для формирования нужного
        /// текущему пакету значения pocketLength, в цикле в который вложен данный метод увеличивается обхём
        /// фрагментированного массива данных полученных по сокету.
        /// </summary>
        /// <returns></returns>
        protected byte[] GetPocket()
        {
            
            byte[] temp = new byte[0];
            if (pocketLength == 0 && pockets.Count != 0)
            {
                if (pockets[0].Length > 3)
                    pocketLength = BitConverter.ToInt32(pockets[0], 0);
                else if (pockets.Count > 1)
                {
                    int tLength = 0;
                    for (int i = 0; i < pockets.Count; i++)
                    {
                        tLength += pockets[i].Length;
                        if (tLength > 3)
                        {
                            byte[] t = new byte[4];
                            int countTemp = 0;
                            for (int j = 0; j <= i; j++)
                            {
                                if (j != i)
                                    pockets[j].CopyTo(t, countTemp);
                                else
                                    Array.Copy(pockets[j], 0, t, countTemp, 4 - countTemp);
                                countTemp += pockets[j].Length;
                            }
                            pocketLength = BitConverter.ToInt32(t, 0);
                            break;
                        }
                    }
                }
                if (pocketLength >= 25)     // Пакет не может быть короче заголовка
                {
                    try
                    {
                        temp = new byte[pocketLength];
                        pocketSeek = 0;
                    }
                    catch (OutOfMemoryException)
                    {
                        temp = new byte[0];
                    }
                }
            }
            return temp;
        }


        /// <summary>
        /// Основной метод обработки принимаемых сокетом пакетов, находится внутри метода ReadCallBack.
        /// Данный метод проверяет на наличие или отсутствие ошибок из входящего пакета. Отправляет необходимую 
        /// информацию на узел-источник, а также отправляет данные из свойства Event.
        /// </summary>
        /// <param name="pocket"></param>
        protected void DataProcessing(byte[] pocket)
        {
            DataProcessing(pocket, this.remoteSock, this.WorkingStream);
        }

        protected void DataProcessing(byte[] pocket, TcpClient remoteSock, NetworkStream workingStream)
        {
            timeOutTimer.Enabled = false;
            Guid id = Guid.Empty;
            byte[] byteID = new byte[16];
            Array.Copy(pocket, 9, byteID, 0, byteID.Length);
            id = new Guid(byteID);
            byte version = pocket[4];
            switch (version)
            {
                case 7:
                    {
                        hash = (AHash.HashAlgoritm)pocket[5];
                        short hashLength;
                        if (CheckHashSumm(pocket, out hashLength))
                        {
                            byte[] buf = UnZipIfNeed(DecryptIfNeed(pocket, hashLength), Convert.ToBoolean(pocket[7]));

                            int cuid = BitConverter.ToInt32(buf, 4);
                            int suid = BitConverter.ToInt32(buf, 0);
                            if (myType == "ATCPServer")
                                if (this.cuid == 0)
                                    this.cuid = cuid;
                            if ((this.suid == suid && this.cuid == cuid && suid != 0 && cuid != 0) || pocket[8] == (byte)TypeOfPocket.Greeting || buf[8] == (byte)TypeOfPocket.RijndaelKey || buf[8] == (byte)TypeOfAcknowledge.NotValidID)
                            {
                                if (myType == "ATCPClient")
                                    lostTestCount = 0;
                                TransData transData = new TransData();
                                if (id != Guid.Empty)
                                {
                                    lock (listOfTransData)
                                    {
                                        transData = listOfTransData.Find(bk => bk.ID == id);
                                    }
                                }
                                if (transData.Buf != null)
                                {
                                    lock (listOfTransData)
                                    {
                                        listOfTransData.Remove(transData);
                                        if (listOfTransData.Count != 0)
                                            listOfTransData.TrimExcess();
                                    }
                                    repeatTotal = 0;
                                }
                                switch ((TypeOfPocket)pocket[8])
                                {
                                    case TypeOfPocket.Greeting:         // Прошла инициализация подключения
                                        {
                                            if (ConnectionRequest != null)
                                                ConnectionRequest(this, new ConnectionRequestEventArgs(suid, cuid, remoteSock, workingStream));
                                        }
                                        break;
                                    case TypeOfPocket.Acknowledge:      // Поддержание связи или диагностика ошибок
                                        {
                                            switch ((TypeOfAcknowledge)buf[8])
                                            {
                                                case TypeOfAcknowledge.GreetingYes: // Подключение произведено успешно
                                                    {
                                                        lock (listOfTransData)
                                                        {
                                                            listOfTransData.Clear();
                                                            listOfTransData.TrimExcess();
                                                        }
                                                        SendData(CreatePocket(TypeOfPocket.RSAKey, ExportRSAKey()));
                                                        break;
                                                    }
                                                case TypeOfAcknowledge.NotValidID:  // Неверный идентификатор(ID узла-отправителя или ID узла-приёмника)
                                                    {
                                                        Finish();
                                                        MessageBox.Show(
                                                            "Неверный идентификатор подключения! Подключение будет разорвано!");
                                                        break;
                                                    }
                                                case TypeOfAcknowledge.NotValidProto:   // Неподдерживаемая версия протокола
                                                    {
                                                        Finish();
                                                        MessageBox.Show(
                                                            "Неподдерживаемая версия протокола! Подключение будет разорвано!");
                                                        break;
                                                    }
                                                case TypeOfAcknowledge.NotValidHash: // Пакет данных был неверно определён в результате проверки по хэш-функции
                                                    {
                                                        if(transData.Buf != null)
                                                            this.SendData(transData);
                                                        break;
                                                    }
                                                case TypeOfAcknowledge.TransportYes: // Пакет данных принят узлом-получателем
                                                    {
                                                        if (listOfTransData.Count > 0)
                                                            SendData(listOfTransData[0]);
                                                        break;
                                                    }
                                                case TypeOfAcknowledge.NotValidIP:  // Неверный IP-адрес узла-получателя
                                                    {
                                                        Finish();
                                                        MessageBox.Show("Подключения с Вашего IP-адреса запрещены! Подключение будет разорвано!");
                                                        break;
                                                    }
                                            }
                                            break;
                                        }
                                    case TypeOfPocket.Applied:      // Пакет данных от пользовательской программы
                                        {
                                            byte[] temp = new byte[buf.Length - 8];
                                            Array.Copy(buf, 8, temp, 0, temp.Length);
                                            SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.TransportYes, id));
                                            if (DataReceived != null)
                                                DataReceived(this, new DataReceivedEventArgs(id, temp));
                                        }
                                        break;
                                    case TypeOfPocket.Test:     // Пакет диагностики связи (пинг)
                                        {
                                            if (myType == "ATCPClient")
                                            {
                                                if (listOfTransData.Count > 0)
                                                    SendData(listOfTransData[0]);
                                            }
                                            else
                                            {
                                                Random rmd = new Random();
                                                int rndNum = rmd.Next(0, 255);
                                                SendData(CreatePocket(TypeOfPocket.Test, new byte[] { Convert.ToByte(rndNum) }, id));
                                            }
                                            repeatTotal = 0;
                                        }
                                        break;
                                    
                                    // Обработка ключа RSA
                                    case TypeOfPocket.RSAKey:
                                        {
                                            ImportRSAKey(buf, 8, buf.Length - 8);
                                            if (myType == "ATCPClient")
                                            {
                                                SendData(CreatePocket(TypeOfPocket.RijndaelKey, ExportRijndaelKeys(), id));
                                            }
                                            else
                                            {
                                                SendData(CreatePocket(TypeOfPocket.RSAKey, ExportRSAKey(), id));
                                            }
                                        }
                                        break;

                                    // Обработка ключей Rijndael
                                    case TypeOfPocket.RijndaelKey:
                                        {
                                            ImportRijndaelKeys(buf, 8);
                                            if (myType == "ATCPClient")
                                            {
                                                SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.TransportYes, id));
                                            }
                                            else
                                            {
                                                SendData(CreatePocket(TypeOfPocket.RijndaelKey, ExportRijndaelKeys(), id));
                                            }
                                        }
                                        break;
                                }

                            }
                            else
                                SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidID, id));
                        }
                        else
                            SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidHash, id));
                    }
                    break;
                default:
                    {
                        SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidProto, id));
                    }
                    break;
            }
        }

        /// <summary>
        /// Метод для создания объекта структуры отправляемого пакета непосредственно данных.
        /// Ещё не хэштированный, не зашифрованный и не сжатый.
        /// </summary>
        /// <param name="command">Команда сокету, протоколу, например подготовить к отправке пакет данных с данными</param>
        /// <param name="buf">Буфер данных</param>
        /// <param name="id">id на удалённом узле</param>
        /// <returns></returns>
        protected static TransData CreatePocket(TypeOfPocket command, byte[] buf, Guid id)
        {
            return new TransData() {Buf = buf, Command = command, ID = id };
        }

        /// <summary>
        /// Метод для создания объекта структуры отправляемого пакета непосредственно квитанции.
        /// Ещё не хэштированный, не зашифрованный и не сжатый.
        /// </summary>
        /// <param name="command">Команда сокету, протоколу, например подготовить к отправке пакет данных с данными</param>
        /// <param name="ack">Квитанция на сообщение узла-источника. Например NotValidID, NotValidHash, TransportYes и т.д.</param>
        /// <param name="id">id на удалённом узле</param>
        /// <returns></returns>
        protected static TransData CreatePocket(TypeOfPocket command, TypeOfAcknowledge ack, Guid id)
        {
            return CreatePocket(command, new byte[] { (byte)ack }, id);
        }

        /// <summary>
        /// Метод для создания объекта структуры отправляемого пакета непосредственно квитанции.
        /// Ещё не хэштированный, не зашифрованный и не сжатый.
        /// Используется для ответа на Greeting пакет.
        /// </summary>
        /// <param name="command">Команда сокету, протоколу, например подготовить к отправке пакет данных с данными</param>
        /// <param name="ack">Квитанция на сообщение узла-источника. Например NotValidID, NotValidHash, TransportYes и т.д.</param>
        /// <returns></returns>
        protected static TransData CreatePocket(TypeOfPocket command, TypeOfAcknowledge ack)
        {
            return CreatePocket(command, new byte[] { (byte)ack });
        }

        protected static TransData CreatePocket(TypeOfPocket command, byte[] buf)
        {
            return CreatePocket(command, buf, Guid.Empty);
        }

        /// <summary>
        /// Метод для отправки пакета данных без хэширования, шифрования и сжатия
        /// </summary>
        /// <param name="buf">Массив данных</param>
        protected void SendPocket(byte[] buf)
        {
            if (buf.Length > 0)
            {
                timeOutTimer.Enabled = false;
                if (repeatTotal++ < repeatCount)
                {
                    try
                    {
                        if (remoteSock.SendBufferSize < buf.Length)
                            remoteSock.SendBufferSize = buf.Length;
                        if (!remoteSock.Client.Blocking)
                            remoteSock.Client.Blocking = true;
                        WorkingStream.Write(buf, 0, buf.Length);
                    }
                    catch
                    {
                        Restart();
                    }
                    switch (buf[4])
                    {
                        case 7:
                            {
                                if (buf[8] != (byte)TypeOfPocket.Acknowledge && buf[8] != (byte)TypeOfPocket.RSAKey)
                                    timeOutTimer.Enabled = true;
                            }
                            break;
                    }
                }
                else
                {
                    repeatTotal = 0;
                    if (listOfTransData.Count > 0)
                    {
                        lock (listOfTransData)
                        {
                            listOfTransData.RemoveAt(0);
                        }
                        if (listOfTransData.Count > 0)
                            SendData(listOfTransData[0]);
                        else
                            listOfTransData.TrimExcess();
                    }
                }
            }
        }

        /// <summary>
        /// Метод для отправки пакетов, с последующим подпиганием хэширования, шифрования и сжатия.
        /// Данные передаваемые в данном методе по сокету принимаются обоими узлами методом DataProcessing.
        /// Доступен публично из программы на основе ATCPSocket, Также доступен в пределах сборки и всех его производных.
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="id"></param>
        public void TransferData(byte[] buf, Guid id)
        {
            SendData(CreatePocket(TypeOfPocket.Applied, buf, id));
        }
        /// <summary>
        /// Перегруженная версия метода для отправки пакетов, уже без указания id.
        /// </summary>
        /// <param name="buf"></param>
        public void TransferData(byte[] buf)
        {
            SendData(CreatePocket(TypeOfPocket.Applied, buf, Guid.Empty));
        }

        /// <summary>
        /// Метод подготавливает пакет на отправку, подписывает пакет в соответствии с алгоритмами
        /// шифрования, сжатия и хэширования
        /// </summary>
        /// <param name="data">Объект структуры TransData с данными для отправки, командой отправки и id узла назначения</param>
        protected void SendData(TransData data)
        {
            switch (protoVer)
            {
                case 7:
                    lock (listOfTransData)
                    {
                        if (!listOfTransData.Contains(data)) // Если список отправляемых пакетов не содержит первый добавляется
                        {
                            lock (listOfTransData)
                            {
                                listOfTransData.Add(data);
                            }
                        }

                        if (listOfTransData.Count > 0)
                        {
                            data.Buf = new byte[listOfTransData[0].Buf.Length];
                            data = listOfTransData[0];
                            byte offset = 8;
                            byte[] myBuf = new byte[data.Buf.Length + offset];

                            if(data.ID == Guid.Empty)
                            {
                                data.ID = Guid.NewGuid();
                                lock (listOfTransData)
                                {
                                    listOfTransData[0] = data;
                                }
                            }

                            // Пакет данных
                            byte[] temp = BitConverter.GetBytes(suid);
                            temp.CopyTo(myBuf, offset - 8);
                            temp = BitConverter.GetBytes(cuid);
                            temp.CopyTo(myBuf, offset - 4);
                            if (data.Buf.Length > 0) 
                                Array.Copy(data.Buf, 0, myBuf, offset, data.Buf.Length);

                            // Сжатие
                            byte[] zippedBuf = new byte[0];
                            bool zippedFlag = false;
                            if (isZip && data.Command != TypeOfPocket.RijndaelKey)    // Если данное отправляемое сообщение не ключ Rijndael и необходимо сжатие данных
                            {
                                zippedBuf = AZip.Ziper.Zip(myBuf); 
                                zippedFlag = true;
                            }
                            else
                            {
                                zippedBuf = new byte[myBuf.Length];
                                Array.Copy(myBuf, zippedBuf, myBuf.Length);
                            }

                            // Шифрование
                            byte[] cryptedBuf = new byte[0];
                            bool cryptedFlag = false;
                            if (data.Command == TypeOfPocket.RijndaelKey && RSARemote != null)              // Если данное сообщение ключ Rijndael и провайдер RSA доступен
                            {
                                cryptedBuf = ACrypto.Crypter.RSAEncrypt(zippedBuf, RSARemote, false);     // Производим шифрование
                                cryptedFlag = true;
                            }
                            else if (isCrypto && data.Command != TypeOfPocket.RSAKey && data.Command != TypeOfPocket.Greeting && (data.Command == TypeOfPocket.Applied || data.Buf[0] != (byte)TypeOfPocket.RijndaelKey) && RMRemote != null) // Если данное сообщение НЕ ключ RSA и необходимо шифрование
                            {
                                cryptedBuf = ACrypto.Crypter.RijndaelEncrypt(zippedBuf, RMRemote);    // Производим шифрование
                                cryptedFlag = true;
                            }
                            else
                            {
                                cryptedBuf = new byte[zippedBuf.Length];
                                Array.Copy(zippedBuf, cryptedBuf, zippedBuf.Length);
                            }


                            // Формирование заголовка пакета
                            byte[] byteBuf = new byte[cryptedBuf.Length + 25 + AHash.AHasher.HashLength(hash)];
                            Array.Copy(cryptedBuf, 0, byteBuf, 25, cryptedBuf.Length);
                            byteBuf[4] = protoVer;                                                      // Версия протокола
                            byteBuf[5] = (byte)hash;                                                    // Вид хэша
                            byteBuf[6] = Convert.ToByte(cryptedFlag);                                   // Флаг шифрования
                            byteBuf[7] = Convert.ToByte(zippedFlag);                                    // Флаг сжатия
                            byteBuf[8] = (byte)data.Command;                                            // Команда сокету(подключение, ключи, пакет данных, диагностика пинг и т.д.)
                            byte[] tempBuf = data.ID.ToByteArray();
                            Array.Copy(tempBuf, 0, byteBuf, 9, tempBuf.Length);
                           
                            // Хэш
                            BitConverter.GetBytes(byteBuf.Length).CopyTo(byteBuf, 0);
                            byte[] hashBuf = AHash.AHasher.GetHash(byteBuf, 0, byteBuf.Length - AHash.AHasher.HashLength(hash), hash);
                            if(hashBuf.Length == 0)
                            {
                                byteBuf[5] = 0;
                                Array.Resize<byte>(ref byteBuf, byteBuf.Length - AHash.AHasher.HashLength(hash));
                            }
                            else Array.Copy(hashBuf, 0, byteBuf, byteBuf.Length - hashBuf.Length, hashBuf.Length);


                            temp = BitConverter.GetBytes(byteBuf.Length);
                            temp.CopyTo(byteBuf, 0);
                            if (data.ID != lastSentID)
                            {
                                repeatTotal = 0;
                                lastSentID = data.ID;
                            }
                            SendPocket(byteBuf);
                            if (listOfTransData.Count != 0 && (data.Command == TypeOfPocket.Acknowledge || (data.Command == TypeOfPocket.Test && myType == "ATCPServer")))
                            {
                                lock (listOfTransData)
                                {
                                    listOfTransData.Remove(data);
                                    listOfTransData.TrimExcess();
                                }
                            }
                        }
                }
                    break;
            }
        }

        private void timeOutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timeOutTimer.Enabled = false;
            lock (listOfTransData)
            {
                if (listOfTransData.Count > 0)
                    SendData(listOfTransData[0]);
            }
        }
        
        protected virtual bool InitSocket()
        {
            return true;
        }

        protected virtual bool DeInitSocket()
        {
            return true;
        }
        
        public virtual bool Start()
        {
            return true;
        }
        public virtual bool Finish()
        {
            return true;
        }


        /// <summary>
        /// Метод для проверки полученного пакета данных: первые lHash байт хэша соответствуют последним lHash байтам пакета прибывшего.
        /// </summary>
        /// <param name="pocket">Пакет с данными прибывший с другого узла</param>
        /// <param name="lHash">длина хэш-функции</param>
        /// <returns></returns>
        protected bool CheckHashSumm(byte[] pocket, out short lHash)
        {
            if (hash != AHash.HashAlgoritm.ANone)
            {
                lHash = AHash.AHasher.HashLength(hash);
                byte[] computedHash = AHash.AHasher.GetHash(pocket, 0, pocket.Length - lHash, this.hash);
                if (computedHash.Length == lHash)
                {
                    byte[] hashTemp = new byte[lHash];
                    Array.Copy(pocket, pocket.Length - lHash, hashTemp, 0, lHash);
                    for (int i = 0; i < lHash; i++)
                        if (computedHash[i] != hashTemp[i])
                            return false;
                }
                else return true;
            }
            else lHash = 0;
            return true;
        }

        /// <summary>
        /// Метод выбирает IP-адреса по имени хоста, результаты записывает в List<IPAdress>
        /// </summary>
        /// <param name="host">Хост или IP-адрес</param>
        /// <returns></returns>
        protected static List<IPAddress> GetIPAddressList(string host)
        {
            string temp = "";
            IPAddress[] ipAddress = new IPAddress[0];
            List<IPAddress> list = new List<IPAddress>();
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                try
                {
                    ipAddress = Dns.GetHostAddresses(host);
                }
                catch (Exception e)
                {
                    String resultCode = Marshal.GetHRForException(e).ToString("X");
                    switch (resultCode)
                    {
                        case ("80004005"):
                            {
                                temp = "Имя или IP-адрес компьютера неизвестны или имеют недопустимый формат!";
                            }
                            break;
                        case ("80131502"):
                            {
                                temp = "Имя или IP-адрес компьютера имеет недопустимую длину!";
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                temp = "Сетевое подключение недоступно!";
            }
            if (temp.Length != 0) { MessageBox.Show(temp); }
            if (ipAddress.Length != 0)
            {
                list = new List<IPAddress>(ipAddress.Length);
                for (int i = 0; i < ipAddress.Length; i++)
                    list.Add(ipAddress[i]);
            }
            return list;
        }

        /// <summary>
        /// Метод для разархивирования данных, если пакет помечен флагом isZiped = true
        /// </summary>
        /// <param name="uncryptedbuf"></param>
        /// <param name="isZiped"></param>
        /// <returns></returns>
        protected static byte[] UnZipIfNeed(byte[] uncryptedbuf, bool isZiped)
        {
            byte[] data;
            if (isZiped)
                data = AZip.Ziper.UnZip(uncryptedbuf, 0, uncryptedbuf.Length);
            else
            {
                data = new byte[uncryptedbuf.Length];
                Array.Copy(uncryptedbuf, 0, data, 0, uncryptedbuf.Length);
            }
            return data;
        }




        /// <summary>
        /// Метод для расшифровывания буфферов
        /// </summary>
        /// <param name="pocket">Буфер пакета</param>
        /// <param name="lHash">Длина хэша</param>
        protected byte[] DecryptIfNeed(byte[] pocket, short lHash)
        {
            byte[] buf;
            byte[] temp;                    // Используется как буфер для зашифрованных данных
            if(pocket[6] != 0 && pocket[8] == (byte)TypeOfPocket.RijndaelKey && RSARemote != null) // Обнаружен зашифрованный ключ Rijndael, а провайдер по шифрованию RSA не равен null
            {
                temp = new byte[pocket.Length - 25 - lHash];
                Array.Copy(pocket, 25, temp, 0, temp.Length);
                buf = ACrypto.Crypter.RSADecrypt(temp, RSAOwner, false);
            }
            else if(pocket[6] != 0 && pocket[8] != (byte)TypeOfAcknowledge.NotValidID) // Обнаружен зашифрованный Rijndael-ом текст
            {
                temp = new byte[pocket.Length - 25 - lHash];
                Array.Copy(pocket, 25, temp, 0, temp.Length);
                ProtectedMemory.Unprotect(RMOwner.Key, MemoryProtectionScope.SameProcess);
                ProtectedMemory.Unprotect(RMOwner.IV, MemoryProtectionScope.SameProcess);
                buf = ACrypto.Crypter.RijndaelDecrypt(temp, RMOwner);
                ProtectedMemory.Protect(RMOwner.Key, MemoryProtectionScope.SameProcess);
                ProtectedMemory.Protect(RMOwner.IV, MemoryProtectionScope.SameProcess);
            }
            else
            {
                buf = new byte[pocket.Length - 25 - lHash];
                Array.Copy(pocket, 25, buf, 0, buf.Length);
            }
            return buf;
        }

        /// <summary>
        /// Метод для формирования данных пакета, содержащего открытый ключ RSA
        /// </summary>
        /// <returns></returns>
        protected byte[] ExportRSAKey()
        {
            CspParameters param = new CspParameters();
            param.KeyContainerName = myType + suid + " " + cuid;
            param.ProviderType = 1;
            param.KeyNumber = 1;
            RSAOwner = new RSACryptoServiceProvider(param);
            KeySizes[] keySizes = RSAOwner.LegalKeySizes;
            int keySize = 0;
            foreach (KeySizes key in keySizes)
            {
                if (key.MaxSize > keySize)
                    keySize = key.MaxSize;
            }
            RSAOwner.Dispose();
            RSAOwner = new RSACryptoServiceProvider(keySize, param);
            
            byte[] buffer = new byte[0];
            try
            {
                string result = RSAOwner.ToXmlString(false);
                buffer = Encoding.UTF8.GetBytes(result);
                return buffer;
            }
            catch (CryptographicException e)
            {
                string helpLink = e.HelpLink;
                Exception innerEx = e.InnerException;
                string inner = "";
                if (innerEx != null)
                {
                    inner = innerEx.ToString();
                }
                string message = e.Message;
                string source = e.Source;
                string stackTrace = e.StackTrace;
                MethodBase myMeth = e.TargetSite;
                string targerSite = myMeth.Name;
                string fullMessage = e.ToString();
                Exception baseEx = e.GetBaseException();
                string baseMessage = "";
                if (baseEx != null)
                {
                    baseMessage = baseEx.Message;
                }
                Console.WriteLine("Caught an expected exception:");
                Console.WriteLine(fullMessage);
                Console.WriteLine("\n");
                Console.WriteLine("Properties of the exception are as follows:");
                Console.WriteLine("Message: " + message);
                Console.WriteLine("Source: " + source);
                Console.WriteLine("Stack trace: " + stackTrace);
                Console.WriteLine("Help link: " + helpLink);
                Console.WriteLine("Target site's name: " + targerSite);
                Console.WriteLine("Base exception message: " + baseMessage);
                Console.WriteLine("Inner exception message: " + inner);
                return buffer;
            }
        }

        /// <summary>
        /// Метод для приёма открытого ключа RSA
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="sourceIndex"></param>
        /// <param name="length"></param>
        private void ImportRSAKey(byte[] buf, int sourceIndex, int length)
        {
            string rsaKey = Encoding.UTF8.GetString(buf, sourceIndex, length);
            RSARemote = new RSACryptoServiceProvider();
            RSARemote.FromXmlString(rsaKey);
        }

        /// <summary>
        /// Метод для формирования Rijnadel ключей
        /// </summary>
        /// <returns></returns>
        private byte[] ExportRijndaelKeys()
        {
            RMOwner = new RijndaelManaged();
            byte[] buffer = new byte[RMOwner.Key.Length + RMOwner.IV.Length + 8];
            int targerIndex = 0;
            byte[] temp = BitConverter.GetBytes(RMOwner.Key.Length);
            Array.Copy(temp, 0, buffer, targerIndex, temp.Length);
            targerIndex += temp.Length;
            Array.Copy(RMOwner.Key, 0, buffer, targerIndex, RMOwner.Key.Length);
            targerIndex += RMOwner.Key.Length;
            ProtectedMemory.Protect(RMOwner.Key, MemoryProtectionScope.SameProcess);
            temp = BitConverter.GetBytes(RMOwner.IV.Length);
            Array.Copy(temp, 0, buffer, targerIndex, temp.Length);
            targerIndex += temp.Length;
            Array.Copy(RMOwner.IV, 0, buffer, targerIndex, RMOwner.IV.Length);
            targerIndex += RMOwner.IV.Length;
            ProtectedMemory.Protect(RMOwner.IV, MemoryProtectionScope.SameProcess);
            return buffer;
        }

        /// <summary>
        /// Метод для приёма и десериализации Rijndael ключей
        /// </summary>
        /// <param name="key"></param>
        /// <param name="sourceIndex"></param>
        private void ImportRijndaelKeys(byte[] key, int sourceIndex)
        {
            RMRemote = new RijndaelManaged();
            int lOffset = sourceIndex;
            int length = BitConverter.ToInt32(key, lOffset);
            lOffset += 4;
            RMRemote.KeySize = length * 8;
            byte[] buffer = new byte[length];
            Array.Copy(key, lOffset, buffer, 0, length);
            lOffset += length;
            RMRemote.Key = buffer;
            ProtectedMemory.Protect(RMRemote.Key, MemoryProtectionScope.SameProcess);
            buffer = null;
            length = BitConverter.ToInt32(key, lOffset);
            lOffset += 4;
            buffer = new byte[length];
            Array.Copy(key, lOffset, buffer, 0, length);
            lOffset += length;
            RMRemote.IV = buffer;
            ProtectedMemory.Protect(RMRemote.IV, MemoryProtectionScope.SameProcess);
            buffer = null;
        }

        /// <summary>
        /// Метод очистки сокета
        /// </summary>
        protected virtual void DeInitAll()
        {
            repeatTotal = 0;
            listOfTransData.Clear();
            listOfTransData.TrimExcess();
            timeOutTimer.Enabled = false;
            if (WorkingStream != null)
            {
                WorkingStream.Close();
                WorkingStream.Dispose();
                WorkingStream = null;
            }
            if (remoteSock != null)
            {
                remoteSock.Close();
                remoteSock = null;
            }
            if (RSAOwner != null)
            {
                RSAOwner.Clear();
                RSAOwner.Dispose();
                RSAOwner = null;
            }
            if (RSARemote != null)
            {
                RSARemote.Clear();
                RSARemote.Dispose();
                RSARemote = null;
            }
            tempState = null;
        }
        #endregion End of Methods

        #region IDisposable members
        /// <summary>
        /// Родной метод IDisposable 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Метод для освобождения ресурсов от данного сокета
        /// </summary>
        /// <param name="disposing">Флаг, указывающий на необходимость уничтожения ресурсов</param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    timeOutTimer.Dispose();
                    if (RSAOwner != null) 
                        RSAOwner.Dispose(); 
                    RSAOwner = null;
                    if (RSARemote != null) 
                        RSARemote.Dispose(); 
                    RSARemote = null;
                    if (RMOwner != null)
                        RMOwner.Dispose();
                    RSARemote = null;
                    if (RMRemote != null) 
                        RMRemote.Dispose(); 
                    RMRemote = null;
                    if (remoteSock != null) 
                        remoteSock.Close(); 
                    remoteSock = null;
                    if (WorkingStream != null)
                    {
                        WorkingStream.Close();
                        WorkingStream.Dispose();
                    }
                    WorkingStream = null;
                }
                disposed = true;
            }
        }
        #endregion End of IDisposable members


        #region Work with events
        /// <summary>
        /// Событие для отправки данных одному из наследуемых сокетов.
        /// </summary>
        private EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Событие для отправки данных сокетам, участвующим в коммуникации.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> OnDataReceived
        {
            
                add
                {
                    EventHandler<DataReceivedEventArgs> prevHandler;
                    EventHandler<DataReceivedEventArgs> newHandler;

                    do
                    {
                        prevHandler = this.DataReceived;
                        newHandler =
                            (EventHandler<DataReceivedEventArgs>)
                            Delegate.Combine(prevHandler, value);
                    } while (prevHandler !=
                    System.Threading.Interlocked.CompareExchange(
                        ref this.DataReceived, newHandler, prevHandler));
            
            }
                remove
                {
                    EventHandler<DataReceivedEventArgs> prevHandler;
                    EventHandler<DataReceivedEventArgs> newHandler;

                    do
                    {
                        prevHandler = this.DataReceived;
                        newHandler =
                            (EventHandler<DataReceivedEventArgs>)
                            Delegate.Remove(prevHandler, value);
                    } while (prevHandler !=
                    System.Threading.Interlocked.CompareExchange(
                        ref this.DataReceived, newHandler, prevHandler));
                }
            }

        /// <summary>
        /// Событие для отправки пакетов одному из сокетов, участвующих в коммуникации.
        /// </summary>
        private EventHandler<ConnectionRequestEventArgs> ConnectionRequest;

        /// <summary>
        /// Событие для отправки пакетов сокетам, участвующим в комуникации.
        /// </summary>
        public event EventHandler<ConnectionRequestEventArgs> OnConnectionRequest
        {
            
            
                add
                {
                    EventHandler<ConnectionRequestEventArgs> prevHandler;
                    EventHandler<ConnectionRequestEventArgs> newHandler;

                    do
                    {
                        prevHandler = this.ConnectionRequest;
                        newHandler =
                            (EventHandler<ConnectionRequestEventArgs>)
                            Delegate.Combine(prevHandler, value);

                    } while (prevHandler !=
                    System.Threading.Interlocked.CompareExchange(
                        ref this.ConnectionRequest, newHandler, prevHandler));
                
            }
                remove
                {
                    EventHandler<ConnectionRequestEventArgs> prevHandler;
                    EventHandler<ConnectionRequestEventArgs> newHandler;

                    do
                    {
                        prevHandler = this.ConnectionRequest;
                        newHandler =
                            (EventHandler<ConnectionRequestEventArgs>)
                            Delegate.Remove(prevHandler, value);
                    } while (prevHandler !=
                    System.Threading.Interlocked.CompareExchange(
                        ref this.ConnectionRequest, newHandler, prevHandler));
                }
            }
        #endregion End of Work with events


        #region Structures
        /// <summary>
        /// Структура для хранения информации об отправляемых данных.
        /// </summary>
        protected struct TransData
        {
            Guid id;
            /// <summary>
            /// id отправляемого пакета
            /// </summary>
            public Guid ID
            {
                get { return this.id; }
                set { this.id = value; }
            }
            byte[] buf;
            /// <summary>
            /// Буфер с данными отправляемого пакета.
            /// </summary>
            public byte[] Buf
            {
                get { return this.buf; }
                set { this.buf = value; }
            }
            TypeOfPocket command;
            /// <summary>
            /// Команда отправляемого пакета.
            /// </summary>
            public TypeOfPocket Command
            {
                get { return this.command; }
                set { this.command = value; }
            }
        }

        #region Variables for reading and writing
        /// <summary>
        /// Структура для чтения и записи пакетов, типа рассинхронизации и прочих удобств, происходящих в процессе писания и чтения
        /// из сетевого потока.
        /// </summary>
        public class ReadWriteState
        {
            private NetworkStream workingStream;
            /// <summary>
            /// Сетевой поток возникший из сессии TCP-сокета.
            /// </summary>
            public NetworkStream WorkingStream
            {
                get { return workingStream; }
            }
            private byte[] readBuffer;
            /// <summary>
            /// Буфер для принимаемых данных.
            /// </summary>
            public byte[] ReadBuffer
            {
                get { return readBuffer; }
                set { readBuffer = value; }
            }
            private int countReadBytes = 0;
            /// <summary>
            /// Свойство для управления чтением, управляет длинной массива принимаемых данных
            /// </summary>
            public int CountReadBytes
            {
                set 
                { 
                    countReadBytes = value; 
                    if (countReadBytes > 0)
                        Array.Resize(ref readBuffer, countReadBytes); 
                    else 
                        readBuffer = new byte[0]; 
                }
            }
            private byte[] writeBuffer = new byte[0];       // Буфер передаваемых данных
            /// <summary>
            /// Свойство для чтения письменного буфера
            /// </summary>
            public byte[] WriteBuffer
            {
                get { return writeBuffer; }
            }
            private int countWriteBytes = 0;
            /// <summary>
            /// Свойство для управления записью
            /// </summary>
            public int CountWriteBytes
            {
                set
                {
                    countWriteBytes = value;
                    Array.Resize(ref writeBuffer, countWriteBytes);
                }
            }
            private TcpClient remoteSock;                                   // Сокет для определения локального и удалённого IP-адреса
            /// <summary>
            /// TCP-клиент, для определения IP-адресов
            /// </summary>
            public TcpClient RemoteSock
            {
                get { return remoteSock; }
            }
            /// <summary>
            /// Конструктор структуры ReadWriteState
            /// </summary>
            /// <param name="workingStream"></param>
            /// <param name="Buffer"></param>
            /// <param name="remoteSock"></param>
            /// <param name="forRead"></param>
            public ReadWriteState(NetworkStream workingStream, byte[] Buffer, TcpClient remoteSock, bool forRead)
            {
                this.workingStream = workingStream;
                if (forRead)
                    readBuffer = Buffer;
                else
                    writeBuffer = Buffer;
                this.remoteSock = remoteSock;
            }
        }
        #endregion End of Variables for reading and writing
        #endregion End of Structures

    }
}
