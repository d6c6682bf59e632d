/*
 * A disposable log sink that accepts records through AddRecord.
 */
using System;
using Ixtario.Logging.LogRecordClasses;

namespace Ixtario.Logging.LogWorkers
{
    public interface ILogWorker : IDisposable
    {
        void AddRecord(ILogRecord record);
    }
}
