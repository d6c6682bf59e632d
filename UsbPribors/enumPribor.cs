namespace UsbPribors
{
    #region GAuto: регистры, команды и коды панели (значения те же, что у GL, GLav и GranitNew)

    /// <summary> Режим поля конфигурации (arrFieldObj._modeLav) </summary>
    public enum typeIntervalParamm { apt = 0 }

    /// <summary> Команда покета (байт 2) </summary>
    public enum bufferCommandWrite
    {
        changeState = 1, commitBlockParamm = 3,
        setting = 0x2C, findOutState = 0x3D, setTimeAndDate = 0x3F, findOutJournal = 0x3F
    }

    /// <summary> Регистр чтения (байт 5) </summary>
    public enum registersForFindOutState { journal = 0x15, Training = 55, settings = 209, commState = 214, stateChangeBuffer = 216 }

    /// <summary> Регистр записи даты и времени (байт 5) </summary>
    public enum registersForBufferWrite { TimeAndDate = 0x11 }

    /// <summary> Регистр команд радиоустройствам (байт 5) </summary>
    public enum registersForRadioDevices { CommandRegistr = 55 }

    /// <summary> Команда радиоустройствам (байт 8) </summary>
    public enum commandsForRadioDevices { delDevice = 3, setResetBuff = 4 }

    /// <summary> Тип добавляемого радиоустройства </summary>
    public enum indexRadioDevice { Breloc = 2, Datchik_868 = 21 }

    /// <summary> Номер бита в байте параметров </summary>
    public enum funcAppocatedByte { numPCN = 0, categoryKey = 64 }

    /// <summary> Назначение ключа (_tma) </summary>
    public enum typeKey { ключОхраны = 1, ключМастера = 3 }

    /// <summary> Вид кода ключа (_typeKey) </summary>
    public enum typeKeyIndex { keyTouch = 2, keyHex = 3 }

    /// <summary> Разделы чтения/записи </summary>
    public enum partRead { generalSettings, line, key, kommAuto, rr }

    /// <summary> Канал записи </summary>
    public enum channelChoice { byCom }

    /// <summary> Состояние прибора </summary>
    public enum enStatePribor { identification = 1 }

    /// <summary> События для расписаний </summary>
    public enum typeEventIndex { Sbros, Postanovka, TihTrevoga, Trevoga, Vnimanie, Pojar, Neispravnost }

    /// <summary> Логика управления по расписанию </summary>
    public enum typeLogigControllSchedule { kotelif, teplPol, protechka, toVklKlap, exitHouse, avarOsv, envLamp, onOffEvent, fireClapan, fireGoodClapan }

    /// <summary> События журнала </summary>
    public enum typeUserEvent1
    {
        Postanovka = 1, Sbros = 2, Trevoga = 3, TihTrevoga = 4, Norma = 5, Neispravnost = 6, Vnimanie = 9, Pozar = 10,
        NeisprUstr = 11, VosstNeisprUstr = 12, VklVih = 13, VklVihOff = 14, SbrosTrevogi = 21, CriticalTemperature = 26, BalansLow = 28
    }
    #endregion

    #region GL
    /// <summary> Режим реле ПЦН: 3 - удалённое управление, для извещений не используется </summary>
    public enum ModeVRU { Empty = 3 }

    /// <summary> Тактика зоны: 3 - закрытая дверь (с задержкой) </summary>
    public enum typeMode { Timer = 3 }

    /// <summary> Коды типов радиоустройств (createArrTypeDevice) </summary>
    public enum _typeDevice { UKRSR = 4, RosSF = 14, RosSF_2 = 16 }
    #endregion

    /// <summary> Тип коммуникатора (Modem._typeModem) </summary>
    public enum typeKomm { GSM = 1, IP = 2 }

    /// <summary> КОД_ТИПА_МОДЕМА в МОДЕМ </summary>
    public enum typeModem { Ethernet = 3, GSM = 4, GSMLav = 5, TCPLav = 6 }

    /// <summary> КОД_ТИПА_КАНАЛА в КАНАЛ </summary>
    public enum typeCanal { gprs = 2 }
}
