// Заглушка прибора (стоит вместо охранного прибора на USB/COM-порту и концентратора Гранит-L1).
// Прибор не воссоздаётся: программа открывает псевдотерминал через socat, ссылка на него
// (/dev/ttyUSB<n> - её перечисляет SerialPort.GetPortNames(), или COM<n> в рабочей папке сервера)
// отдаётся программе, а здесь отвечает на покеты, которые шлёт код (WorkPort, TelLinkModule).
// Запуск: mono PanelStub.exe <тип> <ссылка> [image=файл] [serial=N] [zones=N] [vers=A.B] [komm=GT|GE]
//   тип: GranitNew, GranitNewAuto, GranitNewLav, GL, GAuto, GLav, Cobalt, ExpressPowerPro, ModemGtIp, GranitL1.
// Mono открывает порт только с libptymodem.so в LD_PRELOAD (линии модема для pty, см. ptymodem.c).
// Строки на stdin: send <hex> - байты как есть; frame <hex> - тело покета, длина и контрольная сумма
// добавляются; для прибора ещё event <код> <номер> <атрибут> (запись в журнал), key <hex> (ключ
// у считывателя), block <N> <hex> (блок образа), clock <гггг-мм-дд> <чч:мм:сс> (часы), quit.
// На stdout: "ready <ссылка>", затем каждый принятый покет "<< hex", отправленный ">> hex", отброшенный "bad hex".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace PanelStub
{
    public abstract class Device
    {
        private Stream output;
        private List<byte> buffer = new List<byte>();

        public void Attach(Stream output)
        {
            this.output = output;
        }

        /// <summary> Байты из порта: собираются в покеты, целые покеты разбираются </summary>
        public void Receive(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
                buffer.Add(data[i]);
            int length;
            while (buffer.Count > 0 && buffer.Count >= (length = FrameLength(buffer)))
            {
                if (length <= 0)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                byte[] frame = buffer.GetRange(0, length).ToArray();
                buffer.RemoveRange(0, length);
                if (frame[length - 1] == CheckSumm(frame))
                {
                    Console.WriteLine("<< " + BitConverter.ToString(frame));
                    try
                    {
                        Handle(frame);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex.Message);
                    }
                }
                else
                    Console.WriteLine("bad " + BitConverter.ToString(frame));
            }
        }

        public void Send(byte[] frame)
        {
            lock (this)
            {
                output.Write(frame, 0, frame.Length);
                output.Flush();
            }
            Console.WriteLine(">> " + BitConverter.ToString(frame));
        }

        /// <summary> Тело покета: длина в начало, контрольная сумма в конец </summary>
        public abstract byte[] Frame(byte[] body);

        /// <summary> Длина покета по его началу (0 - начало не годится); больше, чем есть, - ждать ещё </summary>
        protected abstract int FrameLength(List<byte> buffer);

        public abstract byte CheckSumm(byte[] frame);

        protected abstract void Handle(byte[] frame);

        public virtual void Command(string[] words)
        {
        }

        public static byte[] Hex(string text)
        {
            text = text.Replace("-", "").Replace(" ", "");
            byte[] b = new byte[text.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            return b;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("PanelStub.exe <тип> <ссылка> [image=файл] [serial=N] [zones=N] [vers=A.B] [komm=GT|GE]");
                return 2;
            }
            Dictionary<string, string> opt = new Dictionary<string, string>();
            for (int i = 2; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                if (eq > 0)
                    opt[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
            }
            Device device = args[0] == "GranitL1" ? new Concentrator() : new Panel(args[0], opt);

            string link = Path.GetFullPath(args[1]);
            ProcessStartInfo si = new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " STDIO");
            si.UseShellExecute = false;
            si.RedirectStandardInput = true;
            si.RedirectStandardOutput = true;
            Process socat = Process.Start(si);
            device.Attach(socat.StandardInput.BaseStream);
            for (int i = 0; i < 100 && !File.Exists(link); i++)
                Thread.Sleep(50);
            Console.WriteLine("ready " + link);

            Thread reader = new Thread(() =>
            {
                Stream input = socat.StandardOutput.BaseStream;
                byte[] data = new byte[512];
                int n;
                while ((n = input.Read(data, 0, data.Length)) > 0)
                    lock (device)
                        device.Receive(data, n);
            });
            reader.IsBackground = true;
            reader.Start();

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                try
                {
                    if (words[0] == "send")
                        device.Send(Device.Hex(words[1]));
                    else if (words[0] == "frame")
                        device.Send(device.Frame(Device.Hex(words[1])));
                    else
                        lock (device)
                            device.Command(words);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
            // stdin закрыт (запуск в фоне) - прибор работает, пока его не остановят; по quit socat
            // получает конец ввода, выходит и убирает ссылку
            if (line != null)
                socat.StandardInput.Close();
            socat.WaitForExit();
            return 0;
        }
    }
}
