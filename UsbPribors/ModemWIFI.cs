using System;

namespace UsbPribors
{
    /// <summary>
    /// Класс модема типа WIFI
    /// </summary>
    [Serializable()]
    public class ModemWIFI : Modem
    {
        /// <summary>
        /// The modem type code is passed straight to the Modem base constructor; this class adds no
        /// fields of its own.
        /// </summary>
        public ModemWIFI(int typeModem)
            : base(typeModem)
        {

        }
        /// <summary>
        /// Конвертирует данные с приборов в массив байтов
        /// </summary>
        /// <param name="pribor"></param>
        /// <returns></returns>
        public override byte[] convertToBytes(Pribor pribor)
        {
            // Always returns an empty array, never null, so callers that concatenate or measure
            // the result see zero bytes for this modem.
            return new byte[0];
        }

        /// <summary>
        /// Заполняет свойства прибора из массива байтов
        /// </summary>
        /// <param name="pribor"></param>
        /// <param name="b"></param>
        public override void convertToField(Pribor pribor, byte[] b)
        {

        }
    }
}
