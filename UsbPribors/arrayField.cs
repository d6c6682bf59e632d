/*
 * Builds the column catalogues for the grids. Each one is a static list of arrFieldObj, and a
 * separate list holds named NV entries. getArrField is the only code in this class that adds to
 * the lists. It fills every list in one pass, in a fixed order. It never clears a list first, so a
 * second call appends a full second copy of every entry: _arrFieldLine goes from 22 to 44 columns,
 * for example. Code that reads the lists must run after the single call to getArrField, or it sees
 * them empty.
 */
using System.Collections.Generic;

namespace UsbPribors
{
    /// <summary>
    /// Static column catalogue for the grids: each list holds one arrFieldObj per grid column, in
    /// the order the entries are added. Grids that read these lists see that order as their column
    /// order, so inserting or moving an entry changes every later column's position.
    /// </summary>
    public static class arrayField
    {
        /// <summary>
        /// Entries are added by getArrField, so these lists stay empty until it runs.
        /// </summary>
        public static List<NV> listnv = new List<NV>();
        /// <summary>
        /// Holds 22 entries after one call, from "del" at index 0 to "areaRoom" at index 21. It is
        /// the longest column list here, tied with _arrFieldStateFailure.
        /// </summary>
        public static List<arrFieldObj> _arrFieldLine = new List<arrFieldObj>();
        /// <summary>
        /// Holds 12 entries after one call, from "del" to "owner".
        /// </summary>
        public static List<arrFieldObj> _arrFieldKey = new List<arrFieldObj>();
        /// <summary>
        /// Holds 13 entries after one call. Its keys are mostly capitalised ("Del", "Numm",
        /// "Zone"), unlike the other lists.
        /// </summary>
        public static List<arrFieldObj> _arrFieldUsers = new List<arrFieldObj>();

        /// <summary>
        /// Holds 4 entries, with key "NumberZone" first.
        /// </summary>
        public static List<arrFieldObj> _arrFieldStateLine = new List<arrFieldObj>();
        /// <summary>
        /// Holds 10 entries. Its captions form two numbered sets ("… 1" and "… 2") after the two
        /// version columns.
        /// </summary>
        public static List<arrFieldObj> _arrFieldStateKomm = new List<arrFieldObj>();
        /// <summary>
        /// Holds 22 entries. The key "AB" appears twice, so only 21 keys are distinct.
        /// </summary>
        public static List<arrFieldObj> _arrFieldStateFailure = new List<arrFieldObj>();
        /// <summary>
        /// Holds 11 entries. The key "nummZone" appears twice, so only 10 keys are distinct.
        /// </summary>
        public static List<arrFieldObj> _arrFieldStateDevice = new List<arrFieldObj>();

        /// <summary>
        /// Holds 7 entries: the main number, five reserve numbers, and the balance number.
        /// </summary>
        public static List<arrFieldObj> _arrFieldModemAuto = new List<arrFieldObj>();
        /// <summary>
        /// Holds 7 entries. Every one has width "150".
        /// </summary>
        public static List<arrFieldObj> _arrFieldModemLav = new List<arrFieldObj>();

