/*
 * Models one panel type for a configurator. It builds the default in-memory tables (zones, keys,
 * partitions, radio devices, modem, thermo bounds, wizard steps), converts between them and the
 * panel's flat settings image, turns read and write actions into fixed-layout packets passed to
 * MetaDataProgramm.wp.AddPocketWrite, and stores or reloads the configuration in database tables
 * through SQL. Most methods override PriborLav and share its fields, chiefly _arrLineIN, _arrKey,
 * _arrPartition, _arrRR, _arrTermo, _arrModem and the scratch list _arrNV. Decoding goes through
 * convertArrInField, which rebuilds every table and then calls arrPriborInByteGen before
 * arrPriborInByteLine, because the second uses key masks the first decodes; encoding runs back
 * through convertFieldInByte, arrByteInPriborGen and arrByteInPriborLine. controlField fills
 * _arrNV for one grid cell, and getTextParamm and getValueParamm read that list, so they only give
 * meaningful results right after it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
namespace UsbPribors
{
    /// <summary>
    /// Marked serializable, so the whole object graph can go through .NET binary serialization.
    /// Every field type reachable from an instance, including the lists, modem objects and link
    /// labels held by the base class, must also be serializable for that to succeed at run time.
    /// </summary>
    [Serializable()]
    public class Cobalt : PriborLav
    {
        /// <summary>
        /// Key slot count handed to base.createArrKey. The decoder reads exactly 32 key records of
        /// 9 bytes, and arrPriborInByteLine loops i from 0 to 31 over _arrKey, so a value below 32
        /// makes both index past the end of the list.
        /// </summary>
        int countKey = 32;
        /// <summary>
        /// Radio device count handed to base.createArrRR. The LineDevice write walks every entry of
        /// the resulting _arrRR, and the wizard lists filter the same entries by device type.
        /// </summary>
        int countRR = 10;
        /// <summary>
        /// User slot count handed to base.createArrUsers whenever createArrUsers runs, whatever
        /// argument the caller passed.
        /// </summary>
        int countUser = 16;
        /// <summary>
        /// Schedule count handed to base.createArrSchedule, again in place of the caller's
        /// argument.
        /// </summary>
        int countSchedule = 10;
        int countTermo = 1;
        /// <summary>
        /// Main constructor for a new panel. It sets the programming interface to mass storage, the
        /// test-message interval to 2, the disarmed test flag to 1 and the status to 1, and creates
        /// empty NV and holiday lists. The zone count comes from the caller and later decides how
        /// many zones and partitions createArrLine and createArrPartition build.
        /// </summary>
        public Cobalt(int identifPribor, int _countZone, int idPribor)
            : base(idPribor, identifPribor)
        {
            _typeInterfise = typeInterficeProgramming.MassStorage;
            _IWork = 2;
            _IWorkDisarmed = 1;
            _statePribor = 1;
            _queueTemp = new Queue();

            // The parameter has the same name as the inherited field, so the this. qualifier is
            // what makes the value reach the field; without it the parameter would simply be
            // assigned to itself and _countZone would keep its old value.
            this._countZone = _countZone;
            _idPribor = idPribor;
            _identifPribor = identifPribor;
            _arrNV = new List<NV>();
            _arrHoliday = new List<HolidayItem>();
            // Text forms for one zone, a few zones and many zones.
            _textZoneRR = new string[3] { "Зона", "Зона", "Зоны" };
        }
        /// <summary>
        /// Parameterless form, used where an empty instance is needed. The count field initializers
        /// still run, because C# runs them for every constructor, but nothing here creates _arrNV
        /// or _arrHoliday, and controlField calls _arrNV.Clear() without checking for null.
        /// </summary>
        public Cobalt()
        { 
        }

        /// <summary>
        /// Получает массив необходимых полей для конфигурации прибора
        /// </summary>
        public override void getArrField()
        {
            // Column definitions for the general, zone, key and state grids. Each entry carries a
            // field name string such as autoSet or IDExternal, and that string is what
            // getErrorControlField compares and what it passes on to controlField when it checks
            // that a value has been chosen.
            _arrFieldGen = new List<arrFieldObj>();
            // getErrorControlField walks every entry of this list except termo and IDExternal, so
            // each general field added here must yield a chosen entry through controlField, or a
            // save reports an error for it.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "autoSet", "Автовозврат для охранных зон", "100", " При установке данной опции, если через 3 минуты после нарушения ШС восстановился, происходит возврат ШС в режим охраны. При этом линия ПЦН восстанавливается, а остальные встроенные и внешние оповещатели остаются в режиме тревоги."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "modePcn", "Управление реле с пульта оператора", "100", "Опция,позволяющая разрешить управление реле с пульта оператора."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "unknownKey", "Отправлять событие Неизвестный ключ", "100", "Разрешает или запрещает отправку извещения 'Неизвестный ключ'."));
            
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "IWork", "Интервал тестовых сообщений", "100", "Данный параметр указывает, с какой периодичностью прибор должен отправлять тестовые сообщения на пульт. \nОтправку тестовых сообщений можно отключить. \nПо этим интервалам система определяет наличие связи с прибором."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "IWorkDisarmed", "Всегда отправлять тестовые извещения", "100", "Если опция установлена, прибор отправляет тестовые извещения даже если все зоны снят с охраны."));
            
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "IDExternal", "Идентификатор прибора (IDExternal)", "100", "Идентификатор прибора, используемый при ретрансляции событий из Лавины во внешние системы по \nпротоколу Surgard (ContactID). Должен быть уникальным в пределах всей базы данных."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "nummObj", "Номер объекта", "100", "Указывается объект, на котором размещен центральный блок (из числа объектов, связанных с разделами прибора). \nИзвещения о техническом состоянии ЦБ, будут связаны с указанным объектом (например, при извещении о какой-либо \nнеисправности ЦБ прибора, этот объект в АРМ Оператора будет иметь красный шрифт). \nПо умолчанию, назначается объект, к которому привязывается первый раздел"));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "stateObj", "Статус прибора", "100", "Данная опция позволяет поставить на обслуживание или снять с обслуживания прибор \nв системе «Лавина». Если при добавлении или редактировании прибора выбрать \"Поставить на обслуживание\", \nто после добавления прибор автоматически встанет на охрану. \"Снять с обслуживания\" означает, \nчто прибор будет добавлен в систему, но не поставлен на охрану."));
            // Zone grid columns. Of these field names only typeZone, note, mode and dopMode have a
            // case in the controlField switch below; any choices for the others can only come from
            // GetParammSettings.getParamm.
            _arrFieldLine = new List<arrFieldObj>();
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.AllZone }), 0, "typeZone", "Тип", "130", "Указание, какого типа данная зона"));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.AllZone }), 0, "nameZone", "Описание", "100", "Текстовое описание зоны определённое пользователем. \nВ мониторинге используется для описания зоны."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.AllZone }), 0, "note", "Круглосуточность", "130", "Данная опция позволяет управлять круглосуточностью зоны. \nКруглосуточную зону можно снять с охраны либо поставить на охрану только кнопкой на приборе. \nНе круглосуточную зону можно снимать и ставить как кнопкой на приборе, так и ключом."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.AllZone }), 0, "mode", "Тактика", "130", "Данная опция позволяет задать поведение прибора при воздействиях на данный ШС. \nПодробнее об этом читайте в руководстве по эксплуатации на прибор или в справке."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 0, "dopMode", "Задержка", "130", "Данная опция позволяет ставить ШС на охрану в режиме \"закрытая дверь\" \nв течение указанного времени (3, 30, 60, 90 сек.) прибор будет фиксировать \nвосстановление ШС (закрытие двери) и ставить ШС на охрану. \nЭта опция полезна в тех случаях, когда постановка производится внутри периметра \nохраняемой этой зоной территории."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 0, "tihTr", "Тихая тревога", "130", "При возникновении тревожных событий по данному ШС блокируется вывод сигнала тревоги на лампу и сирену прибора."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 0, "zadSirVh", "Задержка сирены на вход", "80", "Если опция установлена, то при нарушении данного охранного ШС сирена \nвключается с задержкой. Время задержки составляет 15 сек."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 0, "zadIzvSir", "Задержка извещения по задержке сирены", "80", "Если опция установлена, а также включена опция \"Задержка сирены\", то при нарушении охранного ШС \nизвещение отправляется с задержкой 15 секунд. Если в течение 15 сек. произошло снятие ШС с охраны, \nто извещение \"Тревога\" на пульт не отправляется, а отправляется \"Снят с охраны\""));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 2, "callNarad", "Вызов наряда при срабатывании", "130", "Если опция установлена, при срабатывании ШС будет сгенерировано событие \n'Вызов наряда' (после события 'Тревога')"));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone, typeZonePribor.SecuryZone }), 2, "areaRoom", "Площадь покрытия, кв.м.", "130", "Площадь покрытия шлейфа сигнализации, кв.м."));
            _arrFieldLine.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.SecuryZone }), 0, "dopSettCob", "Доп. параметры", "80", "Дополнительные настройки зоны"));

            // Key grid columns. getErrorControlField checks only the tma and tml columns, and only
            // for keys whose _tma is not -1.
            _arrFieldKey = new List<arrFieldObj>();
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 0, "del", "Удалить", "100", "Удаление выбранных ключей из прибора."));
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 0, "tmk", "Идентификатор", "200", "Уникальный код ключа."));
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 0, "tma", "Тип ключа", "200", "Назначение ключа в приборе."));
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 0, "tml", "Раздел", "200", "Раздел к которому прикреплен ключ, которым он управляет (только для ключей охраны)."));
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 0, "def", "Описание", "200", "Текстовое описание ключа в системе которое задает пользователь. \nПри описании ключа в мониторинге используется совместно с полем 'Владелец'."));
            _arrFieldKey.Add(new arrFieldObj((new typeZonePribor[] { typeZonePribor.FireZone }), 2, "owner", "Владелец", "200", "Владелец данного ключа (выбирается из справочника Персонала). \nПри описании ключа в мониторинге используется совместно с полем 'Описание'."));

            // State grid columns, built with the five-argument constructor, so unlike the other
            // lists they carry no help text.
            _arrFieldStateFailure = new List<arrFieldObj>();
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "V220V", "Сеть 220В.", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "ResPit", "Резервное питание", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "AB", "Напряжение АБ", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "CB", "Корпус ЦБ", "100"));
            _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.FireZone }, 0, "rele", "Реле", "100"));
        }
        /// <summary>
        /// Создает основные необходимые массивы для конфигурации прибора
        /// </summary>
        public override void _arrRaznoe()
        {
            // Recreates the dial rules and the phone list. loadListPhone then fills the phone list
            // from the database, so this step runs SQL queries and needs
            // DBConnectionManager.connIntegr to be usable.
            _arrRuleDial = new List<ruleDial>();
            _arrPhonePCN = new List<itemPhone>();

            loadListPhone();

            // Index 0 of _arrTermo is the only device that the conversions touch. Replacing this
            // list with an empty one, or dropping either bound, makes arrPriborInByteGen and
            // arrByteInPriborGen throw ArgumentOutOfRangeException.
            _arrTermo = new List<termoDevice>();
            _arrTermo.Add(new termoDevice(0, 1));
            // One sensor with a lower bound of -55 and an upper bound of 125, both with no event.
            // The read and write code uses exactly these two bounds.
            _arrTermo[0]._arrBound.Add(new termoBound((decimal)(-55), 0, enTemperatureSensor.NoEvent, 0, enTemperatureSensor.NoEvent));
            _arrTermo[0]._arrBound.Add(new termoBound(125, 0, enTemperatureSensor.NoEvent, 0, enTemperatureSensor.NoEvent));
        }
        /// <summary>
        /// Создает прошитку на Охранные зоны и прочее(ШС)
        /// </summary>
        public override void createArrLine()
        {
            // A new list on every call, so earlier zone settings are discarded; convertArrInField
            // depends on this to decode into clean defaults. That method reads and writes zones 0
            // to 4 and touches index 3 again, so _countZone must be at least 5.
            _arrLineIN = new List<LinesIN>();
            // Zone index 4 is fixed as the round-the-clock fire zone in partition 5, and index 5
            // as the temperature zone in partition 6. All other zones are guard zones.
            for (int i = 0; i < _countZone; i++)
            {
                _arrLineIN.Add(new LinesIN(i));
                if (i == 4)//АК
                {
                    _arrLineIN[i]._notm = 1;
                    _arrLineIN[i]._typeLine = typeZonePribor.FireZone;
                    _arrLineIN[i]._mode = 2;
                    _arrLineIN[i]._delSet = 0;
                    _arrLineIN[i]._silent = 0;
                    _arrLineIN[i]._partition = 5;
                }
                else
                {
                    if (i == 5)
                    {
                        _arrLineIN[i]._typeLine = typeZonePribor.TemperatureZone;
                        _arrLineIN[i]._mode = 0;
                        _arrLineIN[i]._delSet = 0;
                        _arrLineIN[i]._notm = 1;
                        _arrLineIN[i]._silent = 1;
                        _arrLineIN[i]._partition = 6;
                    }
                    else
                    {
                        // Guard zones set neither _notm nor _partition here, so they keep whatever
                        // values the LinesIN constructor gives them.
                        _arrLineIN[i]._typeLine = typeZonePribor.SecuryZone;
                        _arrLineIN[i]._mode = 2;
                        _arrLineIN[i]._delSet = 0;
                        _arrLineIN[i]._silent = 0;
                    }
                }
                // Both siren delay flags are cleared for every zone, whatever its type, after the
                // type-specific settings above.
                _arrLineIN[i]._delSir = 0;
                _arrLineIN[i]._delSirZv = 0;
            }
        }
        /// <summary>
        /// Создает прошитку на праздничные дни
        /// </summary>
        public override void createArrHoliday()
        {
            // The holiday list is replaced rather than appended to, and holds 32 entries numbered
            // 1 to 32, not from 0.
            _arrHoliday = new List<HolidayItem>();
            for (int i = 1; i <= 32; i++)
            {
                _arrHoliday.Add(new HolidayItem(i));
            }
        }
        /// <summary>
        /// Создает прошитку на Разделы
        /// </summary>
        public override void createArrPartition()
        {
            // One partition per zone, all unbound (object 0, number 0) and with remote mode 0,
            // which is the first entry controlField offers under modeRemovePart. With _countZone 6
            // this gives six partitions.
            _arrPartition = new List<Partition>();
            for (int i = 0; i < _countZone; i++)
            {
                _arrPartition.Add(new Partition(i));
                _arrPartition[i]._idObject = 0;
                _arrPartition[i]._nummObject = 0;
                _arrPartition[i]._modeRemotePart = 0;
            }
        }
        /// <summary>
        /// Создает прошитку на Ключи
        /// </summary>
        public override void createArrKey(int countKey1)
        {
            // The argument is ignored; the count always comes from the class field: 32 keys, 10
            // devices, 16 users, 10 schedules.
            base.createArrKey(countKey);
        }
        /// <summary>
        /// Создает прошитку на Радиоустройства
        /// </summary>
        public override void createArrRR(int countRR1)
        {
            base.createArrRR(countRR);
        }
        /// <summary>
        /// Создает шивку на модемы
        /// </summary>
        public override void createArrModem()
        {
            // A single modem at index 0. convertArrInField and convertFieldInByte only use
            // _arrModem[0], and kommWriteDB looks up the GPRS address through index 0 as well.
            _arrModem = new List<Modem>();
            
            // The masks set next give channels 0 and 1 and interfaces 2, 3, 6 and 7 the value 1,
            // and every other element 0. The ModemV6Lav constructor must leave the arrays with at
            // least 4 and 8 elements, or these assignments throw.
            _arrModem.Add(new ModemV6Lav(1));
            ((ModemV6Lav)_arrModem[0])._kommGEMaskChannel[0] =  1;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskChannel[1] =  1;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskChannel[2] =  0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskChannel[3] = 0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[0] = 0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[1] = 0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[2] = 1;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[3] = 1;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[4] = 0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[5] = 0;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[6] = 1;
            ((ModemV6Lav)_arrModem[0])._kommGEMaskInterfice[7] = 1;
        }
        /// <summary>
        /// Создает шивку на Пользователей
        /// </summary>
        public override void createArrUsers(int countUser1)
        {
            base.createArrUsers(countUser);
        }
        /// <summary>
        /// Создает таблицу журнала
        /// </summary>
        public override void createArrJournal()
        {
            // The journal list starts empty on every call, so the rebuild in convertArrInField
            // drops any journal entries the object held before.
            _arrJournal = new List<JournalItem>();
        }
        /// <summary>
        /// Создает список расписан
        /// </summary>
        public override void createArrSchedule(int countSchedule1)
        {
            base.createArrSchedule(countSchedule) ;
        }
        /// <summary>
        /// Создает список типов устройств
        /// </summary>
        public override void createArrTypeDevice()
        {
            // Type codes and display names of the radio devices. createWizardSchedule filters
            // _arrRR by the device type codes 12, 13, 14 and 16 and by _action, not by this list.
            _arrTypeDevice = new List<TypeDevice>();
            _arrTypeDevice.Add(new TypeDevice(2, "Брелок однокнопочный", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(3, "Призма-Р2", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(4, "Рапид-S", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(5, "Полюс-S", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(6, "Брелок трехкнопочный", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(8, "Сонар-Р2", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(9, "Дип - S", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(12, "Аква - S", 2, 0));
            _arrTypeDevice.Add(new TypeDevice(13, "Термо - S", 2, 1));
        }
        /// <summary>
        /// Создает список типов событий для расписании
        /// </summary>
        public override void createArrTypeEvent()
        {
            // Event types for the wizard. createWizardSchedule turns all eleven into arrQeustion
            // and keeps only those whose _typeDevice is 0 or 1 for arrQeustionP. Code 7 is not in
            // the list, so the codes are not contiguous. This list must exist before
            // createWizardSchedule runs, and convertArrInField calls them in that order.
            _arrTypeEvent = new List<TypeDevice>();
            _arrTypeEvent.Add(new TypeDevice(0, "Снят", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(1, "Норма (постановка)", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(2, "Тих. тревога", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(3, "Тревога", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(4, "Внимание", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(5, "Пожар", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(6, "Неисправность", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(8, "Протечка", 2, 0));
            _arrTypeEvent.Add(new TypeDevice(9, "Превышение температурного порога", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(10, "Понижение температуры", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(11, "Сработка ЛК", 2, 1));
        }
        /// <summary>
        /// Создание массивов для визарда
        /// </summary>
        public override void createWizardSchedule()
        {
            //Создаем список расписании для мастера
            _listModeSchedule = new List<TypeSchedule>();
            // Each mode's key string (the second argument, or the fourth for the energy mode)
            // reappears as the first argument of that mode's StepSchedule entries further down,
            // which is how the two lists line up. The number after the strings runs from 1 to 11.
            _listModeSchedule.Add(new TypeSchedule("Управление обогревом (отоплением) по температуре", "HeaterControl", "", "", 1, 1, false, true, false, true, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Включение теплого пола", "EnterWarmFloor", "", "", 2, 1, false, true, false, false, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Контроль водопротечек", "ControlLeakWater", "", "", 3, 1, true, false, false, false, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Периодическое ТО водяных клапанов", "TOWaterValve", "", "", 4, 1, true, false, false, false, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Частичное отключение энергии при выходе из дома", "", "", "OffEnergiOutHouse", 5, 1, false, false, false, true, true, false, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Перекрытие воды при выходе из дома", "CloseWaterOffHouse", "", "", 6, 1, false, true, false, true, true, false, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Аварийное освещение", "EmergencyLight", "", "", 7, 1, false, true, false, false, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Автоматизация охраны периметра", "AutomaticProtectionPerimeter", "", "", 8, 1, false, true, false, false, false, false, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Включение/Выключение устройства по событию", "OnOffDeviceEvent", "", "", 9, 1, false, false, false, true, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Удаление дыма через клапан", "RemoveSmokeThroughValve", "", "", 10, 1, false, false, false, true, true, true, 0, 0, 0, 0));
            _listModeSchedule.Add(new TypeSchedule("Активация огнезащитного клапана", "ActionFireResistantValve", "", "", 11, 1, false, false, false, true, true, true, 0, 0, 0, 0));


            // All event types as name and _typeDevice pairs. The list stays empty when
            // createArrTypeEvent has not run, because of the null check.
            List<NV> arrQeustion = new List<NV>();

            if (_arrTypeEvent != null)
            {
                foreach (TypeDevice item in _arrTypeEvent)
                {
                    arrQeustion.Add(NVFabric.CreateInt(item._nameDevice, item._typeDevice));
                }
            }


            List<NV> arrQeustionP = new List<NV>();

            if (_arrTypeEvent != null)
            {
                // List.FindAll returns an empty list, never null, when nothing matches, so the
                // loop then simply adds nothing.
                foreach (TypeDevice item in _arrTypeEvent.FindAll(delegate(TypeDevice td) { if (td._typeDevice == 0 || td._typeDevice == 1) { return true; } else return false; }))
                {
                    arrQeustionP.Add(NVFabric.CreateInt(item._nameDevice, item._typeDevice));
                }
            }
            
            List<NV> arrQeustionS = new List<NV>();


            arrQeustionS.Add(NVFabric.CreateInt("Выключить при снятии, включить при постановке", 0));
            arrQeustionS.Add(NVFabric.CreateInt("Включить при снятии, выключить при постановке", 1));


            // Radio devices of type 13, listed by name with their _nummLine as value. This list
            // feeds the controlled-device step of HeaterControl, whose help text asks for a single
            // sensor.
            List<NV> arrTermoRR = new List<NV>();

            if (_arrRR != null)
            {
                foreach (RR item in _arrRR.FindAll(delegate(RR rrr) { if (rrr._typeDevice == 13) { return true; } else return false; }))
                {
                    arrTermoRR.Add(NVFabric.CreateInt(item._nameDevice, item._nummLine));
                }
            }


            //Список реле на приборе
            List<NV> arrPribRelay = new List<NV>();

            // Type 12 devices, listed by name and _nummLine. They become the controlled-device
            // choices of ControlLeakWater.
            if (_arrRR != null)
            {
                foreach (RR item in _arrRR.FindAll(delegate(RR rrr) { if (rrr._typeDevice == 12) { return true; } else return false; }))
                {
                    arrPribRelay.Add(NVFabric.CreateInt(item._nameDevice, item._nummLine));
                }
            }


            List<NV> arrComboTemperature = new List<NV>();

            
            // The choices run from -55 to 124 °C; 125 is not offered, although the upper default
            // bound is 125.
            for (int i = -55; i < 125; i++)
            {
                // The loop yields 180 entries, from -55 up to 124, each labelled with its own
                // number as text and each given 20 as the third argument.
                arrComboTemperature.Add(NVFabric.CreateInt(i.ToString(), i, 20));
            }
            

            // Executing devices for heating: entries whose _action is 1 and whose _typeDevice is
            // not -1, the same -1 that the LineDevice write skips.
            List<NV> arrSetting
                = new List<NV>();

            if (_arrRR != null)
            {
                foreach (RR item in _arrRR.FindAll(delegate(RR rrr) { if (rrr._action == 1 && rrr._typeDevice != -1) { return true; } else return false; }))
                {
                    arrSetting.Add(NVFabric.CreateInt(item._nameDevice, item._nummLine));
                }
            }

            
            // Type 16 devices only. They are the executing choices for EnterWarmFloor,
            // ControlLeakWater and TOWaterValve.
            List<NV> arrPribRegister = new List<NV>();

            if (_arrRR != null)
            {
                foreach (RR item in _arrRR.FindAll(delegate(RR rrr) { if (rrr._typeDevice == 16 ) { return true; } else return false; }))
                {
                    arrPribRegister.Add(NVFabric.CreateInt(item._nameDevice, item._nummLine));
                }
            }

            // Three fixed valve types, values 0 to 2. They are shared by every step whose key is
            // typeValve and that asks for a valve type.
            List<NV> arrDataTypeValve = new List<NV>();
            arrDataTypeValve.Add(NVFabric.CreateInt("НС12В (12 вольт, max 470 mA)", 0));
            arrDataTypeValve.Add(NVFabric.CreateInt("НС220В (220 вольт)", 1));
            arrDataTypeValve.Add(NVFabric.CreateInt("Другой (БР-Р2 или Розетка-Р2 настраивается пользователем)", 2));

            //Список разделов прибора
            List<NV> arrPartition = new List<NV>();

            // _arrPartition must already exist here, because this loop has no null check, unlike
            // the _arrRR lists.
            foreach (Partition item in _arrPartition)
            {
                // One entry per partition in list order, labelled with _nummPart and using it as
                // value; with six partitions this gives six entries.
                arrPartition.Add(NVFabric.CreateInt("Раздел №" + item._nummPart, item._nummPart));
            }

            //Список Выходных реле у радиоустройств
            List<NV> arrDevReleNumRP = new List<NV>();

            if (_arrRR != null)
            {
                // Types 16 and 14, so this list holds every entry of arrPribRegister plus the type
                // 14 devices. It serves the executing step of the energy, water, lighting, event,
                // smoke and fire valve modes.
                foreach (RR item in _arrRR.FindAll(delegate(RR rrr) { if (rrr._typeDevice == 16 || rrr._typeDevice == 14) { return true; } else return false; }))
                {
                    arrDevReleNumRP.Add(NVFabric.CreateInt(item._nameDevice, item._nummLine));
                }
            }

            //Список типов контроля за разделом
            List<NV> arrTypeControlPart = new List<NV>();
            // Two choices, by radio device (0) or by partition (1), used only by the
            // OnOffDeviceEvent mode.
            arrTypeControlPart.Add(NVFabric.CreateInt("по радиоустройству", 0));
            arrTypeControlPart.Add(NVFabric.CreateInt("по разделу", 1));

            //Список типов задержек
            List<NV> arrTypeDelayVost = new List<NV>();
            // The value stored is the index in this list, not the delay itself. Example: choosing
            // the 10-second entry gives value 4, and the 8-hour entry gives 15.
            arrTypeDelayVost.Add(NVFabric.CreateInt("Без задержки", 0));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 1 сек.", 1));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 2 сек.", 2));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 3 сек.", 3));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 10 сек.", 4));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 30 сек.", 5));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 1 мин.", 6));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 2 мин.", 7));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 5 мин.", 8));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 10 мин.", 9));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 30 мин.", 10));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 1 ч.", 11));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 2 ч.", 12));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 4 ч.", 13));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 6 ч.", 14));
            arrTypeDelayVost.Add(NVFabric.CreateInt("Задержка 8 ч.", 15));

            // Same scheme with eight steps that double from 15 seconds: the 16-minute entry has
            // value 7.
            List<NV> arrTypeDelayControl = new List<NV>();
            arrTypeDelayControl.Add(NVFabric.CreateInt("Без задержки", 0));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 15 сек.", 1));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 30 сек.", 2));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 1 мин.", 3));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 2 мин.", 4));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 4 мин.", 5));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 8 мин.", 6));
            arrTypeDelayControl.Add(NVFabric.CreateInt("Задержка 16 мин.", 7));
            //Создаем массив элементов для шагов
            _arrStepSchedule = new List<StepSchedule>();//Режим Управление обогревом (отоплением) по температуре
            // Steps are added in display order. Every mode begins with a name step whose kind is
            // name, and most end with a DataTimeBox step for the time intervals.
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "listCBox", 1, arrTermoRR, "controlDevice", "Контролируемые радиоустройства", "Необходимо выбрать радиоустройство, которое будет контролировать температуру в помещении. Выбрать можно один датчик."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "ComboBox", 1, arrComboTemperature, "typeValve", "Выбор температуры поддержания", "Необходимо выбрать температуру котрую вы хотели бы поддерживать в помещении."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "listCBox", 1, arrSetting, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать обогрев помещения."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать обогрев помещения."));
            //Включение теплого пола
            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // EnterWarmFloor has no controlled-device step; it goes straight from the name to the
            // executing devices and the time intervals.
            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "listCBox", 1, arrPribRegister, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));
            //Контроль водопротечек
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // The leak mode takes its controlled device from arrPribRelay, the type 12 list, and
            // its executing devices from arrPribRegister.
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "listCBox", 0, arrPribRelay, "controlDevice", "Контролируемые радиоустройства", "Необходимо выбрать радиоустройство, которое обнаружит протечку воды в помещении. Выбрать можно один датчик."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "ComboBox", 1, arrDataTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "listCBox", 0, arrPribRegister, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));
            //Периодическое ТО водяных клапанов
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "ComboBox", 1, arrDataTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "listCBox", 1, arrPribRegister, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));
            //Частичное отключение энергии при выходе из дома
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // The energy mode has no time interval step; it only chooses partitions and executing
            // devices.
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "listCBox", 1, arrPartition, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            //Перекрытие воды при выходе из дома
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "listCBox", 0, arrPartition, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "ComboBox", 1, arrDataTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            //Аварийное освещение
            _arrStepSchedule.Add(new StepSchedule("EmergencyLight", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("EmergencyLight", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            //Автоматизация охраны периметра
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // Perimeter automation offers only arrQeustionP, the events whose _typeDevice is 0 or
            // 1.
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "listCBox", 0, arrPartition, "ispPart", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "listCBox", 1, arrQeustionP, "event", "События", "Необходимо выбрать событие по которому произойдет реакция."));
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));
            //Включение/Выключение устройства по событию
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // OnOffDeviceEvent has seven steps, more than any other mode: name, event, control
            // type, partitions, executing devices and two delay choices.
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 1, arrQeustion, "event", "События", "Необходимо выбрать событие по которому произойдет реакция."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, arrTypeControlPart, "typeValve", "Контролировать события", "Необходимо выбрать, что контролировать, события по разделу или события по радиоустройству."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 0, arrPartition, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, arrTypeDelayVost, "typeDelayVost", "Задержка управления", "Необходимо выбрать задержку управления."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, arrTypeDelayControl, "typeDelayControl", "Задержка восстановления в исходное состояние", "Необходимо выбрать задержку восстановления в исходное состояние."));
            //Удаление дыма через клапан
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // The smoke and fire valve modes put the partition list under the controlDevice key,
            // while the water and energy modes use controlPart for the same list.
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "listCBox", 0, arrPartition, "controlDevice", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "ComboBox", 1, arrDataTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            //Активация огнезащитного клапана
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "listCBox", 0, arrPartition, "controlDevice", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "ComboBox", 1, arrDataTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "listCBox", 1, arrDevReleNumRP, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
        }
        /// <summary>
        /// Создает список типа ключа
        /// </summary>
        public override void createArrTypeKey()
        {
            // Key function codes grouped by tens: 11 to 13, 21 to 23, 31 to 33, then 41, 51, 61
            // and 71 to 73. They are a separate set from the _tma values 1, 126, 1002 and 1126
            // that controlField offers for the key grid.
            _arrTypeKey = new List<TypeDevice>();
            _arrTypeKey.Add(new TypeDevice(0, "отключена в данной конфигурации", 0, 0));
            _arrTypeKey.Add(new TypeDevice(1, "запрос баланса ", 0, 0));
            _arrTypeKey.Add(new TypeDevice(11, "постановка-снятие 1 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(12, "постановка-снятие 2 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(13, "постановка-снятие 3 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(21, "постановка 1 зоны", 2, 0));
            _arrTypeKey.Add(new TypeDevice(22, "постановка 2 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(23, "постановка 3 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(31, "снятие 1 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(32, "снятие 2 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(33, "снятие 3 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(41, "вкл-выкл реле 1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(51, "вкл реле 1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(61, "выкл реле 1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(71, "тревожная кнопка зона1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(72, "тревожная кнопка зона2", 2, 1));
            _arrTypeKey.Add(new TypeDevice(73, "тревожная кнопка зона3", 2, 1));
        }
        /// <summary>
        /// fillQueue picks the entry whose value is 0 from whatever list it receives, so this
        /// single group with value 0 is the one that switches the general read and write on or off.
        /// </summary>
        public override List<NV> createListPartArray()
        {
            //Список режимов считывания для приборов с большим кол-вом разделов
            return new List<NV> { NVFabric.CreateInt("Основные", 0, 1) };
        }
        /// <summary>
        /// Создает массив для кнопок меню конфигуратора
        /// </summary>
        public override void createButtons()
        {
            // Seven link labels with empty text and height 27, told apart only by the name stored
            // in their tag. enabledButtonMenu finds six of them by that name; the seventh, ws, is
            // changed only by the loop that hides every button.
            _arrButtons = new List<LinkLabel>();
            LinkLabel linkPribor = new LinkLabel();
            linkPribor.Text = "";
            linkPribor.Tag = new NN("pr",  ""); linkPribor.Height = 27;
            _arrButtons.Add(linkPribor);
            LinkLabel linkZone = new LinkLabel();
            linkZone.Text = "";
            linkZone.Tag = new NN("zn", ""); 
            linkZone.Height = 27;
            _arrButtons.Add(linkZone);
            LinkLabel linkKey = new LinkLabel();
            linkKey.Text = "";
            linkKey.Tag = new NN("ky",  ""); linkKey.Height = 27;
            _arrButtons.Add(linkKey);
            LinkLabel linkPartition = new LinkLabel();
            linkPartition.Text = "";
            linkPartition.Tag = new NN("pt", ""); linkPartition.Height = 27;
            _arrButtons.Add(linkPartition);
            LinkLabel linkKomm = new LinkLabel();
            linkKomm.Text = "";
            linkKomm.Tag = new NN("kmGE", ""); linkKomm.Height = 27;
            _arrButtons.Add(linkKomm);
            LinkLabel linkState = new LinkLabel();
            linkState.Text = "";
            linkState.Tag = new NN("st", ""); linkState.Height = 27;
            _arrButtons.Add(linkState);
            LinkLabel linkConnect = new LinkLabel();
            linkConnect.Text = "";
            linkConnect.Tag = new NN("ws", ""); linkConnect.Height = 27;
            _arrButtons.Add(linkConnect);

        }
        /// <summary>
        /// Разрешает или запрещает кнопки меню для конфигуратора
        /// </summary>
        public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {

            // Each button is found by the tag name set in createButtons; a missing one would make
            // the code below throw a NullReferenceException.
            LinkLabel linkPribor = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "pr"; });
            LinkLabel linkZone = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "zn"; });
            LinkLabel linkKey = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "ky"; });
            LinkLabel linkPartition = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "pt"; });
            LinkLabel linkKomm = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "kmGE"; });
            LinkLabel linkState = _arrButtons.Find(delegate(LinkLabel b) { return ((NN)b.Tag).name == "st"; });

            // Visibility is settled in two stages: first by connection, auto-update and read
            // state, then the newConfig block further down, which can override everything decided
            // here.
            if (MetaDataProgramm.isConnect)
            {
                // Any auto-update state other than notStart hides all six sections, including the
                // state section.
                if (AutoUpdate == isAutoUpdate.notStart)
                {
                    // Before a configuration has been read from the panel, only the state section
                    // is offered.
                    if (MetaDataProgramm.isReadConf)
                    {
                        linkPribor.Visible = true;
                        linkZone.Visible = true;
                        linkKey.Visible = true;
                        linkPartition.Visible = true;
                        linkKomm.Visible = true;

                        if (MetaDataProgramm.isConnect)
                            linkState.Visible = true;
                        else
                            linkState.Visible = false;
                    }
                    else
                    {
                        linkPribor.Visible = false;
                        linkZone.Visible = false;
                        linkKey.Visible = false;
                        linkPartition.Visible = false;
                        linkKomm.Visible = false;


                        linkState.Visible = true;
                    }
                }
                else
                {
                    linkPribor.Visible = false;
                    linkZone.Visible = false;
                    linkKey.Visible = false;
                    linkPartition.Visible = false;
                    linkKomm.Visible = false;

                    linkState.Visible = false;
                }
            }
            else
            {
                // Offline, sections appear only for a new configuration. The state link set hidden
                // here ends up visible anyway, because the newConfig block below shows it.
                if (MetaDataProgramm.newConfig)
                {
                    linkPribor.Visible = true;
                    linkZone.Visible = true;
                    linkKey.Visible = true;
                    linkPartition.Visible = true;
                    linkKomm.Visible = true;

                    linkState.Visible = false;

                }
                else
                {
                    // Offline with no new configuration, every label in the list is hidden,
                    // including ws, which none of the other branches touch.
                    foreach (LinkLabel item in _arrButtons)
                    {
                        item.Visible = false;
                    }
                }
            }

            // In a new configuration every section is shown, whatever the connection checks above
            // decided.
            if (MetaDataProgramm.newConfig)
            {
                linkPribor.Visible = true;
                linkZone.Visible = true;
                linkKey.Visible = true;
                linkPartition.Visible = true;
                linkKomm.Visible = true;

                linkState.Visible = true;
            }

            // name2 holds a style key: the Curr variant goes to the section whose word appears in
            // nameForm. IndexOf(string) compares case- and culture-sensitively, and a form name
            // containing several of these words marks several buttons as current at once.
            if (nameForm.IndexOf("Pribor") == -1)
            {
                ((NN)linkPribor.Tag).name2 = "priborButton";
            }
            else
            {
                ((NN)linkPribor.Tag).name2 = "priborButtonCurr";
            }

            if (nameForm.IndexOf("Zone") == -1)
            {
                ((NN)linkZone.Tag).name2 = "zoneButton";
            }
            else
            {
                ((NN)linkZone.Tag).name2 = "zoneButtonCurr";
            }

            if (nameForm.IndexOf("Key") == -1)
            {
                ((NN)linkKey.Tag).name2 = "keyButton";
            }
            else
            {
                ((NN)linkKey.Tag).name2 = "keyButtonCurr";
            }

            if (nameForm.IndexOf("Partition") == -1)
            {
                ((NN)linkPartition.Tag).name2 = "partitionButton";
            }
            else
            {
                ((NN)linkPartition.Tag).name2 = "partitionButtonCurr";
            }

            // The normal style key of this section is kommButtonGE, while its current key is
            // kommButtonCurr without the GE ending.
            if (nameForm.IndexOf("Komm") == -1)
            {
                ((NN)linkKomm.Tag).name2 = "kommButtonGE";
            }
            else
            {
                ((NN)linkKomm.Tag).name2 = "kommButtonCurr";
            }

            if (nameForm.IndexOf("State") == -1)
            {
                ((NN)linkState.Tag).name2 = "stateButton";
            }
            else
            {
                ((NN)linkState.Tag).name2 = "stateButtonCurr";
            }

            // The buttons are changed in place; the returned list is always empty.
            return new List<LinkLabel>();
        }
        /// <summary>
        /// Создает пустой массив пакета
        /// </summary>
        public override byte[] createArrByteForPocketsWrite()
        {
            // Every write packet is 23 bytes: a length byte, fixed header bytes, block number in
            // bytes 4..5, 16 data bytes from 6, and a checksum in the last byte. Callers must fill
            // the checksum last.
            byte[] b = new byte[23];

            b[0] = (byte)(23);
            // Byte 2 is 44 in write packets, 61 in read packets and 63 in the hand-built command
            // packets further down; bytes 3 to 5 start at zero for the caller to fill.
            b[1] = 255;
            b[2] = 44;
            b[3] = 0;
            b[4] = 0;
            b[5] = 0;

            return b;
        }
        public override byte[] createArrByteForPocketsRead()
        {
            // A read packet is 7 bytes, with the block number in bytes 4..5 and the checksum last.
            byte[] b = new byte[7];

            // A read request carries only the header and the block number; the caller sets byte 5,
            // or bytes 4 and 5 for numbers above 255, and then the checksum in byte 6.
            b[0] = (byte)(7);
            b[1] = 255;
            b[2] = 61;
            b[3] = 0;
            b[4] = 0;
            return b;
        }
        /// <summary>
        /// Empty override: calling it on this panel has no effect.
        /// </summary>
        public override void connectPock()
        {
        }
        /// <summary>
        /// Заполняет очередь
        /// </summary>
        /// <param name="action">Тип операции выполнения</param>
        /// <param name="pocketNull">В каком режиме должен работать прибор</param>
        public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
        {
            // Only the NV with value 0 (the "Basic" read group) decides whether the general
            // parameters are written or read; with its select not 1, nothing is queued. The date
            // and journal actions ignore it.
            List<NV> arrP = listPart.FindAll(delegate(NV nv) { if (nv.value == 0) { return true; } else return false; });

            // Action strings that match no case fall through the switch and queue nothing. If the
            // list holds several entries with value 0, only the first one is consulted.
            switch (action)
            {
                case "write":
                    {
                        if (arrP != null && arrP.Count > 0 && arrP[0].select == 1)
                        {
                            // Only the general blocks are queued here. Zones, keys, names and
                            // schedules have their own viewAction cases, which this method never
                            // reaches, and no Begin or End packet is added around them.
                            fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                        }
                        break;
                    }
                case "writeDateTime":
                    {
                        fillQueueWriteEntity("writeDateTime", pocketNull, dataSettings);
                        break;
                    }
                case "read":
                    {
                        if (arrP != null && arrP.Count > 0 && arrP[0].select == 1)
                        {
                            fillQueueReadEntity("genParamm");
                        }
                        break;
                    }
                case "readJournalLastEvent":
                    {
                        // Queues the single 8-byte request built by the LastPocketsJournal case of
                        // fillQueueReadEntity.
                        fillQueueReadEntity("LastPocketsJournal");
                        break;
                    }
            }

        }
        /// <summary>
        /// Заполняет очередь на запись
        /// </summary>
        /// <param name="viewAction">Вид очереди</param>
        /// <param name="pocketNull">В каком режиме должен работать прибор</param>
        public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            // Shared by every case that copies from dataSettings. Each copies 16 bytes from (block
            // - 1) * 16, so the block number doubles as the data address in 16-byte units.
            int indexArray = 0;

            switch (viewAction)
            {
                case "Begin":
                    {
                        // Begin is one packet with block 0. Byte 6 stays 0, and bytes 7 and 8
                        // carry the first two bytes of pocketNull.
                        byte[] byteArr = createArrByteForPocketsWrite();

                        // Bytes 7 and 8 are copied from pocketNull, which must hold at least two
                        // bytes.
                        byteArr[7] = pocketNull[0];
                        byteArr[8] = pocketNull[1];
                        
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "genParamm":
                    {
                        // Blocks 1..51 and 60..67 copy 16 bytes each from (n-1)*16, so
                        // dataSettings needs at least 67*16 = 1072 bytes. Blocks 52..59 are never
                        // sent.
                        for (int packetIndex = 1; packetIndex <= 51; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            // Every block number in these loops is at most 255, so the byte cast
                            // keeps it whole and byte 4 stays 0.
                            byteArr[5] = (byte)(packetIndex);

                            // Example: block 3 sends bytes 32..47 of dataSettings in packet bytes
                            // 6..21.
                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        // Example: block 60 copies from offset 944, and block 67 from 1056.
                        for (int packetIndex = 60; packetIndex <= 67; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byteArr[5] = (byte)(packetIndex);

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "LineParamm":
                    {
                        // Ten blocks from 193 to 202 read dataSettings from 3072 to 3231, so the
                        // array must hold at least 3232 bytes here.
                        for (int packetIndex = 193; packetIndex <= 202; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byteArr[5] = (byte)(packetIndex);

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        break;
                    }

                case "KeyParamm":
                    {
                        // Eighty blocks, 65 to 144, copy from 1024 up to 2303; dataSettings needs
                        // at least 2304 bytes.
                        for (int packetIndex = 65; packetIndex <= 144; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byteArr[5] = (byte)(packetIndex);

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        break;
                    }
                case "KommGSMParamm1":
                    {
                        // Nothing is queued unless the first channel is named GT. An empty
                        // _listKomm makes the index throw ArgumentOutOfRangeException before that
                        // test.
                        if (_listKomm[0].name == "GT")
                        {
                            for (int packetIndex = 1; packetIndex <= 54; packetIndex++)
                            {
                                byte[] byteArr = createArrByteForPocketsWrite();
                                byteArr[5] = (byte)packetIndex;

                                indexArray = ((packetIndex - 1) * 16);

                                Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                                byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                                MetaDataProgramm.wp.AddPocketWrite(byteArr);
                            }
                        }

                        break;
                    }
                case "NameZone":
                    {
                        // Packet numbers above 255 do not fit in byte 5, so they go big-endian
                        // into bytes 4..5. Example: 1025 = 0x0401 gives bytes 04 01. The data
                        // offset is (n-1)*16, here 16384, so dataSettings must be at least 1064*16
                        // bytes.
                        for (int packetIndex = 1025; packetIndex <= 1064; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            // The cast to short keeps the number intact, because every block
                            // number in these cases is far below 32768.
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "NameRazdel":
                    {
                        // Forty blocks, 1065 to 1104, read offsets 17024 to 17663; the array needs
                        // at least 17664 bytes.
                        for (int packetIndex = 1065; packetIndex <= 1104; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "NameKey":
                    {
                        // Eighty blocks, 1105 to 1184, read offsets 17664 to 18943, directly after
                        // the partition names.
                        for (int packetIndex = 1105; packetIndex <= 1184; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "LineDevice":
                    {
                        // A null _arrRR throws here. Example: a device at address 3 goes to block
                        // 148, sent as 00 94. Its _setting array must hold at least 6 bytes or
                        // Array.Copy throws.
                        foreach (RR rr in _arrRR)
                        {
                            if (rr._typeDevice != -1)
                            {
                                // Each device goes to block 145 plus its address. Its 6 setting
                                // bytes go to bytes 16..21, and the rest of the payload stays
                                // zero.
                                int packetIndex = 145 + rr._addressDevice;
                                byte[] byteArr = createArrByteForPocketsWrite();
                                byte[] byteNummPacket = new byte[2];
                                byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                                Array.Reverse(byteNummPacket);
                                byteArr[4] = byteNummPacket[0];
                                byteArr[5] = byteNummPacket[1];

                                Array.Copy(rr._setting, 0, byteArr, 16, 6);

                                byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                                MetaDataProgramm.wp.AddPocketWrite(byteArr);
                            }
                        }
                        break;
                    }
                case "Schedule":
                    {
                        // Thirty-six blocks, 1185 to 1220, read offsets 18944 to 19519; the array
                        // needs at least 19520 bytes.
                        for (int packetIndex = 1185; packetIndex <= 1220; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "nameSchedule":
                    {
                        // Twenty blocks, 1004 to 1023, read offsets 16048 to 16367. Block 1024
                        // lies between these and the zone names, and no case here sends it.
                        for (int packetIndex = 1004; packetIndex <= 1023; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "ScheduleDay":
                    {
                        // Six blocks, 1251 to 1256, read offsets 20000 to 20095. This is the
                        // highest range, so dataSettings needs 20096 bytes whenever ScheduleDay is
                        // queued.
                        for (int packetIndex = 1251; packetIndex <= 1256; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsWrite();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            indexArray = ((packetIndex - 1) * 16);

                            Array.Copy(dataSettings, indexArray, byteArr, 6, 16);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "End":
                    {   
                       
                        // Two closing commands, 1 and then 3, are queued in this order; the short
                        // sleep runs after both are queued.
                        byte[] byteArr = createArrByteForPocketsWrite();
                        // Both closing packets use block 0 like Begin and differ only in byte 6.
                        // Thread.Sleep blocks the calling thread for half a second after they are
                        // handed over.
                        byteArr[5] = 0;
                        byteArr[6] = 1;
                        
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);

                        byteArr = createArrByteForPocketsWrite();
                        byteArr[5] = 0;
                        byteArr[6] = 3;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        System.Threading.Thread.Sleep(500);
                        break;
                    }

                case "SettingDevice":
                    {

                        // Block 55 with a sub-command in byte 8: 5 here, 1 for stateAddDevice, 2
                        // for EndDevice, 3 for delete, 4 for reset, and 6 and 7 for the write mode
                        // pair. The add packet from fillQueueWriteEntityAddDev also uses block 55
                        // but leaves byte 8 at 0.
                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 5;

                        // These three values are cast to byte, so only their low 8 bits reach
                        // bytes 19 to 21.
                        byteArr[19] = (byte)_litera;
                        byteArr[20] = (byte)_z;
                        byteArr[21] = (byte)_p;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "stateAddDevice":
                    {

                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 1;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "EndDevice":
                    {

                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 2;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "modeWriteRR":
                    {

                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 6;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "modeNoWriteRR":
                    {

                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 7;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "DelDevice":
                    {
                        // Builds the same packet as fillQueueWriteEntityDelDev, but takes the
                        // device number from _waitNumberDevice instead of an argument.
                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 3;

                        byte[] nulArr = new byte[13];
                        Func.fillArrayByte(nulArr, 0xff);

                        // Thirteen bytes copied at offset 9 end exactly at byte 21, so the
                        // checksum byte at 22 is not touched.
                        Array.Copy(nulArr, 0, byteArr, 9, nulArr.Length);

                        byteArr[9] = (byte)_waitNumberDevice;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }

                case "resetDevice":
                    {
                        // The same packet as fillQueueWriteEntityResetDev: sub-command 4, with the
                        // device number in byte 21.
                        byte[] byteArr = createArrByteForPocketsWrite();

                        byteArr[5] = 55;
                        byteArr[6] = 0;
                        byteArr[8] = 4;
                        byteArr[21] = (byte)_waitNumberDevice;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "clearJournal":
                    {
                        // A 13-byte command, not built from the 23-byte template: byte 2 is 63 and
                        // code 22 goes in byte 5, while bytes 3, 4 and 6 to 11 stay zero before
                        // the checksum at 12.
                        byte[] byteArr = new byte[13];

                        byteArr[0] = (byte)(13);
                        byteArr[1] = 255;
                        byteArr[2] = 63;

                        byteArr[5] = 22;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
            }

        }
        /// <summary>
        /// Заполняет очередь на чтение
        /// </summary>
        /// <param name="viewAction">Вид очереди</param>
        public override void fillQueueReadEntity(string viewAction)
        {
            // Read requests reuse the block ranges of the matching write cases. Unknown names, and
            // the Journal and getLeftBorderJournal cases, queue nothing.
            switch (viewAction)
            {
                case "genParamm":
                    {
                        // Same two ranges as the genParamm write, 1 to 51 and 60 to 67, so blocks
                        // 52 to 59 are not requested either.
                        for (int packetIndex = 1; packetIndex <= 51; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        for (int packetIndex = 60; packetIndex <= 67; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "LineParamm":
                    {
                        for (int packetIndex = 193; packetIndex <= 202; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        break;
                    }

                case "KeyParamm":
                    {
                        for (int packetIndex = 65; packetIndex <= 144; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        break;
                    }
                case "Device":
                    {
                        // Forty blocks, 145 to 184, which covers the blocks LineDevice writes for
                        // device addresses 0 to 39.
                        for (int packetIndex = 145; packetIndex <= 184; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }

                        break;
                    }
                case "KommGSMParamm1":
                    {
                        // Unlike the write case, the read does not test whether the first channel
                        // is GT.
                        for (int packetIndex = 1; packetIndex <= 54; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "KommGSMParamm2":
                    {
                        // Requests only the tail, 28 to 54, of the range that KommGSMParamm1
                        // reads.
                        for (int packetIndex = 28; packetIndex <= 54; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);
                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "NameZone":
                    {
                        for (int packetIndex = 1025; packetIndex <= 1064; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "NameRazdel":
                    {
                        for (int packetIndex = 1065; packetIndex <= 1104; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }

                case "NameKey":
                    {
                        for (int packetIndex = 1105; packetIndex <= 1184; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "Schedule":
                    {
                        for (int packetIndex = 1185; packetIndex <= 1220; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "nameSchedule":
                    {
                        for (int packetIndex = 1004; packetIndex <= 1023; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "ScheduleDay":
                    {
                        for (int packetIndex = 1251; packetIndex <= 1256; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byte[] byteNummPacket = new byte[2];
                            byteNummPacket = BitConverter.GetBytes((short)packetIndex);
                            Array.Reverse(byteNummPacket);
                            byteArr[4] = byteNummPacket[0];
                            byteArr[5] = byteNummPacket[1];

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "stateGenParamm":
                    {
                        byte[] byteArr = createArrByteForPocketsRead();
                        // One state block, 209, the only state read that needs a single packet.
                        byteArr[5] = 209;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "stateLineParamm":
                    {
                        // Five state blocks, 210 to 214.
                        for (int packetIndex = 210; packetIndex <= 214; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "stateKommGSMParamm":
                    {
                        // The hardware version decides which pair of state blocks is read:
                        // 250..251 when newer than the given version, 231..232 otherwise.
                        if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 49, 50) == "more")
                        {
                            for (int packetIndex = 250; packetIndex <= 251; packetIndex++)
                            {
                                byte[] byteArr = createArrByteForPocketsRead();
                                byteArr[5] = (byte)(packetIndex);

                                byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                                MetaDataProgramm.wp.AddPocketWrite(byteArr);
                            }
                        }
                        else
                        {
                            for (int packetIndex = 231; packetIndex <= 232; packetIndex++)
                            {
                                byte[] byteArr = createArrByteForPocketsRead();
                                byteArr[5] = (byte)(packetIndex);

                                byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                                MetaDataProgramm.wp.AddPocketWrite(byteArr);
                            }
                        }

                        break;
                    }
                case "stateLineRR":
                    {
                        // Twenty-three blocks, 218 to 240. This range includes 231 and 232, the
                        // pair that stateKommGSMParamm reads on older hardware.
                        for (int packetIndex = 218; packetIndex <= 240; packetIndex++)
                        {
                            byte[] byteArr = createArrByteForPocketsRead();
                            byteArr[5] = (byte)(packetIndex);

                            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                            MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        }
                        break;
                    }
                case "trainingDevice":
                    {
                        // A reset of the awaited device is queued before the read request of block
                        // 55.
                        fillQueueWriteEntityResetDev(_waitNumberDevice);

                        // The reset is a 23-byte write packet and this read of block 55 a 7-byte
                        // one; both go to AddPocketWrite in that order.
                        byte[] byteArr = createArrByteForPocketsRead();
                        byteArr[5] = (byte)(55);

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);

                        break;
                    }
                case "clearBuffKey":
                    {
                        // clearBuffKey, addKey and findKey are seven-byte commands that differ
                        // only in byte 5 (47, 45 and 46) and carry no payload.
                        byte[] byteArr = new byte[7];
                        byteArr[0] = (byte)(7);
                        byteArr[1] = 255;
                        byteArr[2] = 63;
                        byteArr[5] = 47;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "addKey":
                    {
                        byte[] byteArr = new byte[7];
                        byteArr[0] = (byte)(7);
                        byteArr[1] = 255;
                        byteArr[2] = 63;
                        byteArr[5] = 45;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "findKey":
                    {
                        byte[] byteArr = new byte[7];
                        byteArr[0] = (byte)(7);
                        byteArr[1] = 255;
                        byteArr[2] = 63;
                        byteArr[5] = 46;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "Journal":
                    {
                        break;
                    }
                case "JournalIndex":
                    {
                        // Always asks for journal index 7000, sent little-endian in bytes 6..9.
                        int value = 7000;
                        // An 11-byte request: header, command 21 in byte 5, four index bytes at 6
                        // to 9 and the checksum at 10. Example: 7000 is 0x1B58 and goes out as 58
                        // 1B 00 00.
                        byte[] byteArr2 = new byte[11];
                        byteArr2[0] = (byte)(11);
                        byteArr2[1] = 255;
                        byteArr2[2] = 63;
                        byteArr2[5] = 21;

                        byte[] byteArr = new byte[4];
                        byteArr = BitConverter.GetBytes(value);

                        Array.Copy(byteArr, 0, byteArr2, 6, byteArr.Length);

                        byteArr2[byteArr2.Length - 1] = Func.calcCheckSumm(byteArr2);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr2);
                        break;

                    }
                case "LastPocketsJournal":
                    {
                        // An 8-byte command 38 whose byte 6 is set to 0 explicitly, followed by
                        // the checksum in byte 7.
                        byte[] byteArr = new byte[8];
                        byteArr[0] = (byte)(8);
                        byteArr[1] = 255;
                        byteArr[2] = 63;
                        byteArr[5] = 38;
                        byteArr[6] = 0;
                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
                case "getLeftBorderJournal":
                    {
                        break;
                    }
                case "getPassPanel":
                    {
                        // Another seven-byte command, code 56, with no payload.
                        byte[] byteArr = new byte[7];
                        byteArr[0] = (byte)(7);
                        byteArr[1] = 255;
                        byteArr[2] = 63;
                        byteArr[5] = 56;

                        byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
                        MetaDataProgramm.wp.AddPocketWrite(byteArr);
                        break;
                    }
            }
        }
        /// <summary>
        /// Ставит в очередь пакет добавления радиоустройства
        /// </summary>
        public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            // Add packet: block 55 with byte 8 left at 0, the device type in byte 13 and the zone
            // in byte 15. The type is cast to byte, so only its low 8 bits are sent.
            byte[] byteArr = createArrByteForPocketsWrite();

            byteArr[5] = 55;
            byteArr[6] = 0;
            byteArr[13] = (byte)typeDevice;

            if (typeDevice == 2)
            {
                byteArr[14] = 6;
            }
            else
            {
                // Without _settDev, six zero setting bytes are sent. Type 2 skips this and puts 6
                // in byte 14 instead.
                byte[] settDev = _settDev == null ? new byte[6] : _settDev._settDev;
                // When _settDev is set, its inner _settDev array must hold at least 6 bytes, or
                // Array.Copy throws.
                Array.Copy(settDev, 0, byteArr, 16, 6);
            }

            // Zone numbers 253..255 are sent as 0.
            switch (nummZone)
            {
                case 253:
                case 254:
                case 255:
                    {
                        byteArr[15] = 0;
                        break;
                    }
                default:
                    {
                        // A byte cast keeps only the low 8 bits, so a zone of 256 would be sent as
                        // 0. Example: type 10, zone 3 and typeBrelok 1 end up sending 0 in byte
                        // 15; with typeBrelok 4 they send 3.
                        byteArr[15] = (byte)nummZone;
                        break;
                    }
            }

            // For device type 10 the zone is cleared unless typeBrelok is 4, overriding the value
            // set above.
            if (typeDevice == 10 && typeBrelok != 4)
            {
                byteArr[15] = 0;
            }

            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
            MetaDataProgramm.wp.AddPocketWrite(byteArr);
        }
        /// <summary>
        /// Ставит в очередь пакет удаления радиоустройства
        /// </summary>
        public override void fillQueueWriteEntityDelDev(int nummZone)
        {
            // Block 55 with sub-command 3. Example: nummZone 7 gives bytes 9 to 21 of 07 followed
            // by twelve FF bytes.
            byte[] byteArr = createArrByteForPocketsWrite();

            byteArr[5] = 55;
            byteArr[6] = 0;
            byteArr[8] = 3;

            byte[] nulArr = new byte[13];
            // Bytes 9..21 are filled with 0xFF, and then byte 9 is set to the device number.
            Func.fillArrayByte(nulArr, 0xff);

            Array.Copy(nulArr, 0, byteArr, 9, nulArr.Length);

            byteArr[9] = (byte)nummZone;

            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
            MetaDataProgramm.wp.AddPocketWrite(byteArr);
        }
        /// <summary>
        /// Ставит в очередь пакет сброса радиоустройства
        /// </summary>
        public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
        {
            // Byte 21, the last payload byte, carries the device number; unlike the delete packet,
            // the rest of the payload stays zero.
            byte[] byteArr = createArrByteForPocketsWrite();

            byteArr[5] = 55;
            byteArr[6] = 0;
            byteArr[8] = 4;
            // The parameter is not used; the device number always comes from _waitNumberDevice.
            byteArr[21] = (byte)_waitNumberDevice;
            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
            MetaDataProgramm.wp.AddPocketWrite(byteArr);
        }
        /// <summary>
        /// Ставит в очередь пакет записи даты и времени
        /// </summary>
        public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
        {
            // A 14-byte packet with command 18: four time bytes at 6 to 9, bytes 10 to 12 left at
            // zero, and the checksum at 13.
            byte[] byteArr = new byte[14];

            byteArr[0] = (byte)(14);
            byteArr[1] = 255;
            byteArr[2] = 63;

            byteArr[5] = 18;

            // Journal time is sent as whole seconds since 2001-01-01 00:00:00 as a uint; a date
            // before that makes the span negative and Convert.ToUInt32 throws. Example: 2001-01-01
            // 00:01:40 gives 100 seconds, bytes 00 00 00 64.
            DateTime dtBegin = new DateTime(2001, 1, 1, 0, 0, 0);
            // The DateTime constructor throws ArgumentOutOfRangeException for an impossible
            // combination, such as day 31 in a 30-day month or month 13.
            DateTime dtEnd = new DateTime(year, mount, day, hour, min, sec);
            TimeSpan ts = new TimeSpan((dtEnd - dtBegin).Ticks);

            // Every part of both dates is a whole second, so TotalSeconds has no fraction and
            // Convert.ToUInt32 needs no rounding here.
            uint seconds = Convert.ToUInt32(ts.TotalSeconds);
            byte[] arr = BitConverter.GetBytes(seconds);
            // BitConverter gives the host order, little-endian on Windows, so the reverse sends
            // the most significant byte first into bytes 6..9.
            Array.Reverse(arr);//Преобразуем в байты числа
            for (int i = 0; i < arr.Length; i++)
            {
                byteArr[i + 6] = arr[i];
            }

            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
            MetaDataProgramm.wp.AddPocketWrite(byteArr);
        }
        /// <summary>
        /// Ставит в очередь пакет чтения даты и времени
        /// </summary>
        public override void fillQueueReadEntityDateTime()
        {
            // Seven-byte command 68 with no payload, built by hand like the other command packets.
            byte[] byteArr = new byte[7];
            byteArr[0] = (byte)(7);
            byteArr[1] = 255;
            byteArr[2] = 63;
            byteArr[5] = 68;

            byteArr[byteArr.Length - 1] = Func.calcCheckSumm(byteArr);
            MetaDataProgramm.wp.AddPocketWrite(byteArr);
        }
        /// <summary>
        /// Ставит в очередь пакеты чтения событий журнала
        /// </summary>
        public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {
            // One read request per journal index, both ends included; an empty range when left >
            // right queues nothing. The index goes out little-endian, unlike the big-endian time
            // and packet numbers.
            for (int index = indexTempLeftEventJournal; index <= indexRightEventJournal; index++)
            {
                byte[] byteArr2 = new byte[11];
                byteArr2[0] = (byte)(11);
                byteArr2[1] = 255;
                byteArr2[2] = 63;
                byteArr2[5] = 21;

                byte[] byteArr = new byte[4];
                // GetBytes on an int returns four bytes, so the copy fills bytes 6 to 9 and the
                // checksum lands in byte 10.
                byteArr = BitConverter.GetBytes(index);

                Array.Copy(byteArr, 0, byteArr2, 6, byteArr.Length);

                byteArr2[byteArr2.Length - 1] = Func.calcCheckSumm(byteArr2);
                MetaDataProgramm.wp.AddPocketWrite(byteArr2);
            }
        }
        /// <summary>
        /// Ставит в очередь пакет чтения левой границы журнала
        /// </summary>
        public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            // The same 11-byte request as one step of fillQueueReadEntityJournal, for the single
            // index given.
            byte[] byteArr2 = new byte[11];
            byteArr2[0] = (byte)(11);
            byteArr2[1] = 255;
            byteArr2[2] = 63;
            byteArr2[5] = 21;

            byte[] byteArr = new byte[4];
            byteArr = BitConverter.GetBytes(indexNextEventJournal);

            Array.Copy(byteArr, 0, byteArr2, 6, byteArr.Length);

            byteArr2[byteArr2.Length - 1] = Func.calcCheckSumm(byteArr2);
            MetaDataProgramm.wp.AddPocketWrite(byteArr2);
        }
        /// <summary>
        /// В архив пишется какой либо параметр, который ты добавил, либо поменял
        /// </summary>
        /// <returns></returns>
        public override string getTextParamm()
        {
            // Reads _arrNV as the last controlField call left it, so it has to follow
            // controlField; getErrorControlField calls the two in exactly that order for each
            // field.
            string text = "";
            foreach (NV nv in _arrNV)
            {
                // An NV whose value equals its own select is the chosen item; only the first match
                // counts, and with none the result is "" for the text and 0 for the value.
                if (nv.value == nv.select)
                {
                    text = nv.name;
                    break;
                }
            }
            return text;
        }
        /// <summary>
        /// В архив пишется какой либо параметр, который ты добавил, либо поменял
        /// </summary>
        /// <returns></returns>
        public override int getValueParamm()
        {
            // Same search as getTextParamm. A chosen entry whose value is 0 gives the same result
            // as no match at all, so the caller cannot tell the two apart.
            int value = 0;
            foreach (NV nv in _arrNV)
            {
                if (nv.value == nv.select)
                {
                    value = nv.value;
                    break;
                }
            }
            return value;
        }
        /// <summary>
        /// Список событий для прибора
        /// </summary>
        /// <returns></returns>
        public override List<NV> listEvents()
        {
            // Event codes 1 to 20 and then 26 to 28; codes 21 to 25 are not in the list.
            return new List<NV>{NVFabric.CreateInt("Постановка на охрану", 1),
                                NVFabric.CreateInt("Снятие с охраны", 2),
                                NVFabric.CreateInt("Тревога", 3),
                                NVFabric.CreateInt("Тревога (тревожная кнопка)", 4),
                                NVFabric.CreateInt("Восстановление радиоустройства из тревоги", 5),
                                NVFabric.CreateInt("Неисправность радиоустройства", 6),
                                NVFabric.CreateInt("Восстановление радиоустройства из неисправности", 7),
                                NVFabric.CreateInt("Начало конфигурирования радиоустройства",8,1),
                                NVFabric.CreateInt("Внимание", 9),
                                NVFabric.CreateInt("Пожар", 10),
                                NVFabric.CreateInt("Неисправность ЦБ", 11),
                                NVFabric.CreateInt("ЦБ норма", 12),
                                NVFabric.CreateInt("Включение выхода ПЦН по команде", 13),
                                NVFabric.CreateInt("Выключение выхода ПЦН по команде", 14),
                                NVFabric.CreateInt("Старт прибора", 15,1),
                                NVFabric.CreateInt("Критическое значение параметра", 16,1),
                                NVFabric.CreateInt("Параметр норма", 17,1),
                                NVFabric.CreateInt("Сработка ЛК", 18,1),
                                NVFabric.CreateInt("Норма ЛК", 19,1),
                                NVFabric.CreateInt("Проход", 20,1),
                                NVFabric.CreateInt("Критическое значение температуры", 26, 0),
                                NVFabric.CreateInt("Пропадание GSM сигнала", 27, 0),
                                NVFabric.CreateInt("Низкий баланс SIM-карты", 28, 0),
                                };
        }
        /// <summary>
        /// Проверяет заполнены ли все необходимые поля перед записью
        /// </summary>
        /// <returns>Сообщения об ошибке.</returns>
        public override List<errorParamm> getErrorControlField()
        {
            List<errorParamm> arrError = new List<errorParamm>();

            // The termo and IDExternal fields may stay empty. For every other general field an
            // empty selection from controlField counts as an error.
            foreach (arrFieldObj item in _arrFieldGen)
            {
                if (item._nameField != "termo" && item._nameField != "IDExternal")
                {
                    // Row index 0 is used for every general field. errorParamm gets arrError.Count
                    // as its first argument, so errors are numbered 0, 1, 2 and so on in the order
                    // found.
                    controlField(0, 0, "dgvGen", item._nameField);
                    if (getTextParamm() == "")
                    {
                        arrError.Add(new errorParamm(arrError.Count, "dgvGen", item._name, item._nameField, 0, 0));
                    }
                }
            }

            int i = 0;
            foreach (Key item in _arrKey)
            {
                // Only programmed keys are checked, and only their type and partition; errors
                // point to the key's row index i.
                if (item._tma != -1)
                {
                    foreach (arrFieldObj fieldItem in _arrFieldKey)
                    {
                        if (fieldItem._nameField == "tma" || fieldItem._nameField == "tml")
                        {
                            // Each key row gets two checks, one for its type and one for its
                            // partition, and each failed check adds its own error naming that
                            // column.
                            controlField(0, i, "DGVKey", fieldItem._nameField);
                            if (getTextParamm() == "")
                            {
                                arrError.Add(new errorParamm(arrError.Count, "DGVKey", fieldItem._name, fieldItem._nameField, 0, i));
                            }
                        }
                    }
                }
                i++;
            }


            return arrError;
        }
        /// <summary>
        /// Экспресс функция заполнения массива телефонов
        /// </summary>
        public override void loadListPhone()
        {
            // The list is always emptied before filling, so repeated calls do not stack duplicate
            // entries.
            if (_arrPhonePCN == null) _arrPhonePCN = new List<itemPhone>();
            _arrPhonePCN.Clear();
            int i = 0;
            if (_arrPhonePCN == null) _arrPhonePCN = new List<itemPhone>();

            // Only channel types 2 and 3 become entries, as "GSM " and "IP " numbers. The index i
            // counts every row, including the skipped ones, so it can have gaps.
            DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН from (ПРИБОР INNER JOIN МОДЕМ ON ПРИБОР.КОД_ПРИБОРА = МОДЕМ.КОД_ПРИБОРА) INNER JOIN КАНАЛ ON МОДЕМ.КОД_МОДЕМА = КАНАЛ.КОД_МОДЕМА where ((КАНАЛ.КОД_МОДЕМА in(Select КОД_МОДЕМА from МОДЕМ where КОД_ТИПА_МОДЕМА in(103)) and КАНАЛ.ССЫЛКА > 0) or (КОД_ТИПА_МОДЕМА=104 and ПРИБОР.КОД_ТП = 109)) and ПРИБОР.СТАТУС_ОХРАНЫ <> 0");
            foreach (DataRowView drv in dvCanal)
            {
                if (Convert.ToInt32(drv["КОД_ТИПА_КАНАЛА"]) == 2 || Convert.ToInt32(drv["КОД_ТИПА_КАНАЛА"]) == 3)
                {
                    int City = 0;
                    // A second query for each qualifying row looks up the modem's city code. When
                    // it returns no row, City stays 0 and goes into itemPhone as the text "0".
                    DataView dvCity = Func.SelectDb(DBConnectionManager.connIntegr, "select МОДЕМ.КОД_ГОРОДА as City from МОДЕМ  left join КАНАЛ on МОДЕМ.КОД_МОДЕМА = КАНАЛ.КОД_МОДЕМА where КАНАЛ.КОД_КАНАЛА = " + Convert.ToInt32(drv["КОД_КАНАЛА"]));
                    if (dvCity != null && dvCity.Count != 0)
                    {
                        City = Convert.ToInt32(dvCity[0]["City"]);
                    }
                    // The display text puts GSM before the phone for channel type 2 and IP for
                    // type 3; a type 2 row with phone 123 shows as GSM 123.
                    _arrPhonePCN.Add(new itemPhone(Convert.ToInt32(drv["КОД_КАНАЛА"]), i, drv["ТЕЛЕФОН"].ToString(), (Convert.ToInt32(drv["КОД_ТИПА_КАНАЛА"]) == 2 ? "GSM " : "IP ") + drv["ТЕЛЕФОН"].ToString(), 0, City.ToString()));
                }
                i++;
            }
        }
        /// <summary>
        /// Получает параметры для различных таблиц
        /// </summary>
        /// <param name="indexSwitch">Переключение для других приборов</param>
        /// <param name="indexArr">Индех из таблицы</param>
        /// <param name="nameGrid">название сетки</param>
        /// <param name="nameParamm">название параметра</param>
        public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {
            
            // _arrNV is cleared first, so only entries for the one parameter asked for remain.
            // getParamm runs after the clear and before the switch, so anything it adds comes
            // before the entries added here.
            _arrNV.Clear();

            GetParammSettings.getParamm(this, indexSwitch, indexArr, nameParamm);

            switch (nameParamm)
            {
                case "typeZone":
                    {
                        // Index 6 or above matches no case and gets only the Not used entry added
                        // after the switch.
                        switch (indexArr)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                                {
                                    _arrNV.Add(NVFabric.CreateZone("Охранная", typeZonePribor.SecuryZone, _arrLineIN[indexArr]._typeLine));
                                    break;
                                }
                            case 4:
                                {
                                    _arrNV.Add(NVFabric.CreateZone("Пожарная", typeZonePribor.FireZone, _arrLineIN[indexArr]._typeLine));
                                    break;
                                }
                            case 5:
                                {
                                    _arrNV.Add(NVFabric.CreateZone("Технологическая", typeZonePribor.TemperatureZone, _arrLineIN[indexArr]._typeLine));
                                    break;
                                }
                        }

                        // "Not used" is always offered after the fixed type, which depends on the
                        // zone index: 0..3 guard, 4 fire, 5 technical.
                        _arrNV.Add(NVFabric.CreateZone("Не используется", typeZonePribor.NoUseZone, _arrLineIN[indexArr]._typeLine));
                        _typeControl = "ComboBox";
                        break;
                    }


                case "note":
                    {
                        // The fire zone at index 4 can only be round-the-clock, so the "off"
                        // choice is left out for it.
                        if (indexArr != 4)
                        {
                            _arrNV.Add(NVFabric.CreateInt("Выключена", 0, _arrLineIN[indexArr]._notm));
                        }
                        _arrNV.Add(NVFabric.CreateInt("Включена", 1, _arrLineIN[indexArr]._notm));
                        _typeControl = "ComboBox";
                        break;
                    }
                // Zones of any other type, such as the temperature zone at index 5, get no
                // entries, and _typeControl keeps whatever value the previous call left.
                case "mode":
                    {
                        if (_arrLineIN[indexArr]._typeLine == typeZonePribor.FireZone)
                        {
                            _arrNV.Add(NVFabric.CreateInt("Пожарный", 0, _arrLineIN[indexArr]._mode));
                            _typeControl = "";
                        }
                        else if (_arrLineIN[indexArr]._typeLine == typeZonePribor.SecuryZone)
                        {
                            _arrNV.Add(NVFabric.CreateInt("Открытая дверь", 2, _arrLineIN[indexArr]._mode));
                            _arrNV.Add(NVFabric.CreateInt("Закрытая дверь", 3, _arrLineIN[indexArr]._mode));
                            _typeControl = "ComboBox";
                        }
                        break;
                    }
                // For a guard zone in closed door mode, _delSet 0 to 3 stands for 3, 32, 64 and 96
                // seconds; _delSet 2 marks the 64-second entry. Other types and modes add nothing
                // here.
                case "dopMode":
                    {
                        if (_arrLineIN[indexArr]._typeLine == typeZonePribor.FireZone)
                        {
                            _arrNV.Add(NVFabric.CreateInt("", 0, _arrLineIN[indexArr]._delSet));
                            _typeControl = "";
                        }
                        else if (_arrLineIN[indexArr]._typeLine == typeZonePribor.SecuryZone && _arrLineIN[indexArr]._mode == 3)
                        {
                            _arrNV.Add(NVFabric.CreateInt("3 сек.", 0, _arrLineIN[indexArr]._delSet));
                            _arrNV.Add(NVFabric.CreateInt("32 сек.", 1, _arrLineIN[indexArr]._delSet));
                            _arrNV.Add(NVFabric.CreateInt("64 сек.", 2, _arrLineIN[indexArr]._delSet));
                            _arrNV.Add(NVFabric.CreateInt("96 сек.", 3, _arrLineIN[indexArr]._delSet));
                            _typeControl = "ComboBox";
                        }
                        else if (_arrLineIN[indexArr]._typeLine == typeZonePribor.SecuryZone && _arrLineIN[indexArr]._mode == 2)
                        {
                            _arrNV.Add(NVFabric.CreateInt("", 0, _arrLineIN[indexArr]._delSet));
                            _typeControl = "";
                        }
                        break;
                    }
                // indexArr is the key grid row and must be a valid index into _arrKey.
                case "tma":
                    {
                        _arrNV.Add(NVFabric.CreateInt("Ключ охраны", 1, _arrKey[indexArr]._tma));
                        _arrNV.Add(NVFabric.CreateInt("Ключ контроля наряда", 126, _arrKey[indexArr]._tma));
                        _arrNV.Add(NVFabric.CreateInt("Ключ тревоги с наруш. зоны", 1002, _arrKey[indexArr]._tma));
                        _arrNV.Add(NVFabric.CreateInt("Ключ тревоги без наруш. зоны", 1126, _arrKey[indexArr]._tma));
                        _typeControl = "ComboBox";
                        break;
                    }
                case "tml":
                    {
                        // The delegate captures the loop variable i, which C# shares across a for
                        // loop, but Find runs at once, so each call sees the current i.
                        if (_arrKey[indexArr]._tma == 1)
                        {
                            for (int i = 1; i <= _countZone; i++)
                            {
                                // Only partitions that some zone actually uses, from 1 to
                                // _countZone, are offered for a guard key.
                                if (_arrLineIN.Find(delegate(LinesIN l) { return l._partition == i; }) != null)
                                {
                                    // Example: with _countZone 6 and zones in partitions 1, 5 and
                                    // 6 only, the list gets three entries, for partitions 1, 5 and
                                    // 6.
                                    _arrNV.Add(NVFabric.CreateInt("Раздел " + i, i, _arrKey[indexArr]._partition));
                                }
                            }
                            _typeControl = "ComboBox";
                        }
                        else
                        {
                            _typeControl = "";
                        }
                        break;
                    }
                case "modeRemovePart":
                    {
                        // _arrPartition[indexArr] must exist; the four values 0 to 3 come from the
                        // partition's _modeRemotePart.
                        _arrNV.Add(NVFabric.CreateInt("Запретить удаленное управление разделом", 0, _arrPartition[indexArr]._modeRemotePart));
                        _arrNV.Add(NVFabric.CreateInt("Разрешить постановку раздела", 1, _arrPartition[indexArr]._modeRemotePart));
                        _arrNV.Add(NVFabric.CreateInt("Разрешить снятие раздела", 2, _arrPartition[indexArr]._modeRemotePart));
                        _arrNV.Add(NVFabric.CreateInt("Разрешить постановку и снятие раздела", 3, _arrPartition[indexArr]._modeRemotePart));
                        _typeControl = "ComboBox";
                        break;
                    }
            }
        }
        /// <summary>
        /// Изменяет настройки параметра
        /// </summary>
        /// <param name="nameParamm">Название параметра, который необходимо изменить</param>
        /// <param name="cbValue">Значения, которое необходимо присвоить</param>
        public override void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
        {
            // All four arguments are passed unchanged to SetParammSettings.setParamm; nothing else
            // happens here.
            SetParammSettings.setParamm(this, nameParamm, cbValue, index, text);
        }
        /// <summary>
        /// Экранирует кавычки в строковом значении для запроса
        /// </summary>
        private static string sqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; null
            // becomes an empty string. Example: it's becomes it''s.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Заполняет массив номерами телефонов
        /// </summary>
        private void getArrPhone(int canal)
        {
            int indexText = 0;
            string phone = "";
            // canal 2 takes the GPRS address and 255 the SMS number of modem 0. Any other value
            // leaves phone empty and runs no type-specific query below.
            switch (canal)
            {
                case 2:
                    {
                        phone = ((ModemGSM)_arrModem[0])._gprsIp;
                        break;
                    }
                case 255:
                    {
                        phone = ((ModemGSM)_arrModem[0])._nummPhoneSMSPcn;
                        break;
                    }
            }
            // indexText becomes the channel code whose phone matches exactly, or stays 0. It is
            // then passed as the third argument of every entry built below.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.ТЕЛЕФОН ='" + sqlText(phone) + "'");
            if (dv != null && dv.Count != 0)
            {
                indexText = Convert.ToInt32(dv[0]["КОД_КАНАЛА"]);
            }
            //Заполняем сетку номерами телефонов
            int cType = 0;
            DataView dv2 = new DataView();
            switch (canal)
            {
                case 2:
                    {
                        cType = 3;
                        dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + cType);
                        break;
                    }
                case 255:
                    {
                        cType = 2;
                        dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА = 104 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + cType);
                        break;
                    }
            }
            for (int k = 0; k < dv2.Count; k++)
            {
                // SMS numbers get a plus sign and the text from Func.getDBStateDefault() in front;
                // GPRS entries get no prefix.
                _arrNV.Add(NVFabric.CreateInt((canal == 255 ? "+" + Func.getDBStateDefault() : "") + dv2[k]["ТЕЛЕФОН"].ToString(), Convert.ToInt32(dv2[k]["КОД_КАНАЛА"].ToString()), indexText));
            }
        }
        #region Convert arr
        /// <summary>
        /// Преобразовывает массив байт в Int
        /// </summary>
        /// <param name="b">Массив байт</param>
        public override int convertByteToInt(byte[] b, int position, int count)
        {
            // Example: bytes 10 27 at the given position with count 2 read as 0x2710, which is
            // 10000. A count above 4 makes Array.Copy throw.
            byte[] arrTemp = new byte[4];
            Array.Copy(b, position, arrTemp, 0, count);
            // Count must be 0..4; the bytes are read little-endian and the missing high bytes are
            // zero.
            return BitConverter.ToInt32(arrTemp, 0);
        }
        /// <summary>
        /// Преобразовывает Int в массив байт
        /// </summary>
        /// <param name="b">Значение которое необходимо присвоить</param>
        public override byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            // Example: value 300 with count 2 writes 2C 01 at the position. The array b passed in
            // is changed in place and returned.
            byte[] arrTemp = new byte[count];
            // The value is written little-endian; a count above 4 pads with zeros, and one below 4
            // keeps only the low bytes.
            Array.Copy(BitConverter.GetBytes(value), 0, arrTemp, 0, Math.Min(4, count));

            Array.Copy(arrTemp, 0, b, position, count);
            return b;

        }
        /// <summary>
        /// Конвертирование ПБД в линии и общие параметры
        /// </summary>
        /// <param name="b">Массив байт</param>
        public override byte[] convertArrInField(byte[] dataPriborSett)
        {
            // Sets _waitNumberDevice to 0 and replaces _arrByteTemp with a new 5-byte buffer
            // before anything is decoded.
            _arrByteTemp = new byte[5];
            _waitNumberDevice = 0;//Отключаем режим обучения Радиоустройств
            //Создание массивов
            createArrTypeDevice();
            // The create calls rebuild every table from defaults before decoding.
            // createArrTypeEvent must come before createWizardSchedule, which reads it. _arrRaznoe
            // is not called, so _arrTermo, _arrPhonePCN and _arrRuleDial must already exist; the
            // Clear calls and the thermo decoding below need them.
            getArrField();
            createArrLine();
            createArrKey(0);
            createArrPartition();
            createArrRR(0);
            createArrModem();
            createArrUsers(0);
            createArrJournal();
            createArrSchedule(0);
            createArrTypeEvent();
            createWizardSchedule();
            createArrHoliday();


            // arrPriborInByteGen gets its own copy, so the caller's dataPriborSett is never
            // touched by it.
            byte[] b = new byte[dataPriborSett.Length];
            Array.Copy(dataPriborSett, 0, b, 0, b.Length);
            // arrPriborInByteGen reads up to offset 334 of its copy, so the image needs at least
            // 335 bytes for this step alone.
            arrPriborInByteGen(b);


            // The first 10 bytes of the device image hold five 2-byte zone records; zone i starts
            // at offset i*2. Only five zones are read, so with more than five the rest keep the
            // defaults from createArrLine.
            for (int i = 0; i < 5; i++)
            {
                // Zones are decoded after the general block on purpose: arrPriborInByteLine copies
                // each zone's partition into the keys whose mask has the zone's bit set, and those
                // masks are filled by arrPriborInByteGen.
                byte[] arrZone = new byte[2];
                Array.Copy(dataPriborSett, i * 2, arrZone, 0, 2);
                arrPriborInByteLine(arrZone, _arrLineIN[i]);
            }

            // Bytes 10..11 hold the sensitivity of zone index 3 as a little-endian Int16 and byte
            // 12 its view angle flag. convertFieldInByte writes the same offsets back.
            _arrLineIN[3]._sencitiv = (int)System.BitConverter.ToInt16(dataPriborSett, 10);
            _arrLineIN[3]._angle = dataPriborSett[12] == 0 ? false : true;

            // Both lists are emptied before the modem block is passed to convertToField.
            _arrPhonePCN.Clear();
            _arrRuleDial.Clear();
            byte[] b4 = new byte[1024];
            // The modem block starts at offset 345. A source shorter than 345 bytes makes the
            // length negative and Array.Copy throws; one longer than 1369 bytes overflows the
            // 1024-byte buffer.
            Array.Copy(dataPriborSett, 345, b4, 0, dataPriborSett.Length - 345);
            if (_arrModem != null && _arrModem.Count != 0)
            {
                // convertToField receives this panel and the 1024-byte buffer; bytes past the end
                // of the image stay zero.
                _arrModem[0].convertToField(this, b4);//Заполняем массив с настройками модемов.
            }
            // forDB runs last, after every table has been filled from the image.
            forDB();
            // Returns the array it was given, unchanged.
            return dataPriborSett;
        }
        /// <summary>
        /// Конвертация бинарного массива в общие настройки Прибора
        /// </summary>
        /// <param name="b">Бинарный массив</param>
        public override void arrPriborInByteGen(byte[] b)
        {
            // Bit flags of the settings byte at offset 17 in the read image. On write
            // arrByteInPriborGen puts the same flags in its own b[1], which lands at offset 17
            // because the general block is copied in at 16.
            _faultSir = Func.getIntFromByte(b[17], 2, 1);  //Дополнительное оповещение о техническом состоянии ЦБ
            _zv = Func.getIntFromByte(b[17], 3, 1);  //Дополнительное оповещение о наличии вызова наряда
            _fireZv = Func.getIntFromByte(b[17], 4, 1);  //Дополнительное звуковое оповещение о наличии пожарной тревоги
            _autoSet = Func.getIntFromByte(b[17], 5, 1);  //Включена опция "автовозврат для охранный зон"
            // Stored as 2 when the device byte is 0, otherwise 0. On write b[318] (image offset
            // 334) becomes 1 only when _unknownKey is 0, so the two sides stay opposite.
            _unknownKey = b[334] == 0 ? 2 : 0;//Отправляет/не отправляет на ПЦН сообщение "Неизвестный ключ"
            // Copied straight from offsets 18 and 19; arrByteInPriborGen writes them back to its
            // b[2] and b[3], which are image offsets 18 and 19.
            _IWork = b[18];//Интервал тестовых сообщений
            _IWorkDisarmed = b[19]; //Всегда отправлять тестовые извещения - включено/выключено
            // The 4 bytes at offset 24 are read little-endian, the same place convertFieldInByte
            // copies the Raldador identifier to.
            _idProg = BitConverter.ToInt32(b, 24);//Идентификатор прибора, используемый при ретрансляции событий из Лавины во внешние системы по протоколу Surgard (ContactID)
            // Called right after _idProg is set from the image, so it works on the new value.
            IdProgToParse();
            // Little-endian 4 bytes at offset 20, where arrByteInPriborGen writes _nummObj at its
            // b[4], which is image offset 20.
            _nummObj = BitConverter.ToInt32(b, 20);//Номер объекта, к которму приписан прибор


            int indexKey = 0;

            // 32 key records of 9 bytes from offset 28 up to 316: (316-28)/9 = 32, matching
            // countKey. indexKey therefore runs 0..31 and needs _arrKey to hold at least 32
            // entries.
            for (int i = 28; i < 316; i += 9)
            {


                byte[] arrByteKey = new byte[9];

                Array.Copy(b, i, arrByteKey, 0, arrByteKey.Length);

                int typeKey = arrByteKey[7];//Тип ключа
                // Only these type codes count as a programmed key; any other value marks the slot
                // empty with _tma = -1, and getErrorControlField and the write path skip it.
                if (typeKey == 1 || typeKey == 2 || typeKey == 4 || typeKey == 126)
                {
                    string tmk = "";
                    // A record starting 02 01 is a key fob. Its 5 identifier bytes become hex text
                    // read back to front with every 'F' dropped. Example: bytes 12 34 FF FF FF
                    // give "1234FFFFFF", reversed "FFFFFF4321", stored "4321". arrByteInPriborGen
                    // rebuilds the record the same way from "0201FFFFFFFFFF".
                    if (arrByteKey[1] == 1 && arrByteKey[0] == 2)
                    {
                        string arrTMK = System.BitConverter.ToString(arrByteKey, 2, 5).Replace("-", "");
                        for (int ii = arrTMK.Length - 1; ii >= 0; ii--)
                        {
                            if (arrTMK[ii].ToString() != "F") tmk += arrTMK[ii].ToString();
                        }
                        _arrKey[indexKey]._typeKey = 3; //Идентификатор ключа(брелок)//Тип ключа
                    }
                    else
                    {
                        // Any other key keeps all 7 identifier bytes reversed as 14 hex digits. On
                        // write the last 14 characters are parsed back and reversed again.
                        byte[] b3 = new byte[7];
                        Array.Copy(arrByteKey, 0, b3, 0, 7);
                        Array.Reverse(b3);//Преобразуем в байты числа
                        // Example: bytes 01 02 03 04 05 06 07 reverse to 07 06 05 04 03 02 01 and
                        // become the text 07060504030201.
                        tmk = System.BitConverter.ToString(b3, 0, 7).Replace("-", "");
                        _arrKey[indexKey]._typeKey = 2;
                    }
                    _arrKey[indexKey]._tmk = tmk;
                    _arrKey[indexKey]._tmkOld = tmk;
                    // _tma holds the raw type byte read, so a key read with type 2 gets _tma 2.
                    _arrKey[indexKey]._tma = typeKey;//Тип ключа
                    // Byte 8 is a bit mask of zones; arrPriborInByteLine later uses it to give the
                    // key the partition of each zone whose bit is set.
                    _arrKey[indexKey]._mask = new byte[] { arrByteKey[8] };//Признак активности конкретного ШС для данного ключа
                }
                else
                {
                    _arrKey[indexKey]._tma = -1;//Тип ключа
                    _arrKey[indexKey]._def = "";//Описание
                }
                indexKey++;
            }

            // Each temperature bound takes 7 bytes: temperature, action1, event1, a spare byte,
            // action2, event2, a spare byte. The read offsets 316.. equal the write offsets 300..
            // plus 16.
            TemperatureSensorAdaptor c = new CobaltTemperatureSensorAdaptor();
            _arrTermo[0]._arrBound[0]._temperature = Func.convertByteInTemperature(b[316]);
            _arrTermo[0]._arrBound[0]._action1 = b[317];
            // ToValue throws NotSupportedException for any event code but 0, 72, 73 and 80, so a
            // device image holding another code stops the whole conversion.
            _arrTermo[0]._arrBound[0]._eventt1 = c.ToValue(b[318]);
            _arrTermo[0]._arrBound[0]._action2 = b[320];
            _arrTermo[0]._arrBound[0]._eventt2 = c.ToValue(b[321]);
            _arrTermo[0]._arrBound[1]._temperature = Func.convertByteInTemperature(b[323]);
            _arrTermo[0]._arrBound[1]._action1 = b[324];
            _arrTermo[0]._arrBound[1]._eventt1 = c.ToValue(b[325]);
            _arrTermo[0]._arrBound[1]._action2 = b[327];
            _arrTermo[0]._arrBound[1]._eventt2 = c.ToValue(b[328]);
            
        }

        /// <summary>
        /// Maps the temperature event enum to the panel's byte codes and back. Both directions
        /// cover the same four pairs, so a value read can always be written again.
        /// </summary>
        private class CobaltTemperatureSensorAdaptor : TemperatureSensorAdaptor
        {
            /// <summary>
            /// Конвертирует значение в бинарное представление
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override int FromValue(enTemperatureSensor value)
            {
                switch (value)
                {
                    case enTemperatureSensor.NoEvent:
                        return 0;
                    case enTemperatureSensor.Norma:
                        return 72;
                    case enTemperatureSensor.Warning:
                        return 73;
                    case enTemperatureSensor.Alarm:
                        return 80;
                    // Any enum value outside these four throws, and arrByteInPriborGen calls
                    // FromValue with no catch around it, so a single unsupported bound stops the
                    // whole encoding.
                    default:
                        throw new NotSupportedException("Данное значение не поддерживается!");
                }
            }

            /// <summary>
            /// Конвертирует значение из бинарного представления
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public override enTemperatureSensor ToValue(int value)
            {
                switch (value)
                {
                    case 0:
                        return enTemperatureSensor.NoEvent;
                    case 72:
                        return enTemperatureSensor.Norma;
                    case 73:
                        return enTemperatureSensor.Warning;
                    case 80:
                        return enTemperatureSensor.Alarm;
                    default:
                        throw new NotSupportedException("Данное значение не поддерживается!");
                }
            }
        }

        /// <summary>
        /// Конвертация бинарного массива в параметры Линий
        /// </summary>
        /// <param name="b">Бинарный массив</param>
        /// <param name="line">Объект линии</param>
        public override void arrPriborInByteLine(byte[] b, LinesIN line)
        {
            // Layout of the first zone byte as passed to getIntFromByte: bits from 0 delay, 2
            // siren delay, 3 silent, 4 tactic, 6 notification delay. Layout of the second byte:
            // bits 0..6 partition, bit 7 round-the-clock. arrByteInPriborLine writes the same
            // positions.
            line._delSet = Func.getIntFromByte(b[0], 0, 3);//Мера ограничения пожарной зоны
            line._delSir = Func.getIntFromByte(b[0], 2, 1);//Задержка сирены
            line._silent = Func.getIntFromByte(b[0], 3, 1);//Тихая тревога
            line._mode = Func.getIntFromByte(b[0], 4, 3);//Тактика
            line._delSirZv = Func.getIntFromByte(b[0], 6, 1);//Задержка извещения
            line._notm = Func.getIntFromByte(b[1], 7, 1);//Круглосуточность
            line._partition = Func.getIntFromByte(b[1], 0, 7);//Раздел

            // Partition 0 read from the device is stored as 1.
            line._partition = line._partition == 0 ? (byte)1 : line._partition;
            //Необходимо чтобы переписался массив Маски у ключа
            for (int i = 0; i < 32; i++)
            {
                // The type test comes first because arrPriborInByteGen sets _mask only for keys of
                // these four types. The loop needs _arrKey to hold at least 32 entries.
                if (_arrKey[i]._tma == 1 || _arrKey[i]._tma == 2 || _arrKey[i]._tma == 4 || _arrKey[i]._tma == 126)
                {
                    // The bit position is _nummLine - 1, so a line numbered 1 tests bit 0. When a
                    // key's mask covers several zones, the zone processed last sets its partition.
                    if (Func.getIntFromByte(_arrKey[i]._mask[0], line._nummLine - 1, 1) == 1)
                    {
                        _arrKey[i]._partition = line._partition;
                    }
                }
            }
        }

        /// <summary>
        /// Конвертирует поля в массив с настройками
        /// </summary>
        /// <returns>Массив с настройками прибора</returns>
        public override byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            // The image is always rebuilt from zero: 1000 bytes, of which only the first 345 plus
            // the modem block are returned.
            dataPriborSett = new byte[1000];
            // Must come before the general block, because that block is 319 bytes copied at offset
            // 16 and covers offsets 24..27 again with its own copy of the identifier at its
            // b[8..11].
            Array.Copy(arrByteInPriborRaldador(), 0, dataPriborSett, 24, 4);//Идентификатор Прибора

            // Later writes overwrite parts of this 319-byte block: the zone records at 0 to 9 lie
            // outside it, while offsets 10 to 12 and 332 fall in or near it and are set
            // afterwards.
            Array.Copy(arrByteInPriborGen(), 0, dataPriborSett, 16, 319);//Байты с изменениями

            // The zone records overwrite offsets 0..9, and the sensitivity bytes after them
            // overwrite 10..12, so these must follow the copy of the general block.
            for (int i = 0; i < 5; i++)
            {
                // Each zone's two bytes go to i * 2: zone 0 at 0 and 1, zone 4 at 8 and 9.
                Array.Copy(arrByteInPriborLine(_arrLineIN[i]), 0, dataPriborSett, i * 2, 2);//Линия(ШС)
            }


            byte[] b = new byte[4];
            // GetBytes of the int gives four bytes, and only the low two are copied. Example: 300
            // is written as 2C 01; values outside the Int16 range lose their high bits.
            b = System.BitConverter.GetBytes(_arrLineIN[3]._sencitiv);
            Array.Copy(b, 0, dataPriborSett, 10, 2);//Чувствительность
            dataPriborSett[12] = (byte)(_arrLineIN[3]._angle == false ? 0 : 1);//Угол обзора

            //Мой Адрес
            dataPriborSett[339] = (byte)67;
            dataPriborSett[340] = (byte)66;
            dataPriborSett[341] = (byte)76;
            dataPriborSett[342] = (byte)84;
            // The two hardware version values are written in the order versHW2 then versHW1, each
            // cast to a byte.
            dataPriborSett[343] = (byte)MetaDataProgramm.versHW2;
            dataPriborSett[344] = (byte)MetaDataProgramm.versHW1;

            byte[] b1 = new byte[0];
            if (_arrModem != null && _arrModem.Count != 0)
            {
                b1 = _arrModem[0].convertToBytes(this);
            }
            // A modem block longer than 655 bytes would run past the 1000-byte buffer, and
            // Array.Copy would throw.
            Array.Copy(b1, 0, dataPriborSett, 345, b1.Length);//Модемы
            // Offset 332 is set to 0xFF after the modem copy, so nothing earlier can change it.
            dataPriborSett[332] = 0xff;


            // The result is 345 bytes plus the modem block; with no modem it is exactly 345 bytes.
            byte[] b2 = new byte[345 + b1.Length];
            Array.Copy(dataPriborSett, 0, b2, 0, b2.Length);
            return b2;
        }
        /// <summary>
        /// Преобразует в байты приборные настройки
        /// </summary>
        public override byte[] arrByteInPriborGen()
        {
            // Offsets in this block are 16 less than in the full image, since convertFieldInByte
            // copies it in at 16. Example: b[300] ends up at 316, b[318] at 334.
            byte[] b = new byte[319];

            // Calls base.arrByteInPriborRaldador directly, so any override of that method in this
            // or a derived class is bypassed here.
            Array.Copy(base.arrByteInPriborRaldador(), 0, b, 8, 4);//Идентификатор Прибора

            // Four single-bit flags, positions 2 to 5 of b[1], matching the positions
            // arrPriborInByteGen reads at image offset 17.
            b[1] = Func.getByteFromInt(b[1], (int)this._faultSir, 2, 1);//Дополнительное оповещение о техническом состоянии ЦБ
            b[1] = Func.getByteFromInt(b[1], (int)this._zv, 3, 1);//Дополнительное оповещение о наличии вызова наряда
            b[1] = Func.getByteFromInt(b[1], (int)this._fireZv, 4, 1);//Дополнительное звуковое оповещение о наличии пожарной тревоги
            b[1] = Func.getByteFromInt(b[1], (int)this._autoSet, 5, 1);//Включена опция "автовозврат для охранный зон"
            b[318] = (byte)(_unknownKey == 0 ? 1 : 0);
            b[2] = ((byte)_IWork);//Интервал тестовых сообщений
            b[3] = ((byte)_IWorkDisarmed);//Всегда отправлять тестовые извещения - включено/выключено

            // _nummObj is written little-endian into b[4] to b[7], which land at image offsets 20
            // to 23.
            byte[] byteArr = BitConverter.GetBytes(this._nummObj);
            Array.Copy(byteArr, 0, b, 4, 4);


            // Key records start at 12 here (image offset 28) and are written one after another
            // from the filtered list, so empty slots are packed out rather than kept in place.
            int indexKey = 12;

            // Keys with _tma of -1, 0 or 255 are left out.
            List<Key> arrKeys = _arrKey.FindAll(delegate (Key kkk) { if (kkk._tma != -1 && kkk._tma != 0 && kkk._tma != 255) { return true; } else return false; });

            // At most 32 keys fit: the 32nd starts at 12 + 31 * 9 = 291 and ends at 299, just
            // before the temperature bytes. A 33rd would go to 300 to 308 and be overwritten by
            // the temperature writes after the loop.
            foreach (Key k in arrKeys)
            {
                byte[] byteTemp = new byte[9];
                try
                {

                    if (arrKeys != null)
                    {
                        if (k._typeKey == 3)
                        {
                            string str = "0201FFFFFFFFFF";
                            // A fob id replaces the tail of the fixed prefix, written back to
                            // front. Example: "4321" gives "0201FFFFFF" + "1234", that is bytes 02
                            // 01 FF FF FF 12 34. An id longer than 14 characters makes Remove
                            // throw; the catch below then skips that key, but its 9-byte slot is
                            // still used.
                            str = str.Remove(str.Length - k._tmk.Length);
                            for (int kk = k._tmk.Length - 1; kk >= 0; kk--)
                            {
                                str += k._tmk[kk];
                            }
                            for (int ii = 0; ii < 7; ii++)
                            {
                                // Example: the pair FF parses to 255. A character that is not hex
                                // throws FormatException, which the catch below swallows.
                                Byte M = (byte)int.Parse(str.Substring((ii * 2), 2), System.Globalization.NumberStyles.HexNumber);
                                byteTemp[ii] = M;
                            }
                        }
                        else
                        {
                            // A non-fob id shorter than 14 characters leaves its 7 identifier
                            // bytes at zero.
                            if (k._tmk.Length >= 14)
                            {
                                string str = k._tmk.Substring((k._tmk.Length - 14), 14);
                                byte[] intN = new byte[7];
                                for (int kk = 6; kk >= 0; kk--)
                                {
                                    intN[kk] = (byte)int.Parse(str.Substring((kk * 2), 2), System.Globalization.NumberStyles.HexNumber);
                                }
                                // Example: the text 07060504030201 parses to 07 06 05 04 03 02 01
                                // and reverses to 01 02 03 04 05 06 07, the order the decoder
                                // read.
                                Array.Reverse(intN);
                                Array.Copy(intN, 0, byteTemp, 0, intN.Length);
                            }
                        }
                        // The interface key types 1002 and 1126 are stored on the device as 2 and
                        // 126. On read, 126 comes back as 126, so 1126 and 126 cannot be told
                        // apart afterwards.
                        switch (k._tma)
                        {
                            case 1:
                            case 2:
                            case 4:
                            case 126:
                                {
                                    byteTemp[7] = (byte)k._tma;
                                    break;
                                }
                            case 1002:
                                {
                                    byteTemp[7] = (byte)2;
                                    break;
                                }
                            case 1126:
                                {
                                    byteTemp[7] = (byte)126;
                                    break;
                                }
                        }
                        List<LinesIN> linesPart = _arrLineIN.FindAll(delegate(LinesIN l) { return l._partition == k._partition; });
                        // The zone mask is built from every zone sharing the key's partition, so a
                        // key's zones follow its partition and are not stored on their own.
                        byteTemp[8] = Func.getMaskZone(linesPart)[0];
                        // The 9 bytes go to the current slot: the identifier in 0 to 6, the type
                        // in 7 and the zone mask in 8.
                        Array.Copy(byteTemp, 0, b, indexKey, byteTemp.Length);//TM-ключ
                    }
                }
                catch
                {

                }
                // Advances even when the key failed inside the try, so the following keys keep
                // their 9-byte slots.
                indexKey += 9;
            }

            TemperatureSensorAdaptor c = new CobaltTemperatureSensorAdaptor();
            // The cast from decimal to int truncates toward zero, so -55.9 becomes -55 before the
            // conversion to a byte.
            b[300] = Func.convertTemperatureInByte((int)_arrTermo[0]._arrBound[0]._temperature);
            b[301] = (byte)_arrTermo[0]._arrBound[0]._action1;
            b[302] = (byte)c.FromValue(_arrTermo[0]._arrBound[0]._eventt1);
            // The byte after each event code is 151 when the event is set and 0 when it is
            // NoEvent. The read path skips this byte.
            b[303] = (byte)(c.FromValue(_arrTermo[0]._arrBound[0]._eventt1) == 0 ? 0 : 151);
            b[304] = (byte)_arrTermo[0]._arrBound[0]._action2;
            b[305] = (byte)c.FromValue(_arrTermo[0]._arrBound[0]._eventt2);
            b[306] = (byte)(c.FromValue(_arrTermo[0]._arrBound[0]._eventt2) == 0 ? 0 : 151);

            b[307] = Func.convertTemperatureInByte((int)_arrTermo[0]._arrBound[1]._temperature);
            b[308] = (byte)_arrTermo[0]._arrBound[1]._action1;
            b[309] = (byte)c.FromValue(_arrTermo[0]._arrBound[1]._eventt1);
            b[310] = (byte)(c.FromValue(_arrTermo[0]._arrBound[1]._eventt1) == 0 ? 0 : 151);
            b[311] = (byte)_arrTermo[0]._arrBound[1]._action2;
            b[312] = (byte)c.FromValue(_arrTermo[0]._arrBound[1]._eventt2);
            b[313] = (byte)(c.FromValue(_arrTermo[0]._arrBound[1]._eventt2) == 0 ? 0 : 151);

            // The fourteen temperature bytes, 300 to 313, are passed one by one to
            // writeLogFile.write as decimal text.
            for (int i = 300; i < 314; i++)
            {
            	writeLogFileDll.writeLogFile.write(b[i].ToString(), true);
            }

            return b;
        }
        /// <summary>
        /// Преобразует в байты параметров ШС
        /// </summary>
        public override byte[] arrByteInPriborLine(LinesIN line)
        {
            byte[] b = new byte[2];

            // No bit width is passed here, unlike the read side; the fields depend on
            // getIntFromByte's default width.
            b[0] = Func.getByteFromInt(b[0], (int)line._delSet, 0);//Мера ограничения пожарной зоны
            b[0] = Func.getByteFromInt(b[0], (int)line._delSir, 2);//Задержка сирены
            b[0] = Func.getByteFromInt(b[0], (int)line._silent, 3);//Тихая тревога
            b[0] = Func.getByteFromInt(b[0], (int)line._mode, 4);//Тактика
            b[0] = Func.getByteFromInt(b[0], (int)line._delSirZv, 6);//Задержка извещения
            // The partition starts at bit 0 of b[1] and the round-the-clock flag is at bit 7, the
            // same positions arrPriborInByteLine reads.
            b[1] = Func.getByteFromInt(b[1], (int)line._partition, 0);//Раздел
            b[1] = Func.getByteFromInt(b[1], (int)line._notm, 7);//Круглосуточность
            return b;
        }
        /// <summary>
        /// Возвращает случайное число из диапазона с помощью криптостойкого генератора
        /// </summary>
        private static int secureNext(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buf = new byte[4];
            rng.GetBytes(buf);
            // Example: minValue 20128 and maxValue 32767 give a range of 12639, and a raw value of
            // 12640 maps to 20129. If maxValue equals minValue the range is 0 and the modulo
            // throws DivideByZeroException.
            uint range = (uint)(maxValue - minValue);
            // The random 32-bit value is reduced modulo the range. The result is in [minValue,
            // maxValue) and is never maxValue itself.
            return minValue + (int)(BitConverter.ToUInt32(buf, 0) % range);
        }
        /// <summary>
        /// Возвращает идентификаторы GSM
        /// </summary>
        public override void generateIdentifGSM(Modem modem, bool syn, int nummModem)
        {
            if (syn == false)
            {
                bool isWhile = true;
                RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider();
                // The starting value is always replaced, because the loop body runs at least once.
                // Drawn values fall between 20128 and 32766.
                int idGSM = 128;
                while (isWhile)
                {
                    // Draws again until no МОДЕМ row holds the value as ИДЕНТИФИКАТОР. The draw
                    // and the later save are separate steps, so two callers could both pick a free
                    // value.
                    idGSM = secureNext(rnd, 20128, 32767);
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + idGSM);
                    if (dv != null && dv.Count != 0)
                    {
                        isWhile = true;
                    }
                    else
                    {
                        isWhile = false;
                    }
                }
                ((ModemGSM)modem)._identifKomm = idGSM;

                isWhile = true;
                int parol = 128;
                while (isWhile)
                {
                    // The password is drawn the same way and checked only against ПАРОЛЬ; it may
                    // equal the identifier.
                    parol = secureNext(rnd, 20128, 32767);
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + parol);
                    if (dv != null && dv.Count != 0)
                    {
                        isWhile = true;
                    }
                    else
                    {
                        isWhile = false;
                    }
                }
                ((ModemGSM)modem)._identParol = parol;
            }
            else
            {
                // In sync mode the saved pair for this panel and modem number is read from the
                // database; when there is no row both become 0.
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dv != null && dv.Count != 0)
                {
                    ((ModemGSM)modem)._identifKomm = Convert.ToInt32(dv[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemGSM)modem)._identParol = Convert.ToInt32(dv[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemGSM)modem)._identifKomm = 0;
                    ((ModemGSM)modem)._identParol = 0;
                }
            }
        }
        /// <summary>
        /// Конвертируем строку представляющую из себя код PIN в массив байт
        /// </summary>
        /// <param name="str">Строка</param>
        /// <param name="countByte">Количество байт</param>
        /// <returns>Массив байт</returns>
        private byte[] convertStringToByte(string str, int countByte)
        {
            byte[] b = new byte[countByte];
            // A countByte below 3 makes the writes of the three default bytes throw
            // IndexOutOfRangeException. Example: empty input with countByte 4 gives 30 30 30 00.
            Func.fillArrayByte(b, 0x00);
            // A null or empty string gives three ASCII '0' characters followed by zeros. A string
            // longer than countByte makes Array.Copy throw.
            if (str != null && str != "")
            {
                byte[] arr = Func.ToAsciiArray(str);
                Array.Copy(arr, 0, b, 0, arr.Length);
            }
            else
            {
                b[0] = 48;
                b[1] = 48;
                b[2] = 48;
            }
            return b;
        }

        /// <summary>
        /// Создает запись в БД
        /// </summary>
        /// <param name="name">Имя загрузки</param>
        /// <param name="dataSettings">Массив с конфигурационной информацией Прибора</param>
        /// <returns></returns>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            int flag = 1;
            // _identifPribor of 0 returns -2 and writes nothing. When a step fails, flag is set to
            // -1 and the remaining steps still run.
            if (_identifPribor != 0)
            {
                //Создаем запись в БД
                int resultWritePrib = base.createPriborDB(name, dataSettings);
                if (resultWritePrib == -1)
                {
                    flag = -1;
                }

                // IDProtocol is set to 4 right after the base record, whatever that step returned.
                Func.UpdateDb(DBConnectionManager.connIntegr, "update ПРИБОР set IDProtocol = 4 where КОД_ПРИБОРА = " + _idPribor);

                //Записываем блок
                int resultWriteBlock = blockWriteDB();
                if (resultWriteBlock == -1)
                {
                    flag = -1;
                }
                //Записываем линии
                int resultWriteLine = lineWriteDB();
                if (resultWriteLine == -1)
                {
                    flag = -1;
                }



                // Sensitivity (2 bytes) and angle (1 byte) are packed into one int for ЗОНА.Sense.
                // Example: sensitivity 300, angle true gives 2C 01 01 00, which is 65836.
                // fillFieldInDB unpacks it the same way.
                byte[] arrTempGO = new byte[4];
                byte[] b3 = new byte[4];
                b3 = BitConverter.GetBytes(_arrLineIN[3]._sencitiv);
                Array.Copy(b3, 0, arrTempGO, 0, 2);
                arrTempGO[2] = (byte)(_arrLineIN[3]._angle == false ? 0 : 1);

                int sizeGO = BitConverter.ToInt32(arrTempGO, 0);
                // The row for zone number 4 holds the value taken from _arrLineIN[3], and
                // fillFieldInDB reads that same row back into index 3.
                Func.UpdateDb(DBConnectionManager.connIntegr, "update ЗОНА set Sense = " + sizeGO + " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_ЗОНЫ = 4");

                //Записываем ключи
                int resultWriteKey = keyWriteDB();
                if (resultWriteKey == -1)
                {
                    flag = -1;
                }


                //Записываем каналы связи
                if (_listKomm.Count > 0)
                {
                    // The name of the first channel chooses the writer; other names write no
                    // channel, and an empty _listKomm skips this step.
                    switch (_listKomm[0].name)
                    {
                        case "GE":
                            {
                                kommGEWriteDB(0);
                                break;
                            }
                        case "GT":
                        case "IP":
                            {
                                kommWriteDB(0);
                                break;
                            }
                    }
                }

                // endWriteDB runs last, after every other step, even when an earlier one returned
                // -1.
                int resultWriteEnd = endWriteDB();
                if (resultWriteEnd == -1)
                {
                    flag = -1;
                }
            }
            else
            {
                flag = -2;
            }

            return flag;
        }
        /// <summary>
        /// Записывает блок в БД
        /// </summary>
        /// <returns></returns>
        public override int blockWriteDB()
        {
            // Starts as -1; any exception in the queries below leaves it there, because the catch
            // returns -1.
            int result = -1;
            try
            {
                DataView dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");
                if (dv2 == null || dv2.Count == 0)
                {
                    // The БЛОК row is created only when none exists; the update below then sets
                    // its values every time.
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into БЛОК(КОД_ПРИБОРА, КОД_ТБ, КОД_ОБЪЕКТА, НОМЕР_БЛОКА, СТАТУС_ОХРАНЫ) values (" + _idPribor + ", " + getTypePribor() + ", " + (_nummObj == -1 ? 0 : _nummObj) + ", 1, " + _statePribor + ")");
                }
                string cObj = "";
                // For a new panel an object number of -1 is written as 0; for an existing panel
                // _nummObj is written as it is, -1 included.
                if (_newPribor)
                {
                    if (_nummObj == -1)
                    {
                        cObj = ", КОД_ОБЪЕКТА = 0";
                    }
                    else
                    {
                        cObj = ", КОД_ОБЪЕКТА = " + _nummObj;
                    }
                }
                else
                {
                    cObj = ", КОД_ОБЪЕКТА = " + _nummObj;
                }
                Func.InsertDb(DBConnectionManager.connIntegr, "update БЛОК set КОД_ТБ = " + getTypePribor() + cObj + ", СТАТУС_ОХРАНЫ = " + _statePribor + " where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");

                DataView dvIdBlock = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");
                // Reads the first row with no check; when the insert produced no row this throws
                // and the catch returns -1.
                _idBlock = Convert.ToInt32(dvIdBlock[0][0]);
                // The archive journal gets one row per save, with 1 in its first column for a new
                // panel and 3 otherwise.
                if (_newPribor == true)
                {
                    // The archive entry records an add (1) for a new panel and a change (3)
                    // otherwise.
                    Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 2, " + _idPribor + ", Now, 'Прибор')");
                }
                else
                {
                    Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 2, " + _idPribor + ", Now, 'Прибор')");
                }

                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ВЫХОДА from ВЫХОД where КОД_ПРИБОРА = " + _idPribor + " and КОД_БЛОКА = " + _idBlock + " and НОМЕР_ВЫХОДА = 1 and КОД_ТИПА_ВЫХОДА=7 and УДАЛЕН = false");
                if (dv == null || dv.Count == 0)
                {
                    // Output 1 of type 7 is inserted once and then always updated, so repeated
                    // saves keep a single row.
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА, УПРАВЛЕНИЕ) values (" + _idPribor + ", " + _idBlock + ", 7, 1, " + _pcn1mode + ", " + _modeRele + ")");
                }
                Func.InsertDb(DBConnectionManager.connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + _pcn1mode + ", УПРАВЛЕНИЕ = " + _modeRele + " where КОД_ПРИБОРА=" + _idPribor + " and КОД_БЛОКА=" + _idBlock + " and НОМЕР_ВЫХОДА=1 and КОД_ТИПА_ВЫХОДА=7");
                result = 1;

            }
            catch
            {
                result = -1;
            }
            return result;
        }
        /// <summary>
        /// Записывает канал связи GSM в БД
        /// </summary>
        /// <returns></returns>
        public override int kommWriteDB(int nummKomm)
        {
            try
            {
                // _arrModem[nummKomm] is read before the null check, so a null entry throws and
                // the method returns -1.
                if (_arrModem[nummKomm]._typeModem == 1 && _arrModem[nummKomm] != null)
                {
                    // The 323-byte blob stored in ДАННЫЕ is zero apart from bytes 146, 147 and
                    // 176.
                    byte[] arrTemp = new byte[323];
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    arrTemp[176] = (byte)_Ex_periodTestMessage;
                    arrTemp[147] = (byte)((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt;//Номер ключа шифрования
                    arrTemp[146] = (byte)_idState;

                    // The panel's existing channel links are deleted first, so the link inserted
                    // below replaces them and they do not pile up.
                    Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА  where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ  inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where  КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4)");
                    // OLE DB binds parameters by position, so the single @Data parameter added
                    // below fills the one placeholder in whichever statement is used.
                    OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand(); ;
                    // Looks up the type 4 modem whose number is nummKomm + 1, so index 0
                    // corresponds to modem number 1.
                    DataView dvTemp = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4 and НОМЕР_МОДЕМА = " + (nummKomm + 1));
                    int idModem = -1;
                    if (dvTemp != null && dvTemp.Count != 0)
                    {
                        idModem = Convert.ToInt32(dvTemp[0][0]);
                        // An existing row is updated in place and keeps its КОД_МОДЕМА, so
                        // channels tied to that modem code stay attached to it.
                        command.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ = "
                                            + 1 + ", ТЕСТ = "
                                            + _Ex_periodTestMessageRaldador + ", ТЕСТ_ПОВТОР = 0, КОД_ТИПА_МОДЕМА= 4, Page = "
                                            + ((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt + ", ИДЕНТИФИКАТОР= "
                                            + ((ModemGSM)_arrModem[nummKomm])._identifKomm + ", ПАРОЛЬ = '"
                                            + ((ModemGSM)_arrModem[nummKomm])._identParol//Идентификатор GSM-выхода и Код обратной связи
                                            + "', GprsEnabled = 1 where КОД_МОДЕМА = "
                                            + idModem;
                        OleDbParameter param = new OleDbParameter("@Data", arrTemp);
                        command.Parameters.Add(param);
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ, ВЕРСИЯ, GprsEnabled) values ("
                                            + _idPribor + ", 4, @Data, "
                                            + (nummKomm + 1) + ", " //Приоритет
                                            + _Ex_periodTestMessage + ", 0, "//Тест
                                            + ((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt + ", 1, "//Номер ключа шифрования
                                            + ((ModemGSM)_arrModem[nummKomm])._identifKomm + ", "
                                            + ((ModemGSM)_arrModem[nummKomm])._identParol//Идентификатор GSM-выхода и Код обратной связи
                                            + ", 4, 1)";
                        OleDbParameter param = new OleDbParameter("@Data", arrTemp);
                        command.Parameters.Add(param);
                        command.ExecuteNonQuery();

                        //Делаем выборку последний КОД_МОДЕМА
                        DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + _idPribor);
                        // The new modem's key is read back as the highest КОД_МОДЕМА of this
                        // panel.
                        idModem = Convert.ToInt32(dv[0][0]);
                    }
                    int idCanal = 0;
                    // Channel type 2 with number 1 of this modem is updated if it exists,
                    // otherwise inserted. The InsertDb overload with table and key names returns
                    // the new code, which becomes idCanal.
                    DataView cDV = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idModem + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 1");
                    if (cDV != null && cDV.Count != 0)
                    {
                        idCanal = Convert.ToInt32(cDV[0]["КОД_КАНАЛА"]);
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlText(((ModemGSM)_arrModem[nummKomm])._nummSim1) + "', СОЕДИНЕНИЕ = '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsAccessPointName) + "', ЛОГИН = '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsUserName) + "', ПАРОЛЬ= '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsPassword) + "' where КОД_КАНАЛА = " + cDV[0]["КОД_КАНАЛА"].ToString());
                    }
                    else
                    {
                        idCanal = Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" + idModem + ", 2, '" + sqlText(((ModemGSM)_arrModem[nummKomm])._nummSim1) + "', 1, '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsAccessPointName) + "', '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsUserName) + "', '" + sqlText(((ModemGSM)_arrModem[nummKomm])._gprsPassword) + "')", "КАНАЛ", "КОД_КАНАЛА");
                    }

                    int priority = 1;
                    // The receiving channel is looked up by the GPRS IP of modem 0, whatever
                    // nummKomm is; when nothing matches, no link is written.
                    DataView idDV = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where ТЕЛЕФОН ='" + sqlText(((ModemGSM)_arrModem[0])._gprsIp) + "'");
                    if (idDV != null && idDV.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ВРЕМЯ) values (" + idCanal + ", " + idDV[0]["КОД_КАНАЛА"].ToString() + ", " + priority + ", " + _Ex_periodTestMessage + ")");
                        priority++;
                    }

                }
                return 1;
            }
            catch
            {
                return -1;
            }

        }

        public override void fillFieldInDB()
        {
            // The base load runs first; only then is the packed sensitivity row read and unpacked
            // into zone index 3.
            base.fillFieldInDB();

            //Получаем значение сенса время регистрации
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select Sense from ЗОНА where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_ЗОНЫ = 4");
            if (Func.isNullCount(dv))
            {
                byte[] b = new byte[4];
                // Inverse of the packing in createPriborDB: bytes 0..1 are the sensitivity, byte 2
                // the angle.
                b = System.BitConverter.GetBytes(Convert.ToInt32(dv[0]["Sense"]));
                // Example: a stored 100 unpacks to sensitivity 100 and angle false. Only two bytes
                // are read as Int16, so 40000 would come back as -25536.
                _arrLineIN[3]._sencitiv = System.BitConverter.ToInt16(b, 0);
                _arrLineIN[3]._angle = b[2] == 0 ? false : true;
            }
        }
    }
       #endregion
}
