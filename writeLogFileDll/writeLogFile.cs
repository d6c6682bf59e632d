/*
 * Writes timestamped lines, exception dumps and call-stack listings to one shared StreamWriter.
 * Setting dirStart opens it, and until then every write method does nothing. Any failure while
 * writing sets sw to null, which silently turns logging off for the rest of the process.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace writeLogFileDll
{
    public static class writeLogFile
    {
        public static System.IO.StreamWriter sw;

        /// <summary>
        /// The value is used as a file path; if opening it throws, sw stays null.
        /// </summary>
        public static string dirStart { set { try { sw = new System.IO.StreamWriter(value); } catch { sw = null; } } }

        public static void write(string str)
        {
            // Timestamp is month/day/two-digit year and 24-hour time with milliseconds; flushing
            // each line keeps entries on disk if the process dies.
            if (sw != null) { try { sw.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss:fff") + " | " + str); sw.Flush(); } catch { sw = null; } }
        }

        public static void write(string str, bool isDebug)
        {
            // Logs only when a debugger is attached and isDebug is true; otherwise the text is
            // dropped.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                if (isDebug && sw != null)
                {
                    try { sw.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss:fff") + " | " + str); sw.Flush(); }
                    catch { sw = null; }
                }
            }
        }

        public static void writeException(Exception e)
        {
            if (sw != null)
            {
                try
                {
                    sw.WriteLine();
                    sw.WriteLine("---Exception Data---");
                    sw.WriteLine("---StackTrace---");
                    // This captures the logger's own current stack (frame 0 is writeException),
                    // not the exception's; the exception's trace follows from e.StackTrace.
                    StackTrace st = new StackTrace(true);
                    for (int i = 0; i < st.FrameCount; i++)
                    {
                        StackFrame sf = st.GetFrame(i);
                        sw.WriteLine(sf.GetMethod());
                    }
                    sw.WriteLine("---End StackTrace---");
                    sw.WriteLine(e.TargetSite);
                    sw.WriteLine(e.Message);
                    sw.WriteLine(e.Source);
                    sw.WriteLine(e.StackTrace);
                    sw.WriteLine("---End Exception Data---");
                    sw.Flush();
                }
                catch { sw = null; }
            }
        }

        public static void writeStackTrace()
        {
            if (sw != null)
            {
                try
                {
                    sw.WriteLine();
                    sw.WriteLine("---StackTrace---");
                    // Frame 0 is writeStackTrace itself, followed by its callers.
                    StackTrace st = new StackTrace(true);
                    for (int i = 0; i < st.FrameCount; i++)
                    {
                        StackFrame sf = st.GetFrame(i);
                        sw.WriteLine(sf.GetMethod());
                    }
                    sw.WriteLine("---End StackTrace---");
                    sw.Flush();
                }
                catch { sw = null; }
            }
        }
    }
}
