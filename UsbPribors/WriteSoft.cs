/*
 * Flashes firmware by running an external utility and turning its console output into progress and
 * message events, and copies a file into a folder after optional clean-up. Start may set an ignore
 * flag on the shared MetaDataProgramm.wp object, launches the utility with the file path and port,
 * and parses each output line until the output closes. Progress is the reported byte count divided
 * by the firmware file size. On a normal return, even when the file is missing, Start clears that
 * flag, calls onTestPockets and logs the end.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using UsbPribors;
using writeLogFileDll;
using dllWorkPort;


namespace UsbPribors
{
    /// <summary>
    /// начального состояния
    /// </summary>
    public enum dirConfig
    {
        /// <summary>
        /// конфиг программы загрузчик
        /// </summary>
        Raldador = 0,
        /// <summary>
        /// конфиг программы бизнес
        /// </summary>
        Pribor = 1
    }
    public class WriteSoft
    {
        public delegate void DelegateMessage(object source, String textMessage);
        public delegate void DelegatePercent(object sender, int percent);
        /// <summary>
        /// Both events fire synchronously on the thread running Start, between reads of the utility
        /// output, so slow handlers delay parsing.
        /// </summary>
        public event DelegateMessage MessageEvent;
        public event DelegatePercent PercentEvent;

        public void Start(String dirFile, string dirUtilite, string port)
        {
            int ilive = 0;
            writeLogFile.write("начало перепрошивки", true);
            // An empty or missing path skips flashing but still runs the reset steps at the end.
            if (dirFile != "" && File.Exists(dirFile))
            {
                // Only IP, GE, GT, IR and US set the ignore flag and wait an extra 100 ms; every
                // type then waits 1.5 s before the utility starts.
                switch (MetaDataProgramm.wp._typePribor)
                {
                    case enumTypePribor.IP:
                    case enumTypePribor.GE:
                    case enumTypePribor.GT:
                    case enumTypePribor.IR:
                    case enumTypePribor.US:
                        MetaDataProgramm.wp._isIgnore = true;
                        Thread.Sleep(100);
                        break;
                }
                Thread.Sleep(1500);
                ProcessStartInfo iImp = new ProcessStartInfo();
                iImp.FileName = dirUtilite;
                // The path is quoted so spaces survive; the port follows a dash as the second
                // argument.
                iImp.Arguments = "\"" + dirFile + "\"" + " " + "-" + port;
                iImp.UseShellExecute = false;
                iImp.WindowStyle = ProcessWindowStyle.Hidden;
                iImp.CreateNoWindow = true;
                iImp.RedirectStandardOutput = true;

                FileInfo inf = new FileInfo(dirFile);
                // File size is the 100% mark; a zero-length file would make the first progress
                // line divide by zero.
                long length_dll = inf.Length;


                using (Process i_proc = Process.Start(iImp))
                using (StreamReader i_out = i_proc.StandardOutput)
                {
                    string str;
                    Int32 indexOf = -1;
                    // ReadLine blocks until the utility prints a line, and returns null once it
                    // closes its output.
                    while ((str = i_out.ReadLine()) != null)
                    {
                        if ((indexOf = str.IndexOf("Updating")) > -1 && str.IndexOf("100%") == -1)
                        {
                            // The count runs from 11 characters past "Updating" to the next space:
                            // for "Updating : 2048 bytes" at index 0 the space is found at 15,
                            // giving "2048"; a non-number throws FormatException out of Start.
                            int indexEnd = str.IndexOf(" ", indexOf + 12);
                            int count = Convert.ToInt32(str.Substring(indexOf + 11, indexEnd - indexOf - 11));

                            // Multiplying by 100L keeps the product in long, so large counts don't
                            // overflow; 2048 of 8192 bytes gives 25.
                            ilive = (int)(count * 100L / length_dll);

                            if (PercentEvent != null) { PercentEvent(this, ilive); }
                            Thread.Sleep(30);

                        }
                        else if (str.IndexOf("100%") > -1)
                        {
                            // A line containing "100%" skips the branch above, so completion
                            // reports exactly 100 together with the success text.
                            ilive = 100;
                            if (PercentEvent != null)
                            {
                                PercentEvent(this, ilive);
                            }
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Прошивка успешно завершена.");
                            }
                        }
                        else if (str.IndexOf("in use or does not exist") > -1)
                        {
                            // All six error phrases here produce the same advice text; a line that
                            // matches nothing is ignored.
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }
                        else if (str.IndexOf("Target does not answer") > -1)
                        {
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }
                        else if (str.IndexOf("File invalid") > -1)
                        {
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }
                        else if (str.IndexOf("File damaged") > -1)
                        {
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }
                        else if (str.IndexOf("File not end") > -1)
                        {
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }
                        else if (str.IndexOf("Target is not responding") > -1)
                        {
                            if (MessageEvent != null)
                            {
                                MessageEvent(this, "Проверьте соединение прибора и компьютера, переведите прибор в режим программирования и проверьше правильность выбраной прошивки.");
                            }
                        }

                    }
                }
            }
            MetaDataProgramm.wp._isIgnore = false;
            MetaDataProgramm.wp.onTestPockets();
            writeLogFile.write("конец перепрошивки", true);
        }
        /// <summary>
        /// Copies fileSource to dirDestination plus nameFileDestination after the requested
        /// deletion, and returns an enErrorFile code instead of throwing on delete or copy
        /// failures.
        /// </summary>
        public enErrorFile StartSaveFile(
            string fileSource, string dirDestination, string nameFileDestination, enDeleteFile deleteFile)
        {
            // This result is 0, the same value as noFileDestination, so callers comparing codes
            // see both as one.
            if (!File.Exists(fileSource))
            {
                return enErrorFile.noFileSource;
            }
            else
            {
                try
                {
                    switch (deleteFile)
                    {
                        case enDeleteFile.DeleteAllFile:
                            // Only top-level files are deleted; a failing delete stops the method
                            // before the copy, possibly after some files are already gone.
                            foreach (string f in Directory.GetFiles(dirDestination))
                            {
                                File.Delete(f);
                            }
                            break;
                        case enDeleteFile.DeleteOneFile:
                            // File.Delete does not throw for an absent file, so this fails only on
                            // a missing folder, a locked file or lacking rights.
                            File.Delete(dirDestination + "/" + nameFileDestination);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex);
                    return enErrorFile.notDeleteFiles;
                }

                try
                {
                    // File.Copy does not overwrite: with NotDeleteFile and an existing target it
                    // throws, and the method returns notCopy.
                    File.Copy(fileSource, dirDestination + nameFileDestination);
                }
                catch (Exception ex)
                {
                    writeLogFile.writeException(ex); return enErrorFile.notCopy;
                }

                return enErrorFile.noError;
            }
        }
    }
}
