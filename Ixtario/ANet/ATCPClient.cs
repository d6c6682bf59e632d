using System;
using System.Net;
using System.Net.Sockets;
using System.Timers;

namespace Ixtario.ANet
{
    /// <summary>
    /// Клиентский класс
    /// </summary>
    public class ATCPClient : ATCPSocket
    {
        /// <summary>
        /// Keep-alive timer: each tick sends a Test packet and counts it as lost until the count is
        /// reset.
        /// </summary>
        private Timer testTimer;//Таймер провепи соединения с сервером
        /// <summary>
        /// In milliseconds; the TestTime setter keeps it between 15000 and 240000.
        /// </summary>
        private int testTime = 15000;//Время таймера провепи соединения с сервером
        /// <summary>
        /// With the default of 10, the client restarts on the eleventh tick, after about 165 s at
        /// the 15 s interval.
        /// </summary>
        private int testLostMax = 10;//Количество пакетов подтовреждения соединения, потеря которых не отрубает клиента

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ATCPClient()
        {
            //Создаём таймер проверки соединения с сервером
            testTimer = new Timer(testTime);
            //Устанавливаем, что он должен зацикливаться, а не срабатывать единожды
            testTimer.AutoReset = true;
            //Привязываем его обработчик
            testTimer.Elapsed += new ElapsedEventHandler(testTimer_Elapsed);
        }

