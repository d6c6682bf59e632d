using System;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    using System;
    using System.Net.Mail;
    
    public class MailServer : Task, IDisposable
    {
        /// <summary>
        /// Переменная-сигнализатор выгрузки модуля.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// SMTP-клиент.
        /// </summary>
        System.Net.Mail.SmtpClient sender = new System.Net.Mail.SmtpClient();

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="connection">SQL-соединение</param>
        public MailServer(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
        }
        
        #region Реализация интерфейса Disposable

        /// <summary>
        /// Метод выгрузки.
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls and a later finalizer run into no-ops.
            if (!disposed)
            {
                // Only an explicit Dispose touches sender. From the finalizer, sender may already
                // have been finalized itself.
                if (disposing)
                {
                    // Освобождение управляемых ресурсов
                    sender.Dispose();
                }
                // Освобождение локальных ресурсов
                disposed = true;
            }
        }

        /// <summary>
        /// Метод освобождения памяти.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Everything is already released, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Деструктор.
        /// </summary>
        ~MailServer()
        {
            // Passing false leaves managed objects such as sender alone on this path.
            Dispose(false);
        }
        #endregion
    }
}
