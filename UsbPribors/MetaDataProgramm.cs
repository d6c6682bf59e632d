using System.Windows.Forms;
using System.Data.OleDb;

using dllWorkPort;
using dllWorkHDD;


namespace UsbPribors
{
    /// <summary>
    /// Класс для внутренних данных программы
    /// </summary>
    public static class MetaDataProgramm
    {


        /// <summary>
        /// State shared by the whole program: device identity, port helpers, versions, and run-mode
        /// flags.
        /// </summary>
        public static IdentificatorPribor identificatorPribor = new IdentificatorPribor();
        
    

        //Версия базы данных берется из файла install.xml
        //Выдергивается из папки с базами версия баз данных
        public static int verDB = 0;
        public static string dirAppData = "";
        public static string ApplicationStartupPath = "";
        public static string dirWriteSoft = "";
        
        /// <summary>
        /// Single shared port helper used by all forms.
        /// </summary>
        public static WorkPort wp = new WorkPort();
        public static WorkHDD wpHdd = new WorkHDD();


        public static string versFW = "";
        public static string versHW = "";
        public static int versHW1 = 0;
        public static int versHW2 = 0;
        public static int versProtokolModem = 0;
        // тип добавляемого радиоустройства
        public static int currTyperDevice = 0;
        // индекс строки таблицы основных параметров
        public enum TypeParammAdress { pGeneral }

        /// <summary>
        /// Database role; it starts as Admin.
        /// </summary>
        public static typeDBEnum typeDB = typeDBEnum.Admin;


        //программа выполняется из сервера и установлен newObject
        public static bool isNewObj = false;

        //Если программа выполняется в режиме Лавиана
        public static bool isDBRaldador = false;

        public static bool _isReadConf = false;
        /// <summary>
        /// Wraps `_isReadConf`, which stays public, so both the field and the property change the
        /// same flag.
        /// </summary>
        public static bool isReadConf { get { return _isReadConf; } set { _isReadConf = value; } }

        //Прочитана конфигурация по умолчанию
        public static bool isDefConf = false;

        public static bool isRR = false;

        ///<summary>
        /// Каким образом(из файла УДАЛЕННОГО м/у в режиме работы usb прибора) запущена 
        /// программа на чтение или запись конфигурации, при удаленном приемопередачи
        /// Управление прибором:
        ///      -записать объект в прибор,
        ///      -прочитать объект из прибора,
        ///      -прочитать данные прибора
        ///      -выйти из программы
        ///      return cmdAction;
        ///</summary>                  
        public static typeRemoteUsbProgramming cmdAction = typeRemoteUsbProgramming.None;

        ///<summary>
        /// Автоматическое обновление ПО и баз данных
        /// при обнаружении более свежей версии на сервере
        /// программа запускается при подключении к прибору
        ///</summary>                  
        public static isAutoUpdate isAutoUpdate = isAutoUpdate.None;

      




        ///<summary>
        /// Подключен ли прибор
        ///</summary>                  
        public static bool isConnect = false;

        ///<summary>
        /// Нужно читать данные из прибора или нет...
        /// true - нужно читать
        ///</summary>                  
        public static bool newConfig = true;



        public static int counterKey = 0;
        public static string dir = "";

        public static string identif = "";

       





        public static int cmdTypePr = 0;

        public static string nummObj = "";
        public static string action = "";
        public static string nodeTag = "";
        public static string passUsb = "";
        public static int passPanel = 0;

        public static bool equalIdentifPriborAndCMD = false;


        /// <summary>
        /// Maps a device type code (24..30) to its display name. Zero or any other code gives "".
        /// </summary>
        public static string getNamePribor(int typePrInt = 0)
        {
            string def = "";
            if (typePrInt != 0)
            {
                switch (typePrInt)
                {
                    case 24:
                        def = "Гранит 3";
                        break;
                    case 25:
                        def = "Гранит 5";
                        break;
                    case 26:
                        def = "Гранит 8";
                        break;
                    case 27:
                        def = "Гранит 12";
                        break;
                    case 28:
                        def = "Галактика";
                        break;
                    case 29:
                        def = "EXPRESS POWER PRO";
                        break;
                    case 30:
                        def = "Кобальт";
                        break;
                }

            }
            return def;

        }


        public static string namePriborDisplay = "";


        /// <summary>
        /// Signature string for each device type. Several types share one value ("g" for ProRab and
        /// ProLine, "G" for Komfort and Raldador), so a signature does not identify the exact type.
        /// Unlisted types give "".
        /// </summary>
        public static string getSignaturePribor(enumTypePribor typepr)
        {
            string sign = "";
            switch (typepr)
            {
                case enumTypePribor.GranitPro1:
                    sign = "G1";
                    break;
                case enumTypePribor.KobaltSpb:
                    sign = "CBLT";
                    break;
                case enumTypePribor.EppPro:
                    sign = "EPP";
                    break;
                case enumTypePribor.Galaktika:
                    sign = "GL";
                    break;
                case enumTypePribor.ProRab:
                    sign = "g";
                    break;
                case enumTypePribor.Komfort:
                    sign = "G";
                    break;
                case enumTypePribor.ProLine:
                    sign = "g";
                    break;
                case enumTypePribor.Raldador:
                    sign = "G";
                    break;
                case enumTypePribor.None:
                    sign = "";
                    break;
                default:
                    break;
            }

            return sign;
        }

        /// <summary>
        /// режим работы прибора, или он подключен к загрузчику, или он в режиме терминала
        /// </summary>
        public static modeWorkPribor modePribor = modeWorkPribor.Loader;

        //Информация о записи/чтении карт из прибора. 
        //При записи карт может возникнить ошибка из-за того что карта записана
        //на другой терминал.
        //Для сброса этого кода нужно знать код объекта,а его узнать мы не сможем
        //Программа закроется и начнет снова работать без кода объекта в базе данных.
        //Чтобы такое небыло выводится данное предупреждение после чтения/записи карт
        public static bool isGetKey = false;

        public static int maskJampers = 3;
    }
}
