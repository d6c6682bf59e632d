/*
 * Worker that discards every record and has nothing to release on dispose.
 */
using Ixtario.Logging.LogRecordClasses;

namespace Ixtario.Logging.LogWorkers
{
    public class FakeLogWorker : ILogWorker
    {
        public void AddRecord(ILogRecord record)
        { }

        public void Dispose()
        { }
    }
}
