/*
 * A log entry exposes an integer level and its record text.
 */
namespace Ixtario.Logging.LogRecordClasses
{
    public interface ILogRecord
    {
        int Level { get; }

        string GetRecordText();
    }
}