        //-----------------------------------------------------------------------
        public static void getArrField()
        {

            // Every NV entry is built with the same two zero values; only the name string differs
            // between them.
            listnv.Add(new NV("lines", 0, 0));
            // Entries keep the order of these Add calls: "lines" is index 0 and "key" is index 1.
            listnv.Add(new NV("key", 0, 0));
            // "modemUsers" is index 2. The two modem names after it are indices 3 and 4.
            listnv.Add(new NV("modemUsers", 0, 0));
            // "modemGTLav" and "modemIpLav" differ only in their middle letters. Code matching
            // names by prefix or suffix will see them as the same.
            listnv.Add(new NV("modemGTLav", 0, 0));
            // "modemIpLav" closes the first group of five names. The state names after it begin at
            // index 5.
            listnv.Add(new NV("modemIpLav", 0, 0));

            //state 


            listnv.Add(new NV("stateFailure", 0, 0));
            // "stateFailure" is index 5 (just above) and "stateModem" is index 6. Code that
            // reaches NV entries by position depends on this numbering.
            listnv.Add(new NV("stateModem", 0, 0));
            // "stateVersSoftvare" is index 7. The name is matched as written.
            listnv.Add(new NV("stateVersSoftvare", 0, 0));
            // "stateRR" is the last of nine NV entries, at index 8.
            listnv.Add(new NV("stateRR", 0, 0));
            //----------------------------------------------------------
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "del", "", "50", "Добавление/Удаление радиоустройства"));
            // The fifth argument is the column width, passed as a string ("100"), not an int. The
            // optional sixth argument is the tooltip text; entries without it rely on the
            // constructor's default.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "captureZone", "Название", "100"));
            // "nummZone" and "typeZone" are indices 2 and 3, right after the caption column. Their
            // tooltips say the value is written on adding a device. That text is the only place
            // here that says so.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "nummZone", "№", "50","Номер радиоустройства записывается автоматически при добавлении радиоустройства."));
            // "Тип" is also the caption of "type" at index 17. A grid showing both columns gets
            // two headers that read the same.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "typeZone", "Тип", "130","Тип радиоустройства записывается автоматически при добавлении радиоустройства."));
            // "nameZone" is the user-set description, at index 4. It is separate from
            // "captureZone" at index 1.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "nameZone", "Описание", "120", "Название радиоустройства определённое пользователем"));
            // "part" is index 5.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "part", "Раздел", "100","Указывает раздел в котором находиться радиоустройство"));
            // "note" is index 6.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "note", "Круглосуточность", "120", ""));
            // "pcnPTV" (index 7) and "pcnNeispr" (index 8) name relay numbers. Only the tooltip
            // text limits them to 2 or 3; nothing in this list does.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "pcnPTV", "ПЦН при тревоге,пожаре,внимании", "80","Номер реле ПЦН, на который будет выдаваться извещения «Тревога»/«Пожар»/«Внимание» (только 2 или 3)"));
            // At width "80", this column is narrower than its caption text. That text is longer
            // than most other captions in the list.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "pcnNeispr", "ПЦН при неисправности", "80","Номер реле ПЦН, на который будет выдаваться извещения «Неисправность р/у» (только 2 или 3)"));
            // "mode" is index 9. The "dopMode" tooltip refers to one value of this column.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "mode", "Тактика", "100", ""));
            // The four delays in the tooltip step by 32 seconds: 0, 32, 64, 96. The tooltip is the
            // only place here that lists them.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "dopMode", "Задержка", "90","Интервал времени задержки постановки на охрану (0, 32, 64, 96 секунд) при тактике «закрытая дверь»"));
            // The tooltip is joined from two literals with no space at the join, so the shown text
            // runs the last word of the first part straight into the second part.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "tihTr", "Тихая тревога", "80", "функция «тихая тревога» для охранных радиоустройств – это передача сообщения «Тревога» по GSM каналу без включения проводных и радиоканальных" + "оповещателей."));
            // "zadSirVh" is index 12, just after "tihTr" at index 11. Its tooltip is also joined
            // from two literals with no space at the join.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "zadSirVh", "Задержка сирены на вход", "80", "Задержка сирены на вход. При включении данной функции - отсутствует звуковое индицирования тревоги сиреной и радиоканальными" + "оповещателями при снятии сработавшего ИО с охраны в течение 15 секунд)"));
            // The tooltip makes "zadIzvSir" depend on "zadSirVh". Keeping it next at index 13 puts
            // the two settings side by side.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "zadIzvSir", "Задержка извещения по задержке сирены", "80", "Задержка извещения по задержке сирены. Выключена/включена (устанавливается только при включенной опции «задержка сирены на вход») - отсутствие звукового индицирования тревоги сиреной и радиоканальными" + "оповещателями и отсутствие извещения о тревоге на телефон(ы) оповещения при снятии сработавшего ИО с охраны в течение 15 секунд."));
            // Unlike the joins above, this second literal starts with a space, so the joined
            // tooltip reads with a space between the parts.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "settRU", "Доп. параметры", "130", "Дополнительные параметры работы которые можно установить для БИУ-Р2, Термо-Р2," + " БР-Р2, Розетка-Р2."));
            // "addRU" and "captureZone" (index 1) are the only entries in this list tagged
            // typeZonePribor.AllZone.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "addRU", "Добавить РУ", "100"));

