/*
 * Checks that the Log singleton writes semicolon-separated lines in code page 1251 into a
 * year-and-month folder under its root. The calls go Initialize, Write, then Dispose before the
 * file is read. A second Initialize under a culture with slashes in its dates must still add a
 * file in the same folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Ixtario.Logging;
using Xunit;

namespace Tests
{
    // Журнал Log пишет строки в файл <путь>\год\месяц\<дата-время>.log
    public class LogTests
    {
        [Fact]
        public void WritesLinesUnderDatedFolder()
        {
            // имя файла - DateTime.ToString() текущей культуры: программа рассчитана на русскую (в инвариантной есть '/')
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under ru-RU the file name starts with the date as dd.MM.yyyy, which the StartsWith
            // check relies on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            // A unique temp root keeps runs apart; finally deletes it together with both log
            // files.
            string root = Path.Combine(Path.GetTempPath(), "x9-" + Guid.NewGuid());
            try
            {
                Log.Initialize(root);
                Log.Instance.Write(2, "Сервер", "Start", "запуск", "порт 5000");
                Log.Instance.Write("Сервер", "Stop", new InvalidOperationException("сбой останова"));
                // Dispose comes before reading, so all written lines are in the file.
                Log.Instance.Dispose();

                DateTime now = DateTime.Now;
                string[] files = Directory.GetFiles(Path.Combine(root, now.Year.ToString(), now.Month.ToString()), "*.log");
                Assert.Single(files);
                Assert.StartsWith(now.ToString("dd.MM.yyyy"), Path.GetFileName(files[0]));
                string text;
                using (StreamReader r = new StreamReader(new FileStream(files[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.GetEncoding(1251)))
                    text = r.ReadToEnd();
                // A Write with a level and four strings gives Source.Method;text;detail; and then
                // CR LF.
                Assert.Contains("Сервер.Start;запуск;порт 5000;\r\n", text);
                Assert.Contains("Сервер.Stop;ERROR;", text);
                Assert.Contains("сбой останова", text);
                // в культуре с '/' в дате (инвариантной) файл журнала создаётся там же
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Log.Initialize(root);
                Log.Instance.Dispose();
                // Two files mean the ru-RU file plus the one created under the invariant culture,
                // with different names in one folder.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(root, now.Year.ToString(), now.Month.ToString()), "*.log").Length);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(root, true);
            }
        }
    }
}
