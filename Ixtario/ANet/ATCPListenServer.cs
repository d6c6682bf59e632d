using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;

namespace Ixtario.ANet
{
    /// <summary>
    /// Серверный класс, способный слушать и обрабатывать сетевую информацию на различных портах и IP-адресах
    /// </summary>
    public class ATCPListenServer : ATCPSocket
    {
        /// <summary>
        /// An empty list means every remote address is accepted.
        /// </summary>
        private List<IPAddress> allowRemoteIP = new List<IPAddress>();//Список разрешённых IP-удалённых точек
        private List<TcpListener> ListenSock = new List<TcpListener>();//Список прослушивающих сокетов
        private bool isListen;//Включен ли режим прослушивания
        /// <summary>
        /// Деструктор класса
        /// </summary>
        ~ATCPListenServer()
        {
            //Деинициализируем все прослушивающие сокеты
            foreach (TcpListener T in ListenSock) T.Stop();
            Dispose();//Освобождаем остальные ресурсы
        }
        /// <summary>
        /// Метод инициализации серверного сокета
        /// </summary>
        protected override bool InitSocket()
        {
            try
            {
                //Если не задно ни одного местного адреса, то их добавляем по умолчанию
                if (localIP.Count == 0)
                {
                    // With no listen addresses set, it listens on every IPv4 and IPv6 interface at
                    // localPort.
                    AddListenHost(IPAddress.Any.ToString(), localPort);
                    AddListenHost(IPAddress.IPv6Any.ToString(), localPort);
                }
                // Still empty only if both default addresses failed to add.
                if (localIP.Count != 0)//Если адреса есть, то будем инициализировать
                {
                    // Old listeners are stopped before new ones are built so the same endpoint is
                    // not bound twice.
                    DeInitSocket();//Деинициализируем старый сокет
                    //Перебираем все заданные IP из списка локальных IP
                    for (int I = 0; I < localIP.Count; I++)
                        try { ListenSock.Add(new TcpListener(localIP[I])); }//TCP-прослушиватель
                        catch (Exception ex) { Console.WriteLine("Ошибка в InitSocket:" + ex.Message); }
                    // Returns true even if some listeners failed to build; the failed endpoints
                    // are logged and skipped.
                    return true;//Сообщаем клиентской части программы о том, что всё хорошо
                }
                else return false;//Сообщаем клиентской части программы о том, что местных IP адресов нет, инициализировать нечего
            }
            catch { return false; }//Сообщаем клиентской части программы о том, что всё плохо
        }
        /// <summary>
        /// Метод деинициализации серверного сокета
        /// </summary>
        protected override bool DeInitSocket()
        {
            try
            {
                //Деинициализируем TCP-прослушиватели
                for (int I = 0; I < ListenSock.Count; I++) ListenSock[I].Stop();
                ListenSock.Clear(); ListenSock.TrimExcess();
                return true;//Сообщаем клиентской части программы о том, что всё хорошо
            }
            catch { return false; }//Сообщаем клиентской части программы о том, что всё плохо
        }
        /// <summary>
        /// Метод, который позволяет начать работу сервера
        /// </summary>
        public override bool Start()
        {
            isNeedStop = false;
            try
            {
                if (InitSocket())//Инициализируем сокет
                {
                    // One accept loop runs per listener. localPort and localHost end up holding
                    // the last listener's endpoint.
                    for(int I = 0; I < ListenSock.Count; I++)
                    {
                        ListenSock[I].Start();//Запускаем прослушивание сокетов
                        IPEndPoint CurrLocalIP = (IPEndPoint)ListenSock[I].LocalEndpoint;
                        localPort = CurrLocalIP.Port; localHost = CurrLocalIP.Address.ToString();
                        //Запуск асинхронного сокета прослушивания
                        ListenSock[I].BeginAcceptTcpClient(new AsyncCallback(AcceptTcpClientCallback), ListenSock[I]);
                    }
                    isListen = true;//Устанавливаем признак того, что сервер работает
                }
            }
            catch { isListen = false; }//Устанавливаем признак того, что сервер не работает
            // An exception partway through leaves the listeners already started running while this
            // returns false.
            return isListen;//Сообщаем клиентской части программы о результате
        }
        /// <summary>
        /// Метод, который позволяет прекратить работу сервера
        /// </summary>
        public override bool Finish()
        {
            try
            {
                isNeedStop = true;//Задаём сигнал остановки подпрограммам
                DeInitSocket();//Деинициализируем серверный сокет
                isListen = false;//Устанавливаем признак того, что сервер не работает
            }
            catch { isListen = true; }//Устанавливаем признак того, что сервер работает
            // Returns true when listening has stopped.
            return !isListen;//Сообщаем клиентской части программы о результате
        }
        /// <summary>
        /// Обработчик события ожидания входящего подключения
        /// </summary>
        /// <param name="ar">Состояние асинхронной операции</param>
        private void AcceptTcpClientCallback(IAsyncResult ar)
        {
            try
            {
                TcpListener lisenSock = (TcpListener)ar.AsyncState;
                // The listener is found by address and port, not by reference, so a listener
                // rebuilt on the same endpoint is still matched.
                int index = ListenSock.FindIndex(x =>
                    ((IPEndPoint)x.LocalEndpoint).Address.ToString() == ((IPEndPoint)lisenSock.LocalEndpoint).Address.ToString() &&
                    ((IPEndPoint)x.LocalEndpoint).Port == ((IPEndPoint)lisenSock.LocalEndpoint).Port);
                // EndAcceptTcpClient completes the pending accept result; the listener keeps running
                // so pending connections stay in its backlog.
                TcpClient remoteSock = lisenSock.EndAcceptTcpClient(ar);
                IPEndPoint remoteEP = (IPEndPoint)remoteSock.Client.RemoteEndPoint;
                // Addresses are compared as text, so an IPv4-mapped IPv6 address will not match
                // its plain IPv4 form.
                bool allowRemoteIp = true;
                //Если список разрешённых к подключению к серверу IP задан
                if (allowRemoteIP.Count > 0)
                {
                    allowRemoteIp = false;
                    for (int I = 0; I < allowRemoteIP.Count; I++)//Поиск соответствий IP в списке
                        if (allowRemoteIP[I].ToString() == remoteEP.Address.ToString()) { allowRemoteIp = true; break; }
                }
                remoteSock.NoDelay = true;
                NetworkStream stream = remoteSock.GetStream();//Получаем сетевой поток
                // A 5 s write timeout keeps one stalled client from blocking sends from the
                // server.
                stream.WriteTimeout = 5000;
                byte[] buffer = new byte[remoteSock.ReceiveBufferSize];
                // A failure here is only logged, so listening still resumes below.
                try
                {
                    //Если IP-адрес соответствует одному из разрешённых IP-адресов, то начинаем получение
                    if (allowRemoteIp) stream.BeginRead(buffer, 0, buffer.Length,
                        new AsyncCallback(ReadCallBack), new ReadWriteState(stream, buffer, remoteSock, true));
                    //Иначе посылаем пакет с сообщением невалидности, и закрываем соединение
                    else { this.remoteSock = remoteSock; WorkingStream = stream; SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidIP)); remoteSock.Close(); remoteSock = null; }
                }
                catch(Exception ex) { Console.WriteLine("Ошибка в AcceptTcpClientCallback:" + ex.Message); }
                // If the listener was not found in the list (removed meanwhile), accepting on it
                // ends here.
                if(index >= 0)
                {
                    ListenSock[index].Start();//Запускаем прослушивание сокетов
                    //Запуск асинхронного сокета прослушивания
                    ListenSock[index].BeginAcceptTcpClient(new AsyncCallback(AcceptTcpClientCallback), ListenSock[index]);
                }
            }
            catch(Exception ex) { Console.WriteLine("Ошибка в AcceptTcpClientCallback:" + ex.Message); }
        }
        /// <summary>
        /// Метод обратного вызова чтении данных из удалённого сервера
        /// </summary>
        /// <param name="ar">Состояние</param>
        protected override void ReadCallBack(IAsyncResult ar)
        {
            // The state and the packet buffers are shared fields, so reads on several connections
            // are handled one at a time.
            lock (pockets)
            {
                tempState = (ReadWriteState)ar.AsyncState;//Получаем временное хранилище состояния
                int ReadBytes = 0;//Инициализируем количество считанных байт
                // A failed EndRead is handled like a closed connection: zero bytes, no processing.
                try { ReadBytes = tempState.WorkingStream.EndRead(ar); lastPocketTime = DateTime.Now; }//Закончено чтение
                catch { }
                if (ReadBytes > 0)//Если были считаны какие-либо данные
                {
                    // One read may hold several whole packets, so the loop keeps extracting until no
                    // complete packet is left.
                    while(true)
                    {
                        tempState.CountReadBytes = ReadBytes;//Запоминаем количество считанных байт
                        pockets.Add(tempState.ReadBuffer);//Добавляем новый пакет
                        ReadBytes = 0;//Обнуление количества считанных байт
                        pocket = GetPocket();
                        if (pocket.Length > 0)//Если в списке есть сведения
                        {
                            FillPocket(pocket);
                            // A packet is handled only once the bytes gathered equal the declared
                            // length and both are positive; otherwise the loop waits for more data.
                            if ((pocketLength == pocketSeek) && (pocketLength > 0) && (pocketSeek > 0))//Если эти списки содержат полезные сведения
                            {
                                remoteSock = tempState.RemoteSock;
                                DataProcessing(pocket, tempState.RemoteSock, tempState.WorkingStream);
                                pocketSeek = 0; pocketLength = 0; pocket = null;
                            }
                            else break;
                        }
                        else break;
                    }
                }
            }
        }
        /// <summary>
        /// Возвращает количество разрешённых к подключению IP-адресов
        /// </summary>
        public int CountAllowHosts { get { return allowRemoteIP.Count; } }
        /// <summary>
        /// Очищает список разрешённых к подключениям адресов
        /// </summary>
        public void ClearAllowRemoteHosts() { allowRemoteIP.Clear(); allowRemoteIP.TrimExcess(); }
        /// <summary>
        /// Очищает список прослушиваемых адресов
        /// </summary>
        public void ClearListenHosts() { Finish(); localIP.Clear(); localIP.TrimExcess(); }
        /// <summary>
        /// Удаляет заданный IP из списка прослушиваемых
        /// </summary>
        public void DeleteListenHost(String host)
        {
            try
            {
                // Host names are resolved with DNS, so every address of the host is removed, not
                // just one.
                IPAddress[] ips = Dns.GetHostAddresses(host);
                foreach (IPAddress curip in ips)
                {
                    // Matching is by address only, so one match removes one endpoint and its
                    // listener whatever the port.
                    IPEndPoint List_curE = localIP.Find(bk => bk.Address.ToString() == curip.ToString());
                    if (List_curE != null)
                    {
                        TcpListener SockLocalPoint = ListenSock.Find(bk => ((IPEndPoint)bk.LocalEndpoint).Address.ToString() == curip.ToString());
                        if (SockLocalPoint != null) { SockLocalPoint.Stop(); ListenSock.Remove(SockLocalPoint); }
                        localIP.Remove(List_curE);
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine("Ошибка в DeleteListenHost:" + ex.Message); }
        }
        /// <summary>
        /// Удаляет заданный IP из списка разрешённых
        /// </summary>
        public void DeleteAllowRemoteHost(String host)
        {
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(host);
                foreach (IPAddress curip in ips)
                {
                    IPAddress List_curEP = allowRemoteIP.Find(bk => bk.ToString() == curip.ToString());
                    if (List_curEP != null) allowRemoteIP.Remove(List_curEP);
                }
            }
            catch (Exception ex) { Console.WriteLine("Ошибка в DeleteAllowRemoteHost:" + ex.Message); }
        }
        /// <summary>
        /// Добавляет заданный IP в список валидных к подключению
        /// </summary>
        public void AddAllowRemoteHost(String host)
        {
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(host);
                foreach (IPAddress curip in ips)
                {
                    // Duplicates are skipped by comparing text forms, so adding a host twice
                    // changes nothing.
                    IPAddress List_curEP = allowRemoteIP.Find(bk => bk.ToString() == curip.ToString());
                    if (List_curEP == null) allowRemoteIP.Add(curip);
                }
            }
            catch(Exception ex) { Console.WriteLine("Ошибка в AddAllowRemoteHost:" + ex.Message); }
        }
        /// <summary>
        /// Добавляет ряд заданных IP в список валидных к подключению
        /// </summary>
        public void AddAllowRemoteHosts(DataTable source)
        {
            // Reads only the first column of each row as a host name or address.
            if (source.Rows.Count != 0) { foreach (DataRow DR in source.Rows) AddAllowRemoteHost(Convert.ToString(DR[0])); }
        }
        /// <summary>
        /// Способен задать и вернуть IP-адреса локальной точки подключения
        /// </summary>
        public List<IPEndPoint> LocalHost { get { return localIP; } }
        /// <summary>
        /// Добавляет в список прослушиваемых IP-адресов
        /// </summary>
        public void AddListenHosts(DataTable source)
        {
            // Column 0 is the host and column 1 the port; a non-numeric port throws out of this
            // method.
            if (source.Rows.Count != 0) { foreach (DataRow DR in source.Rows) AddListenHost(Convert.ToString(DR[0]), Convert.ToInt32(DR[1])); }
        }
        /// <summary>
        /// Добавляет в список прослушиваемых IP-адресов
        /// </summary>
        public void AddListenHost(String host, int port)
        {
            // An empty or whitespace host means this machine's own name, so every local address is
            // listened on.
            if (String.IsNullOrEmpty(host) || String.IsNullOrWhiteSpace(host)) host = Dns.GetHostName();
            // Invalid ports are ignored without error.
            if (port > 0 && port < 65536)
            {
                List<IPAddress> ips = GetIPAddressList(host);
                if(ips.Count > 0)
                {
                    foreach (IPAddress ip in ips)
                    {
                        // An address and port pair is added only once, so the same port can appear
                        // on several addresses.
                        bool exists = localIP.Exists(bk => { if (bk.Address.ToString() == ip.ToString() && bk.Port == port) return true; else return false; });
                        if (!exists) localIP.Add(new IPEndPoint(ip, port));
                    }
                }
            }
        }
        /// <summary>
        /// Возвращает признак того, работает ли данный сервер сейчас… Или нет
        /// </summary>
        public bool IsListen { get { return isListen; } }
    }
}
