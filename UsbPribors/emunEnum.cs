namespace UsbPribors
{
    /// <summary>
    /// Tracks how far an object has gone: unchanged, read to the screen, read but not written, or
    /// written.
    /// </summary>
    public enum flagChange
    {
        None,       //объект не менялся
        Read,       //объект был только прочитан на экран
        Loader,     //объект был прочитан но запись не производилась
        Write       //объект был записан
    }

    /// <summary>
    /// Программа может быть запущена из меню "Программа" или кнопкой "Питатель" на форме
    /// </summary>
    public enum modeStartPribProgram
    {
        None,
        Program,    
        Pitatel     
    }
    public enum enParViewS18
    {
        ads,
        TestCode,
        NumbClt,
        Time,
        TimeOut,
        RZFree,
        RZDoor,
        Fire1,
        Kz1,
        Kz2,
        Drzs,
        Dzu,
        Wrwt,
        LogProd,
        Deviz,
        Schedule,
        Z1,
        Fire2Start,
        Fire2Stop,
        FireStartSost,
        FireStopSost,
        noDiscord
    }

    /// <summary>
    /// Как следует открыть клапан
    /// </summary>
    public enum openClapanAction
    {
        /// <summary>
        /// Bit flags (1, 2, 4), so they can be combined.
        /// </summary>
        autom = 0x01,//Автоматический по календарю (только для расписаний с календарем)
        force = 0x02,//Принудительно по команде ПК программы
        tm1 = 0x04 //Тестовый режим 
    }

 

    public enum loadDefConf
    {
        No,
        Yes
    }


    public enum versPribor
    {
        Old,
        New
    }

    public enum cmdLoadUsb
    {
        None,
        ReadConf,
        WriteConf
    }



    public enum enDeviceAction
    {
        UsbInstall,
        UsbUnInstall,
        PrtInstall,
        PrtUnInstall,
        None
    }


    /// <summary>
    /// В каком часовом поясе находится терминал
    /// </summary>
    public enum gmtInt
    {
        _00,
        _x10,
        _05,
        _x11,
        _10
    }

    


}
