namespace Ixtario.Classes
{
    /// <summary>
    /// Функции
    /// </summary>
    public enum FunctionEnum
    {
        /// <summary>
        /// The values chain from one another rather than following declaration order. Map_Data is
        /// 1100 and Cryptokey_Data is 1130. Identificator_Descriptor is 1220 and CommIP_Export is
        /// 1770. DeviceFire_ExportToKey is 1950.
        /// </summary>
        Cryptokey_Data = 1100+30,
        Map_Data = 1100,
        Identificator_Descriptor = Cryptokey_Data+90,
        CommIP_Export = Identificator_Descriptor+550,

        /// <summary>
        /// Выгрузка конфигурации пожарного устройства в ключ
        /// </summary>
        DeviceFire_ExportToKey = CommIP_Export+180,

        None = 0,
    }
}
