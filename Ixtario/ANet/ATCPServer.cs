using System;
using System.Net.Sockets;
using System.Net;

namespace Ixtario.ANet
{
    /// <summary>
    /// Серверный класс
    /// </summary>
    public class ATCPServer : ATCPSocket
    {
        /// <summary>
        /// Индефикатор экземпляра сервера, нужен для связи с ГУИ
        /// </summary>
        public int  IDInstance;
        /// <summary>
        /// Событие изменения состояния соединения
        /// </summary>
        public event EventHandler<EventArgs> OnConnectionStateChange;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="RemoteSock">Сокет клиентского компьютера</param>
        /// <param name="WorkingStream">Сетевой поток</param>
        /// <param name="suid">Служебный номер сервера</param>
        /// <param name="cuid">Служебный номер клиента</param>
        /// <param name="isZip">Включена ли компрессия</param>
        /// <param name="isCrypto">Включено ли шифрование</param>
        /// <param name="hash">Используемый алгоритм хеширования</param>
        /// <param name="id">Индефикатор экземпляра сервера</param>
        public ATCPServer(TcpClient RemoteSock, NetworkStream WorkingStream, int suid, int cuid, bool isZip, bool isCrypto, AlgoritmHash hash, int id)
        {
            // Accepted-connection constructor: any failure in setup, the greeting or starting the
            // read falls through to Finish, so a half-built instance releases its socket instead
            // of staying open.
            try
            {
                IDInstance = id;
                this.cuid = cuid;
                this.suid = suid;
                this.isZip = isZip;
                this.isCrypto = isCrypto;
                // The public AlgoritmHash value is cast through int into AHash.HashAlgoritm, so
                // both enums must keep matching numeric values.
                this.hash = (AHash.HashAlgoritm)(int)hash;
                remoteSock = RemoteSock; this.WorkingStream = WorkingStream;
                //Запоминаются сведения о локальной точке подключения
                IPEndPoint localEP = (IPEndPoint)RemoteSock.Client.LocalEndPoint;
                // Endpoints are cached as strings and ports before any traffic, so they stay
                // readable after the socket is closed.
                localPort = localEP.Port; localHost = localEP.Address.ToString();
                //Запоминаются сведения об удалённой точке подключения
                IPEndPoint remoteEP = (IPEndPoint)RemoteSock.Client.RemoteEndPoint;
                remoteport = remoteEP.Port; remoteHost = remoteEP.Address.ToString();
                //Отправляем клиенту подтверждение о приёме запроса от него на подключение
                SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.GreetingYes));
                //Инициализируем буфер и временное хранилище состояния при чтении
                ReadBuffer = new byte[remoteSock.ReceiveBufferSize];
                // The buffer is sized from the socket's ReceiveBufferSize, so a single read never
                // asks for more than that socket buffers.
                tempState = new ReadWriteState(WorkingStream, ReadBuffer, remoteSock, true);
                //Запускаем асинхронное чтение потока, передаём в него буфер и временное хранилище состояния
                WorkingStream.BeginRead(ReadBuffer, 0, ReadBuffer.Length, new AsyncCallback(ReadCallBack), tempState);
            }
            catch (Exception ex)
            {
                // Errors go only to the console; the caller gets no exception and learns of the
                // failure through OnConnectionStateChange raised by Finish.
                System.Console.WriteLine("Ошибка в ATCPServer:" + ex.Message);
                Finish();
            }
        }
        
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="id">Индефикатор экземпляра сервера</param>
        /// <param name="suid">Служебный номер сервера</param>
        /// <param name="cuid">Служебный номер клиента</param>
        public ATCPServer(int id, int suid, int cuid)
        {
            // This constructor only stores identifiers; it opens no socket and starts no read.
            try { IDInstance = id; this.cuid = cuid; this.suid = suid; }
            catch (Exception ex) { System.Console.WriteLine("Ошибка в ATCPServer:" + ex.Message); }
        }
        
        /// <summary>
        /// Метод, который позволяет прекратить обработку соединения
        /// </summary>
        public override bool Finish()
        {
            try
            {
                // The stop flag is raised before teardown so code running in callbacks sees it
                // while the socket is being released.
                isNeedStop = true;//Задаём сигнал остановки подпрограммам
                DeInitSocket();//Деинициализируем сокет
                return true;
            }
            catch { return false; }//Возвращаем результат выполнения
        }
        /// <summary>
        /// Инициализация сокета
        /// </summary>
        protected override bool InitSocket()
        {
            try
            {
                // Any previous socket is released first, so calling this again never leaves two
                // sockets alive.
                DeInitSocket();//Деинициализируем старый сокет
                remoteSock = new TcpClient();
                remoteSock.NoDelay = true;
                return true;//Возвращаем результат выполнения
            }
            catch { return false; }//Возвращаем результат выполнения
        }
        /// <summary>
        /// Деинициализация сокета
        /// </summary>
        protected override bool DeInitSocket()
        {
            try
            {
                // OnConnectionStateChange fires after the fields are cleared, so handlers already
                // see the disconnected state.
                DeInitAll();//Деинициализируем все поля класса
                //Если задано событие изменения состояние соединения, то вызываем его
                if (OnConnectionStateChange != null) OnConnectionStateChange(this, new EventArgs());
                return true;
            }
            catch { return false; }//Возвращаем результат выполнения
        }
        /// <summary>
        /// Локальный порт
        /// </summary>
        public int LocalPort
        {
            get { return localPort; }
            // Out-of-range values (0 or below, above 65535) and repeats of the current value are
            // ignored without error.
            set { if ((localPort != value) && (value > 0) && (value < 65536)) localPort = value; }
        }
    }
}
