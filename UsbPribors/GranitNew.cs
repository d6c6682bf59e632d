/*
 * Describes one alarm panel model for a configuration tool. It declares the grid columns and menu
 * buttons the UI works with, queues the USB packets that read and write the panel's configuration
 * sectors, and converts between a flat settings byte array and the objects for zones, keys,
 * partitions and communicators. A write session goes through fillQueue, which calls
 * fillQueueWriteEntity block by block in a fixed order and pushes each packet onto
 * MetaDataProgramm.wp. A read session queues requests through fillQueueReadEntity in the same way.
 * convertArrInField unpacks a filled settings array into fields, and convertFieldInByte packs them
 * back at the same offsets, so the two must change together. State is shared through inherited
 * fields such as _arrLineIN, _arrKey, _arrPartition, _listKomm, _arrModem and _arrNV.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dllWorkPort;


// версия метода для прибора с GT коммуникаторм
namespace UsbPribors
{
    /// <summary>
    /// Panel model with fixed capacities. The create* overrides below pass the fields countKey,
    /// countRR, countUser and countSchedule to the base class instead of the arguments they
    /// receive, so changing a capacity means changing these fields.
    /// </summary>
    public class GranitNew : Pribor
    {
      // количество ключей прибора
        int countKey = 64;
        // количество РР
        int countRR = 32;
        // количество пользователе
        int countUser = 16;
        // количество расписаний
        int countSchedule = 10;

        /// <summary> Конструктор Конструктор </summary>
        /// <param name="identifPribor"> Id прибора в интегре </param>
        /// <param name="_countZone"> Количество ШС прибора </param>
        /// <param name="idPribor"> Id прибора в базе лавины </param>
        public GranitNew(int identifPribor, int _countZone, int idPribor)
            : base(idPribor, identifPribor)
        {
            // Only USB is offered as the programming interface; createListKanalsWrite likewise
            // lists a single USB channel.
            _typeInterfise = typeInterficeProgramming.Usb;

            // Initial panel state. convertArrInField later sets it to 4 or 1 from byte 3214, and
            // convertFieldInByte writes it back to the same byte.
            _statePribor = 1;
            // _countZone drives much of the layout. The values 2 and 4 make the panel behave as
            // single-partition: no partition button, only partition 1 in the combos, and partition
            // 1 forced for zones and keys when the configuration is read.
            this._countZone = _countZone;
            _idPribor = idPribor;
            _identifPribor = identifPribor;

            // _arrNV is reused by controlField as the option list of the grid cell being edited,
            // so it must exist before the first controlField call clears it.
            _arrNV = new List<NV>();

            // Starts empty. Nothing in this class fills it.
            _arrHoliday = new List<HolidayItem>();

            _textZoneRR = new string[3] { "Зона", "Зона", "Зоны" };
        }

        /// <summary>
        /// Runs only the field initializers and the parameterless base constructor. _arrNV,
        /// _arrHoliday and the identifiers set by the other constructor stay unassigned, so
        /// controlField would fail on an instance built this way until _arrNV is assigned.
        /// </summary>
        public GranitNew()
        { }





        /// <summary> Заполнить поля контроллинга из объявленных </summary>
        public override void getArrField()
        {
            // Rebuilds every column list from scratch on each call, replacing any earlier list.
            // Each arrFieldObj gets a zone-type array, a numeric flag (0 or 2 in this class), the
            // field key that controlField and the converters match on, a caption, a width given as
            // text, and optionally a long description.
            this._arrFieldGenPCN = new List<arrFieldObj>();
            // The keys pcn1mode, pcn2mode and pcn3 are the same strings matched in controlField,
            // which builds their combo options. For the first two relays those options are 0, 1
            // and 3, matching the way arrPriborInByteGen folds a stored 2 into 0.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "pcn1mode", "Режим работы реле ПЦН1", "100",
                "• «Замкнут, если все в норме» - контакты реле ПЦН \nзамкнуты, если все относящиеся к данному ПЦН ШС \nпоставлены на охрану и в норме (отсутствуют  тревоги). \nЕсли хотя бы один ШС нарушен или снят с охраны – контакты \nреле размыкаются. \n" +
                        "\r • «Разомкнут, если тревога» - контакты реле ПЦН \nзамкнуты, если относящиеся к данному ПЦН поставленные \nна охрану ШС в норме или сняты с охраны. Контакты \nреле ПЦН размыкаются в случае, если любой из поставленных \nна охрану ШС, относящихся к данному ПЦН нарушен. \n" +
                        "\r • «Удалённое управление» - разрешение на управление с \nтелефона GSM - SMS, дозвон (прибор с GSM коммуникатором) \nили через WEB интерфейс (прибор с IP регистратором)."));


            // Second relay column. It is stored two bits further into byte 0 of the general block
            // than pcn1mode.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "pcn2mode", "Режим работы реле ПЦН2", "100",
                "• «Замкнут, если все в норме» - контакты реле ПЦН \nзамкнуты, если все относящиеся к данному ПЦН ШС \nпоставлены на охрану и в норме (отсутствуют  тревоги). \nЕсли хотя бы один ШС нарушен или снят с охраны – контакты \nреле размыкаются. \n" +
                        "\r • «Разомкнут, если тревога» - контакты реле ПЦН \nзамкнуты, если относящиеся к данному ПЦН поставленные \nна охрану ШС в норме или сняты с охраны. Контакты \nреле ПЦН размыкаются в случае, если любой из поставленных \nна охрану ШС, относящихся к данному ПЦН нарушен. \n" +
                        "\r • «Удалённое управление» - разрешение на управление с \nтелефона GSM - SMS, дозвон (прибор с GSM коммуникатором) \nили через WEB интерфейс (прибор с IP регистратором)."));


            // Four options (0–3) in controlField. The value is stored in the two low bits of byte
            // 2 of the general block.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "pcn3", "Режим работы реле ПЦН 3", "100",
                "• «Всегда разомкнут» - реле не переключается не \nзависимо от состояния прибора.  \n" +
                        "\r• «Замкнут при пуске» - извещение «Пуск» передаётся \nзамкнутым состоянием контактов реле ПЦН3 (НР и ПР). \n" +
                        "\r• «Замкнут при взятии» - извещение «Взят на охрану» \nпередается замкнутым состоянием контактов реле \nПЦН3 (НР и ПР) при постановке прибора на охрану \n (все ШС поставлены на охрану). При снятии прибора с \nохраны (хотя бы один ШС снят) контакты НР и ПР ПЦН3 \nразмыкаются.  \n" +
                        "\r• «Удалённое управление» - разрешение на управление \nс телефона GSM - SMS, дозвон (прибор с GSM \nкоммуникатором) или через WEB интерфейс \n (прибор с IP регистратором)."));



            // Field key ok maps to _ok, a two-bit value stored from bit 2 of byte 2 of the general
            // block.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ok", "Режим работы выхода ОПВ", "100",
                "• «Всегда выключен» - выход ОПВ не включается не \nзависимо от состояния прибора. \n" +
                        "\r• «При пуске» - извещение «Пуск» передаётся \nвключением выхода ОПВ. \n" +
                        "\r• «При взятии» - извещение «Взят на охрану» \nпередается  включением выхода ОПВ при постановке \nприбора на охрану (все ШС поставлены на охрану). \nПри снятии прибора с охраны (хотя бы один ШС \nснят) выход ОПВ отключается. \n" +
                        "\r• «Удалённое управление» - разрешение на \nуправление с телефона GSM - SMS, дозвон (прибор с \nGSM коммуникатором) или через WEB интерфейс \n (прибор с IP регистратором)."));



            // fireNoGet is a single-bit flag, bit 6 of byte 1 in the general block.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "fireNoGet", "Разрешить выдачу сигнала 'Пожар1' на ПЦН", "100",
                "• «Да» – извещение «Пожар1» выдаётся на реле ПЦН1 \nили ПЦН2 в зависимости от настроек каждой зоны. \n" +
                        "\r• «Нет» – извещение «Пожар1» не выдаётся на реле ПЦН1/ПЦН2. "));


            // fault220 is bit 1 of byte 1 in the general block, and it is written back by
            // arrByteInPriborGen.
            this._arrFieldGenPCN.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "fault220", "Извещение об отсутствии 220В на реле ПЦН4", "100",
                "• «Да» – при отсутствии напряжения сети 220 В на реле \nПЦН4 выдаётся извещение «Нет 220В». \n" +
                        "\r• «Нет» – извещение «Нет 220В» на реле ПЦН4 не выдаётся."));


            // General parameters. The flag-2 entries from IWork onward include several values
            // (IWork, MainNumKomm, TimeToReserve, TimeToMain, nummObj) whose same-named fields
            // convertArrInField reads from single bytes at 3204–3213, outside the 4-byte bit
            // block.
            this._arrFieldGen = new List<arrFieldObj>();
            // modeUdp is bit 4 of byte 2 in the general block.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "modeUdp", "Работа УДП", "100",
                "• «Разрешить» – включение функционирования входа \nдля подключения устройства дистанционного пуска \nоповещения (вход УДП) и контроля его соединительных \nлиний (если перемычка J8 замкнута). \n" +
                        "\r• «Запретить» – отключение функционирования \nвхода для подключения устройства дистанционного \nпуска оповещения (вход УДП) и контроля его \nсоединительных линий."));


            // tm is bit 5 of byte 2 in the general block.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "tm", "Контроль линии ТМ", "100",
                "• «Запретить» – отключен контроль соединительных \nлиний порта ТМ, включен контроль соединительных \nлиний Лампы («ЛМП») (перемычка J8 должна быть \nзамкнута). \n" +
                        "\r• «Разрешить» – включен контроль соединительных \nлиний порта ТМ (перемычка J8 должна быть замкнута) \n (контроль СЛ только входа «ТМ», у входа «ТМ2» нет \nконтроля СЛ), отключен контроль соединительных \nлиний Лампы («ЛМП»). \n" +
                        "\rВнимание! Контролируется \nлибо линия «ТМ», либо линия «ЛМП»."));


            // Written to the panel only when _countZone is 2 or 4. For any other size,
            // arrByteInPriborGen forces bit 6 of byte 2 to 0 whatever the user selects.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "noContr", "Кнопка 'Управление'", "100",
                "• «Разрешить» – разрешена постановка/снятие прибора \nкнопкой «УПРАВЛЕНИЕ» на панели управления и \nиндикации прибора. \n" +
                        "\r• «Запретить» – постановка/снятие прибора кнопкой \n «УПРАВЛЕНИЕ» запрещена."));


            // startFire2 is bit 7 of byte 2, the highest bit of that byte.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "startFire2", "Пуск по Пожар2/Пожар1", "100",
            "• «по Пожар1» - Пуск оповещения произойдет в состоянии Пожар1 и Пожар2 любого из пожарных ШС.\n" +
                        "\r • «по Пожар2» - Пуск оповещения произойдет в состоянии Пожар2 любого из пожарных ШС."));


            // fault_fix is the only setting kept in byte 3 of the general block, at bit 1; the
            // rest of that byte is written as 0.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "fault_fix", "Фиксация неисправностей до сброса", "100",
                "• «Фиксировать» – индикация неисправности остаётся \nпосле устранения неисправности и сбрасывается \nкнопкой «СБРОС». \n" +
                        "\r• «Не фиксировать» – индикация неисправности \nсбрасывается автоматически после устранения неисправности. "));


            // autoSet is bit 5 of byte 1 in the general block.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "autoSet", "Автовозврат для охранных зон", "100",
                "• «Нет» – зона будет находиться в состоянии тревоги, \nпока не будет снята с охраны или перепоставлена \nна охрану. \n" +
                        "\r• «Да» – если через 3 минуты после нарушения \nсостояние охранной зоны восстановилось, происходит \nавтовозврат зоны в режим охраны. "));


            // zv is bit 3 of byte 1 in the general block.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "zv", "Подтверждение звуком постановки/снятия ключом", "100",
                "• «Да» – подтверждение звуковыми сигналами сирены \nпостановки/снятия ключами. \n" +
                        "\r• «Нет» – подтверждение звуком сирены \nпостановки/снятия ключами отсутствует."));


            // fireZv is bit 4 of byte 1 in the general block.
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "fireZv", "Ограничение времени звучания сирены при 'Пожаре'", "100",
               "• «Нет» – время звучания сирены при «Пожар2» не \nограничено. \n" +
                        "\r• «Да» – время звучания сирены при «Пожар2» \nсоставляет  3 минуты."));


            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "IWork", "Интервал тестовых сообщений, с", "100",
                "Данный параметр указывает, с какой периодичностью прибор должен отправлять тестовые сообщения на пульт. \n" +
                "Отправку тестовых сообщений можно отключить. \nПо этим интервалам система определяет наличие связи с прибором."));


            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "MainNumKomm", "Номер основного коммуникатора", "100",
                "На самой плате коммуникатора можно установить приоритет его работы в приборе, (в \n" +
                                " можно увидеть «Основной» и «Резервный»). Данный параметр позволяет \n" +
                                " выбрать какой из подключенных коммуникаторов будет основным. Соответственно \n" +
                                " оставшийся коммуникатор станет резервным."));


            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "TimeToReserve", "Время переключения на резервный коммуникатор, мин.", "100",
                "В случае, если коммуникатор,  по каким либо причинам (не смог дозвониться ни по \n" +
                                " одному из номеров, неисправен), то прибор переключится на резервный \n" +
                                " коммуникатор через установленное в данном параметре время. "));


            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "TimeToMain", "Время переключения обратно на основной коммуникатор, час.", "100",
                "В случае, если прибор, переключился на резервный коммуникатор, то через выбранный в  \n" +
                                " данном параметре промежуток времени прибор вернется на основной коммуникатор."));


            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "nummObj", "Номер объекта", "100",
                "Указывается объект, на котором размещен центральный блок (из числа объектов, связанных с разделами прибора). \n" +
                                            "Извещения о техническом состоянии ЦБ, будут связаны с указанным объектом (например, при извещении о какой-либо \n" +
                                            "неисправности ЦБ прибора, этот объект в АРМ Оператора будет иметь красный шрифт). \n" +
                                            "По умолчанию, назначается объект, к которому привязывается первый раздел"));
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "stateObj", "Статус прибора", "100",
                "Данная опция позволяет поставить на обслуживание или снять с обслуживания прибор \n" +
                                            "в системе «Лавина». Если при добавлении или редактировании прибора выбрать \"Поставить на обслуживание\", \n" +
                                            "то после добавления прибор автоматически встанет на охрану. \"Снять с обслуживания\" означает, \n" +
                                            "что прибор будет добавлен в систему, но не поставлен на охрану."));
            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "sendTestMess", "Всегда отправлять тестовые извещения", "100"));

            this._arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "IDExternal", "Идентификатор прибора (IDExternal)", "100",
                "Идентификатор прибора, используемый при ретрансляции событий из Лавины во внешние системы по \n" +
               "протоколу Surgard (ContactID). Должен быть уникальным в пределах всей базы данных."));


            // isGT becomes true if any communicator slot is named GT. It decides whether the zone
            // grid gets the user description column. _listKomm must already be filled, because the
            // loop dereferences it.
            bool isGT = false;
            foreach (NN listKomm in this._listKomm)
            {
                if (listKomm.name == "GT")
                {
                    isGT = true;
                }
            }

            // Zone grid columns. The typeZonePribor array of each entry names zone types (AllZone,
            // SecuryZone, PointAccess, or the zero value), so tactics and alarm options are
            // attached to security zones only.
            this._arrFieldLine = new List<arrFieldObj>();
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "captureZone", "№", "40", "Порядковый номер зоны."));
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "typeZone", "Тип зоны", "100", "Указание, какого типа данная зона"));
            if (isGT)
            {
                // Added only with a GT communicator. The text behind it is decoded by
                // arrPriborInByteNameZone and encoded by arrByteInPriborNameZone, which
                // substitutes a default when it is empty.
                this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "nameZone", "Описание", "100",
                "Текстовое описание зоны определённое пользователем. \nВ мониторинге используется для описания зоны."));
            }
            // Key part, matched in controlField. For 2- and 4-zone panels the only option is
            // partition 1.
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "part", "Раздел", "100", "Указывает раздел в котором находиться зона"));
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "note", "Круглосуточность", "100",
                "Данная опция позволяет управлять круглосуточностью зоны. \n" +
                        "Круглосуточную зону можно снять с охраны либо поставить на охрану только кнопкой на приборе. \n" +
                        "Не круглосуточную зону можно снимать и ставить как кнопкой на приборе, так и ключом."));
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "pcnPTV", "Номер ПЦН для вывода «Пожар2», «Тревога», «Пожар1»", "100",
                "Номер реле ПЦН – 1  или  2, на которое будут выдаваться \n" +
                        "извещения «Тревога», «Пожар2» и «Пожар1». \n" +
                        "Если в параметрах прибора для ПЦН1 или/и ПЦН2 выбрано \n «Удалённое управление», то здесь автоматически будет \n" +
        "установлено «Не используется»."));


this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone, 0 }, 0, "mode", "Тактика", "100",
                "Данная опция позволяет задать поведение прибора \n" +
                        "при воздействиях на данный ШС. Подробнее об этом \n" +
                        "читайте в руководстве по эксплуатации на прибор \n" +
                        "или в справке."));


            // Listed for both security zones and access points. arrPriborInByteLine sets
            // PointAccess when bit 1 of byte 2 of the zone record is set.
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone, typeZonePribor.PointAccess }, 0, "dopMode", "Атрибут", "100",
                "Данная опция позволяет ставить ШС на охрану в \nрежиме \"закрытая дверь\" в течение указанного \nвремени (3, 32, 64, 96 сек) прибор будет фиксировать \nвосстановление зоны (закрытие двери) и ставить зону \nна охрану. Эта опция полезна в тех случаях, когда \nпостановка производится внутри периметра охраняемой \nэтой зоной территории."));
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone }, 0, "tihTr", "Тихая тревога", "100",
                "При возникновении тревожных событий по данному ШС \nблокируется вывод сигнала тревоги на лампу и сирену прибора."));


            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone }, 0, "zadSirVh", "Задержка сирены на вход", "100",
                "Включена – сирена не включается, если сработавшая \nзона снята с охраны в течение 15 секунд после нарушения. \nВыключена – нет задержки, сирена включается сразу \nпри нарушении зоны."));

            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone }, 0, "zadIzvSir", "Задержка извещения", "80",
                "Опция доступна только для автодозвонных приборов \nи только при включенной опции «Задержка сирены на вход». \n" +
                "Включена – извещение о тревоге на телефон(ы) \nоповещения не отправляется, если сработавшая зона \nснята с охраны в течение 15 секунд после нарушения. \nВыключена – нет задержки, извещение на телефон(ы) \nоповещения отправляется сразу при нарушении зоны."));


            // The same isRR flag makes fillQueue also read stateLineRR and trainingDevice during a
            // full read.
            if (MetaDataProgramm.isRR)
            {
                this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "addRU", "Добавить РУ", "100"));
            }
            // Flag-2 columns such as this one and areaRoom do not appear in the zone byte layout
            // of arrByteInPriborLine.
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.SecuryZone }, 2, "callNarad", "Вызов наряда при срабатывании", "130",
                "Если опция установлена, при срабатывании ШС будет \nсгенерировано событие 'Вызов наряда' (после события 'Тревога')"));
            this._arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "areaRoom", "Площадь покрытия, кв.м.", "130",
                "Площадь покрытия шлейфа сигнализации, кв.м."));


            // Key grid. tmk shows the hex code text built by arrPriborInByteKey, and tma its type
            // value: 1, 2, 3, 4, 126, 1002, 1126, or -1 for an empty slot. Both tma and tml are
            // matched in controlField.
            this._arrFieldKey = new List<arrFieldObj>();
            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "del", "Удалить", "100",
                "Удаление выбранных ключей из прибора."));


            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.AllZone }, 0, "captureKey", "№", "40", "Порядковый номер ключа."));
            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "tmk", "Идентификатор", "200", "Уникальный код ключа."));
            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "tma", "Тип ключа", "200", "Назначение ключа в приборе."));
            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "tml", "Раздел", "200",
                "Раздел к которому прикреплен ключ, которым \nон управляет (только для ключей охраны)."));
            this._arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 2, "owner", "Владелец", "300",
                "Владелец данного ключа (выбирается из справочника \nПерсонала). При описании ключа в мониторинге \nиспользуется совместно с полем 'Описание'."));

            // Wi-Fi, balance and temperature lists are built with key and caption only, without
            // the width and description arguments.
            this._arrFieldModemWIFI = new List<arrFieldObj>();

            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ssid", "Имя точки доступа"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "passSsid", "Пароль точки доступа"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "wpassid", "Тип шифрования точки доступа"));

            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ip_src", "IP-адрес модема (LAN)"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ip_dst", "IP-адрес концентратора"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "gate", "Маска сети"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "submask", "Маска подсети"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "tcp_port", "Порт (TCP)"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ethernet_timeout_ctrl", "Интервал для служебных покетов, с"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ethernet_timeout_rep", "Интервал повторов передачи, с"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "protocolWiFi", "Протокол передачи покетов"));
            this._arrFieldModemWIFI.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "encryptWiFi", "Признак шифрования"));

            this._arrFieldModemBalans = new List<arrFieldObj>();

            // Balance request and lower threshold for each of the two SIM cards, in pairs.
            this._arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NummBalans1", "USSD запрос баланса SIM1", "100", "Номер запроса баланса (может быть автоматический)."));
            this._arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "MarkBalans1", "Нижний порог баланса SIM1", "100",
                "Нижний порог баланса (в рублях), при достижении \nкоторого происходит оповещение (опционально)."));
            this._arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NummBalans2", "USSD запрос баланса SIM2", "100", "Номер запроса баланса (может быть автоматический)."));
            this._arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "MarkBalans2", "Нижний порог баланса SIM2", "100",
                "Нижний порог баланса (в рублях), при достижении \nкоторого происходит оповещение (опционально)."));

            this._arrFieldModemTemper = new List<arrFieldObj>();
            // Upper and lower threshold for each of two temperature sensors, followed by the
            // repeat period for out-of-range alerts.
            this._arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "TopTemperature1", "Верхний порог темп.датчика 1", "100",
                "Верхний  порог температуры термодатчика №1, \nпри достижении которого происходит оповещение (опционально)."));
            this._arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "BottomTemperature1", "Нижний порог темп.датчика 1", "100",
                "Нижний порог температуры термодатчика №1, \nпри достижении которого происходит оповещение (опционально)."));
            this._arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "TopTemperature2", "Верхний порог темп.датчика 2", "100",
                "Верхний  порог температуры термодатчика №2, \nпри достижении которого происходит оповещение (опционально)."));
            this._arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "BottomTemperature2", "Нижний порог темп.датчика 2", "100",
                "Нижний порог температуры термодатчика №2, \nпри достижении которого происходит оповещение (опционально)."));
            this._arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "KontrAfterFailure", "Сообщать о выходе за порог не чаще", "100",
                "Периодичность повтора дозвона при тревоге на \nтермодатчиках коммуникатора, если температура \nне вернулась в норму (5 мин…4 часа 15 мин., с шагом 1 мин.)."));


            // контроллинг таблицы оповещения
            this._arrFieldUsers = new List<arrFieldObj>();
            // Notification table columns. The numUser hint allows 16 numbers, the same as
            // countUser.
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Del", "Удалить", "60",
                "Для удаления номера оповещения необходимо в ячейке \nнапротив номера \nтелефона установить «галочку» и \nнажать кнопку «Удалить пользователя»."));




            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "numUser", "№", "50",
     "Порядковый номер телефона оповещения. Всего можно \nзаписать до 16 номеров."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Numm", "Номер телефона", "125",
                "Номер телефона оповещения в формате +7ХХХХХХХХХХ. \nЧтобы добавить новый номер необходимо нажать кнопку \n«Добавить пользователя»."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "TimeDialing", "Время дозвона", "105",
               "Длительность дозвона на номер оповещения, если \nзвонок не принимается – выбирается от 15 секунд \nдо 3 минут, с шагом 15 секунд.  \nВнимание! Длительность дозвона может быть \nограничена оператором сотовой связи."));




            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Event", "Событие", "100",
                "Список событий, по которым на данный телефон \nоповещения отправляются извещения и вид доставки \n(SMS,  звонок или звонок+SMS). \nВнимание! Рекомендуется! Если добавлено несколько \nномеров оповещения (два и более), то рекомендуется \n" +
        "для оповещения дозвоном выбирать не менее двух номеров."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Zone", "Зоны", "125",
                "Номера зон, извещения по событиям в которых, \nбудут отправляться на данный телефон \nоповещения (опционально)."));
            // controlField offers 1 (allow) and 0 (deny) for this key, read from _Canal of the
            // user at the row index.
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Kanal", "Удаленное управление", "125",
                "Разрешение/запрет на управление разделами, реле \nПЦН1, ПЦН2, ПЦН3, выходом ОПВ и выходом реле Х3 \nкоммуникатора с данного телефона оповещения."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "PosOpoveh", "Порядок оповещения", "110",
                "Очередность оповещения (SMS \uF0AE голосовое или \nголосовое \uF0AE SMS), если в списке событий выбран \nвид доставки «звонок+SMS»."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Key", "Ключ", "145",
                "Номер ключа (его идентификатор), извещение о \nпостановке/снятии которым не будет отправляться \nна данный телефон оповещения, если выбрано \nСвои пост/снят – нет. При этом извещения о \nпостановке/снятии остальными ключами отправляться \nбудут (опционально)."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "PostSnat", "Свои пост/снят", "105",
                "Если выбрано «Нет», то извещение о постановке/снятии \nвыбранным ключом (см. столбец Ключ) не будет \nотправляться на данный телефон оповещения. \nПри этом извещения о постановке/снятии остальными \nключами отправляться будут (опционально)."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Pass", "Пароль", "100",
                "От 3-х до 6-ти цифр. Предназначен для воспроизведения \nголосового меню и для удалённого SMS управления и SMS \nзапроса с незарегистрированного номера телефона. \nПароль необходим как дополнительная возможность \nзарегистрированному пользователю удалённо управлять \nприбором (если нет возможности воспользоваться \nзарегистрированным телефоном оповещения)."));
            this._arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NoGSM", "Подавление GSM", "100",
                "Если выбрано «Да», то после пропадания, а затем \nвосстановления связи коммуникатор отправляет SMS \nо подавлении сигнала."));



            // IP communicator fields. getErrKomm checks each of these keys through controlField
            // when a slot's modem type is 2.
            this._arrFieldModemIP = new List<arrFieldObj>();
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "lan", "IP-адрес модема (LAN)"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "mask", "Маска сети"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "gateWay", "IP-адрес шлюза"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "udp", "Порт (UDP)"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "periodTestIP", "Интервал тестовых сообщений, с"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "missedTestMess", "Допустимое кол-во пропущенных подряд тестовых сообщ."));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "wan", "IP-адрес модема (WAN)"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "nummKriptKeyIP", "Номер ключа шифрования"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ipPCN", "IP-адрес концентратора"));
            this._arrFieldModemIP.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "state", "Город"));

            // Pult channel and pult number, the only two phone-link fields.
            this._arrFieldModemPhone = new List<arrFieldObj>();
            this._arrFieldModemPhone.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "kanalPhone", "Канал пульта"));
            this._arrFieldModemPhone.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "nummPhone", "Номер пульта"));

            // Status grids filled from the state sectors (209–227) that fillQueueReadEntity
            // requests. Their field keys do not always match the captions, for example NumberPhone
            // carries the hardware version, so look up columns by key.
            this._arrFieldStateLine = new List<arrFieldObj>();
            this._arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NumberZone", "Номер линии", "100"));
            this._arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "type", "Тип", "100"));
            this._arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "state", "Состояние", "100"));
            this._arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Napr", "Напряжение", "100"));
            this._arrFieldStateKomm = new List<arrFieldObj>();
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NumberPhone", "Аппаратная версия", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Cana", "Программная версия", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "TimeDialing", "Температура 1", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Event", "Оператор GSM 1", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "IdLine", "Баланс 1", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "SettingSMS", "Уровень GSM сигнала 1", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "IdKey", "Температура 2", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "NotSendTM", "Оператор GSM 2", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Password", "Баланс 2", "100"));
            this._arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "FailtGSM", "Уровень GSM сигнала 2", "100"));
            this._arrFieldStateFailure = new List<arrFieldObj>();
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Sir", "Сирена", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Lampa", "Лампа", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "PCN1", "Реле ПЦН1", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "PCN2", "Реле ПЦН2", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "PCN3", "Реле ПЦН3 и выход ОК", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "AB", "Напряжение АБ", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "V220V", "Сеть 220В", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "ResPit", "Резервное питание", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "OK1", "Соединительная линия ОПВ", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "OK2", "Соединительная линия Сирена", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "LineLampa", "Соединительная линия Лампа", "100"));
            this._arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "Korpuc", "Корпус", "100"));
            this._arrFieldStateDevice = new List<arrFieldObj>();
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "address", "Адрес", "50"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "type", "Тип", "100"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "nummZone", "Зона", "40"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "stateZone", "Состояние", "100"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "stateConn", "Наличие связи", "110"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "statePitan", "Питание", "260"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "stateFault", "Неисправности", "110"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "stateKorpus", "Корпус", "60"));
            this._arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[] { 0 }, 0, "stateAlarm", "Тревоги", "100"));
        }


        public override void _arrButtonRW()
        {
            // Only the two USB actions are created with true; remote and file writes are listed
            // with false.
            this._listButtonRW = new List<itemButtonRW>();
            this._listButtonRW.Add(new itemButtonRW(enButtonRW.ReadUsb, true));
            this._listButtonRW.Add(new itemButtonRW(enButtonRW.WriteUSB, true));
            this._listButtonRW.Add(new itemButtonRW(enButtonRW.WriteRemote, false));
            this._listButtonRW.Add(new itemButtonRW(enButtonRW.WriteFile, false));
        }

        public override void createArrKey(int countKey1)
        {
            // The argument is ignored and the field countKey (64) is used.
            base.createArrKey(countKey);
        }

        public override void createArrRR(int countRR1)
        {
            // The argument is ignored and the field countRR (32) is used.
            base.createArrRR(countRR);
        }

        public override void createArrModem()
        {
            // модемы, как у GranitNewAuto: convertArrInField и convertFieldInByte берут _arrModem[0]
            _arrModem = new List<Modem>();
            // fillQueue sets _isRead on _arrModem[1] as well as [0], so both entries must exist
            // even though the converters decode and encode only the first.
            _arrModem.Add(new ModemGSM(1));
            _arrModem.Add(new ModemGSM(3));
        }

        public override void createArrUsers(int countUser1)
        {
            // The argument is ignored and the field countUser (16) is used.
            base.createArrUsers(countUser);
        }

        public override void createArrJournal()
        {
            // The journal starts empty. The fillQueueReadEntity*Journal methods only queue
            // requests for records.
            this._arrJournal = new List<JournalItem>();
        }

        public override void createArrSchedule(int countSchedule1)
        {
            // The argument is ignored and the field countSchedule (10) is used.
            base.createArrSchedule(countSchedule);
        }

        public override void createArrTypeDevice()
        {
            this._arrTypeDevice = new List<TypeDevice>();
            // Seven device types with ids 1 to 7 in list order; the two trailing numbers are
            // passed to TypeDevice as given.
            this._arrTypeDevice.Add(new TypeDevice(1, "Призма-Р2", 2, 1));
            this._arrTypeDevice.Add(new TypeDevice(2, "ДИП-Р2", 0, 0));
            this._arrTypeDevice.Add(new TypeDevice(3, "ДИП-ИП-Р2", 0, 0));
            this._arrTypeDevice.Add(new TypeDevice(4, "ИПР-Р2", 0, 0));
            this._arrTypeDevice.Add(new TypeDevice(5, "Призма-Р2М", 2, 1));
            this._arrTypeDevice.Add(new TypeDevice(6, "Рапид-Р2", 1, 0));
            this._arrTypeDevice.Add(new TypeDevice(7, "Полюс-Р2", 1, 0));
        }

        public override void createArrTypeKey()
        {
        }

        public override void createArrTypeEvent()
        {
            // Event types with ids 0–6 and 8–11; id 7 is absent, which gives eleven entries.
            this._arrTypeEvent = new List<TypeDevice>();

            this._arrTypeEvent.Add(new TypeDevice(0, "Снят", 2, 1));
            this._arrTypeEvent.Add(new TypeDevice(1, "Норма (постановка)", 0, 0));
            this._arrTypeEvent.Add(new TypeDevice(2, "Тих. тревога", 0, 0));
            this._arrTypeEvent.Add(new TypeDevice(3, "Тревога", 0, 0));
            this._arrTypeEvent.Add(new TypeDevice(4, "Внимание", 2, 1));
            this._arrTypeEvent.Add(new TypeDevice(5, "Пожар", 1, 0));
            this._arrTypeEvent.Add(new TypeDevice(6, "Неисправность", 1, 0));
            this._arrTypeEvent.Add(new TypeDevice(8, "Протечка", 2, 0));
            this._arrTypeEvent.Add(new TypeDevice(9, "Превышение температурного порога", 2, 1));
            this._arrTypeEvent.Add(new TypeDevice(10, "Понижение температуры", 2, 1));
            this._arrTypeEvent.Add(new TypeDevice(11, "Сработка ЛК", 2, 1));
        }

        public override List<NV> createListPartArray()
        {
            // Configuration parts offered for a session. The third argument is 1 for the general,
            // zone and key parts, and for a communicator slot whose name is neither no nor find;
            // otherwise it is 0. _listKomm needs at least two entries or the indexing throws.
            List<NV> listArr = new List<NV>();

            listArr.Add(NVFabric.CreateInt("Основные", 0, 1));
            listArr.Add(NVFabric.CreateInt("Зоны", 1, 1));
            listArr.Add(NVFabric.CreateInt("Ключи", 2, 1));
            listArr.Add(NVFabric.CreateInt("Коммуникатор 1", 3, (_listKomm[0].name != "no" && _listKomm[0].name != "find") ? 1 : 0));
            listArr.Add(NVFabric.CreateInt("Коммуникатор 2", 4, (_listKomm[1].name != "no" && _listKomm[1].name != "find") ? 1 : 0));

            return listArr;
        }

        /// <summary> Забрать разделы объекта </summary>
        public override void loadObjToPart()
        {
            // Runs only with isDBRaldador set and a panel _idPribor other than -1. Otherwise the
            // partitions keep their current object data.
            if (MetaDataProgramm.isDBRaldador && _idPribor != -1)
            {
                // Selects every non-deleted partition of this panel with its object number. The
                // left join yields DBNull for nummObj when no object row matches.
                System.Data.DataView dvRowObj = Func.SelectDb(DBConnectionManager.connIntegr, "select " +
                    "РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, " +
                    "РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, " +
                    "РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, " +
                    "ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj " +
                    "from РАЗДЕЛ left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА " +
                    "where РАЗДЕЛ.УДАЛЕН = false and РАЗДЕЛ.КОД_ПРИБОРА = " + _idPribor);
                for (int i = 0; dvRowObj != null && i < dvRowObj.Count; i++)
                {
                    // Each row is matched to an in-memory partition by its number. Rows whose
                    // number has no partition in _arrPartition are skipped, not added.
                    Partition item = this._arrPartition.Find(p => p._nummPart == Convert.ToInt32(dvRowObj[i]["nummPart"].ToString()));
                    if (item == null)
                        continue;
                    // A DBNull object number leaves _nummObject unchanged, while the object and
                    // partition codes are always overwritten for matched rows.
                    if (dvRowObj[i]["nummObj"] != DBNull.Value)
                    {
                        item._nummObject = Convert.ToInt32(dvRowObj[i]["nummObj"].ToString());
                    }
                    item._idObject = Convert.ToInt32(dvRowObj[i]["idObj"].ToString());
                    item._kodPart = Convert.ToInt32(dvRowObj[i]["idPart"].ToString());
                }
            }

        }

        /// <summary> Создать набор кнопок для левого меню
        /// </summary>
        public override void createButtons()
        {
            // Menu buttons have empty text and are identified by the first string of their NN tag:
            // zn, ky, pt, kmGT, kmIP, kmWiFi and pr. enabledButtonMenu finds them by these codes,
            // so the two methods must agree on them.
            this._arrButtons = new List<LinkLabel>();
            LinkLabel priborButton = new LinkLabel();
            priborButton.Text = "";
            priborButton.Tag = new NN("zn", "");
            priborButton.Height = 27;
            this._arrButtons.Add(priborButton);

            LinkLabel zoneButton = new LinkLabel();
            zoneButton.Text = "";
            zoneButton.Tag = new NN("ky", "");
            zoneButton.Height = 27;
            this._arrButtons.Add(zoneButton);

            LinkLabel partitionButton;
            // The partition button exists only when _countZone is neither 2 nor 4. Code that looks
            // it up has to handle its absence, as enabledButtonMenu does with its null checks.
            if (this._countZone != 2 && this._countZone != 4)
            {
                partitionButton = new LinkLabel();

                partitionButton.Text = "";
                partitionButton.Tag = new NN("pt", "");
                partitionButton.Height = 27;
                this._arrButtons.Add(partitionButton);
            }

            LinkLabel kommButtonGT = new LinkLabel();
            kommButtonGT.Text = "";
            kommButtonGT.Tag = new NN("kmGT", "");
            kommButtonGT.Height = 27;
            this._arrButtons.Add(kommButtonGT);

            LinkLabel kommButtonIP = new LinkLabel();
            kommButtonIP.Text = "";
            kommButtonIP.Tag = new NN("kmIP", "");
            kommButtonIP.Height = 27;
            this._arrButtons.Add(kommButtonIP);

            LinkLabel kommButtonWiFi = new LinkLabel();
            kommButtonWiFi.Text = "";
            kommButtonWiFi.Tag = new NN("kmWiFi", "");
            kommButtonWiFi.Height = 27;
            this._arrButtons.Add(kommButtonWiFi);

            LinkLabel progButton = new LinkLabel();
            progButton.Text = "";
            progButton.Tag = new NN("pr", "");
            progButton.Height = 27;
            this._arrButtons.Add(progButton);
        }

        /// <summary>  Установить активность кнопок
        /// </summary>
        /// <param name="AutoUpdate"> признак автообновления </param>
        /// <param name="pocketNull"> пустой покет </param>
        /// <param name="queueCount"> длина очереди покетов </param>
        /// <param name="nameForm"> имя текущей формы </param>
        /// <returns> Список кнопок пригодных для использования </returns>
        public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {
            // Each Find returns null when no button has that code. Only the partition button may
            // legitimately be missing, so createButtons must have run before this method or the
            // Visible assignments below throw.
            LinkLabel progButton = this._arrButtons.Find(b => b.Tag.ToString() == "pr");
            LinkLabel priborButton = this._arrButtons.Find(b => b.Tag.ToString() == "zn");
            LinkLabel zoneButton = this._arrButtons.Find(b => b.Tag.ToString() == "ky");
            LinkLabel partitionButton = this._arrButtons.Find(b => b.Tag.ToString() == "pt");
            LinkLabel kommButtonGT = this._arrButtons.Find(b => b.Tag.ToString() == "kmGT");
            LinkLabel kommButtonIP = this._arrButtons.Find(b => b.Tag.ToString() == "kmIP");
            LinkLabel kommButtonWiFi = this._arrButtons.Find(b => b.Tag.ToString() == "kmWiFi");

            // Loader mode hides everything. Otherwise every branch below sets all buttons: hidden
            // when the port is not connected, when no configuration has been read, or while
            // auto-update is on. When none of these hold, the main buttons are shown and each
            // communicator button only if a slot carries its name.
            if (MetaDataProgramm.modePribor == modeWorkPribor.Loader)
            {
                progButton.Visible = false;
                priborButton.Visible = false;
                zoneButton.Visible = false;
                if (partitionButton != null)
                {
                    partitionButton.Visible = false;
                }
                kommButtonIP.Visible = false;
                kommButtonGT.Visible = false;
                kommButtonWiFi.Visible = false;
            }
            else
            {
                progButton.Visible = true;
                priborButton.Visible = true;
                zoneButton.Visible = true;
                if (partitionButton != null)
                {
                    partitionButton.Visible = true;
                }
                kommButtonGT.Visible = true;
                kommButtonWiFi.Visible = true;

                // wp._isConnect, isReadConf and AutoUpdate are checked in that order; failing any
                // of them hides every button.
                if (MetaDataProgramm.wp._isConnect)
                {
                    if (MetaDataProgramm.isReadConf)
                    {
                        if (AutoUpdate == isAutoUpdate.No)
                        {
                            if (MetaDataProgramm.isReadConf)
                            {
                                progButton.Visible = true;
                                priborButton.Visible = true;
                                zoneButton.Visible = true;
                                if (partitionButton != null)
                                {
                                    partitionButton.Visible = true;
                                }
                                // Communicator buttons start hidden here, so a button stays hidden
                                // unless the scan below finds a matching slot name.
                                kommButtonGT.Visible = false;
                                kommButtonIP.Visible = false;
                                kommButtonWiFi.Visible = false;
                                // Scans every slot. no and find leave buttons as they are, IP, GT
                                // and Wi-Fi show their button, and two slots with the same name
                                // still show a single button.
                                for (int i = 0; i < this._listKomm.Count; i++)
                                {
                                    switch (this._listKomm[i].name)
                                    {
                                        case "no":
                                            break;

                                        case "find":
                                            break;

                                        case "IP":
                                            kommButtonIP.Visible = true;
                                            break;

                                        case "GT":
                                            kommButtonGT.Visible = true;
                                            break;

                                        case "Wi-Fi":
                                            kommButtonWiFi.Visible = true;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                progButton.Visible = false;
                                priborButton.Visible = false;
                                zoneButton.Visible = false;
                                if (partitionButton != null)
                                {
                                    partitionButton.Visible = false;
                                }
                                kommButtonGT.Visible = false;
                                kommButtonWiFi.Visible = false;
                                kommButtonIP.Visible = false;
                            }
                        }
                        else
                        {
                            progButton.Visible = false;
                            priborButton.Visible = false;
                            zoneButton.Visible = false;
                            if (partitionButton != null)
                            {
                                partitionButton.Visible = false;
                            }
                            kommButtonGT.Visible = false;
                            kommButtonIP.Visible = false;
                            kommButtonWiFi.Visible = false;
                        }
                    }
                    else
                    {
                        progButton.Visible = false;
                        priborButton.Visible = false;
                        zoneButton.Visible = false;
                        if (partitionButton != null)
                        {
                            partitionButton.Visible = false;
                        }
                        kommButtonGT.Visible = false;
                        kommButtonIP.Visible = false;
                        kommButtonWiFi.Visible = false;
                    }
                }
                else
                {
                    // With no connection every button in _arrButtons is hidden, including the
                    // partition button when it exists.
                    foreach (LinkLabel button in _arrButtons)
                    {
                        button.Visible = false;
                    }
                }
            }

            // name2 selects how a button is drawn: the ...Curr variant marks the button whose form
            // is open, detected by a substring of nameForm. nameForm must not be null, or IndexOf
            // throws.
            if (nameForm.IndexOf("Pribor") == -1)
            {
                ((NN)progButton.Tag).name2 = "priborButton";
            }
            else
            {
                ((NN)progButton.Tag).name2 = "priborButtonCurr";
            }

            // Names follow the tags, not the local variable names: the zn button gets the
            // zoneButton names here and the ky button gets the keyButton names below.
            if (nameForm.IndexOf("Zone") == -1)
            {
                ((NN)priborButton.Tag).name2 = "zoneButton";
            }
            else
            {
                ((NN)priborButton.Tag).name2 = "zoneButtonCurr";
            }

            if (nameForm.IndexOf("Key") == -1)
            {
                ((NN)zoneButton.Tag).name2 = "keyButton";
            }
            else
            {
                ((NN)zoneButton.Tag).name2 = "keyButtonCurr";
            }

            if (partitionButton != null)
            {
                if (nameForm.IndexOf("Partition") == -1)
                {
                    ((NN)partitionButton.Tag).name2 = "partitionButton";
                }
                else
                {
                    ((NN)partitionButton.Tag).name2 = "partitionButtonCurr";
                }
            }

            // The GT button's name2 depends on the panel type in wp. Priziv7 uses the kommButton
            // names, Mobile uses the kommButtonGT names, and any other type leaves name2 as it
            // was.
            if (MetaDataProgramm.wp._typePribor == enumTypePribor.Priziv7)
            {
                if (nameForm.IndexOf("KommGT") == -1)
                {
                    ((NN)kommButtonGT.Tag).name2 = "kommButton";
                }
                else
                {
                    ((NN)kommButtonGT.Tag).name2 = "kommButtonCurr";
                }
            }
            else if (MetaDataProgramm.wp._typePribor == enumTypePribor.Mobile)
            {
                if (nameForm.IndexOf("KommGT") == -1)
                {
                    ((NN)kommButtonGT.Tag).name2 = "kommButtonGT";
                }
                else
                {
                    ((NN)kommButtonGT.Tag).name2 = "kommButtonGTCurr";
                }
            }

            // The IP button receives the same kommButtonGT and kommButtonGTCurr names as the GT
            // button under Mobile.
            if (nameForm.IndexOf("KommIP") == -1)
            {
                ((NN)kommButtonIP.Tag).name2 = "kommButtonGT";
            }
            else
            {
                ((NN)kommButtonIP.Tag).name2 = "kommButtonGTCurr";
            }

            if (nameForm.IndexOf("KommWiFi") == -1)
            {
                ((NN)kommButtonWiFi.Tag).name2 = "kommButtonWi-Fi";
            } 
            else
            {
                ((NN)kommButtonWiFi.Tag).name2 = "kommButtonWi-FiCurr";
            }

            // Returns a new empty list on every call. This method works through the Visible and
            // name2 changes on the buttons in _arrButtons.
            return new List<LinkLabel>();
        }

        /// <summary> Заполняем массив типа канала для вывода в выпадающем списке </summary>
        public override void createListKanalsWrite()
        {
            this._listKanals = new List<NV>();
            // A single USB channel with value 0.
            this._listKanals.Add(NVFabric.CreateInt("USB", 0, 0));
        }

        public override void createArrTypeModeSchedule()
        {
            // Schedule modes with ids 0–6 and 8–10; id 7 is not listed.
            this._arrTypeModeSchedule = new List<TypeDevice>();
            this._arrTypeModeSchedule.Add(new TypeDevice(0, "Управление обогревом (отоплением) по температуре", 2, 1));
            this._arrTypeModeSchedule.Add(new TypeDevice(1, "Включение теплого пола (жалюзи) по расписанию", 0, 0));
            this._arrTypeModeSchedule.Add(new TypeDevice(2, "Контроль водопротечки", 0, 0));
            this._arrTypeModeSchedule.Add(new TypeDevice(3, "Периодическое ТО водяных клапанов", 0, 0));
            this._arrTypeModeSchedule.Add(new TypeDevice(4, "Частичное отключение энергии при выходе из дома", 2, 1));
            this._arrTypeModeSchedule.Add(new TypeDevice(5, "Аварийное освещение", 1, 0));
            this._arrTypeModeSchedule.Add(new TypeDevice(6, "Автоматизация охраны периметра", 1, 0));

            this._arrTypeModeSchedule.Add(new TypeDevice(8, "Включение/Выключение устройства по событию", 2, 0));
            this._arrTypeModeSchedule.Add(new TypeDevice(9, "Удаление дыма через клапан", 2, 1));
            this._arrTypeModeSchedule.Add(new TypeDevice(10, "Активация огнезащитного клапана", 2, 1));
        }

        #region Работа с покетами
        /// <summary> Установить данные для покета на запись
        /// </summary>
        /// <returns> массив байт </returns>
        public override byte[] createArrByteForPocketsWrite()
        {
            // Returns a fresh 23-byte header on every call, so each caller fills its own copy.
            // Bytes 6 to 21 carry a 16-byte sector payload, and byte 22 holds the checksum, which
            // callers compute last.
            byte[] pack = new byte[23];

            //размер покета
            pack[0] = 23;

            //команда на прибор
            pack[1] = 0xFF;

            //тип покета
            pack[2] = 44;

            //адрес
            pack[3] = 0;

            // Second address byte. For the zone-name sectors, callers put the high byte of a
            // two-byte sector number here and the low byte in byte 5.
            pack[4] = 0;

            // Sector number, overwritten by most callers. Begin and End leave it at 0.
            pack[5] = 0x00;
            return pack;
        }

        /// <summary> Установить данные для покета на чтение
        /// </summary>
        /// <returns> массив байт </returns>
        public override byte[] createArrByteForPocketsRead()
        {
            // A read request is 7 bytes with no payload: header, sector number in byte 5, and the
            // checksum in byte 6, filled by the caller.
            return new byte[7]
           {
               7,  // длина покета
               0xFF,  // команда на прибор
               61,   // тип покета
               0, //00 адрес
               0, //00 адрес

               0x00, // номер сектора
               0
           };
        }

        /// <summary> Покет на подключение к прибору
        /// </summary>
        public override void connectPock()
        {

            // Each pass builds the same request for sector 214, so two identical read packets are
            // queued. The loop counter does not enter the packet.
            for (int i = 216; i <= 217; i++)
            {
                byte[] arrByte = createArrByteForPocketsRead();
                arrByte[5] = 214;

                // The checksum is computed after every other byte is final, because
                // Func.calcCheckSumm is given the whole array.
                arrByte[arrByte.Length - 1] = Func.calcCheckSumm(arrByte);
                MetaDataProgramm.wp.AddPocketWrite(arrByte);
            }
        }







        #endregion

        /// <summary> Установить запросы на дозапись</summary>
        /// <param name="action"> Тип действия </param>
        /// <param name="pocketNull"> Пустой покет </param>
        /// <param name="dataSettings"> Массив данных настроек прибора </param>
        /// <param name="listPart"> Список частей конфигурации </param>
        public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
        {
            // A slot counts as present unless its name is no or find. The write order is start,
            // general parameters, zone parameters, zone names, keys, present communicators, then
            // End, which finishes with a 500 ms sleep.
            switch (action)
            {
                case "write":
                    // начало записи
                    fillQueueWriteEntity("Begin", pocketNull, dataSettings);
                    // основные параметры прибора
                    fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                    // параметры зон
                    fillQueueWriteEntity("LineParamm", pocketNull, dataSettings);
                    // названия зон
                    fillQueueWriteEntity("NameZone", pocketNull, dataSettings);
                    // параметры ключей
                    fillQueueWriteEntity("KeyParamm", pocketNull, dataSettings);
                    // параметры каналов связи
                    if (this._listKomm[0].name != "no" && this._listKomm[0].name != "find")
                    {
                        fillQueueWriteEntity("KommGSMParamm1", pocketNull, dataSettings);
                    }
                    if (this._listKomm[1].name != "no" && this._listKomm[1].name != "find")
                    {
                        fillQueueWriteEntity("KommGSMParamm2", pocketNull, dataSettings);
                    }
                    // конец записи
                    fillQueueWriteEntity("End", pocketNull, dataSettings);
                    break;
                // Reads use a different order than writes: keys come before zone names, the
                // general state sector is added, and zone state comes after the communicators.
                case "read":
                    // основные параметры прибора
                    fillQueueReadEntity("genParamm");
                    // параметры зон
                    fillQueueReadEntity("LineParamm");
                    // параметры ключей
                    fillQueueReadEntity("KeyParamm");
                    // названия зон
                    fillQueueReadEntity("NameZone");

                    fillQueueReadEntity("stateGenParamm");

                    // параметры каналов связи
                    if (this._listKomm[0].name != "no" && this._listKomm[0].name != "find")
                    {
                        // _isRead is set when the requests are queued, before any reply arrives,
                        // so it marks a requested modem, not a decoded one.
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm1");
                        this._arrModem[0]._isRead = true;
                    }
                    if (this._listKomm[1].name != "no" && this._listKomm[1].name != "find")
                    {
                        // With both slots present, stateKommGSMParamm is queued twice, once per
                        // slot.
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm2");
                        this._arrModem[1]._isRead = true;
                    }
                    // состояние зон
                    fillQueueReadEntity("stateLineParamm");
                    if (MetaDataProgramm.isRR)
                    {
                        fillQueueReadEntity("stateLineRR");
                        fillQueueReadEntity("trainingDevice");
                    }
                    break;
                // Here zone names are queued once per present slot, so with both slots present the
                // name sectors are requested twice. With neither present nothing is queued.
                case "readKomm":
                    if (this._listKomm[0].name != "no" && this._listKomm[0].name != "find")
                    {
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm1");
                        fillQueueReadEntity("NameZone");
                        this._arrModem[0]._isRead = true;
                    }
                    if (this._listKomm[1].name != "no" && this._listKomm[1].name != "find")
                    {
                        fillQueueReadEntity("stateKommGSMParamm");
                        fillQueueReadEntity("KommGSMParamm2");
                        fillQueueReadEntity("NameZone");
                        this._arrModem[1]._isRead = true;
                    }
                    break;
            }
        }

        /// <summary> Задать покеты на запись
        /// </summary>
        /// <param name="viewAction"> Тип записи </param>
        /// <param name="pocketNull"> Пустой покет </param>
        /// <param name="dataSettings"> Массив данных настроек прибора </param>
        public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            // Data cases copy 16 bytes from dataSettings at offset (sector − 1) × 16 into bytes
            // 6–21 of a fresh header. dataSettings therefore needs at least 16 × the highest
            // sector used, for example 3216 bytes for sector 201.
            int startItem = 0;
            switch (viewAction)
            {
                case "Begin":
                    // начало записи
                    byte[] packetWriteDebut = createArrByteForPocketsWrite();
                    // The start packet stays at sector 0 and carries the first two bytes of
                    // pocketNull in bytes 7 and 8, so pocketNull needs at least two bytes.
                    packetWriteDebut[7] = pocketNull[0];
                    packetWriteDebut[8] = pocketNull[1];

                    //длина покетов последнего
                    packetWriteDebut[packetWriteDebut.Length - 1] = Func.calcCheckSumm(packetWriteDebut);
                    MetaDataProgramm.wp.AddPocketWrite(packetWriteDebut);
                    break;
                case "genParamm":
                    byte[] packetWrite = new byte[23];
                    // заголовок покета
                    packetWrite = createArrByteForPocketsWrite();
                    // адрес записи в приборе
                    packetWrite[5] = 201;
                    // конвертируем часть массива прочитанного для записи
                    startItem = 3200;
                    // 3200 equals (201 − 1) × 16, the same sector-to-offset rule as the loops
                    // below. The 16 bytes 3200–3215 hold the general bit block plus the
                    // single-byte values convertFieldInByte stores up to 3215.
                    System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
                case "LineParamm":
                    // записываем параметры зон
                    for (int i = 193; i <= 200; i++)
                    {
                        // Sectors 193–200 cover offsets 3072–3199. Sector 193 gives (193 − 1) × 16
                        // = 3072, where convertFieldInByte puts the 4-byte record of the first
                        // zone, and eight sectors hold 32 such records.
                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = (byte)i;
                        // конвертируем часть массива прочитанного для записи
                        startItem = (i - 1) * 16;
                        System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    }
                    break;
                case "KeyParamm":
                    // записываем параметры ключей
                    for (int i = 65; i <= 192; i++)
                    {
                        // Sectors 65–192 cover offsets 1024–3071, one 16-byte key record per
                        // sector, starting where convertFieldInByte writes the first key.
                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = (byte)i;
                        // конвертируем часть массива прочитанного для записи
                        startItem = (i - 1) * 16;
                        System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    }
                    break;
                case "KommGSMParamm1":
                    // записываем параметры каналов связи
                    if (this is GranitNewAuto)
                    {
                        // For GranitNewAuto only a GT slot is written, as sectors 1–38 (offsets
                        // 0–607). Any other name queues nothing, and an instance that is neither
                        // GranitNewAuto nor GranitNewLav gets no communicator packets at all.
                        if (_listKomm[0].name == "GT")
                        {
                            for (int i = 1; i <= 38; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }
                    }
                    else if (this is GranitNewLav)
                    {
                        // For GranitNewLav the data is wrapped in control packets on sector 27.
                        // One packet has byte 21 set to 0x55 before the data, and two follow it
                        // with 0x33 and then 0x44; their payload is otherwise zero.
                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 27;
                        packetWrite[packetWrite.Length - 2] = 0x55;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);

                        if (_listKomm[0].name == "GT")
                        {
                            // GT data for the first slot is sectors 1–27, that is offsets 0–431 of
                            // dataSettings.
                            for (int i = 1; i <= 27; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }
                        if (_listKomm[0].name == "IP")
                        {
                            // IP data for the first slot is sectors 1–13, that is offsets 0–207.
                            for (int i = 1; i <= 13; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }

                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 27;
                        packetWrite[packetWrite.Length - 2] = 0x33;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);

                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 27;
                        packetWrite[packetWrite.Length - 2] = 0x44;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    }
                    break;
                case "KommGSMParamm2":
                    // записываем параметры каналов связи
                    if (this is GranitNewAuto)
                    {
                        // For GranitNewAuto the second slot is sent as the same sectors 1–38 from
                        // the same offsets as the first slot.
                        if (_listKomm[1].name == "GT")
                        {
                            for (int i = 1; i <= 38; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }
                    }
                    else if (this is GranitNewLav)
                    {
                        // For GranitNewLav the second slot uses sector 54 for its control packets,
                        // in the same 0x55, data, 0x33, 0x44 order.
                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 54;
                        packetWrite[packetWrite.Length - 2] = 0x55;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);

                        if (_listKomm[1].name == "GT")
                        {
                            // GT data for the second slot is sectors 28–54, that is offsets
                            // 432–863.
                            for (int i = 28; i <= 54; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }
                        if (_listKomm[1].name == "IP")
                        {
                            // IP data for the second slot is sectors 28–41, that is offsets
                            // 432–655.
                            for (int i = 28; i <= 41; i++)
                            {
                                packetWrite = createArrByteForPocketsWrite();
                                packetWrite[5] = (byte)i;
                                // конвертируем часть массива прочитанного для записи
                                startItem = (i - 1) * 16;
                                System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                                //длина покетов последнего
                                packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                                MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                            }
                        }

                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 54;
                        packetWrite[packetWrite.Length - 2] = 0x33;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);

                        packetWrite = createArrByteForPocketsWrite();
                        packetWrite[5] = 54;
                        packetWrite[packetWrite.Length - 2] = 0x44;
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    }
                    break;
                case "NameZone":
                    // записываем названия зон
                    for (int i = 39; i <= 50; i++)
                    {
                        // Zone names use sectors 39–50, offsets 608–799. The number is split into
                        // two bytes and reversed, which gives big-endian order on a little-endian
                        // host, so byte 4 is 0 and byte 5 is the number for these values.
                        packetWrite = createArrByteForPocketsWrite();
                        byte[] mass1 = new byte[2];
                        mass1 = BitConverter.GetBytes((short)i);
                        Array.Reverse(mass1);
                        packetWrite[4] = mass1[0];
                        packetWrite[5] = mass1[1];

                        // конвертируем часть массива прочитанного для записи
                        startItem = (i - 1) * 16;
                        System.Array.Copy(dataSettings, startItem, packetWrite, 6, 16);
                        //длина покетов последнего
                        packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);
                        MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    }
                    break;
                case "End":
                    // сброс
                    packetWrite = createArrByteForPocketsWrite();
                    // Two closing packets on sector 0 carry 1 and then 3 in byte 6. They are the
                    // last packets of a write session, queued in that order.
                    packetWrite[5] = 0;
                    packetWrite[6] = 1;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);

                    packetWrite = createArrByteForPocketsWrite();
                    packetWrite[5] = 0;
                    packetWrite[6] = 3;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    // Blocks the calling thread for 500 ms after the closing packets are queued.
                    System.Threading.Thread.Sleep(500);
                    break;
                case "SettingDevice":
                    packetWrite = createArrByteForPocketsWrite();
                    // Sector 55 packets carry a command code in byte 8: 5 here, 1 for
                    // stateAddDevice, 2 for EndDevice, 6 and 7 for the two write modes, and 3 and
                    // 4 in the delete and reset methods. Bytes 19–21 get _litera, _z and _p
                    // truncated to their low 8 bits, so 300 becomes 44.
                    packetWrite[5] = 55;
                    packetWrite[6] = 0;
                    packetWrite[8] = 5;
                    packetWrite[19] = (byte)_litera;
                    packetWrite[20] = (byte)_z;
                    packetWrite[21] = (byte)_p;
                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
                case "stateAddDevice":
                    packetWrite = createArrByteForPocketsWrite();
                    packetWrite[5] = 55;
                    packetWrite[6] = 0;
                    packetWrite[8] = 1;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
                case "EndDevice":
                    packetWrite = createArrByteForPocketsWrite();
                    packetWrite[5] = 55;
                    packetWrite[6] = 0;
                    packetWrite[8] = 2;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
                case "modeWriteRR":
                    packetWrite = createArrByteForPocketsWrite();
                    packetWrite[5] = 55;
                    packetWrite[6] = 0;
                    packetWrite[8] = 6;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
                case "modeNoWriteRR":
                    packetWrite = createArrByteForPocketsWrite();
                    packetWrite[5] = 55;
                    packetWrite[6] = 0;
                    packetWrite[8] = 7;

                    //длина покетов последнего
                    packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

                    MetaDataProgramm.wp.AddPocketWrite(packetWrite);
                    break;
            }
        }

        /// <summary> Проигрывание покета с записью нового устройства
        /// </summary>
        /// <param name="typeDevice"> Тип устройства </param>
        /// <param name="nummZone"> Номер шс </param>
        /// <param name="typeBrelok"> Тип брелока</param>
        public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            // Byte 8 is left at 0, so unlike the other sector 55 packets this one has no command
            // code. The device type goes into byte 13 and the zone number into byte 15, each
            // truncated to one byte.
            byte[] packetWrite = createArrByteForPocketsWrite();
            packetWrite[5] = 55;
            packetWrite[6] = 0;

            // тип
            packetWrite[13] = (byte)typeDevice;

            // тип брелока
            if (typeDevice == 2)
            {
                // Type 2 gets a fixed 6 in byte 14. Type 21 instead takes 6 bytes of
                // _settDev._settDev into bytes 16–21, which the zone byte at 15 does not overlap;
                // that value must be a byte array of at least 6 bytes or the cast or copy throws.
                packetWrite[14] = 6;
            }
            else if (typeDevice == 21)
            {
                System.Array.Copy((byte[])_settDev._settDev, 0, packetWrite, 16, 6);
            }

            // номер ШС
            packetWrite[15] = (byte)nummZone;

            packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

            MetaDataProgramm.wp.AddPocketWrite(packetWrite);
        }

        /// <summary> проигрывание покета на удаление устройства
        /// </summary>
        /// <param name="nummZone"> номер ШС, к которому привязано устройство</param>
        public override void fillQueueWriteEntityDelDev(int nummZone)
        {
            byte[] packetWrite = createArrByteForPocketsWrite();
            packetWrite[5] = 55;
            packetWrite[6] = 0;
            // признак удаления
            packetWrite[8] = 3;

            // массив данных для покета на запись
            byte[] push509 = new byte[13];
            // Bytes 9–21 are first filled from the 13-byte push509 after Func.fillArrayByte is
            // called on it with 255. Byte 9 is then replaced with the zone number, so the copy
            // must come before that assignment.
            Func.fillArrayByte(push509, 255);

            System.Array.Copy(push509, 0, packetWrite, 9, push509.Length);

            // номер ШС
            packetWrite[9] = (byte)nummZone;

            packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

            MetaDataProgramm.wp.AddPocketWrite(packetWrite);
        }

        public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
        {
            byte[] packetWrite = createArrByteForPocketsWrite();
            packetWrite[5] = 55;
            packetWrite[6] = 0;

            packetWrite[8] = 4;

            // Byte 21 takes the field _waitNumberDevice truncated to its low 8 bits. The
            // fillQueueReadEntity trainingDevice case calls this method with that same field.
            packetWrite[21] = (byte)_waitNumberDevice;

            //длина покетов последнего
            packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

            MetaDataProgramm.wp.AddPocketWrite(packetWrite);
        }

        /// <summary> Задать покет на запись системного времени </summary>
        /// <param name="sec"> Секунды </param>
        /// <param name="min"> Минуты </param>
        /// <param name="hour">Часы </param>
        /// <param name="day">Число </param>
        /// <param name="mount">Месяц </param>
        /// <param name="year"> Год </param>
        /// <param name="dow"> День недели</param>
        public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
        {
            // The time packet is 14 bytes of type 63 aimed at sector 17. Seconds to month go in
            // bytes 6–10, the year in 11, the weekday in 12 and the checksum in 13; address bytes
            // 3 and 4 stay 0.
            byte[] packetWrite = new byte[14];

            // заголовок покета
            packetWrite[0] = 14;
            packetWrite[1] = 0xFF;
            packetWrite[2] = 63;
            packetWrite[5] = 17;

            packetWrite[6] = (byte)sec;  // секунды
            packetWrite[7] = (byte)min;  // минуты
            packetWrite[8] = (byte)hour; // часы
            packetWrite[9] = (byte)day; // числа
            packetWrite[10] = (byte)mount; // месяц
            // Keeps the third and fourth characters of the year's decimal text as a number, so a
            // year whose text ends in 07 gives 7. A year with fewer than four digits makes
            // Substring throw.
            packetWrite[11] = Convert.ToByte(year.ToString().Substring(2, 2)); // год
            // DayOfWeek numbers Sunday as 0. The panel gets 7 for Sunday and 1–6 for Monday
            // through Saturday.
            if ((int)dow == 0)
            {
                packetWrite[12] = 7;
            }
            else
            {
                packetWrite[12] = (byte)dow; // день недели
            }


            //длина покетов последнего
            packetWrite[packetWrite.Length - 1] = Func.calcCheckSumm(packetWrite);

            MetaDataProgramm.wp.AddPocketWrite(packetWrite);
        }

        /// <summary> Покет на чтение журнала событий
        /// </summary>
        /// <param name="indexTempLeftEventJournal"> Индекс первой записи </param>
        /// <param name="indexRightEventJournal"> Индекс последней записи </param>
        public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {
            // Queues one 11-byte request per index, inclusive at both ends. If the left index
            // exceeds the right, nothing is queued.
            for (int i = indexTempLeftEventJournal; i <= indexRightEventJournal; i++)
            {
                byte[] packetRead = new byte[11];

                // заголовок покета
                packetRead[0] = 11;
                packetRead[1] = 0xFF;
                packetRead[2] = 63;
                packetRead[5] = 21;
                byte[] pal = new byte[4];
                // The index fills bytes 6–9 in BitConverter order, little-endian on common hosts,
                // so 258 becomes 02 01 00 00.
                pal = BitConverter.GetBytes(i);

                Array.Copy(pal, 0, packetRead, 6, pal.Length);


                //длина покетов последнего
                packetRead[packetRead.Length - 1] = Func.calcCheckSumm(packetRead);

                MetaDataProgramm.wp.AddPocketWrite(packetRead);
            }
        }

        /// <summary> Покетна чтение самой левой записи из журнала событий
        /// </summary>
        /// <param name="indexNextEventJournal"></param>
        public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            // Same 11-byte layout as fillQueueReadEntityJournal, for a single index.
            byte[] packetRead = new byte[11];

            // заголовок покета
            packetRead[0] = 11;
            packetRead[1] = 0xFF;
            packetRead[2] = 63;
            packetRead[5] = 21;
            byte[] push = new byte[4];
            push = BitConverter.GetBytes(indexNextEventJournal);

            Array.Copy(push, 0, packetRead, 6, push.Length);


            //длина покетов последнего
            packetRead[packetRead.Length - 1] = Func.calcCheckSumm(packetRead);

            MetaDataProgramm.wp.AddPocketWrite(packetRead);
        }

        /// <summary> Заполнение очереди запросов
        /// </summary>
        /// <param name="viewAction"> Тип запроса </param>
        public override void fillQueueReadEntity(string viewAction)
        {
            // Read requests reuse the 7-byte header and change only the sector number (and byte 4
            // for names). Their sector ranges match the ranges fillQueueWriteEntity writes.
            byte[] arrByteSend;
            switch (viewAction)
            {
                case "genParamm":
                    // сформировали покет   
                    arrByteSend = createArrByteForPocketsRead();
                    // Sector 201 is the general block, offset (201 − 1) × 16 = 3200 in the
                    // settings array.
                    arrByteSend[5] = 201;

                    // вычислили сумму покета
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                    // добавили в очередь
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
                case "LineParamm":
                    for (int i = 193; i <= 200; i++)
                    {
                        // сформировали покет   
                        arrByteSend = createArrByteForPocketsRead();
                        arrByteSend[5] = (byte)i;

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "KeyParamm":
                    for (int i = 65; i <= 192; i++)
                    {
                        // сформировали покет   
                        arrByteSend = createArrByteForPocketsRead();
                        arrByteSend[5] = (byte)i;

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "KommGSMParamm1":
                    // The communicator read ranges mirror the write ranges: 1–38 for GranitNewAuto
                    // GT, and 1–27 (GT) or 1–13 (IP) for GranitNewLav. Unlike the write, no sector
                    // 27 control packets are queued here.
                    if (this is GranitNewAuto)
                    {
                        if (_listKomm[0].name == "GT")
                        {
                            for (int i = 1; i <= 38; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                    }
                    else if (this is GranitNewLav)
                    {
                        if (_listKomm[0].name == "GT")
                        {
                            for (int i = 1; i <= 27; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                        if (_listKomm[0].name == "IP")
                        {
                            for (int i = 1; i <= 13; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                    }
                    break;
                case "KommGSMParamm2":
                    if (this is GranitNewAuto)
                    {
                        if (_listKomm[1].name == "GT")
                        {
                            for (int i = 1; i <= 38; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                    }
                    else if (this is GranitNewLav)
                    {
                        if (_listKomm[1].name == "GT")
                        {
                            // Second-slot GT reads for GranitNewLav are sectors 28–54, the same
                            // range the write sends.
                            for (int i = 28; i <= 54; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                        if (_listKomm[1].name == "IP")
                        {
                            for (int i = 28; i <= 41; i++)
                            {
                                // сформировали покет   
                                arrByteSend = createArrByteForPocketsRead();
                                arrByteSend[5] = (byte)i;

                                // вычислили сумму покета
                                arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                                // добавили в очередь
                                MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                            }
                        }
                    }
                    break;
                case "NameZone":
                    for (int i = 39; i <= 50; i++)
                    {
                        // сформировали покет   
                        arrByteSend = createArrByteForPocketsRead();
                        byte[] mass1 = new byte[2];
                        // Same two-byte big-endian split as the write path, so byte 4 is 0 and
                        // byte 5 carries the sector number for 39–50.
                        mass1 = BitConverter.GetBytes((short)i);
                        Array.Reverse(mass1);
                        arrByteSend[4] = mass1[0];
                        arrByteSend[5] = mass1[1];

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "stateGenParamm":
                    // State sectors are read-only here: 209 general state, 210–213 zone state,
                    // 214–215 communicator state, and 216–227 for stateLineRR.
                    arrByteSend = createArrByteForPocketsRead();
                    // адрес записи в приборе
                    arrByteSend[5] = 209;

                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                    // добавили в очередь
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
                case "stateLineParamm":
                    for (int i = 210; i <= 213; i++)
                    {
                        // сформировали покет   
                        arrByteSend = createArrByteForPocketsRead();
                        // адрес записи в приборе
                        arrByteSend[5] = (byte)i;

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "stateKommGSMParamm":
                    for (int i = 214; i <= 215; i++)
                    {
                        // сформировали покет   
                        arrByteSend = createArrByteForPocketsRead();
                        // адрес записи в приборе
                        arrByteSend[5] = (byte)i;

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "stateLineRR":
                    for (int i = 216; i <= 227; i++)
                    {
                        arrByteSend = createArrByteForPocketsRead();
                        arrByteSend[5] = (byte)i;

                        // вычислили сумму покета
                        arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                        // добавили в очередь
                        MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    }
                    break;
                case "trainingDevice":
                    // Queues the reset write (command 4 with _waitNumberDevice) before the read of
                    // sector 55, so the reset always comes first.
                    fillQueueWriteEntityResetDev(_waitNumberDevice);
                    arrByteSend = createArrByteForPocketsRead();
                    arrByteSend[5] = 55;
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                    // добавили в очередь
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
                case "changeKommRR":
                    // Requests communicator state sector 214 and then sector 216.
                    arrByteSend = createArrByteForPocketsRead();
                    arrByteSend[5] = 214;
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);

                    arrByteSend = createArrByteForPocketsRead();
                    arrByteSend[5] = 216;
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
                case "clearBuffKey":
                    // Built by hand, not from the read header: type 63, as for the time and
                    // journal packets, with 47 in byte 5 and no payload.
                    arrByteSend = new byte[7];
                    arrByteSend[0] = 7;  // длина покета
                    arrByteSend[1] = 0xFF;  // команда на прибор
                    arrByteSend[2] = 63;   // тип покета
                    arrByteSend[5] = 47;   // тип покета

                    // вычислили сумму покета
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                    // добавили в очередь
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
                case "addKey":
                    // Built by hand with read type 61, and 228 in byte 5, one past the state
                    // sectors 216–227.
                    arrByteSend = new byte[7];
                    arrByteSend[0] = 7;  // длина покета
                    arrByteSend[1] = 0xFF;  // команда на прибор
                    arrByteSend[2] = 61;   // тип покета
                    arrByteSend[5] = 228;   // тип покета

                    // вычислили сумму покета
                    arrByteSend[arrByteSend.Length - 1] = Func.calcCheckSumm(arrByteSend);

                    // добавили в очередь
                    MetaDataProgramm.wp.AddPocketWrite(arrByteSend);
                    break;
            }
        }

        /// <summary> Проигрывание покетов записи для коммуникаторов </summary>
        /// <param name="DataST"></param>
        /// <param name="dataSettings"></param>
        private void fillQueueWriteEntutyKomm(byte[] DataST, byte[] dataSettings)
        {
        }

        /// <summary> Получить текстовое значение параметра </summary>
        public override string getTextParamm()
        {
            // Returns the name of the first option whose value equals its select field. With no
            // match, or an empty _arrNV, it returns an empty string, which getErrKomm treats as a
            // missing value.
            string text = "";
            foreach (NV listNv in this._arrNV)
            {
                if (listNv.value == listNv.select)
                {
                    text = listNv.name;
                    break;
                }
            }
            return text;
        }

        /// <summary> Получить числовое значение параметра </summary>
        public override int getValueParamm()
        {
            // Returns the value of the first option whose value equals select, or 0 when nothing
            // matches. A match on an option with value 0 gives the same result as no match.
            int idText = 0;
            foreach (NV listNv in this._arrNV)
            {
                if (listNv.value == listNv.select)
                {
                    idText = listNv.value;
                    break;
                }
            }
            return idText;
        }

        /// <summary> Создание списка для отображения событий при нарушении среды </summary>
        /// <returns>List<NV></returns>
        public override List<NV> listEvents()
        {
            List<NV> arrEvents = new List<NV>();

            // Codes are not in display order; for example Тихая тревога is 10 while Пожар 1 is 6.
            // Every entry starts with 0 as its third argument.
            arrEvents.Add(new NV("Постановка на охрану", 1, 0));
            arrEvents.Add(new NV("Снятие с охраны", 2, 0));
            arrEvents.Add(new NV("Тревога", 3, 0));
            arrEvents.Add(new NV("Тихая тревога", 10, 0));
            arrEvents.Add(new NV("Пожар 1", 6, 0));
            arrEvents.Add(new NV("Пожар 2, Пуск оповещения, Остановка оповещения", 7, 0));
            arrEvents.Add(new NV("Отбой тревоги (восстановление зоны из тревоги)", 4, 0));
            arrEvents.Add(new NV("Сброс тревоги", 11, 0));
            arrEvents.Add(new NV("Неисправность зоны", 5, 0));
            arrEvents.Add(new NV("Неисправность устройства", 8, 0));
            arrEvents.Add(new NV("Восстановление исправности устройства", 9, 0));
            arrEvents.Add(new NV("Включен вых по команде", 12, 0));
            arrEvents.Add(new NV("Выключен вых по команде", 13, 0));
            arrEvents.Add(new NV("Критическое значение температуры", 14, 0));
            arrEvents.Add(new NV("Низкий баланс SIM-карты", 15, 0));

            return arrEvents;
        }

        /// <summary> Установить признак ошибки записи </summary>
        public override List<errorParamm> getErrorControlField()
        {
            // Always returns an empty list, so this panel reports no field errors through this
            // method.
            List<errorParamm> errArr = new List<errorParamm>();

            return errArr;
        }

        private List<errorParamm> getErrKomm(int nummKomm, string tableName, List<errorParamm> resErr)
        {
            // Only present slots are checked. For modem type 1 each key of _arrFieldModemGen is
            // loaded through controlField and reported when getTextParamm finds no current option,
            // and type 2 does the same with the IP fields. Errors are appended to resErr, numbered
            // by its count before each add, and the same list is returned.
            if (this._listKomm[nummKomm].name != "no" && this._listKomm[nummKomm].name != "find")
            {
                int myModem = this._arrModem[nummKomm]._typeModem;
                switch (myModem)
                {
                    case 1:
                        foreach (arrFieldObj arr in _arrFieldModemGen)
                        {
                            controlField(0, nummKomm, tableName, arr._nameField);
                            if (getTextParamm() == "")
                            {
                                resErr.Add(new errorParamm(resErr.Count, tableName, arr._name, arr._nameField, 0, nummKomm));
                            }
                        }
                        break;
                    case 2:
                        foreach (arrFieldObj arr in _arrFieldModemIP)
                        {
                            controlField(0, nummKomm, tableName, arr._nameField);
                            if (getTextParamm() == "")
                            {
                                resErr.Add(new errorParamm(resErr.Count, tableName, arr._name, arr._nameField, 0, nummKomm));
                            }
                        }
                        break;
                }
            }
            return resErr;
        }

        /// <summary> Заполнить параметр контроллинга значениями из прибора </summary>
        /// <param name="indexSwitch"> Индекс масива объявленных в прибор полей контроллинга</param>
        /// <param name="nameParamm"> Имя параметра контроллинга </param>
        public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {
            // _arrNV is cleared and then filled by GetParammSettings.getParamm. The cases below
            // clear and rebuild it for the fields this panel handles itself. For the dgvPhone grid
            // it is replaced entirely by GetParammSettings.parammPhone, whatever the cases
            // produced.
            this._arrNV.Clear();

            GetParammSettings.getParamm(this, indexSwitch, indexArr, nameParamm);

            switch (nameParamm)
            {
                case "pcn1mode":
                    this._arrNV.Clear();
                    // A stored 2 never reaches this combo, because arrPriborInByteGen turns it
                    // into 0. The three options therefore cover every value read from the panel.
                    this._arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, _pcn1mode));
                    this._arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, _pcn1mode));
                    this._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn1mode));
                    this._typeControl = "ComboBox";
                    break;
                case "pcn2mode":
                    this._arrNV.Clear();
                    this._arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, _pcn2mode));
                    this._arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, _pcn2mode));
                    this._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn2mode));

                    this._typeControl = "ComboBox";
                    break;
                case "pcn3":
                    this._arrNV.Clear();
                    this._arrNV.Add(NVFabric.CreateInt("Всегда разомкнут", 0, _pcn3));
                    this._arrNV.Add(NVFabric.CreateInt("Замкнут при пуске", 1, _pcn3));
                    this._arrNV.Add(NVFabric.CreateInt("Замкнут при взятии", 2, _pcn3));
                    this._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn3));
                    this._typeControl = "ComboBox";
                    break;
                case "tma":
                    this._arrNV.Clear();
                    // indexArr must be a valid index into _arrKey. Every option is marked against
                    // the key's current _tma, so the combo shows its present type.
                    this._arrNV.Add(NVFabric.CreateInt("Ключ охраны", 1, this._arrKey[indexArr]._tma));
                    // если какие-то особые свойства ключей, добавить отдельныий метод для ключей по версиям прибора
                    if (!MetaDataProgramm.isDBRaldador)
                    {
                        // Without the database, the access key (4) is offered only on 2- and
                        // 4-zone panels.
                        if (this._countZone == 2 || this._countZone == 4)
                        {
                            this._arrNV.Add(NVFabric.CreateInt("Ключ доступа", 4, this._arrKey[indexArr]._tma));
                        }
                        // idZone is the index of the first key whose _tma is 3, or -1. Мастер ключ
                        // is offered only to the key that already has it or when no key has it, so
                        // through this combo at most one key becomes master.
                        int idZone = _arrKey.FindIndex(key =>
                        {
                            return key._tma == 3 ? true : false;
                        });
                        if (this._arrKey[indexArr]._tma == 3)
                        {
                            this._arrNV.Add(NVFabric.CreateInt("Мастер ключ", 3, this._arrKey[indexArr]._tma));
                        }
                        else if (idZone == -1)
                        {
                            this._arrNV.Add(NVFabric.CreateInt("Мастер ключ", 3, this._arrKey[indexArr]._tma));
                        }
                    }
                    else if (MetaDataProgramm.isDBRaldador)
                    {
                        // In database mode the options are 1, 126, 1002 and 1126, the same values
                        // arrPriborInByteKey derives from the database when it reads a key of type
                        // 2 or 126.
                        this._arrNV.Add(NVFabric.CreateInt("Ключ контроля наряда", 126, this._arrKey[indexArr]._tma));
                        this._arrNV.Add(NVFabric.CreateInt("Ключ тревоги с наруш. зоны", 1002, this._arrKey[indexArr]._tma));
                        this._arrNV.Add(NVFabric.CreateInt("Ключ тревоги без наруш. зоны", 1126, this._arrKey[indexArr]._tma));
                    }
                    this._typeControl = "ComboBox";
                    break;

                case "typeZone":
                    this._arrNV.Clear();
                    // Fire and security are always offered. PointAccess is offered only for the
                    // first zone of a 2- or 4-zone panel, and NoUseZone only in database mode.
                    this._arrNV.Add(NVFabric.CreateZone("Пожарная", typeZonePribor.FireZone, this._arrLineIN[indexArr]._typeLine));
                    this._arrNV.Add(NVFabric.CreateZone("Охранная", typeZonePribor.SecuryZone, this._arrLineIN[indexArr]._typeLine));
                    if (this._countZone == 2 || this._countZone == 4)
                    {
                        if (indexArr == 0)
                        {
                            this._arrNV.Add(NVFabric.CreateZone("Точка доступа", typeZonePribor.PointAccess, this._arrLineIN[indexArr]._typeLine));
                        }
                    }
                    if (MetaDataProgramm.isDBRaldador)
                    {
                        this._arrNV.Add(NVFabric.CreateZone("Не используется", typeZonePribor.NoUseZone, this._arrLineIN[indexArr]._typeLine));
                    }
                    this._typeControl = "ComboBox";
                    break;
                case "Kanal":
                    this._arrNV.Clear();
                    this._arrNV.Add(NVFabric.CreateInt("Разрешить", 1, this._arrUsers[indexArr]._Canal));
                    this._arrNV.Add(NVFabric.CreateInt("Запретить", 0, this._arrUsers[indexArr]._Canal));
                    this._typeControl = "ComboBox";
                    break;
                case "tml":
                    this._arrNV.Clear();
                    if (this._countZone == 2 || this._countZone == 4)
                    {
                        // For 2- and 4-zone panels a single option is built and marked with 1
                        // regardless of the key's stored partition.
                        this._arrNV.Add(NVFabric.CreateInt("Раздел 1", 1, 1));
                    }
                    else
                    {
                        // One option per zone: with _countZone 8 the choices are Раздел 1 to
                        // Раздел 8, marked against the key's _partition.
                        for (int i = 1; i <= this._countZone; i++)
                        {
                            this._arrNV.Add(NVFabric.CreateInt("Раздел " + i, i, this._arrKey[indexArr]._partition));
                        }
                    }
                    this._typeControl = "ComboBox";
                    break;
                case "part":
                    this._arrNV.Clear();
                    if (this._countZone == 2 || this._countZone == 4)
                    {
                        // Same single-partition rule as tml, but here the option is marked against
                        // the zone's own _partition.
                        this._arrNV.Add(NVFabric.CreateInt("Раздел №" + 1, 1, this._arrLineIN[indexArr]._partition));
                    }
                    else
                    {
                        for (int i = 1; i <= this._countZone; i++)
                        {
                            this._arrNV.Add(NVFabric.CreateInt("Раздел №" + i, i, this._arrLineIN[indexArr]._partition));
                        }
                    }
                    this._typeControl = "ComboBox";
                    break;
            }
            // For the phone grid, the list from the cases above is discarded and replaced.
            if (nameGrid == "dgvPhone")
            {
                this._arrNV = GetParammSettings.parammPhone(this, indexSwitch, indexArr, nameGrid, nameParamm);
            }
        }

        /// <summary> Задать значения типовых параметров и записать в установки прибора </summary>
        /// <param name="nameParamm"> Имя параметра контроллинга </param>
        /// <param name="cbValue"> Значение, записываемое в установки прибора и поля параметра контроллинга</param>
        /// <param name="index"> индекс объекта в массиве содержащем установки прибора</param>
        /// <param name="text"></param>
        public override void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
        {
            // Every value change is delegated to SetParammSettings.setParamm with the same
            // arguments, so this panel adds no per-field handling here.
            SetParammSettings.setParamm(this, nameParamm, cbValue, index, text);
        }

        /// <summary>
        /// Получить целое число из части массива байт
        /// </summary>
        /// <param name="b"> Массив байт </param>
        /// <param name="position"> Начальная позиция </param>
        /// <param name="count"> Количество байт </param>
        public override int convertByteToInt(byte[] b, int position, int count)
        {
            // Copies count bytes into a zeroed 4-byte buffer and reads them as an Int32 in
            // BitConverter order. On a little-endian host, bytes 34 12 with count 2 give 0x1234 =
            // 4660. A count above 4 makes Array.Copy throw.
            byte[] mass1 = new byte[4];
            Array.Copy(b, position, mass1, 0, count);

            return BitConverter.ToInt32(mass1, 0);
        }

        public override byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            // Writes the low Math.Min(4, count) bytes of value at position and zero-pads any extra
            // bytes. For example, 300 with count 2 gives 2C 01. The same array b is returned.
            byte[] mass1 = new byte[count];
            // конвертируем int -> byte[]
            Array.Copy(BitConverter.GetBytes(value), 0, mass1, 0, Math.Min(4, count));
            Array.Copy(mass1, 0, b, position, count);
            return b;
        }

        /// <summary> Метод перевода считанного с прибора массива байт в поля прибора </summary>
        public override byte[] convertArrInField(byte[] dataPriborSett)
        {
            // массив считанных данных

            // считали параметры прибора
            int position = 0;
            // считали основные параметры
            _IWork = dataPriborSett[3204];
            // Single-byte values follow the 4-byte bit block at 3200: _IWork at 3204, _MainNumKomm
            // 3205, _idProg 3206, _TimeToReserve 3210, _TimeToMain 3211, _nummObj 3212–3213, state
            // 3214 and _IWorkDisarmed 3215.
            _IWorkDisarmed = dataPriborSett[3215];
            _MainNumKomm = dataPriborSett[3205];
            // байт с ID программы (использованный ранее для записи альтернативного текста для
            // индикации состояния прибора; т.е. для верхней строки индикатора РИ-1М); тип байта беззнаковый, ID программы - от 1 до 255
            _idProg = dataPriborSett[3206];
            IdProgToParse(); // перевод считанного ID программы в читабельное состояние
            _TimeToReserve = dataPriborSett[3210];
            _TimeToMain = dataPriborSett[3211];
            byte[] push = new byte[4];
            // Two bytes are copied into a zeroed 4-byte buffer, so _nummObj is an unsigned 16-bit
            // little-endian number: bytes 39 30 give 12345.
            Array.Copy(dataPriborSett, 3212, push, 0, 2);
            _nummObj = BitConverter.ToInt32(push, 0);

            // Any stored value other than 4 becomes 1, so after a read the panel state is one of
            // exactly two values.
            if (dataPriborSett[3214] == 4)
            {
                _statePribor = 4;
            }
            else
            {
                _statePribor = 1;
            }

            byte[] DataSttKey = new byte[4];
            Array.Copy(dataPriborSett, 3200, DataSttKey, 0, 4);
            // The bit block at 3200–3203 is decoded by arrPriborInByteGen.
            arrPriborInByteGen(DataSttKey);

            // массив данных настроек линии прибора
            foreach (Partition part in this._arrPartition)
            {
                // Partitions are unmarked first. The zone and key passes below mark the partitions
                // they reference, and a partition still unmarked at the end becomes the default
                // for zones with partition 0.
                part._isChecked = false;
            }

            // Zone records are 4 bytes each from 3072, one per entry of _arrLineIN, so 32 zones
            // cover 3072–3199.
            position = 3072;
            byte[] DataSttZone;
            foreach (LinesIN line in this._arrLineIN)
            {
                DataSttZone = new byte[4];
                Array.Copy(dataPriborSett, position, DataSttZone, 0, 4);
                arrPriborInByteLine(DataSttZone, line);
                position = position + 4;
            }

            // This second pass repeats the marking arrPriborInByteLine already did. Partitions are
            // 1-based, so partition n marks _arrPartition[n − 1], and numbers past the end of the
            // list are ignored.
            foreach (LinesIN line in this._arrLineIN)
            {
                if (line._partition != 0)
                {
                    if (line._partition - 1 < this._arrPartition.Count)
                    {
                        this._arrPartition[line._partition - 1]._isChecked = true;

                    }
                }
            }


            // массив данных настроек ключей прибора
            position = 1024;
            byte[] DataSttKey_2;
            // Key records are 16 bytes each from 1024. For 2- and 4-zone panels arrPriborInByteKey
            // resets every partition mark and leaves only the first set.
            foreach (Key key in this._arrKey)
            {
                DataSttKey_2 = new byte[16];
                Array.Copy(dataPriborSett, position, DataSttKey_2, 0, 16);
                arrPriborInByteKey(DataSttKey_2, key);
                position = position + 16;
            }

            // Zones whose partition is 0 all get the number of the first partition that is still
            // unmarked after zones and keys were decoded. If every partition is marked, they keep
            // 0.
            var dort = _arrPartition.Where(x => x._isChecked == false).ToList();
            if (dort != null)
            {
                if (dort.Count > 0)
                {
                    foreach (LinesIN line in this._arrLineIN)
                    {
                        if (line._partition == 0)
                        {
                            line._partition = dort[0]._nummPart;
                        }
                    }
                }
            }

            // The first 1024 bytes are handed to the first modem for decoding; the second modem is
            // not decoded in this method.
            byte[] modemData = new byte[1024];
            Array.Copy(dataPriborSett, 0, modemData, 0, 1024);
            _arrModem[0].convertToField(this, modemData);

            // Returns the same array it received, without changing it.
            return dataPriborSett;
        }

        /// <summary> Перевод считанных байт в поля Прибора</summary>
        /// <param name="b"> массив байт</param>
        public override void arrPriborInByteGen(byte[] b)
        {
            // настройки пцн
            _pcn1mode = Func.getIntFromByte(b[0], 0, 3);
            // A stored 2 in either two-bit relay field is read as 0. Only 0, 1 and 3 reach the UI,
            // matching the options controlField offers for pcn1mode and pcn2mode.
            _pcn1mode = (_pcn1mode == 2) ? 0 : _pcn1mode;
            _pcn2mode = Func.getIntFromByte(b[0], 2, 3);
            _pcn2mode = (_pcn2mode == 2) ? 0 : _pcn2mode;
            // _pcn3 and _ok are two-bit fields (values 0–3) in byte 2. The single-bit flags follow
            // in bits 4 to 7 of that byte.
            _pcn3 = Func.getIntFromByte(b[2], 0, 3);
            _ok = Func.getIntFromByte(b[2], 2, 3);
            _modeUdp = Func.getIntFromByte(b[2], 4, 1);
            _tm = Func.getIntFromByte(b[2], 5, 1);
            _noContr = Func.getIntFromByte(b[2], 6, 1);
            _startFire2 = Func.getIntFromByte(b[2], 7, 1);

            _fault_fix = Func.getIntFromByte(b[3], 1, 1);

            // Byte 1 is eight single-bit flags, bits 0 to 7. arrByteInPriborGen writes bit 0 as 0
            // and the others from these fields.
            _numFaultPcn = Func.getIntFromByte(b[1], 0, 1);
            _fault220 = Func.getIntFromByte(b[1], 1, 1);
            _faultSir = Func.getIntFromByte(b[1], 2, 1);
            _zv = Func.getIntFromByte(b[1], 3, 1);
            _fireZv = Func.getIntFromByte(b[1], 4, 1);
            _autoSet = Func.getIntFromByte(b[1], 5, 1);
            _fireNoGet = Func.getIntFromByte(b[1], 6, 1);
            _tihTrSRU = Func.getIntFromByte(b[1], 7, 1);
        }

        /// <summary> Перевод считанных байт в поля Линии</summary>
        /// <param name="b"> массив байт</param>
        public override void arrPriborInByteLine(byte[] b, LinesIN line)
        {
            // настройки зон
            line._delSet = Func.getIntFromByte(b[0], 0, 3);
            // Byte 0 of a zone record holds _delSet from bit 0, then _delSir, _silent, the mode
            // from bit 4, and _numPcnFault at bit 6. arrByteInPriborLine writes the same
            // positions.
            line._delSir = Func.getIntFromByte(b[0], 2, 1);
            line._silent = Func.getIntFromByte(b[0], 3, 1);
            int modeLine = Func.getIntFromByte(b[0], 4, 3);
            line._mode = modeLine;
            // The mode value sets the zone type: 0 or 1 means fire, 2 or 3 security. Other values
            // leave _typeLine as it was, while _mode keeps the raw value.
            if (modeLine == 0 || modeLine == 1)
            {
                line._typeLine = typeZonePribor.FireZone;
            }
            else if (modeLine == 2 || modeLine == 3)
            {
                line._typeLine = typeZonePribor.SecuryZone;
            }
            line._numPcnFault = Func.getIntFromByte(b[0], 6, 1);

            line._notm = Func.getIntFromByte(b[1], 7, 1);
            // The low 7 bits of byte 1 are the partition and bit 7 is _notm, so 0x83 gives
            // partition 3 with _notm 1.
            int part = b[1] & Convert.ToInt32("01111111", 2);
            line._partition = part;
            // On 2- and 4-zone panels every zone is forced into partition 1, whatever the record
            // says.
            if (this._countZone == 2 || this._countZone == 4)
            {
                line._partition = 1;
            }
            line._delSirZv = Func.getIntFromByte(b[2], 0, 1);

            if (line._partition != 0)
            {
                if (line._partition - 1 < this._arrPartition.Count)
                {
                    this._arrPartition[line._partition - 1]._isChecked = true;

                }
            }

            // Bit 1 of byte 2 marks an access point and is checked last, so it overrides the type
            // derived from the mode.
            if (Func.getIntFromByte(b[2], 1, 1) == 1)
            {
                line._typeLine = typeZonePribor.PointAccess;
            }
        }

        /// <summary> Перевод считанных байт в поля Ключей</summary>
        public override void arrPriborInByteKey(byte[] b, Key key)
        {
            int myValueKey = b[7];
            // Byte 7 is the key type. Only 1, 2, 3, 4 and 126 count as a programmed key. Anything
            // else, such as 0 or 255, marks the slot empty with _tma -1 and a blank description.
            if (myValueKey == 1 || myValueKey == 2 || myValueKey == 3 || myValueKey == 126 || myValueKey == 4)
            {
                byte[] b3 = new byte[4];
                Array.Copy(b, 8, b3, 0, 4);

                string codKey = "";
                // Records starting 02 01 are type-3 keys. Bytes 2–6 are read as hex, backwards,
                // skipping F characters: bytes FF FF FF 12 34 give FFFFFF1234, which becomes 4321.
                if (b[1] == 1 && b[0] == 2)
                {
                    string tkm = BitConverter.ToString(b, 2, 5).Replace("-", "");
                    for (int i = tkm.Length - 1; i >= 0; i--)
                    {
                        char myVar = tkm[i];
                        if (myVar.ToString() != "F")
                        {
                            codKey = codKey + tkm[i];
                        }
                    }
                    key._typeKey = 3;
                }
                else
                {
                    // Other records use bytes 0–6 in reverse order as 14 hex characters, so 01 02
                    // 03 04 05 06 07 gives 07060504030201.
                    byte[] b2 = new byte[7];
                    Array.Copy(b, 0, b2, 0, 7);
                    Array.Reverse(b2);
                    codKey = BitConverter.ToString(b2, 0, 7).Replace("-", "");
                    key._typeKey = 2;
                }
                key._tmk = codKey;

                // For types 2 and 126 the key is looked up in the database by a code substring. If
                // byte 1 of its data is 0, key type 4 gives 1126 and type 1 gives 126; any other
                // data gives 1002. When there is no connection or no row, the type stays as read.
                if (myValueKey == 2 || myValueKey == 126)
                {
                    if (DBConnectionManager.connIntegr != null)
                    {
                        System.Data.DataView dv = Func.SelectDb(DBConnectionManager.connIntegr,
                            "select КЛЮЧИ.КОД_ТИПА_КЛЮЧА as typeKey, КЛЮЧИ.ДАННЫЕ from ИДЕНТИФИКАТОР left join КЛЮЧИ on ИДЕНТИФИКАТОР.КОД_ИДЕНТИФИКАТОРА = КЛЮЧИ.КОД_ИДЕНТИФИКАТОРА where ИДЕНТИФИКАТОР.ИДЕНТИФИКАТОР like '%" + codKey + "%' and КЛЮЧИ.УДАЛЕН = 0");
                        if (dv != null)
                        {
                            if (dv.Count != 0)
                            {
                                byte[] data = (byte[])dv[0]["ДАННЫЕ"];
                                if (data[1] == 0)
                                {
                                    if (Convert.ToInt32(dv[0]["typeKey"]) == 4)
                                    {
                                        myValueKey = 1126;
                                    }
                                    else if (Convert.ToInt32(dv[0]["typeKey"]) == 1)
                                    {
                                        myValueKey = 126;
                                    }
                                }
                                else
                                {
                                    myValueKey = 1002;
                                }
                            }
                        }
                    }
                }

                key._tma = myValueKey;
                int currPart = b[15];
                // On 2- and 4-zone panels the key gets partition 1, and every partition is
                // unmarked and undeleted except the first, which is marked. This undoes marks set
                // by earlier zones and keys.
                if (this._countZone == 2 || this._countZone == 4)
                {
                    key._partition = 1;
                    foreach (Partition part in _arrPartition)
                    {
                        part._isChecked = false;
                        part._isDel = false;
                    }
                    _arrPartition[0]._isChecked = true;
                    _arrPartition[0]._isDel = false;
                }
                else
                {
                    // Otherwise the partition comes from byte 15 and marks _arrPartition[partition
                    // − 1] when it is in range.
                    key._partition = currPart;
                    if (key._partition != 0)
                    {
                        if (key._partition - 1 < this._arrPartition.Count)
                        {
                            this._arrPartition[key._partition - 1]._isChecked = true;

                        }
                    }
                }
            }
            else
            {
                key._tma = -1;
                key._def = "";
            }
        }
        /// <summary> Получить номер раздела из байта с маской разделом</summary>
        private int getPartByMaskZone(byte mask)
        {
            // Builds a bit mask of each partition's zones from their _idLine and returns the
            // number of the first partition whose mask equals the argument. Zones 0 and 2 give
            // 0b101 = 5. With no match it returns 0.
            int part = 0;
            foreach (Partition partition in this._arrPartition)
            {
                List<LinesIN> arrByteZone = this._arrLineIN.Where(x => x._partition == partition._nummPart).ToList(); ;
                byte mask2 = 0;
                foreach (LinesIN lines in arrByteZone)
                {
                    mask2 = Func.getByteFromInt(mask2, 1, lines._idLine);
                }
                if (mask2 == mask)
                {
                    part = partition._nummPart;
                    break;
                }
            }
            return part;
        }

        /// <summary> Перевод считанных байт в поля описания зоны</summary>
        /// <param name="b"> массив байт</param>
        public override void arrPriborInByteNameZone(byte[] b, LinesIN line)
        {
            // Decodes the bytes with Func.AsciiArrayToString and trims them with
            // Func.cropExtraSimbol, the same steps as for partition and key names below.
            string _def = "";
            _def = Func.AsciiArrayToString(b);
            _def = Func.cropExtraSimbol(_def);
            line._nameZone = _def;
        }

        /// <summary> Перевод считанных байт в поля описания раздела</summary>
        /// <param name="b"> массив байт</param>
        public override void arrPriborInByteNameRazdel(byte[] b, Partition part)
        {
            string _def = "";
            _def = Func.AsciiArrayToString(b);
            _def = Func.cropExtraSimbol(_def);
            part._def = _def;
        }

        /// <summary> Перевод считанных байт в поля описания ключа</summary>
        /// <param name="b"> массив байт</param>
        public override void arrPriborInByteNameKey(byte[] b, Key key)
        {
            string _def = "";
            _def = Func.AsciiArrayToString(b);
            _def = Func.cropExtraSimbol(_def);
            key._def = _def;
        }

        /// <summary>
        /// Метод перевода из массива байт в структуру телефонного номера
        /// </summary>
        /// <param name="b"> Массив байт номера</param>
        /// <returns></returns>
        private modemNumm convertArrToStructNumm(byte[] b)
        {
            // A 16-byte phone record: byte 15 is the channel type; for type 2 (e-mail) bytes 0–14
            // are ASCII text, and otherwise each byte is a digit. The result is resolved to a
            // database channel, and an empty structure is returned when nothing matches.
            string stringBuild = "";

            modemNumm mn = new modemNumm();
            int typeCanal = b[15];
            mn._idCanal = typeCanal;
            mn._idKodCanal = -1;
            mn._idKodState = 1;
            if (typeCanal == 2)
            {
                byte[] mass = new byte[15];
                Array.Copy(b, 0, mass, 0, 15);
                // A first byte of 255 or 0 means an empty slot. Otherwise ASCII bytes are taken up
                // to the first 255, and mass2 is cut down to that count.
                if (mass[0] != 255 && mass[0] != 0)
                {
                    byte[] mass2 = new byte[15];
                    int count = 0;
                    for (int u = 0; u < mass.Length; u++)
                    {
                        if (mass[u] == 255)
                        {
                            break;
                        }
                        else
                        {
                            mass2[u] = mass[u];
                            count++;
                        }
                    }
                    Array.Resize(ref mass2, count);
                    stringBuild = Func.AsciiArrayToString(mass2);
                }
            }
            else
            {
                // Digit form: 251 becomes +, 238 becomes W, 255 ends the number, and any other
                // byte is appended as its decimal text, so 251 7 9 1 2 gives +7912.
                if (b[0] != 255 && b[0] != 0)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        if (b[i] == 255)
                        {
                            break;
                        }
                        if (b[i] == 251)
                        {
                            stringBuild = stringBuild + "+";
                        }
                        else if (b[i] == 238)
                        {
                            stringBuild = stringBuild + "W";
                        }
                        else
                        {
                            stringBuild = stringBuild + b[i].ToString();
                        }
                    }
                }
            }
            // W and w are removed before matching, so a number differing only by W characters
            // finds the same channel.
            string stringBuild2 = stringBuild.Replace("w", "").Replace("W", "");
            if (stringBuild2 != "")
            {
                switch (typeCanal)
                {
                    case 2:
                        // E-mail channels are looked up among channels with type code 3. The first
                        // channel whose text contains the decoded string wins.
                        System.Data.DataView dvEmail = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 3");
                        foreach (System.Data.DataRowView dr in dvEmail)
                        {
                            if (dr["ТЕЛЕФОН"].ToString().IndexOf(stringBuild2) != -1)
                            {
                                mn._idKodCanal = Convert.ToInt32(dr["КОД_КАНАЛА"]);
                                mn._numm = dr["ТЕЛЕФОН"].ToString();
                                break;
                            }
                        }

                        break;
                    case 255:
                        // For type 255 the first two characters are removed before matching, so
                        // +7912 is searched as 912 among channels with type code 2.
                        if (stringBuild2.Length > 2)
                        {
                            stringBuild2 = stringBuild2.Remove(0, 2);
                        }

                        System.Data.DataView dvCity = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 2");
                        foreach (System.Data.DataRowView dr in dvCity)
                        {
                            if (dr["ТЕЛЕФОН"].ToString().IndexOf(stringBuild2) != -1)
                            {
                                mn._idKodCanal = Convert.ToInt32(dr["КОД_КАНАЛА"]);
                                mn._numm = dr["ТЕЛЕФОН"].ToString();
                                break;
                            }
                        }

                        break;
                }
            }
            else
            {
                mn._idCanal = -1;
                mn._numm = "";
            }
            // Any record that matched no channel, or decoded to nothing, comes back as a default
            // modemNumm.
            if (mn.numm == null || mn.numm == "")
            {
                return new modemNumm();
            }
            return mn;
        }

        /// <summary>
        /// Метод перевода из массива байт телефонных номеров в строку с номерами 
        /// </summary>
        private string convertArrPhoneToString(byte[] b)
        {
            // Appends every byte as decimal text, trailing zeros included, so 8 9 1 2 0 0 0 0 0 0
            // gives 8912000000. A first byte of 0 or 255 gives an empty string.
            string stroka = "";
            if (b.Length != 0)
            {
                if (b[0] != 0 && b[0] != 255)
                {
                    for (int i = 0; i < b.Length; i++)
                    {
                        stroka = stroka + b[i].ToString();
                    }
                }
            }
            return stroka;
        }

        /// <summary>
        /// Метод перевода из строки телефонного номера в массив байт телефонных номеров 
        /// </summary>
        private byte[] convertStringPhoneToArr(string str)
        {
            // Each character is parsed as one digit into a 10-byte array, and я leaves its byte at
            // 0. For example, 8912 gives 08 09 01 02 followed by six zeros. A non-digit character
            // makes Byte.Parse throw, and more than 10 characters overrun the array.
            byte[] numbers = new byte[10];

            if (str != "")
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != 'я')
                    {
                        numbers[i] = Byte.Parse(str[i].ToString());
                    }
                }
            }
            return numbers;
        }

        /// <summary> Установить данные для записи </summary>
        public override byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            // массив считанных данных
            int position = 0;

            // считали настройки прибора
            Array.Copy(arrByteInPriborRaldador(), 0, dataPriborSett, 3206, 4);
            // Writes the offsets convertArrInField reads. The 4 bytes from arrByteInPriborRaldador
            // go to 3206–3209, then the single bytes go to 3204, 3205 and 3210–3215. Each (byte)
            // cast keeps only the low 8 bits.
            dataPriborSett[3204] = (byte)_IWork;
            dataPriborSett[3205] = (byte)_MainNumKomm;
            dataPriborSett[3210] = (byte)_TimeToReserve;
            dataPriborSett[3211] = (byte)_TimeToMain;
            dataPriborSett[3215] = (byte)_IWorkDisarmed;
            byte[] pal = new byte[4];
            pal = BitConverter.GetBytes(_nummObj);
            // Only the two low bytes of _nummObj are stored, so 12345 becomes 39 30, and higher
            // bytes of larger values are lost.
            dataPriborSett[3212] = pal[0];
            dataPriborSett[3213] = pal[1];
            dataPriborSett[3214] = (byte)_statePribor;
            // The bit block covers only 3200–3203, so it does not overwrite the single bytes
            // written above.
            Array.Copy(arrByteInPriborGen(), 0, dataPriborSett, 3200, 4);
            // массив данных для линий прибора
            position = 3072;
            byte[] DataSttZone;
            // Each zone is encoded by arrByteInPriborLine into 4 bytes from 3072, in _arrLineIN
            // order, mirroring convertArrInField.
            foreach (LinesIN line in this._arrLineIN)
            {
                DataSttZone = arrByteInPriborLine(line);
                Array.Copy(DataSttZone, 0, dataPriborSett, position, 4);
                position = position + 4;
            }

            // массив данных для ключей прибора
            position = 1024;
            // Each key is encoded into 16 bytes from 1024, in _arrKey order.
            foreach (Key key in this._arrKey)
            {
                Array.Copy(getArrByteinPriborKey(key), 0, dataPriborSett, position, 16);
                position = position + 16;
            }

            // The first modem's bytes are copied last, at offset 0, over j.Length bytes.
            byte[] j = _arrModem[0].convertToBytes(this);
            Array.Copy(j, 0, dataPriborSett, 0, j.Length);

            // контрольная сумма
            dataPriborSett[dataPriborSett.Length - 1] = Func.calcCheckSumm(dataPriborSett);

            return dataPriborSett;
        }

        /// <summary> Получить массив байт для ключа прибора на запись
        /// </summary>
        /// <param name="key"> ключ</param>
        /// <returns> массив байт</returns>
        public override byte[] getArrByteinPriborKey(Key key)
        {
            int position = 0;
            byte[] DataSettKey = new byte[16];
            // An empty slot (_tma -1) returns 16 zero bytes.
            if (key._tma != -1) // если с ключом не все в порядке, ни кой код не записывать в прибор!
            {
                if (key._typeKey == 3)
                {
                    // Type-3 keys: the template 0201FFFFFFFFFF keeps the 02 01 marker. Its tail is
                    // replaced by the code reversed, so code 4321 becomes 0201FFFFFF1234 and bytes
                    // 02 01 FF FF FF 12 34, which arrPriborInByteKey reads back as 4321.
                    string at = "0201FFFFFFFFFF";
                    at = at.Remove(at.Length - key._tmk.Length, key._tmk.Length);
                    for (int i = key._tmk.Length - 1; i >= 0; i--)
                    {
                        at = at + key._tmk[i];
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        byte push2 = (byte)int.Parse(at.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        DataSettKey[position] = push2;
                        position = position + 1;
                    }
                }
                else
                {
                    // Other keys: hex pairs are taken from the 14-character code starting with the
                    // last pair, so byte 0 comes from characters 12–13. A shorter code makes
                    // Substring throw.
                    for (int i = 6; i >= 0; i--)
                    {
                        byte push1 = (byte)int.Parse(key._tmk.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        DataSettKey[position] = push1;
                        position = position + 1;
                    }
                }
                // тип ключа охраны
                DataSettKey[position] = (byte)getTypeKeyTrevoga(key._tma);
                position = position + 1;
                // достали массив байт, с битами на запись
                int tempPosition = 64;
                // признак шлейфа
                //4.	Признак шлейфа — 4 бита (64-67 байты) — признак шлейфа, с которым связан ключ охраны.
                //Единичное значение бита соответствует наличию связи  
                // с соответствующим бит. ШС. Должно присутствовать хотя бы одна единица.
                BitArray ba1 = new BitArray(DataSettKey);
                // The BitArray numbers bits from the lowest bit of byte 0, so bit 64 is bit 0 of
                // byte 8. Each of the first _countZone zones sets its bit when it shares the key's
                // partition: with partitions 1, 1, 2, 1 and key partition 1, byte 8 becomes 0x0B.
                for (int i = 0; i < this._countZone; i++)
                {
                    if (this._arrLineIN[i]._partition == key._partition)
                    {
                        ba1.Set(tempPosition, true);
                    }
                    else
                    {
                        ba1.Set(tempPosition, false);
                    }

                    tempPosition = tempPosition + 1;
                }
                // CopyTo writes all 16 bytes back, including the code and type already placed in
                // bytes 0–7, which are unchanged.
                ba1.CopyTo(DataSettKey, 0);

                // дополнительные настройки ключа
                DataSettKey[12] = 0;
                DataSettKey[13] = 0;
                DataSettKey[14] = 0;

                // Byte 15 holds the partition, the same byte arrPriborInByteKey reads it from.
                DataSettKey[15] = (byte)key._partition;
            }
            return DataSettKey;
        }

        /// <summary> Перевести настройки линии в байты </summary>
        public override byte[] arrByteInPriborLine(LinesIN line)
        {
            byte[] arrByte = new byte[4];
            // Byte 0 packs _delSet from bit 0, _delSir at 2, _silent at 3, _mode from 4,
            // _numPcnFault at 6 and 0 at bit 7. These are the positions arrPriborInByteLine
            // decodes.
            arrByte[0] = Func.getByteFromInt(arrByte[0], line._delSet, 0);
            arrByte[0] = Func.getByteFromInt(arrByte[0], line._delSir, 2);
            arrByte[0] = Func.getByteFromInt(arrByte[0], line._silent, 3);
            arrByte[0] = Func.getByteFromInt(arrByte[0], line._mode, 4);
            arrByte[0] = Func.getByteFromInt(arrByte[0], line._numPcnFault, 6);
            arrByte[0] = Func.getByteFromInt(arrByte[0], 0, 7);
            // The partition goes into byte 1 first, then bit 7 is set to _notm. This keeps the
            // 7-bit partition and 1-bit flag layout the reader splits with 0x7F.
            arrByte[1] = (byte)(line._partition);
            arrByte[1] = Func.getByteFromInt(arrByte[1], line._notm, 7);
            arrByte[2] = Func.getByteFromInt(arrByte[2], line._delSirZv, 0);
            // Byte 2 bit 0 is _delSirZv and bit 1 marks an access point. Byte 3 stays 0.
            arrByte[2] = Func.getByteFromInt(arrByte[2], ((line._typeLine == typeZonePribor.PointAccess) ? 1 : 0), 1);
            return arrByte;
        }

        /// <summary> Настройки прибора на запись
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborGen()
        {
            // The relay fields themselves are rewritten, not only the output, so after this call a
            // stored 2 reads as 0 everywhere.
            _pcn1mode = (_pcn1mode == 2) ? 0 : _pcn1mode;
            _pcn2mode = (_pcn2mode == 2) ? 0 : _pcn2mode;
            byte[] arrByte = new byte[4];
            // Byte 0 carries the two relay fields from bits 0 and 2; bits 4–7 are forced to 0.
            arrByte[0] = Func.getByteFromInt(arrByte[0], _pcn1mode, 0);
            arrByte[0] = Func.getByteFromInt(arrByte[0], _pcn2mode, 2);
            arrByte[0] = Func.getByteFromInt(arrByte[0], 0, 4);
            arrByte[0] = Func.getByteFromInt(arrByte[0], 0, 5);
            arrByte[0] = Func.getByteFromInt(arrByte[0], 0, 6);
            arrByte[0] = Func.getByteFromInt(arrByte[0], 0, 7);
            arrByte[1] = Func.getByteFromInt(arrByte[1], 0, 0);
            // Byte 1 bit 0 is written as 0, and bits 1–7 carry the flags in the order
            // arrPriborInByteGen reads them.
            arrByte[1] = Func.getByteFromInt(arrByte[1], _fault220, 1);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _faultSir, 2);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _zv, 3);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _fireZv, 4);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _autoSet, 5);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _fireNoGet, 6);
            arrByte[1] = Func.getByteFromInt(arrByte[1], _tihTrSRU, 7);
            // Byte 2 holds _pcn3 from bit 0, _ok from bit 2, then _modeUdp, _tm, the button flag
            // and _startFire2 at bits 4 to 7.
            arrByte[2] = Func.getByteFromInt(arrByte[2], _pcn3, 0);
            arrByte[2] = Func.getByteFromInt(arrByte[2], _ok, 2);
            arrByte[2] = Func.getByteFromInt(arrByte[2], _modeUdp, 4);
            arrByte[2] = Func.getByteFromInt(arrByte[2], _tm, 5);
            if (this._countZone == 2 || this._countZone == 4)
            {
                arrByte[2] = Func.getByteFromInt(arrByte[2], _noContr, 6);
            }
            else
            {
                arrByte[2] = Func.getByteFromInt(arrByte[2], 0, 6);
            }
            arrByte[2] = Func.getByteFromInt(arrByte[2], _startFire2, 7);

            // Byte 3 is cleared, then only bit 1 is set from _fault_fix.
            arrByte[3] = 0;
            arrByte[3] = Func.getByteFromInt(arrByte[3], _fault_fix, 1);

            return arrByte;
        }

        #region Функции передачи конфигурации

        /// <summary>
        /// Fills a communicator buffer b in place and returns it. The modem must be a ModemGSMLav,
        /// otherwise the casts throw. The identifiers are copied into bytes 2–5 before
        /// generateIdentifGSM runs, so the buffer holds the values the modem had on entry.
        /// </summary>
        private byte[] arrByteInPriborKommGSM(Modem modem, int prioritet, int nummModem, byte[] b)
        {
            // перезаписываем id прибора
            if (this._newPribor && this._syn)
            {
                // A new panel being synchronised gets zero identifiers in bytes 2–5 instead of the
                // modem's own.
                byte[] ident = new byte[2] { 0, 0 };

                Array.Copy(ident, 0, b, 2, 2);
                Array.Copy(ident, 0, b, 4, 2);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(((ModemGSMLav)(object)modem)._identifKomm), 0, b, 2, 2);
                Array.Copy(BitConverter.GetBytes(((ModemGSMLav)(object)modem)._identParol), 0, b, 4, 2);
            }
            // генерируем новые данные
            if (this._idPribor == -1 && this._syn)
            {
                ((ModemGSMLav)(object)modem)._identifKomm = 0;
                ((ModemGSMLav)(object)modem)._identParol = 0;
            }
            else
            {
                generateIdentifGSM(modem, nummModem);
            }

            // приоритет коммуникатора
            b[1] = (byte)prioritet;
            // настройки скорости 0; (бит0)gsm;(бит3)rs; (бит2)gt
            b[6] = 200;
            // тип телефонной сети по умолчанию и настройки порта - проводной канал
            b[11] = 211;
            //номер первого автоответчика 
            b[7] = 255;
            // Bytes 1 and 6–11 hold priority, fixed settings, dial count and answer wait. Bytes
            // 278–279 hold the SIM count and switch time, each truncated to one byte.
            b[8] = (byte)((ModemGSMLav)(object)modem)._dialNumm;
            b[9] = (byte)((ModemGSMLav)(object)modem)._waitAnswer;
            // количество сим карт
            b[278] = (byte)((ModemGSMLav)(object)modem)._countSIM;
            // время переключения
            b[279] = (byte)((ModemGSMLav)(object)modem)._timeSwitchSIM;

            int chet = 0;
            // Six phone records of 17 bytes start at 13, 30, 47, 64, 81 and 98, so _arrPhone needs
            // at least six entries.
            for (chet = 0; chet < 6; chet++)
            {
                Array.Copy(convertStructToArrNumm(((ModemGSMLav)(object)modem)._arrPhone[chet]), 0, b,
                    13 + chet * 17, 17);
            }
            byte[] push = new byte[10];
            // The two SIM numbers take 10 bytes each at 128 and 138, encoded one digit per byte by
            // convertStringPhoneToArr.
            push = convertStringPhoneToArr(((ModemGSMLav)(object)modem)._nummSim1);
            Array.Copy(push, 0, b, 128, 10);
            push = new byte[10];
            push = convertStringPhoneToArr(((ModemGSMLav)(object)modem)._nummSim2);
            Array.Copy(push, 0, b, 138, 10);

            // ключ шифрования
            b[149] = (byte)((ModemGSMLav)(object)modem)._nummKeyCrypt;

            ASCIIEncoding astring = new ASCIIEncoding();
            byte[] data1 = new byte[140];
            // если GPRS не используется, удаляем данные точек доступа из массива
            if (((ModemGSMLav)(object)modem)._isGPRS == 0)
            {
                ((ModemGSMLav)(object)modem)._accessPointName1 = "";
                ((ModemGSMLav)(object)modem)._userNameSIM1 = "";
                ((ModemGSMLav)(object)modem)._passwordSIM1 = "";
                ((ModemGSMLav)(object)modem)._accessPointName2 = "";
                ((ModemGSMLav)(object)modem)._userNameSIM2 = "";
                ((ModemGSMLav)(object)modem)._passwordSIM2 = "";
            }
            else if (((ModemGSMLav)(object)modem)._isGPRS == 1)
            {
                ((ModemGSMLav)(object)modem)._accessPointName2 = "";
                ((ModemGSMLav)(object)modem)._userNameSIM2 = "";
                ((ModemGSMLav)(object)modem)._passwordSIM2 = "";
            }

            // Text fields are ASCII with ? and spaces removed, followed by an 0xFF terminator; an
            // empty string or one starting with я writes only the terminator. The room before the
            // next field is 30 bytes here at 280–309, 20 for each user and password field, and 30
            // for the second access point.
            if (((ModemGSMLav)(object)modem)._accessPointName1.Length != 0 &&
                    ((ModemGSMLav)(object)modem)._accessPointName1[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._accessPointName1.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 280, data1.Length);
                b[data1.Length + 280] = 0xFF;
            }
            else
            {
                b[280] = 0xFF;
            }
            if (((ModemGSMLav)(object)modem)._userNameSIM1.Length != 0 &&
                ((ModemGSMLav)(object)modem)._userNameSIM1[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._userNameSIM1.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 310, data1.Length);
                b[data1.Length + 310] = 0xFF;
            }
            else
            {
                b[310] = 0xFF;
            }
            if (((ModemGSMLav)(object)modem)._passwordSIM1.Length != 0 &&
                ((ModemGSMLav)(object)modem)._passwordSIM1[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._passwordSIM1.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 330, data1.Length);
                b[data1.Length + 330] = 0xFF;
            }
            else
            {
                b[330] = 0xFF;
            }
            if (((ModemGSMLav)(object)modem)._accessPointName2.Length != 0 &&
                ((ModemGSMLav)(object)modem)._accessPointName2[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._accessPointName2.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 350, data1.Length);
                b[data1.Length + 350] = 0xFF;
            }
            else
            {
                b[350] = 0xFF;
            }
            if (((ModemGSMLav)(object)modem)._userNameSIM2.Length != 0 && ((ModemGSMLav)(object)modem)._userNameSIM2[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._userNameSIM2.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 380, data1.Length);
                b[data1.Length + 380] = 0xFF;
            }
            else
            {
                b[380] = 0xFF;
            }
            if (((ModemGSMLav)(object)modem)._passwordSIM2.Length != 0 &&
                ((ModemGSMLav)(object)modem)._passwordSIM2[0] != 'я')
            {
                data1 = astring.GetBytes((((ModemGSMLav)(object)modem)._passwordSIM2.Replace("?", "")).Replace(" ", ""));
                Array.Copy(data1, 0, b, 400, data1.Length);
                b[data1.Length + 400] = 0xFF;
            }
            else
            {
                b[400] = 0xFF;
            }
            // Test interval and repeat period are single bytes at 420 and 421, and the two UDP
            // ports take two bytes each at 422 and 424.
            b[420] = (byte)((ModemGSMLav)(object)modem)._intervalTestMessage;
            b[421] = (byte)((ModemGSMLav)(object)modem)._periodRepeatMessage;
            Array.Copy(BitConverter.GetBytes(((ModemGSMLav)(object)modem)._UDPPortLocal), 0, b, 422, 2);
            Array.Copy(BitConverter.GetBytes(((ModemGSMLav)(object)modem)._UDPPortRemout), 0, b, 424, 2);
            // The key bytes for _nummKeyCrypt are read from the Page table into b from offset 150.
            // A missing row makes dvKeySecurity[0] throw.
            System.Data.DataView dvKeySecurity = Func.SelectDb(DBConnectionManager.connIntegr, "select Val from Page where Num = " + ((ModemGSMLav)(object)modem)._nummKeyCrypt);
            byte[] security = (byte[])dvKeySecurity[0]["Val"];
            Array.Copy(security, 0, b, 150, security.Length);
            return b;
        }

        /// <summary>
        /// Fills an IP communicator buffer in place; the modem must be a ModemIP or the casts
        /// throw. With _idPribor -1 during synchronisation, bytes 58–69 are zeroed; otherwise
        /// generateIdentifIP runs.
        /// </summary>
        private byte[] arrByteInPriborKommIP(Modem modem, int prioritet, int nummModem, byte[] b)
        {
            // перезаписываем id прибора
            if (this._idPribor == -1 && this._syn)
            {
                byte[] mass9 = new byte[12];
                Array.Copy(mass9, 0, b, 58, 12);
            }
            else
            {
                generateIdentifIP(modem, nummModem);
            }

            // значение режима работы коммуникатора
            System.Data.DataView dv6 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from КАНАЛ where КОД_КАНАЛА = " + ((ModemIP)(object)modem)._idDestination);
            if (dv6 != null)
            {
                if (dv6.Count != 0)
                {
                    System.Data.DataView dv3 = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_МОДЕМА = " + Convert.ToInt32(dv6[0][0]));

                    if (this._newPribor && this._syn)
                    {
                        byte[] mass0 = new byte[4];
                        Array.Copy(mass0, 0, b, 64, 4);
                        Array.Copy(mass0, 0, b, 58, 4);
                    }
                    else
                    {
                        Array.Copy(BitConverter.GetBytes(((ModemIP)(object)modem)._identifKomm), 0, b, 64, 4);
                        Array.Copy(BitConverter.GetBytes(Convert.ToInt32(dv3[0][0])), 0, b, 58, 4);
                    }
                }
            }

            // значение режима работы коммуникатора
            Array.Copy(((ModemIP)(object)modem)._IPAddressLAN, 0, b, 30, 4);
            Array.Copy(((ModemIP)(object)modem)._IPAddressWAN, 0, b, 70, 4);
            Array.Copy(((ModemIP)(object)modem)._maskNet, 0, b, 42, 4);
            Array.Copy(((ModemIP)(object)modem)._gateway, 0, b, 38, 4);
            Array.Copy(((ModemIP)(object)modem)._IPDestination, 0, b, 34, 4);
            // UPD порт
            byte[] push = new byte[4];
            push = BitConverter.GetBytes(((ModemIP)(object)modem)._UDPPort);
            // Only the two low bytes of the UDP port are stored, at 46–47.
            Array.Copy(push, 0, b, 46, 2);

            // признак приоритета
            b[55] = (byte)prioritet;

            b[23] = (byte)((ModemIP)(object)modem)._modePribor; // признак работы в сети
            b[48] = (byte)((ModemIP)(object)modem)._intervalTestMessage; // тестовые сообщения
            b[50] = (byte)((ModemIP)(object)modem)._countRepeatMessage; // количество соообщений
            b[53] = (byte)((ModemIP)(object)modem)._nummKeyCrypt; // номер ключа шифрования
            b[56] = 0; // debug mode
            b[52] = 0x02; // type selected
            b[57] = 50; // count zone

            // Key bytes for _nummKeyCrypt come from the Page table into b at offset 80; with no
            // row, the indexing throws.
            System.Data.DataView dvKeySecurity = Func.SelectDb(DBConnectionManager.connIntegr, "select Val from Page where Num = " + ((ModemIP)(object)modem)._nummKeyCrypt);

            byte[] security = (byte[])dvKeySecurity[0]["Val"];
            Array.Copy(security, 0, b, 80, security.Length);

            return b;
        }

        /// <summary> Перевести имя зоны в байты </summary>
        public override byte[] arrByteInPriborNameZone(LinesIN line)
        {
            // если описание зоны пустое, создаем дефолтное описание
            if (line._nameZone == "")
            {
                // An empty description is replaced on the line object itself, so after this call
                // the zone keeps the text РУ followed by its number.
                line._nameZone = "РУ " + line._nummLine;
            }
            byte[] mass = Func.ToAsciiArray(line._nameZone);
            // Array.Resize cuts longer text to 16 bytes or pads shorter text with zeros, giving
            // exactly one 16-byte sector.
            Array.Resize<byte>(ref mass, 16);
            return mass;
        }

        /// <summary> Перевести имя раздела в байты </summary>
        public override byte[] arrByteInPriborNameRazdel(Partition part)
        {
            // Same 16-byte truncate-or-pad rule as zone names, without a default for empty text.
            byte[] mass = Func.ToAsciiArray(part._def);
            Array.Resize<byte>(ref mass, 16);
            return mass;
        }

        /// <summary> Перевести имя ключа в байты </summary>
        public override byte[] arrByteInPriborNameKey(Key key)
        {
            // Same 16-byte rule for key descriptions, with no default for empty text.
            byte[] mass = Func.ToAsciiArray(key._def);
            Array.Resize<byte>(ref mass, 16);
            return mass;
        }

        /// <summary>
        /// Метод перевода из структуры телефонного номера в массив для записи в прибор
        /// </summary>
        private byte[] convertStructToArrNumm(modemNumm mn)
        {
            // Reverses convertArrToStructNumm. Only channel types 2 and 255 produce data; any
            // other type returns 17 zero bytes. Byte 15 gets the channel type and byte 16 gets 1.
            byte[] b = new byte[17];
            // b[0] = вид доставки
            int position = 0;
            switch (mn._idCanal)
            {
                case 2:
                    // не проверяется emila и его длинна
                    System.Data.DataView dvNumm1 = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                    if (dvNumm1 != null)
                    {
                        if (dvNumm1.Count != 0)
                        {
                            ASCIIEncoding astring = new ASCIIEncoding();
                            string numm2 = dvNumm1[0]["ТЕЛЕФОН"].ToString();
                            if (numm2 != "")
                            {
                                byte[] data2 = Func.ToAsciiArray(numm2);
                                Array.Copy(data2, 0, b, 0, data2.Length);
                                b[data2.Length] = 0xFF;

                                b[15] = (byte)mn._idCanal;
                                b[16] = 0X01;
                            }
                        }
                    }
                    break;
                case 255:
                    {
                        System.Data.DataView dvNumm = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД, ПРЕФИКС_СТРАНЫ from ГОРОД where КОД_ГОРОДА = " + mn._idKodState);
                        System.Data.DataView dvNumm2 = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                        position = 0;
                        if (dvNumm != null)
                        {
                            if (dvNumm.Count != 0)
                            {
                                // Phone form: 0xFB, the country prefix byte, then one byte per
                                // digit and 0xFF. Prefix 7 with number 9123 gives FB 07 09 01 02
                                // 03 FF, which convertArrToStructNumm reads back as +79123.
                                b[position] = 0xFB;
                                position = position + 1;
                                b[position] = (byte)Convert.ToInt32(dvNumm[0]["ПРЕФИКС_СТРАНЫ"]);
                                position = position + 1;
                                if (dvNumm2 != null)
                                {
                                    if (dvNumm2.Count != 0)
                                    {
                                        string stroka = dvNumm2[0]["ТЕЛЕФОН"].ToString();
                                        if (stroka != "")
                                        {
                                            for (int i = 0; i < stroka.Length; i++)
                                            {
                                                b[position] = Convert.ToByte(stroka[i].ToString());
                                                position = position + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The terminator and type bytes are written even when neither lookup
                        // returned a row, leaving FF at byte 0.
                        b[position] = 0xFF;
                        b[15] = (byte)mn._idCanal;
                        b[16] = 0X01;
                    }
                    break;
            }
            return b;
        }

        /// <summary> Создание прибора в Интеграле с учетом исключений</summary>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            // The base steps run in a fixed order: panel, block, lines, keys, communicators, end.
            // A -1 from any step makes the result -1 without stopping the later steps.
            int result = 1;
            int answer = base.createPriborDB(name, dataSettings);
            if (answer == -1)
            {
                result = -1;
            }
            int answer2 = base.blockWriteDB();
            if (answer2 == -1)
            {
                result = -1;
            }
            int answer4 = base.lineWriteDB();
            if (answer4 == -1)
            {
                result = -1;
            }
            int answer3 = base.keyWriteDB();
            if (answer3 == -1)
            {
                result = -1;
            }
            if (this._listKomm.Count > 0)
            {
                // A slot named no removes the stored modem for that slot number (1 or 2). Any
                // other name, find included, is written with kommWriteDB.
                if (this._listKomm[0].name == "no")
                {
                    ProcedureForLav.isModemToDel(1, this._idPribor);
                }
                else
                {
                    base.kommWriteDB(0);
                }
            }
            if (this._listKomm.Count > 1)
            {
                if (this._listKomm[1].name == "no")
                {
                    ProcedureForLav.isModemToDel(2, this._idPribor);
                }
                else
                {
                    base.kommWriteDB(1);
                }
            }

            // endWriteDB runs even after earlier failures, and its -1 also sets the result to -1.
            int answer5 = base.endWriteDB();
            if (answer5 == -1)
            {
                result = -1;
            }

            return result;
        }

        #endregion
    }
}
