using System;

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
    }
}
