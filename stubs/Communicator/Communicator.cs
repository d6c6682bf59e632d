// Заглушка коммуникатора охранного прибора (Гранит, Карат, Курс, Кварц) для IPLinkModule (Ixtario):
// шлёт по UDP на порт модуля связи покеты с данными прибора и читает квитанции. Устройство не воссоздаётся.
// Покет: байт 0 - страница шифрования (0 - без шифра), 1-2 - длина покета, 3 - квалификатор (0 - данные,
// в квитанции 5 - новый код пакета), 4-5 - код пакета (IDK), 6-9 - идентификатор коммуникатора
// (Communicator.Identificator), с 18 - данные прибора; у шифрованного за данными байт ключа и пустой
// байт; последний - CRC8 (Dallas) всех прочих. Шифр (обратный LinkModule.PocketDecryption): байты с 3-го
// XOR страницей с места ключа (0-99 по кругу), затем её байтами 100-127 по кругу.
// Данные прибора (LinkModule.EventProcessing): Гранит - 0 маска зон, 3 номер ключа, 4 код события
// (mEvent.Granit); Карат, Кварц, Гранит-24 - 0x92, код (mEvent.Karat), 2 зона или раздел, 4-5 ключ, 6 IDS;
// Курс - 1 код (mEvent.Kurs), 4 = 0x92, 6 маска зон, 10-15 время.
// Запуск: mono Communicator.exe <адрес>:<порт> <идентификатор> [page=N key=<hex страницы>] <данные hex>...
// Данные с приставкой bad: уходят с неверной CRC. Вывод: ">> hex" - покет, "<< hex" - квитанция
// (шифрованная - расшифрованной, байт 0 - её страница), "no receipt"; код выхода 0, если квитанция
// пришла на каждый верный покет и ни на один неверный.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Communicator
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Communicator.exe <адрес>:<порт> <идентификатор> [page=N key=<hex>] <данные hex>...");
                return 2;
            }
            string[] host = args[0].Split(':');
            IPEndPoint server = new IPEndPoint(IPAddress.Parse(host[0]), int.Parse(host[1]));
            uint id = uint.Parse(args[1]);
            byte page = 0;
            byte[] key = null;
            List<string> data = new List<string>();
            for (int i = 2; i < args.Length; i++)
                if (args[i].StartsWith("page="))
                    page = byte.Parse(args[i].Substring(5));
                else if (args[i].StartsWith("key="))
                    key = Hex(args[i].Substring(4));
                else
                    data.Add(args[i]);

            int rc = 0;
            ushort idk = 0;
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                foreach (string d in data)
                {
                    bool bad = d.StartsWith("bad:");
                    byte[] receipt;
                    do
                    {
                        byte[] pocket = Pocket(Hex(bad ? d.Substring(4) : d), id, idk, page, key);
                        if (bad)
                            pocket[pocket.Length - 1] ^= 0xFF;
                        udp.Send(pocket, pocket.Length, server);
                        Console.WriteLine(">> " + BitConverter.ToString(pocket));
                        receipt = Receive(udp, bad ? 1000 : 5000, key);
                        // синхронизация: модуль связи назначил новый код пакета - покет уходит снова
                        if (receipt != null && receipt[3] == 5)
                            idk = BitConverter.ToUInt16(receipt, 4);
                    }
                    while (receipt != null && receipt[3] == 5);
                    if (receipt != null)
                        idk++;
                    if (receipt == null && !bad || receipt != null && bad)
                        rc = 1;
                }
            }
            return rc;
        }

        static byte[] Pocket(byte[] data, uint id, ushort idk, byte page, byte[] key)
        {
            byte[] p = new byte[data.Length + (page == 0 ? 19 : 21)];
            p[0] = page;
            BitConverter.GetBytes((ushort)p.Length).CopyTo(p, 1);
            BitConverter.GetBytes(idk).CopyTo(p, 4);
            BitConverter.GetBytes(id).CopyTo(p, 6);
            data.CopyTo(p, 18);
            if (page != 0)
            {
                int k = new Random().Next(100);
                for (int i = 3; i < p.Length; i++)
                    p[i] ^= key[(k + i - 3) % 100];
                p[p.Length - 3] = (byte)k;
                for (int i = 3; i < p.Length; i++)
                    p[i] ^= key[100 + (i - 3) % 28];
            }
            p[p.Length - 1] = Crc(p, p.Length - 1);
            return p;
        }

        /// <summary> Квитанция с верной CRC или null по истечении времени </summary>
        static byte[] Receive(UdpClient udp, int timeout, byte[] key)
        {
            udp.Client.ReceiveTimeout = timeout;
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] r = udp.Receive(ref from);
                    if (r.Length >= 19 && Crc(r, r.Length - 1) == r[r.Length - 1])
                    {
                        // шифр квитанции (LinkModule.PocketEncryption): байты с 3-го до CRC, ключ за данными
                        if (r[0] != 0 && key != null)
                        {
                            for (int i = 3; i < r.Length - 1; i++)
                                r[i] ^= key[100 + (i - 3) % 28];
                            int k = r[r.Length - 3];
                            for (int i = 3; i < r.Length - 1; i++)
                                r[i] ^= key[(k + i - 3) % 100];
                        }
                        Console.WriteLine("<< " + BitConverter.ToString(r));
                        return r;
                    }
                    Console.WriteLine("bad " + BitConverter.ToString(r));
                }
            }
            catch (SocketException)
            {
                Console.WriteLine("no receipt");
                return null;
            }
        }

        /// <summary> CRC8 Dallas (полином x^8 + x^5 + x^4 + 1), как таблица IPLinkModule.MyCRC </summary>
        static byte Crc(byte[] p, int count)
        {
            byte crc = 0;
            for (int n = 0; n < count; n++)
            {
                crc ^= p[n];
                for (int i = 0; i < 8; i++)
                    crc = (byte)((crc & 1) != 0 ? crc >> 1 ^ 0x8C : crc >> 1);
            }
            return crc;
        }

        static byte[] Hex(string text)
        {
            text = text.Replace("-", "").Replace(" ", "");
            byte[] b = new byte[text.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            return b;
        }
    }
}
