using System;
using System.Net;
using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Класс, реализующий функции сервера СУБД условного доступа к серверу данных
    /// по протоколу HTTP.
    /// </summary>
    public class WebServer : Task, IDisposable
    {
        /// <summary>
        /// HTTP-слушатель.
        /// </summary>
        HttpListener listener = new HttpListener();

        /// <summary>
        /// Переменная-сигнализатор выгрузки модуля.
        /// </summary>
        private bool disposed = false;
       
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="connection">SQL-соединение</param>
        public WebServer(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
        }
        
        #region Реализация интерфейса Task
        
        /// <summary>
        /// Функция, перезапускающая сервер для учета все изменение конфигурации.
        /// </summary>
        public override Boolean Start()
        {
            try
            {
                if (listener.IsListening)
                {
                    listener.Stop();
                    listener.Close();
                    listener = new HttpListener();
                }
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в Start:" + ex.Message);
            }
            return listener.IsListening;
        }

        /// <summary>
        /// Метод, останавливающий работу задачи.
        /// </summary>
        public override Boolean Shutdown()
        {
            try
            {
                listener.Stop();
                listener.Close();
                listener = new HttpListener();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в Shutdown:" + ex.Message);
            }
            return !listener.IsListening;
        }

        /// <summary>
        /// Метод, временно приостанавливает задачу(сервер продолжает работу, но не 
        /// принимает новые запросы)
        /// </summary>
        public override bool Pause()
        {
            try
            {
                listener.Stop();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в Pause:" + ex.Message);
            }
            return !listener.IsListening;
        }
        #endregion

        #region Реализация IDisposable

        /// <summary>
        /// Процедура освобождения ресурсов.
        /// </summary>
        /// <param name="disposing">Процедура действий</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Освобождение управляемых ресурсов
                    if (listener.IsListening)
                        listener.Close();
                    listener = null;
                }
                // Освобождение локальных ресурсов
                disposed = true;
            }
        }
        
        /// <summary>
        /// Процедура освобождения памяти.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Деструктор.
        /// </summary>
        ~WebServer()
        {
            Dispose(false);
        }
        #endregion
    }
}
