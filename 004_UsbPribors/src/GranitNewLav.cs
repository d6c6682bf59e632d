using System;
using System.Collections.Generic;

namespace UsbPribors
{
    /// <summary>
    /// Класс "ГранитНью Лав" (коммуникаторы GT/IP); поля задаёт конструктор GranitNew
    /// </summary>
    public class GranitNewLav : GranitNew
    {
        public GranitNewLav(Int32 identifPribor, Int32 _countZone, Int32 idPribor) : base(identifPribor, _countZone, idPribor)
        {
        }

        /// <summary>
        /// По модему на каждый коммуникатор из _listKomm: для "IP" - ModemIP, иначе GSM-модем
        /// (типы 2 и 1, как их различают getErrKomm и kommWriteDB)
        /// </summary>
        public override void createArrModem()
        {
            _arrModem = new List<Modem>();
            foreach (NN komm in _listKomm)
                _arrModem.Add(komm.name == "IP" ? (Modem)new ModemIP(2) : new ModemGSMLav(1));
        }
    }
}
