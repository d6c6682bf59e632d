/*
 * Builds a level-1 "ERROR" record for an exception: its parts are the shared time, Class.Method
 * and comment fields plus the exception's full text, in which the stack trace is replaced by a
 * shortened copy. GetRecordParts cuts the trace into segments and TrimExcessLines shortens each
 * one, and any failure in that falls back to the untouched trace.
 */
using System;
using System.Linq;

namespace Ixtario.Logging.LogRecordClasses
{
    public class ExceptionLogRecord : IRaldadorLogRecord
    {
        private RaldadorLogRecord parent;

        public int Level { get { return parent.Level; } }
        public string ClassName { get { return parent.ClassName; } set { parent.ClassName = value; } }
        public string MethodName { get { return parent.MethodName; } set { parent.MethodName = value; } }


        public Exception SubjectException { get; set; }

        private string TrimExcessLines(string StackTrace)
        {
            var stackTrace = StackTrace.ToString();

            try
            {
                Func<string, bool> HasDigit = x => System.Text.RegularExpressions.Regex.IsMatch(x, @"(.*\d$)");
                Func<string, bool> HasLetter = x => !System.Text.RegularExpressions.Regex.IsMatch(x, @"(.*\d$)");

                string[] traceLines = StackTrace.Split(new[] { Environment.NewLine, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                var firstLine = traceLines.Where(HasLetter).LastOrDefault() ?? "";

                stackTrace = (firstLine.Length > 0 ? firstLine + Environment.NewLine : "") + 
                            traceLines.Where(HasDigit).Aggregate((x, y) => x + Environment.NewLine + y);
            }
            catch (Exception) { }

            return stackTrace;
        }


        public ExceptionLogRecord()
        {
            parent = new RaldadorLogRecord()
            {
                Level = 1,
                Comment = "ERROR"
            };
        }

        public string GetRecordText()
        {
            return RaldadorLogRecord.Concatenate(GetRecordParts());
        }

        public string[] GetRecordParts()
        {
            string modifiedStackTrace = SubjectException.StackTrace;
            string trimmedStackTrace = "";

            try
            {
                // Inserts a \0 between a line ending in a digit and a following line that does
                // not, so splitting on \0 starts a new segment at each such switch.
                var splitter = new System.Text.RegularExpressions.Regex(@"(.*\d\r?\n)(.*[^\d\r\n]\r?$)", System.Text.RegularExpressions.RegexOptions.Multiline);
                var tempStackTrace = splitter.Replace(modifiedStackTrace, "$1" + "\0" + "$2");

                var stackLines = tempStackTrace.Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);

                trimmedStackTrace = stackLines.Select(x => TrimExcessLines(x))
                    .Aggregate((x, y) => x + Environment.NewLine + y);
            }
            catch (Exception)
            {
                trimmedStackTrace = modifiedStackTrace;
            }

            string fullText = SubjectException.ToString();

            // Replacing the original trace text swaps the shortened trace into the ToString
            // output; when there is no trace, the text stays as it is.
            if (SubjectException.StackTrace != null)
                fullText = fullText.Replace(SubjectException.StackTrace, trimmedStackTrace);
            
            var parts = parent.GetRecordParts().ToList();
            parts.Add(fullText);

            return parts.ToArray();
        }
    }
}
