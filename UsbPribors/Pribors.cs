using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using dllWorkPort;

namespace UsbPribors
{
    [Serializable]
    public partial class Pribor
    {
        #region Поля для настроек прибора
        #region Переменные
        /// <summary>
        /// Код предприятия
        /// </summary>
        protected int idPredpr;

        /// <summary>
        /// Номер прибора
        /// </summary>
        private int nummPribor;

        private int rmCode;

        /// <summary>
        /// Тип прибора в БД
        /// </summary>
        private string typePriborDB = "";
        #endregion
        #endregion
        #region Конструктор без параметров. Нужен для корректного сохранения объекта
        /// <summary>
        /// This parameterless constructor leaves every list null. Anything that reads a list on an
        /// object built this way must assign it first.
        /// </summary>
        public Pribor()
        {
        }
        #endregion
        #region Конструктор
        /// <summary>
        /// The USB password starts empty, and the permit code is drawn at random, so two panels
        /// created in a row usually get different codes. The phone book is filled by loadListPhone
        /// at the end of construction.
        /// </summary>
        public Pribor(int idPribor, int identifPribor)
        {
            #region Основные переменные
            // Default line number 1 and default work current 40 apply only to objects built
            // through this constructor.
            _numFaultPcn = 1;                                       //Номер основной линии
            _IWork = 40;                                            //Ток работы по умолчанию
            _usbPass = "";                                           //Пароль USB не определен
            _idPribor = idPribor;                                    //Тип прибора
            _identifPribor = identifPribor;                          //Идентификатор прибора
            _arrNV = new List<NV>();
            _listKomm = new List<NN>();                              //Список для ком-каналов
            _arrZoneTime = new List<NV>(); //Время отключения выходов разрешения
            // Always six entries, each an integer with value 0. Code that indexes _arrZoneTime
            // relies on this fixed count.
            for (var a = 0; a < 6; a++)
            {
                _arrZoneTime.Add(NVFabric.CreateInt("", 0, 0));
            }
            _errorParamm = new List<errorParamm>();                  //Описание ошибок в параметрах
            _listWriteDb = new List<itemWriteDb>();                  //Список записей в БД

            loadListPhone();
            // Random is seeded from the clock, so two instances created within the same tick can
            // produce the same code.
            Random rnd = new Random();
            // Next(1, 32767) returns a value from 1 to 32766. The upper bound is exclusive, so 0
            // and 32767 never occur.
            _permitCode = rnd.Next(1, 32767);       //Код разрешения
            #endregion
        }
        #endregion

        #region функции для работы со структурой панели
        /// <summary>
        /// Свойство, которое показывает, какой тип интерфейса программирования у панели
        /// </summary>
        public typeInterficeProgramming _typeInterfise { get; set; }

        /// <summary>
        /// Старый тип модема
        /// </summary>
        public string _oldTypeModem { get; set; }

        /// <summary>
        /// массив описания привязки к номерам
        /// </summary>
        public string[] _textZoneRR { get; set; }

        /// <summary>
        /// Код модема - нужен для работы с БД
        /// </summary>
        public int _kodModema { get; set; }

        /// <summary>
        /// используется для чтения/записи
        /// </summary>
        public Queue _queueTemp { get; set; }

        /// <summary>
        /// Список записей в БД
        /// </summary>
        public List<itemWriteDb> _listWriteDb { get; set; }
        
        /// <summary>
        /// Список кнопок чтения/записи для панели
        /// </summary>
        public List<itemButtonRW> _listButtonRW { get; set; }
        
        /// <summary>
        /// Тип модуля в Pполе типа прилетает байткой
        /// </summary>
        public byte _structModuleModem { get; set; }

        /// <summary>
        /// Создавался зановою?
        /// </summary>
        public bool _newPribor { get; set; }
        #endregion
        #region переменные, которые нужны для прошивки
        /// <summary>
        /// Последний блок, который просится
        /// </summary>
        public int _idBlock { get; set; }
        /// <summary>
        /// синхронизация параметров
        /// </summary>
        public bool _syn { get; set; }
        /// <summary>
        /// Номер зоны
        /// </summary>
        public int _nummZone { get; set; }

        /// <summary>
        /// байт, куда складываются пришедшие данные
        /// </summary>
        public byte _byteTemp { get; set; }

        /// <summary>
        /// байтовый массив, куда складываются все пришедшие данные
        /// </summary>
        public byte[] _arrByteTemp { get; set; }

        /// <summary>
        /// Ждем информацию по конкретному устройству
        /// </summary>
        public int _waitNumberDevice { get; set; }
        /// <summary>
        /// Номер расписания
        /// </summary>
        public int _nummSchedule { get; set; }
        #endregion

        #region Переменные для USB и Pribor
        /// <summary>
        /// Пароль для обращения к прибору по USB
        /// </summary>
        public string _usbPass { get; set; }

        /// <summary>
        /// Блокировка панели
        /// </summary>
        public int _blockPanel { get; set; }

        /// <summary>
        /// Литера панели
        /// </summary>
        public int _litera { get; set; }
        
        /// <summary>
        /// Префикс. Бинарник это процентики, а в базу мы переделаваем в массив случайных чисел и этот символ, который говорит нам, сколько дней прибавить, когда мы получаемся дату
        /// </summary>
        public int _p { get; set; }
        
        /// <summary>
        /// Суффикс. То есть последний символ. Этот больше не двигаем. 
        /// </summary>
        public int _z { get; set; }

        /// <summary>
        /// Состояние конфигурации
        /// </summary>
        public int _configState { get; set; }

        /// <summary>
        /// Код конфигурации
        /// </summary>
        public int _configCode { get; set; }
        
        /// <summary>
        /// Код разрешения
        /// </summary>
        public int _permitCode { get; set; }

        /// <summary>
        /// Идентификатор привора
        /// </summary>
        public int _idPribor { get; set; }

