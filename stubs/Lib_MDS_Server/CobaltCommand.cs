// Заглушка: замена серверной библиотеки Lib_MDS_Server (класс CobaltCommand). Собирает команду
// удалённого программирования по частям из описания RemoteProgrammingPribor.SendCommand:
// заголовок и полезная нагрузка (их передаёт вызывающий), B1 тип контрольной суммы
// (0 - 32-битная сумма байт), B4 контрольная сумма, L код устройства (заводской номер).
using System;
using System.Collections.Generic;

namespace Lib_MDS_Server.Db
{
    public class CobaltCommand
    {
        public byte[] GetPocket(List<byte> packet, int serialNumber)
        {
            List<byte> res = new List<byte>(packet);
            uint sum = 0;
            foreach (byte b in packet)
                sum += b;
            res.Add(0);
            res.AddRange(BitConverter.GetBytes(sum));
            res.AddRange(BitConverter.GetBytes(serialNumber));
            return res.ToArray();
        }
    }
}
