using System;
using System.Net;
using System.Net.Sockets;

namespace Ixtario.ANet
{
    /// <summary>
    /// Класс-объект, описывающий класс-событие, сигнализирующий о попытке сервера установить подключение с клиентом
    /// </summary>
    public class ConnectionRequestEventArgs : EventArgs
    {
        private TcpClient socket;
        private NetworkStream nstream;
        private IPEndPoint localPoint;
        private IPEndPoint remotePoint;
        private int suid, cuid;
        /// <summary>
        /// Возвращает сокет запрашиваемой точки
        /// </summary>
        public TcpClient Socket { get { return socket; } }
        /// <summary>
        /// Возвращает сетевой поток
        /// </summary>
        public NetworkStream NStream { get { return nstream; } }
        /// <summary>
        /// Возвращает местную точку подключения
        /// </summary>
        public IPEndPoint LocalPoint { get { return localPoint; } }
        /// <summary>
        /// Возвращает удалённую точку подключения
        /// </summary>
        public IPEndPoint RemotePoint { get { return remotePoint; } }
        /// <summary>
        /// Возвращает ID сервера
        /// </summary>
        public int Suid { get { return suid; } }
        /// <summary>
        /// Возвращает ID клиента
        /// </summary>
        public int Cuid { get { return cuid; } }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="suid">ID сервера</param>
        /// <param name="cuid">ID клиента</param>
        /// <param name="socket">сокет запрашиваемой точки</param>
        /// <param name="st">сетевой поток</param>
        public ConnectionRequestEventArgs(int suid, int cuid, TcpClient socket, NetworkStream st)
        {
            //Получаем сведения о локальной и удалённой точках подключения
            localPoint = (IPEndPoint)socket.Client.LocalEndPoint;
            // Both endpoints are read once at construction, so the socket must be connected then,
            // or the Remote lookup throws.
            remotePoint = (IPEndPoint)socket.Client.RemoteEndPoint;
            this.suid = suid; this.cuid = cuid;
            // The socket and stream are passed on by reference; the handler decides how long they
            // live.
            this.socket = socket;//Экземпляр класса-сокета
            nstream = st;//Экземпляр сетевого потока
        }
    }
}
