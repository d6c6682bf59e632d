using System;
using System.Windows.Forms;

namespace UsbPribors
{
    #region Режимы работы
    public enum modeWorkPribor
    {
        /// <summary>
        /// Loader holds the character code of 'z', not a small number like the other modes.
        /// </summary>
        Loader = 'z', General = 1, AfterTaktik = 2, HandTaktik = 3
    }
    /// <summary>
    /// The values are not single bits, so combining them with OR gives values that are hard to tell
    /// apart.
    /// </summary>
    [Flags]
    public enum modeLavParamm
    {
        BaseParamm = 4, LavParamm = 5, AutoParamm = 6
    }
    /// <summary>
    /// название цели которой служит ссылка
    /// </summary>
    public enum typeRef
    {
        /// <summary>
        /// Входная линия
        /// </summary>
        LineIn,
        /// <summary>
        /// выходная линия
        /// </summary>
        LineOUT,
        /// <summary>
        /// проводной канал
        /// </summary>
        LineCANALS
    }
    /// <summary>
    /// Типы зон
    /// </summary>
    public enum typeZonePribor
    {
        /// <summary>
        /// пожарная
        /// </summary>
        FireZone = 0,
        /// <summary>
        /// охранная
        /// </summary>
        SecuryZone = 1,
        /// <summary>
        /// комбинированная
        /// </summary>
        AllZone = 2,
        /// <summary>
        /// точка доступа
        /// </summary>
        PointAccess = 3,
        /// <summary>
        /// не используемая
        /// </summary>
        NoUseZone = 4,
        /// <summary>
        /// температурная
        /// </summary>
        TemperatureZone = 5,
        /// <summary>
        /// системный параметр (не зона)
        /// </summary>
        system,
        /// <summary>
        /// без типа
        /// </summary>
        NotTypeZone,
        /// <summary>
        /// тихая тревога
        /// </summary>
        TihZone
    }
    #endregion
}
