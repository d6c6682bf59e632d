namespace UsbPribors
{
    /// <summary>
    /// A dial-out rule: the channel to try next, the phone or port to reach, the interface, and the
    /// timeout.
    /// </summary>
    public class ruleDial
    {
        /// <summary>
        /// textChannel - следующий канал связи
        /// ([КОП]- Компьютер опроса телефона,Ethernet,GSM/CDMA,PSTN)
        /// </summary>
        public string _city { get; set; }

        public string _textChannel { get; set; }

        /// <summary>
        /// idPhonePcn - Указатель на номер телефона КОП, RAS в базе данных [Phones.idPhone]
        /// </summary>
        public int _idPhonePcn { get; set; }

        /// <summary>
        /// typeInterfice - Тип интерфейса для связи 
        /// 2-GSM/CDMA , 3-Ethernet
        /// </summary>
        public int _typeInterfice { get; set; }


        /// <summary>
        /// timeSet -  Время, по истечении которого в случае отсутствия передачи 
        /// идентификатора (вида «Терминал – Ключ») терминал замыкает цепь «Доп» в знак того, 
        /// что время закончено и доспуп по этому идентификатору запрещен.
        /// </summary>
        public int _timeSet { get; set; }

        /// <summary>
        /// kodPhone - код телефона по умолчанию для подразделения
        /// </summary>
        public int _kodPhone { get; set; }

        /// <summary>
        /// kodInterfice -  Вид телефонной связи:
        ///      0 - стационарный
        ///      1 - GSM
        ///      2 - CDMA
        /// </summary>
        public int _kodInterfice { get; set; }

        /// <summary>
        /// nummPhone - номер телефона в текстовом формате
        /// </summary>
        public string _nummPhone { get; set; }

        /// <summary>
        /// Port - порт для удаленного доступа TCP/IP
        /// </summary>
        public int _Port { get; set; }



        public ruleDial() { }
        /// <summary>
        /// Sets only the phone id, interface, time and city; every other property keeps its default.
        /// </summary>
        public ruleDial(int idPhonePcn, int typeInterfice, int timeSet, string city)
        {
            _idPhonePcn = idPhonePcn;
            _typeInterfice = typeInterfice;
            _timeSet = timeSet;
            _city = city;
        }
        public ruleDial(string textChannel, int idPhonePcn, int typeInterfice, int timeSet, int kodPhone, int kodInterfice, string city, string nummPhone)
        {
            _textChannel = textChannel;
            _idPhonePcn = idPhonePcn;
            _typeInterfice = typeInterfice;
            _timeSet = timeSet;
            _kodPhone = kodPhone;
            _kodInterfice = kodInterfice;
            _city = city;
            _nummPhone = nummPhone;
        }
    }
}
