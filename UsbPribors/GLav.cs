using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Net;
using System.Threading;
using System.Windows.Forms;


namespace UsbPribors
{
    /// <summary>
    /// Most of the state this class reads and writes is not declared here and so comes from
    /// PriborLav. That includes _arrLineIN, _arrKey, _arrPartition, _listKomm, _arrModem and the
    /// scalar settings. This class supplies the device-specific sizes, frame layouts and byte
    /// offsets.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Охранно-пожарный-призма УСБ
    /// </summary>
    public class GLav : PriborLav
    {
        #region переменные
        /// <summary>
        /// Fixed capacities for this device. The createArr overrides below ignore the count they
        /// are given and pass these fields to the base class instead, so changing a capacity means
        /// changing these values, not the callers.
        /// </summary>
        private int countKey = 64;
        private int countRR = 32;
        private int countUser = 16;
        private int countSchedule = 10;
        // номер добавляемого/удаляемого радиоустройства
        public int _numDevice { get; set; }
        #endregion

        #region Конструкторы
        /// <summary>
        /// Sets the interface to USB and starts the device in state 1, the value convertArrInField
        /// also gives every stored state other than 4. The zone count goes into _countZone, which
        /// getArrByteinPriborKey later uses as the number of zone bits it writes into each key.
        /// </summary>
        public GLav(int identifPribor, int _countZone, int idPribor)
            : base(idPribor, identifPribor)
        {
            _typeInterfise = typeInterficeProgramming.Usb;
            _statePribor = 1;
            this._countZone = _countZone;
            _idPribor = idPribor;
            _identifPribor = identifPribor;
            // The parameter list and holiday list start empty here; the other arrays are created
            // by the separate createArr overrides.
            _arrNV = new System.Collections.Generic.List<NV>();
            _arrHoliday = new System.Collections.Generic.List<HolidayItem>();

            _textZoneRR = new string[3];
            _textZoneRR[0] = "Зона";
            _textZoneRR[1] = "Зона";
            _textZoneRR[2] = "Зоны";
        }

        /// <summary>
        /// Runs no setup of its own, so _arrNV, _arrHoliday and _textZoneRR stay unassigned by this
        /// constructor.
        /// </summary>
        public GLav()
        {
        } 
        #endregion

        #region Создание полей

