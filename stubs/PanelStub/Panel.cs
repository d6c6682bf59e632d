// Заглушка охранного прибора (GranitNew ... ModemGtIp) для UsbPribors: память прибора - образ блоков
// по 16 байт, журнал, часы, буфер ключа. Покеты программы: байт 0 - длина, байт 1 - 0xFF или число
// блоков, байт 2 - команда, байты 4-5 - номер блока (старший первым), последний - 255 - сумма
// остальных. Ответы прибора - тот же вид, длина с битом 0x80 (как тестовый покет 84 FF 64 18 в WorkPort).
//   3D чтение блоков: ответ 3D с данными блоков; блок 0 - опознание: ответ команды 23
//      (байты 6-9 заводской номер, 10 код типа, 11 число зон, 12 и 15 версия, 13 режим = 1, 14 = 1,
//      16 коммуникатор 0 нет / 1 GT / 2 GE, 17 версия протокола коммуникатора GE - 2, protokol=);
//      код типа - номер в списке types, с 1.
//   2C запись блоков: данные в образ, ответ 2C без данных; блок 0 - начало/конец записи
//      (байт 6 = 3 - перезапуск прибора, без ответа), блок 0x37 - команды радиоустройствам (байт 8:
//      0 добавить, 3 удалить по зоне в байте 9, 4 сброс, прочие - режимы).
//      Чтение блока 0x37 - регистр обучения: услышанное прибором радиоустройство (stdin: block 55 <hex>),
//      тип в байте 7 блока, номер в байтах 10-15, как в команде добавления; добавление очищает регистр.
//   3F служебные, подкоманда в байте 5: 11/12 установить часы, 34/44 прочитать часы (время - BCD), 15 запись журнала
//      по индексу (байты 6-9), 26 число записей журнала, 16 очистить журнал, 38 пароль,
//      2D/2E/2F ключ у считывателя: прочитать / найти в ключах образа / очистить буфер.
//   5A прошивка от программы прошивки (stubs/FlashUtility): байты 4-5 - номер куска (0 - начало), дальше
//      байты файла; прибор копит их (в файле soft=) и отвечает 5A без данных.
// Образ в файле (image=) лежит как образ настроек в программе: блок n с (n-1)*16.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PanelStub
{
    public class Panel : Device
    {
        static readonly string[] types = { "GranitNew", "GranitNewAuto", "GranitNewLav", "GL", "GAuto", "GLav", "Cobalt", "ExpressPowerPro", "ModemGtIp" };
        static readonly int[] zonesDefault = { 8, 8, 8, 40, 8, 8, 6, 8, 0 };
        static readonly byte[] testData = { 0x84, 0xFF, 0x64, 0x18 };

        byte[] image = new byte[0x10000 * 16];
        int used;
        string imageFile;
        int typeCode, zones, serial, vers1 = 50, vers2 = 49, komm, protokol, password;
        // записи журнала: событие, номер, атрибут, сек, мин, час, день, месяц, год
        List<byte[]> journal = new List<byte[]>();
        TimeSpan clock = TimeSpan.Zero;
        byte[] keyBuffer = new byte[7];
        // GL: радиоустройства в блоках 0x91.. (40), ключи в блоках 0x41.. (80)
        int deviceBlock, deviceCount, keyBlock, keyCount;
        DateTime lastReceived = DateTime.MinValue;
        // прошивка, принятая от программы прошивки, и файл, куда она пишется (soft=)
        List<byte> soft = new List<byte>();
        string softFile;

        public Panel(string type, Dictionary<string, string> opt)
        {
            typeCode = Array.IndexOf(types, type) + 1;
            if (typeCode == 0)
                throw new ArgumentException("Неизвестный тип прибора " + type);
            string v;
            zones = opt.TryGetValue("zones", out v) ? Convert.ToInt32(v) : zonesDefault[typeCode - 1];
            serial = opt.TryGetValue("serial", out v) ? Convert.ToInt32(v) : 0x12345;
            password = opt.TryGetValue("pass", out v) ? Convert.ToInt32(v) : 0;
            if (opt.TryGetValue("vers", out v))
            {
                vers1 = Convert.ToInt32(v.Split('.')[0]);
                vers2 = Convert.ToInt32(v.Split('.')[1]);
            }
            // Кобальт - с коммуникатором GE, как его собирает RemoteProgramming
            if (!opt.TryGetValue("komm", out v))
                v = type == "Cobalt" ? "GE" : "";
            komm = v == "GT" ? 1 : v == "GE" ? 2 : 0;
            protokol = opt.TryGetValue("protokol", out v) ? Convert.ToInt32(v) : komm == 2 ? 2 : 0;
            if (type == "GL")
            {
                deviceBlock = 0x91; deviceCount = 40;
                keyBlock = 0x41; keyCount = 80;
            }
            if (opt.TryGetValue("image", out imageFile) && File.Exists(imageFile))
            {
                byte[] b = File.ReadAllBytes(imageFile);
                Array.Copy(b, image, Math.Min(b.Length, image.Length));
                used = b.Length;
            }
            opt.TryGetValue("soft", out softFile);
            Event(15, 0, 0);
            // Гранит-Авто шлёт тестовый покет, пока с ним говорят: WorkPort шлёт ему только после него
            if (type == "GAuto")
                new Thread(() =>
                {
                    while (true)
                    {
                        Thread.Sleep(300);
                        // после quit вывод закрыт: поток кончается, а не роняет заглушку раньше socat
                        if (DateTime.Now - lastReceived < TimeSpan.FromSeconds(3))
                            try { Send(testData); } catch (ObjectDisposedException) { return; }
                    }
                }) { IsBackground = true }.Start();
        }

        public override byte[] Frame(byte[] body)
        {
            byte[] f = new byte[body.Length + 2];
            f[0] = (byte)(0x80 | f.Length);
            body.CopyTo(f, 1);
            f[f.Length - 1] = CheckSumm(f);
            return f;
        }

        protected override int FrameLength(List<byte> buffer)
        {
            return buffer[0] & 0x7F;
        }

        public override byte CheckSumm(byte[] frame)
        {
            int sum = 0;
            for (int i = 0; i < frame.Length - 1; i++)
                sum += frame[i];
            return (byte)(255 - (sum & 0xFF));
        }

        byte[] Body(params object[] parts)
        {
            List<byte> b = new List<byte>();
            foreach (object p in parts)
            {
                if (p is byte[])
                    b.AddRange((byte[])p);
                else
                    b.Add(Convert.ToByte(p));
            }
            return b.ToArray();
        }

        protected override void Handle(byte[] f)
        {
            lastReceived = DateTime.Now;
            if (f.Length < 7)
                return;
            int block = f[4] << 8 | f[5];
            int count = f[1] == 0xFF ? 1 : f[1];
            switch (f[2])
            {
                case 0x3D:
                    if (block == 0)
                        Send(Identification());
                    else
                    {
                        byte[] data = new byte[count * 16];
                        Array.Copy(image, (block - 1) * 16, data, 0, data.Length);
                        Send(Frame(Body(f[1], 0x3D, 0, f[4], f[5], data)));
                    }
                    break;
                case 0x2C:
                    if (block == 0)
                    {
                        // перезапуск после записи: прибор молчит, в журнале - старт
                        if (f[6] == 3)
                        {
                            Event(15, 0, 0);
                            return;
                        }
                    }
                    else
                    {
                        // блок 0x37 - регистр команд, не память; в блок радиоустройства пишутся его установки (байты 10-15)
                        if (block == 0x37)
                            Radio(f);
                        else if (block >= deviceBlock && block < deviceBlock + deviceCount && count == 1)
                            Array.Copy(f, 16, image, (block - 1) * 16 + 10, 6);
                        else
                            Array.Copy(f, 6, image, (block - 1) * 16, Math.Min(count * 16, f.Length - 7));
                        used = Math.Max(used, (block - 1 + count) * 16);
                        if (imageFile != null)
                            using (FileStream fs = File.Create(imageFile))
                                fs.Write(image, 0, used);
                    }
                    Send(Frame(Body(f[1], 0x2C, 0, f[4], f[5])));
                    break;
                case 0x3F:
                    Service(f);
                    break;
                case 0x5A:
                    if (block == 0)
                        soft.Clear();
                    for (int i = 6; i < f.Length - 1; i++)
                        soft.Add(f[i]);
                    if (softFile != null)
                        File.WriteAllBytes(softFile, soft.ToArray());
                    Send(Frame(Body(f[1], 0x5A, 0, f[4], f[5])));
                    break;
            }
        }

        byte[] Identification()
        {
            byte[] b = new byte[21];
            b[0] = 0xFF;
            b[1] = 0x23;
            BitConverter.GetBytes(serial).CopyTo(b, 5);
            b[9] = (byte)typeCode;
            b[10] = (byte)zones;
            b[11] = (byte)vers1;
            b[12] = 1;
            b[13] = 1;
            b[14] = (byte)vers2;
            b[15] = (byte)komm;
            b[16] = (byte)protokol;
            return Frame(b);
        }

        /// <summary> Команда радиоустройствам (блок 0x37): запись устройства в таблицу прибора </summary>
        void Radio(byte[] f)
        {
            for (int a = 0; a < deviceCount; a++)
            {
                int pos = (deviceBlock + a - 1) * 16;
                bool free = image[pos + 7] == 0 || image[pos + 7] == 0xFF;
                if (f[8] == 0 && free)
                {
                    // добавленное устройство уходит из регистра обучения
                    Array.Clear(image, (0x37 - 1) * 16, 16);
                    used = Math.Max(used, pos + 16);
                    Array.Clear(image, pos, 16);
                    image[pos + 6] = (byte)a;
                    image[pos + 7] = f[13];
                    image[pos + 9] = f[15];
                    Array.Copy(f, 16, image, pos + 10, 6);
                    return;
                }
                if (f[8] == 3 && !free && image[pos + 9] == f[9])
                {
                    Array.Clear(image, pos, 16);
                    return;
                }
            }
        }

        void Service(byte[] f)
        {
            byte sub = f[5];
            DateTime t = DateTime.Now + clock;
            switch (sub)
            {
                case 0x11:
                    clock = new DateTime(2000 + f[11], f[10], f[9], f[8], f[7], f[6]) - DateTime.Now;
                    break;
                case 0x12:
                    // Кобальт, Экспресс: секунды от 01.01.2001, старший байт первым
                    clock = new DateTime(2001, 1, 1).AddSeconds((uint)(f[6] << 24 | f[7] << 16 | f[8] << 8 | f[9])) - DateTime.Now;
                    break;
                case 0x34:
                case 0x44:
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, Time(t),
                        t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek)));
                    return;
                case 0x15:
                    int index = BitConverter.ToInt32(f, 6);
                    byte[] rec = index >= 0 && index < journal.Count ? journal[index] : new byte[9];
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, BitConverter.GetBytes(index), rec)));
                    return;
                case 0x26:
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, BitConverter.GetBytes(journal.Count))));
                    return;
                case 0x16:
                    journal.Clear();
                    break;
                case 0x38:
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, BitConverter.GetBytes(password))));
                    return;
                case 0x2D:
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, keyBuffer)));
                    return;
                case 0x2E:
                    int slot = 0;
                    for (int k = 0; k < keyCount && slot == 0 && Array.Exists(keyBuffer, x => x != 0); k++)
                    {
                        int pos = (keyBlock + k - 1) * 16, i = 0;
                        while (i < 7 && image[pos + i] == keyBuffer[i])
                            i++;
                        if (i == 7)
                            slot = k + 1;
                    }
                    Send(Frame(Body(0xFF, 0x3F, 0, 0, sub, keyBuffer, slot)));
                    return;
                case 0x2F:
                    keyBuffer = new byte[7];
                    break;
            }
            Send(Frame(Body(0xFF, 0x3F, 0, 0, sub)));
        }

        void Event(int code, int numm, int attr)
        {
            DateTime t = DateTime.Now + clock;
            journal.Add(Body(code, numm, attr, Time(t)));
        }

        /// <summary> Время прибора: сек, мин, час, день, месяц, год - двоично-десятичные </summary>
        static byte[] Time(DateTime t)
        {
            int[] v = { t.Second, t.Minute, t.Hour, t.Day, t.Month, t.Year % 100 };
            return Array.ConvertAll(v, x => (byte)(x / 10 * 16 + x % 10));
        }

        public override void Command(string[] w)
        {
            switch (w[0])
            {
                case "event":
                    Event(Convert.ToInt32(w[1]), Convert.ToInt32(w[2]), Convert.ToInt32(w[3]));
                    break;
                case "key":
                    byte[] k = Hex(w[1]);
                    keyBuffer = new byte[7];
                    Array.Copy(k, keyBuffer, Math.Min(7, k.Length));
                    break;
                case "clock":
                    clock = DateTime.Parse(w[1] + " " + w[2]) - DateTime.Now;
                    break;
                case "block":
                    byte[] d = Hex(w[2]);
                    Array.Copy(d, 0, image, (Convert.ToInt32(w[1]) - 1) * 16, Math.Min(16, d.Length));
                    break;
            }
        }
    }
}
