// Заглушка программы прошивки прибора (внешняя программа, которую запускает UsbPribors.WriteSoft;
// настоящей нет). Аргументы те же: "файл прошивки" -порт. Файл уходит в порт покетами заглушки
// прибора (stubs/PanelStub, команда 5A: байты 4-5 - номер куска, дальше до 64 байт файла), на каждый
// прибор отвечает 5A без данных. На stdout - строки, которые разбирает WriteSoft: после каждого куска
// "Updating : <передано байт> bytes", в конце "Updating : 100%"; "Port <порт> in use or does not exist",
// если порт не открыть; "Target does not answer", если прибор не ответил.
// Mono открывает pty-порт только с libptymodem.so в LD_PRELOAD (stubs/PanelStub/ptymodem.c).
using System;
using System.IO;
using System.IO.Ports;

namespace FlashUtility
{
    public static class Program
    {
        const int chunk = 64;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("FlashUtility.exe \"файл прошивки\" -порт");
                return 2;
            }
            byte[] file = File.ReadAllBytes(args[0]);
            string port = args[1].Substring(1);
            SerialPort sp = new SerialPort(port, 115200);
            try
            {
                sp.Open();
            }
            catch (Exception)
            {
                Console.WriteLine("Port " + port + " in use or does not exist");
                return 1;
            }
            sp.ReadTimeout = 3000;
            using (sp)
            {
                for (int n = 0; n * chunk < file.Length; n++)
                {
                    int length = Math.Min(chunk, file.Length - n * chunk);
                    byte[] f = new byte[length + 7];
                    f[0] = (byte)(0x80 | f.Length);
                    f[1] = 0xFF;
                    f[2] = 0x5A;
                    f[4] = (byte)(n >> 8);
                    f[5] = (byte)n;
                    Array.Copy(file, n * chunk, f, 6, length);
                    int sum = 0;
                    for (int i = 0; i < f.Length - 1; i++)
                        sum += f[i];
                    f[f.Length - 1] = (byte)(255 - (sum & 0xFF));
                    sp.Write(f, 0, f.Length);
                    try
                    {
                        // ответ прибора - покет 5A с номером куска; другие его покеты (тестовые) пропускаются
                        byte[] answer;
                        do
                            answer = Read(sp);
                        while (answer.Length < 7 || answer[2] != 0x5A || answer[4] != f[4] || answer[5] != f[5]);
                    }
                    catch (TimeoutException)
                    {
                        Console.WriteLine("Target does not answer");
                        return 1;
                    }
                    Console.WriteLine("Updating : " + (n * chunk + length) + " bytes");
                }
            }
            Console.WriteLine("Updating : 100%");
            return 0;
        }

        /// <summary> Покет прибора: длина - в младших 7 битах первого байта </summary>
        static byte[] Read(SerialPort sp)
        {
            byte[] b = new byte[sp.ReadByte() & 0x7F];
            if (b.Length > 0)
                b[0] = (byte)(0x80 | b.Length);
            for (int got = 1; got < b.Length; )
                got += sp.Read(b, got, b.Length - got);
            return b;
        }
    }
}
