/*
 * Fills every field-descriptor list for the GL device. Each list holds one arrFieldObj per setting
 * or displayed column, and the lists cover the ПЦН relay options, general options,
 * per-radio-device table columns, keys, modem general, balance and temperature settings,
 * notification users, several state views, the journal and per-device extra settings. getArrField
 * overrides the PriborAuto member and only constructs and assigns lists, with no branching or
 * input. Settings entries pass a key string, a Russian caption, a width-like numeric string and a
 * Russian description. State and journal entries omit the description.
 */
namespace UsbPribors
{
    using System;
    using System.Collections.Generic;

    public partial class GL : PriborAuto
    {
        /// <summary>
        /// Builds all descriptor lists in one pass. Each list field gets a new List before its Add
        /// calls, so a second call replaces the earlier entries instead of appending duplicates.
        /// Anything still holding a reference to an old list keeps the old contents. List order
        /// follows Add order, so any code that walks a list sees the entries exactly in the
        /// sequence written here.
        /// </summary>
        public override void getArrField()
        {
            // _arrFieldGenPCN holds the relay-mode options for the three ПЦН outputs plus three
            // related yes/no switches. Every entry uses the same shape: a one-element
            // typeZonePribor array, 0, key, caption, "100", then the description.
            _arrFieldGenPCN = new List<arrFieldObj>();
            // The caption marks this mode as shared by all radio devices. The description lists
            // four selectable modes as bullets separated by "\n\r", and the same four bullets
            // recur for ПЦН 2 and ПЦН 3 below.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn1mode",
                "Режим работы ПЦН 1 (общий для всех радиоустройств)", "100",
                "• «Замкнут, если все в норме» - контакты реле замкнуты, если все р/у в норме,\n" +
                "    нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности р/у),\n" +
                "    если хотя бы одно р/у нарушено или снято с охраны – контакты реле размыкаются; \n\r" +
                "• «Разомкнут, если тревога» - контакты реле замкнуты, если р/у которые поставлены на охрану в норме.\n" +
                "    Контакты реле размыкаются, если нарушено хотя бы одно р/у; \n\r" +
                "• «Замкнут, если тревога» - контакты реле разомкнуты, если р/у которые поставлены на охрану в норме. \n" +
                "    Контакты реле замыкаются, если нарушено хотя бы одно р/у; \n\r" +
              "• «Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;"));
            // Carries the same four-mode description as ПЦН 1, but the caption has no
            // shared-for-all note.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn2mode", "Режим работы ПЦН 2",
                "100",
                "• «Замкнут, если все в норме» - контакты реле замкнуты, если все р/у в норме,\n" +
                "    нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности р/у), \n" +
                "    если хотя бы одно р/у нарушено или снято с охраны – контакты реле размыкаются; \n\r" +
                "• «Разомкнут, если тревога» - контакты реле замкнуты, если р/у которые поставлены на охрану в норме.\n" +
                "    Контакты реле размыкаются, если нарушено хотя бы одно р/у; \n\r" +
                "• «Замкнут, если тревога» - контакты реле разомкнуты, если р/у которые поставлены на охрану в норме.\n" +
                "    Контакты реле замыкаются, если нарушено хотя бы одно р/у; \n\r" +
              "• «Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;"));
            // The key here is "pcn3", not the "pcnNmode" pattern of the two entries above, so
            // anything matching this field by key must use this exact string. Its description
            // speaks of НР and ПР contacts and adds any system fault to the opening condition of
            // the first mode.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcn3", "Режим работы ПЦН 3",
                "100",
                "• «Замкнут, если все в норме» - контакты реле НР и ПР замкнуты, если все р/у в норме,\n" +
                "    нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности),\n" +
                "    если хотя бы одно р/у нарушено, снято с охраны или возникла любая неисправность в системе – контакты реле НР и ПР размыкаются; \n\r" +
                "• «Разомкнут, если тревога» - контакты реле НР и ПР замкнуты, если р/у которые поставлены на охрану в норме.\n" +
                "    Контакты реле НР и ПР размыкаются, если нарушено хотя бы одно р/у; \n\r" +
                "• «Замкнут, если тревога» - контакты реле НР и ПР разомкнуты, если р/у которые поставлены на охрану в норме.\n" +
                "    Контакты реле НР и ПР замыкаются, если нарушено хотя бы одно р/у; \n\r" +
              "• «Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;"));
            // A yes/no switch that applies to ПЦН1/2/3 together, limited by its description to
            // fire radio devices.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "fireNoGet",
                "Разрешить выдачу сигнала 'Внимание' на ПЦН", "100",
                "Выдача сигнала «Внимание» на ПЦН1/2/3 (для пожарных р/у) – да/нет"));
            // This entry and the fault220 entry after it split ЦБ fault reporting on ПЦН2 into two
            // switches. This one covers every ЦБ fault except loss of 220 V mains, which fault220
            // controls on its own.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "numFaultPcn", "Извещение о неисправности на реле ПЦН2",
                "100",
                "Извещение о неисправности прибора (ЦБ) на реле ПЦН2 – да/нет; \n\r" +
                "• Да – извещение «Неисправность ЦБ» выдаётся на реле ПЦН2 при появлении любой неисправности ЦБ,\n" +
                "    за исключением неисправности «отсутствие сети 220В»; \n\r" +
                "• Нет – извещение «Неисправность ЦБ» не выдаётся на реле ПЦН2;"));
            // The mains-loss counterpart of numFaultPcn; both switches target the same relay,
            // ПЦН2.
            _arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[1], 0, "fault220", "Извещение об отсутствии 220В на реле ПЦН2",
                "100",
                "Извещение об отсутствии 220В на реле ПЦН2 – да/нет; \n\r" +
                "• Да – при появлении неисправности «отсутствие сети 220В» на реле ПЦН2 выдаётся извещение «Неисправность ЦБ. Сеть 220В»; \n\r" +
                "• Нет – извещение «Неисправность ЦБ. Сеть 220В» на реле ПЦН2 не выдаётся;"));
            // _arrFieldGen holds four device-wide options, each with width "100" and a two-choice
            // description.
            _arrFieldGen = new List<arrFieldObj>();
            // The two choices are an unlimited siren time on fire or a limit of 3 minutes; the
            // limit also applies to the radio sounders.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "fireZv",
                "Ограничение времени звучания сирены при 'Пожаре'", "100",
                "Время звучания внешнего звукового оповещателя (сирены) и радиоканальных оповещателей при «Пожаре»\n" +
                "(не ограничено / ограничено 3 минуты)"));
            // Auto re-arm for security radio devices is either off or fires after 3 minutes.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "autoSet", "Автовозврат для охранных радиоустройств",
                "100",
                "Автовозврат в режим охраны для охранных р/у (нет / да, через 3 минуты)"));
            // Confirms arming and disarming by keys with the external sounder and the radio
            // sounders.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "zv", "Подтверждение звуком постановки/снятия",
                "100",
                "Подтверждение звуком постановки/снятия ключами разделов внешним звуковым оповещателем\n" +
                "и радиоканальными оповещателями (да / нет)"));
            // When enabled, a lost link with an armed security device shows only on the БИУ LEDs,
            // the external light and the ПЦН relays. No signal goes to the БИУ buzzer, the siren
            // or the radio sounders.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "tihTrSRU", "При потере связи с охранными РУ выдавать 'тихую тревогу'",
                "100",
                "При потере связи с охранными р/у, если р/у стоит на охране, выдавать «тихую тревогу» – да/нет; \n\r" +
                "• Да – появление неисправности в охранном р/у - «Нет связи» отображается только светодиодными индикаторами БИУ, \n" +
                "внешним световым оповещателем и реле ПЦН. Сигнал на звуковой сигнализатор БИУ, внешний звуковой оповещатель (сирену) \n" +
                "и радиоканальные оповещатели не передаётся."));
            // _arrFieldLine describes the columns of the per-radio-device table. Widths vary per
            // column here, from "50" to "130", unlike the uniform "100" of the settings lists
            // above.
            _arrFieldLine = new List<arrFieldObj>();
            // The add/delete column is the only entry in this list with an empty caption. Its
            // description covers both adding and removing a device.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "del", "", "50",
                "Добавление/Удаление радиоустройства"));
            // Per the descriptions, the number and the type columns are filled in automatically
            // when a device is added, not typed by the user.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummZone", "№", "50",
                "Номер радиоустройства записывается автоматически \n" +
                "при добавлении радиоустройства."));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "typeZone", "Тип", "130",
                "Тип радиоустройства записывается автоматически \n" +
                "при добавлении радиоустройства."));
            // The description column holds a user-chosen name, the only free-text column in this
            // table.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "nameZone", "Описание", "120",
                "Название радиоустройства определённое пользователем"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "part", "Раздел", "100",
                "Указывает раздел в котором находиться радиоустройство"));
            // The round-the-clock option is stored under the key "note". Its description says a
            // round-the-clock zone can be armed or disarmed only by the device button, while other
            // zones also accept a key.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "note", "Круглосуточность",
                "120",
                "Данная опция позволяет управлять круглосуточностью зоны. \n" +
                "Круглосуточную зону можно снять с охраны либо поставить на охрану только кнопкой на приборе. \n" +
                "Не круглосуточную зону можно снимать и ставить как кнопкой на приборе, так и ключом."));
            // pcnPTV and pcnNeispr each name a single relay number. Their descriptions allow only
            // 2 or 3, so relay 1 is not offered for per-device alarm or fault reports.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcnPTV", "ПЦН при тревоге,пожаре,внимании", "80",
                "Номер реле ПЦН, на который будет выдаваться извещения \n" +
                "«Тревога»/«Пожар»/«Внимание» (только 2 или 3)"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "pcnNeispr", "ПЦН при неисправности", "80",
                "Номер реле ПЦН, на который будет выдаваться извещения \n" +
                "«Неисправность р/у» (только 2 или 3)"));
            // The tactic column sets how the device reacts to events on this loop, and its
            // description points to the device manual for the possible values.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "mode", "Тактика", "100",
                "Данная опция позволяет задать поведение прибора при воздействиях на данный ШС. \n" +
                "Подробнее об этом читайте в руководстве по эксплуатации на прибор или в справке."));
            // The description lists the allowed delays as 3, 30, 60 and 90 seconds. Within that
            // window a restored loop (a closed door) is taken as the point to arm it.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "dopMode", "Задержка", "90",
                "Данная опция позволяет ставить ШС на охрану в режиме \"закрытая дверь\" \n" +
                "в течение указанного времени (3, 30, 60, 90 сек.) прибор будет фиксировать \n" +
                "восстановление р/у (закрытие двери) и ставить р/у на охрану. \n" +
                "Эта опция полезна в тех случаях, когда постановка производится внутри периметра \n" +
                "охраняемой этой зоной территории."));
            // Silent alarm blocks the device lamp and siren for alarms on this loop only, unlike
            // the device-wide tihTrSRU switch, which covers lost links.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "tihTr", "Тихая тревога", "80",
                "При возникновении тревожных событий по данному ШС блокируется вывод сигнала тревоги на лампу и сирену прибора."));
            // zadSirVh and the next entry, zadIzvSir, are linked. The zadIzvSir description says
            // it can be set only while zadSirVh is on, and both use the same 15-second window.
            // Nothing in this list enforces that link; it exists only in the text.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "zadSirVh", "Задержка сирены на вход",
                "80",
                "Задержка сирены на вход. \n" +
                "При включении данной функции - отсутствует звуковое \n" +
                "индицирования тревоги сиреной и радиоканальными оповещателями при \n" +
                "снятии сработавшего ИО с охраны в течение 15 секунд)"));
            // Extends the zadSirVh effect. Besides silencing the sounders, it also suppresses the
            // alarm message to notification phones when the triggered detector is disarmed within
            // 15 seconds.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "zadIzvSir", "Задержка извещения по задержке сирены",
                "80",
                "Задержка извещения по задержке сирены. Выключена/включена \n" +
                "(устанавливается только при включенной опции «задержка сирены на вход») \n" +
                "- отсутствие звукового индицирования тревоги сиреной и радиоканальными" +
                "оповещателями \n" +
                "и отсутствие извещения о тревоге на телефон(ы) оповещения \n" +
                "при снятии сработавшего ИО с охраны в течение 15 секунд."));
            // settRU is a column for further per-device parameters, and it shares its width of
            // "130" with the type column and the two entries after it.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "settRU", "Доп. параметры", "130",
                "Дополнительные параметры радиоустройства."));
            // The last two entries of this list pass 2 as the second argument, where every other
            // entry in the file passes 0.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "callNarad",
                "Вызов наряда при срабатывании", "130",
                "Если опция установлена, при срабатывании ШС будет сгенерировано событие \n" +
                "'Вызов наряда' (после события 'Тревога')"));
            // The coverage area is given in square metres for the alarm loop.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "areaRoom", "Площадь покрытия, кв.м.", "130",
                "Площадь покрытия шлейфа сигнализации, кв.м."));
            // _arrFieldKey describes the columns of the key (identifier) table, starting with a
            // delete column like the device and user lists.
            _arrFieldKey = new List<arrFieldObj>();
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "del", "Удалить", "100",
                "Удаление выбранных идентификаторов (ключей) из системы"));
            // This is the only entry in the file with a non-default zone array, {
            // typeZonePribor.AllZone }. Every other entry uses new typeZonePribor[1], whose single
            // element is the enum's zero value.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "captureKey", "№", "40",
                "Порядковый номер ключа."));
            // tmk, tma and tml each take width "200". They hold the key's type and content, its
            // purpose, and the partition it controls.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tmk", "Идентификатор", "200",
                "Тип и номер (содержимое) идентификатора (ключа)"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tma", "Тип ключа", "200",
                "Назначение идентификатора (ключа) в системе"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "tml", "Раздел", "200",
                "Раздел к которому прикреплен идентификатор (ключ) и которым он управляет"));
            // uprRR is the widest key column, at "300". Its description limits it to keys that
            // control radio devices, listing the main and additional actuator devices bound to the
            // key.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "uprRR",
                "Управляемые устройства", "300",
                "Для ключей управления радиоустройствами – главное и дополнительные исполнительные радиоустройства к которым прикреплён данный ключ и которыми он управляет."));
            // The user-given key name is reused in SMS messages, per the description.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], 0, "def", "Название", "200",
                "Название идентификатора (ключа) в системе которое задает пользователь и которое используется в SMS сообщениях."));
            // _arrFieldModemGen holds the modem-wide options: SIM count, voice-message lifetime,
            // microphone sensitivity, and the partitions open to remote control.
            _arrFieldModemGen = new List<arrFieldObj>();
            // countSIM sets how many GSM channels are used, and the balance and temperature lists
            // below have a pair of entries for each of two channels or sensors.
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "countSIM", "Используемое количество SIM", "100",
                "Данная опция устанавливает количество используемых телефонных каналов GSM"));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "TimeToLive", "Время жизни голос. извещения", "100",
                "Данная опция устанавливает период времени,  который прибор будет пытаться дозвониться до пользователя."));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "Mikr", "Чувствительность микрофона", "100",
                "Данная опция устанавливает уровень чувствительности микрофона, который подключается к плате модема."));
            // The "\\" in the description is a C# escape that yields a single backslash, so the
            // text reads постановки\снятия. The "\n" before it breaks the line.
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "PartRemoutControl", "Разделы для удаленного снят/пост", "100",
                "Данная опция позволяет выбрать разделы которые будут доступны для \nпостановки\\снятия при помощи SMS с телефона пользователя."));
            // _arrFieldModemBalans alternates per SIM: first the USSD request and then the lower
            // threshold for SIM1, then the same two for SIM2.
            _arrFieldModemBalans = new List<arrFieldObj>();
            // The description gives *100# as an example of the request format. SIM2 uses an
            // identical description.
            _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], 0, "NummBalans1", "USSD запрос баланса SIM1", "100",
                "Номер запроса баланса SIM карты. Например *100#"));
            // Falling below this balance makes the device build a message and send it to the user,
            // per the description.
            _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], 0, "MarkBalans1", "Нижний порог баланса SIM1", "100",
                "Данная опция позволяет установить уровень баланса денежных средств на счету SIM карты. \nЕсли баланс опустится ниже установленного значения, то будет сформировано  сообщение и выслано пользователю."));
            _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], 0, "NummBalans2", "USSD запрос баланса SIM2", "100",
                "Номер запроса баланса SIM карты. Например *100#"));
            _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], 0, "MarkBalans2", "Нижний порог баланса SIM2", "100",
                "Данная опция позволяет установить уровень баланса денежных средств на счету SIM карты. \nЕсли баланс опустится ниже установленного значения, то будет сформировано  сообщение и выслано пользователю."));
            // _arrFieldModemTemper lists the upper and lower thresholds of sensor 1, then those of
            // sensor 2, then one shared polling interval.
            _arrFieldModemTemper = new List<arrFieldObj>();
            // Crossing either threshold produces the "Критическое значение температуры" message
            // named in the description, and all four threshold entries share that text.
            _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], 0, "TopTemperature1", "Верхний порог темп.датчика 1", "100",
                "Данная опция позволяет установить верхний порог температурного датчика. При выходе за \nпределы границы будет сформировано сообщение \"Критическое значение температуры\"."));
            _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], 0, "BottomTemperature1", "Нижний порог темп.датчика 1", "100",
                "Данная опция позволяет установить нижний порог температурного датчика. При выходе за \nпределы границы будет сформировано сообщение \"Критическое значение температуры\"."));
            _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], 0, "TopTemperature2", "Верхний порог темп.датчика 2", "100",
                "Данная опция позволяет установить верхний порог температурного датчика. При выходе за \nпределы границы будет сформировано сообщение \"Критическое значение температуры\"."));
            _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], 0, "BottomTemperature2", "Нижний порог темп.датчика 2", "100",
                "Данная опция позволяет установить нижний порог температурного датчика. При выходе за \nпределы границы будет сформировано сообщение \"Критическое значение температуры\"."));
            // The caption speaks of polling after an alarm, while the description just calls it
            // the interval for checking the temperature sensor.
            _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], 0, "KontrAfterFailure", 
                "Интервал опроса после тревоги", "100",
                "Данная опция позволяет установить интервал времени с которым будет проверяться температурный датчик."));
            // _arrFieldUsers describes the notification-user table. Widths run from "50" to "145".
            _arrFieldUsers = new List<arrFieldObj>();
            // Several users can be ticked at once, and deletion happens through the separate
            // «Удалить пользователя» action named in the description.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Del", "Удалить", "60",
                "Удаление пользователя. Для удаления пользователя выделите или установите флажок \n" +
                "(можно установить несколько флажков) и нажмите «Удалить пользователя». "));
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "numUser", "Номер", "50",
                "Порядковый номер пользователя"));
            // The description gives +71234567890 as the phone number format: a plus sign, then the
            // country code and number with no separators.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Numm", "Номер телефона", "125",
                "Телефонный номер пользователя. Пример +71234567890 "));
            // Per-user dialing time. Once it runs out, the notification is lost. The modem-wide
            // TimeToLive entry in _arrFieldModemGen has a similar description for the device as a
            // whole.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "TimeDialing", "Время дозвона", "105",
                "Данная опция позволяет установить время, в течение, которого прибор будет пытаться \n" +
                "дозвониться до пользователя. По истечении интервала извещение будет потеряно. "));
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Event", "Событие", "100",
                "Данная опция позволяет выбрать события, о которых будет извещен пользователь и в каком варианте доставки."));
            // Zone and Event work together. A user is told only about the events selected in Event
            // that occur on the zones selected here.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Zone", "Зоны", "125",
                "Данная опция позволяет выбрать зоны, по которым будут формироваться события и отправляться \n" +
                "пользователю. Отправляться будут те события, которые выбраны и настроены в параметре \"Событие\""));
            // Sets the order of delivery: a call then an SMS, or an SMS then a call.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "PosOpoveh", "Порядок оповещения", "110",
                "Данная опция позволяет выбрать порядок оповещения пользователя. \n" +
                "Либо сначала звонок, а потом SMS, либо сначала SMS, а потом звонок"));
            // Key binds one key to this user. PostSnat below depends on it, as its description
            // names this parameter.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Key", "Ключ", "145",
                "Данная опция позволяет выбрать номер ключа привязанного к текущему пользователю"));
            // Turns off arm and disarm notifications caused by the user's own key, meaning the key
            // chosen in Key.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "PostSnat", "Свои пост/снят", "105",
                "Данная опция дает возможность отключить посылку извещения постановки/снятия ключом, \n" +
                "привязанным к текущему пользователю. Ключ, привязанный к пользователю, выбирается в параметре \"Ключ\""));
            // Pass sets a password for access to device information.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "Pass", "Пароль", "100",
                "Данная опция дает возможность задать пароль на доступ к информации к прибору"));
            // The GSM-loss notice is sent once the network is back, not when it drops.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "NoGSM", "Пропадание GSM", "100",
                "Данная опция дает возможность включить или выключить посылку извещения пользователю о пропадании \n" +
                "GSM сети. Извещение будет отправлено сразу после появления GSM сети."));
            // RemoteControl is a per-user allow/deny switch, separate from the partition choice in
            // PartRemoutControl.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], 0, "RemoteControl", "Удаленное управление", "100",
                "Данная опция позволяет разрешить или запретить пользователю, удаленно управлять прибором."));
            // From here on, the state lists pass only the key, caption and width, with no
            // description.
            _arrFieldStateLine = new List<arrFieldObj>();
            // Four uniform "100" columns: cell number, type, state and voltage.
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "NumberZone", "Номер Ячейки", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "type", "Тип", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "state", "Состояние", "100"));
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], 0, "Napr", "Напряжение", "100"));
            // _arrFieldStateKomm reuses key strings that also appear in _arrFieldUsers, such as
            // TimeDialing and Event. Its captions, though, name temperature, GSM operator, balance
            // and signal level for channels 1 and 2, so the caption of an entry here does not
            // follow from its key.
            _arrFieldStateKomm = new List<arrFieldObj>();
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateKomm", "Состояние", "100"));
            // Channel-1 entries come first (temperature, operator, balance, signal) and then the
            // same four for channel 2, matching the two-SIM and two-sensor layout of the modem
            // lists.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "TimeDialing", "Температура 1",
                "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "Event", "Оператор GSM 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "IdLine", "Баланс 1", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "SettingSMS", "Уровень GSM сигнала 1",
                "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "IdKey", "Температура 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "NotSendTM", "Оператор GSM 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "Password", "Баланс 2", "100"));
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], 0, "FailtGSM", "Уровень GSM сигнала 2",
                "100"));
            // _arrFieldStateFailure lists nine fault points of the central unit, each at width
            // "100": power inputs, battery and outputs, radio link, housing, and the lamp and
            // siren lines.
            _arrFieldStateFailure = new List<arrFieldObj>();
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "V220V", "Сеть 220В.", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "ResPit", "Резервное питание", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "AB", "Напряжение АБ", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "OutPI", "Выход ПИ", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "Pit2", "Питание 2 (вых 12В.)", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "ConnRR", "Связь по радиоканалу", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "CB", "Корпус ЦБ", "100"));
            // OK1 and OK2 are the output lines for the lamp and the siren, the same outputs that
            // the silent-alarm options above affect.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "OK1", "Линия ОК1 (лампа)", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], 0, "OK2", "Линия ОК2 (сирена)", "100"));
            // _arrFieldStateDevice describes the per-radio-device status table, with widths from
            // "40" to "300".
            _arrFieldStateDevice = new List<arrFieldObj>();
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummZone", "№", "40"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "type", "Тип", "100"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateZone", "Состояние радиоустройства",
                "120"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateConn", "Связь", "60"));
            // The power column is the widest in this list, at "300".
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "statePitan", "Питание", "300"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateFault", "Неисправности",
                "110"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateKorpus", "Корпус", "60"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateAlarm", "Тревоги", "170"));
            // nummZone appears here a second time in this list, after stateAlarm, with width "0"
            // and a different caption. The first nummZone entry has width "40".
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummZone", "Радиоустройство", "0"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateKS", "Контроль связи", "80"));
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "stateDop", "Дополнительно", "110"));
            // _arrFieldJournal describes the event-journal columns: number, event, event parameter
            // number, attribute and time.
            _arrFieldJournal = new List<arrFieldObj>();
            // Journal entries use a four-argument form. After the zone array and 0, the numeric
            // string comes before the caption, as in "50" then "Номер", and nothing follows the
            // caption.
            _arrFieldJournal.Add(new arrFieldObj(new typeZonePribor[1], 0, "50", "Номер"));
            _arrFieldJournal.Add(new arrFieldObj(new typeZonePribor[1], 0, "100", "Событие"));
            _arrFieldJournal.Add(new arrFieldObj(new typeZonePribor[1], 0, "40", "Номер параметра события"));
            _arrFieldJournal.Add(new arrFieldObj(new typeZonePribor[1], 0, "110", "аттрибут"));
            _arrFieldJournal.Add(new arrFieldObj(new typeZonePribor[1], 0, "260", "Время"));
            // _arrFieldSettingDevice holds extra per-device settings. The fifth argument is the
            // same for all entries sharing a key prefix: "21" for biu, "16" for br, "13" for termo
            // and "14" for rozetka.
            _arrFieldSettingDevice = new List<arrFieldObj>();
            // The six biu entries each pass "21" and cover panel indication, sound, the tamper
            // switch, keypad auto-lock and sleep mode.
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuVklIndPanel",
                "Выкл. индикацию панели с внешним питанием", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuZvSignInd",
                "Звуковой сигнал индикации событий", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuOtklTamper",
                "Отключен тампер отрыва от стены", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuAutoBlock",
                "Автоблокировка клавиатуры через 1 мин. ", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuIndZv",
                "Индикация звуком событий", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "biuSpatEvent",
                "Оставаться в спящем режиме при событиях от", "21"));
            // The br entries pass "16". This pair and the rozetka pair below share the same two
            // captions, for the "off" state (also used after power-up) and the "on" state.
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brSostVikl",
                "Состояние в режиме «выключено» (и после подачи питания)", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brSostVkl",
                "Состояние в режиме «включено»", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brPit", "Питание радиоустройства",
                "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brActionVih", "Активные выходы", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brNaprVh",
                "Напряжение выхода 12/24", "16"));
            // The activation time and voltage entries for the 12/24 output come just before the
            // entry for that output itself.
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brTimeActionVih",
                "Время активации выхода 12/24", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brKontrolVih", "Выход 12/24", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brVhVvod", "Вход ВХ.", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brKontrolLine",
                "Выход ВЫХ (исполнительная линия)", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brVHLk", "Вход ЛК", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "brVhFault", "Вход НЕИСПР.", "16"));
            // The two temperature thresholds for a device pass "13", separate from the modem
            // sensor thresholds in _arrFieldModemTemper.
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "termoPorogTop",
                "Верхний порог температуры", "13"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "termoPorogBottom",
                "Нижний порог температуры", "13"));
            // The rozetka entries pass "14" and reuse the br captions for the "off" and "on"
            // states.
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "rozetkaSostVikl",
                "Состояние в режиме «выключено» (и после подачи питания)", "14"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[1], 0, "rozetkaSostVkl",
                "Состояние в режиме «включено»", "14"));
        }
    }
}