        /// <summary>
        /// Это больше не используется. Смотратть в ошибках
        ///Этот атрибут нужен для того, чтобы понять, в какой базе мы работаем, чтобы выставить соответствующий атрибут
        /// используем его в 4 случаях: 
        /// 1. когда читаем из файла (определяем, какая это версия файла и выставляем атрибут, чтобы знать, каой версией файла пользоваться)
        /// 2. читаем с прилетающие данные (тут все понятно...)
        /// 3. читаем из базы и определяем, с какой версией БД мы работаем
        /// 4. находимся в окне отбора прибора, чтобы определить, какой версией подгружать поля
        /// </summary>
        public bool _isDBRaldador { get; set; }

        /// <summary>
        /// Прилетело ли R или M - признак global (М) или Рапира (R)
        /// в файл пишем последней цифрой ID программы, который достается из настроек. А: 0 - рапира, 1 - мираж/синтез
        /// </summary>
        public bool _typeRRPribor { get; set; }

        /// <summary>
        /// Описание ошибочных выставленных настроек для вывода
        /// </summary>
        public List<errorParamm> _errorParamm { get; set; }

        /// <summary>
        /// Телефонная книга
        /// </summary>
        public List<itemPhone> _arrPhonePCN { get; set; }

        /// <summary>
        /// массив для правил набора номеров
        /// </summary>
        public List<ruleDial> _arrRuleDial { get; set; }
        
        /// <summary>
        /// Массив зап времени выкл выхода разреш
        /// </summary>
        public List<NV> _arrZoneTime { get; set; }

        /// <summary>
        /// Список для объектов с настройками из данных для БД
        /// </summary>
        public List<ObjectItem> _arrObjDB { get; set; }

        /// <summary>
        /// Список для объектов с настройками из данных для БД
        /// </summary>
        public List<ObjectItem> _arrPartObjDB { get; set; }

        /// <summary>
        /// Список ком.каналов
        /// </summary>
        public List<NN> _listKomm { get; set; }

        /// <summary>
        /// число, которое записывается в записи
        /// </summary>
        public List<NV> _listKanals { get; set; }

        /// <summary>
        /// Список типов режимов постановки на охрану
        /// </summary>
        public List<TypeSchedule> _listModeSchedule { get; set; }
        
        /// <summary>
        /// Установки из файла настроек. Уже нигде не используется
        /// </summary>
        public settDevice _settDev { get; set; }

        /// <summary>
        /// Общие настройки
        /// </summary>
        public List<arrFieldObj> _arrFieldSettingDevice { get; set; }

        /// <summary>
        /// Структура для линейных входов
        /// </summary>
        public List<LinesIN> _arrLineIN { get; set; }

        /// <summary>
        /// The backing list is created when the object is built, so the getter never returns null
        /// unless null is assigned through the setter.
        /// </summary>
        List<Modem> arrModem = new List<Modem>();
        /// <summary>
        /// Массив для структуры возможных значений в описании для модемов ГПРС
        /// </summary>
        public List<Modem> _arrModem
        {
            get
            {
                return this.arrModem;
            }
            set
            {
                this.arrModem = value;
            }
        }

        /// <summary>
        /// Массив для пользователей (кнопки 1937)
        /// </summary>
        public List<Users> _arrUsers { get; set; }
        
        /// <summary>
        /// Массив описание привязки к номерам
        /// </summary>
        public List<RR> _arrRR { get; set; }

        /// <summary>
        /// Массив данных для ключей
        /// </summary>
        public List<Key> _arrKey { get; set; }

        /// <summary>
        /// массив TR
        /// </summary>
        public List<termoDevice> _arrTermo { get; set; }

        /// <summary>
        /// массив для работы с типами устройств (БД и протокол)
        /// </summary>
        public List<TypeDevice> _arrTypeDevice { get; set; }
        
        /// <summary>
        /// массив для работы с типом события (БД и протокол)
        /// </summary>
        public List<TypeDevice> _arrTypeEvent { get; set; }

        /// <summary>
        /// массив для работы с типом режима (БД и протокол)
        /// </summary>
        public List<TypeDevice> _arrTypeModeSchedule { get; set; }

        /// <summary>
        /// массив для работы с типом ключа (БД и протокол)
        /// </summary>
        public List<TypeDevice> _arrTypeKey { get; set; }

        /// <summary>
        /// массив разделов
        /// </summary>
        public List<Partition> _arrPartition { get; set; }

        public List<JournalItem> _arrJournal { get; set; }

        /// <summary>
        /// массив для для исключений
        /// </summary>
        public List<HolidayItem> _arrHoliday { get; set; }

        public List<ScheduleItem> _arrSchedule { get; set; }
        
