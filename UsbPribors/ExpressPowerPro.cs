using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows.Forms;
using dllWorkPort;

namespace UsbPribors
{
    /// <summary>
    /// The create methods that build their lists in this class assign a new list on every call, so
    /// a second call drops what the earlier list held. The key, RR, user and schedule lists are
    /// built by the base class, using the fixed counts declared below rather than the caller's
    /// argument.
    /// </summary>
    [Serializable]
    public class ExpressPowerPro : PriborLav
    {
        #region Конструкторы
        /// <summary>
        /// Six key slots. The decoder and the encoder both walk exactly six 16-byte key slots from
        /// offset 112 to 192, so this count and those loop ranges belong together.
        /// getErrorControlField declares a local variable with the same name, which hides this
        /// field inside that method.
        /// </summary>
        int countKey = 6;
        /// <summary>
        /// Passed to base.createArrRR whatever the caller asks for. The image decoder numbers RR
        /// slots 1 to 11 in the first device area and 12 to 34 in the temperature area; a slot
        /// whose number has no RR entry is skipped.
        /// </summary>
        int countRR = 32;
        /// <summary>
        /// User count handed to the base class by createArrUsers; the caller's argument cannot
        /// change it.
        /// </summary>
        int countUser = 16;
        /// <summary>
        /// Schedule count handed to the base class by createArrSchedule, whatever argument is
        /// given.
        /// </summary>
        int countSchedule = 10;
        /// <summary>
        /// Full constructor. The base receives idPribor and identifPribor, and the same values plus
        /// the zone count are then stored here. _countZone later sets list sizes: createArrLine
        /// makes _countZone + 1 lines and createArrPartition makes _countZone partitions, so 3
        /// zones give 4 lines and partitions built with 0, 1 and 2.
        /// </summary>
        public ExpressPowerPro(int identifPribor, int _countZone, int idPribor)
            : base(idPribor, identifPribor)
        {
            // Marks the panel as programmed over USB, which matches the single USB entry that
            // createListKanalsWrite offers as a write channel.
            this._typeInterfise = typeInterficeProgramming.Usb;
            _statePribor = 1;
            _queueTemp = new Queue(); 

            this._countZone = _countZone;
            this._idPribor = idPribor;
            this._identifPribor = identifPribor;
            // _arrNV is the scratch list used by controlField, getTextParamm, getValueParamm and
            // getArrPhone. It has to exist before any validation runs, and this constructor
            // creates it.
            _arrNV = new List<NV>();
            // Starts empty here; createArrHoliday later replaces it with 32 numbered entries.
            _arrHoliday = new List<HolidayItem>();

            // Three captions for radio devices: an abbreviation, a singular form and a plural
            // form.
            _textZoneRR = new string[3];
            _textZoneRR[0] = "РУ";
            _textZoneRR[1] = "Радиоустройство";
            _textZoneRR[2] = "Радиоустройства";
        }

        /// <summary>
        /// Sets none of the fields the other constructor sets (interface type, counts, _arrNV,
        /// holiday list, captions), so anything that reads them can only run after they have been
        /// assigned.
        /// </summary>
        public ExpressPowerPro()
        {
        }

        #endregion

