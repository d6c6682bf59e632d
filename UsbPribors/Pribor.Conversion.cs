using System;
using System.Collections.Generic;

namespace UsbPribors
{
    /// <summary>
    /// Виртуальные методы прибора, которые переопределяют классы конкретных приборов
    /// (GranitNew, GL, GAuto, GLav, Cobalt, ExpressPowerPro). Базовая версия ничего не знает
    /// о раскладке памяти прибора: списки создаются пустыми, массивы возвращаются как есть.
    /// </summary>
    public partial class Pribor
    {
        /// <summary> Описание полей (колонок) всех разделов прибора </summary>
        public virtual void getArrField()
        {
        }

        /// <summary> Заполняем структуру праздничных дней </summary>
        public virtual void createArrHoliday()
        {
            _arrHoliday = new List<HolidayItem>();
        }

        /// <summary> Заполняем структуру коммуникаторов </summary>
        public virtual void createArrModem()
        {
            _arrModem = new List<Modem>();
        }

        /// <summary> Список типов радиоустройств </summary>
        public virtual void createArrTypeDevice()
        {
            _arrTypeDevice = new List<TypeDevice>();
        }

        /// <summary> Шаблон покета записи </summary>
        public virtual byte[] createArrByteForPocketsWrite()
        {
            return new byte[0];
        }

        /// <summary> Шаблон покета чтения </summary>
        public virtual byte[] createArrByteForPocketsRead()
        {
            return new byte[0];
        }

        /// <summary> Чтение count байт с позиции position как целого (младший байт первый) </summary>
        public virtual int convertByteToInt(byte[] b, int position, int count)
        {
            byte[] temp = new byte[4];
            Array.Copy(b, position, temp, 0, count);
            return BitConverter.ToInt32(temp, 0);
        }

        /// <summary> Запись младших count байт value в b с позиции position (младший байт первый) </summary>
        public virtual byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            byte[] temp = new byte[count];
            Array.Copy(BitConverter.GetBytes(value), 0, temp, 0, Math.Min(count, 4));
            Array.Copy(temp, 0, b, position, count);
            return b;
        }

        /// <summary> Перевод считанного с прибора массива байт в поля прибора </summary>
        public virtual byte[] convertArrInField(byte[] dataPriborSett)
        {
            return dataPriborSett;
        }

        /// <summary> Перевод полей прибора в массив байт для записи </summary>
        public virtual byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            return dataPriborSett;
        }

        #region из массива байт прибора в поля
        public virtual void arrPriborInByteGen(byte[] b)
        {
        }

        public virtual void arrPriborInByteLine(byte[] b, LinesIN line)
        {
        }

        public virtual void arrPriborInByteKey(byte[] b, Key key)
        {
        }

        public virtual void arrPriborInByteUser(byte[] b, Users user)
        {
        }

        public virtual void arrPriborInByteNameZone(byte[] b, LinesIN line)
        {
        }

        public virtual void arrPriborInByteNameRazdel(byte[] b, Partition part)
        {
        }

        public virtual void arrPriborInByteNameKey(byte[] b, Key key)
        {
        }

        public virtual void arrPriborInByteKomm(byte[] b, ModemGSMLav modem)
        {
        }

        public virtual void arrByteInPriborKommIP(byte[] b, ModemIP modem)
        {
        }
        #endregion

        #region из полей в массив байт прибора
        public virtual byte[] arrByteInPriborGen()
        {
            return new byte[0];
        }

        public virtual byte[] arrByteInPriborLine(LinesIN line)
        {
            return new byte[0];
        }

        public virtual byte[] arrByteInPriborUsers(Users user)
        {
            return new byte[0];
        }

        public virtual byte[] arrByteInPriborNameZone(LinesIN line)
        {
            return new byte[0];
        }

        public virtual byte[] arrByteInPriborNameRazdel(Partition part)
        {
            return new byte[0];
        }

        public virtual byte[] arrByteInPriborNameKey(Key key)
        {
            return new byte[0];
        }

        public virtual byte[] getArrByteinPriborKey(Key key)
        {
            return new byte[0];
        }
        #endregion

        /// <summary> Текст выбранного параметра </summary>
        public virtual string getTextParamm()
        {
            return "";
        }

        /// <summary> Значение выбранного параметра </summary>
        public virtual int getValueParamm()
        {
            return 0;
        }

        /// <summary> Список событий прибора </summary>
        public virtual List<NV> listEvents()
        {
            return new List<NV>();
        }
    }
}
