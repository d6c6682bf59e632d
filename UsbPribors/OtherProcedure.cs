/*
 * Marks each partition of a device as deletable or not from what refers to it, and turns six
 * reading-time bytes from the device into a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UsbPribors
{
    public static class OtherProcedure
    {
        /// <summary>
        /// Обновляет список Партиций и устанавливает флаг невозможности удаления
        /// при присутствии привязки к ней Шлейфа Сигнализации или Реле
        /// </summary>
        /// <param name="pr">Прибор</param>
        public static void FixVisiblePartition(Pribor pr)
        {
            foreach (Partition partit in pr._arrPartition)
            {
                // A partition stays undeletable while any input line or key carries its number in
                // _partition. With neither, _isDel becomes true.
                List<LinesIN> shs = pr._arrLineIN.FindAll(l => l._partition == partit._nummPart);
                List<Key> keys = pr._arrKey.FindAll(k => k._partition == partit._nummPart);
                if (shs.Count != 0 || keys.Count != 0)
                {
                    partit._isDel = false;
                }
                else
                {
                    partit._isDel = true;
                }
            }
        }

        /// <summary>
        /// Each byte is read as two decimal digits shown in hex form: index 0 is seconds, then
        /// minutes, hours, day and month, and index 5 is the year after 2000, so 0x15 gives "15"
        /// and year 2015. A byte whose hex form holds a letter digit makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public static DateTime ConvertByteToDateTime(byte[] bTime)
        { 
            // 20 15 11 01 22 29 - время считывания получено из прибора. 

            DateTime Times = new DateTime(Convert.ToInt32("20" + Convert.ToInt32(bTime[5].ToString("X2")).ToString("00")), Convert.ToInt32(BitConverter.ToString(bTime, 4, 1)), Convert.ToInt32(BitConverter.ToString(bTime, 3, 1)), Convert.ToInt32(BitConverter.ToString(bTime, 2, 1)), Convert.ToInt32(BitConverter.ToString(bTime, 1, 1)), Convert.ToInt32(BitConverter.ToString(bTime, 0, 1)));
            return Times;
        }
    }
}
