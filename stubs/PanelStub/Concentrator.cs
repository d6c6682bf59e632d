// Заглушка концентратора Гранит-L1 для TelLinkModule (Ixtario): шлёт серверу покеты, принятые
// с телефонной линии, и принимает его квитанции и команды. Покет: байты 0-1 - длина всего покета
// (15 бит, старший первым), 2 - страница шифра (0 - без шифра), 3 - адрес модема-получателя << 1
// (бит 0: 0 ГТС, 1 GSM), 4 - тип (FF, FD, FC, AA - служебные, прочие - событие), 5-6 - адрес
// модема-отправителя, 7 - признаки, дальше данные, 16 байт номера телефона (до 0xFF) и контрольная
// сумма: сумма байтов, инвертированная, с обратным порядком битов (TelLinkModule.CalculateCRC).
// Строка stdin "event <получатель> <отправитель> <hex данных>" шлёт событие (тип - номер посылки).
using System;
using System.Collections.Generic;

namespace PanelStub
{
    public class Concentrator : Device
    {
        int number;

        public override byte[] Frame(byte[] body)
        {
            byte[] f = new byte[body.Length + 3];
            f[0] = (byte)(0x80 | f.Length >> 8);
            f[1] = (byte)f.Length;
            body.CopyTo(f, 2);
            f[f.Length - 1] = CheckSumm(f);
            return f;
        }

        protected override int FrameLength(List<byte> buffer)
        {
            return buffer.Count < 2 ? 2 : (buffer[0] & 0x7F) << 8 | buffer[1];
        }

        public override byte CheckSumm(byte[] frame)
        {
            int sum = 0;
            for (int i = 0; i < frame.Length - 1; i++)
                sum += frame[i];
            byte inv = (byte)~sum, crc = 0;
            for (int i = 0; i < 8; i++)
                if ((inv & 1 << i) != 0)
                    crc |= (byte)(0x80 >> i);
            return crc;
        }

        /// <summary> Квитанции и команды сервера только выводятся (Receive) </summary>
        protected override void Handle(byte[] frame)
        {
        }

        public override void Command(string[] w)
        {
            if (w[0] != "event")
                return;
            int recipient = Convert.ToInt32(w[1]), sender = Convert.ToInt32(w[2]);
            byte[] data = Hex(w[3]);
            number = number % 0x7F + 1;
            byte[] body = new byte[6 + data.Length + 16];
            body[1] = (byte)(recipient << 1);
            body[2] = (byte)number;
            body[3] = (byte)(sender >> 8 & 0x7F);
            body[4] = (byte)sender;
            data.CopyTo(body, 6);
            for (int i = 6 + data.Length; i < body.Length; i++)
                body[i] = 0xFF;
            Send(Frame(body));
        }
    }
}
