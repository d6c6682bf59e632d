using System;

namespace UsbPribors
{
    /// <summary>
    /// Внутренний класс, используюшийся в приборах. Класс, описывающий пользователя системы оповещения.
    /// </summary>
    [Serializable()]
    public class Users
    {
        private int NumberUser;
        /// <summary>
        /// Порядковый номер пользователя
        /// </summary>
        public int _NumberUser
        {
            get { return NumberUser; }
            set { NumberUser = value; }
        }
        /// <summary>
        /// The initializer of 255 is overwritten with 0 by the only constructor, so 255 is seen
        /// only if an instance is created without it, such as on deserialization.
        /// </summary>
        private int Canal = 255;
        /// <summary>
        /// Канал связи
        /// </summary>
        public int _Canal
        {
            get { return Canal; }
            set { Canal = value; }
        }
        /// <summary>
        /// Номер телефона
        /// </summary>
        private string NumberPhone = "";
        public string _NumberPhone
        {
            get { return NumberPhone; }
            set { NumberPhone = value; }
        }
        private int TimeDialing;
        /// <summary>
        /// Время дозвона
        /// </summary>
        public int _TimeDialing
        {
            get { return TimeDialing; }
            set { TimeDialing = value; }
        }

        /// <summary>
        /// Holds seven bytes; the setter accepts any array, so readers should check the length
        /// before indexing up to 6.
        /// </summary>
        private byte[] Event = new byte[7];
        /// <summary>
        /// Признак отправки события по AM
        /// </summary>
        public byte[] _Event
        {
            get { return Event; }
            set { Event = value; }
        }

        private byte[] IdLine = new byte[5];
        /// <summary>
        /// Тип оповещения
        /// </summary>
        public byte[] _IdLine
        {
            get { return IdLine; }
            set { IdLine = value; }
        }
        private string Password = "";
        /// <summary>
        /// Пароль
        /// </summary>
        public string _Password
        {
            get { return Password; }
            set { Password = value; }
        }
        private int SettingSMS;
        /// <summary>
        /// Настройка СМС-сообщения о событии
        /// </summary>
        public int _SettingSMS
        {
            get { return SettingSMS; }
            set { SettingSMS = value; }
        }
        private int IdKey;
        /// <summary>
        /// Признак привязанного к пользователю ключа
        /// </summary>
        public int _IdKey
        {
            get { return IdKey; }
            set { IdKey = value; }
        }

        private int NotSendTM;
        /// <summary>
        /// Признак недопустимости отправки кода передачи
        /// </summary>
        public int _NotSendTM
        {
            get { return NotSendTM; }
            set { NotSendTM = value; }
        }
        private int FailtGSM;
        /// <summary>
        /// Признак недопустимости оптравки событий по GSM
        /// </summary>
        public int _FailtGSM
        {
            get { return FailtGSM; }
            set { FailtGSM = value; }
        }
        private int idNumm;
        /// <summary>
        /// Сетевой адрес прибора
        /// </summary>
        public int _idNumm
        {
            get { return idNumm; }
            set { idNumm = value; }
        }
        /// <summary>
        /// Every new user starts with an empty phone and password, a dialing time of 1 and channel
        /// 0.
        /// </summary>
        public Users(int numberUser)
        {
            NumberUser = numberUser;
            NumberPhone = "";
            TimeDialing = 1;
            Password = "";
            Canal = 0;
            // The first of the five line bytes is set to 7 and the rest to 0; the array is
            // replaced outright only through the setter.
            IdLine[0] = 7; IdLine[1] = 0; IdLine[2] = 0; IdLine[3] = 0; IdLine[4] = 0;
            // Default event bytes for a new user: the first three are preset and the remaining
            // four are cleared; the array length is 7.
            Event[0] = 0x35; Event[1] = 0x3D; Event[2] = 0x0C; Event[3] = 0; Event[4] = 0; Event[5] = 0; Event[6] = 0;
        }
    }
}
