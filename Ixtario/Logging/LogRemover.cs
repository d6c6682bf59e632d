/*
 * Deletes old .log files anywhere below a directory, then removes subdirectories left with no
 * files. Every error is caught and written to the console, both per item and for the whole pass,
 * so one locked file or folder does not stop the rest and nothing is thrown to the caller.
 */
using System;
using System.IO;

namespace Ixtario.Logging
{
    public class LogRemover
    {
        private string LogDirectoryPath { get; set; }

        public LogRemover(string logDirectoryPath) { this.LogDirectoryPath = logDirectoryPath; }

        /// <summary>
        /// TimeSpan.Zero makes every .log file whose last write is before the current moment
        /// eligible for deletion.
        /// </summary>
        public virtual void Remove() { Remove(TimeSpan.Zero); }

        public virtual void Remove(TimeSpan fileAge)
        {
            // Files go first so that folders emptied by this pass are removed in the same call.
            RemoveLogFiles(fileAge);
            RemoveEmptyDirectories();
        }

        void RemoveLogFiles(TimeSpan fileAge)
        {
            try
            {
                if (Directory.Exists(LogDirectoryPath))
                {
                    var files = Directory.GetFiles(LogDirectoryPath, "*.log", SearchOption.AllDirectories);
                    foreach (var file in files)
                        try
                        { 
                            // With a 10-day age, a file last written 11 days ago is deleted and
                            // one written 9 days ago is kept.
                            if (File.GetLastWriteTime(file) < DateTime.Now.Subtract(fileAge))
                                File.Delete(file);
                        }
                        catch (Exception e) { Console.WriteLine("Ошибка удаления лог-файла " + file + ". "+"\r\n"+e.ToString()); }
                }
            }
            catch (Exception e) { Console.WriteLine("Ошибка удаления старых логов сервера. " + "\r\n" + e.ToString()); }
        }

        void RemoveEmptyDirectories()
        {
            try
            {
                if (Directory.Exists(LogDirectoryPath))
                {
                    var directories = Directory.GetDirectories(LogDirectoryPath, "*", SearchOption.AllDirectories);
                    foreach (var directory in directories)
                        try
                        {
                            // Files are counted recursively, so a folder holding only empty
                            // subfolders is deleted together with them.
                            if (Directory.GetFiles(directory, "*", SearchOption.AllDirectories).Length == 0)
                                Directory.Delete(directory, true);
                        }
                        catch (Exception e) { Console.WriteLine("Ошибка удаления папки " + directory + ". " + "\r\n" + e.ToString()); }
                }
            }
            catch (Exception e) { Console.WriteLine("Ошибка удаления пустых папок из под старых логов сервера. " + "\r\n" + e.ToString()); }
        }
    }
}
