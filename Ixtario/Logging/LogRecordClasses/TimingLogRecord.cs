/*
 * Builds a level-3 record that appends to the base parts a summary of the elapsed time between the
 * DateTime marks in TimeMarks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixtario.Logging.LogRecordClasses
{
    public class TimingLogRecord : IRaldadorLogRecord
    {
        private const string TimeFormat = "mm':'ss'.'fff";
        
        private RaldadorLogRecord parent;

        public int Level { get { return parent.Level; } }
        public string ClassName { get { return parent.ClassName; } set { parent.ClassName = value; } }
        public string MethodName { get { return parent.MethodName; } set { parent.MethodName = value; } }
        public string Comment { get { return parent.Comment; } set { parent.Comment = value; } }

        public List<DateTime> TimeMarks { get; set; }

        public TimingLogRecord()
        {
            parent=new RaldadorLogRecord(){Level = 3};
        }

        public string GetRecordText()
        {
            return RaldadorLogRecord.Concatenate(GetRecordParts());
        }

        public string[] GetRecordParts()
        {
            var timing = "";

            if (TimeMarks.Count > 1)
            {
                // Skip(1) together with its index pairs each mark with the one before it, which
                // gives the gaps between neighbouring marks.
                var times =
                        TimeMarks.Skip(1).Select((x, index) => TimeMarks[index + 1] - TimeMarks[index]);
                // The gaps are joined by ", " and followed by " >> " and the span from the
                // earliest to the latest mark; marks at 0 s, 1.5 s and 4 s give "00:01.500,
                // 00:02.500 >> 00:04.000". With fewer than two marks the part is empty.
                timing =
                    times.Select(x => x.ToString(TimeFormat))
                         .Aggregate((x, y) => x + ", " + y) + " >> " +
                    (TimeMarks.Max() - TimeMarks.Min()).ToString(TimeFormat);
            }

            var parts = parent.GetRecordParts().ToList();
            parts.Add(timing);

            return parts.ToArray();   
        }
    }
}
