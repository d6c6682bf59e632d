/*
 * Process-wide logger: one static instance, set up by either Initialize overload, turns each Write
 * call into a log record object and forwards it to an ILogWorker, which does the actual storing.
 * Initialize must be called before Instance is read, and calling it again disposes the previous
 * worker and puts a new one in its place. The path-based overload also starts a background removal
 * of old .log files under the given path. Dispose releases the worker.
 */
using System;
using System.Collections.Generic;
using Ixtario.Logging.LogRecordClasses;
using Ixtario.Logging.LogWorkers;
using System.Threading.Tasks;


namespace Ixtario.Logging
{
    public class Log : IDisposable
    {
        #region Mods
        public static bool IsInitialized
        {
            get { return instance != null; }
        }

        private static Log instance = null;
        public static Log Instance
        {
            get
            {
                // Reading Instance before any Initialize call throws instead of returning null, so
                // code that may run earlier should check IsInitialized first.
                if (instance == null)
                    throw new Exception("Класс логирования не настроен! Необходимо вызвать метод Initialize.");
                else
                    return instance;
            }
        }

        public static void Initialize(string logFilePath, bool usingEncryption = false, string iniFilePath = null, int maxRecordLevel = Int32.MaxValue)
        {
            //если был "лишний" экземпляр создан - избавляемся от него
            if (IsInitialized)
            {
                // The previous worker is disposed before the new one is created, while the
                // previous Log object itself is only unreferenced, not disposed.
                instance.Worker.Dispose();
                instance = null;
            }

            var worker = new LogWorker(logFilePath, usingEncryption, iniFilePath, maxRecordLevel);
            var log = new Log(worker);
            // The log file path is also handed to LogRemover, which treats it as the directory to
            // scan for old logs.
            var logRemover = new LogRemover(logFilePath);
            instance = log;

            RemoveOldLogs(logRemover);
        }

        private static void RemoveOldLogs(LogRemover logRemover)
        {
            TaskFactory taskFactory = new TaskFactory();
            // Initialize returns without waiting for this task, so files last written more than 10
            // days ago are deleted on a pool thread while logging is already running.
            taskFactory.StartNew(() => logRemover.Remove(TimeSpan.FromDays(10)));
        }

        /// <summary>
        /// Overload for supplying a ready worker, such as FakeLogWorker; unlike the path overload
        /// it removes no old files.
        /// </summary>
        public static void Initialize(ILogWorker worker)
        {
            //если был "лишний" экземпляр создан - избавляемся от него
            if (IsInitialized)
            {
                instance.Worker.Dispose();
                instance = null;
            }
            var log = new Log(worker);
            instance = log;
        }
        #endregion

        #region Settings

        ILogWorker Worker;
        #endregion

        private Log(ILogWorker worker)
        {
            this.Worker = worker;

        }

        #region Using
        public void Write(string className, string methodName, string comment, List<DateTime> timing)
        {
            var r = new TimingLogRecord()
            {
                ClassName = className,
                MethodName = methodName,
                Comment = comment,
                TimeMarks = timing
            };
            AddToQueue(r);
        }

        public void Write(string className, string methodName, Exception exception)
        {
            var r = new ExceptionLogRecord()
            {
                ClassName = className,
                MethodName = methodName,
                SubjectException = exception
            };
            AddToQueue(r);
        }

        public void Write(string className, string methodName, Exception exception, byte[] data)
        {
            var r = new TcpExceptionLogRecord()
            {
                ClassName = className,
                MethodName = methodName,
                SubjectException = exception,
                SubjectData = data
            };
            AddToQueue(r);
        }

        /// <summary>
        /// Info records take their level from the caller, while exception records get level 1 and
        /// timing records level 3 from their own constructors.
        /// </summary>
        public void Write(int level, string className, string methodName, string comment = "", string data = "")
        {
            var r = new InfoLogRecord(level)
            {
                ClassName = className,
                MethodName = methodName,
                Comment = comment,
                SubjectInfo = data
            };
            AddToQueue(r);
        }

        public void Write(ILogRecord record)
        {
            AddToQueue(record);
        }
        #endregion

        /// <summary>
        /// No queue is kept here: each record goes straight to the worker, so any buffering belongs
        /// to the worker.
        /// </summary>
        void AddToQueue(ILogRecord record)
        {
            Worker.AddRecord(record);
        }


        #region IDisposable

        /// <summary>
        /// The finalizer passes false, so it never touches the worker, which may already have been
        /// finalized itself.
        /// </summary>
        ~Log()
        {
            Dispose(false);
        }

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls dispose the worker only once.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.Worker.Dispose();
                }

                disposed = true;
            }
        }

        #endregion
    }
}