            // From here on, the line grid catalogue holds a second set of keys ("zone", "type",
            // "sett") beside the earlier ones ("nummZone", "typeZone"). Both sets stay in the same
            // list, so a consumer that filters by key sees both.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "zone", "Зона", "100"));
            // The key "type" is also used in _arrFieldStateLine and _arrFieldStateDevice. Keys
            // only need to differ within one list, since each list is read on its own.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "type", "Тип", "150"));
            // "sett" is index 18. The earlier "settRU" at index 14 is a different key, even though
            // both captions speak of settings.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "sett", "Настройки", "120"));
            // "dopSettCob" is the only entry in any list tagged typeZonePribor.SecuryZone. A
            // filter on the first argument singles it out.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone }, 0, "dopSettCob", "Доп. параметры", "80"));


            // Unlike the entries above, these two pass 2 as the second argument instead of 0.
            // Anything that selects columns by that value treats them differently from the rest of
            // the list.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 2, "callNarad", "Вызов наряда при срабатывании", "130"));
            // "callNarad" and "areaRoom" are the last two entries, at indices 20 and 21. Inserting
            // before them shifts both.
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 2, "areaRoom", "Площадь покрытия, кв.м.", "130"));
            //--------------------------------------------------------------------
            //---------------------------ключи------------------------------------
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "del", "Удалить", "100", "Удаление выбранных идентификаторов (ключей) из системы"));
            // The key "del" is lower-case here and in _arrFieldLine, but the users list uses
            // "Del". A case-sensitive lookup treats the two spellings as different keys.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "numKey", "Номер", "50"));
            // "tmk" and "identif" (index 7) share the caption "Идентификатор", so their headers
            // look the same.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "tmk", "Идентификатор", "200", "Тип и номер (содержимое) идентификатора (ключа)"));
            // "tma", "tml" and "tmk" share a prefix and sit together at indices 2–4.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "tma", "Атрибут", "200", "Назначение идентификатора (ключа) в системе"));
            // "tml" has caption "Раздел", the same as "part" in _arrFieldLine. The keys differ.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "tml", "Раздел", "200", "Раздел к которому прикреплен идентификатор (ключ) и которым он управляет"));
            // At width "300", "uprRR" is the widest column in the key list.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "uprRR", "Управляемые устройства", "300", "Для ключей управления радиоустройствами – главное и дополнительные исполнительные радиоустройства к которым прикреплён данный ключ и которыми он управляет."));
            // "def" is index 6. Its tooltip ties this column to the name used in SMS messages.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "def", "Название", "200", "Название идентификатора (ключа) в системе которое задает пользователь и которое используется в SMS сообщениях."));
            // "identif" has no tooltip argument, so it takes the constructor's default, unlike
            // "tmk".
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "identif", "Идентификатор", "150"));
            // The three button columns "typeKey1" to "typeKey3" fill indices 8–10. All three have
            // width "170".
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "typeKey1", "Кнопка 1", "170"));
            // This is button 2, at index 9.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "typeKey2", "Кнопка 2", "170"));
            // This is button 3, at index 10, just before "owner".
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "typeKey3", "Кнопка 3", "170"));

            // This key column also uses 2 as its second argument, like the two at the end of the
            // line list.
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 2, "owner", "Владелец", "200"));
            //--------------------------------------------------------------------
            //--------------------настройки(автодозвона модуля)-------------------

            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "genNumm", "Основной номер", "100","wgerwgegere"));
            // "genNumm" is index 0. The reserve numbers "resNumm1" to "resNumm5" fill indices 1–5.
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "resNumm1", "Резервный номер 1", "100"));
            // "resNumm2" is index 2.
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "resNumm2", "Резервный номер 2", "100"));
            // "resNumm3" is index 3.
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "resNumm3", "Резервный номер 3", "100"));
            // "resNumm4" is index 4.
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "resNumm4", "Резервный номер 4", "100"));
            // This entry holds reserve number 5 under its own key "resNumm5", with the caption
            // "Резервный номер 5".
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "resNumm5", "Резервный номер 5", "100"));
            // "balansNumm" is last, at index 6. All seven entries in this list have width "100".
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "balansNumm", "Номер для запроса баланса", "100"));

            // The seven widths of "150" add up to 1050 for the whole grid.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "apn", "Имя точки доступа GPRS", "150"));
            // The key "user" is lower-case and singular. It is distinct from "Users" and "numUser"
            // elsewhere.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "user", "Имя GPRS", "150"));
            // "passgprs" is index 2.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "passgprs", "Пароль GPRS", "150"));
            // "ip" and "port" sit together at indices 3 and 4.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "ip", "Ip GPRS", "150"));
            // "port" is index 4.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "port", "Port GPRS", "150"));
            // "nummPhoneSMSPcn" is index 5.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "nummPhoneSMSPcn", "Номер телефона для SMS. Резерв.", "150"));
            // "periodTestRaldador" is last, at index 6. Its key is matched as written.
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "periodTestRaldador", "Период тестовых сообщений", "150"));

            //--------------------------------------------------------------------
            //---------------------------Пользователи-----------------------------
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Del", "Удалить", "60"));
            // "numUser" and "numm" (next) both have the caption "Номер". Only their widths, 50 and
            // 150, set them apart on screen.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "numUser", "Номер", "50"));
            // "numm" and "Numm" (next) differ only in case. An ordinal comparison sees two keys; a
            // case-insensitive one matches both, and returns whichever comes first.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "numm", "Номер", "150"));
            // "Numm" is index 3, with width "125".
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Numm", "Номер телефона", "125"));
            // "Kanal" is index 4.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Kanal", "Канал", "50"));
            // "TimeDialing" and "Event" (next) also appear as keys in _arrFieldStateKomm with
            // other captions. Each list is separate, so they do not clash.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "TimeDialing", "Время дозвона", "105"));
            // "Event" is index 6.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Event", "Событие", "100"));
            // "Zone" is index 7. It differs only in case from "zone" in _arrFieldLine.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Zone", "Зоны", "125"));
            // "PosOpoveh" is index 8.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "PosOpoveh", "Порядок оповещения", "110"));
            // "Key" is index 9.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Key", "Ключ", "145"));
            // "PostSnat" is index 10.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "PostSnat", "Свои пост/снят", "105"));
            // "Pass" is index 11.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Pass", "Пароль", "100"));
            // "NoGSM" is last, at index 12.
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "NoGSM", "Пропадание GSM", "100"));

            //--------------------------------------------------------------------
            //---------------------------Состояние--------------------------------
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "NumberZone", "Номер Ячейки", "100"));
            // "type" is index 1.
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "type", "Тип", "100"));
            // "state" is index 2.
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "state", "Состояние", "100"));
            // "Napr" is last, at index 3. All four entries have width "100".
            _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Napr", "Напряжение", "100"));
            //---
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "NumberPhone", "Аппаратная версия", "100"));
            // Keys and captions here are paired only by argument position: "NumberPhone" carries a
            // version caption, for example. Code filling these columns must use the key strings as
            // written.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Cana", "Программная версия", "100"));
            // Indices 2–5 hold the captions numbered 1, and indices 6–9 the ones numbered 2, in
            // the same order: temperature, operator, balance, signal level.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "TimeDialing", "Температура 1", "100"));
            // "Event" is index 3.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Event", "Оператор GSM 1", "100"));
            // "IdLine" is index 4.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "IdLine", "Баланс 1", "100"));
            // "SettingSMS" is index 5.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "SettingSMS", "Уровень GSM сигнала 1", "100"));
            // "IdKey" begins the second set at index 6.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "IdKey", "Температура 2", "100"));
            // "NotSendTM" is index 7.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "NotSendTM", "Оператор GSM 2", "100"));
            // "Password" is index 8.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Password", "Баланс 2", "100"));
            // "FailtGSM" is last, at index 9.
            _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "FailtGSM", "Уровень GSM сигнала 2", "100"));
            //---
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "V220V", "Сеть 220В.", "100"));
            // "ResPit" is index 1, after "V220V" at index 0.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "ResPit", "Резервное питание", "100"));
            // The key "AB" appears twice in this list, here and again further down, with the same
            // caption. Lookups by key can match either entry.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "AB", "Напряжение АБ", "100"));
            // "OutPI" is index 3.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "OutPI", "Выход ПИ", "100"));
            // "Pit2" is index 4.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Pit2", "Питание 2 (вых 12В.)", "100"));
            // "ConnRR" is index 5.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "ConnRR", "Связь по радиоканалу", "100"));
            // "OhrOut" is index 6.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "OhrOut", "Охранный вход", "100"));
            // "Komm" is index 7.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Komm", "Коммуникатор", "100"));
            // "CB" (index 8) and "Korpuc" (index 19) are separate keys with captions about a
            // housing.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "CB", "Корпус ЦБ", "100"));
            // "OK1" and "OK2" (next) are indices 9 and 10.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "OK1", "Линия ОК1 (лампа)", "100"));
            // "OK2" is index 10.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "OK2", "Линия ОК2 (сирена)", "100"));
            // "Sir" is index 11.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Sir", "Сирена", "100"));
            // "Lampa" is index 12. "LineLampa" at index 18 is a different key.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Lampa", "Лампа", "100"));
            // The relays appear as PCN3, PCN1, PCN2 at indices 13, 14 and 15, not in numeric
            // order.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "PCN3", "Реле ПЦН3 и выход ОК", "100"));
            // "PCN1" is index 14.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "PCN1", "Реле ПЦН1", "100"));
            // "PCN2" is index 15.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "PCN2", "Реле ПЦН2", "100"));
            // This second "AB" is index 16. A first-match search such as List<T>.Find by key
            // returns the entry at index 2 instead.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "AB", "Напряжение АБ", "100"));
            // "Prizm200I" is index 17.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Prizm200I", "Неисправность Призмы 200И", "100"));
            // "LineLampa" is index 18.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "LineLampa", "Соединительная линия Лампа", "100"));
            // "Korpuc" is index 19.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "Korpuc", "Корпус", "100"));
            // "rele" is index 20.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "rele", "Реле", "100"));
            // "tmprt" is last, at index 21.
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "tmprt", "Температура", "100"));
            //---
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "type", "Тип", "100"));
            // "nummZone" appears twice in the device state list. The second entry has width "0",
            // which makes the column zero-width when widths are applied as given.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "nummZone", "Зона", "40"));
            // "stateZone" is index 2.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateZone", "Состояние радиоустройства", "120"));
            // "stateConn" is index 3.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateConn", "Связь", "60"));
            // At width "300", "statePitan" is the widest column in this list. The eleven widths
            // add up to 1150.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "statePitan", "Питание", "300"));
            // "stateFault" is index 5.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateFault", "Неисправности", "110"));
            // "stateKorpus" is index 6.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateKorpus", "Корпус", "60"));
            // "stateAlarm" is index 7.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateAlarm", "Тревоги", "170"));
            // This second "nummZone" is index 8. A first-match lookup by key returns index 1, the
            // "Зона" column, instead.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "nummZone", "Радиоустройство", "0"));
            // "stateKS" is index 9.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateKS", "Контроль связи", "80"));
            // "stateDop" is last, at index 10. It is also the last entry getArrField adds.
            _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { default(typeZonePribor) }, 0, "stateDop", "Дополнительно", "110"));
            
        }
        //-----------------------------------------------------------------------
    }
    //------------------------------------------------------------
}
