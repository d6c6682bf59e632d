/*
 * Extends a log record with settable class and method names and separate text parts.
 */
namespace Ixtario.Logging.LogRecordClasses
{
    public interface IRaldadorLogRecord : ILogRecord
    {
        string ClassName { get; set; }

        string MethodName { get; set; }

        string[] GetRecordParts();
    }
}
