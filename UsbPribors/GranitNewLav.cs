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
        /// По модему на каждый коммуникатор из _listKomm: для "IP" - ModemIP, для "GT" - ModemGSMLav
        /// (типы 2 и 1, как их различают getErrKomm и kommWriteDB); без коммуникатора - модем
        /// GranitNew (его байты в прибор не пишутся, а ключа шифрования из базы он не требует)
        /// </summary>
        public override void createArrModem()
        {
            _arrModem = new List<Modem>();
            foreach (NN komm in _listKomm)
                _arrModem.Add(komm.name == "IP" ? new ModemIP(2) : komm.name == "GT" ? new ModemGSMLav(1) : (Modem)new ModemGSM(1));
        }
    }
}
