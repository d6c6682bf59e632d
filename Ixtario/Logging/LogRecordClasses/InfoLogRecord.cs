/*
 * Holds a record with a caller-chosen level and a free-text SubjectInfo, which is appended as a
 * fourth part after the time, Class.Method and Comment.
 */
using System.Linq;

namespace Ixtario.Logging.LogRecordClasses
{
    public class InfoLogRecord : IRaldadorLogRecord
    {
        private RaldadorLogRecord parent;

        public int Level { get { return parent.Level; } }
        public string ClassName { get { return parent.ClassName; } set { parent.ClassName = value; } }
        public string MethodName { get { return parent.MethodName; } set { parent.MethodName = value; } }
        public string Comment { get { return parent.Comment; } set { parent.Comment = value; } }

        public string SubjectInfo { get; set; }
        

        /// <summary>
        /// The level passed here is fixed for the record's lifetime, since Level exposes only a
        /// getter.
        /// </summary>
        public InfoLogRecord(int level)
        {
            parent = new RaldadorLogRecord()
            {
                Level = level
            };
        }

        public string GetRecordText()
        {
            return RaldadorLogRecord.Concatenate(GetRecordParts());
        }

        public string[] GetRecordParts()
        {
            var parts = parent.GetRecordParts().ToList();
            parts.Add(SubjectInfo);
            return parts.ToArray();
        }
    }
}