        /// <summary>
        /// Массив для описания полей (для отображения общих настроек в программе): общие поля (bGen)
        /// </summary>
        public List<arrFieldObj> _arrFieldGen { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения ПЦН в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldGenPCN { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения линейных входов в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldLine { get; set; }
        
        /// <summary>
        /// Массив для описания полей (для отображения вкладки ключей)
        /// </summary>
        public List<arrFieldObj> _arrFieldKey { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения вкладки пользователи)
        /// </summary>
        public List<arrFieldObj> _arrFieldUsers { get; set; }
        
        /// <summary>
        /// Описание настроек модема - телефонная сеть
        /// </summary>
        public List<arrFieldObj> _arrFieldModemPhone { get; set; }

        /// <summary>
        /// Описание настроек модема - Wifi
        /// </summary>
        public List<arrFieldObj> _arrFieldModemWIFI { get; set; }

        /// <summary>
        /// Описание настроек модема - автодозвон
        /// </summary>
        public List<arrFieldObj> _arrFieldModemAuto { get; set; }

        /// <summary>
        /// Описание настроек модема - отбой
        /// </summary>
        public List<arrFieldObj> _arrFieldModemLav { get; set; }

        /// <summary>
        /// Описание настроек модема - настройки
        /// </summary>
        public List<arrFieldObj> _arrFieldModemGen { get; set; }

        /// <summary>
        /// Описание настроек модема - проверка баланса
        /// </summary>
        public List<arrFieldObj> _arrFieldModemBalans { get; set; }

        /// <summary>
        /// Описание настроек модема - проверка температуры
        /// </summary>
        public List<arrFieldObj> _arrFieldModemTemper { get; set; }

        /// <summary>
        /// Описание настроек модема - IP
        /// </summary>
        public List<arrFieldObj> _arrFieldModemIP { get; set; }
        
        /// <summary>
        /// Массив для описания полей (для отображения состояния линейных входов в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldStateLine { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения состояния ком-каналов в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldStateKomm { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения состояния о неисправностях в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldStateFailure { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения состояния состояния прибора в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldStateDevice { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения журнала работы в программе)
        /// </summary>
        public List<arrFieldObj> _arrFieldJournal { get; set; }

        /// <summary>
        /// Массив для описания полей (для отображения владки расписание в программе)
        /// </summary>
        public List<StepSchedule> _arrStepSchedule { get; set; }

        /// <summary>
        /// Структура линии
        /// </summary>
        public List<LineItem> _arrStructireLine { get; set; }
        /// <summary>
        /// Структура устройств и событий в RefDev
        /// </summary>
        public List<RefDevEvent> _arrStructireRefDevEvent { get; set; }

        /// <summary>
        /// Кнопки на вкладке при работе с USB
        /// </summary>
        public List<LinkLabel> _arrButtons { get; set; }

        /// <summary>
        /// Список для записи в прибор всех параметров
        /// </summary>
        public List<NV> _arrNV { get; set; }
        #endregion
        #region Переменные прибора
        public int _idExternal { get; set; }

        public int _termoTop { get; set; }

        public int _termoBottom { get; set; }

        /// <summary>
        /// Тихий тревожный сигнал на СРУ
        /// </summary>
        public int _tihTrSRU { get; set; }

        /// <summary>
        /// Состояние панели (охрана/неохрана)
        /// </summary>
        public int _idState { get; set; }

        /// <summary>
        /// Критографический ключ
        /// </summary>
        public byte[] _keyCrypt { get; set; }

        public int _kodDef { get; set; }

        /// <summary>
        /// 0 - Global
        /// 1 - Миираж
        /// 2 - Лавина
        /// 3 - 2208
        /// 4 - Рапира
        /// 5 - 1204
        /// 6 - Орион
        /// 9999 - ОВ8
        /// 7 - Сигнал-20П
        /// 8 - Аргумент
        /// 13 - block
        /// 25 - Z5R
        /// 10 - Нейтрон
        /// </summary>
        int identifPribor;
        public int _identifPribor
        {
            get
            {
                return this.identifPribor;
            }
            set
            {
                this.identifPribor = value;
            }
        }
        int nummObj;
        public int _nummObj
        {
            get
            {
                return this.nummObj;
            }
            set
            {
                this.nummObj = value;
            }
        }

        /// <summary>
        /// 0 - Взят на охрану
        /// 1-заперт
        /// 2 - Снят с охраны
        /// 3 - внутренняя постановки на охрану
        /// </summary>
        public int _nummObjDisplay { get; set; }

        /// <summary>
        /// 0 - Норма
        /// 1 - KZ линии
        ///	2 - Обрыв линии
        /// 3 - Н.С.
        /// 4 - Пожар
        /// 5 - Вскрытие корпуса
        ///	6 - Орион (связь с ней потеряна)
        /// 7 - Наличие напряжения
        /// 0 - Пожар при перезагрузке
        /// 1 - Нет сети
        /// </summary>
        public int _statePribor { get; set; }

        /// <summary>
        /// 0 - лог сумматор
        /// 1 - входы независимы
        /// 2-норм. откр.
        /// 3-норм.∙закр.
        /// 4 - прямой
        /// 5-Лавина
        /// 6 - Норма откр. пож.
        /// 7 - Норма закр.пож.
        /// 8 - Невзаимосвязанный
        /// 9 - Норма откр. невзан.
        /// 10 - Норма закр. невзан.
        /// 11 - Пират
        /// Старший бит - Только Global:1 – Повторитель пожара, 0 – нет.
        /// </summary>
        public int _pcn1mode { get; set; }

        /// <summary>
        /// Режим управления
        /// панель
        /// 7 - Global (вычисляемый тип назначения)
        /// 6 - Миираж (вычисляемый тип назначения)
        /// 3 - Лавина (вычисляемый тип назначения)
        /// 4 - 2208 
        /// 2 - Аргумент
        /// rr и tr
        /// 0 - обычный
        /// 1 - Нейтрон
        /// 2 - Мираж(вычисляемый тип назначения)
        /// </summary>
        public string _typeControl { get; set; }

        /// <summary>
        /// 0 - нет/с управлением
        /// 1 - обычный
        /// 2 - " + режим: обычный
        /// 3 - двойной пожар
        /// 4 - повторитель пожара (зона всегда отдает STOP)
        /// 5 - проснувшийся
        /// 6 - обычный+автовзятие с задержкой
        /// 7 - обычный снятие с задержкой
        /// 8 - тихая тревога
        /// 9 - рассекреченные тихая тревога
        /// 10 - тихая тревога для рассекреченных
        /// 11 - блокировка  двери
        /// 12 - тихая тревога для охранного
        /// 13 - rtc
        /// 14 - опасно нажимать
        /// </summary>
        public int _pcn2mode { get; set; }

        /// <summary>
        /// 0 - не контролировать
        /// 1 - ПС
        /// 2 - КТМ
        /// 3 - ТР отключен
        /// 4 - ТР включен
        /// 5 - проход 1
        /// 6 - проход 2
        /// 7 - проход 3
        /// 8 - проход 4
        /// 9 - регран.устр.
        /// 10 - реагран.устр с КТМ
        /// 11 - радиоаварийный сигнал
        /// 12 - принтер подключен
        /// 13 - контрольное табло
        /// 14 -устр. управления эвакуацией
        /// 15 - пожарный выход
        /// 16 - аварийный выход
        /// 17 - пожарный звонок
        /// 18 - индикация "Подставьте ключ" или “прикоснитесь ключом”
        /// 19 - Канал для панели 1204
        /// 20 - Датчик направленного взрыва.
        ///     Этот атрибут для всех типов приборов одинаковый, но в зависимости от идентификатора они по разному интерпретируются, и должен быть соот-вующим образом установлен в базе.А то као Ехелем отображать - весь прикол потеряется.
        /// ----Мираж и Global
        ///	0 - может быть не подключен
        ///	1 - охранный вход включен, правило охранного входа – "всегда"
        ///	3 - пожарный вход (внутренний или внешний)
        ///	4 - охранный вход включен, правило охранного входа – " с задержкой"
        ///	2 - пожарный вход (внешний)
        ///	5 - охранный вход включен, правило охранного входа – "не всегда"
        ///	6 - охранный вход, работающий до снятия (правило охранного входа не имеет значения)
        ///	7 - задымление
        /// ----Лавина
        ///	0 - может быть не подключен
        ///	1 - охранный вход включен, правило охранного входа – "всегда"
        ///	3 - пожарный вход внешний
        ///	4 - охранный вход включен, правило охранного входа – "с задержкой"
        ///	2 - пожарный внутренний вход
        ///	5 - охранный вход включен, правило охранного входа – "не всегда"
        ///	6 - охранный вход, работающий до снятия (правило охранного входа не имеет значения)
        ///     10 - охранный вход ,вход поставки
        ///	----2208, 1204, Аргумент
        ///	0 - может быть не подключен
        ///     2 - пожарный вход
        ///     3 - пульт ПТ-Шлейф (НЗ)
        ///     4 - внутреннее подключение пульта ПТ
        ///	SINTEZ
        ///	0 - Не подключен
        ///	1 - ТС (зависит от правила)
        ///	2 - ПС
        ///	3 - ТС(всегда)
        ///	4 - ТС(с задержкой)
        ///	5 - ТС(кроме задержки)
        ///	6 - Зона ТС только до взятия
        ///	7 - ТС (с доп. атрибутом)
        /// Старший бит - только Global:1 – Датчик неисправности, 0 – нет.
        /// </summary>
        public int _pcn3 { get; set; }

        /// <summary>
        /// Состояние линии
        /// 0 - KZ отсутствует
        /// 1 - KZ отсутствует
        /// 2 - KZ на линии
        /// 3 - KZ на линии
        /// </summary>
        public int _ok { get; set; }

        /// <summary>
        /// 0 - не запрет
        /// 1 - запрет udl
        /// 2 - запрет atm
        /// 3 - внутренние тестирования
        /// 4 - запретить норм.пожар
        /// 5 - запрет клеммы kz
        /// </summary>
        public int _modeUdp { get; set; }

        /// <summary>
        /// 0 - быстрый тамбур выключен
        /// 1-быстрый тамбур включен
        /// 2-block
        /// </summary>
        public int _tm { get; set; }

        /// <summary>
        /// 0 - контролировать
        /// 1 - не контролировать
        /// 2 - нет датчика неисправности
        /// </summary>
        public int _noContr { get; set; }

        /// <summary>
        /// 1 - общественный
        /// </summary>
        public int _startFire2 { get; set; }

        /// <summary>
        /// 1 - возвразщяемый
        /// 0 - невозвращаемый
        /// </summary>
        public int _fault_fix { get; set; }

        /// <summary>
        /// 0 - ретранслятор
        /// 1 - задержка выключения
        /// 2 - блокиратор для Аргумента/COM-порта/RS-485/CS
        /// </summary>
        public int _modeRele { get; set; }

        /// <summary>
        /// Номер ПЦН при котором TR (temp)
        /// </summary>
        public int _numFaultPcn { get; set; }

        /// <summary>
        /// 0 - нет
        /// 1 – ПЦН сигнализирует об исчезновении сетевого питания.
        /// 2- ПЦН сигнализирует об исчезновении и восстановлении сетевого питания.
        /// </summary>
        public int _fault220 { get; set; }

        /// <summary>
        /// 0 – ПЦН не сигнализирует о неисправностях сирен.
        /// 1 – ПЦН любую неисправность сирен сигнализирует кнопкой PCN 3.
        /// 2 – ПЦН сигнализирует об обрыве первой линии сирен кнопкой PCN 2, об обрыве второй линии сирен кнопкой PCN 3.
        /// </summary>
        public int _faultSir { get; set; }

        /// <summary>
        /// зв.выход1
        /// </summary>
        public int _zv { get; set; }

        /// <summary>
        /// 0 - звуковой сигнал постановки с задержкой отключен;
        /// 1 - звуковой сигнал постановки с задержкой включен.
        /// </summary>
        public int _fireZv { get; set; }

        /// <summary>
        /// 0 – постановка прибора на охрану выполняется принудительно. При наличии активного состояния на любом входе, отличном от непрерывного охранного, вывод окна постановки на охрану. При невозможности выполнения постановки под охрану выдается ошибка “Взятие невозможнопричина”.
        /// 1 – автоматическая постановка прибора на охрану.
        /// </summary>
        public int _autoSet { get; set; }

        /// <summary>
        /// -10 - … 15 – вернуть атрибут состояния линии в режим взятия сразу после восстановления параметров линии и пропадании неисправности по истечении данного количества минут нормального состояния. Диапазон от 1 до 15 задает время автоматического восстановления сразу, но с фиксацией перехода в состояние неисправности и выдачей сообщения неисправности на СОМ порт. Диапазон от -10 до -1 задает то же, но без фиксации перехода в состояние неисправности и без выдачи сообщения на COM-порт.
        /// 1000 - ... 1015 – вернуть атрибут состояния линии в режим взятия через предварительный аварийный режим после восстановления параметров линии и пропадании неисправности по истечении данного количества минут нормального состояния.
        /// 2000 - ... 2015 – вернуть атрибут состояния линии в режим взятия через предварительный аварийный режим без фиксации перехода в состояние неисправности и отсылки сообщения через СОМ порт после восстановления параметров линии и пропадании неисправности по истечении данного количества минут нормального состояния.
        /// 3000 - ... 3015 - то же самое, но не только в режиме взятия.
        /// 4000 - ... 4015 - то же самое без фиксации неисправности при переходе.
        /// </summary>
        public int _fireNoGet { get; set; }
        
        /// <summary>
        /// Тип прибора, который присылает нам данные
        /// </summary>
        public enumTypePribor _typePribor { get; set; }
        
        /// <summary>
        /// комуникационный тел номер 1
        /// </summary>
        public string _komm1 { get; set; }

        /// <summary>
        /// комуникационный тел номер 2
        /// </summary>
        public string _komm2 { get; set; }

        /// <summary>
        /// номер сим карты в модеме 1
        /// </summary>
        public string _nummSim1 { get; set; }

        /// <summary>
        /// номер сим карты в модеме 2
        /// </summary>
        public string _nummSim2 { get; set; }

        /// <summary>
        /// Число из бинарника, которое заменит собой признак автоподключения
        /// </summary>
        public string _LA { get; set; }

        /// <summary>
        /// 0 – запрет взятия или снятия по неизвестному коду.
        /// 1 – взятие или снятие по неизвестному коду выполняется без ошибки допуска.
        /// </summary>
        public int _unknownKey { get; set; }

        /// <summary>
        /// Ток работы
        /// </summary>
        public int _IWork { get; set; }

        /// <summary>
        /// Номер основно привязки к номеру
        /// </summary>
        public int _MainNumKomm { get; set; }

        /// <summary>
        /// ID программы, который достается из настроек. А: 0 - рапира, 1 - мираж/синтез
        /// </summary>
        public int _idProg { get; set; }

        /// <summary>
        /// Время переключения с резервного на основной
        /// </summary>
        public int _TimeToReserve { get; set; }

        /// <summary>
        /// Время переключения с основного на резервный
        /// </summary>
        public int _TimeToMain { get; set; }

        /// <summary>
        /// Для сравнения с количеством зон в объекте
        /// </summary>
        public int _countZone { get; set; }

        /// <summary>
        /// определяет режим работы, в котором вообще не нужно подключаться к панели
        /// 1: (модули общие данные + информация + сервис)
        /// 2: (модули ртушкера + файлы)
        /// 3: (модули работы с линейными входами)
        /// 4: (модули работы с ключами)
        /// 5: (модули работы с пользователями)
        /// 6: (модули работы с модемом)
        /// 7: (модули работы со стостоянием линии)
        /// 8: (модули работы со стостоянием ком-канала)
        /// 9: (модули работы журналом)
        /// </summary>
        public int _modeDBPribor { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. переменная, в которую положим температуру из панели,
        /// </summary>
        public int _IWorkDisarmed { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Кол-во секунд между отправляемыми тестовыми состояниями лавина в линию «TR».
        /// Если атрибут «0», тестовые состояния не отсылаются
        /// </summary>
        public int _Ex_periodTestMessageRaldador { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Период передачи сообщения "Тест связи PCN2" в часах.
        /// </summary>
        public int _Ex_periodTestMessage { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Период передачи сообщения для постовой, Если атрибут равен “0”, тестовые
        /// сигналы не отсылаются.
        /// </summary>
        public int _Ex_postSnatMessage { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Период автомат.перехода в режим постовой, после "Task fatal signal".
        /// </summary>
        public int _Ex_periodAutoPost { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Что делать при неисправности на пуле: [0] не обрабатывать; [1] вх.: Неисправность; [2] Задан.выход: Неисправность; [3] 1+2; [4] вх.: Задерж.с неиспр.
        /// </summary>
        public int _Ex_messageFault { get; set; }
        
        /// <summary>
        /// Это для панели м/с синтез. Что делать при неисправности на пуле: [0] не обрабатывать; [1] вх.: Неисправность; [2] Задан.выход: Неисправность; [3] 1+2; [4] вх.: Задерж.с неиспр
        /// </summary>
        public int _Ex_zadPostOhr { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Что делать при неисправности на пуле: [0] не обрабатывать; [1] вх.: Неисправность; [2] Задан.выход: Неисправность; [3] 1+2; [4] вх.: Задерж.с неиспр;
        /// </summary>
        public int _Ex_zadMessageFault { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Звук. Событие на пульте: [0][1] - Нет; [2] - кратковременный; [3] - непрер.; [4] - прерывистый
        /// </summary>
        public int _Ex_zvukMessage { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Звук. Неисправность на пульте: [0][1] - Нет; [2] - кратковременный; [3] - непрер.; [4] - прерывистый
        /// </summary>
        public int _Ex_zvukFault { get; set; }
        
        /// <summary>
        /// Это для панели м/с синтез. 0 - без признака «пульт исправен», 1 - с признаком.
        /// </summary>
        public int _Ex_pcnFault { get; set; }
        
        /// <summary>
        /// Это для панели м/с синтез. Задержка перед термоотключением 8-42 температуры. Предел диапазона (секунд).
        /// </summary>
        public int _Ex_termo { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Из бит 12: [0][1] Один выход [2] Внеш. вход; 11: [3][4]
        /// Синхронно [5] Реверс; 10-8: [6] Поджог;[7] Ручной макс.; [8] Ручной мин. Из бит 4-8.
        /// </summary>
        public int _Ex_externalOut { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Что делать при неисправности на пуле?: [0] не обрабатывать; [1] вх.: Неисправность; [2] Задан.выход: Неисправность; [3] 1+2; [4] вх.: Задерж.с неиспр
        /// </summary>
        public int _Ex_modeRele { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Температура, выше которой свет не включается.
        /// </summary>
        public int _Ex_topTemperatura { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Температура, выше которой будет messageTermo.
        /// </summary>
        public int _Ex_bottomTemperatura { get; set; }
        
        /// <summary>
        /// Это для панели м/с синтез. Задержка включения света, свет включится с задержкой в [0] секунд.
        /// </summary>
        public int _Ex_timeVklRele { get; set; }

        /// <summary>
        /// Это для панели м/с синтез. Задержка выключения света, свет выключиться через [0] секунд
        /// </summary>
        public int _Ex_timeViklRele { get; set; }
        #endregion

        #region Виртуальные функции
        public virtual void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm) {
        }

        /// <summary>
        /// Способ реагирования на введение нового значения поля в таблице
        /// </summary>
        /// <param name="nameParamm">Код параметра</param>
        /// <param name="cbValue">Выбранное какое-то значение из списка</param>
        /// <param name="index">Индекс, определяющий как в каждом конкретном случае проверяется наличие данных по индексу массива</param>
        /// <param name="text">Текст записи</param>
        public virtual void changeValueControl(string nameParamm, int cbValue, int index = 0, string text = "")
        {
        }

        /// <summary>
        /// Заполняем структуру линейных входов
        /// </summary>
        public virtual void createArrLine()
        {
            // A new list replaces the old one, so the inputs already loaded are dropped if this
            // method is called again.
            _arrLineIN = new List<LinesIN>();
            // Builds one input per zone, indexed from 0 to _countZone - 1. _countZone must be set
            // first: at 0 the list is left empty, and a negative value also gives an empty list
            // without any error.
            for (var a = 0; a < _countZone; a++)
                _arrLineIN.Add(new LinesIN(a));
        }

        /// <summary>
        /// Заполняем структуру разделов
        /// </summary>
        public virtual void createArrPartition() {
            // The same replacement applies here: calling this again discards the partitions
            // already built.
            _arrPartition = new List<Partition>();
            // Partitions are created in the same count as zones, not from a separate partition
            // count, and are numbered from 0.
            for (var a = 0; a < _countZone; a++)
                _arrPartition.Add(new Partition(a));
        }

        /// <summary>
        /// Создаем структуру ключей для панели
        /// </summary>
        public virtual void createArrKey(int countKey)
        {
            // A new list replaces the existing keys, so key data already read is discarded.
            _arrKey = new List<Key>();
            // Keys are numbered from 0. A countKey of 0 or less leaves the list empty.
            for (var a = 0; a < countKey; a++) {
                _arrKey.Add(new Key(a));
                // A _tma of -1 marks the key as having no assigned value yet. It is set after
                // construction, so it overrides whatever the Key constructor puts there.
                _arrKey[a]._tma = -1;
                // Partition index 0 means the first partition. With this default, a new key always
                // points at an existing partition whenever at least one partition has been
                // created.
                _arrKey[a]._partition = 0; //По умолчанию добавляем в первый раздел
            }       
        }

        /// <summary>
        /// Создаем структуру для привязки к номерам
        /// </summary>
        public virtual void createArrRR(int countRR)
        {
            _arrRR = new List<RR>();
            // Entries are numbered from 0, the same as keys and zones.
            for (var a = 0; a < countRR; a++)
                _arrRR.Add(new RR(a));
        }
        
        /// <summary>
        /// Заполняем структуру для пользователей
        /// </summary>
        public virtual void createArrUsers(int countUser)
        {
            _arrUsers = new List<Users>();
            // Unlike zones, keys and RR, users are numbered from 1. With countUser = 3 the numbers
            // are 1, 2 and 3, so the user numbered n sits at list index n - 1.
            for (var a = 1; a <= countUser; a++)
                _arrUsers.Add(new Users(a));
        }
        
        /// <summary>
        /// Заполняем структуру для журнала
        /// </summary>
        public virtual void createArrJournal()
        {
            // The journal starts empty; entries are added only when the journal is read.
            _arrJournal = new List<JournalItem>();
        }
        
        /// <summary>
        /// Заполняем структуру для расписаний
        /// </summary>
        public virtual void createArrSchedule(int countSchedule)
        {
            _arrSchedule = new List<ScheduleItem>();
            // Schedules are numbered from 1, the same as users. The schedule numbered n sits at
            // index n - 1.
            for (var a = 1; a <= countSchedule; a++)
                _arrSchedule.Add(new ScheduleItem(a));
        }

        /// <summary>
        /// Всяческие списки для панели
        /// </summary>
        public virtual void _arrRaznoe()
        {
        }
        
        /// <summary>
        /// Кнопки для чтения
        /// </summary>
        public virtual void _arrButtonRW()
        {
            // The order of the buttons is fixed: read over USB, write over USB, remote write,
            // write to file. The boolean is true only for the two USB buttons; the remote and file
            // entries are created with false.
            _listButtonRW = new List<itemButtonRW>();
            _listButtonRW.Add(new itemButtonRW(enButtonRW.ReadUsb, true));
            _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteUSB, true));
            _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteRemote, false));
            _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteFile, false));
        }
        
        /// <summary>
        /// Заполняем массив для структуры возможных значений в описании типов ключей
        /// </summary>
        public virtual void createArrTypeKey()
        {
        }

        /// <summary>
        /// Заполняем массив для структуры возможных значений в описании событий от т.Д.
        /// </summary>
        public virtual void createArrTypeEvent()
        {
        }

        /// <summary>
        /// Заполняем массив для структуры возможных значений в описании типов режимов расписаний
        /// </summary>
        public virtual void createArrTypeModeSchedule()
        {
        }
        
        public virtual void createWizardSchedule()
        {
        }

        /// <summary>
        /// Заполняем структуру линии
        /// </summary>
        public virtual void createStructuteLine()
        {
            // Rebuilds the table from scratch, so any edits made to the previous list are lost.
            // Each zone type code gets the same twelve field names in the same order, and the
            // boolean says whether that field may be edited for a zone of that type. A type code
            // not listed here has no entries at all, so a lookup by type finds nothing for it.
            _arrStructireLine = new List<LineItem>();

            //RR
            _arrStructireLine.Add(new LineItem(5, "typeZone", false));
            // For type 5 only the name and the partition are editable; every other field stays
            // fixed.
            _arrStructireLine.Add(new LineItem(5, "nameZone", true));
            _arrStructireLine.Add(new LineItem(5, "part", true));
            _arrStructireLine.Add(new LineItem(5, "note", false));
            _arrStructireLine.Add(new LineItem(5, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(5, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(5, "mode", false));
            _arrStructireLine.Add(new LineItem(5, "dopMode", false));
            _arrStructireLine.Add(new LineItem(5, "tihTr", false));
            _arrStructireLine.Add(new LineItem(5, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(5, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(5, "settRU", false));

            //Reserved
            _arrStructireLine.Add(new LineItem(1, "typeZone", false));
            // Type 1 gets the same mask as type 5: only the name and the partition are editable.
            _arrStructireLine.Add(new LineItem(1, "nameZone", true));
            _arrStructireLine.Add(new LineItem(1, "part", true));
            _arrStructireLine.Add(new LineItem(1, "note", false));
            _arrStructireLine.Add(new LineItem(1, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(1, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(1, "mode", false));
            _arrStructireLine.Add(new LineItem(1, "dopMode", false));
            _arrStructireLine.Add(new LineItem(1, "tihTr", false));
            _arrStructireLine.Add(new LineItem(1, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(1, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(1, "settRU", false));

            // Pirat ILS
            _arrStructireLine.Add(new LineItem(2, "typeZone", false));
            _arrStructireLine.Add(new LineItem(2, "nameZone", true));
            _arrStructireLine.Add(new LineItem(2, "part", true));
            // Types 2, 3 and 4 share one mask: every field from name through dopMode is editable,
            // while tihTr, zadSirVh, zadIzvSir and settRU stay fixed.
            _arrStructireLine.Add(new LineItem(2, "note", true));
            _arrStructireLine.Add(new LineItem(2, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(2, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(2, "mode", true));
            _arrStructireLine.Add(new LineItem(2, "dopMode", true));
            _arrStructireLine.Add(new LineItem(2, "tihTr", false));
            _arrStructireLine.Add(new LineItem(2, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(2, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(2, "settRU", false));

            //Outpost ILS
            _arrStructireLine.Add(new LineItem(3, "typeZone", false));
            _arrStructireLine.Add(new LineItem(3, "nameZone", true));
            _arrStructireLine.Add(new LineItem(3, "part", true));
            _arrStructireLine.Add(new LineItem(3, "note", true));
            _arrStructireLine.Add(new LineItem(3, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(3, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(3, "mode", true));
            _arrStructireLine.Add(new LineItem(3, "dopMode", true));
            _arrStructireLine.Add(new LineItem(3, "tihTr", false));
            _arrStructireLine.Add(new LineItem(3, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(3, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(3, "settRU", false));

            //Modem ILS
            _arrStructireLine.Add(new LineItem(4, "typeZone", false));
            _arrStructireLine.Add(new LineItem(4, "nameZone", true));
            _arrStructireLine.Add(new LineItem(4, "part", true));
            _arrStructireLine.Add(new LineItem(4, "note", true));
            _arrStructireLine.Add(new LineItem(4, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(4, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(4, "mode", true));
            _arrStructireLine.Add(new LineItem(4, "dopMode", true));
            _arrStructireLine.Add(new LineItem(4, "tihTr", false));
            _arrStructireLine.Add(new LineItem(4, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(4, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(4, "settRU", false));

            //RSPI
            _arrStructireLine.Add(new LineItem(6, "typeZone", false));
            _arrStructireLine.Add(new LineItem(6, "nameZone", true));
            _arrStructireLine.Add(new LineItem(6, "part", true));
            _arrStructireLine.Add(new LineItem(6, "note", true));
            _arrStructireLine.Add(new LineItem(6, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(6, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(6, "mode", true));
            _arrStructireLine.Add(new LineItem(6, "dopMode", true));
            // Types 6, 7 and 8 additionally unlock tihTr, zadSirVh and zadIzvSir, but settRU stays
            // fixed.
            _arrStructireLine.Add(new LineItem(6, "tihTr", true));
            _arrStructireLine.Add(new LineItem(6, "zadSirVh", true));
            _arrStructireLine.Add(new LineItem(6, "zadIzvSir", true));
            _arrStructireLine.Add(new LineItem(6, "settRU", false));

            //otherMoravanet
            _arrStructireLine.Add(new LineItem(7, "typeZone", false));
            _arrStructireLine.Add(new LineItem(7, "nameZone", true));
            _arrStructireLine.Add(new LineItem(7, "part", true));
            _arrStructireLine.Add(new LineItem(7, "note", true));
            _arrStructireLine.Add(new LineItem(7, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(7, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(7, "mode", true));
            _arrStructireLine.Add(new LineItem(7, "dopMode", true));
            _arrStructireLine.Add(new LineItem(7, "tihTr", true));
            _arrStructireLine.Add(new LineItem(7, "zadSirVh", true));
            _arrStructireLine.Add(new LineItem(7, "zadIzvSir", true));
            _arrStructireLine.Add(new LineItem(7, "settRU", false));

            //LANNET
            _arrStructireLine.Add(new LineItem(8, "typeZone", false));
            _arrStructireLine.Add(new LineItem(8, "nameZone", true));
            _arrStructireLine.Add(new LineItem(8, "part", true));
            _arrStructireLine.Add(new LineItem(8, "note", true));
            _arrStructireLine.Add(new LineItem(8, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(8, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(8, "mode", true));
            _arrStructireLine.Add(new LineItem(8, "dopMode", true));
            _arrStructireLine.Add(new LineItem(8, "tihTr", true));
            _arrStructireLine.Add(new LineItem(8, "zadSirVh", true));
            _arrStructireLine.Add(new LineItem(8, "zadIzvSir", true));
            _arrStructireLine.Add(new LineItem(8, "settRU", false));

            //TR
            _arrStructireLine.Add(new LineItem(21, "typeZone", false));
            _arrStructireLine.Add(new LineItem(21, "nameZone", true));
            _arrStructireLine.Add(new LineItem(21, "part", true));
            _arrStructireLine.Add(new LineItem(21, "note", false));
            _arrStructireLine.Add(new LineItem(21, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(21, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(21, "mode", false));
            _arrStructireLine.Add(new LineItem(21, "dopMode", false));
            _arrStructireLine.Add(new LineItem(21, "tihTr", false));
            _arrStructireLine.Add(new LineItem(21, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(21, "zadIzvSir", false));
            // Type 21 is the first type whose settRU is editable; apart from the name and the
            // partition, every other field is fixed.
            _arrStructireLine.Add(new LineItem(21, "settRU", true));

            //CPPK
            _arrStructireLine.Add(new LineItem(14, "typeZone", false));
            _arrStructireLine.Add(new LineItem(14, "nameZone", true));
            // Types 14 and 16 have no editable partition; only the name and settRU can change.
            _arrStructireLine.Add(new LineItem(14, "part", false));
            _arrStructireLine.Add(new LineItem(14, "note", false));
            _arrStructireLine.Add(new LineItem(14, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(14, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(14, "mode", false));
            _arrStructireLine.Add(new LineItem(14, "dopMode", false));
            _arrStructireLine.Add(new LineItem(14, "tihTr", false));
            _arrStructireLine.Add(new LineItem(14, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(14, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(14, "settRU", true));

            //Neutron
            _arrStructireLine.Add(new LineItem(16, "typeZone", false));
            _arrStructireLine.Add(new LineItem(16, "nameZone", true));
            _arrStructireLine.Add(new LineItem(16, "part", false));
            _arrStructireLine.Add(new LineItem(16, "note", false));
            _arrStructireLine.Add(new LineItem(16, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(16, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(16, "mode", false));
            _arrStructireLine.Add(new LineItem(16, "dopMode", false));
            _arrStructireLine.Add(new LineItem(16, "tihTr", false));
            _arrStructireLine.Add(new LineItem(16, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(16, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(16, "settRU", true));

            //KTS
            _arrStructireLine.Add(new LineItem(15, "typeZone", false));
            _arrStructireLine.Add(new LineItem(15, "nameZone", true));
            // Type 15 differs from 14 and 16 only in that the partition is editable.
            _arrStructireLine.Add(new LineItem(15, "part", true));
            _arrStructireLine.Add(new LineItem(15, "note", false));
            _arrStructireLine.Add(new LineItem(15, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(15, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(15, "mode", false));
            _arrStructireLine.Add(new LineItem(15, "dopMode", false));
            _arrStructireLine.Add(new LineItem(15, "tihTr", false));
            _arrStructireLine.Add(new LineItem(15, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(15, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(15, "settRU", true));

            //RRSI_3
            _arrStructireLine.Add(new LineItem(12, "typeZone", false));
            _arrStructireLine.Add(new LineItem(12, "nameZone", true));
            _arrStructireLine.Add(new LineItem(12, "part", true));
            // Types 12 and 13 allow name, partition, note, mode and settRU to be edited, and leave
            // the rest fixed.
            _arrStructireLine.Add(new LineItem(12, "note", true));
            _arrStructireLine.Add(new LineItem(12, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(12, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(12, "mode", true));
            _arrStructireLine.Add(new LineItem(12, "dopMode", false));
            _arrStructireLine.Add(new LineItem(12, "tihTr", false));
            _arrStructireLine.Add(new LineItem(12, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(12, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(12, "settRU", true));

            //RRSI_5
            _arrStructireLine.Add(new LineItem(13, "typeZone", false));
            _arrStructireLine.Add(new LineItem(13, "nameZone", true));
            _arrStructireLine.Add(new LineItem(13, "part", true));
            _arrStructireLine.Add(new LineItem(13, "note", true));
            _arrStructireLine.Add(new LineItem(13, "pcnPTV", false));
            _arrStructireLine.Add(new LineItem(13, "pcnNeispr", false));
            _arrStructireLine.Add(new LineItem(13, "mode", true));
            _arrStructireLine.Add(new LineItem(13, "dopMode", false));
            _arrStructireLine.Add(new LineItem(13, "tihTr", false));
            _arrStructireLine.Add(new LineItem(13, "zadSirVh", false));
            _arrStructireLine.Add(new LineItem(13, "zadIzvSir", false));
            _arrStructireLine.Add(new LineItem(13, "settRU", true));

            //VIRTUAL
            _arrStructireLine.Add(new LineItem(253, "typeZone", false));
            // Types 253 and 254 make every field editable except typeZone. typeZone is never
            // editable for any type in this table.
            _arrStructireLine.Add(new LineItem(253, "nameZone", true));
            _arrStructireLine.Add(new LineItem(253, "part", true));
            _arrStructireLine.Add(new LineItem(253, "note", true));
            _arrStructireLine.Add(new LineItem(253, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(253, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(253, "mode", true));
            _arrStructireLine.Add(new LineItem(253, "dopMode", true));
            _arrStructireLine.Add(new LineItem(253, "tihTr", true));
            _arrStructireLine.Add(new LineItem(253, "zadSirVh", true));
            _arrStructireLine.Add(new LineItem(253, "zadIzvSir", true));
            _arrStructireLine.Add(new LineItem(253, "settRU", true));

            //ENTER
            _arrStructireLine.Add(new LineItem(254, "typeZone", false));
            _arrStructireLine.Add(new LineItem(254, "nameZone", true));
            _arrStructireLine.Add(new LineItem(254, "part", true));
            _arrStructireLine.Add(new LineItem(254, "note", true));
            _arrStructireLine.Add(new LineItem(254, "pcnPTV", true));
            _arrStructireLine.Add(new LineItem(254, "pcnNeispr", true));
            _arrStructireLine.Add(new LineItem(254, "mode", true));
            _arrStructireLine.Add(new LineItem(254, "dopMode", true));
            _arrStructireLine.Add(new LineItem(254, "tihTr", true));
            _arrStructireLine.Add(new LineItem(254, "zadSirVh", true));
            _arrStructireLine.Add(new LineItem(254, "zadIzvSir", true));
            _arrStructireLine.Add(new LineItem(254, "settRU", true));
        }
        #endregion
    }
}
