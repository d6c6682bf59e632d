namespace UsbPribors
{
    /// <summary>
    /// The values are event codes that match bytes sent by the device.
    /// </summary>
    public enum enTemperatureSensor
    {
        NoEvent =0x00,    //!< Нет события
        Norma=0x48,       //!< Восстановление из неисправности
        Warning=0x49,     //!< Переход в неисправность
        Alarm=0x50        //!< Пожар
    }
}