        /// <summary>
        /// Деструктор класса
        /// </summary>
        ~ATCPClient()
        {
            // The finalizer touches the managed timer, so it relies on the timer not having been
            // collected first.
            testTimer.Dispose();//Освобождаем ресурсы таймера
            Dispose();//Вызываем освобождение остальных ресурсов
        }
        /// <summary>
        /// Время таймера провепи соединения с сервером
        /// </summary>
        public int TestTime
        {
            get { return testTime; }
            set
            {
                // Values outside 15 s to 4 min are ignored. Any accepted change also enables the
                // timer, even when not connected.
                if ((testTime != value) && (value <= 240000) && (value >= 15000))
                {
                    testTime = value;//Замена хранимого значения
                    testTimer.Interval = testTime;//Изменение таймера
                    testTimer.Enabled = true;//Запуск таймера
                }
            }
        }
        /// <summary>
        /// Локальный порт
        /// </summary>
        public int LocalPort
        {
            get { return localPort; }
            set { if ((localPort != value) && (value > 0) && (value < 65536)) localPort = value; }
        }
        /// <summary>
        /// Количество пакетов подтовреждения соединения, потеря которых не отрубает клиента
        /// </summary>
        public int TestLostMax
        {
            get { return testLostMax; }
            // Only 10 to 60 is accepted; other values are ignored without error.
            set { if ((testLostMax != value) && (value > 9) && (value < 61)) testLostMax = value; }
        }
        /// <summary>
        /// Событие изменения состояния соединения
        /// </summary>
        public event EventHandler<EventArgs> OnConnectionStateChange;
        /// <summary>
        /// Метод, который позволяет начать работу клиента
        /// </summary>
        public override bool Start()
        {
            // The stop flag is cleared before connecting so the new session's callbacks are not
            // stopped at once.
            isNeedStop = false;
            try
            {
                // InitSocket calls DeInitSocket, so a start also raises OnConnectionStateChange
                // and resets the lost-test count.
                if (InitSocket())//Инициализируем сокет
                {
                    //Законнекчиваемся к серверу
                    remoteSock.BeginConnect(
                    Dns.GetHostAddresses(remoteHost),//Преобразовываем хост в IP-адреса
                    remoteport,//Порт к которому производим подключение
                    new AsyncCallback(ConnectCallback),//Обработчик подключения
                    remoteSock);//Объект, при событии которого запускается обработчик
                    // True only means the connect was started; the result arrives later in
                    // ConnectCallback.
                    return true;//Сообщаем клиентской части программы о том, что всё хорошо
                }
                else return false;//Сообщаем клиентской части программы о том, что всё плохо
            }
            catch { return false; }//Сообщаем клиентской части программы о том, что всё плохо
        }
        /// <summary>
        /// Метод, который позволяет прекратить работу клиента
        /// </summary>
        public override bool Finish()
        {
            try
            {
                isNeedStop = true;//Задаём сигнал остановки подпрограммам
                DeInitSocket();//Деинициализируем сокет
                return true;//Сообщаем клиентской части программы о том, что всё хорошо
            }
            catch { return false; }//Сообщаем клиентской части программы о том, что всё плохо
        }
        /// <summary>
        /// Инициализация сокета
        /// </summary>
        protected override bool InitSocket()
        {
            try
            {
                DeInitSocket();//Деинициализируем старый сокет
                remoteSock = new TcpClient();
                remoteSock.NoDelay = true;
                return true;//Сообщаем программе о том, что всё хорошо
            }
            catch { return false; }//Сообщаем программе о том, что всё плохо
        }
        /// <summary>
        /// Деинициализация сокета
        /// </summary>
        protected override bool DeInitSocket()
        {
            try
            {
                // The timer is stopped before the fields are cleared so a tick cannot send on a
                // socket being torn down.
                testTimer.Enabled = false;//Отключаем таймер.
                DeInitAll();//Деинициализируем все поля класса
                //Если задано событие изменения состояние соединения, то вызываем его
                if (OnConnectionStateChange != null) OnConnectionStateChange(this, new EventArgs());
                // The reset happens after the state event, so handlers still see the old lost
                // count.
                lostTestCount = 0;//Обнуляем счётчик потерянных пакетов теста связи с сервером
                return true;//Сообщаем программе о том, что всё хорошо
            }
            catch { return false; }//Сообщаем программе о том, что всё плохо
        }
        /// <summary>
        /// Метод обратного вызова при подключении к серверу
        /// </summary>
        /// <param name="ar">Состояние</param>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The socket is taken from AsyncState, so the result belongs to the socket the
                // connect was started on.
                remoteSock = (TcpClient)ar.AsyncState;
                remoteSock.EndConnect(ar);//Заканчиваем подключение
                WorkingStream = remoteSock.GetStream();//Получаем сетевой поток
                // A 5 s write timeout keeps a stalled server from blocking SendData forever.
                WorkingStream.WriteTimeout = 5000;
                //Запоминаем адрес и порт локальной точки подключения
                IPEndPoint localEP = (IPEndPoint)remoteSock.Client.LocalEndPoint;
                localPort = localEP.Port; localHost = localEP.Address.ToString();
                //Если задано событие изменения состояние соединения, то вызываем его
                if (OnConnectionStateChange != null) OnConnectionStateChange(this, new EventArgs());
                //Отправляем серверу пакет запроса на подключение
                Random rnd = new Random();
                int fff = rnd.Next(0, 255);
                // The greeting carries one random byte from 0 to 254; Next's upper bound is
                // exclusive.
                SendData(CreatePocket(TypeOfPocket.Greeting, new byte[] { Convert.ToByte(fff) }));
                //Инициализируем буфер и временное хранилище состояния при чтении
                ReadBuffer = new byte[remoteSock.ReceiveBufferSize];
                tempState = new ReadWriteState(WorkingStream, ReadBuffer, remoteSock, true);
                //Запускаем асинхронное чтение потока, передаём в него буфер и временное хранилище состояния
                WorkingStream.BeginRead(ReadBuffer, 0, ReadBuffer.Length, new AsyncCallback(ReadCallBack), tempState);
                // The timer starts only after the greeting is sent and reading has begun, so tests
                // never come before the greeting.
                testTimer.Enabled = true;//Запускаем таймер проверки соединения с сервером
            }
            catch { Restart(); }//Пытаемся выполнить перезапуск клиента
        }
        /// <summary>
        /// Обработчик таймера провепи соединения с сервером
        /// </summary>
        private void testTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is paused during the handler so a slow send cannot overlap the next tick.
            testTimer.Enabled = false;//Отключаем таймер
            int rnd;
            //Если количество потерянных пакетов не превысило желаемый лимит…
            if (lostTestCount++ < testLostMax)
            {
                rnd = new Random().Next(0, 255);//Генерируем случайное число
                //Запрашиваем проверку активности соединения с сервером
                SendData(CreatePocket(TypeOfPocket.Test, new byte[] { Convert.ToByte(rnd) }));
                testTimer.Enabled = true;//Включаем таймер обратно
            }
            else { lostTestCount = 0;/*Обнуляем счётчик потерянных пакетов теста связи с сервером*/ Restart(); }//Пытаемся выполнить перезапуск клиента
        }
    }
}
