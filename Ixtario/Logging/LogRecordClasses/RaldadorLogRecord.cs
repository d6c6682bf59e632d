using System;
using System.Linq;

namespace Ixtario.Logging.LogRecordClasses
{
    public class RaldadorLogRecord : IRaldadorLogRecord
    {
        private const int MaxValueLength = 700;

        private const string Separator = ";";

        /// <summary>
        /// Each part goes through TrimLen with the 700 limit and has every ";" turned into "_" so
        /// it cannot break the column layout; each part is then followed by ";", so {"a;b","c"}
        /// gives "a_b;c;". An empty array gives "".
        /// </summary>
        public static string Concatenate(params string[] parts)
        {
            if (parts.Length < 1) return "";
            
            var result =
                parts.Select(x => x.TrimLen(MaxValueLength))
                .Select(x => x.Replace(Separator[0], '_'))
                .Aggregate((x, y) => x + Separator + y) + Separator;
            
            return result;
        }

        DateTime Time;

        public int Level { get; set; }

        public string Comment { get; set; }

        public string ClassName { get; set; }

        public string MethodName { get; set; }

        public RaldadorLogRecord()
        {
            // The timestamp is taken when the record is built, not when the worker writes it.
            Time = DateTime.Now;
        }

        public string GetRecordText()
        {
            return Concatenate(GetRecordParts());
        }

        public string[] GetRecordParts()
        {
            var timeLine = Time.ToString("dd.MM.yyyy HH:mm:ss.fff");
            var func = ClassName + "." + MethodName;

            return new[] { timeLine, func, Comment };
        }
    }
}
