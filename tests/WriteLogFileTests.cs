/*
 * Points writeLogFile at a fresh temp file, writes a line and a caught exception, closes the
 * static writer and checks the file's content. It then points the logger at a path under missing
 * folders and checks that both writes are skipped without throwing.
 */
using System;
using System.IO;
using Xunit;
using writeLogFileDll;

namespace Tests
{
    // Строки, исключения и стек в файл журнала
    public class WriteLogFileTests
    {
        [Fact]
        public void WritesLinesAndExceptionsAndStaysOffOnBadPath()
        {
            // The GUID gives each run its own file, so lines from earlier runs cannot match.
            string path = Path.Combine(Path.GetTempPath(), "l1-" + Guid.NewGuid() + ".log");
            writeLogFile.dirStart = path;
            writeLogFile.write("первая строка");
            try { throw new InvalidOperationException("сбой теста"); }
            catch (Exception e) { writeLogFile.writeException(e); }
            // The test closes the writer itself so the text is flushed before the file is read.
            writeLogFile.sw.Close();
            string[] lines = File.ReadAllLines(path);
            // Each line starts with a two-digit date separated by dots or slashes, then the time
            // with milliseconds, then " | " and the text.
            Assert.Matches(@"^\d\d[./]\d\d[./]\d\d \d\d:\d\d:\d\d:\d{3} \| первая строка$", lines[0]);
            string all = string.Join("\n", lines);
            Assert.Contains("---Exception Data---", all);
            Assert.Contains("сбой теста", all);
            // The stack trace is written too, so the throwing test method's name appears in the
            // file.
            Assert.Contains("WritesLinesAndExceptionsAndStaysOffOnBadPath", all);

            writeLogFile.dirStart = Path.Combine(path, "нет", "такой", "папки.log");
            // Assigning an unreachable path leaves sw null, and the two writes that follow must
            // not throw.
            Assert.Null(writeLogFile.sw);
            writeLogFile.write("никуда");
            writeLogFile.writeException(new Exception());
            File.Delete(path);
        }
    }
}