        #region поля формы
        /// <summary>
        /// Поля на вкладке "Пользователи"
        /// </summary>
        public override void getArrField()
        {
            // Builds the descriptor lists for every settings tab and status grid, replacing any
            // lists built before. The third constructor argument is a field key. Strings such as
            // "typeZone" and "tma" are the same keys controlField switches on, so they must stay
            // in step with that method.
            _arrFieldGenPCN = new System.Collections.Generic.List<arrFieldObj>();
            // PCN relay options. Unlike most descriptors further down, these pass a trailing
            // explanatory text after the width.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn1mode", "Режим работы реле ПЦН1", "100", "• «Замкнут, если все зоны в норме» - контакты реле замкнуты, если все зоны в норме\n    (все зоны поставлены на охрану и отсутствуют тревоги),\n если хотя бы одна зона нарушена или снята с охраны – контакты реле размыкаются; \n\r• «Разомкнут, если тревога» - контакты реле замкнуты, если зоны которые поставлены на охрану в норме.\n    Контакты реле размыкаются, если нарушено хотя бы одна зона; \n\r• «Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;"));
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn2mode", "Режим работы реле ПЦН2", "100", "• «Замкнут, если все зоны в норме» - контакты реле замкнуты, если все зоны в норме\n    (все зоны поставлены на охрану и отсутствуют тревоги),\n если хотя бы одна зона нарушена или снята с охраны – контакты реле размыкаются; \n\r• «Разомкнут, если тревога» - контакты реле замкнуты, если зоны которые поставлены на охрану в норме.\n    Контакты реле размыкаются, если нарушено хотя бы одна зона; \n\r• «Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;"));
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn3", "Режим работы реле ПЦН 3", "100", "• «Всегда выключен» - Реле ПЦН3 никогда не будет включаться. \n\r• «Замкнут при пуске» - Реле ПЦН3 включится только в случае если произойдет Пожар1 или Пожар2 (в \n зависимости от параметра «Пуск по Пожар2/Пожар1»), либо по нажатию на кнопку «Пуск» на приборе. \n\r• «Замкнут при взятии» - Реле ПЦН3 включится только в случае если зоны будут взяты на охрану. \n\r• «Удаленное управление» - Реле ПЦН3 можно включить при помощи СМС (если установлен коммуникатор)"));
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "numFaultPcn", "Извещение о неисправности на реле ПЦН1 (кроме СЛ)", "100"));
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "fireNoGet", "Разрешить выдачу сигнала 'Пожар1' на ПЦН", "100", "Выдача сигнала «Пожар1» на ПЦН1/2/3 (для пожарных зон) – да/нет"));
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "fault220", "Извещение об отсутствии 220В на реле ПЦН4", "100", "Извещение об отсутствии 220В на реле ПЦН4 – да/нет; \n\r• Да – при появлении неисправности «отсутствие сети 220В» на реле ПЦН4 выдаётся извещение «Неисправность ЦБ. Сеть 220В»; \n\r• Нет – извещение «Неисправность ЦБ. Сеть 220В» на реле ПЦН4 не выдаётся;"));

            // General options. IWork, MainNumKomm, TimeToReserve, TimeToMain, nummObj and stateObj
            // correspond to the scalar settings that convertArrInField reads from 0xC84–0xC8F.
            _arrFieldGen = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "autoSet", "Автовозврат для охранных зон", "100", " При установке данной опции, если через 3 минуты после нарушения ШС восстановился, происходит возврат ШС в режим охраны. \nПри этом линия ПЦН восстанавливается, а остальные встроенные и внешние оповещатели остаются в режиме тревоги."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "zv", "Подтверждение звуком постановки/снятия ключом", "100", "При установке данной опции после постановки/снятия зон будет выдаваться кратковременный \nсигнал на акустическое устройство, подключенное к выходу прибора (сирена)."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "fireZv", "Ограничение времени звучания сирены при 'Пожаре2'", "100", "Если данная опция установлена, то при возникновении события Пожар сирена будет звучать в течение ограниченного времени \n(столько же, сколько и при возникновении других тревожных событий - 3 минуты). Если опция не установлена, сирена будет звучать до тех пор, пока не будет снята с охраны тревожная зона."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "IWork", "Интервал тестовых сообщений, с", "100", "Данный параметр указывает, с какой периодичностью прибор должен отправлять тестовые сообщения на пульт. \nОтправку тестовых сообщений можно отключить. \nПо этим интервалам система определяет наличие связи с прибором."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "MainNumKomm", "Номер основного коммуникатора", "100", "На самой плате коммуникатора можно установить приоритет его работы в приборе, (в \n можно увидеть «Основной» и «Резервный»). Данный параметр позволяет \n выбрать какой из подключенных коммуникаторов будет основным. Соответственно \n оставшийся коммуникатор станет резервным."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "TimeToReserve", "Время переключения на резервный коммуникатор, мин.", "100", "В случае, если коммуникатор,  по каким либо причинам (не смог дозвониться ни по \n одному из номеров, неисправен), то прибор переключится на резервный \n коммуникатор через установленное в данном параметре время. "));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "TimeToMain", "Время переключения обратно на основной коммуникатор, час.", "100", "В случае, если прибор, переключился на резервный коммуникатор, то через выбранный в  \n данном параметре промежуток времени прибор вернется на основной коммуникатор."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "nummObj", "Номер объекта", "100", "Указывается объект, на котором размещен центральный блок (из числа объектов, связанных с разделами прибора). \nИзвещения о техническом состоянии ЦБ, будут связаны с указанным объектом (например, при извещении о какой-либо \nнеисправности ЦБ прибора, этот объект в АРМ Оператора будет иметь красный шрифт). \nПо умолчанию, назначается объект, к которому привязывается первый раздел"));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "stateObj", "Статус прибора", "100", "Данная опция позволяет поставить на обслуживание или снять с обслуживания прибор \nв системе «Лавина». Если при добавлении или редактировании прибора выбрать \"Поставить на обслуживание\", \nто после добавления прибор автоматически встанет на охрану. \"Снять с обслуживания\" означает, \nчто прибор будет добавлен в систему, но не поставлен на охрану."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "sendTestMess", "Всегда отправлять тестовые извещения", "100"));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "IDExternal", "Идентификатор прибора (IDExternal)", "100", "Идентификатор прибора, используемый при ретрансляции событий из Лавины во внешние системы по \nпротоколу Surgard (ContactID). Должен быть уникальным в пределах всей базы данных."));

            // Per-zone columns. The first ten apply to every zone type (AllZone), and typeZone is
            // the column whose choices controlField builds from the zone's current _typeLine.
            _arrFieldLine = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "typeZone", "Тип зоны", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "nameZone", "Описание", "100"));

            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "part", "Раздел", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "note", "Круглосуточность", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "pcnPTV", "Номер ПЦН для вывода пожар, тревога, внимание", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "mode", "Тактика", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "dopMode", "Атрибут", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "tihTr", "Тихая тревога", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "zadSirVh", "Задержка сирены на вход", "100"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "addRU", "Добавить РУ", "100"));

            // These two columns pass new typeZonePribor[1], an array whose single element is the
            // enum's default value, instead of AllZone.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "callNarad", "Вызов наряда при срабатывании", "130"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "areaRoom", "Площадь покрытия, кв.м.", "130"));

            // Key grid columns. tma is the key-type column, and controlField offers the codes 1,
            // 126, 1002 and 1126 for it.
            _arrFieldKey = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "del", "Удалить", "100"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tmk", "Идентификатор", "200"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tma", "Тип ключа", "200"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tml", "Раздел", "200"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 2, "owner", "Владелец", "300"));

            // GSM communicator fields. getErrKomm walks this list when the modem at that index has
            // GSM type.
            _arrFieldModemGen = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "countSIM", "Наличие каналов GSM", "100"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummPhone1", "Номер телефона GSM"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummPhone2", "Номер телефона GSM (резервный)"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "timeCheckSim", "Время переключения между на резервный канал GSM, с"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "phonePCN", "Каналы концентраторов"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "isGPRS", "Наличие GPRS"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "GPRSSIM1", "Параметры инициализации GPRS-соединения SIM1"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "GPRSSIM2", "Параметры инициализации GPRS-соединения SIM2"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "periodTestGSM", "Интервал тестовых сообщений по GPRS, с"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "periodRepeat", "Время попыток отправки сщщбщения по GPRS, с"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "UDPLocal", "UDP-порт локальный"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "UDPRemote", "UDP-порт удаленный"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummKriptKeyGSM", "Номер ключа шифрования"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "state", "Город"));
            

            // IP communicator fields, walked by getErrKomm for modems of IP type.
            _arrFieldModemIP = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "lan", "IP-адрес модема (LAN)"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "mask", "Маска сети"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "gateWay", "IP-адрес шлюза"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "udp", "Порт (UDP)"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "periodTestIP", "Интервал тестовых сообщений, с"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "missedTestMess", "Допустимое кол-во пропущенных подряд тестовых сообщ."));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "wan", "IP-адрес модема (WAN)"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummKriptKeyIP", "Номер ключа шифрования"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "ipPCN", "IP-адрес концентратора"));
            _arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[1], 0, "state", "Город"));

            _arrFieldModemPhone = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldModemPhone.Add(new arrFieldObj(new typeZonePribor[1], 0, "kanalPhone", "Канал пульта"));
            _arrFieldModemPhone.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummPhone", "Номер пульта"));

            // The status view columns for zones, communicators, central-unit faults and radio
            // devices follow. They carry only a key, a caption and a width.
            _arrFieldStateLine = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "NumberZone", "Номер линии", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "type", "Тип", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "state", "Состояние", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "Napr", "Напряжение", "100"));

            _arrFieldStateKomm = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "NumberPhone", "Аппаратная версия", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "Cana", "Программная версия", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "TimeDialing", "Температура 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "Event", "Оператор GSM 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "IdLine", "Баланс 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "SettingSMS", "Уровень GSM сигнала 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "IdKey", "Температура 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "NotSendTM", "Оператор GSM 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "Password", "Баланс 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "FailtGSM", "Уровень GSM сигнала 2", "100"));

            _arrFieldStateFailure = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "Sir", "Сирена", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "Lampa", "Лампа", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "PCN3", "Реле ПЦН3 и выход ОК", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "PCN1", "Реле ПЦН1", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "PCN2", "Реле ПЦН2", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "AB", "Напряжение АБ", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "V220V", "Сеть 220В.", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "ResPit", "Резервное питание", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "Prizm200I", "Неисправность Призмы 200И", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "OK1", "Соединительная линия ОК", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "OK2", "Соединительная линия Сирена", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "LineLampa", "Соединительная линия Лампа", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "Korpuc", "Корпус", "100"));

            _arrFieldStateDevice = new System.Collections.Generic.List<arrFieldObj>();
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "address", "Адрес", "50"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "type", "Тип", "100"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummZone", "Зона", "40"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateZone", "Состояние", "100"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateConn", "Наличие связи", "110"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "statePitan", "Питание", "260"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateFault", "Неисправности", "110"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateKorpus", "Корпус", "60"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateAlarm", "Тревоги", "100"));
        } 
        #endregion

        /// <summary>
        /// Создание массива ключей для записи в прибор
        /// </summary>
        /// <param name="countKey"></param>
        public override void createArrKey(int countKey1)
        {
            // Passes the class field countKey (64), not countKey1, so the size of the key array is
            // fixed by this class.
            base.createArrKey(countKey);
        }

        public override void createArrRR(int countRR1)
        {
            // Same pattern: the radio-device array is sized by countRR (32).
            base.createArrRR(countRR);
        }

        public override void createArrModem()
        {
            // Rebuilds the modem list with exactly two entries. Their order matters:
            // convertArrInField and convertFieldInByte pair index 0 and index 1 with _listKomm[0]
            // and _listKomm[1] and with the image areas at 0x000 and 0x1B0.
            _arrModem = new System.Collections.Generic.List<Modem>();
            _arrModem.Clear();
            _arrModem.Add(new ModemIP(2));
            _arrModem.Add(new ModemGSMLav(1));
        }

        /// <summary>
        /// Создание массива пользователей
        /// </summary>
        public override void createArrUsers(int countUser1)
        {
            // The users array is sized by countUser (16), whatever argument is given.
            base.createArrUsers(countUser);
        }

        /// <summary>
        /// Создание массива журнала
        /// </summary>
        public override void createArrJournal()
        {
            // Replaces any existing journal with a new empty list.
            _arrJournal = new System.Collections.Generic.List<JournalItem>();
        }

        /// <summary>
        /// Создание массива расписания
        /// </summary>
        public override void createArrSchedule(int countSchedule1)
        {
            // The schedule array is sized by countSchedule (10).
            base.createArrSchedule(countSchedule);
        }

        //Лавина
        public override void createArrTypeDevice()
        {
            // Radio device types keyed by code 1–7, using TypeDevice as a code and name pair with
            // two extra numbers.
            _arrTypeDevice = new System.Collections.Generic.List<TypeDevice>();
            _arrTypeDevice.Add(new TypeDevice(1, "Призма-Р2", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(2, "ДИП-Р2", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(3, "ДИП-ИП-Р2", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(4, "ИПР-Р2", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(5, "Призма-Р2М", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(6, "Рапид-Р2", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(7, "Полюс-Р2", 1, 0));
        }

        //Лавина
        public override void createArrTypeKey()
        {
        }

        //Лавина
        public override void createArrTypeEvent()
        {
            // Event types keyed by code. Code 7 has no entry, so a search for it finds nothing.
            _arrTypeEvent = new System.Collections.Generic.List<TypeDevice>();
            _arrTypeEvent.Add(new TypeDevice(00, "Снят", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(01, "Норма (постановка)", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(02, "Тих. тревога", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(03, "Тревога", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(04, "Внимание", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(05, "Пожар", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(06, "Неисправность", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(08, "Протечка", 2, 0));
            _arrTypeEvent.Add(new TypeDevice(09, "Превышение температурного порога", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(10, "Понижение температуры", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(11, "Сработка ЛК", 2, 1));
        }


        /// <summary>
        /// Builds the list of sections offered for reading or writing. The first three are created
        /// with 1 as the third argument. Each communicator entry gets 1 only when its _listKomm
        /// name is neither "no" nor "find". Both _listKomm[0] and _listKomm[1] are indexed, so
        /// _listKomm needs at least two entries.
        /// </summary>
        public override System.Collections.Generic.List<NV> createListPartArray()
        {
            System.Collections.Generic.List<NV> list = new System.Collections.Generic.List<NV>();
            list.Add(NVFabric.CreateInt("Основные", 0, 1));
            list.Add(NVFabric.CreateInt("Зоны", 1, 1));
            list.Add(NVFabric.CreateInt("Ключи", 2, 1));
            list.Add(NVFabric.CreateInt("Коммуникатор 1", 3, _listKomm[0].name != "no" && _listKomm[0].name != "find" ? 1 : 0));
            list.Add(NVFabric.CreateInt("Коммуникатор 2", 4, _listKomm[1].name != "no" && _listKomm[1].name != "find" ? 1 : 0));
            return list;
        }


        /// <summary>
        /// Загрузка объекта для назначения индекса объекта
        /// </summary>
        public override void loadObjToPart()
        {
            // Runs only when the program works against the integration database and the device
            // already has a database id (-1 means none). For each of this device's partition rows
            // that is not marked deleted, it copies the object number, object id and partition id
            // into the Partition with the same partition number.
            if (MetaDataProgramm.isDBRaldador && _idPribor != -1)
            {
                DataView dvRowObj = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj from РАЗДЕЛ left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА where РАЗДЕЛ.УДАЛЕН = false and РАЗДЕЛ.КОД_ПРИБОРА = " + _idPribor);
                if (dvRowObj != null)
                {
                    for (int i = 0; i < dvRowObj.Count; i++)
                    {
                        // Every partition row is used. A row whose partition number is not
                        // present is skipped.
                        int nummPart = Convert.ToInt32(dvRowObj[i]["nummPart"].ToString());
                        Partition part = _arrPartition.Find(p => p._nummPart == nummPart);
                        if (part == null)
                            continue;
                        // The left join gives a null nummObj when the partition has no object; in
                        // that case the previous _nummObject is kept.
                        if (dvRowObj[i]["nummObj"] != DBNull.Value)
                            part._nummObject = Convert.ToInt32(dvRowObj[i]["nummObj"].ToString());
                        part._idObject = Convert.ToInt32(dvRowObj[i]["idObj"].ToString());
                        part._kodPart = Convert.ToInt32(dvRowObj[i]["idPart"].ToString());
                    }
                }
            }
        }

        public override void createButtons()
        {
            // Creates seven link labels, one per menu section. enabledButtonMenu finds them again
            // by comparing Tag.ToString() with these same codes (pr, zn, ky, pt, kmGT, st, ws), so
            // it depends on these exact tags and on this method having run first.
            _arrButtons = new System.Collections.Generic.List<LinkLabel>();
            LinkLabel llbPribor = new LinkLabel();
            llbPribor.Text = "";
            llbPribor.Tag = new NN("pr", "");
            llbPribor.Height = 27;
            _arrButtons.Add(llbPribor);

            LinkLabel llbZone = new LinkLabel();
            llbZone.Text = "";
            llbZone.Tag = new NN("zn", "");
            llbZone.Height = 27;
            _arrButtons.Add(llbZone);

            LinkLabel llbKey = new LinkLabel();
            llbKey.Text = "";
            llbKey.Tag = new NN("ky", "");
            llbKey.Height = 27;
            _arrButtons.Add(llbKey);

            LinkLabel llbPartition = new LinkLabel();
            llbPartition.Text = "";
            llbPartition.Tag = new NN("pt", "");
            llbPartition.Height = 27;
            _arrButtons.Add(llbPartition);

            LinkLabel llbKomm = new LinkLabel();
            llbKomm.Text = "";
            llbKomm.Tag = new NN("kmGT", "");
            llbKomm.Height = 27;
            _arrButtons.Add(llbKomm);

            LinkLabel llbState = new LinkLabel();
            llbState.Text = "";
            llbState.Tag = new NN("st", "");
            llbState.Height = 27;
            _arrButtons.Add(llbState);

            LinkLabel llbSoft = new LinkLabel();
            llbSoft.Text = "";
            llbSoft.Tag = new NN("ws", "");
            llbSoft.Height = 27;
            _arrButtons.Add(llbSoft);
        }

        /// <summary>
        /// Sets visibility and enabled state of the seven labels from the global connection flags,
        /// then stores a style name in each tag's name2. Not connected: all labels disabled.
        /// Connected but the configuration not read: only the software label is enabled.
        /// Configuration read with auto update: all disabled. Configuration read without auto
        /// update: all enabled except the software label.
        /// </summary>
        public override System.Collections.Generic.List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {
            LinkLabel llbPribor = _arrButtons.Find(b => b.Tag.ToString() == "pr");
            LinkLabel llbZone = _arrButtons.Find(b => b.Tag.ToString() == "zn");
            LinkLabel llbKey = _arrButtons.Find(b => b.Tag.ToString() == "ky");
            LinkLabel llbPartition = _arrButtons.Find(b => b.Tag.ToString() == "pt");
            LinkLabel llbKomm = _arrButtons.Find(b => b.Tag.ToString() == "kmGT");
            LinkLabel llbState = _arrButtons.Find(b => b.Tag.ToString() == "st");
            LinkLabel llbSoft = _arrButtons.Find(b => b.Tag.ToString() == "ws");
            llbPribor.Visible = true;
            llbZone.Visible = true;
            llbKey.Visible = true;
            llbPartition.Visible = true;
            llbKomm.Visible = true;
            llbState.Visible = true;
            llbSoft.Visible = true;

            if (MetaDataProgramm.isConnect)
            {
                if (MetaDataProgramm.isReadConf)
                {
                    if (AutoUpdate == isAutoUpdate.Yes)
                    {
                        llbPribor.Enabled = false;
                        llbZone.Enabled = false;
                        llbKey.Enabled = false;
                        llbPartition.Enabled = false;
                        llbKomm.Enabled = false;
                        llbState.Enabled = false;
                    }
                    else
                    {
                        if (MetaDataProgramm.isReadConf)
                        {
                            llbPribor.Enabled = true;
                            llbZone.Enabled = true;
                            llbKey.Enabled = true;
                            llbPartition.Enabled = true;
                            llbKomm.Enabled = true;
                        }
                        else
                        {
                            llbPribor.Enabled = false;
                            llbZone.Enabled = false;
                            llbKey.Enabled = false;
                            llbPartition.Enabled = false;
                            llbKomm.Enabled = false;
                        }
                        llbState.Enabled = true;
                    }
                    llbSoft.Enabled = false;
                }
                else
                {
                    llbPribor.Enabled = false;
                    llbZone.Enabled = false;
                    llbKey.Enabled = false;
                    llbPartition.Enabled = false;
                    llbKomm.Enabled = false;
                    llbState.Enabled = false;
                    llbSoft.Enabled = true;
                }
            }
            else
            {
                foreach (LinkLabel linkL in _arrButtons)
                    linkL.Enabled = false;
            }

            // Style names are chosen as follows: a label whose section word appears in nameForm
            // gets the Curr suffix; otherwise it gets Block when disabled or the plain name when
            // enabled. For example, nameForm "frmZone" with the zone label disabled still yields
            // zoneButtonCurr, because the form test comes first.
            if (nameForm.IndexOf("Pribor") == -1)
            {
                if (llbPribor.Enabled)
                    ((NN)llbPribor.Tag).name2 = "priborButton";
                else
                    ((NN)llbPribor.Tag).name2 = "priborButtonBlock";
            }
            else
                ((NN)llbPribor.Tag).name2 = "priborButtonCurr";

            if (nameForm.IndexOf("Zone") == -1)
            {
                if (llbZone.Enabled)
                    ((NN)llbZone.Tag).name2 = "zoneButton";
                else
                    ((NN)llbZone.Tag).name2 = "zoneButtonBlock";
            }
            else
                ((NN)llbZone.Tag).name2 = "zoneButtonCurr";

            if (nameForm.IndexOf("Key") == -1)
            {
                if (llbKey.Enabled)
                    ((NN)llbKey.Tag).name2 = "keyButton";
                else
                    ((NN)llbKey.Tag).name2 = "keyButtonBlock";
            }
            else
                ((NN)llbKey.Tag).name2 = "keyButtonCurr";

            if (nameForm.IndexOf("Partition") == -1)
            {
                if (llbPartition.Enabled)
                    ((NN)llbPartition.Tag).name2 = "partitionButton";
                else
                    ((NN)llbPartition.Tag).name2 = "partitionButtonBlock";
            }
            else
                ((NN)llbPartition.Tag).name2 = "partitionButtonCurr";

            if (nameForm.IndexOf("Komm") == -1)
            {
                if (llbKomm.Enabled)
                    ((NN)llbKomm.Tag).name2 = "kommButton";
                else
                    ((NN)llbKomm.Tag).name2 = "kommButtonBlock";
            }
            else
                ((NN)llbKomm.Tag).name2 = "kommButtonCurr";

            if (nameForm.IndexOf("State") == -1)
            {
                if (llbState.Enabled)
                    ((NN)llbState.Tag).name2 = "stateButton";
                else
                    ((NN)llbState.Tag).name2 = "stateButtonBlock";
            }
            else
                ((NN)llbState.Tag).name2 = "stateButtonCurr";

            // The software label has no Curr style: when nameForm contains Soft, it is given the
            // plain softButton name.
            if (nameForm.IndexOf("Soft") == -1)
            {
                if (llbSoft.Enabled)
                    ((NN)llbSoft.Tag).name2 = "softButton";
                else
                    ((NN)llbSoft.Tag).name2 = "softButtonBlock";
            }
            else
                ((NN)llbSoft.Tag).name2 = "softButton";

            // The labels are changed in place inside _arrButtons; the list returned here is new
            // and empty.
            return new System.Collections.Generic.List<LinkLabel>();
        }

        /// <summary>
        /// массив способов связи прибора
        /// </summary>
        public override void createListKanalsWrite()
        {
            // USB is the only write channel offered, with value 0.
            _listKanals = new System.Collections.Generic.List<NV>();
            _listKanals.Add(NVFabric.CreateInt("USB", 0, 0));
        }

        //Лавина
        public override void createArrTypeModeSchedule()
        {
            // Schedule mode types keyed by code. As in the event table, code 7 is not present.
            _arrTypeModeSchedule = new System.Collections.Generic.List<TypeDevice>();
            _arrTypeModeSchedule.Add(new TypeDevice(00, "Управление обогревом (отоплением) по температуре", 2, 1));
            _arrTypeModeSchedule.Add(new TypeDevice(01, "Включение теплого пола (жалюзи) по расписанию", 0, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(02, "Контроль водопротечки", 0, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(03, "Периодическое ТО водяных клапанов", 0, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(04, "Частичное отключение энергии при выходе из дома", 2, 1));
            _arrTypeModeSchedule.Add(new TypeDevice(05, "Аварийное освещение", 1, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(06, "Автоматизация охраны периметра", 1, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(08, "Включение/Выключение устройства по событию", 2, 0));
            _arrTypeModeSchedule.Add(new TypeDevice(09, "Удаление дыма через клапан", 2, 1));
            _arrTypeModeSchedule.Add(new TypeDevice(10, "Активация огнезащитного клапана", 2, 1));
        }

        /// <summary>
        /// создает 23 байта кадра для записи
        /// </summary>
        /// <returns></returns>
        public override byte[] createArrByteForPocketsWrite()
        {
            // Write frame template. Byte 0 holds the frame length (23), bytes 1 and 2 are fixed
            // header values, and bytes 3–5 start at zero, with byte 5 later set to the block
            // number. Callers put up to 16 data bytes at offsets 6–21 and the Func.calcCheckSumm
            // result in byte 22. That checksum must be computed after every other byte is set.
            byte[] arr = new byte[23];
            arr[0] = 23;
            arr[1] = 0xFF;
            arr[2] = 0x2C;
            arr[3] = 0;
            arr[4] = 0;
            arr[5] = 0;
            return arr;
        }

        public override byte[] createArrByteForPocketsRead()
        {
            // Read frame template of 7 bytes: the length, the same 0xFF byte, a third byte
            // different from the write template, two zero bytes, the block number in byte 5 set by
            // the caller, and the checksum in byte 6.
            byte[] arr = new byte[7];
            arr[0] = 7;
            arr[1] = 0xFF;
            arr[2] = 0x3D;
            arr[3] = 0;
            arr[4] = 0;
            return arr;
        }

        /// <summary>
        /// запрос, отправляемый при подключении устройства
        /// </summary>
        public override void connectPock()
        {
            byte[] arrByte;
            for (int p = 216; p <= 217; p++)
            {
                arrByte = createArrByteForPocketsRead();
                arrByte[5] = (byte)(214);
                // The checksum is taken over the finished frame and stored in its last byte, the
                // order every frame builder in this class follows.
                arrByte[arrByte.Length - 1] = Func.calcCheckSumm(arrByte);
                MetaDataProgramm.wp.AddPocketWrite(arrByte);
            }
        }

        /// <summary>
        /// Turns a read or write request into the ordered set of section frames on the shared
        /// queue. A communicator section is included only when its _listKomm name is neither "no"
        /// nor "find". For reads, the communicator status blocks 214–215 are queued once per such
        /// communicator, so twice when both are present. Radio-device status is read only when
        /// MetaDataProgramm.isRR is set. Any other action string queues nothing.
        /// </summary>
        public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, System.Collections.Generic.List<NV> listPart)
        {
            switch (action)
            {
                case "read":
                    fillQueueReadEntity("genParamm");
                    fillQueueReadEntity("LineParamm");
                    fillQueueReadEntity("KeyParamm");
                    fillQueueReadEntity("stateGenParamm");
                    if (_listKomm[0].name != "no" && _listKomm[0].name != "find")
                    {
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm1");
                    }
                    if (_listKomm[1].name != "no" && _listKomm[1].name != "find")
                    {
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm2");
                    }
                    fillQueueReadEntity("stateLineParamm");
                    if (MetaDataProgramm.isRR)
                    {
                        fillQueueReadEntity("stateLineRR");
                        fillQueueReadEntity("trainingDevice");
                    }
                    break;
                case "write":
                    // A write starts with the Begin frame and ends with the End frames. The
                    // general, zone, key and communicator blocks are queued in between.
                    fillQueueWriteEntity("Begin", pocketNull, dataSettings);
                    fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                    fillQueueWriteEntity("LineParamm", pocketNull, dataSettings);
                    fillQueueWriteEntity("KeyParamm", pocketNull, dataSettings);
                    if (_listKomm[0].name != "no" && _listKomm[0].name != "find")
                        fillQueueWriteEntity("KommGSMParamm1", pocketNull, dataSettings);
                    if (_listKomm[1].name != "no" && _listKomm[1].name != "find")
                        fillQueueWriteEntity("KommGSMParamm2", pocketNull, dataSettings);
                    fillQueueWriteEntity("End", pocketNull, dataSettings);
                    break;
            }
        }

        /// <summary>
        /// Заполняет массив отправки для записи в прибор
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            // Builds write frames for one section and adds them to MetaDataProgramm.wp. For data
            // sections, the frame's block number n selects the image slice: 16 bytes are copied
            // from dataSettings at (n - 1) * 16 into frame bytes 6–21. dataSettings must therefore
            // reach past the highest block used.
            int h = 0;
            byte[] arr = new byte[6];
            switch (viewAction)
            {
                //pocketNull первые два
                case "Begin":
                    // Begin is block 0 carrying the two pocketNull bytes in frame bytes 7 and 8,
                    // so pocketNull needs at least two elements.
                    arr = createArrByteForPocketsWrite();
                    arr[7] = pocketNull[0];
                    arr[8] = pocketNull[1];
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                //Общие параметры
                case "genParamm":
                    // Block 201 carries the 16 bytes at 3200 (0xC80), the general area that
                    // convertFieldInByte fills. Bytes 0xC80–0xC83 hold flags and 0xC84–0xC8F hold
                    // scalar settings.
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 201;
                    h = 3200;
                    Array.Copy(dataSettings, h, arr, 6, 16);
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                //зоны
                case "LineParamm":
                    // Zone blocks 193–200. Block 193 starts at (193 - 1) * 16 = 3072 = 0xC00, and
                    // the eight blocks carry 128 bytes: the 4-byte records of 32 zones that
                    // convertFieldInByte writes from 0xC00.
                    for (int n = 193; n <= 200; n++)
                    {
                        arr = createArrByteForPocketsWrite();
                        arr[5] = (byte)n;
                        h = (n - 1) * 16;
                        Array.Copy(dataSettings, h, arr, 6, 16);
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //Ключи
                case "KeyParamm":
                    // Key blocks 65–192. Block 65 starts at 64 * 16 = 1024 = 0x400 and block 192
                    // ends at 0xBFF, so 128 frames carry the image bytes from the start of the key
                    // area onward.
                    for (int p = 65; p <= 192; p++)
                    {
                        arr = createArrByteForPocketsWrite();
                        arr[5] = (byte)p;
                        h = (p - 1) * 16;
                        Array.Copy(dataSettings, h, arr, 6, 16);
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //Связь 1
                case "KommGSMParamm1":
                    // Communicator 1 section. Before the data blocks comes one frame on block 27
                    // with 0x55 in byte 21. After them come two frames on block 27 with 0x33 and
                    // then 0x44 in that byte. These marker frames carry no image data.
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 27;
                    arr[arr.Length - 2] = 0x55;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    // For a GT communicator, blocks 1–27 are sent. They cover image bytes 0–431
                    // (0x000–0x1AF), the whole first communicator area of 0x1B0 bytes.
                    if (_listKomm[0].name == "GT")
                    {
                        for (int l = 1; l <= 27; l++)
                        {
                            arr = createArrByteForPocketsWrite();
                            arr[5] = (byte)l;
                            h = (l - 1) * 16;
                            Array.Copy(dataSettings, h, arr, 6, 16);
                            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                            MetaDataProgramm.wp.AddPocketWrite(arr);
                        }
                    }
                    // For an IP communicator, only blocks 1–13 are sent, covering image bytes
                    // 0–207. A name that is neither GT nor IP sends the marker frames alone.
                    if (_listKomm[0].name == "IP")
                    {
                        for (int k = 1; k <= 13; k++)
                        {
                            arr = createArrByteForPocketsWrite();
                            arr[5] = (byte)k;
                            h = (k - 1) * 16;
                            Array.Copy(dataSettings, h, arr, 6, 16);
                            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                            MetaDataProgramm.wp.AddPocketWrite(arr);
                        }
                    }
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 27;
                    arr[arr.Length - 2] = 0x33;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 27;
                    arr[arr.Length - 2] = 0x44;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                //Связь 2
                case "KommGSMParamm2":
                    // Communicator 2 mirrors communicator 1, using block 54 for its marker frames.
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 54;
                    arr[arr.Length - 2] = 0x55;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    if (_listKomm[1].name == "GT")
                    {
                        // Blocks 28–54 cover image bytes 432–863, the second 0x1B0-byte area
                        // starting at 0x1B0.
                        for (int r = 28; r <= 54; r++)
                        {
                            arr = createArrByteForPocketsWrite();
                            arr[5] = (byte)r;
                            h = (r - 1) * 16;
                            Array.Copy(dataSettings, h, arr, 6, 16);
                            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                            MetaDataProgramm.wp.AddPocketWrite(arr);
                        }
                    }
                    if (_listKomm[1].name == "IP")
                    {
                        // The IP variant sends blocks 28–41, covering image bytes 432–655.
                        for (int q = 28; q <= 41; q++)
                        {
                            arr = createArrByteForPocketsWrite();
                            arr[5] = (byte)q;
                            h = (q - 1) * 16;
                            Array.Copy(dataSettings, h, arr, 6, 16);
                            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                            MetaDataProgramm.wp.AddPocketWrite(arr);
                        }
                    }
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 54;
                    arr[arr.Length - 2] = 0x33;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 54;
                    arr[arr.Length - 2] = 0x44;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                //имена зон
                case "NameZone":
                    // Name blocks use a two-byte block number, written big-endian into frame bytes
                    // 4 and 5. For q = 39 on a little-endian machine, BitConverter gives
                    // 0x27,0x00, which is reversed to 0x00,0x27, so byte 4 is 0 and byte 5 is 39.
                    for (int q = 39; q <= 53; q++)
                    {
                        arr = createArrByteForPocketsWrite();
                        byte[] arrB = new byte[2];
                        arrB = BitConverter.GetBytes((short)q);
                        Array.Reverse(arrB);
                        arr[4] = arrB[0];
                        arr[5] = arrB[1];

                        // Blocks 39–53 take image bytes 608 to 847.
                        h = (q - 1) * 16;
                        Array.Copy(dataSettings, h, arr, 6, 16);
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //сброс эезерв
                case "End":
                    // End sends two frames on block 0, with 1 and then 3 in byte 6. Begin uses the
                    // same block with byte 6 left at 0, so byte 6 is what tells these block-0
                    // frames apart.
                    arr = createArrByteForPocketsWrite();
                    arr[5] = (0);
                    arr[6] = 1;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    arr = createArrByteForPocketsWrite();
                    arr[5] = (0);
                    arr[6] = 3;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    // Blocks the calling thread for 500 ms after both End frames are queued, so
                    // the caller returns half a second later.
                    Thread.Sleep(500);
                    break;
                // DelDevice and AddDevice both use _numDevice, which must be set before these
                // actions are queued. AddDevice takes its type from
                // MetaDataProgramm.currTyperDevice and passes -1 as its third argument.
                case "DelDevice":
                    fillQueueWriteEntityDelDev(_numDevice);
                    break;
                case "AddDevice":
                    fillQueueWriteEntityAddDev(MetaDataProgramm.currTyperDevice, _numDevice, -1);
                    break;
                case "SettingDevice":
                    // Block 55 frames select a radio-device operation by byte 8: 1 stateAddDevice,
                    // 2 EndDevice, 3 delete, 4 reset, 5 SettingDevice, 6 modeWriteRR, 7
                    // modeNoWriteRR. AddDevice leaves byte 8 at 0. SettingDevice also puts
                    // _litera, _z and _p into bytes 19, 20 and 21, each cut to its low byte.
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 55;
                    arr[6] = 0;
                    arr[8] = 5;
                    arr[19] = (byte)_litera;
                    arr[20] = (byte)_z;
                    arr[21] = (byte)_p;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                case "stateAddDevice":
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 55;
                    arr[6] = 0;
                    arr[8] = 1;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                case "EndDevice":
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 55;
                    arr[6] = 0;
                    arr[8] = 2;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                // Reset reads _waitNumberDevice, so that field must hold the target before this
                // action is queued.
                case "resetDevice":
                    fillQueueWriteEntityResetDev(_waitNumberDevice);
                    break;
                case "modeWriteRR":
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 55;
                    arr[6] = 0;
                    arr[8] = 6;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                case "modeNoWriteRR":
                    arr = createArrByteForPocketsWrite();
                    arr[5] = 55;
                    arr[6] = 0;
                    arr[8] = 7;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
            }
        }

        //Лавина
        public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            // Add-device frame on block 55 with byte 8 left at 0. Byte 13 holds the device type
            // and byte 15 the zone number. Type 2 also sets byte 14 to 6, and type 21 copies six
            // bytes of _settDev._settDev into bytes 16–21. Neither branch touches byte 15.
            byte[] arr = createArrByteForPocketsWrite();
            arr[5] = 55;
            arr[6] = 0;
            arr[13] = (byte)typeDevice;
            if (typeDevice == 2)
                arr[14] = 6;
            else if (typeDevice == 21)
                Array.Copy(_settDev._settDev, 0, arr, 16, 6);    //серийник
            arr[15] = (byte)nummZone;
            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
            MetaDataProgramm.wp.AddPocketWrite(arr);
        }

        //Лавина
        public override void fillQueueWriteEntityDelDev(int nummZone)
        {
            // Delete-device frame, operation 3 in byte 8. Bytes 9–21 are first filled with 255
            // from a 13-byte buffer, then byte 9 is replaced by the zone number, so every byte
            // after it up to the checksum stays 255.
            byte[] arr = createArrByteForPocketsWrite();
            arr[5] = 55;
            arr[6] = 0;
            arr[8] = 3;
            byte[] arr1 = new byte[13];
            Func.fillArrayByte(arr1, 255);
            Array.Copy(arr1, 0, arr, 9, arr1.Length);
            arr[9] = (byte)nummZone;
            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
            MetaDataProgramm.wp.AddPocketWrite(arr);
        }

        //Лавина
        public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
        {
            // Reset frame, operation 4. Byte 21 takes _waitNumberDevice, cut to a byte.
            byte[] arr = createArrByteForPocketsWrite();
            arr[5] = 55;
            arr[6] = 0;
            arr[8] = 4;
            arr[21] = (byte)_waitNumberDevice;
            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
            MetaDataProgramm.wp.AddPocketWrite(arr);
        }

        //Лавина
        public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
        {
            // Clock-setting frame of 14 bytes on block 17. Seconds, minutes, hours, day, month and
            // year go in bytes 6–11, the weekday in byte 12 and the checksum in byte 13. Each
            // value is cut to a byte without range checks.
            byte[] arr = new byte[14];
            arr[0] = 14;
            arr[1] = 0xFF;
            arr[2] = 0x3F;
            arr[5] = 17;
            arr[6] = (byte)sec;
            arr[7] = (byte)min;
            arr[8] = (byte)hour;
            arr[9] = (byte)day;
            arr[10] = (byte)mount;
            // Only the last two year digits are sent, taken as characters 2–3 of the decimal text:
            // 2025 gives "25" and byte 25. A year with fewer than four digits makes Substring
            // throw.
            arr[11] = Convert.ToByte(year.ToString().Substring(2, 2));
            // DayOfWeek counts Sunday as 0; this frame sends Sunday as 7 and keeps Monday–Saturday
            // as 1–6.
            if ((int)dow == 0)
                arr[12] = 7;
            else
                arr[12] = (byte)(int)dow;
            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
            MetaDataProgramm.wp.AddPocketWrite(arr);
        }

        /// <summary>
        /// Заполняет массив отправки для чтения журнала из прибора
        /// </summary>
        public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {
            // Queues one 11-byte frame on block 21 for each event index from left to right
            // inclusive; indexes 5 to 7 give three frames. If left is greater than right, nothing
            // is queued.
            for (int i = indexTempLeftEventJournal; i <= indexRightEventJournal; i++)
            {
                byte[] arr = new byte[11];
                arr[0] = 11;
                arr[1] = 0xFF;
                arr[2] = 0x3F;
                arr[5] = 21;
                byte[] intByte = new byte[4];
                // The index goes into bytes 6–9 in BitConverter's byte order, which is
                // little-endian on common hardware: 300 becomes 0x2C,0x01,0x00,0x00.
                intByte = BitConverter.GetBytes(i);
                Array.Copy(intByte, 0, arr, 6, intByte.Length);
                arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                MetaDataProgramm.wp.AddPocketWrite(arr);
            }
        }

        /// <summary>
        /// Same block-21 frame as fillQueueReadEntityJournal, for a single index.
        /// </summary>
        public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            byte[] arr = new byte[11];
            arr[0] = 11;
            arr[1] = 0xFF;
            arr[2] = 0x3F;
            arr[5] = 21;
            byte[] intByte = new byte[4];
            intByte = BitConverter.GetBytes(indexNextEventJournal);
            Array.Copy(intByte, 0, arr, 6, intByte.Length);
            arr[arr.Length - 1] = Func.calcCheckSumm(arr);
            MetaDataProgramm.wp.AddPocketWrite(arr);
        }

        /// <summary>
        /// Заполняет массив отправки для чтения из прибора
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override void fillQueueReadEntity(string viewAction)
        {
            // Builds read frames for one section. Each is the 7-byte read template with a block
            // number in byte 5 and a checksum in byte 6, queued on MetaDataProgramm.wp. The block
            // numbers are the same ones fillQueueWriteEntity pairs with image bytes (n - 1) * 16.
            // Unknown section names queue nothing.
            byte[] arr;
            switch (viewAction)
            {
                //Общие параметры
                case "genParamm":
                    // Block 201, the general area at 0xC80.
                    arr = createArrByteForPocketsRead();
                    arr[5] = 201;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;

                //зоны
                case "LineParamm":
                    //делается в цикле
                    for (int n = 193; n <= 200; n++)
                    {
                        // Zone blocks 193–200, eight frames.
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)n;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //Ключи на приборе
                case "KeyParamm":
                    //делается в цикле
                    for (int p = 65; p <= 192; p++)
                    {
                        // Key blocks 65–192, which is 128 frames in one call.
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)p;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //связь1
                case "KommGSMParamm1":
                    //делается в цикле
                    for (int k = 1; k <= 27; k++)
                    {
                        // Both communicator sections request all 27 blocks of their area whether
                        // the communicator is GT or IP, unlike the write path, which sends fewer
                        // blocks for IP.
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)k;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //связь2
                case "KommGSMParamm2":
                    //делается в цикле
                    for (int l = 28; l <= 54; l++)
                    {
                        // Blocks 28–54, the second communicator area.
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)l;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;

                //имена зон
                case "NameZone":
                    //делается в цикле
                    for (int q = 39; q <= 50; q++)
                    {
                        // Name blocks 39–50, with the two-byte big-endian block number in bytes 4
                        // and 5 as in the write case.
                        arr = createArrByteForPocketsRead();
                        byte[] arrB = new byte[2];
                        arrB = BitConverter.GetBytes((short)q);
                        Array.Reverse(arrB);
                        arr[4] = arrB[0];
                        arr[5] = arrB[1];
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;

                //состояния
                case "stateGenParamm":
                    // Status blocks: 209 for stateGenParamm, 210–213 for stateLineParamm, 214–215
                    // for stateKommGSMParamm and 216–227 for stateLineRR. None of them has a write
                    // case in this class.
                    arr = createArrByteForPocketsRead();
                    arr[5] = 209;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                case "stateLineParamm":
                    for (int r = 210; r <= 213; r++)
                    {
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)r;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                case "stateKommGSMParamm":
                    for (int t = 214; t <= 215; t++)
                    {
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)t;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                //состояния РР
                //состояние устроств:
                case "stateLineRR":
                    for (int x = 216; x <= 227; x++)
                    {
                        arr = createArrByteForPocketsRead();
                        arr[5] = (byte)x;
                        arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                        MetaDataProgramm.wp.AddPocketWrite(arr);
                    }
                    break;
                // Queues a reset write frame for _waitNumberDevice before the block-55 read, so
                // the two go out in that order.
                case "trainingDevice":
                    fillQueueWriteEntityResetDev(_waitNumberDevice);
                    arr = createArrByteForPocketsRead();
                    arr[5] = 55;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                // Requests block 214 followed by block 216.
                case "changeKommRR":
                    arr = createArrByteForPocketsRead();
                    arr[5] = 214;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    arr = createArrByteForPocketsRead();
                    arr[5] = 216;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                #region Уасбак функционал
                // Standalone 7-byte frames built without the templates. clearBuffKey uses the
                // clock and journal frames' third byte with block 47. addKey uses the read
                // template's third byte with block 228.
                case "clearBuffKey":
                    arr = new byte[7];
                    arr[0] = 7;
                    arr[1] = 0xFF;
                    arr[2] = 0x3F;
                    arr[5] = 47;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                case "addKey":
                    arr = new byte[7];
                    arr[0] = 7;
                    arr[1] = 0xFF;
                    arr[2] = 0x3D;
                    arr[5] = 228;
                    arr[arr.Length - 1] = Func.calcCheckSumm(arr);                    
                    MetaDataProgramm.wp.AddPocketWrite(arr);
                    break;
                #endregion
            }
        }

        #endregion
        #region Работа с полями формы

        
        #region Общие функции
        /// <summary>
        /// Преобразует список событий в строку (для лога)
        /// </summary>
        /// <returns></returns>
        public override string getTextParamm()
        {
            // Returns the name of the first entry in _arrNV whose value equals its select, or an
            // empty string when none does. controlField must have filled _arrNV first.
            string text = "";
            foreach (NV nv in _arrNV)
                if (nv.value == nv.select)
                {
                    text = nv.name;
                    break;
                }
            return text;
        }

        /// <summary>
        /// Преобразует список событий в байт (для лога)
        /// </summary>
        /// <returns></returns>
        public override int getValueParamm()
        {
            // Same search returning the value instead. It gives 0 both for a match whose value is
            // 0 and for no match, so this result alone cannot tell them apart.
            int val = 0;
            foreach (NV nv in _arrNV)
                if (nv.value == nv.select)
                {
                    val = nv.value;
                    break;
                }
            return val;
        }
        #endregion
        #region Формирование списка
        /// <summary>
        /// Список событий тип объекта журнала
        /// </summary>
        public override System.Collections.Generic.List<NV> listEvents()
        {
            // Journal event types keyed by code: 1–15 and then 26–28, with 16–25 absent. Codes 8
            // and 15 are the only ones created with 1 as the third argument.
            return new System.Collections.Generic.List<NV>()
                    {
                       NVFabric.CreateInt("Постановка на охрану",1, 0),
                       NVFabric.CreateInt("Снятие с охраны",2, 0),
                       NVFabric.CreateInt("Тревога",3, 0),
                       NVFabric.CreateInt("Тревога (тревожная кнопка)",4, 0),
                       NVFabric.CreateInt("Восстановление радиоустройства из тревоги",5, 0),
                       NVFabric.CreateInt("Неисправность радиоустройства",6, 0),
                       NVFabric.CreateInt("Восстановление радиоустройства из неисправности",7, 0),
                       NVFabric.CreateInt("Начало конфигурирования радиоустройства",8, 1),
                       NVFabric.CreateInt("Внимание",9, 0),
                       NVFabric.CreateInt("Пожар",10, 0),
                       NVFabric.CreateInt("Неисправность ЦБ",11, 0),
                       NVFabric.CreateInt("ЦБ норма",12, 0),
                       NVFabric.CreateInt("Включение выхода ПЦН по команде",13, 0),
                       NVFabric.CreateInt("Выключение выхода ПЦН по команде",14, 0),
                       NVFabric.CreateInt("Старт прибора",15, 1),
                       NVFabric.CreateInt("Критическое значение температуры",26, 0),
                       NVFabric.CreateInt("Пропадание GSM сигнала",27, 0),
                       NVFabric.CreateInt("Низкий баланс SIM-карты",28, 0)
                    };
        }

        #endregion
        #region Запросы из приложения в библиотеку

        /// <summary>
        /// Возвращает список полей, в которых есть ошибка (идентификаторы для выдачи сообщений)
        /// </summary>
        public override System.Collections.Generic.List<errorParamm> getErrorControlField()
        {
            // Returns a new empty list; no field is checked here.
            System.Collections.Generic.List<errorParamm> resErr = new System.Collections.Generic.List<errorParamm>();
            return resErr;
        }

        /// <summary>
        /// For a communicator whose name is neither "no" nor "find", walks the field list for its
        /// modem type. For each field, controlField fills _arrNV and an error is recorded when
        /// getTextParamm finds no selected entry. Error ids are the running count of resErr, so
        /// they continue from entries already in the list passed in. Modem types other than GSM and
        /// IP add nothing.
        /// </summary>
        private System.Collections.Generic.List<errorParamm> getErrKomm(int nummKomm, string tableName, System.Collections.Generic.List<errorParamm> resErr)
        {
            if (_listKomm[nummKomm].name != "no" && _listKomm[nummKomm].name != "find")
            {
                switch (_arrModem[nummKomm]._typeModem)
                {
                    case (int)typeKomm.GSM:
                        foreach (arrFieldObj ps in _arrFieldModemGen)
                        {
                            // controlField is given 0 and nummKomm as indexSwitch and indexArr,
                            // and it clears _arrNV first, so each check sees only that field's
                            // options.
                            controlField(0, nummKomm, tableName, ps._nameField);
                            if (getTextParamm() == "")
                                resErr.Add(new errorParamm(resErr.Count, tableName, ps._name, ps._nameField, 0, nummKomm));
                        }
                        break;
                    case (int)typeKomm.IP:
                        foreach (arrFieldObj ps in _arrFieldModemIP)
                        {
                            controlField(0, nummKomm, tableName, ps._nameField);
                            if (getTextParamm() == "")
                                resErr.Add(new errorParamm(resErr.Count, tableName, ps._name, ps._nameField, 0, nummKomm));
                        }
                        break;
                }
            }
            return resErr;
        }

        /// <summary>
        /// Формирует NV объект на основе данных об объекте
        /// </summary>
        /// <param name="indexSwitch">Индекс образца (в _arrParamm)</param>
        /// <param name="indexArr">Номер в массиве данных из прибора (для каждого типа списаний с него формируется отдельно массив)</param>
        /// <param name="nameParam">Имя поля (в объекте)</param>
        public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {
            // Fills _arrNV with the choices for one field. GetParammSettings.getParamm runs first,
            // then the cases here add options for typeZone and tma. Finally, for the dgvPhone
            // grid, _arrNV is replaced by the list from GetParammSettings.parammPhone. This method
            // sets _typeControl only in the two cases shown.
            _arrNV.Clear();
            GetParammSettings.getParamm(this, indexSwitch, indexArr, nameParamm);
            switch (nameParamm)
            {
                // indexArr indexes _arrLineIN here, and each option is built with that zone's
                // current _typeLine as its third argument.
                case "typeZone":
                    _arrNV.Add(NVFabric.CreateZone("Пожарная", typeZonePribor.FireZone, _arrLineIN[indexArr]._typeLine));
                    _arrNV.Add(NVFabric.CreateZone("Охранная", typeZonePribor.SecuryZone, _arrLineIN[indexArr]._typeLine));
                    _arrNV.Add(NVFabric.CreateZone("Не используется", typeZonePribor.NoUseZone, _arrLineIN[indexArr]._typeLine));
                    _typeControl = "ComboBox";
                    break;
                // Key type codes 1, 126, 1002 and 1126; indexArr indexes _arrKey.
                // arrPriborInByteKey produces these codes when reading keys, and it can also leave
                // a raw 2.
                case "tma":
                    _arrNV.Add(NVFabric.CreateInt("Ключ охраны", 1, _arrKey[indexArr]._tma));
                    _arrNV.Add(NVFabric.CreateInt("Ключ контроля наряда", 126, _arrKey[indexArr]._tma));
                    _arrNV.Add(NVFabric.CreateInt("Ключ тревоги с наруш. зоны", 1002, _arrKey[indexArr]._tma));
                    _arrNV.Add(NVFabric.CreateInt("Ключ тревоги без наруш. зоны", 1126, _arrKey[indexArr]._tma));
                    _typeControl = "ComboBox";
                    break;
            }
            if (nameGrid == "dgvPhone") // Модемы
                _arrNV = GetParammSettings.parammPhone(this, indexSwitch, indexArr, nameGrid, nameParamm);
        }

        #region Функции с полями под прибор
        /// <summary>
        /// Функция заполнения данными из интерфейсной части программы
        /// </summary>
        /// <param name="nameParamm"></param>
        /// <param name="cbValue"></param>
        public override void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
        {
            // All value changes from the form go through SetParammSettings.setParamm with this
            // device, the field key, the chosen value, an index and optional text.
            SetParammSettings.setParamm(this, nameParamm, cbValue, index, text);
        }
        #endregion
        #endregion
        
        #endregion

        #region Функции преобразования
        #region Побитовые
        /// <summary>
        /// преобразует массив байт в число
        /// </summary>
        /// <returns></returns>
        public override int convertByteToInt(byte[] b, int position, int count)
        {
            // Copies count bytes from position into a zeroed 4-byte buffer and reads them as an
            // Int32 in BitConverter's byte order. Bytes 0x88,0x13 with count 2 give 5000. count
            // must be between 0 and 4.
            byte[] destArray = new byte[4];
            Array.Copy(b, position, destArray, 0, count);
            return BitConverter.ToInt32(destArray, 0);
        }
        /// <summary>
        /// заменяет часть массива байт числом обрезая его до count знаков
        /// </summary>
        /// <returns></returns>
        public override byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            // Writes the low count bytes of value into b at position and returns the same array.
            // At most four bytes come from the value, and for a count above 4 the extra bytes are
            // zeros. Value 5000 with count 2 writes 0x88,0x13.
            byte[] destArray = new byte[count];
            Array.Copy(BitConverter.GetBytes(value), 0, destArray, 0, Math.Min(4, count));
            Array.Copy(destArray, 0, b, position, count);
            return b;
        }


        #endregion

        #region Прибор
        /// <summary>
        /// конвертирует массив байт из прибора в структурный массив
        /// </summary>
        public override byte[] convertArrInField(byte[] dataPriborSett)
        {
            // Decodes the whole settings image into fields and returns the image unchanged. It
            // needs _arrLineIN, _arrPartition, _arrKey, _arrModem and a two-entry _listKomm to
            // exist.
            int h = 0;
            _IWork = dataPriborSett[0xC84];
            _IWorkDisarmed = dataPriborSett[0xC8F];
            _MainNumKomm = dataPriborSett[0xC85];
            _idProg = dataPriborSett[0xC86];
            IdProgToParse();
            _TimeToReserve = dataPriborSett[0xC8A];
            _TimeToMain = dataPriborSett[0xC8B];
            // The object number is two bytes at 0xC8C in BitConverter's order, and the upper two
            // bytes of the buffer stay zero: 0x39,0x30 gives 12345.
            byte[] arrayByte = new byte[4];
            Array.Copy(dataPriborSett, 0xC8C, arrayByte, 0, 2);
            _nummObj = BitConverter.ToInt32(arrayByte, 0);
            // Only 4 is kept as a state; every other stored byte becomes 1.
            _statePribor = dataPriborSett[0xC8E] != 4 ? 1 : 4;
            //Общие параметры
            byte[] arrGen = new byte[4];
            // The four general flag bytes at 0xC80–0xC83 are decoded by arrPriborInByteGen.
            Array.Copy(dataPriborSett, 0xC80, arrGen, 0, 4);
            arrPriborInByteGen(arrGen);
            //зоны
            h = 0xC00;
            // Zones are read as consecutive 4-byte records from 0xC00, one per entry of _arrLineIN
            // in list order.
            foreach (LinesIN line in _arrLineIN)
            {
                byte[] arr = new byte[4];
                Array.Copy(dataPriborSett, h, arr, 0, 4);
                arrPriborInByteLine(arr, line);
                h = h + 4;
            }
            // Second pass over the zones. A zone whose partition is 0 is moved to partition 1, and
            // every partition used by a zone is marked checked. The partition number is used as a
            // 1-based index into _arrPartition.
            foreach (LinesIN line in _arrLineIN)
            {
                if (line._partition != 0)
                    _arrPartition[line._partition - 1]._isChecked = true;
                else
                {
                    line._partition = 1;
                    _arrPartition[line._partition - 1]._isChecked = true;
                }
            }
            //ключи
            h = 0x400;
            // Keys are consecutive 16-byte records from 0x400, one per entry of _arrKey; with 64
            // keys that spans 0x400–0x7FF.
            foreach (Key key in _arrKey)
            {
                byte[] arr = new byte[16];
                Array.Copy(dataPriborSett, h, arr, 0, 16);
                arrPriborInByteKey(arr, key);
                h = h + 16;
            }
            //связь
            if (_listKomm[0].name != "")
            {
                // Communicator 1 is decoded when its _listKomm name is not empty. It occupies the
                // first 0x1B0 (432) bytes and is decoded as GSM or IP according to the modem's
                // _typeModem; each cast expects the object to be of the matching class.
                byte[] komm1 = new byte[0x1B0];
                Array.Copy(dataPriborSett, 0x000, komm1, 0, komm1.Length);
                // Any exception while decoding is caught and dropped, leaving whatever fields the
                // decoder had already set.
                try
                {
                    if (_arrModem[0]._typeModem == (int)typeKomm.GSM)
                        arrPriborInByteKomm(komm1, (ModemGSMLav)_arrModem[0]);
                    else if (_arrModem[0]._typeModem == (int)typeKomm.IP)
                        arrByteInPriborKommIP(komm1, (ModemIP)_arrModem[0]);
                }
                catch { }
            }
            if (_listKomm[1].name != "")
            {
                byte[] komm2 = new byte[0x1B0];
                // Communicator 2 takes the next 432 bytes, starting at 0x1B0.
                Array.Copy(dataPriborSett, 0x1B0, komm2, 0, komm2.Length);
                try
                {
                    if (_arrModem[1]._typeModem == (int)typeKomm.GSM)
                        arrPriborInByteKomm(komm2, (ModemGSMLav)_arrModem[1]);
                    else if (_arrModem[1]._typeModem == (int)typeKomm.IP)
                        arrByteInPriborKommIP(komm2, (ModemIP)_arrModem[1]);
                }
                catch { }
            }
            return dataPriborSett;
        }

        /// <summary>
        /// заполняет общие параметры из массива байт прибора
        /// </summary>
        public override void arrPriborInByteGen(byte[] b)
        {
            // Byte 0 holds the PCN1 mode from bit 0 and the PCN2 mode from bit 2, so each takes
            // two bits, and a stored value 2 is read as 0. Byte 1 holds one flag per bit 0–7 and
            // byte 2 holds the PCN3 mode from bit 0. Byte 3 is not read.
            _pcn1mode = Func.getIntFromByte(b[0], 0, 3);
            _pcn1mode = _pcn1mode == 2 ? 0 : _pcn1mode;
            _pcn2mode = Func.getIntFromByte(b[0], 2, 3);
            _pcn2mode = _pcn2mode == 2 ? 0 : _pcn2mode;
            _pcn3 = Func.getIntFromByte(b[2], 0, 3);
            _numFaultPcn = Func.getIntFromByte(b[1], 0, 1);
            _fault220 = Func.getIntFromByte(b[1], 1, 1);
            _faultSir = Func.getIntFromByte(b[1], 2, 1);
            _zv = Func.getIntFromByte(b[1], 3, 1);
            _fireZv = Func.getIntFromByte(b[1], 4, 1);
            _autoSet = Func.getIntFromByte(b[1], 5, 1);
            _fireNoGet = Func.getIntFromByte(b[1], 6, 1);
            _tihTrSRU = Func.getIntFromByte(b[1], 7, 1);
        }

        /// <summary>
        /// заполняет параметры зоны из массива байт прибора
        /// </summary>
        public override void arrPriborInByteLine(byte[] b, LinesIN line)
        {
            // Zone record layout, mirrored by arrByteInPriborLine. Byte 0 holds delSet from bit 0,
            // delSir at bit 2, silent at bit 3, mode from bit 4 and numPcnFault at bit 6. Byte 1
            // bit 7 holds notm, byte 2 bit 0 holds delSirZv, and byte 3 holds the partition
            // number.
            line._delSet = Func.getIntFromByte(b[0], 0, 3);
            line._delSir = Func.getIntFromByte(b[0], 2, 1);
            line._silent = Func.getIntFromByte(b[0], 3, 1);
            int mode = Func.getIntFromByte(b[0], 4, 3);
            line._mode = mode;
            // Mode 0 or 1 makes the zone a fire zone, and mode 2 or 3 a security zone. Any other
            // mode leaves _typeLine as it was.
            if (mode == 0 || mode == 1)
                line._typeLine = typeZonePribor.FireZone;
            else if (mode == 2 || mode == 3)
                line._typeLine = typeZonePribor.SecuryZone;
            line._numPcnFault = Func.getIntFromByte(b[0], 6, 1);
            line._notm = Func.getIntFromByte(b[1], 7, 1);
            line._delSirZv = Func.getIntFromByte(b[2], 0, 1);
            // Partition bytes 1–40 are kept, while 0 and anything above 40 become partition 1. The
            // result is therefore at least 1, and _arrPartition must be large enough for that
            // number to index it.
            if (b[3] > 0 && b[3] < 41)
                line._partition = b[3];
            else
                line._partition = 1;
            if (line._partition != 0)
                _arrPartition[line._partition - 1]._isChecked = true;
        }

        /// <summary>
        /// заполняет ключ из массива байт прибора
        /// </summary>
        public override void arrPriborInByteKey(byte[] b, Key key)
        {
            // Byte 7 is the key type. Only 1, 2 and 126 count as a present key; any other value
            // clears the key, setting _tma to -1 and the name to empty.
            int tma = b[7];
            if (tma == 1 || tma == 2 || tma == 126)
            {
                string tmk = "";
                // Byte 0 = 2 with byte 1 = 1 marks a type-3 key. Its identifier is the hex text of
                // bytes 2–6 read from the last digit back, skipping F digits: bytes
                // 0x34,0x12,0xFF,0xFF,0xFF give "3412FFFFFF" and then "2143".
                if (b[1] == 1 && b[0] == 2)
                {
                    string hex = BitConverter.ToString(b, 2, 5).Replace("-", "");
                    for (int i = hex.Length - 1; i >= 0; i--)
                    {
                        if (hex[i].ToString() != "F")
                            tmk += hex[i].ToString();
                    }
                    key._typeKey = 3;
                }
                else
                {
                    // Otherwise bytes 0–6 are reversed and written as 14 hex digits. Bytes 01 23
                    // 45 67 89 AB CD give "CDAB8967452301", which getArrByteinPriborKey turns back
                    // into the same bytes.
                    byte[] arrTmk = new byte[7];
                    Array.Copy(b, 0, arrTmk, 0, 7);
                    Array.Reverse(arrTmk);
                    tmk = BitConverter.ToString(arrTmk, 0, 7).Replace("-", "");
                    key._typeKey = 2;
                }
                key._tmk = tmk;
                // For types 2 and 126, the identifier is looked up in the integration database by
                // substring match, and the first row decides the code. If byte 1 of its ДАННЫЕ is
                // 0, database key type 4 gives 1126 and type 1 gives 126, while other types keep
                // the code. If byte 1 is nonzero, the code becomes 1002. With no connection or no
                // row, the device's code is kept.
                if (tma == 2 || tma == 126)
                {
                    if (DBConnectionManager.connIntegr != null)
                    {
                        DataView dvKey = Func.SelectDb(DBConnectionManager.connIntegr, "select КЛЮЧИ.КОД_ТИПА_КЛЮЧА as typeKey, КЛЮЧИ.ДАННЫЕ from ИДЕНТИФИКАТОР left join КЛЮЧИ on ИДЕНТИФИКАТОР.КОД_ИДЕНТИФИКАТОРА = КЛЮЧИ.КОД_ИДЕНТИФИКАТОРА where ИДЕНТИФИКАТОР.ИДЕНТИФИКАТОР like '%" + tmk + "%' and КЛЮЧИ.УДАЛЕН = 0");
                        if (dvKey != null && dvKey.Count != 0)
                        {
                            byte[] data = (byte[])dvKey[0]["ДАННЫЕ"];
                            if (data[1] == 0)
                            {
                                if (Convert.ToInt32(dvKey[0]["typeKey"]) == 4)
                                    tma = 1126;
                                else if (Convert.ToInt32(dvKey[0]["typeKey"]) == 1)
                                    tma = 126;
                            }
                            else
                                tma = 1002;
                        }
                    }
                }
                key._tma = tma;
                // Byte 15 holds the key's partition number.
                key._partition = b[15];
            }
            else
            {
                key._tma = -1;
                key._def = "";
            }
        }

        /// <summary>
        /// заполняет параметры GSM коммуникатора из массива байт прибора
        /// </summary>
        public override void arrPriborInByteKomm(byte[] b, ModemGSMLav modem)
        {
            // Layout of the 432-byte GSM area. Bytes 8 and 9 hold dialing settings, and six
            // 17-byte phone records start at 13 (13, 30, … 98). SIM numbers occupy 128–137 and
            // 138–147, and the encryption key number is byte 149. The SIM count and switch time
            // are bytes 278 and 279.
            modem._dialNumm = b[8];
            modem._waitAnswer = b[9];
            modem._countSIM = b[278];
            modem._timeSwitchSIM = b[279];
            // Each phone record is decoded and matched to a database channel by
            // convertArrToStructNumm; _arrPhone must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                byte[] arrNumm = new byte[17];
                Array.Copy(b, 13 + i * 17, arrNumm, 0, 17);
                modem._arrPhone[i] = convertArrToStructNumm(arrNumm);
            }
            byte[] arrSim = new byte[10];
            Array.Copy(b, 128, arrSim, 0, 10);
            modem._nummSim1 = convertArrPhoneToString(arrSim);
            arrSim = new byte[10];
            Array.Copy(b, 138, arrSim, 0, 10);
            modem._nummSim2 = convertArrPhoneToString(arrSim);
            modem._nummKeyCrypt = b[149];

            // Text fields: APN 1 at 280 (30 bytes), user 1 at 310 and password 1 at 330 (20 bytes
            // each), APN 2 at 350 (30 bytes), user 2 at 380 and password 2 at 400 (20 bytes each).
            // A field whose first byte is 0 or 255 is skipped, so the modem keeps its previous
            // text for it.
            byte[] arrText = new byte[30];
            Array.Copy(b, 280, arrText, 0, arrText.Length);
            if (arrText[0] != 0 && arrText[0] != 255)
                modem._accessPointName1 = Func.AsciiArrayToStringNo255And0(arrText).Trim();
            arrText = new byte[20];
            Array.Copy(b, 310, arrText, 0, arrText.Length);
            if (arrText[0] != 255 && arrText[0] != 0)
                modem._userNameSIM1 = Func.AsciiArrayToStringNo255And0(arrText).Trim();
            arrText = new byte[20];
            Array.Copy(b, 330, arrText, 0, arrText.Length);
            if (arrText[0] != 255 && arrText[0] != 0)
                modem._passwordSIM1 = Func.AsciiArrayToStringNo255And0(arrText).Trim();
            arrText = new byte[30];
            Array.Copy(b, 350, arrText, 0, arrText.Length);
            if (arrText[0] != 255 && arrText[0] != 0)
                modem._accessPointName2 = Func.AsciiArrayToStringNo255And0(arrText).Trim();
            arrText = new byte[20];
            Array.Copy(b, 380, arrText, 0, arrText.Length);
            if (arrText[0] != 255 && arrText[0] != 0)
                modem._userNameSIM2 = Func.AsciiArrayToStringNo255And0(arrText).Trim();
            arrText = new byte[20];
            Array.Copy(b, 400, arrText, 0, arrText.Length);
            if (arrText[0] != 255 && arrText[0] != 0)
                modem._passwordSIM2 = Func.AsciiArrayToStringNo255And0(arrText).Trim();

            // The GPRS setting follows from which APNs are set: none gives 0, only the first gives
            // 1, and both give 3. Having only the second set matches no branch and leaves _isGPRS
            // unchanged. Both APN strings must be non-null here.
            if (modem._accessPointName1.Replace("\0", "") == "" && modem._accessPointName2.Replace("\0", "") == "")
                modem._isGPRS = 0;
            else if (modem._accessPointName1.Replace("\0", "") != "" && modem._accessPointName2.Replace("\0", "") == "")
                modem._isGPRS = 1;
            else if (modem._accessPointName1.Replace("\0", "") != "" && modem._accessPointName2.Replace("\0", "") != "")
                modem._isGPRS = 3;

            modem._intervalTestMessage = b[420];
            modem._periodRepeatMessage = b[421];
            // The test interval and repeat period are bytes 420 and 421. The local and remote UDP
            // ports are two-byte values at 422 and 424, so 0x88,0x13 gives port 5000.
            byte[] arrPort = new byte[4];
            Array.Copy(b, 422, arrPort, 0, 2);
            modem._UDPPortLocal = BitConverter.ToInt32(arrPort, 0);
            arrPort = new byte[4];
            Array.Copy(b, 424, arrPort, 0, 2);
            modem._UDPPortRemout = BitConverter.ToInt32(arrPort, 0);
        }

        /// <summary>
        /// заполняет параметры IP коммуникатора из массива байт прибора
        /// </summary>
        public override void arrByteInPriborKommIP(byte[] b, ModemIP modem)
        {
            // IP area layout: LAN address at 30, destination at 34, gateway at 38 and mask at 42,
            // four bytes each. The UDP port is at 46–47, the mode at 23, the test interval at 48,
            // the repeat count at 50, the key number at 53 and the WAN address at 70. The modem's
            // target arrays must already hold at least four bytes.
            Array.Copy(b, 30, modem._IPAddressLAN, 0, 4);
            byte[] arrWan = new byte[4];
            Array.Copy(b, 70, arrWan, 0, arrWan.Length);
            // An all-zero WAN address is replaced by the LAN address.
            if (Func.comparArr(new byte[4], arrWan))
                Array.Copy(b, 30, modem._IPAddressWAN, 0, 4);
            else
                Array.Copy(b, 70, modem._IPAddressWAN, 0, 4);
            Array.Copy(b, 42, modem._maskNet, 0, 4);
            Array.Copy(b, 38, modem._gateway, 0, 4);
            Array.Copy(b, 34, modem._IPDestination, 0, 4);
            // The destination is turned into dotted text, and the first КАНАЛ row whose ТЕЛЕФОН
            // equals it supplies _idDestination. With no such row, the previous id stays.
            IPAddress ipDestination = new IPAddress(modem._IPDestination);
            string ipText = ipDestination.ToString();
            DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where ТЕЛЕФОН = '" + ipText + "'");
            if (dvCanal != null && dvCanal.Count != 0)
                modem._idDestination = Convert.ToInt32(dvCanal[0]["КОД_КАНАЛА"]);
            byte[] arrPort = new byte[4];
            Array.Copy(b, 46, arrPort, 0, 2);
            modem._UDPPort = BitConverter.ToInt32(arrPort, 0);
            modem._modePribor = b[23];
            modem._intervalTestMessage = b[48];
            modem._countRepeatMessage = b[50];
            modem._nummKeyCrypt = b[53];
        }

        /// <summary>
        /// заполняет пользователя из массива байт прибора
        /// </summary>
        public override void arrPriborInByteUser(byte[] b, Users user)
        {
            // Decodes a 32-byte user record, mirrored by arrByteInPriborUsers. A record whose
            // first byte is 0 or 255 counts as empty and leaves the user unchanged.
            string text = "";
            byte[] arrPhone = new byte[15];
            Array.Copy(b, 0, arrPhone, 0, arrPhone.Length);
            if (arrPhone[0] != 255 && arrPhone[0] != 0)
            {
                // Each phone byte other than 255 becomes its decimal text. Byte 251 becomes "+"
                // when the channel byte 15 is 255, "w" when it is 0, and nothing for other
                // channels. Bytes 251,7,9,1 with channel 255 give "+791".
                for (int i = 0; i < 15; i++)
                {
                    if (arrPhone[i] != 255)
                    {
                        if (arrPhone[i] == 251)
                        {
                            if (b[15] == 255)
                                text += "+";
                            else if (b[15] == 0)
                                text += "w";
                        }
                        else
                            text += arrPhone[i].ToString();
                    }
                }
                user._NumberPhone = text;
                user._Canal = b[15];
                // Dialing time and key index are stored offset by one: a stored dialing byte 0
                // reads as 1, and a stored key byte 0 reads as -1. Events are bytes 17–20 and zone
                // ids bytes 21–22.
                user._TimeDialing = b[16] + 1;
                Array.Copy(b, 17, user._Event, 0, 4);
                Array.Copy(b, 21, user._IdLine, 0, 2);
                user._IdKey = b[23] - 1;
                byte[] arrPassw = new byte[6];
                Array.Copy(b, 24, arrPassw, 0, arrPassw.Length);
                text = Func.AsciiArrayToString(arrPassw);
                // A password that starts with 'я' is treated as empty. A password that is itself
                // empty makes text[0] throw. _Password is reset first, so a repeated read does
                // not append to it.
                user._Password = "";
                if (text[0] != 'я')
                {
                    foreach (char c in text)
                    {
                        if (c == 'я' || c == '\0')
                            break;
                        user._Password += c.ToString();
                    }
                }
                // Bytes 30 and 31 hold NotSendTM and SettingSMS.
                user._NotSendTM = b[30];
                user._SettingSMS = b[31];
            }
        }

        public override void arrPriborInByteNameZone(byte[] b, LinesIN line)
        {
            // Name blocks are decoded as text and trimmed by Func.cropExtraSimbol. The zone,
            // partition and key versions differ only in the field they set.
            string name = "";
            name = Func.AsciiArrayToString(b);
            name = Func.cropExtraSimbol(name);
            line._nameZone = name;
        }

        public override void arrPriborInByteNameRazdel(byte[] b, Partition part)
        {
            string name = "";
            name = Func.AsciiArrayToString(b);
            name = Func.cropExtraSimbol(name);
            part._def = name;
        }

        public override void arrPriborInByteNameKey(byte[] b, Key key)
        {
            string name = "";
            name = Func.AsciiArrayToString(b);
            name = Func.cropExtraSimbol(name);
            key._def = name;
        }

        /// <summary>
        /// преобразует массив байт номера в структуру номера с поиском канала в БД
        /// </summary>
        private modemNumm convertArrToStructNumm(byte[] b)
        {
            // Decodes a 17-byte phone record, whose byte 15 is the channel. For channel 2, the
            // first 15 bytes are text up to the first 255; otherwise they are digits. The number
            // then picks a database channel by substring: channel 2 searches channels of type 3,
            // and channel 255 searches type 2. _idKodCanal starts at -1 and _idKodState at 1.
            string numm = "";
            modemNumm modemN = new modemNumm();
            int canal = b[15];
            modemN._idCanal = canal;
            modemN._idKodCanal = -1;
            modemN._idKodState = 1;
            if (canal == 2)
            {
                byte[] arrNumm = new byte[15];
                Array.Copy(b, 0, arrNumm, 0, 15);
                if (arrNumm[0] != 255 && arrNumm[0] != 0)
                {
                    byte[] arrText = new byte[15];
                    int count = 0;
                    for (int i = 0; i < arrNumm.Length; i++)
                    {
                        if (arrNumm[i] == 255)
                            break;
                        arrText[i] = arrNumm[i];
                        count++;
                    }
                    Array.Resize(ref arrText, count);
                    numm = Func.AsciiArrayToString(arrText);
                }
            }
            else if (b[0] != 255 && b[0] != 0)
            {
                // Digits are decoded as in user records, with 251 as "+" and 238 as "W", stopping
                // at the first 255. Bytes 251,8,0,255 give "+80".
                for (int i = 0; i < 15; i++)
                {
                    if (b[i] == 255)
                        break;
                    if (b[i] == 251)
                        numm += "+";
                    else if (b[i] == 238)
                        numm += "W";
                    else
                        numm += b[i].ToString();
                }
            }
            // w and W are removed before searching, so they take no part in the match.
            string nummFind = numm.Replace("w", "").Replace("W", "");
            if (nummFind != "")
            {
                if (canal == 2)
                {
                    DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 3");
                    foreach (DataRowView row in dvCanal)
                    {
                        if (row["ТЕЛЕФОН"].ToString().IndexOf(nummFind) != -1)
                        {
                            modemN._idKodCanal = Convert.ToInt32(row["КОД_КАНАЛА"]);
                            modemN._numm = row["ТЕЛЕФОН"].ToString();
                            break;
                        }
                    }
                }
                else if (canal == 255)
                {
                    // For channel 255, the first two characters are dropped when the number has
                    // more than two, so "+791234" is searched as "91234".
                    if (nummFind.Length > 2)
                        nummFind = nummFind.Remove(0, 2);
                    DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 2");
                    foreach (DataRowView row in dvCanal)
                    {
                        if (row["ТЕЛЕФОН"].ToString().IndexOf(nummFind) != -1)
                        {
                            modemN._idKodCanal = Convert.ToInt32(row["КОД_КАНАЛА"]);
                            modemN._numm = row["ТЕЛЕФОН"].ToString();
                            break;
                        }
                    }
                }
            }
            else
            {
                // An empty number marks the record unused, with channel -1.
                modemN._idCanal = -1;
                modemN._numm = "";
            }
            // A record is returned only when its number is non-empty. Otherwise a new modemNumm
            // with default values is returned instead, and the channel and ids set above are
            // discarded.
            if (modemN.numm != null && modemN.numm != "")
                return modemN;
            return new modemNumm();
        }

        private string convertArrPhoneToString(byte[] b)
        {
            // Concatenates the decimal text of every byte, so digits 9,1,6 give "916", while a
            // byte above 9 adds more than one character. An array that is empty or starts with 0
            // or 255 gives an empty string.
            string phone = "";
            if (b.Length != 0 && b[0] != 0 && b[0] != 255)
            {
                for (int i = 0; i < b.Length; i++)
                    phone += b[i].ToString();
            }
            return phone;
        }

        private byte[] convertStringPhoneToArr(string str)
        {
            // Parses each character as one digit into a 10-byte array, so it holds at most ten
            // digits. 'я' leaves a 0, and unused bytes stay 0.
            byte[] arr = new byte[10];
            if (str != "")
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != 'я')
                        arr[i] = byte.Parse(str[i].ToString());
                }
            }
            return arr;
        }

        /// <summary>
        /// конвертирует структурный массив в массив байт для записи в НКП
        /// </summary>
        /// <param name="src.pti.LineIN"></param>
        /// <returns></returns>
        public override byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            int h = 0;
            //Временные данные
            Array.Copy(base.arrByteInPriborRaldador(), 0, dataPriborSett, 0xC86, 4);

            // The four bytes 0xC86–0xC89 were just taken from base.arrByteInPriborRaldador(). The
            // scalar settings written here fill 0xC84, 0xC85 and 0xC8A–0xC8F around them.
            dataPriborSett[0xC84] = (byte)_IWork;
            dataPriborSett[0xC85] = (byte)_MainNumKomm;
            dataPriborSett[0xC8A] = (byte)_TimeToReserve;
            dataPriborSett[0xC8B] = (byte)_TimeToMain;
            dataPriborSett[0xC8F] = (byte)_IWorkDisarmed;
            byte[] arrayByte = new byte[4];
            // Only the low two bytes of _nummObj are kept, matching the read: 12345 becomes
            // 0x39,0x30.
            arrayByte = BitConverter.GetBytes(_nummObj);
            dataPriborSett[0xC8C] = arrayByte[0];
            dataPriborSett[0xC8D] = arrayByte[1];
            dataPriborSett[0xC8E] = (byte)_statePribor;
            //Общие параметры
            Array.Copy(arrByteInPriborGen(), 0, dataPriborSett, 0xC80, 4);
            //зоны
            h = 0xC00;
            // Zones go back as 4-byte records from 0xC00 and keys as 16-byte records from 0x400,
            // in list order, matching convertArrInField.
            foreach (LinesIN line in _arrLineIN)
            {
                byte[] arr = arrByteInPriborLine(line);
                Array.Copy(arr, 0, dataPriborSett, h, 4);
                h = h + 4;
            }
            //ключи
            h = 0x400;
            foreach (Key key in _arrKey)
            {
                Array.Copy(getArrByteinPriborKey(key), 0, dataPriborSett, h, 16);
                h = h + 16;
            }
            //связь
            if (_listKomm[0].name != "" && _listKomm[0].name != "no" && _listKomm[0].name != "find")
            {
                // A communicator is encoded only when its name is set and is neither "no" nor
                // "find". Its modem writes 0x1B0 bytes into its area of the image, and an
                // exception leaves that area as it was.
                try
                {
                    byte[] komm1 = new byte[0x1B0];
                    Array.Copy(dataPriborSett, 0x000, komm1, 0, komm1.Length);
                    Array.Copy(_arrModem[0].convertToBytes(this), 0, dataPriborSett, 0x000, 0x1B0);
                }
                catch { }
            }
            if (_listKomm[1].name != "" && _listKomm[1].name != "no" && _listKomm[1].name != "find")
            {
                try
                {
                    byte[] komm2 = new byte[0x1B0];
                    Array.Copy(dataPriborSett, 0x1B0, komm2, 0, komm2.Length);
                    Array.Copy(_arrModem[1].convertToBytes(this), 0, dataPriborSett, 0x1B0, 0x1B0);
                }
                catch { }
            }
            // The last byte of the image is overwritten with a checksum of the whole array,
            // computed after every section is in place.
            dataPriborSett[dataPriborSett.Length - 1] = Func.calcCheckSumm(dataPriborSett);
            return dataPriborSett;
        }

        /// <summary>
        /// создает 16 байт ключа для записи в прибор
        /// </summary>
        /// <returns></returns>
        public override byte[] getArrByteinPriborKey(Key key)
        {
            // Builds the 16-byte key record that arrPriborInByteKey reads. A key with _tma -1
            // gives sixteen zero bytes.
            int index = 0;
            byte[] arrKey = new byte[16];
            // если ключ есть в наличии (номер задан)
            if (key._tma != -1)
            {
                if (key._typeKey == 3)
                {
                    // Type 3: the 14-digit template 0201FFFFFFFFFF is cut by the identifier's
                    // length, and the identifier is appended in reverse. For "2143" the template
                    // shrinks to "0201FFFFFF" and becomes "0201FFFFFF3412", giving bytes 02 01 FF
                    // FF FF 34 12.
                    string tmk = "0201FFFFFFFFFF";
                    tmk = tmk.Remove(tmk.Length - key._tmk.Length);
                    for (int i = key._tmk.Length - 1; i >= 0; i--)
                        tmk += key._tmk[i];
                    for (int z = 0; z < 7; z++)
                    {
                        byte data = byte.Parse(tmk.Substring((z * 2), 2), System.Globalization.NumberStyles.HexNumber);
                        arrKey[index] = data;
                        index++;
                    }
                }
                else
                {
                    // Other types: the 14 hex digits are parsed from the last pair back, so
                    // "CDAB8967452301" becomes 01 23 45 67 89 AB CD.
                    for (int i = 6; i >= 0; i--)
                    {
                        byte data = byte.Parse(key._tmk.Substring((i * 2), 2), System.Globalization.NumberStyles.HexNumber);
                        arrKey[index] = data;
                        index++;
                    }
                }
                // Byte 7 holds getTypeKeyTrevoga of the key code.
                arrKey[index] = (byte)getTypeKeyTrevoga(key._tma);
                index++;
                //Разделы
                int type = 64;
                // Zone membership bits start at bit 64, which is bit 0 of byte 8, because BitArray
                // numbers bits from the low bit of byte 0. Zone i sets bit 64 + i when its
                // partition equals the key's. If only the first and third zones share the key's
                // partition, bits 64 and 66 are set and byte 8 becomes 5.
                System.Collections.BitArray bits = new System.Collections.BitArray(arrKey);
                for (int i = 0; i < _countZone; i++)
                {
                    if (_arrLineIN[i]._partition == key._partition)
                        bits.Set(type, true);
                    else
                        bits.Set(type, false);
                    type++;
                }
                bits.CopyTo(arrKey, 0);

                // Byte 15 takes the partition number after the bit copy.
                arrKey[15] = (byte)key._partition;
            }
            return arrKey;
        }

        /// <summary>
        /// конвертирует структурный массив в массив байт для записи в НКП
        /// </summary>
        /// <param name="src.pti.LineIN"></param>
        /// <returns></returns>
        public override byte[] arrByteInPriborLine(LinesIN line)
        {
            // Packs a zone into 4 bytes with Func.getByteFromInt at the bit positions
            // arrPriborInByteLine reads. Bits not set stay zero because the array starts cleared.
            byte[] b = new byte[4];
            b[0] = Func.getByteFromInt(b[0], line._delSet, 0);
            b[0] = Func.getByteFromInt(b[0], line._delSir, 2);
            b[0] = Func.getByteFromInt(b[0], line._silent, 3);
            b[0] = Func.getByteFromInt(b[0], line._mode, 4);
            b[0] = Func.getByteFromInt(b[0], line._numPcnFault, 6);
            b[1] = Func.getByteFromInt(b[1], line._notm, 7);
            b[2] = Func.getByteFromInt(b[2], line._delSirZv, 0);
            // The partition number is cut to one byte.
            b[3] = (byte)line._partition;
            return b;
        }

        /// <summary>
        /// метод получения массива байтов из объектного массива конфигурации
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborGen()
        {
            // A PCN mode of 2 is stored as 0, and the fields themselves are changed, so calling
            // this method alters _pcn1mode and _pcn2mode on the object.
            _pcn1mode = _pcn1mode == 2 ? 0 : _pcn1mode;
            _pcn2mode = _pcn2mode == 2 ? 0 : _pcn2mode;

            byte[] b = new byte[4];
            b[0] = Func.getByteFromInt(b[0], _pcn1mode, 0);            //Режим работы реле ПЦН1
            b[0] = Func.getByteFromInt(b[0], _pcn2mode, 2);           //Режим работы реле ПЦН2
            b[1] = Func.getByteFromInt(b[1], _numFaultPcn, 0);          //Извещение о неисправности на реле ПЦН1 (кроме СЛ)
            b[1] = Func.getByteFromInt(b[1], _fault220, 1);             //Извещение об отсутствии 220В на реле ПЦН4
            b[1] = Func.getByteFromInt(b[1], _faultSir, 2);             //Извещение о неисправности сирены
            b[1] = Func.getByteFromInt(b[1], _zv, 3);                   //Подтверждение звуком постановки/снятия ключом
            b[1] = Func.getByteFromInt(b[1], _fireZv, 4);               //Ограничение времени звучания сирены при Пожаре2
            b[1] = Func.getByteFromInt(b[1], _autoSet, 5);              //Автовозврат для охранных зон
            b[1] = Func.getByteFromInt(b[1], _fireNoGet, 6);            //Разрешить выдачу сигнала «Пожар1» на ПЦН
            b[1] = Func.getByteFromInt(b[1], _tihTrSRU, 7);             //Тихая тревога с радиоустойрств
            b[2] = Func.getByteFromInt(b[2], _pcn3, 0);                //Режим работы реле ПЦН3
            // Byte 3 is written as 0.
            b[3] = 0;


            return b;
        }

        /// <summary>
        /// метод получения массива байтов из объектного массива конфигурации
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborUsers(Users user)
        {
            // Builds the 32-byte user record that arrPriborInByteUser reads. The phone area, bytes
            // 0–14, starts as 255. If the number is empty or starts with 'я', the rest of the
            // record stays zero.
            byte[] b = new byte[32];
            byte[] arrFIll = Func.fillArrayByte(new byte[15], 255);
            Array.Copy(arrFIll, 0, b, 0, 15);

            if (user._NumberPhone.Length != 0)
            {
                // Ни одного прочерка вообще
                if (user._NumberPhone[0].ToString() != "я")
                {
                    for (int i = 0; i < user._NumberPhone.Length; i++)
                    {
                        // '+', 'w' and 'W' are all stored as 251, 'я' as 255, and any other
                        // character as a parsed digit.
                        if ((user._NumberPhone[i].ToString() == "+") || (user._NumberPhone[i].ToString() == "w") || (user._NumberPhone[i].ToString() == "W"))
                            b[i] = 251;
                        else
                            if (user._NumberPhone[i].ToString() == "я")
                                b[i] = 255;
                            else
                                b[i] = byte.Parse(user._NumberPhone[i].ToString());
                    }

                    //Конвертируем пароль для записи
                    byte[] passwArray = Func.ToAsciiArray(user._Password);
                    // At most six password bytes are written, starting at offset 24.
                    Array.Copy(passwArray, 0, b, 24, Math.Min(passwArray.Length, 6));

                    b[15] = (byte)user._Canal;
                    // Dialing time is stored one lower and the key index one higher than their
                    // field values, undoing the offsets applied on read.
                    b[16] = (byte)(user._TimeDialing - 1);
                    Array.Copy(user._Event, 0, b, 17, 4);
                    Array.Copy(user._IdLine, 0, b, 21, 2);
                    b[31] = (byte)user._SettingSMS;
                    b[23] = (byte)(user._IdKey + 1);
                    b[30] = (byte)user._NotSendTM;
                }
            }
            return b;
        }

        /*------------------------------------*/
        /// <summary>
        /// конвертирует структурный массив в массив байт для записи в НКП
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborNameZone(LinesIN line)
        {
            // An empty zone name is replaced on the zone itself by "РУ " and the zone number
            // before encoding.
            if (line._nameZone == "")
                line._nameZone = "РУ " + line._nummLine;

            byte[] arrayName = Func.ToAsciiArray(line._nameZone);
            // Names are fixed at 16 bytes: Array.Resize cuts longer text and pads shorter text
            // with zero bytes.
            Array.Resize(ref arrayName, 16);
            return arrayName;
        }

        /// <summary>
        /// конвертирует структурный массив в массив байт для записи в НКП
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborNameRazdel(Partition part)
        {
            // Same 16-byte rule for partition names, with no default name substituted.
            byte[] arrayName = Func.ToAsciiArray(part._def);
            Array.Resize(ref arrayName, 16);
            return arrayName;
        }
        /// <summary>
        /// конвертирует структурный массив в массив байт для записи в НКП
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborNameKey(Key key)
        {
            byte[] arrayName = Func.ToAsciiArray(key._def);
            Array.Resize(ref arrayName, 16);
            return arrayName;
        }
        /*------------------------------------*/
        #endregion
        #endregion

        #region Запись в БД
        /// <summary>
        /// Создание записи об объекте в БД
        /// </summary>
        /// <returns></returns>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            // Runs every database step in order, even after one fails. It returns -1 if any step
            // reported -1, otherwise 1. The communicator steps do not affect the result.
            int res = 1;

            int resGeneralParamm = base.createPriborDB(name, dataSettings);
            if (resGeneralParamm == -1)
                res = -1;

            int resBlockParamm = base.blockWriteDB();
            if (resBlockParamm == -1)
                res = -1;

            int resLineParamm = base.lineWriteDB();
            if (resLineParamm == -1)
                res = -1;

            int resKeyParamm = base.keyWriteDB();
            if (resKeyParamm == -1)
                res = -1;

            // A communicator named "no" triggers base.isModemToDel(); any other name is written
            // with its index.
            if (_listKomm.Count > 0)
            {
                if (_listKomm[0].name == "no")
                    base.isModemToDel();
                else
                    base.kommWriteDB(0);
            }
            if (_listKomm.Count > 1)
            {
                if (_listKomm[1].name == "no")
                    base.isModemToDel();
                else
                    base.kommWriteDB(1);
            }

            int resEndParamm = base.endWriteDB();
            if (resEndParamm == -1)
                res = -1;

            return res;
        }
        #endregion
    }
}
