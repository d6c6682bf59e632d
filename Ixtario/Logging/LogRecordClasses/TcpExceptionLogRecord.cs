/*
 * Logs an exception tied to a received packet: the text is the linked ExceptionLogRecord's line, a
 * newline, and then a second level-1 line whose last part is the packet bytes in hex.
 */
using System;
using System.Linq;

namespace Ixtario.Logging.LogRecordClasses
{
    public class TcpExceptionLogRecord : IRaldadorLogRecord
    {
        private RaldadorLogRecord parent;
        private ExceptionLogRecord linkedException;

        public int Level { get { return parent.Level; } }
        /// <summary>
        /// The setters write both inner records so that the two lines share the same Class.Method,
        /// and the getters read the exception record.
        /// </summary>
        public string ClassName { get { return linkedException.ClassName; } set { parent.ClassName = value; linkedException.ClassName = value; } }
        public string MethodName { get { return linkedException.MethodName; } set { parent.MethodName = value; linkedException.MethodName = value; } }


        public Exception SubjectException { get { return linkedException.SubjectException; } set { linkedException.SubjectException = value; } }
        public byte[] SubjectData { get; set; }

        public TcpExceptionLogRecord()
        {
            parent = new RaldadorLogRecord() { Level = 1, Comment = "ERROR - пакет, вызвавший исключение" };
            linkedException = new ExceptionLogRecord();
        }

        public string GetRecordText()
        {
            return linkedException.GetRecordText() + Environment.NewLine + RaldadorLogRecord.Concatenate(GetRecordParts());
        }

        public string[] GetRecordParts()
        {
            // BitConverter renders bytes as dash-separated hex pairs, so {0x01, 0xAB} becomes
            // "01-AB"; a null array gives an empty part.
            var data = SubjectData == null ? "" : BitConverter.ToString(SubjectData);
            var parts = parent.GetRecordParts().ToList();

            parts.Add(data);
            return parts.ToArray();
        }
    }
}
