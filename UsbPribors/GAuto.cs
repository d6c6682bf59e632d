/*
 * Models one panel that is programmed over USB, and converts its settings between a flat byte
 * image and the in-memory lists of lines, keys, users and partitions. Its own layout puts the
 * general bits at 0xC80, 4-byte line records from 0xC00, 16-byte key records from 0x400, and a
 * 1024-byte communicator image at 0x000 that holds users at 0x78 and 14-byte zone names at 0x278.
 * convertArrInField fills the objects from such an image, and convertFieldInByte rebuilds the
 * image from them. fillQueue and its helpers turn the image into fixed-size packets, each ending
 * in a checksum, and add them to the shared MetaDataProgramm.wp queue, with a write framed by the
 * "Begin" and "End" packets. Whether the first communicator's name is "no" or "find" decides if
 * the communicator section, menu button and read/write blocks are used. The class also defines the
 * grid columns, the event and device catalogues, and the enabled state of the menu buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;              // Регулярные выражения 
using System.Globalization;
using System.IO;                                   // Чтение двоичных файлов
using System.Collections;

namespace UsbPribors
{
     /// <summary>
     /// Panel model for one USB-programmed device. Its collections such as _arrLineIN, _arrKey,
     /// _arrUsers, _arrPartition and _arrModem come from the base class, and the conversion methods
     /// below read and fill them in place.
     /// </summary>
     [Serializable]
     public  class GAuto : PriborAuto
     {
          #region Переменные
          /// <summary>
          /// Size of the key list: createArrKey ignores its argument and passes this value to the
          /// base. With 16 bytes per key, 64 keys span 0x400..0x7FF of the settings image.
          /// </summary>
          private int countKey = 64;             // Количество ключей
          /// <summary>
          /// Size of the radio-device list: createArrRR hands this value to the base instead of the
          /// caller's count.
          /// </summary>
          private int countRR = 32;              // Количество радиоустройств
          /// <summary>
          /// Size of the user list: createArrUsers passes it to the base. With 32-byte user records
          /// starting at 0x78, 16 users end exactly at 0x278, where the zone names begin.
          /// </summary>
          private int countUser = 16;             // Количество пользователей
          /// <summary>
          /// Size of the schedule list: createArrSchedule passes it to the base, ignoring the
          /// caller's argument.
          /// </summary>
          private int countSchedule = 10;         // Количество расписания
          #endregion

          #region Конструктор
          /// <summary>
          /// Builds a USB-programmed device in the identification state. _countZone sets how many
          /// lines getArrByteinPriborKey walks when it packs the per-zone bits of a key.
          /// </summary>
          public GAuto(int identifPribor, int _countZone, int idPribor)
             : base(idPribor, identifPribor)
          {
               _typeInterfise = typeInterficeProgramming.Usb;
               // The device starts in the identification state until the rest of the program moves
               // it on.
               this._statePribor = (int) enStatePribor.identification;
               this._countZone = _countZone;
               this._idPribor = idPribor;
               this._identifPribor = identifPribor;
               // The parameter list starts empty: controlField clears and refills _arrNV for each
               // edited cell, and getTextParamm and getValueParamm read it.
               _arrNV = new List<NV>();
               _arrHoliday = new List<HolidayItem>();
               // Three captions for zones and radio devices, used where the program words a zone
               // or group of zones.
               _textZoneRR = new string[3];
               _textZoneRR[0] = "Зона";
               _textZoneRR[1] = "Зона";
               _textZoneRR[2] = "Зоны";
     
          }

          /// <summary>
          /// Sets no fields of its own, so the lists made by the other constructor stay unset until
          /// the create methods are called.
          /// </summary>
          public GAuto()
          {
          }
          #endregion

          #region Методы
          /// <summary>
          /// Создание массива параметров счетчиков
          /// </summary>
          public override void getArrField()
          {
               // Column descriptors for the general-settings grid. Each key such as "pcn1mode" or
               // "autoSet" matches a field that arrPriborInByteGen decodes and arrByteInPriborGen
               // encodes, and the last string is the help text shown for that setting.
               _arrFieldGen = new List<arrFieldObj>();
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int) typeIntervalParamm.apt, "pcn1mode", "Режим работы реле ПЦН1", "100", "\n\r   •\t «Замкнут, если все в норме» - контакты реле замкнуты, если все р/у в норме, нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности р/у), если хотя бы одно р/у нарушено или снято с охраны – контакты реле размыкаются; \n\r   •\t«Разомкнут, если тревога» - контакты реле замкнуты, если р/у которые поставлены на охрану в норме. Контакты реле размыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Замкнут, если тревога» - контакты реле разомкнуты, если р/у которые поставлены на охрану в норме. Контакты реле замыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;" ));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int) typeIntervalParamm.apt, "pcn2mode", "Режим работы реле ПЦН2", "100", "\n\r   •\t «Замкнут, если все в норме» - контакты реле замкнуты, если все р/у в норме, нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности р/у), если хотя бы одно р/у нарушено или снято с охраны – контакты реле размыкаются; \n\r   •\t«Разомкнут, если тревога» - контакты реле замкнуты, если р/у которые поставлены на охрану в норме. Контакты реле размыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Замкнут, если тревога» - контакты реле разомкнуты, если р/у которые поставлены на охрану в норме. Контакты реле замыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;" ));

               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int) typeIntervalParamm.apt, "pcn3", "Режим работы ПЦН 3", "100", "\n\r   •\t«Замкнут, если все в норме» - контакты реле НР и ПР замкнуты, если все р/у в норме, нет неисправностей в системе (все р/у поставлены на охрану и отсутствуют тревоги и неисправности), если хотя бы одно р/у нарушено, снято с охраны или возникла любая неисправность в системе – контакты реле НР и ПР размыкаются; \n\r   •\t«Разомкнут, если тревога» - контакты реле НР и ПР замкнуты, если р/у которые поставлены на охрану в норме. Контакты реле НР и ПР размыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Замкнут, если тревога» - контакты реле НР и ПР разомкнуты, если р/у которые поставлены на охрану в норме. Контакты реле НР и ПР замыкаются, если нарушено хотя бы одно р/у; \n\r   •\t«Удалённое управление» - управление реле ПЦН с телефонов оповещения, с брелоков и при помощи сценариев;" ));

               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int) typeIntervalParamm.apt, "autoSet", "Автовозврат для охранных зон", "100", "\n\r   Автовозврат в режим охраны для охранных р/у (нет / да, через 3 минуты)"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "zv", "Подтверждение звуком постановки/снятия ключом", "100", "\n\r   Подтверждение звуком постановки/снятия ключами разделов внешним звуковым оповещателем и радиоканальными оповещателями (да / нет)"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "fireNoGet", "Разрешить выдачу сигнала 'Внимание' на ПЦН", "100", "\n\r   Выдача сигнала «Внимание» на ПЦН1/2/3 (для пожарных р/у) – да/нет"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "fireZv", "Ограничение времени звучания сирены при 'Пожаре'", "100", "\n\r   Время звучания внешнего звукового оповещателя (сирены) и радиоканальных оповещателей при «Пожаре» (не ограничено / ограничено 3 минуты)"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "numFaultPcn", "Извещение о неисправности на реле ПЦН1 (кроме СЛ)", "100", "\n\r   Извещение о неисправности прибора (ЦБ) на реле ПЦН2 – да/нет; \n\r   •\tДа – извещение «Неисправность ЦБ» выдаётся на реле ПЦН2 при появлении любой неисправности ЦБ, за исключением неисправности «отсутствие сети 220В»; \n\r   •\tНет – извещение «Неисправность ЦБ» не выдаётся на реле ПЦН2;"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "fault220", "Извещение об отсутствии 220В на реле ПЦН1", "100", "\n\r   Извещение об отсутствии 220В на реле ПЦН2 – да/нет; \n\r   •\tДа – при появлении неисправности «отсутствие сети 220В» на реле ПЦН2 выдаётся извещение «Неисправность ЦБ. Сеть 220В»; \n\r   •\tНет – извещение «Неисправность ЦБ. Сеть 220В» на реле ПЦН2 не выдаётся;"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "nummSim1", "Номер SIM в слоте1 коммуникатора", "100", "\n\r   Номер SIM карты установленной в слот 1"));
               _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[1], 2, "nummSim2", "Номер SIM в слоте2 коммуникатора", "100", "\n\r   Номер SIM карты установленной в слот 2"));

               // Columns of the zone grid. Columns marked AllZone apply to every zone type, while
               // the two marked SecuryZone apply to security zones only. The "typeZone" key is the
               // one controlField turns into its own three-item ComboBox.
               _arrFieldLine = new List<arrFieldObj>();

               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "captureZone", "Название", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "typeZone", "Тип зоны", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "addRU", "Добавить РУ", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "nameZone", "Описание", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "part", "Раздел", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "note", "Круглосуточность", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "pcnPTV", "Номер ПЦН для вывода пожар, тревога, внимание", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "mode", "Тактика", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.AllZone }, (int)typeIntervalParamm.apt, "dopMode", "Атрибут", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.SecuryZone }, (int)typeIntervalParamm.apt, "tihTr", "Тихая тревога", "100"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1] { typeZonePribor.SecuryZone }, (int)typeIntervalParamm.apt, "zadSirVh", "Задержка сирены на вход", "100"));
               // These two columns, and the two SIM-number fields above, pass 2 where the others
               // pass typeIntervalParamm.apt.
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "callNarad", "Вызов наряда при срабатывании", "130"));
               _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[1], 2, "areaRoom", "Площадь покрытия, кв.м.", "130"));

               _arrFieldKey = new List<arrFieldObj>();
               // Columns of the key grid. The "tma" column is the key type, which controlField
               // builds as a ComboBox that offers the master key only while no other key holds it.
               _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "del", "Удалить", "60"));
               _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "numKey", "Номер", "50"));
               _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "tmk", "Идентификатор", "200"));
               _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "tma", "Тип ключа", "200"));
               _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "tml", "Раздел", "200"));

               //Таба настроек модема
               //Таб общих настроек
               _arrFieldModemGen = new List<arrFieldObj>();
               // Columns of the communicator's general tab. They are laid out here only; the bytes
               // for them come from the modem object in _arrModem[0].
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "DialNummGTS", "Режим набора ГТС", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "WaitAnswer", "Ожидание ответа ГТС", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "countSIM", "Используемое количество SIM", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "QueryPass", "Запрос пароля", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "TimeToLive", "Время жизни голос. извещения", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Mikr", "Чувствительность микрофона", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "ZaprosGTS", "Разрешить запрос по ГТС", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "ZoneDisableGTS", "Зоны для ответа на звонок по ГТС", "100"));
               _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "ZoneRemoutControl", "Зоны для удаленного снят/пост", "100"));

               //Табл настроек баланса
               _arrFieldModemBalans = new List<arrFieldObj>();
               // Balance columns: one USSD query and one lower threshold for each of the two SIM
               // slots.
               _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NummBalans1", "USSD запрос баланса SIM1", "100"));
               _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "MarkBalans1", "Нижний порог баланса SIM1", "100"));
               _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NummBalans2", "USSD запрос баланса SIM2", "100"));
               _arrFieldModemBalans.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "MarkBalans2", "Нижний порог баланса SIM2", "100"));

               //Таб настроек температуры
               _arrFieldModemTemper = new List<arrFieldObj>();
               // Temperature columns: upper and lower thresholds for each of two sensors, plus the
               // minimum interval between threshold reports.
               _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "TopTemperature1", "Верхний порог темп.датчика 1", "100"));
               _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "BottomTemperature1", "Нижний порог темп.датчика 1", "100"));
               _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "TopTemperature2", "Верхний порог темп.датчика 2", "100"));
               _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "BottomTemperature2", "Нижний порог темп.датчика 2", "100"));
               _arrFieldModemTemper.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "KontrAfterFailure", "Сообщать о выходе за порог не чаще", "100"));

               // таба пользователи
               _arrFieldUsers = new List<arrFieldObj>();
               // Columns of the phone/user grid. When controlField is called with nameGrid
               // "dgvPhone", its choice lists come from GetParammSettings.parammPhone.
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Del", "Удалить", "60"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "numUser", "Номер", "50"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Numm", "Номер телефона", "125"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Kanal", "Канал", "50"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "TimeDialing", "Время дозвона", "105"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Event", "Событие", "100"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Zone", "Зоны", "125"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "PosOpoveh", "Порядок оповещения", "110"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Key", "Ключ", "145"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "PostSnat", "Свои пост/снят", "105"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Pass", "Пароль", "100"));
               _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NoGSM", "Пропадание GSM", "100"));

               // таба состояния Линий
               _arrFieldStateLine = new List<arrFieldObj>();
               // Columns of the line-state view: line number, type, state and voltage.
               _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NumberZone", "Номер линии", "100"));
               _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "type", "Тип", "100"));
               _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "state", "Состояние", "100"));
               _arrFieldStateLine.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Napr", "Напряжение", "100"));

               // таба состояния Комуникаторов
               _arrFieldStateKomm = new List<arrFieldObj>();
               // Columns of the communicator-state view. The displayed labels (versions,
               // temperatures, GSM operator, balance, signal level) are what the view shows,
               // whatever the key strings say.
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NumberPhone", "Аппаратная версия", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Cana", "Программная версия", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "TimeDialing", "Температура 1", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Event", "Оператор GSM 1", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "IdLine", "Баланс 1", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "SettingSMS", "Уровень GSM сигнала 1", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "IdKey", "Температура 2", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "NotSendTM", "Оператор GSM 2", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Password", "Баланс 2", "100"));
               _arrFieldStateKomm.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "FailtGSM", "Уровень GSM сигнала 2", "100"));

               //табл состяния выхода на ПЦН
               _arrFieldStateFailure = new List<arrFieldObj>();
               // Columns of the output and fault-state view: siren, lamp, the three PCN relays,
               // battery, mains, backup power, the connecting lines and the housing.
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Sir", "Сирена", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Lampa", "Лампа", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "PCN3", "Реле ПЦН3 и выход ОК", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "PCN1", "Реле ПЦН1", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "PCN2", "Реле ПЦН2", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "AB", "Напряжение АБ", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "V220V", "Сеть 220В.", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "ResPit", "Резервное питание", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Prizm200I", "Неисправность Призмы 200И", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "OK1", "Соединительная линия ОК", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "OK2", "Соединительная линия Сирена", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "LineLampa", "Соединительная линия Лампа", "100"));
               _arrFieldStateFailure.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "Korpuc", "Корпус", "100"));

               // таба состояния Радиоустройств
               _arrFieldStateDevice = new List<arrFieldObj>();
               // Columns of the radio-device state view: type, zone, link, power, faults, housing
               // and alarms.
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "type", "Тип", "100"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "nummZone", "Зона", "40"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "stateConn", "Наличие связи", "110"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "statePitan", "Питание", "260"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "stateFault", "Неисправности", "110"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "stateKorpus", "Корпус", "60"));
               _arrFieldStateDevice.Add(new arrFieldObj(new typeZonePribor[1], (int)typeIntervalParamm.apt, "stateAlarm", "Тревоги", "100"));

          }
          /// <summary>
          /// The argument is ignored; the base always receives countKey, so this model's key count
          /// is fixed at 64.
          /// </summary>
          public override void createArrKey(int countKey1)
          {
               base.createArrKey(countKey);
          }

          /// <summary>
          /// The argument is ignored; the base receives countRR (32).
          /// </summary>
          public override void createArrRR(int countRR1)
          {
               base.createArrRR(countRR);
          }
          public override void createArrModem()
          {
               // The modem list is replaced on every call, so objects from an earlier call,
               // together with their _isRead flags, are dropped.
               _arrModem = new List<Modem>();

               // Index 0 is the GSM modem (GAuto's fields and KommGSMParamm1 are GSM, its 1024-byte
               // image holds users at 0x78 and zone names at 0x278 as ModemGSM builds them).
               // `convertArrInField` and `convertFieldInByte` use only `_arrModem[0]`.
               _arrModem.Add(new ModemGSM(1));
               _arrModem.Add(new ModemIP(2));
          }
          /// <summary>
          /// The argument is ignored; the base receives countUser (16).
          /// </summary>
          public override void createArrUsers(int countUser1)
          {
               base.createArrUsers(countUser);
          }
          /// <summary>
          /// The argument is ignored; the base receives countSchedule (10).
          /// </summary>
          public override void createArrSchedule(int countSchedule1)
          {
               base.createArrSchedule(countSchedule);
          }
          public override void createArrTypeDevice()
          {
               // Catalogue of supported radio device types, built fresh on each call. Each entry
               // has a numeric id from 1 to 7, a display name and two further integers passed to
               // TypeDevice.
               _arrTypeDevice = new List<TypeDevice>();
               _arrTypeDevice.Add(new TypeDevice(1, "Призма-Р2", 2, 1));
               _arrTypeDevice.Add(new TypeDevice(2, "ДИП-Р2", 0, 0));
               _arrTypeDevice.Add(new TypeDevice(3, "ДИП-ИП-Р2", 0, 0));
               _arrTypeDevice.Add(new TypeDevice(4, "ИПР-Р2", 0, 0));
               _arrTypeDevice.Add(new TypeDevice(5, "Призма-Р2М", 2, 1));
               _arrTypeDevice.Add(new TypeDevice(6, "Рапид-Р2", 1, 0));
               _arrTypeDevice.Add(new TypeDevice(7, "Полюс-Р2", 1, 0));
          }
          /// <summary>
          /// Adds no key types, so whatever key-type list the object already has stays unchanged.
          /// </summary>
          public override void createArrTypeKey()
          {
          }
          public override void createArrTypeEvent()
          {
               // Event catalogue. The first seven ids come from typeEventIndex, and the last four
               // use the literal ids 8 to 11.
               _arrTypeEvent = new List<TypeDevice>();
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Sbros, "Снят", 2, 1));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Postanovka, "Норма (постановка)", 0, 0));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.TihTrevoga, "Тих. тревога", 0, 0));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Trevoga, "Тревога", 0, 0));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Vnimanie, "Внимание", 2, 1));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Pojar, "Пожар", 1, 0));
               _arrTypeEvent.Add(new TypeDevice((int)typeEventIndex.Neispravnost, "Неисправность", 1, 0));
               _arrTypeEvent.Add(new TypeDevice(8, "Протечка", 2, 0));
               _arrTypeEvent.Add(new TypeDevice(9, "Превышение температурного порога", 2, 1));
               _arrTypeEvent.Add(new TypeDevice(10, "Понижение температуры", 2, 1));
               _arrTypeEvent.Add(new TypeDevice(11, "Сработка ЛК", 2, 1));
          }
          /// <summary>
          /// Установка связок зон с объектами
          /// </summary>
          public override void loadObjToPart()
          {
               // The partition-to-object links are loaded only in database mode and only when the
               // device has a database id; -1 means it has none, and then the partitions keep
               // their current object fields.
               if (MetaDataProgramm.isDBRaldador && _idPribor != -1)
               {
                    // Fetches every non-deleted partition of this device. The left join keeps
                    // partitions with no object, so nummObj and idObj come back as DBNull for
                    // them.
                    DataView dvRowObj = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, " +
                                                               "РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj from РАЗДЕЛ " +
                                                               "left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА where РАЗДЕЛ.УДАЛЕН = false and " +
                                                               "РАЗДЕЛ.КОД_ПРИБОРА = " + _idPribor);
                    // A null view means the query produced nothing usable, and no partition is
                    // changed.
                    if (dvRowObj != null)
                    {
                         for (int r = 0; r < dvRowObj.Count; r++)
                         {
                              // Every returned partition row is applied. A row whose partition
                              // number is not in the list is skipped.
                              Partition itemPart = _arrPartition.Find(p => p._nummPart == Convert.ToInt32(dvRowObj[r]["nummPart"].ToString()));
                              if (itemPart == null)
                                  continue;
                              // A missing object number is stored as 0, which stands for "no
                              // object" in the partition.
                              if (dvRowObj[r]["nummObj"] != DBNull.Value)
                                  itemPart._nummObject = Convert.ToInt32(dvRowObj[r]["nummObj"].ToString());
                              else
                                  itemPart._nummObject = 0;
                              if (dvRowObj[r]["idObj"] != DBNull.Value)
                                  itemPart._idObject = Convert.ToInt32(dvRowObj[r]["idObj"].ToString());
                              else
                                  itemPart._idObject = 0;
                              if (dvRowObj[r]["idObj"] != DBNull.Value)
                                  itemPart._kodPart = Convert.ToInt32(dvRowObj[r]["idPart"].ToString());
                              else itemPart._kodPart = 0;
                         }
                    }
               }
          }

          /// <summary>
          /// Builds the list of sections the user can tick for reading or writing. Each entry pairs
          /// a caption with a partRead value and an initial selection flag, 1 meaning ticked.
          /// fillQueue looks the entries up by value and acts only on those with select == 1.
          /// </summary>
          public override List<NV> createListPartArray()
          {
               List<NV> _arrListPart = new List<NV>();

               _arrListPart.Add(NVFabric.CreateInt("Основные", (int)partRead.generalSettings, 1));
               _arrListPart.Add(NVFabric.CreateInt("Зоны", (int)partRead.line, 1));
               _arrListPart.Add(NVFabric.CreateInt("Ключи", (int)partRead.key, 1));
               // The communicator section starts ticked only when the first communicator has been
               // identified, that is, its name is neither "no" nor "find".
               _arrListPart.Add(NVFabric.CreateInt("Коммуникатор 1", (int)partRead.kommAuto, (_listKomm[0].name != "no" && _listKomm[0].name != "find") ? 1 : 0));
               // The radio-device section starts ticked only when MetaDataProgramm.isRR is set.
               // fillQueue checks the same flag again before queuing radio reads.
               _arrListPart.Add(NVFabric.CreateInt("Радиоустройства", (int)partRead.rr, (MetaDataProgramm.isRR ? 1 : 0)));

               return _arrListPart;
          }

          public override void createButtons()
          {
               // Builds seven captionless menu buttons. Each carries an NN tag whose key ("pr",
               // "zn", "ky", "pt", "km0000", "st", "ws") is what enabledButtonMenu searches for,
               // so these keys and the lookups there must stay the same. name2 starts empty and
               // gets a style key later.
               _arrButtons = new List<LinkLabel>();
               LinkLabel button = new LinkLabel();
               button.Text = "";
               button.Tag = new NN("pr", "");
               button.Height = 27;
               _arrButtons.Add(button);
               LinkLabel button1 = new LinkLabel();
               button1.Text = "";
               button1.Tag = new NN("zn", "");
               button1.Height = 27;
               _arrButtons.Add(button1);
               LinkLabel button2 = new LinkLabel();
               button2.Text = "";
               button2.Tag = new NN("ky", "");
               button2.Height = 27;
               _arrButtons.Add(button2);
               LinkLabel button3 = new LinkLabel();
               button3.Text = "";
               button3.Tag = new NN("pt", "");
               button3.Height = 27;
               _arrButtons.Add(button3);
               LinkLabel button4 = new LinkLabel();
               button4.Text = "";
               button4.Tag = new NN("km0000", "");
               button4.Height = 27;
               _arrButtons.Add(button4);
               LinkLabel button7 = new LinkLabel();
               button7.Text = "";
               button7.Tag = new NN("st", "");
               button7.Height = 27;
               _arrButtons.Add(button7);
               LinkLabel button8 = new LinkLabel();
               button8.Text = "";
               button8.Tag = new NN("ws", "");
               button8.Height = 27;
               _arrButtons.Add(button8);
          }
          /// <summary>
          /// Sets each menu button's Visible and Enabled state from the connection state, the
          /// configuration-read flag and the auto-update mode, then stores a style key in each
          /// tag's name2. The buttons must already exist through createButtons, or the lookups find
          /// null. The returned list is always empty; all results are left on the buttons in
          /// _arrButtons.
          /// </summary>
          public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
          {
               // Buttons are found by comparing Tag.ToString() with the keys assigned in
               // createButtons.
               LinkLabel btnPr = _arrButtons.Find(b => b.Tag.ToString() == "pr");
               LinkLabel btnRR = _arrButtons.Find(b => b.Tag.ToString() == "zn");
               LinkLabel btnKei = _arrButtons.Find(b => b.Tag.ToString() == "ky");
               LinkLabel btnPartit = _arrButtons.Find(b => b.Tag.ToString() == "pt");
               LinkLabel btnKomm = _arrButtons.Find(b => b.Tag.ToString() == "km0000");
               LinkLabel btnState = _arrButtons.Find(b => b.Tag.ToString() == "st");
               

               LinkLabel btnSoft = _arrButtons.Find(b => b.Tag.ToString() == "ws");

               // Every button is made visible first. Only the disconnected, configuration-not-read
               // branch hides any of them again.
               btnPr.Visible= true;
               btnRR.Visible = true;
               btnKei.Visible = true;
               btnPartit.Visible = true;
               btnKomm.Visible = true;
               btnState.Visible = true;
               
               btnSoft.Visible = true;
               if (MetaDataProgramm.isConnect)       //当有设备连接上
               {
                    if (MetaDataProgramm.isReadConf)      //读配置确定
                    {
                         // With a device connected and its configuration read, the section buttons
                         // work only outside auto-update. During auto-update they are all
                         // disabled, and the software button stays usable in both cases.
                         if (AutoUpdate == isAutoUpdate.not)
                         {
                              btnPr.Enabled = true;
                              btnRR.Enabled = true;
                              btnKei.Enabled = true;
                              btnPartit.Enabled = true;
                              btnState.Enabled = true;
                              // The communicator button is enabled only when the first
                              // communicator was identified, the same test that gates the
                              // communicator read and write blocks in fillQueue.
                              if (_listKomm[0].name != "no" && _listKomm[0].name != "find")
                              {
                                   btnKomm.Enabled = true;
                              }
                              else
                              {
                                   btnKomm.Enabled = false;
                              }
                              
                              btnState.Enabled = true;
                         }
                         else
                         {
                              btnPr.Enabled =
                               btnRR.Enabled =
                               btnKei.Enabled =
                               btnPartit.Enabled =
                               btnKomm.Enabled =
                               btnState.Enabled = 
                               false;
                         }
                         btnSoft.Enabled = true;
                    }
                    else
                    {
                         // Connected but configuration not yet read: the section buttons are shown
                         // but disabled, and btnSoft.Enabled is left as it was.
                         btnPr.Visible= true;
                         btnRR.Visible = true;
                         btnKei.Visible = true;
                         btnPartit.Visible = true;
                         btnKomm.Visible = true;
                         btnState.Visible = true;
                         
                         btnSoft.Visible = true; 

                         btnPr.Enabled =
                          btnRR.Enabled =
                          btnKei.Enabled =
                          btnPartit.Enabled =
                          btnKomm.Enabled =
                          btnState.Enabled = false;
                    }
               }
               else
               {
                    // Disconnected after a configuration read: every button in the list is
                    // disabled, the software button included.
                    if (MetaDataProgramm.isReadConf)
                    {
                         foreach (LinkLabel button in _arrButtons)
                         {
                              button.Enabled = false;
                         }
                    }
                    else
                    {
                         // Disconnected with no configuration read: only the software button is
                         // shown and enabled.
                         btnPr.Visible = false;
                         btnRR.Visible = false;
                         btnKei.Visible = false;
                         btnPartit.Visible = false;
                         btnKomm.Visible = false;
                         btnState.Visible = false;
                         
                         btnSoft.Visible = true;

                         btnSoft.Enabled = true;
                    }
               }
               // Each button's style key follows one rule: "...Curr" when nameForm contains the
               // section word (for example a form name containing "Zone" marks the zone button),
               // otherwise "...Button" if enabled or "...ButtonBlock" if disabled.
               if (nameForm.IndexOf("Pribor") == -1)
               {
                    if (btnPr.Enabled)
                         ((NN)btnPr.Tag).name2 = "priborButton";
                    else
                         ((NN)btnPr.Tag).name2 = "priborButtonBlock";
               }
               else
               {
                    ((NN)btnPr.Tag).name2 = "priborButtonCurr";
               }
               if (nameForm.IndexOf("Zone") == -1)
               {
                    if (btnRR.Enabled)
                         ((NN)btnRR.Tag).name2 = "zoneButton";
                    else
                         ((NN)btnRR.Tag).name2 = "zoneButtonBlock";
               }
               else
               {
                    ((NN)btnRR.Tag).name2 = "zoneButtonCurr";
               }
               if (nameForm.IndexOf("Key") == -1)
               {
                    if (btnKei.Enabled)
                         ((NN)btnKei.Tag).name2 = "keyButton";
                    else
                         ((NN)btnKei.Tag).name2 = "keyButtonBlock";
               }
               else
               {
                    ((NN)btnKei.Tag).name2 = "keyButtonCurr";
               }
               if (nameForm.IndexOf("Partition") == -1)
               {
                    if (btnPartit.Enabled)
                         ((NN)btnPartit.Tag).name2 = "partitionButton";
                    else
                         ((NN)btnPartit.Tag).name2 = "partitionButtonBlock";
               }
               else
               {
                    ((NN)btnPartit.Tag).name2 = "partitionButtonCurr";
               }
               if (nameForm.IndexOf("Komm") == -1)
               {
                    if (btnKomm.Enabled)
                         ((NN)btnKomm.Tag).name2 = "kommButton";
                    else
                         ((NN)btnKomm.Tag).name2 = "kommButtonBlock";
               }
               else
               {
                    ((NN)btnKomm.Tag).name2 = "kommButtonCurr";
               }
               if (nameForm.IndexOf("State") == -1)
               {
                    if (btnState.Enabled)
                         ((NN)btnState.Tag).name2 = "stateButton";
                    else
                         ((NN)btnState.Tag).name2 = "stateButtonBlock";
               }
               else
               {
                    ((NN)btnState.Tag).name2 = "stateButtonCurr";
               }
               if (nameForm.IndexOf("Soft") == -1)
               {
                    if (btnSoft.Enabled)
                         ((NN)btnSoft.Tag).name2 = "softButton";
                    else
                         ((NN)btnSoft.Tag).name2 = "softButtonBlock";
               }
               else
               {
                    ((NN)btnSoft.Tag).name2 = "softButtonCurr";
               }
               // Always an empty list; callers read the buttons' states directly.
               return new List<LinkLabel>();
          }
          /// <summary>
          /// создание массива видов сценариев
          /// </summary>
          public override void createArrTypeModeSchedule()
          {
               // Scenario catalogue: ten control scenarios keyed by typeLogigControllSchedule
               // values, each with a display name and two further TypeDevice integers.
               _arrTypeModeSchedule = new List<TypeDevice>();
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.kotelif, "Управление обогревом (отоплением) по температуре", 2, 1));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.teplPol, "Включение теплого пола (жалюзи) по расписанию", 0, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.protechka, "Контроль водопротечки", 0, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.toVklKlap, "Периодическое ТО водяных клапанов", 0, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.exitHouse, "Частичное отключение энергии при выходе из дома", 2, 1));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.avarOsv, "Аварийное освещение", 1, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.envLamp, "Автоматизация охраны периметра", 1, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.onOffEvent, "Включение/Выключение устройства по событию", 2, 0));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.fireClapan, "Удаление дыма через клапан", 2, 1));
               _arrTypeModeSchedule.Add(new TypeDevice((int)typeLogigControllSchedule.fireGoodClapan, "Активация огнезащитного клапана", 2, 1));
          }
          public override byte[] createArrByteForPocketsWrite()
          {
               // Write packet, 23 bytes: byte 0 is the total length, byte 1 is 255, byte 2 is the
               // command, bytes 3..5 address the register, bytes 6..21 carry 16 data bytes, and
               // byte 22 is left for the checksum. Callers fill bytes 4..21 as needed and set the
               // checksum last.
               byte[] array = new byte[23];
               array[0] = 23;
               array[1] = 255;
               array[2] = (byte)bufferCommandWrite.setting;
               array[3] = 00;
               array[4] = 00;
               array[5] = 00;
               return array;
          }
          public override byte[] createArrByteForPocketsRead()
          {
               // Read packet, 7 bytes: length, 255, the findOutState command, bytes 3..5 for the
               // register, and the checksum in byte 6.
               byte[] array = new byte[7];
               array[0] = 7;
               array[1] = 255;
               array[2] = (byte)bufferCommandWrite.findOutState;
               array[3] = 00;
               array[4] = 00;
               return array;

          }

          /// <summary>
          /// Queues two read requests, both for the communicator-state register. The loop counter
          /// is not put into the packet, so the two packets are identical.
          /// </summary>
          public override void connectPock()
          {
               for (int i = 216; i <= 217; i++)//Читаем состояние коммуникаторов
               {
                    byte[] arrayByte = createArrByteForPocketsRead();
                    arrayByte[5] = (byte)registersForFindOutState.commState;
                    // The checksum is stored only after the register byte is set, because it is
                    // computed over the packet as it stands; any change after this line would need
                    // a new checksum.
                    arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                    MetaDataProgramm.wp.AddPocketWrite(arrayByte);
               }
          }
          /// <summary>
          /// Конвертер полей в массив байт для отправки в прибор
          /// </summary>
          /// <param name="action">
          /// viewAction:
          ///        "write"         -записать один блок "advTing"-доп. настройки
          ///        "read"          -читать одну запись 
          /// </param>
          /// <param name="pocketNull"> Массив первого элемента здесь нужен для записи состояния настроек</param>
          /// <param name="dataSettings"> Массив байт содержащий настройки</param>
          /// <param name="listPart">Текущие выбранные разделы чтения</param>
          public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
          {
               // Each query collects the listPart entries for one section value. Only the first
               // match counts, and only if its select is 1; an empty result means the section is
               // skipped.
               var arrFind1 = (from nv in listPart
                               where nv.value == (int)partRead.generalSettings
                               select nv).ToList();
               var arrFind2 = (from nv in listPart
                               where nv.value == (int)partRead.line
                               select nv).ToList();
               var arrFind4 = (from nv in listPart
                               where nv.value == (int)partRead.key
                               select nv).ToList();
               var arrFind7 = (from nv in listPart
                               where nv.value == (int)partRead.rr
                               select nv).ToList();
               var arrFind8 = (from nv in listPart
                               where nv.value == (int)partRead.kommAuto
                               select nv).ToList();
               switch (action)
               {
                    case "write":
                         // A write is always framed: "Begin" is queued first and "End" last, with
                         // the selected section blocks in between.
                         fillQueueWriteEntity("Begin", pocketNull, dataSettings);         //ком. управления (начало записи)
                         if (arrFind1 != null && arrFind1.Count != 0 && arrFind1[0].select == 1)
                         {
                              fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                         }
                         if (arrFind2 != null && arrFind2.Count != 0 && arrFind2[0].select == 1)
                         {
                              fillQueueWriteEntity("LineParamm", pocketNull, dataSettings);
                         }
                         // Zone names are queued on every write, whether or not the zone section
                         // is ticked.
                         fillQueueWriteEntity("NameZone", pocketNull, dataSettings);
                         if (arrFind4 != null && arrFind4.Count != 0 && arrFind4[0].select == 1)
                         {
                              fillQueueWriteEntity("KeyParamm", pocketNull, dataSettings);
                         }
                         // The communicator block is written only when its section is ticked and
                         // the first communicator is identified. fillQueueWriteEntity then queues
                         // blocks only for a communicator named "GT".
                         if (arrFind8 != null && arrFind8.Count != 0 && arrFind8[0].select == 1 && _listKomm[0].name != "no" && _listKomm[0].name != "find")
                         {
                              fillQueueWriteEntity("KommGSMParamm1", pocketNull, dataSettings);
                         }
                         fillQueueWriteEntity("End", pocketNull, dataSettings);                     //ком. управления    (конец записи одной таблицы)
                         break;
                    case "read":
                         // For reads, the zone records and the zone names are requested together,
                         // under the same zone tick.
                         if (arrFind1 != null && arrFind1.Count != 0 && arrFind1[0].select == 1)
                         {
                              fillQueueReadEntity("genParamm");
                         }
                         if (arrFind2 != null && arrFind2.Count != 0 && arrFind2[0].select == 1)
                         {
                              fillQueueReadEntity("LineParamm");
                              fillQueueReadEntity("NameZone");
                         }
                         if (arrFind4 != null && arrFind4.Count != 0 && arrFind4[0].select == 1)
                         {
                              fillQueueReadEntity("KeyParamm");
                         }
                         // General state, and later line state, are requested on every read,
                         // whatever sections are ticked.
                         fillQueueReadEntity("stateGenParamm");
                         if (arrFind8 != null && arrFind8.Count != 0 && arrFind8[0].select == 1 && _listKomm[0].name != "no" && _listKomm[0].name != "find")
                         {
                              fillQueueReadEntity("stateKommGSMParamm");
                              fillQueueReadEntity("KommGSMParamm1");
                              // Marks the GSM modem as read so that its data can be treated as
                              // loaded. Only this branch sets the flag.
                              _arrModem[0]._isRead = true;
                         }
                         fillQueueReadEntity("stateLineParamm");
                         // Radio-device state and the learning-mode check are requested only when
                         // the section is ticked and radio support is on.
                         if (arrFind7 != null && arrFind7.Count != 0 && arrFind7[0].select == 1 && MetaDataProgramm.isRR)
                         {
                              fillQueueReadEntity("stateLineRR");
                              fillQueueReadEntity("trainingDevice");
                         }
                         break;
               }
          }
          /// <summary>
          /// Конвертер полей в массив байт с сортировкой по заданным параметрам
          /// </summary>
          /// <param name="viewAction">
          /// viewAction:
          ///         "Begin"     - начало записи;
          ///         "genParamm" - основные параметры
          ///         "LineParamm"- зоны
          ///         "KeyParamm" - ключи
          ///         "NameZone"  - имена зон
          ///         "End"       - конец записи;
          ///         "SettingDevice", "stateAddDevice", "EndDevice", "resetDevice",
          ///         "modeWriteRR", "modeNoWriteRR" - команды радиоустройствам
          /// </param>
          /// <param name="pocketNull"> Массив первого элемента здесь нужен для записи состояния настроек</param>
          /// <param name="dataSettings"> Массив байт содержащий настройки</param>
          public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
          {
               // k is the offset in dataSettings of the 16 bytes copied into the packet being
               // built.
               int k = 0;
               switch (viewAction)
               {
                    case "Begin":
                         byte[] arrayByteBegin = createArrByteForPocketsWrite();
                         // The "Begin" packet carries the first two bytes of pocketNull in bytes 7
                         // and 8, while byte 5 (the register) stays 0.
                         arrayByteBegin[7] = pocketNull[0];
                         arrayByteBegin[8] = pocketNull[1];
                         arrayByteBegin[arrayByteBegin.Length - 1] = Func.calcCheckSumm(arrayByteBegin);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteBegin);
                         break;
                    case "genParamm":
                         byte[] arrayByte = createArrByteForPocketsWrite();
                         // Register 0xC9 (201) holds the general settings. The offset follows the
                         // same (register − 1) × 16 rule as the other blocks: 200 × 16 = 3200 =
                         // 0xC80, where arrByteInPriborGen's 4 bytes are stored.
                         arrayByte[5] = 0xc9;
                         k = 0xC80;
                         Array.Copy(dataSettings, k, arrayByte, 6, 16);
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "LineParamm":
                         // Line records go out as registers 193..200, eight blocks of 16 bytes.
                         // Register 193 gives k = 192 × 16 = 0xC00 and register 200 ends at 0xC80,
                         // covering the 4-byte line records that convertFieldInByte packs from
                         // 0xC00.
                         for (int i = 193; i <= 200; i++)
                         {
                              byte[] arrayByte1 = createArrByteForPocketsWrite();
                              arrayByte1[5] = (byte)i;
                              k = ((i - 1) * 16);
                              Array.Copy(dataSettings, k, arrayByte1, 6, 16);
                              arrayByte1[arrayByte1.Length - 1] = Func.calcCheckSumm(arrayByte1);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte1);
                         }
                         break;
                    case "KeyParamm":
                         // Key records go out as registers 65..192, 128 blocks. Register 65 gives
                         // k = 64 × 16 = 0x400, and the last block ends at 0xC00, just before the
                         // line records.
                         for (int i = 65; i <= 192; i++)
                         {
                              byte[] arrayByte1 = createArrByteForPocketsWrite();
                              arrayByte1[5] = (byte)i;
                              k = ((i - 1) * 16);
                              Array.Copy(dataSettings, k, arrayByte1, 6, 16);
                              arrayByte1[arrayByte1.Length - 1] = Func.calcCheckSumm(arrayByte1);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte1);
                         }
                         break;
                    case "KommGSMParamm1":
                         // Only a communicator named "GT" gets its settings written. For any other
                         // name this case queues nothing.
                         if (_listKomm[0].name == "GT")
                         {
                              // Registers 1..38 map to offsets 0 .. 37 × 16 = 592, so the data
                              // sent is bytes 0x000..0x25F of the image, the front of the modem
                              // area.
                              for (int i = 1; i <= (0x01 + 0x25); i++)   // 0x25 = 37
                              {
                                   byte[] arrayByte1 = createArrByteForPocketsWrite();
                                   arrayByte1[5] = (byte)i;
                                   k = ((i - 1) * 16);
                                   Array.Copy(dataSettings, k, arrayByte1, 6, 16);
                                   arrayByte1[arrayByte1.Length - 1] = Func.calcCheckSumm(arrayByte1);
                                   MetaDataProgramm.wp.AddPocketWrite(arrayByte1);
                              }
                         }
                         break;
                    case "NameZone":
                         // Zone names are written as fifteen blocks, registers 39..53. Register 39
                         // gives k = 38 × 16 = 608 = 0x260, and register 53 ends at 53 × 16 = 848
                         // = 0x350.
                         for (int i = 39; i <= (39 + 14); i++)
                         {
                              byte[] arrayByte1 = createArrByteForPocketsWrite();
                              byte[] wb = new byte[2];
                              // The register number is written as two bytes, high byte first, in
                              // bytes 4 and 5. On a little-endian machine, 39 becomes {0x27, 0x00}
                              // and after Array.Reverse {0x00, 0x27}, so byte 4 = 0 and byte 5 =
                              // 0x27.
                              wb = System.BitConverter.GetBytes((short)i);
                              Array.Reverse(wb);
                              arrayByte1[4] = wb[0];
                              arrayByte1[5] = wb[1];
                              k = ((i - 1) * 16);
                              Array.Copy(dataSettings, k, arrayByte1, 6, 16);
                              arrayByte1[arrayByte1.Length - 1] = Func.calcCheckSumm(arrayByte1);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte1);
                         }
                         break;
                    case "End":
                         // "End" queues two control packets with register 0: first the changeState
                         // code in byte 6, then the commitBlockParamm code. They must stay in this
                         // order after all data blocks.
                         byte[] arrayByte2 = createArrByteForPocketsWrite();
                         arrayByte2[5] = 0x00;
                         arrayByte2[6] = (byte)bufferCommandWrite.changeState;
                         arrayByte2[arrayByte2.Length - 1] = Func.calcCheckSumm(arrayByte2);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte2);

                         byte[] arrayByte3 = createArrByteForPocketsWrite();
                         arrayByte3[5] = 0x00;
                         arrayByte3[6] = (byte)bufferCommandWrite.commitBlockParamm;
                         arrayByte3[arrayByte3.Length - 1] = Func.calcCheckSumm(arrayByte3);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte3);
                         // Blocks the calling thread for half a second after the closing packets
                         // are queued.
                         System.Threading.Thread.Sleep(500);
                         break;
                    // These two actions queue nothing here; fillQueueWriteEntityAddDev and
                    // fillQueueWriteEntityDelDev build the add and delete packets.
                    case "DelDevice":
                    case "AddDevice":
                         break;
                    case "SettingDevice":
                         // Command packet to the radio-device command register with code 5 in byte
                         // 8, carrying the _litera, _z and _p fields in bytes 19..21.
                         byte[] arrayByteSett = createArrByteForPocketsWrite();
                         arrayByteSett[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteSett[6] = 00;
                         arrayByteSett[8] = 5;
                         arrayByteSett[19] = (byte)_litera;
                         arrayByteSett[20] = (byte)_z;
                         arrayByteSett[21] = (byte)_p;
                         arrayByteSett[arrayByteSett.Length - 1] = Func.calcCheckSumm(arrayByteSett);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteSett);
                         break;
                    case "stateAddDevice":
                         // Radio command register with code 1 in byte 8 and no other payload.
                         byte[] arrayByteState = createArrByteForPocketsWrite();
                         arrayByteState[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteState[6] = 00;
                         arrayByteState[8] = 1;
                         arrayByteState[arrayByteState.Length - 1] = Func.calcCheckSumm(arrayByteState);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteState);
                         break;
                    case "EndDevice":
                         // Radio command register with code 2 in byte 8 and no other payload.
                         byte[] arrayByteEnd = createArrByteForPocketsWrite();
                         arrayByteEnd[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteEnd[6] = 00;
                         arrayByteEnd[8] = 2;
                         arrayByteEnd[arrayByteEnd.Length - 1] = Func.calcCheckSumm(arrayByteEnd);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteEnd);
                         break;
                    case "resetDevice":
                         // Puts the setResetBuff command in byte 8 and the waiting device number
                         // from _waitNumberDevice in byte 21, the same packet that
                         // fillQueueWriteEntityResetDev builds.
                         byte[] arrayByteReset = createArrByteForPocketsWrite();
                         arrayByteReset[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteReset[6] = 00;
                         arrayByteReset[8] = (byte)commandsForRadioDevices.setResetBuff;
                         arrayByteReset[21] = (byte)(_waitNumberDevice);
                         arrayByteReset[arrayByteReset.Length - 1] = Func.calcCheckSumm(arrayByteReset);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteReset);
                         break;
                    case "modeWriteRR":
                         // Radio command register with code 6 in byte 8; the "modeNoWriteRR" case
                         // below differs only in using code 7.
                         byte[] arrayByteModeWrite = createArrByteForPocketsWrite();
                         arrayByteModeWrite[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteModeWrite[6] = 00;
                         arrayByteModeWrite[8] = 6;
                         arrayByteModeWrite[arrayByteModeWrite.Length - 1] = Func.calcCheckSumm(arrayByteModeWrite);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteModeWrite);
                         break;
                    case "modeNoWriteRR":
                         byte[] arrayByteModeNoWrite = createArrByteForPocketsWrite();
                         arrayByteModeNoWrite[5] = (byte)registersForRadioDevices.CommandRegistr;
                         arrayByteModeNoWrite[6] = 00;
                         arrayByteModeNoWrite[8] = 7;
                         arrayByteModeNoWrite[arrayByteModeNoWrite.Length - 1] = Func.calcCheckSumm(arrayByteModeNoWrite);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByteModeNoWrite);
                         break;
               }
          }
          /// <summary>
          /// Queues one add-radio-device command. The device type goes in byte 13 and the zone
          /// number in byte 15. A key fob also sets byte 14 to 6, and a 868 sensor copies 6 bytes
          /// of _settDev into bytes 16..21, which fit before the checksum byte 22.
          /// </summary>
          public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
          {
               byte[] arrayByte = createArrByteForPocketsWrite();
               arrayByte[5] = (byte)registersForRadioDevices.CommandRegistr;
               arrayByte[6] = 00;
               arrayByte[13] = (byte)typeDevice;
               if (typeDevice == (int)indexRadioDevice.Breloc)
               {
                    arrayByte[14] = (byte)6;
               }
               else
               {
                    if (typeDevice == (int)indexRadioDevice.Datchik_868)
                    {
                         Array.Copy(_settDev._settDev, 0, arrayByte, 16, 6);
                    }
               }
               // The zone byte is written after the branch; the 868 settings occupy bytes 16..21,
               // so the two never overlap.
               arrayByte[15] = (byte)nummZone;
               arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
               MetaDataProgramm.wp.AddPocketWrite(arrayByte);
          }
          /// <summary>
          /// Queues a delete command for the radio device in nummZone. The 13-byte record in bytes
          /// 9..21 is filled with 0xFF, and only its first byte is replaced by the zone.
          /// </summary>
          public override void fillQueueWriteEntityDelDev(int nummZone)
          {
               byte[] arrayByte = createArrByteForPocketsWrite();
               arrayByte[5] = (byte)registersForRadioDevices.CommandRegistr;
               arrayByte[6] = 00;
               arrayByte[8] = (byte)commandsForRadioDevices.delDevice;
               byte[] mass = new byte[13];           // длина записи 13 байт 
               Func.fillArrayByte(mass, 0xFF);
               Array.Copy(mass, 0, arrayByte, 9, mass.Length);
               // The zone number is written after the 0xFF fill; reversing these two steps would
               // overwrite it with 0xFF.
               arrayByte[9] = (byte)(nummZone);
               arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
               MetaDataProgramm.wp.AddPocketWrite(arrayByte);
          }
          /// <summary>
          /// Сбросить состояние режима обучения РУ
          /// </summary>
          /// <param name="waitNumberDevicee">Номер ожидающего обучения РУ</param>
          public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
          {
               // Queues the learning-mode reset. Byte 21 carries the value of _waitNumberDevice,
               // not the waitNumberDevicee argument.
               byte[] arrayByte = createArrByteForPocketsWrite();
               arrayByte[5] = (byte)registersForRadioDevices.CommandRegistr;
               arrayByte[6] = 00;
               arrayByte[8] = (byte)commandsForRadioDevices.setResetBuff;
               arrayByte[21] = (byte)(_waitNumberDevice);
               arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
               MetaDataProgramm.wp.AddPocketWrite(arrayByte);
          }
          /// <summary>
          /// Queues a 14-byte set-time packet: seconds, minutes, hours, day, month, two-digit year
          /// and weekday in bytes 6..12, and the checksum in byte 13.
          /// </summary>
          public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
          {
               byte[] arrayByte = new byte[14];
               arrayByte[0] = 14;
               arrayByte[1] = 255;
               arrayByte[2] = (byte)bufferCommandWrite.setTimeAndDate;
               arrayByte[5] = (byte)registersForBufferWrite.TimeAndDate;
               arrayByte[6] = (byte)sec;
               arrayByte[7] = (byte)min;
               arrayByte[8] = (byte)hour;
               arrayByte[9] = (byte)day;
               arrayByte[10] = (byte)mount;
               // Keeps the third and fourth characters of the year's decimal form, so a four-digit
               // year becomes its last two digits. A year with fewer than four digits makes
               // Substring throw.
               arrayByte[11] = Convert.ToByte(year.ToString().Substring(2, 2));
               // .NET numbers Sunday 0 and Monday..Saturday 1..6; the packet needs Sunday as 7,
               // while the other days pass through unchanged.
               if (dow == System.DayOfWeek.Sunday)
                    arrayByte[12] = 7;
               else
                    arrayByte[12] = (byte)dow;
               arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
               MetaDataProgramm.wp.AddPocketWrite(arrayByte);
          }
          /// <summary>
          /// Чтение журнала за период.
          /// выбираются границы в зависимости от запрошенного периода
          /// </summary>
          /// <param name="indexTempLeftEventJournal"></param>
          /// <param name="indexRightEventJournal"></param>
          public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
          {
               // Queues one journal request per index from left to right, both ends included, so
               // left > right queues nothing. Each 11-byte packet holds the 32-bit index in bytes
               // 6..9 and the checksum in byte 10.
               for (int x = indexTempLeftEventJournal; x <= indexRightEventJournal; x++)
               {
                    byte[] arrayByte = new byte[11];
                    arrayByte[0] = 11;
                    arrayByte[1] = 255;
                    arrayByte[2] = (byte)bufferCommandWrite.findOutJournal;
                    arrayByte[5] = (byte)registersForFindOutState.journal;
                    byte[] wb = new byte[4];
                    // BitConverter uses the machine's byte order, so on a little-endian machine
                    // the index goes out low byte first; for example 258 is sent as 02 01 00 00.
                    wb = System.BitConverter.GetBytes(x);
                    Array.Copy(wb, 0, arrayByte, 6, wb.Length);
                    arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                    MetaDataProgramm.wp.AddPocketWrite(arrayByte);
               }
          }
          /// <summary>
          /// Запрашивает следующее событие для левой границы журнала
          /// </summary>
          /// <param name="indexNextEventJournal"></param>
          public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
          {
               // Same 11-byte journal packet as fillQueueReadEntityJournal, but for a single
               // index.
               byte[] arrayByte = new byte[11];
               arrayByte[0] = 11;
               arrayByte[1] = 255;
               arrayByte[2] = (byte)bufferCommandWrite.findOutJournal;
               arrayByte[5] = (byte)registersForFindOutState.journal;
               byte[] wb = new byte[4];
               wb = System.BitConverter.GetBytes(indexNextEventJournal);
               Array.Copy(wb, 0, arrayByte, 6, wb.Length);
               arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
               MetaDataProgramm.wp.AddPocketWrite(arrayByte);
          }
          /// <summary>
          /// Queues the read requests for one named section. The register numbers match those
          /// fillQueueWriteEntity uses when writing, so read replies land at the same (register −
          /// 1) × 16 offsets. An unknown name queues nothing.
          /// </summary>
          public override void fillQueueReadEntity(string viewAction)
          {
               byte[] arrayByte;
               switch (viewAction)
               {
                    case "genParamm":
                         arrayByte = createArrByteForPocketsRead();
                         arrayByte[5] = 0xc9;
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "LineParamm":
                         // Registers 193..200, the eight line-record blocks from offset 0xC00.
                         for (int i = 193; i <= 200; i++)
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "KeyParamm":
                         // Registers 65..192, the 128 key blocks covering 0x400..0xBFF.
                         for (int i = 65; i <= 192; i++)
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "KommGSMParamm1":
                         // Unlike the write case, the read queues all 38 communicator blocks
                         // without checking for the name "GT"; fillQueue has already excluded the
                         // "no" and "find" communicators.
                         for (int i = 1; i <= (0x01 + 0x25); i++)
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "NameZone":
                         // Name read requests cover registers 39..50, twelve blocks, with the
                         // register sent high byte first in bytes 4 and 5 as in the write case.
                         for (int i = 39; i <= (39 + 11); i++)
                         {
                              arrayByte = createArrByteForPocketsRead();
                              byte[] wb = new byte[2];
                              wb = System.BitConverter.GetBytes((short)i);
                              Array.Reverse(wb);
                              arrayByte[4] = wb[0];
                              arrayByte[5] = wb[1];
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "stateGenParamm":
                         arrayByte = createArrByteForPocketsRead();
                         arrayByte[5] = (byte)registersForFindOutState.settings;
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "stateLineParamm":
                         // Four consecutive line-state registers, 210 to 213.
                         for (int i = 210; i <= 210 + 3; i++)           // состояния линий вкл кнопок включения выключения
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "stateKommGSMParamm":
                         // Reads the communicator-state register and the one after it, one for
                         // each communicator.
                         for (int i = (int)registersForFindOutState.commState; i <= (int)registersForFindOutState.commState + 1; i++)           // состояния комм 
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "stateLineRR":
                         // Twelve radio-device state registers, 216 to 227.
                         for (int i = 216; i <= 227; i++)     // Состояние радиоустройств 
                         {
                              arrayByte = createArrByteForPocketsRead();
                              arrayByte[5] = (byte)i;
                              arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                              MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         }
                         break;
                    case "trainingDevice":
                         // The learning-mode reset is queued before the training-state read, so
                         // the read sees the state after the reset.
                         fillQueueWriteEntityResetDev(_waitNumberDevice);//Сбрасываем состояние режима обучения устройства
                         arrayByte = createArrByteForPocketsRead();
                         arrayByte[5] = (byte)registersForFindOutState.Training;
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "changeKommRR":
                         // Two reads: communicator state, then the change-buffer state.
                         arrayByte = createArrByteForPocketsRead();
                         arrayByte[5] = (byte)registersForFindOutState.commState;
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         arrayByte = createArrByteForPocketsRead();
                         arrayByte[5] = (byte)registersForFindOutState.stateChangeBuffer;
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "clearBuffKey":    //ком. очистки буфера ключа
                         // Fixed 7-byte key-buffer clear packet. The command and register bytes
                         // are literal here rather than taken from createArrByteForPocketsRead,
                         // but the layout is the same.
                         arrayByte = new byte[7];
                         arrayByte[0] = 7;
                         arrayByte[1] = 255;
                         arrayByte[2] = 63;
                         arrayByte[5] = 47; //0x2F
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
                    case "addKey":
                         // Same fixed packet as "clearBuffKey" except for register byte 45.
                         arrayByte = new byte[7];
                         arrayByte[0] = 7;
                         arrayByte[1] = 255;
                         arrayByte[2] = 63;
                         arrayByte[5] = 45; //0x2D
                         arrayByte[arrayByte.Length - 1] = Func.calcCheckSumm(arrayByte);
                         MetaDataProgramm.wp.AddPocketWrite(arrayByte);
                         break;
               }
          }
          /// <summary>
          /// Returns the caption of the first option in _arrNV whose value equals its select, which
          /// is the currently chosen option since controlField builds each option with the current
          /// value as select. Returns "" if no option matches.
          /// </summary>
          public override string getTextParamm()
          {
               string text = "";
               foreach (NV nv in _arrNV)
               {
                    if (nv.value == nv.select)
                    {
                         text = nv.name;
                         break;
                    }
               }
               return text;
          }
          /// <summary>
          /// Returns the value of the first option whose value equals its select, or 0 when none
          /// matches. The 0 fallback cannot be told apart from an option whose value is 0, such as
          /// "Пожарная" in the zone-type list.
          /// </summary>
          public override int getValueParamm()
          {
               int result = 0;
               foreach (NV nv in _arrNV)
               {
                    if (nv.value == nv.select)
                    {
                         result = nv.value;
                         break;
                    }
               }
               return result;
          }

          public override List<NV> listEvents()
          {
               // A new list on every call, with every event unselected (select 0), so callers may
               // change it freely.
               List<NV> _listEvent = new List<NV> { new NV("Постановка на охрану", (int)typeUserEvent1.Postanovka, 0),
                                             new NV("Снятие с охраны",(int)typeUserEvent1.Sbros, 0),
                                             new NV("Тревога", (int)typeUserEvent1.Trevoga, 0),
                                             new NV("Отбой тревоги (восстановление зоны из тревоги)", (int)typeUserEvent1.Norma, 0),
                                             new NV("Неисправность зоны", (int)typeUserEvent1.Neispravnost, 0),
                                             new NV("Внимание", (int)typeUserEvent1.Vnimanie, 0),
                                             new NV("Пожар", (int)typeUserEvent1.Pozar, 0),
                                             new NV("Неисправность устройства", (int)typeUserEvent1.NeisprUstr, 0),
                                             new NV("Восстановление исправности устройства", (int)typeUserEvent1.VosstNeisprUstr, 0),
                                             new NV("Тихая тревога",(int)typeUserEvent1.TihTrevoga, 0),
                                             new NV("Сброс тревоги",(int)typeUserEvent1.SbrosTrevogi, 0),
                                             new NV("Включен вых по команде",(int)typeUserEvent1.VklVih, 0),
                                             new NV("Выключен вых по команде",(int)typeUserEvent1.VklVihOff, 0),
                                             new NV("Критическое значение температуры",(int)typeUserEvent1.CriticalTemperature, 0),
                                             new NV("Низкий баланс SIM-карты",(int)typeUserEvent1.BalansLow, 0),
               };
               return _listEvent;

          }
          /// <summary>
          /// Контроль полей перед пперед записью
          /// </summary>
          /// <returns>лист содержащий номера ошибочных полей</returns>
          public override List<errorParamm> getErrorControlField()
          {
               // No field checks are made before writing; the returned list is always empty.
               List<errorParamm> _list = new List<errorParamm>();
               return _list;
          }
          /// <summary>
          /// Создать массив каналов записи
          /// </summary>
          public override void createListKanalsWrite()
          {
               // Only one write channel is offered: USB.
               _listKanals = new List<NV>();
               _listKanals.Add(NVFabric.CreateInt("USB", (int)channelChoice.byCom, 0));
          }

          public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
          {
               // _arrNV is cleared, then filled by GetParammSettings.getParamm, and the cases
               // below replace or add to those options for specific columns.
               _arrNV.Clear();
               GetParammSettings.getParamm(this, indexSwitch, indexArr, nameParamm);
               switch (nameParamm)
               {
                    case "typeZone":
                         // Zone type choices are fire (0), security (1) and unused (4). Each
                         // option carries the line's current type as select, so the option equal
                         // to it is the selected one.
                         _arrNV.Add(NVFabric.CreateInt("Пожарная", 0, (int)_arrLineIN[indexArr]._typeLine));
                         _arrNV.Add(NVFabric.CreateInt("Охранная", 1, (int)_arrLineIN[indexArr]._typeLine));
                         _arrNV.Add(NVFabric.CreateInt("Не используется", 4, (int)_arrLineIN[indexArr]._typeLine));
                         _typeControl = "ComboBox";
                         break;
                    case "tma":
                         // Index of the first key that is already a master key, or -1 if there is
                         // none.
                         int indexMaster = _arrKey.FindIndex(key => key._tma == (int)typeKey.ключМастера);
                         _arrNV.Add(NVFabric.CreateInt("Ключ охраны", (int)typeKey.ключОхраны, _arrKey[indexArr]._tma));
                         // The master option is offered when this key is already the master, or
                         // when no key is. Once some other key is master, only the guard-key
                         // option is listed.
                         if (_arrKey[indexArr]._tma == (int)typeKey.ключМастера)
                         {
                              _arrNV.Add(NVFabric.CreateInt("Мастер ключ", (int)typeKey.ключМастера, _arrKey[indexArr]._tma));
                         }
                         else
                         {
                              if (indexMaster == -1)
                              {
                                   _arrNV.Add(NVFabric.CreateInt("Мастер ключ", (int)typeKey.ключМастера, _arrKey[indexArr]._tma));
                              }
                         }
                         _typeControl = "ComboBox";
                         break;
               }
               // For the phone grid the whole option list is replaced by parammPhone's result,
               // whatever the cases above produced.
               if (nameGrid == "dgvPhone")
               {
                    _arrNV = GetParammSettings.parammPhone(this, indexSwitch, indexArr, nameGrid, nameParamm);
               }
          }

          public override void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
          {
               // All value changes are handed to SetParammSettings.setParamm, which gets this
               // device object along with the parameter name and value.
               SetParammSettings.setParamm(this, nameParamm, cbValue, index, text);
          }


          /// <summary>
          /// Only `count` bytes starting at `position` are copied into the 4-byte scratch buffer
          /// `bT`, and the result is decoded from `bT`. Bytes beyond `count` are zero.
          /// </summary>
          public override int convertByteToInt(byte[] b, int position, int count)
          {
               byte[] bT = new byte[4];
               Array.Copy(b, position, bT, 0, count);
               // count must be between 0 and 4, and position + count must lie inside b, or
               // Array.Copy throws. Example on a little-endian machine: bytes {0x10, 0x27} with
               // count 2 decode to 0x2710 = 10000.
               return BitConverter.ToInt32(bT, 0);
          }

          /// <summary>
          /// Writes the low count bytes of value into b at position (on a little-endian machine,
          /// least significant byte first) and returns the same array b. count above 4 makes
          /// Array.Copy throw, since GetBytes yields 4 bytes.
          /// </summary>
          public override byte[] convertIntToByte(byte[] b, int value, int position, int count)
          {
               byte[] bT = new byte[count];
               Int32 tp = new Int32();
               tp = value;
               bT = System.BitConverter.GetBytes(tp);
               Array.Copy(bT, 0, b, position, count);

               return b;
          }

          /// <summary>
          /// Fills the in-memory objects from a full settings image in a fixed order: general bits,
          /// line records, partition marks, keys, the modem image, users, then zone names. After
          /// that it calls forDB and returns the same array unchanged.
          /// </summary>
          public override byte[] convertArrInField(byte[] dataPriborSett)
          {
               int k = 0;
               byte[] bGen = new byte[4];
               // The general settings are the 4 bytes at 0xC80, the offset that register 0xC9
               // reads into.
               Array.Copy(dataPriborSett, 0xC80, bGen, 0, 4);
               arrPriborInByteGen(bGen);
               // One 4-byte record per line from 0xC00, in list order, so line n (counting from 0)
               // is read at 0xC00 + 4n.
               k = 0xC00;
               foreach (LinesIN line in _arrLineIN)
               {
                    byte[] bT1 = new byte[4];
                    Array.Copy(dataPriborSett, k, bT1, 0, 4);
                    arrPriborInByteLine(bT1, line);
                    k += 4;
               }
               foreach (LinesIN line in _arrLineIN)    //设置新建和删除的分区
               {
                    // Marks each line's partition as used. A partition of 0 is changed to 1 first.
                    // A partition number equal to or above _arrPartition.Count marks nothing.
                    if (line._partition < _arrPartition.Count)
                    {
                         if(line._partition != 0)
                              _arrPartition[line._partition - 1]._isChecked = true;
                         else
                         {
                              line._partition = 1;
                              _arrPartition[line._partition - 1]._isChecked = true;
                         }
                    }
               }
               // One 16-byte record per key from 0x400; 64 keys cover 0x400..0x7FF.
               k = 0x400;
               foreach (Key key in _arrKey)
               {
                    byte[] bT1 = new byte[16];
                    Array.Copy(dataPriborSett, k, bT1, 0, 16);
                    arrPriborInByteKey(bT1, key);
                    k += 16;
               }
               // The modem object parses the first 1024 bytes, 0x000..0x3FF, filling this device's
               // communicator fields from them.
               byte[] bT3 = new byte[1024];
               Array.Copy(dataPriborSett, 0, bT3, 0, 1024);
               _arrModem[0].convertToField(this, bT3);
               // Users are parsed again here, after the modem parse, from 32-byte records at 0x78.
               // With 16 users the records end at 0x78 + 512 = 0x278.
               k = 0x0078;
               foreach (Users user in _arrUsers)
               {
                    byte[] bT1 = new byte[32];
                    Array.Copy(dataPriborSett, k , bT1, 0, 32);
                    arrPriborInByteUser(bT1, user);
                    k += 32;
               }
               int j = 0;
               foreach (LinesIN line in _arrLineIN)
               {
                    byte[] bT1 = new byte[14];
                    // Zone names are 14 ASCII bytes each from 0x278. Line j is read at 0x278 +
                    // 14j, for example the third line (j = 2) at 0x294.
                    Array.Copy(dataPriborSett, 0x278 + j * 14, bT1, 0, 14);
                    line._nameZone = Func.cropExtraSimbol(Func.AsciiArrayToString(bT1));
                    j++;
               }
               // forDB runs only after every section has been parsed, so it sees the freshly
               // loaded objects.
               forDB();
               return dataPriborSett;
          }

          /// <summary>
          /// Decodes the 4 general-settings bytes: the two relay modes share byte 0 (at bit
          /// positions 0 and 2), single-bit flags fill byte 1, and the PCN3 mode sits in byte 2.
          /// arrByteInPriborGen packs the same positions.
          /// </summary>
          public override void arrPriborInByteGen(byte[] b)
          {
               _pcn1mode = Func.getIntFromByte(b[0], 0, 3);
               // A relay mode of 2 is read as 0; arrByteInPriborGen makes the same change before
               // encoding, so 2 is never written back.
               _pcn1mode = (_pcn1mode == 2) ? 0 : _pcn1mode;
               _pcn2mode = Func.getIntFromByte(b[0], 2, 3);
               _pcn2mode = (_pcn2mode == 2) ? 0 : _pcn2mode;
               _pcn3 = Func.getIntFromByte(b[2], 0, 3);
               _numFaultPcn = Func.getIntFromByte(b[1], (int)funcAppocatedByte.numPCN, 1);
               _fault220 = Func.getIntFromByte(b[1], 1, 1);
               _faultSir = Func.getIntFromByte(b[1], 2, 1);
               _zv = Func.getIntFromByte(b[1], 3, 1);
               _fireZv = Func.getIntFromByte(b[1], 4, 1);
               _autoSet = Func.getIntFromByte(b[1], 5, 1);
               _fireNoGet = Func.getIntFromByte(b[1], 6, 1);
               _tihTrSRU = Func.getIntFromByte(b[1], 7, 1);
          }

          /// <summary>
          /// Decodes one 4-byte line record into line. Byte 0 holds the set delay, siren delay,
          /// silent flag, mode and fault-PCN fields at positions 0, 2, 3, 4 and 6; byte 1 holds a
          /// flag at position 7; byte 2 holds a flag at position 0; byte 3 is the partition.
          /// arrByteInPriborLine writes the same layout.
          /// </summary>
          public override void arrPriborInByteLine(byte[] b, LinesIN line)
          {
               line._delSet = Func.getIntFromByte(b[0], 0, 3);
               line._delSir = Func.getIntFromByte(b[0], 2, 1);
               line._silent = Func.getIntFromByte(b[0], 3, 1);
               int mode = Func.getIntFromByte(b[0], 4, 3);
               line._mode = mode;
               // The mode decides the zone type: 0 is fire, 2 or 3 is security, 1 is unused. Any
               // other mode leaves _typeLine as it was.
               if (mode == 0)
                    line._typeLine = typeZonePribor.FireZone;
               else if (mode == 2 || mode == 3)
                    line._typeLine = typeZonePribor.SecuryZone;
               else if (mode == 1)
                    line._typeLine = typeZonePribor.NoUseZone;
               line._numPcnFault = Func.getIntFromByte(b[0], 6, 1);
               line._notm = Func.getIntFromByte(b[1], 7, 1);
               line._delSirZv = Func.getIntFromByte(b[2], 0, 1);
               // Only partitions 1..40 are accepted; 0 or anything above 40 is read as partition
               // 1.
               if (b[3] > 0 && b[3] < 41)
                    line._partition = b[3];
               else
                    line._partition = 1;
               // The partition is marked used only when its number is below _arrPartition.Count,
               // so the index partition − 1 is always inside the list.
               if (line._partition != 0 && line._partition < _arrPartition.Count)
                    _arrPartition[line._partition - 1]._isChecked = true;
          }

          /// <summary>
          /// Decodes one 16-byte key record. Byte 7 is the key type, and only guard and master keys
          /// are decoded. Any other type marks the key empty with _tma = -1 and a blank
          /// description.
          /// </summary>
          public override void arrPriborInByteKey(byte[] b, Key key)
          {
               int tma = b[7];
               if(tma == (int)typeKey.ключОхраны || tma == (int)typeKey.ключМастера)
               {
                    byte[] arr4 = new byte[4];
                    Array.Copy(b, 8, arr4, 0, 4);
                    string _tmk = "";
                    // A record beginning 02 01 is a hex-entry key: bytes 2..6 are hex-formatted
                    // and read backwards, skipping every 'F'. For example bytes FF FF FF F3 21
                    // give "FFFFFFF321", which read backwards without F gives "123". This mirrors
                    // getArrByteinPriborKey's padding.
                    if (b[1] == 1 && b[0] == 2)
                    {
                         string instring = BitConverter.ToString(b, 2, 5).Replace("-", "");
                         for (int i = instring.Length - 1; i >= 0; i--)
                         {
                              char jj = instring[i];
                              if (jj.ToString() != "F")
                                   _tmk += instring[i].ToString();
                         }
                         key._typeKey = (int)typeKeyIndex.keyHex;
                    }
                    else
                    {
                         // Any other record is a touch-memory key: bytes 0..6 are reversed and
                         // hex-formatted, so 07 06 05 04 03 02 01 becomes "01020304050607".
                         byte[] arrByTmk1 = new byte[7];
                         Array.Copy(b, 0, arrByTmk1, 0, 7);
                         Array.Reverse(arrByTmk1);
                         _tmk = BitConverter.ToString(arrByTmk1, 0, 7).Replace("-", "");
                         key._typeKey = (int)typeKeyIndex.keyTouch;

                    }
                    key._tmk = _tmk;
                    key._tma = tma;
                    // Byte 15 holds the key's partition number, the same byte
                    // getArrByteinPriborKey writes last.
                    key._partition = b[15];
               }
               else
               {
                    key._tma = -1;
                    key._def = "";
               }
          }

          /// <summary>
          /// Decodes one 32-byte user record: phone digits in bytes 0..14, channel in 15, dial time
          /// in 16, events in 17..20, lines in 21..22, key in 23, password in 24..29, and two flags
          /// in 30 and 31. A record whose first byte is 0xFF or 0x00 is an empty slot, and the user
          /// object is left untouched.
          /// </summary>
          public override void arrPriborInByteUser(byte[] b, Users user)
          {
               string numm = "";
               ASCIIEncoding ascii = new ASCIIEncoding();
               byte[] b1 = new byte[15];
               Array.Copy(b, 0, b1, 0, b1.Length);
               if (b1[0] != 0xFF && b1[0] != 0x00)
               {
                    for (int i = 0; i < 15; i++)
                    {
                         if (b1[i] != 0xFF)
                         {
                              // 0xFB is a marker digit. It becomes '+' when the channel byte is
                              // 255 and 'w' when it is 0; for any other channel it is dropped.
                              // 0xFF bytes are padding and are skipped.
                              if (b1[i] == 0xFB)
                              {
                                   if (b[15] == 255)
                                   {
                                        numm += "+";
                                   }
                                   else if (b[15] == 0)
                                   {
                                        numm += "w";
                                   }
                              }
                              else
                              {
                                   // Other bytes are appended in decimal, so byte 7 adds "7". A
                                   // byte of 12 would add "12", so only values 0..9 give one digit
                                   // each. Example: FB 07 09 01 FF… with channel 255 gives "+791".
                                   numm += b1[i].ToString();
                              }
                         }
                    }
                    user._NumberPhone = numm;
                    user._Canal = b[15];
                    // The device stores the dial time one lower than shown; arrByteInPriborUsers
                    // subtracts the 1 again.
                    user._TimeDialing = b[16] + 1;
                    Array.Copy(b, 17, user._Event, 0, 4);
                    Array.Copy(b, 21, user._IdLine, 0, 2);
                    user._IdKey = b[23] - 1;                            //判断为“-1”表示没有选中任何钥匙
                    b1 = new byte[6];
                    Array.Copy(b, 24, b1, 0, b1.Length);
                    string instr = Func.AsciiArrayToString(b1);
                    // The password is ASCII in bytes 24..29. Reading stops at character 1103 ('я')
                    // or at 0x00; a leading 'я' means there is no password. `_Password` is reset
                    // first, so the users already filled by the modem parser are not doubled.
                    user._Password = "";
                    if (instr[0] != 1103)//я
                    {
                         foreach (char ch in instr)
                         {
                              if (ch == 1103 || ch == 0x00)
                                   break;
                              user._Password +=ch.ToString();
                         }
                    }
                    // Bytes 30 and 31 are copied as they are into _NotSendTM and _SettingSMS.
                    user._NotSendTM = b[30];
                    user._SettingSMS = b[31];
               }
          }

          /// <summary>
          /// Zone, partition and key names are decoded the same way: the bytes are read as ASCII
          /// and passed through Func.cropExtraSimbol before being stored.
          /// </summary>
          public override void arrPriborInByteNameZone(byte[] b, LinesIN line)
          {
               string _st1 = "";
               _st1 = Func.AsciiArrayToString(b);
               _st1 = Func.cropExtraSimbol(_st1);
               line._nameZone = _st1;
          }

          public override void arrPriborInByteNameRazdel(byte[] b, Partition part)
          {
               string _st1 = "";
               _st1 = Func.AsciiArrayToString(b);
               _st1 = Func.cropExtraSimbol(_st1);
               part._def = _st1;
          }

          public override void arrPriborInByteNameKey(byte[] b, Key key)
          {
               string _st1 = "";
               _st1 = Func.AsciiArrayToString(b);
               _st1 = Func.cropExtraSimbol(_st1);
               key._def = _st1;
          }
          
          /// <summary>
          /// Rebuilds the full settings image from the objects in a fixed order, writing into and
          /// returning the caller's array. The modem image is copied before the users and zone
          /// names, because those two sections lie inside the modem's first 1024 bytes and must
          /// overwrite what the modem wrote there.
          /// </summary>
          public override byte[] convertFieldInByte(byte[] dataPriborSett)
          {
               int k = 0;
               // The general bits go to 0xC80 (4 bytes) and line records to 0xC00 + 4n, the layout
               // convertArrInField reads.
               Array.Copy(arrByteInPriborGen(), 0, dataPriborSett, 0xC80, 4);
               k = 0xC00;
               foreach (LinesIN line in _arrLineIN)
               {
                    byte[] backLine = arrByteInPriborLine(line);
                    Array.Copy(backLine, 0, dataPriborSett, k, 4);
                    k += 4;
               }
               // Keys go to 0x400 in 16-byte records. They lie above the 0x000..0x3FF modem range,
               // so the modem copy below does not touch them.
               k = 0x400;
               foreach (Key key in _arrKey)
               {
                    Array.Copy(getArrByteinPriborKey(key), 0, dataPriborSett, k, 16);
                    k += 16;
               }
               // The modem image fills 0x000..0x3FF; the user records and zone names written next
               // replace parts of it.
               Array.Copy(_arrModem[0].convertToBytes(this), 0, dataPriborSett, 0x0000, 1024);
               // Users overwrite 0x78 onward in 32-byte records, matching the offsets
               // convertArrInField reads.
               k = 0x78;
               foreach (Users user in _arrUsers)
               {
                    Array.Copy(arrByteInPriborUsers(user), 0, dataPriborSett, k, 32);
                    k += 32;
               }
               k = 0x278;
               foreach (LinesIN line in _arrLineIN)
               {
                    // arrByteInPriborNameZone returns 16 bytes, but only the first 14 are stored,
                    // so each name keeps at most 14 bytes, and zone n lands at 0x278 + 14n.
                    Array.Copy(arrByteInPriborNameZone(line), 0, dataPriborSett, k, 14);
                    k += 14;
               }
               // The checksum goes in the image's last byte after every section is in place, so it
               // covers the final contents.
               dataPriborSett[dataPriborSett.Length - 1] = Func.calcCheckSumm(dataPriborSett);
               return dataPriborSett;
          }

          /// <summary>
          /// Encodes one key into 16 bytes: the identifier in bytes 0..6, the type in byte 7,
          /// per-zone bits from bit position categoryKey on, and the partition in byte 15. A key
          /// with _tma == -1 returns 16 zero bytes.
          /// </summary>
          public override byte[] getArrByteinPriborKey(Key key)
          {
               int k = 0;
               byte[] backKey = new byte[16];
               if (key._tma != -1)
               {
                    if (key._typeKey == (int)typeKeyIndex.keyHex)
                    {
                         // Hex-entry keys are padded with F on the left of a fixed 02 01 prefix,
                         // and the identifier's digits are appended in reverse. For "123":
                         // "0201FFFFFFFFFF" loses its last 3 characters and gains "321", giving 02
                         // 01 FF FF FF F3 21. An identifier longer than 10 digits eats into the
                         // prefix, and one longer than 14 makes Remove throw.
                         string input = "0201FFFFFFFFFF";
                         input = input.Remove(input.Length - key._tmk.Length);
                         for (int i = key._tmk.Length - 1; i >= 0; i--)
                         {
                              input += key._tmk[i];
                         }
                         for (int i = 0; i < 7; i++)
                         {
                              byte bb = Byte.Parse(input.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier);
                              backKey[k] = bb;
                              k++;
                         }
                    }
                    else
                    {
                         // Touch keys must be 14 hex digits. The byte pairs are written last pair
                         // first, so "01020304050607" becomes 07 06 05 04 03 02 01, the reverse of
                         // what arrPriborInByteKey undoes.
                         for (int i = 6; i >= 0; i--)
                         {
                              byte bb = Byte.Parse(key._tmk.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier);
                              backKey[k] = bb;
                              k++;
                         }
                    }
                    backKey[k] = (byte)key._tma;
                    k++;
                    int pos = (int)funcAppocatedByte.categoryKey;
                    // Sets one bit per zone, starting at bit position categoryKey: the bit is 1
                    // when that zone's partition equals the key's partition. _countZone must not
                    // exceed the number of lines, and categoryKey + _countZone must stay within
                    // the 128 bits, or an exception is thrown.
                    BitArray bit = new BitArray(backKey);
                    for (int i = 0; i < _countZone; i++)
                    {
                         if (_arrLineIN[i]._partition == key._partition)
                              bit.Set(pos, true);
                         else
                              bit.Set(pos, false);
                         pos++;
                    }
                    bit.CopyTo(backKey, 0);
                    // The partition byte is written after CopyTo, so it replaces whatever the zone
                    // bits left in byte 15.
                    backKey[15] = (byte)key._partition;
               }
               return backKey;
          }
          //публичный параметры преобразования блока отображения
          public override byte[] arrByteInPriborLine(LinesIN line)
          {
               // Packs a line into 4 bytes at the bit positions arrPriborInByteLine reads. Each
               // getByteFromInt call takes the byte built so far, so fields that share byte 0 are
               // combined one after another.
               byte[] backByteLine = new byte[4];
               backByteLine[0] = Func.getByteFromInt((int)backByteLine[0], line._delSet, 0);
               backByteLine[0] = Func.getByteFromInt((int)backByteLine[0], line._delSir, 2);
               backByteLine[0] = Func.getByteFromInt((int)backByteLine[0], line._silent, 3);
               backByteLine[0] = Func.getByteFromInt((int)backByteLine[0], line._mode, 4);
               backByteLine[0] = Func.getByteFromInt((int)backByteLine[0], line._numPcnFault, 6);
               backByteLine[1] = Func.getByteFromInt((int)backByteLine[1], line._notm, 7);
               backByteLine[2] = Func.getByteFromInt((int)backByteLine[2], line._delSirZv, 0);
               // The partition number is stored whole in byte 3; on reading, values outside 1..40
               // come back as 1.
               backByteLine[3] = (byte) line._partition;
               return backByteLine;
          }
          public override byte[] arrByteInPriborGen()
          { 
               // A relay mode of 2 is changed to 0 on the object itself before encoding, so the
               // stored field changes too.
               _pcn1mode = (_pcn1mode == 2) ? 0 : _pcn1mode;
               _pcn2mode = (_pcn2mode == 2) ? 0 : _pcn2mode;
               byte[] backByteGen = new byte[4];
               backByteGen[0] = Func.getByteFromInt((int)backByteGen[0], _pcn1mode, 0);
               backByteGen[0] = Func.getByteFromInt((int)backByteGen[0], _pcn2mode, 2);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _numFaultPcn, (int)funcAppocatedByte.numPCN);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _fault220, 1);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _faultSir, 2);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _zv, 3);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _fireZv, 4);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _autoSet, 5);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _fireNoGet, 6);
               backByteGen[1] = Func.getByteFromInt((int)backByteGen[1], _tihTrSRU, 7);
               backByteGen[2] = Func.getByteFromInt((int)backByteGen[2], _pcn3, 0);
               // Byte 3 of the general block is always written as 0.
               backByteGen[3] = 0x00;
               return backByteGen;
          }
          /// <summary>
          /// Encodes a user into 32 bytes. The phone area starts as fifteen 0xFF bytes. When the
          /// number is empty or begins with 'я', nothing else is filled, so bytes 15..31 stay 0 and
          /// the record reads back as empty.
          /// </summary>
          public override byte[] arrByteInPriborUsers(Users user)
          {
               byte[] backByteUser = new byte[32];
               byte[] backStr = Func.fillArrayByte(new byte[15], 255);
               Array.Copy(backStr, 0, backByteUser, 0, 15);
               if (user._NumberPhone.Length != 0)
               {
                    if (user._NumberPhone[0] != 1103)//я
                    {
                         for (int i = 0; i < user._NumberPhone.Length; i++)
                         {
                              // '+', 'w' and 'W' are all stored as 0xFB. On reading, the channel
                              // byte decides whether 0xFB shows as '+' (255) or 'w' (0).
                              if (user._NumberPhone[i] == 0x2B || user._NumberPhone[i] == 0x77 || user._NumberPhone[i] == 0x57)
                              {
                                   backByteUser[i] = 0xFB;
                              }
                              else
                              {
                                   if (user._NumberPhone[i] == 1103)//я
                                   {
                                        backByteUser[i] = 0xFF;
                                   }
                                   else
                                   {
                                        // Any other character must be a single decimal digit, or
                                        // byte.Parse throws. Numbers longer than 15 characters
                                        // spill into bytes 15 onward, where the later fields
                                        // overwrite them, and past 32 characters the index goes
                                        // out of range.
                                        backByteUser[i] = byte.Parse((user._NumberPhone[i]).ToString());
                                   }
                              }
                         }
                         // The password is copied into bytes 24 and up before bytes 30 and 31 are
                         // set, so the 7th and 8th password bytes would be overwritten by those
                         // two flags. A password longer than 8 bytes does not fit in the 32 bytes
                         // and Array.Copy throws.
                         byte[] bT2 = Func.ToAsciiArray(user._Password);
                         Array.Copy(bT2, 0, backByteUser, 24, bT2.Length);
                         backByteUser[15] = (byte)user._Canal;
                         backByteUser[16] = (byte)(user._TimeDialing -1);   //  输入的时间域值-1后再赋值
                         Array.Copy(user._Event, 0, backByteUser, 17, 4);
                         Array.Copy(user._IdLine, 0, backByteUser, 21, 2);
                         backByteUser[31] = (byte)user._SettingSMS;
                         // A key index of -1 (no key) is stored as 0, the value
                         // arrPriborInByteUser turns back into -1.
                         backByteUser[23] = (byte)(user._IdKey + 1);
                         backByteUser[30] = (byte)user._NotSendTM;
                    }
               }
               return backByteUser;
          }

          /// <summary>
          /// Encodes a zone name as ASCII, padded with zeros or truncated to 16 bytes.
          /// convertFieldInByte keeps only the first 14.
          /// </summary>
          public override byte[] arrByteInPriborNameZone(LinesIN line)
          {
               // An empty name is replaced on the line object itself by "РУ " plus the line
               // number, so the object keeps the default after the call.
               if (line._nameZone == "")
                    line._nameZone = "РУ " + line._nummLine;
               byte[] backName = Func.ToAsciiArray(line._nameZone);
               Array.Resize(ref backName, 16);
               return backName;
          }

          /// <summary>
          /// Partition and key names are encoded like zone names, but without a default for an
          /// empty name: the ASCII bytes are padded or cut to 16.
          /// </summary>
          public override byte[] arrByteInPriborNameRazdel(Partition part)
          {
               byte[] backName = Func.ToAsciiArray(part._def);
               Array.Resize(ref backName, 16);
               return backName;
          }

          public override byte[] arrByteInPriborNameKey(Key key)
          {
               byte[] backName = Func.ToAsciiArray(key._def);
               Array.Resize(ref backName, 16);
               return backName;
          }

          /// <summary>
          /// Runs every database step in order even when an earlier one fails. The result is -1 if
          /// any checked step returns -1, otherwise 1.
          /// </summary>
          public override int createPriborDB(string name, byte[] dataSettings)
          {
               int result = 1;
               int i = base.createPriborDB(name, dataSettings);
               if (i == -1)
                    result = -1;
               int j = base.blockWriteDB();
               if (j == -1)
                    result = -1;
               int k = base.lineWriteDB();
               if (k == -1)
                    result = -1;
               int l = base.keyWriteDB();
               if (l == -1)
                    result = -1;
               // The return value of the communicator step is not checked, so it never changes the
               // result.
               base.kommAutoWriteDB();
               int o = base.endWriteDB();
               if (o == -1)
                    result = -1;
               return result;
          }
          #endregion
     }
}