        #region Создание массивов
        /// <summary>
        /// Создание и заполнение информацией массива полей для управления из грида
        /// </summary>
        public override void getArrField()
        {
            // General-settings grid. Each entry gives the zone types it applies to, a numeric
            // flag, the field key, a caption, a width string and a tooltip. The field key is what
            // getErrorControlField matches to decide which rows it validates, so renaming a key
            // here changes validation as well.
            _arrFieldGen = new List<arrFieldObj>();
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system },0, "periodTestMess", "Период тестовых сообщений", "100", "Данный параметр указывает, с какой периодичностью прибор должен отправлять \nтестовые сообщения на пульт. Отправку тестовых сообщений можно отключить."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "smsPostSnat", "SMS при постановке/снятии", "100", "Данный параметр позволяет включить или отключить посылку сообщения о постановке/снятии."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "periodAutopost", "Период автопостановки", "100", "При установке данной опции, через заданный интервал после перехода прибора в \nрежим \"Тревоги\", происходит автопостановка в режим охраны. На телефон оповещения передаётся \nизвещение \"Поставлен на охрану\" (опционально), сирена  и индикация прибора отключаются. \nЕсли состояние ИО не восстановилось, то тревога повторяется."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "opovechFault", "Вариант оповещения о тревоге", "100","Если выбран вариант оповещения \"SMS + дозвон\", то оповещение происходит \nследующим образом: отправка SMS на основной номер оповещения, потом \nдозвон на все номера, после чего отправка SMS на остальные номера.\nПрибор прекращает дозвон на номер и переходит к следующему номеру в случаях:\n- когда абонент находится в сети, но не отвечает, через 30 секунд;\n- когда абонент находится в сети, но линия занята, через 5 секунд;\n- когда абонент не в сети, через 10 секунд;\n- когда звонок отклонён.\n Если установлена задержка оповещения, то прибор будет ожидать заданное время, и \nтолько потом начнет оповещение. Если время задержки оповещения не установлена, \nто прибор без дополнительной задержки начнет оповещение.")); 
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "zadergPost", "Задержка постановки на охрану", "100", "Параметр \"Задержка постановки на охрану\" необходима в следующих случаях, например:\nа) если постановка прибора на охрану осуществляется Вами внутри охраняемого пространства \n(например, не выходя из комнаты, где установлен охранный извещатель). В этом случае, до окончания \nвремени задержки постановки на охрану, необходимо выйти из комнаты и закрыть дверь;\nб) задержка постановки даёт возможность отменить, при необходимости, постановку на охрану \n(нажатие кнопки снятия с охраны на брелоке в течение этого времени);\nв) так же если Вы, например, что-то забыли в охраняемой комнате, то \nдо окончания времени задержки постановки можно зайти в помещение и выйти."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "zadergOpovech", "Задержка оповещения после тревоги", "100","При установке данной опции, сигнал тревоги не будет передаваться на \nвнешнюю сирену Призма-С, световую индикацию прибора и телефоны \n оповещения, в течение заданного интервала времени задержки (0…250 секунд) \n после нарушения.\n Опция \"Задержка оповещения после тревоги\" необходима в следующих случаях, например:\n а) если снятие прибора с охраны осуществляется внутри охраняемого помещения;\n б) перед тем, как войти в охраняемое помещение, Вы забыли снять прибор с охраны;\n в) при постановке прибора на охрану, Вы, за время задержки постановки, \n не успели выйти из комнаты и закрыть дверь и т.п.")); 
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "ZvukFault", "Звук прибора при тревоге", "100", "Если параметр установлен \"Нет\", то  прибор будет сигнализировать о Тревоге \nвнутренним звуковым оповещателем. Если параметр установлен \"Да\", то помимо внутреннего звукового \nоповещателя, сработает внешний звуковой оповещатель."));
            
            // One of four general fields that getErrorControlField never validates, together with
            // postsnatZoneTime, timeVklRele and timeViklRele.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "passPowerPro", "Пароль доступа", "100", "Пароль предназначен для получения доступа к прибору с незарегистрированных  номеров"));            
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "language", "Язык текста SMS", "100", "Язык, на котором будет отправлена SMS пользователю"));

            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "externalOut", "Внешний вход", "100", "Данный параметр дает возможность добавить в одну из охранных зон один \nили несколько проводных датчиков. "));
            // The value behind this field is _arrZoneTime: three pairs of start and end times
            // decoded from offsets 896 and 912, with the on/off state carried only in the first
            // entry of each pair.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "postsnatZoneTime", "Постановка/снятие зоны по времени", "100", "Данный параметр позволяет настроить сценарий постановки/снятия зон по \nвремени. Для каждой из охранных зон можно установить как время постановки \nна охрану, так и время снятия с охраны."));

            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "topTemperatura", "Верхний предел температуры", "100", "Данный параметр устанавливает порог температуры. Если температура \nопустится ниже установленного порога, то будет сформировано и отправлено  \nизвещение на основной номер телефона.")); 
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "bottomTemperatura", "Нижний предел температуры", "100", "Данный параметр устанавливает порог температуры. Если температура \nподнимется выше установленного порога, то будет сформировано и отправлено  \nизвещение на основной номер телефона."));

            // The relay mode (_Ex_modeRele, one byte at offset 608) also controls validation: only
            // mode 2 makes the thermostat field below mandatory.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "modeRele", "Режим работы реле", "100", "Данный параметр указывает, по какой тактике будет работать реле."));
            // Thermostat temperature, kept as one byte at image offset 784.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "termo", "Темперетура термостата", "100", "Данный параметр устанавливает порог температуры. Реле включится если..."));
            // Relay switch-on time, stored as a 4-byte little-endian int at offset 848; the
            // switch-off time below is stored the same way at 880.
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "timeVklRele", "Время включения реле ", "100", "Данный параметр устанавливает время, когда реле должно включиться."));
            _arrFieldGen.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "timeViklRele", "Время выключения реле ", "100", "Данный параметр устанавливает время, когда реле должно выключиться."));
            
            // Zone grid columns. The last two pass 2 as the numeric flag instead of 0; how that
            // flag is used is decided by arrFieldObj.
            _arrFieldLine = new List<arrFieldObj>();
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "zone", "Зона", "100", "Порядковый номер зоны"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "type", "Тип", "150", "Тип радиоустройства добавленного в Зону. Чтобы добавить радиоустройство, нажмите на ячейку \"Добавить\""));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "sett", "Настройки", "120", "Настройки радиоустройства. Открываются по клику на ячейку, если они у радиоустройства есть."));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "del", "Удалить", "100", "Удаление радиоустройства из зоны."));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 2, "callNarad", "Вызов наряда при срабатывании", "130", "Если опция установлена, при срабатывании ШС будет сгенерировано событие \n'Вызов наряда' (после события 'Тревога')"));
            _arrFieldLine.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 2, "areaRoom", "Площадь покрытия, кв.м.", "130", "Площадь покрытия шлейфа сигнализации, кв.м."));

            // Users grid with a single number column.
            _arrFieldUsers = new List<arrFieldObj>();
            _arrFieldUsers.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "numm", "Номер", "150"));

            // Phone-number grid: a main number, five reserve numbers and a USSD balance command,
            // seven columns in all.
            _arrFieldModemAuto = new List<arrFieldObj>();
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "genNumm", "Основной номер", "100", "Номер телефона, на который будут приходить все SMS сообщения. \nТакже с него можно без пароля управлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "resNumm1", "Резервный номер 1", "100", "Номер телефона, на который будут приходить только тревожные SMS \nсообщения и сообщения о своих действиях. Также с него можно без пароля \nуправлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "resNumm2", "Резервный номер 2", "100", "Номер телефона, на который будут приходить только тревожные SMS \nсообщения и сообщения о своих действиях. Также с него можно без пароля \nуправлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "resNumm3", "Резервный номер 3", "100", "Номер телефона, на который будут приходить только тревожные SMS \nсообщения и сообщения о своих действиях. Также с него можно без пароля \nуправлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "resNumm4", "Резервный номер 4", "100", "Номер телефона, на который будут приходить только тревожные SMS \nсообщения и сообщения о своих действиях. Также с него можно без пароля \nуправлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "resNumm5", "Резервный номер 5", "100", "Номер телефона, на который будут приходить только тревожные SMS \nсообщения и сообщения о своих действиях. Также с него можно без пароля \nуправлять прибором."));
            _arrFieldModemAuto.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "balansNumm", "USSD команда баланса", "100", "USSD команда для запроса баланса. Пример: *100#"));

            // Grid for the GPRS link and the reserve SMS number. The values live in the ModemGSM
            // at _arrModem[0], which arrPriborInByteGen fills from 16-byte and 6-byte fields
            // between offsets 960 and 1040.
            _arrFieldModemLav = new List<arrFieldObj>();
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "apn", "Имя точки доступа GPRS", "150", "Строковое значение строки инициализации соединения (например, internet.mts.ru). \nЗначение этого параметра надо получить у оператора сотовой связи соответствующей SIM карты."));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "user", "Имя GPRS", "150", "Строковое значение. Значение этого параметра надо получить у оператора сотовой связи соответствующей SIM карты."));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "passgprs", "Пароль GPRS", "150", "Строковое значение. Значение этого параметра надо получить у оператора сотовой связи соответствующей SIM карты."));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "ip", "Ip GPRS", "150", "IP-адрес сетевой карты"));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "port", "Port GPRS", "150", "Порт на который будут отправляться пакеты. На шлюзе ПЦН должно быть обеспечено \nпрохождение пакетов по указанному порту и протоколу UDP извне во внутрь. "));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "nummPhoneSMSPcn", "Номер телефона для SMS. Резерв.", "150", "Сотовый номер телефона для передачи посредством SMS всех событий прибора."));
            _arrFieldModemLav.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "periodTestRaldador", "Период тестовых сообщений", "150", "Интервал времени, с которым модуль будет отправлять на пульт собственные тестовые сообщения"));
            
            // Key grid with five columns. getErrorControlField replaces this list with four
            // columns that leave out identif, so after a validation pass the identifier column is
            // gone until getArrField runs again.
            _arrFieldKey = new List<arrFieldObj>();
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "del", "Удалить", "80", "Удаление выбранных идентификаторов (ключей) из системы"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "identif", "Идентификатор", "150", "Тип и идентификатор ключа"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey1", "Кнопка 1", "170", "Список действий, одним из которых может управлять кнопка 1"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey2", "Кнопка 2", "170", "Список действий, одним из которых может управлять кнопка 2"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey3", "Кнопка 3", "170", "Список действий, одним из которых может управлять кнопка 3"));
       
            // Per-device settings. Unlike the other lists, the last argument here takes the values
            // 21, 16, 13 and 14, grouping the entries into four blocks; the code that reads this
            // list decides what those values mean.
            _arrFieldSettingDevice = new List<arrFieldObj>();
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuVklIndPanel", "Выкл. индикацию панели с внешним питанием","21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuZvSignInd", "Звуковой сигнал индикации событий", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuOtklTamper", "Отключен тампер отрыва от стены", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuAutoBlock", "Автоблокировка клавиатуры через 1 мин. ", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuIndZv", "Индикация звуком событий", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "biuSpatEvent", "Оставаться в спящем режиме при событиях от", "21"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brSostVikl", "Состояние в режиме «выключено» (и после подачи питания)", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brSostVkl", "Состояние в режиме «включено»", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brVHLk", "Вход ЛК", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brVhFault", "Вход НЕИСПР.", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brVhVvod", "Вход ВВОД.", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brKontrolLine", "Контроль исполнительной линии", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brActionVih", "Активные выходы", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brNaprVh", "Напряжение выхода", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brPit", "Питание", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brKontrolVih", "Контроль выхода 12/24 на обрыв и кз", "16"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "brTimeActionVih", "Время активации выхода 12/24", "16"));              
            
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "termoPorogTop", "Верхний порог температуры", "13"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "termoPorogBottom", "Нижний порог температуры", "13"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "rozetkaSostVikl", "Состояние в режиме «выключено» (и после подачи питания)", "14"));
            _arrFieldSettingDevice.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "rozetkaSostVkl", "Состояние в режиме «включено»", "14"));
        }

        /// <summary>
        /// Создение массива структур шлейфов с их текстовым наименованием
        /// </summary>
        public override void createArrLine()
        {
            // A new list each time, so LinesIN objects from an earlier call are dropped.
            _arrLineIN = new List<LinesIN>(); 
            // _countZone + 1 entries, starting at index 0.
            for (int i = 0; i < _countZone+1; i++)
            {
                _arrLineIN.Add(new LinesIN(i));
            }
        }

        /// <summary>
        /// Создение массива временных интервалов
        /// </summary>
        public override void createArrHoliday()
        {            
            // Replaces the empty list the full constructor created.
            _arrHoliday = new List<HolidayItem>(); 
            // Holiday intervals are numbered 1 to 32.
            for (int i = 1; i <= 32; i++)
            {
                _arrHoliday.Add(new HolidayItem(i));
            }
        }
        /// <summary>
        /// Создение массива разделов
        /// </summary>
        public override void createArrPartition()
        {
            // Partitions are built with 0 to _countZone - 1. loadObjToPart finds entries by
            // _nummPart and skips database rows with no matching entry, and createWizardSchedule
            // lists them by the same number.
            _arrPartition = new List<Partition>(); 
            for (int i = 0; i < _countZone; i++)
            {
                _arrPartition.Add(new Partition(i));
            }
        }

        /// <summary>
        /// Создение массива ключей
        /// </summary>
        /// <param name="countKey1"></param>
        public override void createArrKey(int countKey1)
        {
            // The argument is ignored. This panel always uses countKey (6).
            base.createArrKey(countKey);
        }

        /// <summary>
        /// создание массива шаблонов удаленного управления
        /// </summary>
        /// <param name="countRR1"></param>
        public override void createArrRR(int countRR1)
        {
            // The argument is ignored. countRR (32) is always used.
            base.createArrRR(countRR);
        }

        /// <summary>
        /// Создание массива модемов
        /// </summary>
        public override void createArrModem()
        {
            // Exactly one GSM modem, numbered 1. The decoder, the encoder, getArrPhone and
            // kommWriteDB all cast _arrModem[0] to ModemGSM, so index 0 must stay a ModemGSM.
            _arrModem = new List<Modem>();
            _arrModem.Add(new ModemGSM(1));
        }

        /// <summary>
        /// создание массива пользователей
        /// </summary>
        /// <param name="countUser1"></param>
        public override void createArrUsers(int countUser1)
        {
            // The argument is ignored. countUser (16) is always used.
            base.createArrUsers(countUser);
        }

        /// <summary>
        /// создание массива журналов
        /// </summary>
        public override void createArrJournal()
        {
            // The journal list starts empty on every call.
            _arrJournal = new List<JournalItem>();
        }

        /// <summary>
        /// Создание массива расписаний
        /// </summary>
        /// <param name="countSchedule1"></param>
        public override void createArrSchedule(int countSchedule1)
        {
            // The argument is ignored. countSchedule (10) is always used.
            base.createArrSchedule(countSchedule);
        }

        /// <summary>
        /// Создание массива типов устройств
        /// </summary>
        public override void createArrTypeDevice()
        {
            // Device type catalogue: code, name and two further numbers. arrPriborInByteGen
            // accepts a device slot only if its type byte equals one of these codes, and then
            // copies the entry's name, _action and _subType into the RR, so a code missing here
            // leaves that slot's RR untouched.
            _arrTypeDevice = new List<TypeDevice>();
            _arrTypeDevice.Add(new TypeDevice(2, "Брелок однокнопочный",0,0));
            _arrTypeDevice.Add(new TypeDevice(3, "Призма-S", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(4, "Рапид-S", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(5, "Полюс-S", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(6, "Брелок трехкнопочный", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(8, "Сонар-Р2", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(9, "Дип - S", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(12, "Аква - S", 2, 0));
            _arrTypeDevice.Add(new TypeDevice(13, "Термо - S", 2, 1));          
        }

        /// <summary>
        /// Создание массива типов событий
        /// </summary>
        public override void createArrTypeEvent()
        {
            // Event catalogue. createWizardSchedule turns every entry into a selectable event and
            // builds a second list that keeps only codes 0 and 1. Code 7 is not defined here.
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
        /// Создание анкет для расписаний
        /// </summary>
        public override void createWizardSchedule()
        {
            // One wizard template per schedule kind. Each template carries a key string such as
            // HeaterControl, and the same string reappears as the first argument of the
            // StepSchedule entries further down, which is how a template finds its steps.
            _listModeSchedule = new List<TypeSchedule>();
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

            // All option lists are built before the steps, because each StepSchedule receives its
            // list as an argument. _arrTypeEvent is null-checked, so without createArrTypeEvent
            // the two event lists are simply empty.
            List<NV> listEvents = new List<NV>();

            if (_arrTypeEvent != null)
            {
                foreach (TypeDevice typeDev in _arrTypeEvent)
                {
                    
                   // The item's name is the event name and its value is the event code.
                   listEvents.Add(NVFabric.CreateInt(typeDev._nameDevice, typeDev._typeDevice));                    
                }                
            }
            // Second event list for the perimeter automation step; the filter below keeps only two
            // codes.
            List<NV> listEvents2 = new List<NV>();
            if (_arrTypeEvent != null)
            {
                foreach (TypeDevice typeDev in _arrTypeEvent.FindAll(delegate(TypeDevice td)
                {
                    // The event list for perimeter automation keeps only event codes 0 and 1.
                    if (td._typeDevice == 0 || td._typeDevice == 1) { return true; }
                    else { return false; }
                }))
                {

                    listEvents2.Add(NVFabric.CreateInt(typeDev._nameDevice, typeDev._typeDevice));
                }                
            }
            List<NV> listActions = new List<NV>();
            listActions.Add(NVFabric.CreateInt("Выключить при снятии, включить при постановке", 0));
            listActions.Add(NVFabric.CreateInt("Включить при снятии, выключить при постановке", 1));

            List<NV> listTermoDev = new List<NV>();
            // Temperature sensors are RR entries of type 13. The stored value is the RR's
            // _nummLine, not its device number, so a wizard selection refers to a zone line.
            if (_arrRR != null)
            {
                foreach (RR rrTermo in _arrRR.FindAll(delegate(RR rrr)
                {
                    if (rrr._typeDevice == 13) { return true; }
                    else { return false; }
                }))
                {

                    listTermoDev.Add(NVFabric.CreateInt(rrTermo._nameDevice, rrTermo._nummLine));
                }                
            }

            // Leak sensors are RR entries of type 12, also valued by line number.
            List<NV> listAquaDev = new List<NV>();
            if (_arrRR != null)
            {
                foreach (RR rrTermo in _arrRR.FindAll(delegate(RR rrr)
                {
                    if (rrr._typeDevice == 12) { return true; }
                    else { return false; }
                }))
                {

                    listAquaDev.Add(NVFabric.CreateInt(rrTermo._nameDevice, rrTermo._nummLine));
                }                
            }

            // 180 items, -55 through 124, each named by its own number.
            List<NV> listTemp = new List<NV>();
            // Temperatures from -55 to 124 °C, with 20 as the third argument.
            for (int i = -55; i < 125; i++)
            {
                listTemp.Add(NVFabric.CreateInt(i.ToString(), i, 20));
            }

            // Executors are chosen by the RR's _action flag, which arrPriborInByteGen copies from
            // the device type catalogue, together with a real device type.
            List<NV> listExecut = new List<NV>();
            if (_arrRR != null)
            {
                foreach (RR rrExecut in _arrRR.FindAll(delegate(RR rrr)
                {
                    // The executor list holds only RR entries that have an action and an existing
                    // device (type other than -1).
                    if (rrr._action == 1 && rrr._typeDevice != -1) { return true; }
                    else { return false; }
                }))
                {

                    listExecut.Add(NVFabric.CreateInt(rrExecut._nameDevice, rrExecut._nummLine));
                }                
            }

            // RR entries of type 16 only, valued by line number.
            List<NV> listDimmer = new List<NV>();
            if (_arrRR != null)
            {
                foreach (RR rrTermo in _arrRR.FindAll(delegate(RR rrr)
                {
                    if (rrr._typeDevice == 16) { return true; }
                    else { return false; }
                }))
                {

                    listDimmer.Add(NVFabric.CreateInt(rrTermo._nameDevice, rrTermo._nummLine));
                }                
            }

            // Three valve kinds with values 0, 1 and 2. The same list serves the leak, valve
            // maintenance, close-water, smoke and fire-valve schedules.
            List<NV> listTypeValve = new List<NV>();
            listTypeValve.Add(NVFabric.CreateInt("НС12В (12 вольт, max 470 mA)", 0));
            listTypeValve.Add(NVFabric.CreateInt("НС220В (220 вольт)", 1));
            listTypeValve.Add(NVFabric.CreateInt("Другой (БР-Р2 или Розетка-Р2 настраивается пользователем)", 2));

            // Built from _arrPartition without a null check, so createArrPartition must run before
            // this method; convertArrInField keeps that order. Each item is named by the partition
            // number after a fixed prefix and valued by that number.
            List<NV> listInt = new List<NV>();
            foreach (Partition part in _arrPartition)
            {
                listInt.Add(NVFabric.CreateInt("Раздел №" + part._nummPart, part._nummPart));
            }
            
            // Switchable executors for the event-driven schedules: RR types 16 or 14, valued by
            // line number.
            List<NV> listRRAll = new List<NV>();
            if (_arrRR != null)
            {
                foreach (RR rrTermo in _arrRR.FindAll(delegate(RR rrr)
                {
                    if (rrr._typeDevice == 16 || rrr._typeDevice == 14) { return true; }
                    else { return false; }
                }))
                {

                    listRRAll.Add(NVFabric.CreateInt(rrTermo._nameDevice, rrTermo._nummLine));
                }                
            }
            
            // Values 0 (by radio device) and 1 (by partition) decide what the OnOffDeviceEvent
            // schedule watches.
            List<NV> listTypeControl = new List<NV>();
            listTypeControl.Add(NVFabric.CreateInt("по радиоустройству", 0));
            listTypeControl.Add(NVFabric.CreateInt("по разделу", 1));

            // Sixteen delay choices with values 0 to 15. The value is an index, not a duration:
            // value 4 means 10 seconds and value 11 means 1 hour.
            List<NV> listBeginTime = new List<NV>();
            listBeginTime.Add(NVFabric.CreateInt("Без задержки", 0));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 1 сек.", 1));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 2 сек.", 2));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 3 сек.", 3));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 10 сек.", 4));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 30 сек.", 5));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 1 мин.", 6));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 2 мин.", 7));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 5 мин.", 8));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 10 мин.", 9));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 30 мин.", 10));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 1 ч.", 11));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 2 ч.", 12));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 4 ч.", 13));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 6 ч.", 14));
            listBeginTime.Add(NVFabric.CreateInt("Задержка 8 ч.", 15));

            // Eight choices, values 0 to 7. From 1 upward each value doubles the delay from 15
            // seconds, so value n means 15 × 2^(n-1) seconds; value 5 is 15 × 16 = 240 seconds,
            // the 4-minute entry.
            List<NV> listConserveTime = new List<NV>();
            listConserveTime.Add(NVFabric.CreateInt("Без задержки", 0));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 15 сек.", 1));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 30 сек.", 2));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 1 мин.", 3));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 2 мин.", 4));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 4 мин.", 5));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 8 мин.", 6));
            listConserveTime.Add(NVFabric.CreateInt("Задержка 16 мин.", 7));
            
            // Wizard steps, listed by schedule key in the order they are added. Each step gives
            // the key, the control kind (name, listCBox, ComboBox or DataTimeBox), a 0/1 flag, its
            // option list, the field it sets, a caption and a help text.
            _arrStepSchedule = new List<StepSchedule>();
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "name", 0, new List<NV>(),"nameSchedule","Название расписания","Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "listCBox", 1, listTermoDev, "controlDevice", "Контролируемые радиоустройства","Необходимо выбрать радиоустройство, которое будет контролировать температуру в помещении. Выбрать можно один датчик."));
            // The field name typeValve is reused here for the temperature choice; in other
            // schedules the same name carries the valve type or the control type, so the name
            // alone does not tell what was picked.
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "ComboBox", 1, listTemp, "typeValve", "Выбор температуры поддержания", "Необходимо выбрать температуру котрую вы хотели бы поддерживать в помещении."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "listCBox", 1, listExecut, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать обогрев помещения."));
            _arrStepSchedule.Add(new StepSchedule("HeaterControl", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать обогрев помещения."));

            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "listCBox", 1, listDimmer, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("EnterWarmFloor", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));

            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // In the leak schedule the sensor and executor steps pass 0 as the flag, while the
            // valve-type and time steps pass 1.
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "listCBox", 0, listAquaDev, "controlDevice", "Контролируемые радиоустройства", "Необходимо выбрать радиоустройство, которое обнаружит протечку воды в помещении. Выбрать можно один датчик."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "ComboBox", 1, listTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "listCBox", 0, listDimmer, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("ControlLeakWater", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));


            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "ComboBox", 1, listTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "listCBox", 1, listDimmer, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать исполняющие радиоустройства."));
            _arrStepSchedule.Add(new StepSchedule("TOWaterValve", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));
            
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // The partition-driven schedules from here on use listInt, so they offer the
            // partitions that existed when the wizard was built.
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "listCBox", 1, listInt, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("OffEnergiOutHouse", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "listCBox", 0, listInt, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "ComboBox", 1, listTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("CloseWaterOffHouse", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));

            _arrStepSchedule.Add(new StepSchedule("EmergencyLight", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("EmergencyLight", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));

            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // Only events 0 and 1 are offered here, taken from listEvents2.
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "listCBox", 0, listInt, "ispPart", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "listCBox", 1, listEvents2, "event", "События", "Необходимо выбрать событие по которому произойдет реакция."));
            _arrStepSchedule.Add(new StepSchedule("AutomaticProtectionPerimeter", "DataTimeBox", 1, new List<NV>(), "DataTimeBox", "Временные интервалы", "Временные интервалы в которые расписание будет контролировать исполняющие радиоустройства."));

            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // Full event list; the following step chooses whether events come from a radio device
            // or from a partition.
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 1, listEvents, "event", "События", "Необходимо выбрать событие по которому произойдет реакция."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, listTypeControl, "typeValve", "Контролировать события", "Необходимо выбрать, что контролировать, события по разделу или события по радиоустройству."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 0, listInt, "controlPart", "Выбор разделов", "Необходимо выбрать раздел, по событию которого будут включаться или выключаться устройства."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
            // Delay steps: the field typeDelayVost uses the sixteen-entry listBeginTime, and
            // typeDelayControl uses the eight-entry listConserveTime.
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, listBeginTime, "typeDelayVost", "Задержка управления", "Необходимо выбрать задержку управления."));
            _arrStepSchedule.Add(new StepSchedule("OnOffDeviceEvent", "ComboBox", 1, listConserveTime, "typeDelayControl", "Задержка восстановления в исходное состояние", "Необходимо выбрать задержку восстановления в исходное состояние."));

            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            // The smoke and fire-valve schedules store the chosen partitions under the field name
            // controlDevice.
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "listCBox", 0, listInt, "controlDevice", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "ComboBox", 1, listTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("RemoveSmokeThroughValve", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));

            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "name", 0, new List<NV>(), "nameSchedule", "Название расписания", "Название расписания может содержать не более 16 символов."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "listCBox", 0, listInt, "controlDevice", "Выбор разделов", "Необходимо выбрать раздел."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "ComboBox", 1, listTypeValve, "typeValve", "Тип перекрывающего клапана", "Необходимо выбрать тип перекрывающего клапана."));
            _arrStepSchedule.Add(new StepSchedule("ActionFireResistantValve", "listCBox", 1, listRRAll, "ispDevice", "Исполняющие радиоустройства", "Необходимо выбрать радиоустройства, которые будут включать или выключеть устройства."));
        }
        
        /// <summary>
        /// Создание типов для ключей
        /// </summary>
        public override void createArrTypeKey()
        {
            // Actions a key button can take. The codes follow a group-and-number pattern: 11 to 13
            // toggle arming of zones 1 to 3, 21 to 23 arm, 31 to 33 disarm, 41, 51 and 61 toggle,
            // switch on and switch off relay 1, and 71 to 73 raise a panic alarm per zone; 0 turns
            // the button off and 1 asks for the balance.
            _arrTypeKey = new List<TypeDevice>();
            _arrTypeKey.Add(new TypeDevice(0, "Отключена в данной конфигурации", 0, 0));           
            _arrTypeKey.Add(new TypeDevice(1, "Запрос баланса ", 0, 0));
            _arrTypeKey.Add(new TypeDevice(11, "Постановка-снятие 1 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(12, "Постановка-снятие 2 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(13, "Постановка-снятие 3 зоны", 1, 0));
            _arrTypeKey.Add(new TypeDevice(21, "Постановка 1 зоны", 2, 0));
            _arrTypeKey.Add(new TypeDevice(22, "Постановка 2 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(23, "Постановка 3 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(31, "Снятие 1 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(32, "Снятие 2 зоны", 2, 1));
            _arrTypeKey.Add(new TypeDevice(33, "Снятие 3 зоны", 2, 1)); 
            _arrTypeKey.Add(new TypeDevice(41, "Вкл-выкл реле 1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(51, "Вкл реле 1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(61, "Выкл реле 1", 2, 1));

            _arrTypeKey.Add(new TypeDevice(71, "Тревожная кнопка зона1", 2, 1));
            _arrTypeKey.Add(new TypeDevice(72, "Тревожная кнопка зона2", 2, 1));
            _arrTypeKey.Add(new TypeDevice(73, "Тревожная кнопка зона3", 2, 1));
        }

        /// <summary>
        /// Загрузка объектов в разделы
        /// </summary>
        public override void loadObjToPart()
        {
            // Runs only when the database flag is on and the panel has a database id; -1 means it
            // has none yet. The id is an int, so the concatenated SQL holds a plain number.
            if (MetaDataProgramm.isDBRaldador && _idPribor != -1)
            {
                DataView dvRowObj = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj from РАЗДЕЛ left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА where РАЗДЕЛ.УДАЛЕН = false and РАЗДЕЛ.КОД_ПРИБОРА = " + _idPribor);
                // A null result skips the loop and leaves every partition as it was.
                for (int i = 0; dvRowObj != null && i < dvRowObj.Count; i++)
                {
                    // Every row is applied. A row whose partition number is not present is
                    // skipped.
                    Partition part = _arrPartition.Find(delegate(Partition p) { return p._nummPart == Convert.ToInt32(dvRowObj[i]["nummPart"].ToString()); });
                    if (part == null)
                        continue;
                    // Only the object number is checked for DBNull, because the left join leaves
                    // the ОБЪЕКТ columns empty when no object matches; idObj and idPart come from
                    // the РАЗДЕЛ row itself.
                    part._nummObject = dvRowObj[i]["nummObj"] == DBNull.Value ? 0 : Convert.ToInt32(dvRowObj[i]["nummObj"].ToString());
                    part._idObject = Convert.ToInt32(dvRowObj[i]["idObj"].ToString());
                    part._kodPart = Convert.ToInt32(dvRowObj[i]["idPart"].ToString());
                }
            }
        }        

        /// <summary>
        /// Создание разделов по умолчанию
        /// </summary>
        /// <returns></returns>
        public override List<NV> createListPartArray()
        {
            // A single partition entry with value 0. fillQueue looks for exactly the value-0 entry
            // and acts only when its select is 1, so this entry is what lets general settings be
            // read and written.
            List<NV> listInt = new List<NV>();
            listInt.Add(NVFabric.CreateInt("Основные", 0, 1));
            return listInt;
        }        

        /// <summary>
        /// Создание кнопок для меню выбора вкладок
        /// </summary>
        public override void createButtons()
        {
            // Four tab buttons with empty text. Each Tag is an NN whose first value (pr, zn, ky,
            // km0000) identifies the tab and whose second value enabledButtonMenu fills with a
            // style name.
            _arrButtons = new List<LinkLabel>();

            LinkLabel llPribor = new LinkLabel();
            llPribor.Text = "";
            llPribor.Tag = new NN("pr", "");
            llPribor.Height = 27;
            _arrButtons.Add(llPribor);

            LinkLabel llRR = new LinkLabel();
            llRR.Text = "";
            llRR.Tag = new NN("zn", "");
            llRR.Height = 27;
            _arrButtons.Add(llRR);

            LinkLabel llKey = new LinkLabel();
            llKey.Text = "";
            llKey.Tag = new NN("ky", "");
            llKey.Height = 27;
            _arrButtons.Add(llKey);

            LinkLabel llKomm = new LinkLabel();
            llKomm.Text = "";
            llKomm.Tag = new NN("km0000", "");
            llKomm.Height = 27;
            _arrButtons.Add(llKomm);            
        }

        /// <summary>
        /// Разблокировка кнопок после прочтения основных настроек прибора
        /// </summary>
        /// <param name="AutoUpdate"></param>
        /// <param name="pocketNull"></param>
        /// <param name="queueCount"></param>
        /// <param name="nameForm"></param>
        /// <returns></returns>
        public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {
            // The buttons are found by tag text, so createButtons must have run first. The buttons
            // are changed in place, and the returned list is always empty.
            LinkLabel llPribor = _arrButtons.Find(delegate(LinkLabel b) { return b.Tag.ToString() == "pr"; });
            LinkLabel llRR = _arrButtons.Find(delegate(LinkLabel b) { return b.Tag.ToString() == "zn"; });
            LinkLabel llKey = _arrButtons.Find(delegate(LinkLabel b) { return b.Tag.ToString() == "ky"; });
            LinkLabel llKomm = _arrButtons.Find(delegate(LinkLabel b) { return b.Tag.ToString() == "km0000"; });

            // All four tabs are enabled only when connected, not auto-updating and the
            // configuration has been read; every other combination disables them.
            if (MetaDataProgramm.isConnect)
            {
                if (AutoUpdate == isAutoUpdate.No)
                {
                    if (MetaDataProgramm.isReadConf)
                    {
                        llPribor.Enabled = true;
                        llRR.Enabled = true;
                        llKey.Enabled = true;
                        llKomm.Enabled = true;
                    }
                    else
                    {
                        llPribor.Enabled = false;
                        llRR.Enabled = false;
                        llKey.Enabled = false;
                        llKomm.Enabled = false;
                    }
                }
                else
                {
                    llPribor.Enabled = false;
                    llRR.Enabled = false;
                    llKey.Enabled = false;
                    llKomm.Enabled = false;
                }
            }
            else
            {
                // When disconnected, every button in the list is disabled, not only the four found
                // above.
                foreach (LinkLabel ll in _arrButtons)
                    ll.Enabled = false;
            }

            // The style name depends on the form: "Curr" for the current form, otherwise the
            // normal or the "Block" style according to Enabled.
            if (nameForm.IndexOf("Pribor") == -1)
            {
                // The style names come from the Enabled state set just above, so this block has to
                // run after the enable rules.
                if (llPribor.Enabled) 
                    ((NN)llPribor.Tag).name2 = "priborButton";
                else 
                    ((NN)llPribor.Tag).name2 = "priborButtonBlock";
            }
            else  ((NN)llPribor.Tag).name2 = "priborButtonCurr";

            // A substring test: a form name containing Zone anywhere gets the current-tab style,
            // whatever Enabled says.
            if (nameForm.IndexOf("Zone") == -1)
            {
                if (llRR.Enabled) 
                    ((NN)llRR.Tag).name2 = "rrButton";
                else 
                    ((NN)llRR.Tag).name2 = "rrButtonBlock";
            }
            else ((NN)llRR.Tag).name2 = "rrButtonCurr";

            if (nameForm.IndexOf("Key") == -1)
            {
                if (llKey.Enabled) 
                    ((NN)llKey.Tag).name2 = "keyButton";
                else 
                    ((NN)llKey.Tag).name2 = "keyButtonBlock";
            }
            else ((NN)llKey.Tag).name2 = "keyButtonCurr";

            if (nameForm.IndexOf("Komm") == -1)
            {
                if (llKomm.Enabled) 
                    ((NN)llKomm.Tag).name2 = "kommButton";
                else 
                    ((NN)llKomm.Tag).name2 = "kommButtonBlock";
            }
            else ((NN)llKomm.Tag).name2 = "kommButtonCurr";

            return new List<LinkLabel>();
        }

        /// <summary>
        /// Создание массива каналов записи
        /// </summary>
        public override void createListKanalsWrite()
        {
            // USB is the only write channel, with value 0.
            _listKanals = new List<NV>();
            _listKanals.Add(NVFabric.CreateInt("USB", 0));
        }
        #endregion

        #region Методы для работы с пакетами
        /// <summary>
        /// Создание массива байт для записи
        /// </summary>
        /// <returns></returns>
        public override byte[] createArrByteForPocketsWrite()
        {
            // Write packet is 23 bytes: byte 0 holds the length, bytes 4–5 the block address,
            // bytes 6–21 the 16 data bytes, and the last byte is filled with the checksum by each
            // caller.
            byte[] pocket = new byte[23];
            // Byte 0 holds the packet length, as in every packet built in this class, and bytes 1
            // to 3 are a fixed header. Callers set the block address in bytes 4 to 5 and the data
            // before calling Func.calcCheckSumm, so the checksum is always the last step.
            pocket[0] = 23;
            pocket[1] = 255;
            pocket[2] = 44;
            pocket[3] = 0;
            pocket[4] = 0;
            pocket[5] = 0;
            return pocket;
        }

        /// <summary>
        /// Создание массива байт для чтения
        /// </summary>
        /// <returns></returns>
        public override byte[] createArrByteForPocketsRead()
        {
            // Read packet is 7 bytes: byte 0 holds the length, bytes 4–5 the block address, and
            // the last byte the checksum.
            byte[] pocket = new byte[7];
            // Same layout as the write template except byte 2; callers set the block number and
            // then the checksum in byte 6.
            pocket[0] = 7;
            pocket[1] = 255;
            pocket[2] = 61;
            pocket[3] = 0;
            pocket[4] = 0;
            return pocket;
        }

        /// <summary>
        /// Установка соединения по каналу
        /// </summary>
        public override void connectPock()
        {
        }

        #endregion

        #region Методы Очередей
        /// <summary>
        /// Заполнение очереди запросов новыми
        /// </summary>
        /// <param name="action"></param>
        /// <param name="pocketNull"></param>
        /// <param name="dataSettings"></param>
        /// <param name="listPart"></param>
        public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
        {
            // Only the partition entry with value 0 controls general settings. Nothing is queued
            // if that entry is missing or not selected (select != 1).
            List<NV> listPart1 = listPart.FindAll(delegate(NV nv) { if (nv.value == 0) { return true; } else { return false; } });

            // listPart must not be null, because FindAll is called on it before the switch. An
            // action string not listed below queues nothing.
            switch (action)
            {
                case "write":
                    // Writing general settings requires the value-0 partition entry to be
                    // selected; reading below follows the same rule.
                    if (listPart1 != null && listPart1.Count != 0 && listPart1[0].select == 1)
                        fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                    break;
                case "writeDateTime":
                    // Queues a 23-byte time write for the current clock; dataSettings and listPart
                    // play no part in it.
                    fillQueueWriteEntity("writeDateTime", pocketNull, dataSettings);
                    break;
                case "read":                    
                    if (listPart1 != null && listPart1.Count != 0)
                        if(listPart1[0].select == 1) fillQueueReadEntity("genParamm");
                    break;
                case "readJournalLastEvent":
                    // Asks for the last journal packet without any partition check.
                    fillQueueReadEntity("LastPocketsJournal");
                    break;
            }            
        }

        /// <summary>
        /// Формирование запросов на запиись сущностей в буфер по событию 
        /// </summary>
        /// <param name="viewAction"></param>
        /// <param name="pocketNull"></param>
        /// <param name="dataSettings"></param>
        public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            // sizePocket is the data length per block and address the block's offset in
            // dataSettings; every case that copies from dataSettings takes 16 bytes from (block -
            // 1) × 16.
            int sizePocket = 16, address = 0;
            byte[] pocket;
            switch (viewAction)
            {
                // Opening packet for block 0. Two bytes from pocketNull go into bytes 7 and 8, so
                // pocketNull needs at least two bytes.
                case "Begin":
                    pocket = createArrByteForPocketsWrite();
                    pocket[7] = pocketNull[0];
                    pocket[8] = pocketNull[1];
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "genParamm":
                    // Queues 91 packets in ascending block order, one per block.
                    for (int i = 1; i <= 92; i++)
                    {
                        // Block 55 is never written as plain data. It carries the device commands
                        // (add, settings, delete, reset, training mode), selected by byte 8.
                        if (i != 55)
                        {
                            pocket = createArrByteForPocketsWrite();
                            pocket[5] = (byte)i;
                            // Each block holds 16 bytes of the memory image. Block i starts at
                            // (i-1)*16, so block 13 starts at 192. dataSettings must reach the end
                            // of the last block sent.
                            address = (i-1) * sizePocket;
                            Array.Copy(dataSettings, address, pocket, 6, 16);
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }
                    }
                    break;
                case "LineParamm":
                    // Blocks 193 to 202 read dataSettings from 192 × 16 = 3072 up to 202 × 16 =
                    // 3232, so the buffer must hold at least 3232 bytes or Array.Copy throws.
                    for (int i = 193; i <= 202; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        pocket[5] = (byte)i;
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "KeyParamm":
                    // 80 blocks, 65 to 144, covering data offsets 1024 to 2304. Blocks 65 to 92
                    // are also sent by genParamm.
                    for (int i = 65; i <= 144; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        pocket[5] = (byte)i;
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "KommGSMParamm1":
                    // Runs only when the first communication entry is named GT, and _listKomm must
                    // have at least one entry. Blocks 1 to 54 repeat the start of the genParamm
                    // range.
                    if (_listKomm[0].name == "GT")
                    {
                        for (int i = 1; i <= 54; i++)
                        {
                            pocket = createArrByteForPocketsWrite();
                            pocket[5] = (byte)i;
                            address = (i - 1) * sizePocket;
                            Array.Copy(dataSettings, address, pocket, 6, 16);
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }
                    }
                    break;
                case "NameZone":
                    byte[] cmdAddress;
                    // Blocks from 1025 upward need both address bytes. The data offsets run from
                    // 1024 × 16 = 16384 to 1064 × 16 = 17024, so dataSettings must hold at least
                    // 17024 bytes.
                    for (int i = 1025; i <= 1064; i++)
                    {
                        pocket = createArrByteForPocketsWrite();                        
                        cmdAddress = new byte[2];
                        // The block number is written big-endian into bytes 4–5. For example, 1025
                        // = 0x0401 gives pocket[4]=4 and pocket[5]=1. Blocks below 256 only need
                        // byte 5.
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];                       
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "NameRazdel":
                    // 40 blocks right after the zone names, with data from 17024 to 17664.
                    for (int i = 1065; i <= 1104; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];    
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "NameKey":
                    // 80 blocks, with data from 17664 to 18944.
                    for (int i = 1105; i <= 1184; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1]; 
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "LineDevice":
                    // Built from _arrRR, not from dataSettings: bytes 6 to 15 stay zero and only
                    // the six setting bytes go in. For example, an RR with address 5 is written to
                    // block 150.
                    foreach (RR rrr in _arrRR)
                    {
                        if (rrr._typeDevice != -1)
                        {
                            // A device's block is 145 plus its radio address. Only the six setting
                            // bytes at offset 16 are sent. Slots with type -1 are skipped.
                            int n = 145 + rrr._addressDevice;                            
                            pocket = createArrByteForPocketsWrite();
                            cmdAddress = new byte[2];
                            cmdAddress = BitConverter.GetBytes((short)n);
                            Array.Reverse(cmdAddress);
                            pocket[4] = cmdAddress[0];
                            pocket[5] = cmdAddress[1];
                            Array.Copy(rrr._setting, 0, pocket, 16, 6); 
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }                                                
                    }
                    break;
                case "Schedule":
                    // 36 blocks, with data from 1184 × 16 = 18944 to 19520.
                    for (int i = 1185; i <= 1220; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "nameSchedule":
                    // 20 blocks ending just below the zone names at 1025, with data from 1003 × 16
                    // = 16048 to 16368.
                    for (int i = 1004; i <= 1023; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];                       
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "ScheduleDay":
                    // Six blocks, data from 1250 × 16 = 20000 to 20096, the highest offset any
                    // case here reads from dataSettings.
                    for (int i = 1251; i <= 1256; i++)
                    {
                        pocket = createArrByteForPocketsWrite();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];                       
                        address = (i - 1) * sizePocket;
                        Array.Copy(dataSettings, address, pocket, 6, 16);
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "End":
                    // Two closing packets to block 0, with data byte 6 set to 1 and then to 3,
                    // queued in that order.
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 0;
                    pocket[6] = 1;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);

                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 0;
                    pocket[6] = 3;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    // The sleep blocks the calling thread for 500 ms after the two closing packets
                    // are queued.
                    System.Threading.Thread.Sleep(500);
                    break;
                case "SettingDevice":
                    // Block-55 command 5. Bytes 19 to 21 take _litera, _z and _p, each cast to a
                    // byte, so those fields must be set before this case runs.
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 5;
                    pocket[19] = (byte)_litera;
                    pocket[20] = (byte)_z;
                    pocket[21] = (byte)_p;                  
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "stateAddDevice":
                    // Command 1 in byte 8. The next cases put 2, 6, 7 and 4 in the same byte, and
                    // fillQueueWriteEntityDelDev uses 3.
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 1;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "EndDevice":
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 2;                    
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "modeWriteRR":
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 6;                  
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "modeNoWriteRR":
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 7;                  
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                // Same packet as fillQueueWriteEntityResetDev builds: command 4 with
                // _waitNumberDevice in byte 21.
                case "resetDevice":
                    pocket = createArrByteForPocketsWrite();
                    pocket[5] = 55;
                    pocket[6] = 0;
                    pocket[8] = 4;
                    pocket[21] = (byte)_waitNumberDevice;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "writeDateTime":
                    pocket = createArrByteForPocketsWrite();
                    // Block 18 with the time in bytes 6 to 9. fillQueueWriteEntityWriteDateTime
                    // sends the same count of seconds in a 14-byte command packet instead.
                    pocket[5] = 18;                   
                    DateTime runTime = new DateTime(2001, 1, 1, 0, 0, 0);
                    // Device time is seconds since 2001-01-01 00:00, sent big-endian in bytes 6–9.
                    // For example, 2001-01-02 00:00 gives 86400, sent as 00 01 51 80. The current
                    // time is rebuilt without milliseconds so that the value is a whole number of
                    // seconds.
                    DateTime endTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    // Convert.ToUInt32 throws OverflowException when the clock lies before
                    // runTime, because the seconds are then negative.
                    TimeSpan ts = new TimeSpan((endTime - runTime).Ticks);
                    uint seconds = Convert.ToUInt32(ts.TotalSeconds);
                    byte[] time = BitConverter.GetBytes(seconds);
                    Array.Reverse(time);
                    for (int i = 0; i < time.Length; i++)
                    {
                        pocket[i + 6] = time[i];
                    }
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "clearJournal":
                    // 13-byte command packet: byte 2 is 63 instead of the read template's 61,
                    // command 22 sits in byte 5, and the data stays zero up to the checksum.
                    pocket = new byte[13];
                    pocket[0] = 13;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 22;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
            }
        }

        /// <summary>
        /// Формирование запросов на чтение сущностей в буфер по событию 
        /// </summary>
        /// <param name="viewAction"></param>
        public override void fillQueueReadEntity(string viewAction)
        {
            byte[] pocket;
           
            switch (viewAction)
            {
                case "genParamm":
                    // Read requests go into the same queue as writes; these cover the same 91
                    // blocks as the genParamm write.
                    for (int i = 1; i <= 92; i++)
                    {
                        if (i != 55)
                        {
                            pocket = createArrByteForPocketsRead();
                            pocket[5] = (byte)i;
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }
                    }
                    break;
                case "LineParamm":
                    for (int i = 193; i <= 202; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "KeyParamm":
                    for (int i = 65; i <= 144; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "Device":
                    // 40 device blocks, 145 to 184. LineDevice writes a device at block 145 plus
                    // its radio address, so this range covers addresses 0 to 39.
                    for (int i = 145; i <= 184; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "KommGSMParamm1":
                    for (int i = 1; i <= 54; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "KommGSMParamm2":
                    // 27 blocks, the tail of the KommGSMParamm1 range.
                    for (int i = 28; i <= 54; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "NameZone":
                    byte[] cmdAddress;
                    for (int i = 1025; i <= 1064; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "NameRazdel":
                    for (int i = 1065; i <= 1104; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "NameKey":
                    for (int i = 1105; i <= 1184; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "Schedule":
                    for (int i = 1185; i <= 1220; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "nameSchedule":
                    for (int i = 1004; i <= 1023; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "ScheduleDay":
                    for (int i = 1251; i <= 1256; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        cmdAddress = new byte[2];
                        cmdAddress = BitConverter.GetBytes((short)i);
                        Array.Reverse(cmdAddress);
                        pocket[4] = cmdAddress[0];
                        pocket[5] = cmdAddress[1];
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "stateGenParamm":
                    pocket = createArrByteForPocketsRead();
                    // A single status block.
                    pocket[5] = 209;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "stateLineParamm":
                    // Five status blocks, 210 to 214.
                    for (int i = 210; i <= 214; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "stateKommGSMParamm":
                    // Which status blocks are read depends on the hardware version comparison:
                    // 250–251 when it reports "more", otherwise 231–232.
                    if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2,49,50) == "more")
                    {
                        // Two blocks are read in either branch.
                        for (int i = 250; i <= 251; i++)
                        {
                            pocket = createArrByteForPocketsRead();
                            pocket[5] = (byte)i;
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }
                    }
                    else
                    {
                        for (int i = 231; i <= 232; i++)
                        {
                            pocket = createArrByteForPocketsRead();
                            pocket[5] = (byte)i;
                            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                            MetaDataProgramm.wp.AddPocketWrite(pocket);
                        }
                    } 
                    break;
                case "stateLineRR":
                    // 23 blocks, 218 to 240; the range includes blocks 231 and 232.
                    for (int i = 218; i <= 240; i++)
                    {
                        pocket = createArrByteForPocketsRead();
                        pocket[5] = (byte)i;
                        pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                        MetaDataProgramm.wp.AddPocketWrite(pocket);
                    }
                    break;
                case "trainingDevice":
                    // The reset packet is queued before the block-55 read, so the device is reset
                    // before its state is requested.
                    fillQueueWriteEntityResetDev(_waitNumberDevice);
                    pocket = createArrByteForPocketsRead();
                    pocket[5] = 55;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "clearBuffKey":
                    // Key commands are 7-byte packets with byte 2 set to 63 and the command in
                    // byte 5: 47 here, 45 for addKey and 46 for findKey.
                    pocket = new byte[7];
                    pocket[0] = 7;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 47;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "addKey":
                    pocket = new byte[7];
                    pocket[0] = 7;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 45;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "findKey":
                    pocket = new byte[7];
                    pocket[0] = 7;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 46;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "Journal":
                    break;
                case "JournalIndex":
                    // Unlike the block addresses, the journal index is copied little-endian,
                    // without reversal. 0x1B58 is 7000.
                    int commandRequestDataMemory = 0x1B58;  
                    // 11-byte packet: command 21 in byte 5, four index bytes at 6 to 9 and the
                    // checksum at 10. fillQueueReadEntityJournal and
                    // fillQueueReadEntityLeftBorderJournal build the same layout.
                    pocket = new byte[11];
                    pocket[0] = 11;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 21;   
                    byte[] indexJournalNewEvent = new byte[4];
                    indexJournalNewEvent = BitConverter.GetBytes(commandRequestDataMemory);
                    Array.Copy(indexJournalNewEvent, 0, pocket, 6, indexJournalNewEvent.Length);
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "LastPocketsJournal":
                    // 8-byte packet with command 38 and a single data byte set to 0.
                    pocket = new byte[8];
                    pocket[0] = 8;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 38;
                    pocket[6] = 0;
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
                case "getLeftBorderJournal":
                    break;
                case "getPassPanel":
                    // Command 56, with no data.
                    pocket = new byte[7];
                    pocket[0] = 7;
                    pocket[1] = 255;
                    pocket[2] = 63;
                    pocket[5] = 56;                    
                    pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                    MetaDataProgramm.wp.AddPocketWrite(pocket);
                    break;
            }
        }

        /// <summary>
        /// Добавление зоны
        /// </summary>
        /// <param name="typeDevice"></param>
        /// <param name="nummZone"></param>
        /// <param name="typeBrelok"></param>
        public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            // Block-55 packet whose byte 8 stays 0, unlike the command cases in
            // fillQueueWriteEntity. The device type goes to byte 13 and the zone to byte 15.
            byte[] pocket;
            pocket = createArrByteForPocketsWrite();
            pocket[5] = 55;
            pocket[6] = 0;

            pocket[13] = (byte)typeDevice;
            // Type 2 sends a fixed value in byte 14. Other types send six setting bytes at 16,
            // which are all zero if _settDev is not set.
            if (typeDevice == 2) pocket[14] = 6;
            else 
            { 
                // Settings land in bytes 16 to 21, the same place LineDevice puts them.
                Array.Copy(_settDev == null ? new byte[6] : _settDev._settDev, 0, pocket, 16, 6);             
            }
            // For example, zone 7 is sent as 7 and zone 254 as 0.
            switch(nummZone)
            {
                // Zones 253–255 are not real zones and are sent as 0.
                case 253:
                    pocket[15] = 0;
                    break;
                case 254:
                    pocket[15] = 0;
                    break;
                case 255:
                    pocket[15] = 0;
                    break;
                default:
                    pocket[15] = (byte)nummZone;
                    break;
            }

            // For type 10, the zone is kept only when typeBrelok is 4.
            if (typeDevice == 10 && typeBrelok != 4)
            {
                // Example: type 10 with typeBrelok 3 sends zone 0, while typeBrelok 4 keeps the
                // zone set by the switch above.
                pocket[15] = 0;
            }
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }

        /// <summary>
        /// Удаление устройства
        /// </summary>
        /// <param name="nummZone"></param>
        public override void fillQueueWriteEntityDelDev(int nummZone)
        {
            // Thirteen bytes starting at index 9 reach index 21, so the 255 filler covers the
            // whole data area up to the checksum at 22.
            byte[] pocket;
            pocket = createArrByteForPocketsWrite();
            pocket[5] = 55;
            pocket[6] = 0;

            pocket[8] = 3;
            byte[] setting = new byte[13];
            // The payload is first filled with 255, and then byte 9 is overwritten with the zone
            // number.
            Func.fillArrayByte(setting, 255);
            Array.Copy(setting, 0, pocket, 9, setting.Length);

            pocket[9] = (byte)nummZone;           
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }

        /// <summary>
        /// Сброс устройства
        /// </summary>
        /// <param name="waitNumberDevicee"></param>
        public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
        {
            // Byte 21 is taken from the field _waitNumberDevice, so that field must hold the
            // device number before this call; the trainingDevice read calls this with the same
            // field.
            byte[] pocket;
            pocket = createArrByteForPocketsWrite();
            pocket[5] = 55;
            pocket[6] = 0;

            pocket[8] = 4;
            pocket[21] = (byte)_waitNumberDevice;
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }

        /// <summary>
        /// запись времени
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="min"></param>
        /// <param name="hour"></param>
        /// <param name="day"></param>
        /// <param name="mount"></param>
        /// <param name="year"></param>
        /// <param name="dow"></param>
        public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
        {
            byte[] pocket;
            // 14-byte command packet with command 18 in byte 5.
            pocket = new byte[14];
            pocket[0] = 14;
            pocket[1] = 255;
            pocket[2] = 63;
            pocket[5] = 18;     
        
            DateTime runTime = new DateTime(2001, 1, 1, 0, 0, 0);
            // The DateTime constructor throws ArgumentOutOfRangeException for impossible parts,
            // such as month 13 or day 31 in April; the seconds are then counted from runTime as in
            // the block-18 time write.
            DateTime endTime = new DateTime(year, mount, day, hour, min, sec);
            TimeSpan ts = new TimeSpan((endTime - runTime).Ticks);
            uint seconds = Convert.ToUInt32(ts.TotalSeconds);
            byte[] time = BitConverter.GetBytes(seconds);
            Array.Reverse(time);
            for (int i = 0; i < time.Length; i++)
            {
                pocket[i + 6] = time[i];
            }
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }

        /// <summary>
        /// чтение времени
        /// </summary>
        public override void fillQueueReadEntityDateTime()
        {
            // Command 68, with no data.
            byte[] pocket;
            pocket = new byte[7];
            pocket[0] = 7;
            pocket[1] = 255;
            pocket[2] = 63;
            pocket[5] = 68;
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }

        /// <summary>
        /// Запрос на чтение журнала
        /// </summary>
        public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {            
            for (int i = indexTempLeftEventJournal; i <= indexRightEventJournal; i++)
            {
                // For example, left 10 and right 12 queue three requests, for 10, 11 and 12.
                byte[] pocket;
                pocket = new byte[11];
                pocket[0] = 11;
                pocket[1] = 255;
                pocket[2] = 63;
                pocket[5] = 21;
                byte[] indexJournalNewEvent = new byte[4];
                // Little-endian, like the journal index above. One request is queued for each
                // index, both ends included. If left > right, nothing is queued.
                indexJournalNewEvent = BitConverter.GetBytes(i);
                Array.Copy(indexJournalNewEvent, 0, pocket, 6, indexJournalNewEvent.Length); 
                pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
                MetaDataProgramm.wp.AddPocketWrite(pocket);                
            }
        }
         
        /// <summary>
        /// Формирование запросов на запись сущностей в буфер ожидания 
        /// </summary>
        /// <param name="indexNextEventJournal"></param>
        public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            // One request for a single journal index, in the same 11-byte layout as the range
            // requests.
            byte[] pocket;
            pocket = new byte[11];
            pocket[0] = 11;
            pocket[1] = 255;
            pocket[2] = 63;
            pocket[5] = 21;
            byte[] cmdAddress = new byte[4];
            cmdAddress = BitConverter.GetBytes(indexNextEventJournal);
            Array.Copy(cmdAddress, 0, pocket, 6, cmdAddress.Length); 
            pocket[pocket.Length - 1] = Func.calcCheckSumm(pocket);
            MetaDataProgramm.wp.AddPocketWrite(pocket);
        }
        #endregion

        #region Методы построения формы управления
        /// <summary>
        /// Сформировать строку со списком значений
        /// </summary>
        /// <returns></returns>
        public override string getTextParamm()
        {
            // Reads _arrNV as the latest controlField call left it, so it must be called right
            // after controlField for the same parameter.
            string text = "";
            foreach (NV nv in _arrNV)
            {
                // The chosen item is the one whose value equals its select. If none matches, the
                // result is empty text, which callers treat as an error.
                if (nv.value == nv.select)
                {
                    text = nv.name;
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// Получить значение в контроле
        /// </summary>
        /// <returns></returns>
        public override int getValueParamm()
        {
            // Returns 0 both when the chosen item has value 0 and when nothing matches, so it
            // cannot tell those apart; getTextParamm's empty result can.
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
        /// Создать список событий для работы с журналом 
        /// </summary>
        /// <returns></returns> 
        public override List<NV> listEvents()
        {
            // Journal event codes 1 to 20 and 26 to 28; codes 21 to 25 are not listed. Some
            // entries pass a third argument of 1.
            return new List<NV>{
                NVFabric.CreateInt("Постановка на охрану", 1), 
                NVFabric.CreateInt("Снятие с охраны", 2), 
                NVFabric.CreateInt("Тревога", 3), 
                NVFabric.CreateInt("Тревога (тревожная кнопка)", 4),
                NVFabric.CreateInt("Восстановление радиоустройства из тревоги", 5), 
                NVFabric.CreateInt("Неисправность радиоустройства", 6),
                NVFabric.CreateInt("Восстановление радиоустройства из неисправности", 7), 
                NVFabric.CreateInt("Начало конфигурирования радиоустройства", 8, 1), 
                NVFabric.CreateInt("Внимание", 9),
                NVFabric.CreateInt("Пожар", 10), 
                NVFabric.CreateInt("Неисправность ЦБ", 11), 
                NVFabric.CreateInt("ЦБ норма", 12),
                NVFabric.CreateInt("Включение выхода ПЦН по команде", 13), 
                NVFabric.CreateInt("Выключение выхода ПЦН по команде", 14), 
                NVFabric.CreateInt("Старт прибора", 15, 1),
                NVFabric.CreateInt("Критическое значение параметра", 16, 1), 
                NVFabric.CreateInt("Параметр норма", 17, 1), 
                NVFabric.CreateInt("Сработка ЛК", 18, 1),
                NVFabric.CreateInt("Норма ЛК", 19, 1), 
                NVFabric.CreateInt("Проход", 20, 1), 
                NVFabric.CreateInt("Критическое значение температуры", 26),
                NVFabric.CreateInt("Пропадание GSM сигнала", 27), 
                NVFabric.CreateInt("Низкий баланс SIM-карты", 28)};
        }

        /// <summary>
        /// Проверка контролов при смене вкладки. Наполнение листа ошибок
        /// </summary>
        /// <returns></returns>
        public override List<errorParamm> getErrorControlField()
        {
            // Each error's index is the count before it is added, so errors are numbered 0, 1, 2
            // and so on in the order they are found.
            List<errorParamm> listError = new List<errorParamm>();

            foreach (arrFieldObj ar in _arrFieldGen)
            {
                if (ar._nameField == "termo")
                {
                    // The thermostat field is checked only when relay mode 2 is selected.
                    if (_Ex_modeRele == 2)
                    {
                        // General settings live in row 0 of dgvGen.
                        controlField(0, 0, "dgvGen", ar._nameField);
                        if (getTextParamm() == "") listError.Add(new errorParamm(listError.Count, "dgvGen", ar._name, ar._nameField, 0, 0));
                    }
                }
                else
                    if (ar._nameField == "passPowerPro" || ar._nameField == "postsnatZoneTime" || ar._nameField == "timeVklRele" || ar._nameField == "timeViklRele") { }
                    else
                    {
                        controlField(0, 0, "dgvGen", ar._nameField);
                        if (getTextParamm() == "") listError.Add(new errorParamm(listError.Count, "dgvGen", ar._name, ar._nameField, 0, 0));                        
                    }
            }

            // The key field list is rebuilt here without the identifier column before validation.
            _arrFieldKey = new List<arrFieldObj>();
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "del", "Удалить", "100"));            
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey1", "Кнопка 1", "170"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey2", "Кнопка 2", "170"));
            _arrFieldKey.Add(new arrFieldObj(new typeZonePribor[] { typeZonePribor.system }, 0, "typeKey3", "Кнопка 3", "170"));

            // Local row counter; it hides the field countKey inside this method.
            int countKey = 0;
            foreach (Key kk in _arrKey)
            {
                // Only keys whose _tma is not -1 are checked, and each of their three button
                // fields must have a selection.
                if (kk._tma != -1)
                {
                    foreach (arrFieldObj ar in _arrFieldKey)
                    {
                        if (ar._nameField == "typeKey1" || ar._nameField == "typeKey2" || ar._nameField == "typeKey3")
                        {
                            controlField(0, countKey, "dgvKey", ar._nameField);
                            if (getTextParamm() == "") listError.Add(new errorParamm(listError.Count, "dgvKey", ar._name, ar._nameField, 0, countKey));
                        }
                    }
                }
                // The row index counts all keys, including empty ones, so it matches the grid row.
                countKey++;
            }

            return listError;
        }

        /// <summary>
        /// Контроль списков. Изменение значений параметра
        /// </summary>
        /// <param name="indexSwitch"></param>
        /// <param name="indexArr"></param>
        /// <param name="nameGrid"></param>
        /// <param name="nameParamm"></param>
        public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {            
            // controlField clears _arrNV before filling it, so each check sees only the options
            // for its own parameter.
            _arrNV.Clear();                     
            GetParammSettings.getParamm(this, indexSwitch, indexArr, nameParamm);            
        }
        
        /// <summary>
        ///  Изменение значений в соотвествии выбранному параметру и его значениям
        /// </summary>
        /// <param name="nameParamm"></param>
        /// <param name="cbValue"></param>
        /// <param name="index"></param>
        /// <param name="text"></param>
        public override void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
        {
            // Writes the chosen value back through SetParammSettings, passing index and text on
            // unchanged.
            SetParammSettings.setParamm(this, nameParamm,cbValue,index,text); 
        }

        /// <summary>
        /// Заполнение массива точек каналов
        /// </summary>
        /// <param name="canal"></param>
        public void getArrPhone(int canal)
        {
            // canal 2 looks up the channel by the GPRS IP and 255 by the SMS number; any other
            // canal keeps str empty and, further down, adds nothing. Items are appended to _arrNV
            // without clearing it.
            int idChPribor = 0;
            string str = "";
            switch (canal)
            {
                case 2: str = ((ModemGSM)_arrModem[0])._gprsIp;
                    break;
                case 255: str = ((ModemGSM)_arrModem[0])._nummPhoneSMSPcn;
                    break;
            }
            // idChPribor is the channel whose ТЕЛЕФОН equals the panel's IP or SMS number. It
            // becomes the selected value of each list item, and stays 0 if there is no match.
            DataView dvDataTypeC = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.ТЕЛЕФОН ='" + escapeSql(str) + "'");
            // Only the first matching channel is used.
            if (dvDataTypeC != null && dvDataTypeC.Count != 0)
            {
                idChPribor = Convert.ToInt32(dvDataTypeC[0]["КОД_КАНАЛА"]);
            }

            int codeChan = 0;
            DataView dvDataType;
            switch (canal)
            {
                // canal 2 lists channels with type code 3 on modems whose type is above 100; canal
                // 255 lists type-2 channels on modem type 104.
                case 2:codeChan = 3;                    
                    dvDataType = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + codeChan);
                    break;
                case 255:
                    codeChan = 2;
                    dvDataType = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА = 104 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + codeChan);
                    break;
                // An empty DataView has Count 0, so no items are added.
                default: dvDataType = new DataView();
                    break;
            }

            if (dvDataType != null)
            {
                for (int i = 0; i < dvDataType.Count; i++)
                {
                    // For SMS channels (255), the name is prefixed with "+" and
                    // Func.getDBStateDefault().
                    _arrNV.Add(NVFabric.CreateInt((canal == 255? "+" + Func.getDBStateDefault() : "") + dvDataType[i]["ТЕЛЕФОН"].ToString(),
                        Convert.ToInt32(dvDataType[i]["КОД_КАНАЛА"].ToString()), idChPribor));                    
                }
            }
        }
        #endregion

        #region методы конвертации данных
        /// <summary>
        /// преобразование байт в int32
        /// </summary>
        /// <param name="b"></param>
        /// <param name="position"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override int convertByteToInt(byte[] b, int position, int count)
        {
            // Reads up to 4 bytes little-endian, and missing high bytes stay zero. count must not
            // exceed 4.
            byte[] bTemp = new byte[4];
            // For example, bytes 34 12 with count 2 give 0x1234 = 4660.
            Array.Copy(b, position, bTemp, 0, count);
            return BitConverter.ToInt32(bTemp, 0);
        }
        /// <summary>
        /// Преобразование int32 в байты
        /// </summary>
        /// <param name="b"></param>
        /// <param name="value"></param>
        /// <param name="position"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override byte[] convertIntToByte(byte[] b, int value, int position, int count)
        {
            // Writes the low count bytes of value little-endian. If count > 4, the extra bytes are
            // zero.
            byte[] a = new byte[count];
            // The same array b is returned after being changed in place. For example, value 300
            // with count 1 writes 44, the low byte of 0x12C.
            byte[] valueBytes = BitConverter.GetBytes(value);
            Array.Copy(valueBytes, 0, a, 0, Math.Min(count, valueBytes.Length));
            Array.Copy(a, 0, b, position, count);
            return b;
        }

        /// <summary>
        /// Конвертация данных из массива ардуино в приборные структуры 
        /// </summary>
        /// <param name="dataPriborSett"></param>
        /// <returns></returns>
        public override byte[] convertArrInField(byte[] dataPriborSett)
        {
            // Order matters. Type catalogues, partitions, RR and events must exist before
            // createWizardSchedule, which builds its lists from them. All arrays must exist before
            // arrPriborInByteGen fills them.
            _arrByteTemp = new byte[5]; //Массив для установки нового времени

            // Clears the device number used by the reset and training packets.
            _waitNumberDevice = 0;
            createArrTypeDevice(); // создание массива типов устройств

            getArrField();  // создание массива полей для грида общих настроек и для грида шлейфов 
            createArrLine();  // создание массива структур шлейфов с их текстовым наименованием

            createArrKey(0);  // создание массива ключей
            createArrPartition();  // создание массива разделов

            createArrRR(0);         // создание массива шаблонов удаленного управления
            createArrModem();        // создание массива модема
            createArrUsers(0);       // создание массива пользователей
            createArrJournal();  //  создание массива журналов

            createArrSchedule(0);    //  создание массива расписаний
            createArrTypeEvent();       //  создание массива событий
            createWizardSchedule();    //  создание массива массивов для вкладки расписания
            createArrHoliday();   // создание массива временных интервалов
           
            // At most the first 2000 bytes are decoded; the panel's blocks 1..92 give 1472 of them.
            byte[] b = new byte[2000];
            // A shorter input leaves the rest of b zero. A zero type byte matches no catalogue
            // code, so such device slots leave their RR untouched, and a zero key identifier
            // clears that key.
            Array.Copy(dataPriborSett, 0, b, 0, Math.Min(b.Length, dataPriborSett.Length));
            
            arrPriborInByteGen(b);     

            // Returns the input array itself, not the copy that was decoded.
            return dataPriborSett;           
        }

        /// <summary>
        /// Конвертация и установка параметров из массива в приборные структуры
        /// </summary>
        /// <param name="b"></param>
        public override void arrPriborInByteGen(byte[] b)
        {
            byte[] bTemp;

            // Single-byte settings, each at the start of a 16-byte block; offset 208, for example,
            // is block 14, because block n starts at (n - 1) × 16.
            _Ex_periodTestMessageRaldador = b[1056];
            _Ex_periodTestMessage = b[208];
            _Ex_postSnatMessage = b[240];
            _Ex_periodAutoPost = b[256];
            _Ex_messageFault = b[272];
            _Ex_zadPostOhr = b[288];
            _Ex_zadMessageFault = b[304];
            _Ex_zvukFault = b[336];
            _Ex_modeRele = b[608];
            _Ex_termo = b[784];
            _Ex_externalOut = b[800];
            _Ex_topTemperatura = b[816];
            _Ex_bottomTemperatura = b[832];
            
            // The upper limit is clamped so that it is never below the lower limit.
            if (_Ex_topTemperatura < _Ex_bottomTemperatura)
            {
                // For example, top 10 and bottom 20 become 20 and 20.
                _Ex_topTemperatura = _Ex_bottomTemperatura;
            }           

            bTemp = new byte[4];
            // A 3-byte field goes into bytes 1–3 of a little-endian int, so the low byte is always
            // zero. For example, 01 02 03 reads as 0x03020100. The writer copies bytes 1–3 back,
            // so the value round-trips unchanged.
            Array.Copy(b, 320, bTemp, 1, 3);
            _Ex_zvukMessage = BitConverter.ToInt32(bTemp, 0);

            bTemp = new byte[24];
            // Two 12-byte runs are joined so that the loop below can read six ints in a row.
            Array.Copy(b, 896, bTemp, 0, 12);
            Array.Copy(b, 912, bTemp, 12, 12);

            // Six zone-time ints: 0–2 from 896 and 3–5 from 912, each little-endian. Entries i and
            // i+3 form one pair for zone i+1.
            for (int i = 0; i < 6; i++)
            {
                byte[] t = new byte[4];            
                Array.Copy(bTemp, i * 4, t, 0, 4);               
                // _arrZoneTime must already hold at least six entries; convertArrInField does not
                // create it.
                _arrZoneTime[i].value = BitConverter.ToInt32(t, 0);
            }

            // Example: times 0 and 0 turn zone 1 off, 3600 and 3600 also turn it off, and 3600 and
            // 7200 turn it on. Only the first entry of each pair carries select.
            for (int i = 0; i < 3; i++)
            {
                // A zone's timed mode is off when both times are zero or the two times are equal.
                if (_arrZoneTime[0 + i].value == 0 && _arrZoneTime[3 + i].value == 0)
                {
                    _arrZoneTime[0 + i].select = 0;   
                }
                else if (_arrZoneTime[0 + i].value == _arrZoneTime[3 + i].value)
                {
                    _arrZoneTime[0 + i].select = 0;
                }
                else
                {
                    _arrZoneTime[0 + i].select = 1;
                }               
            }

            bTemp = new byte[4];
            Array.Copy(b, 848, bTemp, 0, 4);
            // 4-byte little-endian relay times: switch-on at 848 and switch-off at 880.
            _Ex_timeVklRele = BitConverter.ToInt32(bTemp, 0);

            bTemp = new byte[4];
            Array.Copy(b, 880, bTemp, 0, 4);
            _Ex_timeViklRele = BitConverter.ToInt32(bTemp, 0);

            ((ModemGSM)_arrModem[0])._language = b[560];

            bTemp = new byte[16];
            // The encryption flag depends on this first read. If offset 544 holds the 000 marker,
            // _nummSim1 keeps its earlier value, and that value decides _isCrypt.
            Array.Copy(b, 544, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._nummSim1 = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }
            if (((ModemGSM)_arrModem[0])._nummSim1 == "")
            {
                ((ModemGSM)_arrModem[0])._isCrypt = false;
            }
            else
            {
                ((ModemGSM) _arrModem[0])._isCrypt = true;
            }
            bTemp = new byte[16];
            // Offset 624 is read after _isCrypt is set, so a number found here can replace
            // _nummSim1 without changing the flag.
            Array.Copy(b, 624, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._nummSim1 = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }

            bTemp = new byte[16];
            Array.Copy(b, 1040, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._nummPhoneSMSPcn = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }

            bTemp = new byte[5];
            // The password field is 5 bytes wide, matching the 5 bytes the encoder writes at 224.
            Array.Copy(b, 224, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._passGen = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();                
            }
            
            // Six phone slots of 16 bytes at 0, 16, …, 80, stored in _nummPhone[0..5]. Three ASCII
            // '0' bytes (48) at the start of a slot mean "not set".
            for (int i = 0; i <= 80; i += 16)
            {
                // For example, i = 48 fills _nummPhone[3].
                if ((b[i] == 48) && (b[i + 1] == 48) && (b[i + 2] == 48))
                {
                    ((ModemGSM)_arrModem[0])._nummPhone[i / 16] = "";
                }
                else
                {
                    byte[] buffNummPhone = new byte[16];
                    Array.Copy(b, i, buffNummPhone, 0, buffNummPhone.Length);
                    ((ModemGSM)_arrModem[0])._nummPhone[i / 16] = Func.AsciiArrayToString(buffNummPhone).Replace("\x0000", "").Replace("я", "").Trim();
                }
            }

            bTemp = new byte[10];
            // A 10-byte field stored in _nummPhone[6], the entry after the six phone slots.
            Array.Copy(b, 96, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._nummPhone[6] = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim(); 
            }
            //соединение
            bTemp = new byte[16];
            // 16-byte ASCII fields for the GPRS connection, each skipped when it starts with the
            // 000 marker.
            Array.Copy(b, 960, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._gprsAccessPointName = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim(); 
            }
            
            //логин
            bTemp = new byte[16];
            Array.Copy(b, 976, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._gprsUserName = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim(); 
            }
            //пароль
            bTemp = new byte[16];
            Array.Copy(b, 992, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._gprsPassword = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }
            //ип
            bTemp = new byte[16];
            Array.Copy(b, 1008, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._gprsIp = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }
            //порт
            bTemp = new byte[6];
            // The port takes 6 bytes, matching the encoder's field at 1024.
            Array.Copy(b, 1024, bTemp, 0, bTemp.Length);
            if ((bTemp[0] != 48) || (bTemp[1] != 48) || (bTemp[2] != 48))
            {
                ((ModemGSM)_arrModem[0])._gprsPort = Func.AsciiArrayToString(bTemp).Replace("\x0000", "").Replace("я", "").Trim();
            }
            
            //датчики
            int counterDev = 0;
            // Eleven 16-byte device slots from 352 to 512. Slot k matches the RR whose _nummDevice
            // is k+1.
            for (int i = 352; i <= 512; i += 16)
            {
                // Eleven slots, (512 - 352) / 16 + 1. counterDev runs from 0 to 10 here and
                // continues into the temperature loop below. An exception in one slot is
                // swallowed, and the counter still moves on.
                try
                {
                    // Finds the catalogue entry whose code equals the slot's type byte at slot
                    // offset 4.
                    List<TypeDevice> listTypeDev = _arrTypeDevice.FindAll(delegate(TypeDevice rrr)
                    { if (rrr._typeDevice == b[i + 4]) { return true; } else { return false; } });
                    if (listTypeDev != null && listTypeDev.Count != 0)
                    {
                        // The RR is chosen by _nummDevice, which must equal counterDev + 1.
                        RR rrr = _arrRR.Find(delegate(RR rrrr) { if (rrrr._nummDevice == counterDev + 1) { return true; } else return false; });
                        if (rrr != null)
                        {
                            bTemp = new byte[4];
                            // Same 3-byte layout as the sound field. An address of 0 marks the
                            // slot as empty: the type becomes -1 while the catalogue fields are
                            // still filled in.
                            Array.Copy(b, i, bTemp, 1, 3);
                            int addr = BitConverter.ToInt32(bTemp,0);
                            if (addr == 0) rrr._typeDevice = -1;
                            else rrr._typeDevice = b[i + 4];
                            // Example: slot bytes 00 01 00 give bTemp 00 00 01 00 and an address
                            // of 0x00010000 = 65536.
                            rrr._addressDevice = Convert.ToInt32(addr.ToString());
                            // Slot byte 3 is the zone line and byte 4 the type code.
                            rrr._nummLine = b[i + 3];
                            rrr._action = listTypeDev[0]._action;
                            rrr._nameDevice = listTypeDev[0]._nameDevice;
                            rrr._subType = listTypeDev[0]._subType;
                            byte[] setting = new byte[6];
                            // Six setting bytes from slot offset 5; the last five bytes of the
                            // slot are not read.
                            Array.Copy(b, i + 5, setting, 0, 6);
                            rrr._setting = setting;
                        }
                    }
                }
                catch
                {}
                counterDev++;
            }

            //Температура
            for (int i = 1104; i <= 1456; i += 16)
            {
                // 23 slots from 1104 to 1456 with the same layout. counterDev starts at 11 here,
                // so they map to RR numbers 12 to 34, and a number with no RR is skipped.
                try
                {
                    List<TypeDevice> listTypeDev = _arrTypeDevice.FindAll(delegate(TypeDevice rrr)
                    { if (rrr._typeDevice == b[i + 4]) { return true; } else { return false; } });
                    if (listTypeDev != null && listTypeDev.Count != 0)
                    {
                        RR rrr = _arrRR.Find(delegate(RR rrrr) { if (rrrr._nummDevice == counterDev + 1) { return true; } else return false; });
                        if (rrr != null)
                        {
                            bTemp = new byte[4];
                            Array.Copy(b, i, bTemp, 1, 3);
                            int addr = BitConverter.ToInt32(bTemp, 0);
                            if (addr == 0) rrr._typeDevice = -1;
                            else rrr._typeDevice = b[i + 4];
                            rrr._addressDevice = Convert.ToInt32(addr.ToString());
                            rrr._nummLine = b[i + 3];
                            rrr._action = listTypeDev[0]._action;
                            rrr._nameDevice = listTypeDev[0]._nameDevice;
                            rrr._subType = listTypeDev[0]._subType;
                            byte[] setting = new byte[6];
                            Array.Copy(b, i + 5, setting, 0, 6);
                            rrr._setting = setting;
                        }   
                    }
                }
                catch
                { }
                counterDev++;
            }
            //ключи
            int counterKey = 0;
            // Six 16-byte key slots from 112 to 192, matching countKey = 6. Each slot holds a
            // 3-byte identifier followed by three button action codes.
            for (int i = 112; i <= 192; i += 16)
            {
                try
                {
                    // Key slots are matched to keys 1 to 6 by _nummKey.
                    Key kk = _arrKey.Find(delegate(Key kkk) { if (kkk._nummKey == counterKey + 1) { return true; } else return false; });
                    if (kk != null)
                    {
                        bTemp = new byte[4];
                        Array.Copy(b, i, bTemp, 1, 3);
                        // Same 3-byte layout as the device addresses, so the identifier's low byte
                        // is always zero.
                        int identif = BitConverter.ToInt32(bTemp, 0);
                        if (identif != 0)
                        {
                            kk._identifInt = Convert.ToInt32(identif.ToString());
                            // Slot bytes 3 to 5 are the three button actions.
                            kk._button1[0] = b[i + 3];
                            kk._button1[1] = b[i + 4];
                            kk._button1[2] = b[i + 5];
                        }
                        else
                        {
                            kk._identifInt = 0;
                            kk._button1[0] = 0; ;
                            kk._button1[1] = 0;
                            kk._button1[2] = 0;
                        }
                    }
                }
                catch
                { }
                counterKey++;
            }
        }

        /// <summary>
        ///  Конвертация и установка параметров из формы управления в приборные структуры 
        /// </summary>
        /// <param name="dataPriborSett"></param>
        /// <returns></returns>
        public override byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            // создание массива байт настроек прибора;
            Array.Copy(arrByteInPriborGen(),0, dataPriborSett,0, Math.Min(2000, dataPriborSett.Length));
           
            // Four bytes from the base class overlay offset 592 after the general image is built.
            // The last byte of the image is then replaced by the checksum, so it must be computed
            // last.
            Array.Copy(base.arrByteInPriborRaldador(),0, dataPriborSett,592, 4);
                          
            // arrByteInPriborGen writes nothing at index 1999, so in a 2000-byte buffer the
            // checksum replaces no setting.
            dataPriborSett[dataPriborSett.Length - 1] = Func.calcCheckSumm(dataPriborSett);          

            // Returns the caller's array, changed in place.
            return dataPriborSett;
        }

        /// <summary>
        /// Вывод настроек прибора из массивов в байты
        /// </summary>
        /// <returns></returns>
        public override byte[] arrByteInPriborGen()
        {
            // Every offset not written below stays zero.
            byte[] b = new byte[2000];
            b[1056] = (byte)_Ex_periodTestMessageRaldador;
            b[208] = (byte)_Ex_periodTestMessage;
            b[240] = (byte)_Ex_postSnatMessage;
            b[256] = (byte)_Ex_periodAutoPost;
            b[272] = (byte)_Ex_messageFault;
            b[288] = (byte)_Ex_zadPostOhr;
            b[304] = (byte)_Ex_zadMessageFault;

            b[608] = (byte)_Ex_modeRele;
            // Written as stored; the clamp of the upper limit to the lower one happens only when
            // reading.
            b[816] = (byte)_Ex_topTemperatura;
            b[832] = (byte)_Ex_bottomTemperatura;

            // Zone times 0 to 2 go to 896 and 3 to 5 to 912, four little-endian bytes each,
            // mirroring the reader.
            byte[] buffT = new byte[12];
            for (int i = 0; i < 3; i++)
            {
                byte[] buffJ = new byte[4];
                buffJ = BitConverter.GetBytes(_arrZoneTime[i].value);
                Array.Copy(buffJ, 0, buffT, i * 4, 4);                
            }
            Array.Copy(buffT, 0, b, 896, buffT.Length); 

           buffT = new byte[12];
           for (int i = 3; i < 6; i++)
           {
               byte[] buffJ = new byte[4];
               buffJ = BitConverter.GetBytes(_arrZoneTime[i].value);
               Array.Copy(buffJ, 0, buffT, (i - 3) * 4, 4);               
           }
           Array.Copy(buffT, 0, b, 912, buffT.Length); 

            byte[] buffTime1 = new byte[4];
            buffTime1 = BitConverter.GetBytes(_Ex_timeVklRele);
            Array.Copy(buffTime1, 0, b, 848, buffTime1.Length); 

            byte[] buffTime2 = new byte[4];
            buffTime2 = BitConverter.GetBytes(_Ex_timeViklRele);
            Array.Copy(buffTime2, 0, b, 880, buffTime2.Length);


            byte[] buff = new byte[4];
            buff = BitConverter.GetBytes(_Ex_zvukMessage);
            // Writes bytes 1 to 3 of the little-endian int, the inverse of the reader's 3-byte
            // layout.
            b[320] = buff[1];
            b[321] = buff[2];
            b[322] = buff[3];

            b[336] = (byte)_Ex_zvukFault;           
            b[784] = (byte)_Ex_termo;
            b[800] = (byte)_Ex_externalOut;
            // Offset 944 records the database flag; the decoder does not read it back.
            b[944] = (byte)(MetaDataProgramm.isDBRaldador ? 1 : 0);

            // A panel not yet in the database (-1) gets zero as its identifier and password.
            // Otherwise they are generated or loaded, depending on _syn.
            if (_idPribor == -1)
            {
                ((ModemGSM)_arrModem[0])._identifKomm = 0;
                ((ModemGSM)_arrModem[0])._identParol = 0;
            }
            else
            {
                // With _syn false a fresh random pair is drawn every time the image is built; with
                // _syn true the stored pair for modem number 0 is used.
                generateIdentifGSM(_arrModem[0], _syn, 0);
            }

            // Only the low two bytes are written, little-endian. For example, 20200 = 0x4EE8 is
            // stored as E8 4E.
            byte[] buffIdentifKomm = BitConverter.GetBytes(((ModemGSM)_arrModem[0])._identifKomm);
            Array.Copy(buffIdentifKomm, 0, b, 576, 2);
            byte[] buffIdentParol = BitConverter.GetBytes(((ModemGSM)_arrModem[0])._identParol);
            Array.Copy(buffIdentParol, 0, b, 640, 2);           

            // The language byte goes back to offset 560, where the decoder read it.
            b[560] = (byte)((ModemGSM)_arrModem[0])._language;

            // Offset 544 gets the SIM number only when it is set and _isCrypt is true; otherwise
            // it gets sixteen 0 characters (48), which the decoder treats as not set.
            if ((((ModemGSM)_arrModem[0])._nummSim1 != "") && (((ModemGSM)_arrModem[0])._isCrypt))
            {
                byte[] buffNumSim = convertStringToByte(((ModemGSM)_arrModem[0])._nummSim1, 16);
                Array.Copy(buffNumSim, 0, b, 544, buffNumSim.Length);
            }
            else
            {
                Array.Copy(Func.fillArrayByte(new byte[16],48), 0, b, 544, 16);
            }

            if (((ModemGSM)_arrModem[0])._nummSim1 != "")
            {
                // Offset 624 receives the same SIM number in 16 bytes.
                byte[] buffNumSim1 = convertStringToByte(((ModemGSM)_arrModem[0])._nummSim1, 16);
                Array.Copy(buffNumSim1, 0, b, 624, buffNumSim1.Length);
            }
            else
            {
                Array.Copy(Func.fillArrayByte(new byte[16], 48), 0, b, 544, 16);
            }

            // Each string field uses the width the decoder reads back: 16 bytes here, 5 for the
            // password, 10 for _nummPhone[6] and 6 for the port.
            byte[] buffNumSimL = convertStringToByte(((ModemGSM)_arrModem[0])._nummPhoneSMSPcn, 16);
            Array.Copy(buffNumSimL, 0, b, 1040, buffNumSimL.Length);

            byte[] buffPass = convertStringToByte(((ModemGSM)_arrModem[0])._passGen, 5);
            Array.Copy(buffPass, 0, b, 224, buffPass.Length);

            // Phone slots are only rewritten when the new image does not already hold the "000"
            // marker there. In a freshly zeroed image this is true for every slot.
            for (int i = 0; i <= 80; i += 16)
            {
                if ((b[i] != 48) || (b[i + 1] != 48) || (b[i + 2] != 48))
                {
                    byte[] buffNumm = convertStringToByte(((ModemGSM)_arrModem[0])._nummPhone[i / 16], 16);
                    Array.Copy(buffNumm, 0, b, i, buffNumm.Length);
                }
            }

            byte[] buffTel = convertStringToByte(((ModemGSM)_arrModem[0])._nummPhone[6], 10);
            Array.Copy(buffTel, 0, b, 96, buffTel.Length);

            byte[] buffApn = convertStringToByte(((ModemGSM)_arrModem[0])._gprsAccessPointName, 16);
            Array.Copy(buffApn, 0, b, 960, buffApn.Length);

            byte[] buffUser = convertStringToByte(((ModemGSM)_arrModem[0])._gprsUserName, 16);
            Array.Copy(buffUser, 0, b, 976, buffUser.Length);

            byte[] buffPasgpr = convertStringToByte(((ModemGSM)_arrModem[0])._gprsPassword, 16);
            Array.Copy(buffPasgpr, 0, b, 992, buffPasgpr.Length);

            byte[] buffIp = convertStringToByte(((ModemGSM)_arrModem[0])._gprsIp, 16);
            Array.Copy(buffIp, 0, b, 1008, buffIp.Length);

            byte[] buffPort = convertStringToByte(((ModemGSM)_arrModem[0])._gprsPort, 6);
            Array.Copy(buffPort, 0, b, 1024, buffPort.Length);

            //датчики
            int counterDev = 0;
            // Same slot numbering as the decoder: counterDev + 1 selects the RR, and the numbering
            // continues into the temperature loop below.
            for (int i = 352; i <= 512; i += 16)
            {
                try
                {
                    RR rrr = _arrRR.Find(delegate(RR rrrr) { if (rrrr._nummDevice == counterDev + 1) { return true; } else return false; });
                    // Empty or missing devices leave a 16-byte zero slot, which the reader decodes
                    // as address 0, meaning no device.
                    if (rrr != null && rrr._typeDevice != -1)
                    {
                        if (rrr._typeDevice == -1) rrr._addressDevice = 0;
                        byte[] buffAddr = BitConverter.GetBytes(rrr._addressDevice);
                        // Bytes 1 to 3 of the little-endian address go into the slot, the inverse
                        // of the decoder's 3-byte read.
                        Array.Copy(buffAddr, 1, b, i, 3);
                        b[i + 3] = (byte)rrr._nummLine;
                        b[i + 4] = (byte)rrr._typeDevice;
                        // _setting needs at least six bytes. If a step throws, the catch keeps
                        // whatever part of the slot was already written.
                        Array.Copy(rrr._setting, 0, b, i + 5, 6);
                    }
                    else
                    {
                        Array.Copy(new byte[16], 0, b, i, 16);
                    }
                }
                catch
                {}
                counterDev++;
            }
            //температура
            for (int i = 1104; i <= 1456; i += 16)
            {
                try
                {
                    RR rrr = _arrRR.Find(delegate(RR rrrr) { if (rrrr._nummDevice == counterDev + 1) { return true; } else return false; });
                    if (rrr != null && rrr._typeDevice != -1)
                    {
                        if (rrr._typeDevice == -1) rrr._addressDevice = 0;
                        byte[] buffAddr = BitConverter.GetBytes(rrr._addressDevice);
                        Array.Copy(buffAddr, 1, b, i, 3);
                        b[i + 3] = (byte)rrr._nummLine;
                        b[i + 4] = (byte)rrr._typeDevice;
                        Array.Copy(rrr._setting, 0, b, i + 5, 6);
                    }
                    else
                    {
                        Array.Copy(new byte[16], 0, b, i, 16);
                    }
                }
                catch
                { }
                counterDev++;
            }
            //ключи
            int counterKey = 0;
            for (int i = 112; i <= 192; i += 16)
            {
                try
                {
                    Key kk = _arrKey.Find(delegate(Key kkk) { if (kkk._nummKey == counterKey + 1) { return true; } else return false; });
                    // Keys with identifier 0 are written as six zero bytes, which the reader maps
                    // back to an empty key.
                    if (kk != null && kk._identifInt != 0)
                    {
                        // Bytes 1 to 3 of the identifier, mirroring the decoder, followed by the
                        // three button actions in slot bytes 3 to 5.
                        byte[] buffIdentifK = BitConverter.GetBytes(kk._identifInt);
                        Array.Copy(buffIdentifK, 1, b, i, 3);
                        b[i + 3] = (byte)kk._button1[0];
                        b[i + 4] = (byte)kk._button1[1];
                        b[i + 5] = (byte)kk._button1[2];
                    }
                    else
                    {
                        // Only six bytes are cleared; the other ten bytes of the slot stay as the
                        // zeroed image left them.
                        Array.Copy(new byte[6], 0, b, i, 6);
                    }
                }
                catch
                { }
                counterKey++;
            }
            return b;
        }

        /// <summary>
        /// Генерация идентификатора для ГСМ модуля и пароля
        /// </summary>
        /// <returns></returns>
        public override void generateIdentifGSM(Modem modem, bool syn, int nummModem)
        {
            // When not synchronising, the code draws random values until it finds one that no
            // МОДЕМ row uses, separately for the identifier and for the password. Each attempt is
            // one database query.
            if (!syn)
            {
                // The identifier and the password are drawn separately, so they can come out
                // equal; both lie in [20128, 32767).
                bool flagIdentif = true;
                RandomNumberGenerator r = RandomNumberGenerator.Create();
               
                int num = 128;
                while (flagIdentif)
                {
                    num = nextSecureInt(r, 20128, 32767);
                    // num is an int, so the concatenated SQL holds only digits.
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + num);
                    if (dv != null && dv.Count != 0)
                    {
                        flagIdentif = true;
                    }
                    else
                    {
                        flagIdentif = false;
                    }
                }
                ((ModemGSM)modem)._identifKomm = num;

                flagIdentif = true;
                int numParol = 128;               
                while (flagIdentif)
                {
                    numParol = nextSecureInt(r, 20128, 32767);
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + numParol);
                    if (dv != null && dv.Count != 0)
                    {
                        flagIdentif = true;
                    }
                    else
                    {
                        flagIdentif = false;
                    }
                }
                ((ModemGSM)modem)._identParol = numParol;
            }
            else
            {
                // When synchronising, the stored pair for this panel and modem number is reused.
                // If no row exists, both values are 0.
                DataView dvNum = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                // If several rows match, only the first is used.
                if (dvNum != null && dvNum.Count != 0)
                {
                    ((ModemGSM)modem)._identifKomm = Convert.ToInt32(dvNum[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemGSM)modem)._identParol = Convert.ToInt32(dvNum[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemGSM)modem)._identifKomm = 0;
                    ((ModemGSM)modem)._identParol = 0;
                }
            }
        }

        /// <summary>
        /// Криптостойкое случайное число в диапазоне [minValue, maxValue)
        /// </summary>
        private static int nextSecureInt(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            // Four random bytes are read as an unsigned int and reduced modulo the range width
            // 32767 - 20128 = 12639. For example, 12640 leaves remainder 1 and gives 20129.
            byte[] buff = new byte[4];
            rng.GetBytes(buff);
            uint value = BitConverter.ToUInt32(buff, 0);
            // The result lies in [minValue, maxValue). With 20128 and 32767 the value always fits
            // in a signed 16-bit field, so only the two low bytes are written at 576 and 640.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        /// <summary>
        ///  Конвертация строковых значений в байты. 
        /// </summary>
        /// <param name="str">Строка</param>
        /// <param name="countByte">кол-во байт под строку</param>
        /// <returns></returns>
        private byte[] convertStringToByte(string str, int countByte)
        {
            byte[] b = new byte[countByte];
            Func.fillArrayByte(b, 0);

            if ((str != null) && (str != ""))
            {
                // The string's bytes go to the front and the rest of b stays zero; the decoder
                // strips those zero characters. For example, abc in 16 bytes leaves 13 trailing
                // zeros.
                byte[] bTemp = Func.ToAsciiArray(str);
                Array.Copy(bTemp, 0, b, 0, bTemp.Length);
            }
            else
            {
                // "000" (ASCII 48) is the marker for an empty string. The reader checks the first
                // three bytes against it and skips the field. A non-empty string must fit in
                // countByte bytes, or Array.Copy throws.
                b[0] = 48;
                b[1] = 48;
                b[2] = 48;
            }
            return b;
        }
        #endregion

        #region Запись приборных настроек в БД
        /// <summary>
        /// Создание нового прибора в БД.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataSettings"></param>
        /// <returns></returns>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            // Result codes: 1 when every checked step succeeds, -1 when any of them fails, and -2
            // when the panel identifier is 0.
            int idOperation = 1;
            // A panel identifier of 0 returns -2 without touching the database. Otherwise each
            // step runs even after an earlier one failed, and any -1 makes the overall result -1.
            if (_identifPribor != 0)
            {
               int idOper = base.createPriborDB(name, dataSettings);
                if(idOper == -1) idOperation = -1;

                // Uses _idPribor as it stands after the base call; this update's return value does
                // not enter idOperation.
                Func.UpdateDb(DBConnectionManager.connIntegr, "update ПРИБОР set IDProtocol = 4 where КОД_ПРИБОРА = " + _idPribor);
                    
                // The block, line, key and end writes run in this order, all in the base class.
                int block = base.blockWriteDB();
                if (block == -1) idOperation = -1;

                int line = base.lineWriteDB();
                if (line == -1) idOperation = -1;

                int key = base.keyWriteDB();
                if (key == -1) idOperation = -1;

                // The channel write runs only when the first communication entry exists and is not
                // "no". Its return value does not affect the result.
                if (_listKomm.Count > 0 && _listKomm[0].name != "no")
                {
                    kommWriteDB(0);
                }

                int end = base.endWriteDB();
                if (end == -1) idOperation = -1;

                return idOperation;
            }
            else
            {
                return -2;
            }
        }

        /// <summary>
        /// Запись настроек каналов связи 
        /// </summary>
        /// <param name="nummKomm"></param>
        /// <returns></returns>
        public override int kommWriteDB(int nummKomm)
        {
            byte[] buff;
            try
            {
                int typeModem = _arrModem[nummKomm]._typeModem;
                // Only modem type 1 is stored. Any other type returns 1 without writing anything.
                // Any exception returns -1.
                if ((typeModem == 1) && (_arrModem[nummKomm] != null))
                {
                    // A 323-byte blob in which only bytes 146, 147 and 176 are set.
                    buff = new byte[323];

                    buff[176] = (byte)_Ex_periodTestMessage;
                    buff[147] = (byte)((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt;
                    buff[146] = (byte)_idState;

                    //удаление устаревших связей
                    Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                    " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ "
                    + " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where "
                    + " КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4)");

                    // OleDb binds parameters by position, so the single @Data parameter lines up
                    // with the only placeholder in each statement.
                    OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();

                    // Looks for the modem row numbered nummKomm + 1, which is 1 for the only GSM
                    // modem.
                    DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = "
                        + _idPribor + " and КОД_ТИПА_МОДЕМА = 4 and НОМЕР_МОДЕМА = " + (nummKomm + 1));
                    int idKom = -1;
                    if (dv1 != null && dv1.Count != 0)
                    {
                        idKom = Convert.ToInt32(dv1[0][0]);
                        command.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ = 1, " +
                        "ТЕСТ = " + _Ex_periodTestMessageRaldador + ", ТЕСТ_ПОВТОР = 0, КОД_ТИПА_МОДЕМА= 4, Page = "
                        + ((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt +
                        ", ИДЕНТИФИКАТОР= " + ((ModemGSM)_arrModem[nummKomm])._identifKomm + ", ПАРОЛЬ = '" +
                        ((ModemGSM)_arrModem[nummKomm])._identParol +
                        "', GprsEnabled = 1 where КОД_МОДЕМА = " + idKom;

                        OleDbParameter param = new OleDbParameter("@Data", buff);
                        command.Parameters.Add(param);
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        // For nummKomm 0 the new row gets НОМЕР_МОДЕМА 1, the number the select
                        // above looks for, so a second call updates this row instead of inserting
                        // another.
                        command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, " +
                        "ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ, ВЕРСИЯ, GprsEnabled) values " +
                        "(" + _idPribor + ", 4, @Data, " +
                         (nummKomm + 1) + ", " + _Ex_periodTestMessageRaldador + ", 0, " + ((ModemGSM)_arrModem[nummKomm])._nummKeyCrypt + ", 1, "
                        + ((ModemGSM)_arrModem[nummKomm])._identifKomm + ", " + ((ModemGSM)_arrModem[nummKomm])._identParol + ", 4, 1)";

                        OleDbParameter param = new OleDbParameter("@Data", buff);
                        command.Parameters.Add(param);
                        command.ExecuteNonQuery();

                        // After an insert, the new modem id is taken as the highest КОД_МОДЕМА for
                        // this panel.
                        DataView dv = Func.SelectDb(DBConnectionManager.connIntegr,
                         "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + _idPribor);
                        // If this query returns null, the exception is caught and the method
                        // returns -1.
                        idKom = Convert.ToInt32(dv[0][0]);
                    }

                    int codeChannelGPRS = 0;
                    // The GPRS channel is channel number 1 of type 2 under this modem row. It is
                    // updated in place when present and inserted otherwise, with codeChannelGPRS
                    // taking InsertDb's return value; every text value passes through escapeSql.
                    DataView dv3 = Func.SelectDb(DBConnectionManager.connIntegr,
                         "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idKom + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 1");
                    if (dv3 != null && dv3.Count != 0)
                    {
                        codeChannelGPRS = Convert.ToInt32(dv3[0]["КОД_КАНАЛА"]);
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set " +
                            "ТЕЛЕФОН = '" + escapeSql(((ModemGSM)_arrModem[nummKomm])._nummSim1) + "', " +
                            "СОЕДИНЕНИЕ = '" + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsAccessPointName) + "', " +
                            "ЛОГИН = '" + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsUserName) + "', " +
                            "ПАРОЛЬ= '" + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsPassword) + "' where КОД_КАНАЛА = " + dv3[0]["КОД_КАНАЛА"].ToString());
                    }
                    else
                    {
                        codeChannelGPRS = Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" + idKom + ", "
                        + "2, '" + escapeSql(((ModemGSM)_arrModem[nummKomm])._nummSim1) + "', 1, '"
                        + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsAccessPointName) + "', '"
                        + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsUserName) + "', '"
                        + escapeSql(((ModemGSM)_arrModem[nummKomm])._gprsPassword) + "')", "КАНАЛ", "КОД_КАНАЛА");
                    }

                    // Priority of the new link. At most one link is made per call, so the priority
                    // used is 1.
                    int queueChPribor = 1;
                    // A link is added only when a channel's ТЕЛЕФОН equals the GPRS IP string.
                    // Without a match, no link is created.
                    DataView dvIdChPribor = Func.SelectDb(DBConnectionManager.connIntegr,
                        "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where ТЕЛЕФОН ='" + escapeSql(((ModemGSM)_arrModem[0])._gprsIp) + "'");
                    if (dvIdChPribor != null && dvIdChPribor.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, " +
                        "ПРИОРИТЕТ, ВРЕМЯ) values (" + codeChannelGPRS + ", " + dvIdChPribor[0]["КОД_КАНАЛА"].ToString() +
                        ", " + queueChPribor + ", " + _Ex_periodTestMessage + ")");
                        queueChPribor++;

                    }
                }
                return 1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Экранирование строкового значения для подстановки в SQL
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string escapeSql(string value)
        {
            // Single quotes are doubled so that the value can sit inside a quoted SQL literal.
            // null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
