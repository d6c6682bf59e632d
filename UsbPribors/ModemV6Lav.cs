/*
 * Converts the settings of a V6 LAV modem between this object's properties and the byte packet of
 * the «Комм» command group, in both directions. convertToBytes and convertToField choose a routine
 * by MetaDataProgramm.versProtokolModem (1 or 2) and by MetaDataProgramm.isDBRaldador. That flag
 * decides whether address slots and dial rules come from the КАНАЛ and КАНАЛЫ_МОДЕМА tables or
 * from the device's _arrPhonePCN and _arrRuleDial lists. Every packet has a fixed header up to
 * byte 35 (version 2 adds a Wi-Fi block up to byte 49), then variable-length text fields, six
 * address slots, a counted list of three-byte rules and the SIM numbers. Decoders walk the packet
 * with a running offset, so each field must be consumed exactly as the matching encoder wrote it.
 * delUnUsedNumm prunes phones that no rule names, both before encoding and after decoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using writeLogFileDll;

namespace UsbPribors
{
    public partial class ModemV6Lav : Modem
    {
        #region ВРЕМЕННЫЕ ПЕРЕМЕННЫЕ
        private int identifPCN;
        public int[] _kommGEMaskChannel { get; set; }
        public int[] _kommGEMaskInterfice { get; set; }
        private int GprsEnabled;
        /// <summary>
        /// Filled by the decoders: they start it at _GPRSSIM1 + 1, then set _GPRSSIM1 + 1, + 2 or +
        /// 4 when the SIM1 APN, the SIM2 APN or the Wi-Fi name is non-empty. Each assignment
        /// replaces the previous one, so the last non-empty field decides the value.
        /// </summary>
        public int _isKanals { get { return isKanals; } set { isKanals = value; } }
        public int _identifPCN { get { return identifPCN; } set { identifPCN = value; } }
        public int _GprsEnabled { get { return GprsEnabled; } set { GprsEnabled = value; } }
        private int countSIM;
        private int isKanals;
        public int _timeSwitchSIM { get { return timeSwitchSIM; } set { timeSwitchSIM = value; } } //через какое время переключать симку если она заблокирована и не отвечает
        /// <summary>
        /// Seconds before switching SIM. It travels in one byte: up to 127 it is sent as is, above
        /// that as whole minutes with the top bit set. A round trip therefore keeps only full
        /// minutes, so 150 s comes back as 120 s.
        /// </summary>
        private int timeSwitchSIM = 10;

        /// <summary>
        /// Like the other interval properties below, this value travels in a single byte, so only
        /// 0..255 survives a round trip to the device.
        /// </summary>
        public int _intervalCheckCSDSim1 { get { return intervalCheckCSDSim1; } set { intervalCheckCSDSim1 = value; } } //интервал проверки CSD канала Sim1 мс.
        public int _intervalCheckCSDGPRSSim2 { get { return intervalCheckCSDGPRSSim2; } set { intervalCheckCSDGPRSSim2 = value; } }
        public int _intervalQueryBalansSim1 { get { return intervalQueryBalansSim1; } set { intervalQueryBalansSim1 = value; } } //интервал опроса сим карты на остаток баланса у оператора
        public int _intervalQueryBalansSim2 { get { return intervalQueryBalansSim2; } set { intervalQueryBalansSim2 = value; } }
        /// <summary>
        /// The backing array must hold four bytes. Encoders copy bytes 20..23 from it and decoders
        /// copy into it, so a shorter array makes Array.Copy throw.
        /// </summary>
        public byte[] _IPAddressLAN { get { return IPAddressLAN; } set { IPAddressLAN = value; } } //адрес LAN
        public byte[] _maskNet { get { return maskNet; } set { maskNet = value; } }
        public byte[] _gateway { get { return gateway; } set { gateway = value; } }
        public byte[] _IPAddressWAN { get { return IPAddressLAN; } set { IPAddressLAN = value; } }
        /// <summary>
        /// Decoders set this and _UDPPortLocal from the same bytes 32..33, but encoders send only
        /// _UDPPortLocal.
        /// </summary>
        public int _UDPPort { get { return UDPPort; } set { UDPPort = value; } }
        /// <summary>
        /// The Wi-Fi address block travels only in protocol version 2: IP at bytes 36..39, gateway
        /// 40..43, mask 44..47, port 48..49.
        /// </summary>
        public byte[] _IPAddressWifi { get { return IPAddressWifi; } set { IPAddressWifi = value; } }
        public byte[] _maskNetWifi { get { return maskNetWifi; } set { maskNetWifi = value; } }
        public byte[] _gatewayWifi { get { return gatewayWifi; } set { gatewayWifi = value; } }
        public int _UDPPortWifi { get { return UDPPortWifi; } set { UDPPortWifi = value; } }
        /// <summary>
        /// Byte 34 of the packet; _intervalRepeatMessEthWiFi goes to byte 35.
        /// </summary>
        public int _intervalMessEthWiFi { get { return intervalMessEthWiFi; } set { intervalMessEthWiFi = value; } }
        public int _intervalRepeatMessEthWiFi { get { return intervalRepeatMessEthWiFi; } set { intervalRepeatMessEthWiFi = value; } }
        /// <summary>
        /// Encoders write the SIM1 user name and password only when this APN is non-empty;
        /// otherwise three empty text fields take their place. Decoders step over the user and
        /// password fields whenever they read an empty APN.
        /// </summary>
        public string _accessPointName1 { get { return accessPointName1; } set { accessPointName1 = value; } }
        public string _userNameSIM1 { get { return userNameSIM1; } set { userNameSIM1 = value; } }
        public string _passwordSIM1 { get { return passwordSIM1; } set { passwordSIM1 = value; } }
        public string _accessPointName2 { get { return accessPointName2; } set { accessPointName2 = value; } }
        public string _userNameSIM2 { get { return userNameSIM2; } set { userNameSIM2 = value; } }
        public string _passwordSIM2 { get { return passwordSIM2; } set { passwordSIM2 = value; } }
        /// <summary>
        /// Sent only when the APN of the same SIM is also set; otherwise an empty field is written,
        /// so a USSD command without an APN comes back empty on the next read.
        /// </summary>
        public string _USSDQueryBalansSim1 { get { return USSDQueryBalansSim1; } set { USSDQueryBalansSim1 = value; } } //ussd команда запроса остатка баланса Sim1
        public string _USSDQueryBalansSim2 { get { return USSDQueryBalansSim2; } set { USSDQueryBalansSim2 = value; } }
        /// <summary>
        /// The Wi-Fi name and its password form one pair. With an empty name, two empty fields are
        /// written and the decoders skip the password field.
        /// </summary>
        public string _accessPointNameWiFi { get { return accessPointNameWiFi; } set { accessPointNameWiFi = value; } }
        public string _passPointNameWiFi { get { return passPointNameWiFi; } set { passPointNameWiFi = value; } }
        /// <summary>
        /// Carried only by version 2 packets, as the last text field after the SIM numbers.
        /// </summary>
        public string _passOwnPointNameWiFi { get { return passOwnPointNameWiFi; } set { passOwnPointNameWiFi = value; } }
        #endregion

        #region ВЕЛИЧИНЫ ДЛЯ ПЕРЕМЕННЫХ
        private int intervalCheckCSDSim1;//интервал проверки CSD канала Sim1 мс.

        private int intervalCheckCSDGPRSSim2;
        private int intervalQueryBalansSim1; //интервал опроса сим карты на остаток баланса у оператора

        private int intervalQueryBalansSim2;

        /**< Данные по настройке Модема Lav-Modem, указанные в основном окне «Настроить Модем Lav-Modem»
         (кроме данных вызываемых дополнительным окном «настройка правил соединения по интерфейсам и телефонным номерам»). */
        private int intervalMessEthWiFi;
        private int intervalRepeatMessEthWiFi;

        private string USSDQueryBalansSim1;
        private string USSDQueryBalansSim2;
        /// <summary>
        /// Each address, mask and gateway array is pre-sized to four bytes because the conversions
        /// copy exactly four bytes into or out of it.
        /// </summary>
        private byte[] IPAddressLAN = new byte[4];

        private byte[] maskNet = new byte[4];//маска подсети Ethernet интерфейс
        private byte[] gateway = new byte[4];//основной шлюз Ethernet интерфейс

        private byte[] IPAddressWAN = new byte[4];//IP адрес данного контроллера при работе в свободной сети

        /// <summary>
        /// Default port, kept until a decoder overwrites it from bytes 32..33.
        /// </summary>
        private int UDPPort = 1235;//порт к которому привязан физ. интерфейс Ethernet

        private byte[] IPAddressWifi = new byte[4];//IP адрес пульта для wifi
        private byte[] maskNetWifi = new byte[4];//маска подсети Wifi интерфейс
        private byte[] gatewayWifi = new byte[4];//основной шлюз Wifi интерфейс
        private int UDPPortWifi = 1235;//порт к которому привязан физ. интерфейс Wifi

        private string accessPointName1 = "";
        private string userNameSIM1 = "";
        private string passwordSIM1 = "";
        private string accessPointName2 = "";
        private string userNameSIM2 = "";
        private string passwordSIM2 = "";
        private string accessPointNameWiFi;
        private string passPointNameWiFi;
        private string passOwnPointNameWiFi;
        private string addressCenter;
        /// <summary>
        /// Starts at 1 both here and in the constructor; none of the packet layouts in this class
        /// carry it.
        /// </summary>
        private int nummKeyCrypt = 1;

        private byte[] rulesCall;
        private string nummOwnSim1 = "";//номер родной сим-карты вставленной в cовместимый Lav-Modem
        private string nummOwnSim2 = "";
        private int isGPRS = 1;//использовать GPRS 0-не используется, 1-используется

        private int intervalTestMessage;//интервал между отправляемыми с контроллера тестовыми сообщениями о наличии
                                            //связи 0-отправка не осуществляется , от 15сек до 255 - отправка каждые 15сек - 5минут.
                                            //тестовые сообщения отправляются когда нет обменов по связи в течении этого интервала
                                            //время в сек.
        private int periodRepeatMessage;//период через который повторяются единичные сообщения в случае отсутствия квитирования
                                        //0-не повторять, 1-50 значения в секундах
        #endregion

        public int _intervalTestMessage { get { return intervalTestMessage; } set { intervalTestMessage = value; } }
        public int _periodRepeatMessage { get { return periodRepeatMessage; } set { periodRepeatMessage = value; } }

        public int _nummKeyCrypt { get { return nummKeyCrypt; } set { nummKeyCrypt = value; } }
        public int _isGPRS { get { return isGPRS; } set { isGPRS = value; } }

        public byte[] _rulesCall { get { return rulesCall; } set { rulesCall = value; } }

        public string _addressCenter
        {
            get { return addressCenter; }
            set { addressCenter = value; }
        }

        /// <summary>
        /// The database decoder fills it from the AlarmAtGprsLost column of this device's modem
        /// row; the byte packets do not carry it.
        /// </summary>
        private int reaction;//реакция входов модема
        public int _reaction { get => reaction; set => reaction = value; }

        /// <summary>
        /// Sent as the modem's own port in bytes 32..33 by every encoder and set from those bytes
        /// by every decoder.
        /// </summary>
        private int UDPPortLocal;//порт УДП для приема по эзернету
        /// <summary>
        /// Appended after each GPRS address by both version 1 encoders and both database encoders.
        /// Decoders overwrite it with the port of each address slot they read, so after decoding it
        /// holds the port of the last address slot.
        /// </summary>
        private int UDPPortRemout;//порт УДП для передачи по эзернету

        public int _UDPPortLocal { get => UDPPortLocal; set => UDPPortLocal = value; }
        public int _UDPPortRemout { get => UDPPortRemout; set => UDPPortRemout = value; }

        /// <summary>
        /// Посылка из пульта (V6 LAV-Modem)
        /// </summary>
        public ModemV6Lav(int typeModem) : base(typeModem)
        {

            nummKeyCrypt = 1;

            _kommGEMaskChannel = new int[4];
            _kommGEMaskInterfice = new int[8];

            intervalCheckCSDSim1 = 0;

            intervalCheckCSDGPRSSim2 = 0;

            intervalQueryBalansSim1 = 0;
            intervalQueryBalansSim2 = 0;

            // The default test interval of 15 s is the lower bound of the documented 15..255
            // range. The repeat period of 20 s lies within its 1..50 range.
            intervalTestMessage = 15;
            periodRepeatMessage = 20;

            reaction = 0;

        }


        /// <summary>
        ///  Преобразование свойств модема в массив байтов
        /// </summary>
        /// <param name="pribor">Прибор</param>
        /// <returns></returns>
        public override byte[] convertToBytes(Pribor pribor)
        {
            // Stays empty when versProtokolModem is neither 1 nor 2, so the caller then receives a
            // zero-length packet.
            byte[] b1 = new byte[0];

            //удаление телефонов не принадлежащих данному прибору
            delUnUsedNumm(pribor);

            // delUnUsedNumm runs first, so every phone left in _arrPhonePCN has a dial rule. The
            // no-database encoders write rule indexes as positions in that list, and the pruning
            // helps keep those positions in line with the address slots actually written.
            switch (MetaDataProgramm.versProtokolModem)
            {
                case 1:
                    // With the database, slots and rules are read from the КАНАЛ and КАНАЛЫ_МОДЕМА
                    // tables; without it, they come from the device's in-memory lists.
                    if (MetaDataProgramm.isDBRaldador == true)
                    {
                        b1 = arrByteInPriborKommGE(pribor);
                    }
                    else
                    {
                        b1 = arrByteInPriborKommGENoDb(pribor);
                    }
                    break;
                case 2:
                    // Version 2 packets carry 0xFA in byte 1, the Wi-Fi block at bytes 36..49 and
                    // the own Wi-Fi password at the end.
                    if (MetaDataProgramm.isDBRaldador == true)
                    {
                        b1 = arrByteInPriborKommGE2(pribor);
                    }
                    else
                    {
                        b1 = arrByteInPriborKommGENoDb2(pribor);
                    }
                    break;
            }
            return b1;
        }

        /// <summary>
        /// Преобразование массива байтов в поля свойств модема
        /// </summary>
        /// <param name="pribor"></param>
        /// <param name="b"></param>
        public override void convertToField(Pribor pribor, byte[] b)
        {
            // Decoding mirrors convertToBytes. Version 2 with the database reuses the database
            // decoder with its vers2 flag set. Afterwards, phones that no decoded rule names are
            // pruned from the device.
            switch (MetaDataProgramm.versProtokolModem)
            {
                case 1:
                    if (MetaDataProgramm.isDBRaldador == true)
                    {
                        arrPriborInByteKommGE(pribor, b);
                    }
                    else
                    {
                        arrPriborInByteKommGENoDB(pribor, b);
                    }
                    break;
                case 2:
                    if (MetaDataProgramm.isDBRaldador == true)
                    {
                        arrPriborInByteKommGE(pribor, b, true);
                    }
                    else
                    {
                        arrPriborInByteKommGENoDB2(pribor, b);
                    }
                    break;
            }
            //удаление телефонов не принадлежащих данному прибору
            delUnUsedNumm(pribor);
        }

        /// <summary>
        /// Преобразование массива байтов в свойства модема (с БД)
        /// </summary>
        public virtual void arrPriborInByteKommGE(Pribor pribor, byte[] b, bool vers2 = false)
        {
            // Bytes 0..8 (marker, identifier, password, network address, connection type) are not
            // read back; decoding starts at the SIM count in byte 9.
            _countSIM = (int)b[9];
            // Example: byte 0x85 has its top bit set, so 0x85 & 0x7F = 5 is multiplied by 60,
            // giving 300 seconds. Byte 0x1E gives 30 seconds.
            _timeSwitchSIM = (int)((b[10]) & 0x7F) * ((b[10] > 0x7F) ? 60 : 1);//переключение в минутах
            _intervalTestMessage = (int)b[11];//тестовый интервал отправки сообщений - (срок проверки наличия соединения)
            _periodRepeatMessage = (int)b[12];//период повторной отправки
            _isKanals = 0;
            _intervalCheckCSDSim1 = (int)b[13]; //интервал проверки CSD канала Sim1 мс.
            _intervalCheckCSDGPRSSim2 = (int)b[14];
            _intervalQueryBalansSim1 = (int)b[15];  //интервал опроса сим карты на остаток баланса у оператора
            _intervalQueryBalansSim2 = (int)b[16];

            // Base value before the text fields; it is overwritten below when an APN or the Wi-Fi
            // name is present.
            _isKanals = _GPRSSIM1 + 1;

            // The address block is IP at 20..23, gateway at 24..27 and mask at 28..31, the same
            // order the encoders write.
            Array.Copy(b, 20, _IPAddressLAN, 0, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(b, 20, _IPAddressWAN, 0, 4);//ip адрес , маска и шлюз в WAN
            Array.Copy(b, 24, _gateway, 0, 4);
            Array.Copy(b, 28, _maskNet, 0, 4);
            // The port is two bytes, low byte first, padded with two zero bytes so that
            // BitConverter.ToInt32 yields it on a little-endian machine. Bytes D3 04 give 0x04D3 =
            // 1235.
            byte[] convErL = new byte[4] { b[32], b[33], 0x0, 0x0 };
            _UDPPort = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _UDPPortLocal = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            // These two interval bytes close the fixed header shared by both versions.
            _intervalMessEthWiFi = (int)b[34];
            _intervalRepeatMessEthWiFi = (int)b[35];

            // вторая версия протокола (как в arrPriborInByteKommGENoDB2): адреса Wi-Fi в байтах 36..49
            if (vers2)
            {
                // Only version 2 packets hold the Wi-Fi block, which is why the text fields start
                // at 50 instead of 36 in that case.
                Array.Copy(b, 36, _IPAddressWifi, 0, 4);//ip адрес, маска и шлюз для второго канала(для wifi)
                Array.Copy(b, 40, _gatewayWifi, 0, 4);
                Array.Copy(b, 44, _maskNetWifi, 0, 4);
                convErL = new byte[4] { b[48], b[49], 0x0, 0x0 };
                _UDPPortWifi = BitConverter.ToInt32(convErL, 0);
            }

            int I;
            I = vers2 ? 50 : 36;
            string znach;
            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM1)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 0.0));
                _accessPointName1 = znach;
                _userNameSIM1 = Func.getTextVarLen(b, ref I);
                _passwordSIM1 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                // With an empty APN the user name and password are not read. The fixed step of
                // four treats each of the two empty fields as two bytes.
                I = I + 4;
            }

            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM2)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 1.0));
                _accessPointName2 = znach;
                _userNameSIM2 = Func.getTextVarLen(b, ref I);
                _passwordSIM2 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            // The USSD fields are read even when the APN before them was empty, because the
            // encoders write an empty field in that case.
            _USSDQueryBalansSim1 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM1
            _USSDQueryBalansSim2 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM2


            //пароль и имя доступа для WiFi
            znach = Func.getTextVarLen(b, ref I);
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 2.0));
                _accessPointNameWiFi = znach;
                _passPointNameWiFi = Func.getTextVarLen(b, ref I);
            }
            else
            {
                // Same skip for the single Wi-Fi password field that follows an empty Wi-Fi name.
                I = I + 2;
            }
            DataView zapros;
            // Looks up modem number 1 of type 6 for this device. Its code becomes
            // pribor._kodModema, which the КАНАЛЫ_МОДЕМА delete and the rule lookups below depend
            // on; with no row, the earlier _kodModema is kept.
            zapros = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА, AlarmAtGprsLost from МОДЕМ where КОД_ПРИБОРА = " + pribor._idPribor + " and КОД_ТИПА_МОДЕМА = 6 and НОМЕР_МОДЕМА = 1");
            if (zapros != null && zapros.Count != 0)
            {
                pribor._kodModema = Convert.ToInt32(zapros[0]["КОД_МОДЕМА"]);
                _reaction = Convert.ToInt32(zapros[0]["AlarmAtGprsLost"]);
            }

            int count = 0;
            string s_ph = "";
            // Existing entries are cleared so the list holds only phones decoded from this packet.
            if (pribor._arrPhonePCN != null)
            {
                pribor._arrPhonePCN.Clear();
            }
            // Six slots follow. Each slot takes one of four forms: 1,0 for an empty slot; a length
            // byte followed by a number starting with '+'; tag 6 with four address bytes and a
            // two-byte port; or a length byte, host text and a port. Only entries found in КАНАЛ
            // are added to the list.
            for (int i = 0; i < 6; i++)
            {
                s_ph = "";
                // An empty slot takes two bytes and adds no phone, so the next phone found takes
                // the next free list position.
                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                } // иначе если начинается с + то телефон
                else if (Convert.ToChar(b[I + 1]) == '+')//если телефон обычный
                {
                    // The length byte counts the bytes after it, and zero bytes inside are
                    // dropped. Example: length 12, then '+' and eleven digits, yields a
                    // twelve-character string.
                    for (count = 1; count <= b[I]; count++)
                        if (b[I + count] != 0) s_ph = s_ph + Convert.ToChar(b[I + count]);
                    // For a number without surrounding spaces, only its last ten characters
                    // remain. This matches the database encoder, which rebuilds the number as '+',
                    // the country prefix and the stored ТЕЛЕФОН. For example, "+71234567890"
                    // becomes "1234567890".
                    s_ph = s_ph.Trim().Remove(0, s_ph.Length - 10);
                    // Quote characters are doubled before the number is placed in the SQL text.
                    DataView dvChannel = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(dvChannel))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(dvChannel[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, 0, dvChannel[0]["kodCity"].ToString()));
                    }
                    I = I + count;
                }
                else if (b[I] == 6) // если ip адрес тут 6 в начале
                {
                    // Tag 6 slot: address bytes a, b, c, d become the text "a.b.c.d", followed by
                    // the two port bytes; the slot takes seven bytes in all.
                    s_ph += b[I + 1].ToString() + "." + b[I + 2].ToString() + "." + b[I + 3].ToString() + "." + b[I + 4].ToString();
                    byte[] convT = new byte[4] { b[I + 5], b[I + 6], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    DataView dvChannel = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(dvChannel))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(dvChannel[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + 5), dvChannel[0]["kodCity"].ToString()));
                    }

                    I = I + 7;
                }
                else // если тут и далее не в + то это ip без 6 вначале
                {
                    // Host slot. In the version 2 layout written by arrByteInPriborKommGENoDb2,
                    // the length byte is the text length plus 3. The loop reads length − 3
                    // characters and leaves count at length − 2.
                    count = 0;
                    for (count = 1; count < b[I] - 2; count++)
                        s_ph = s_ph + Convert.ToChar(b[I + count]);
                    // The port sits just after the terminating byte, at I + count + 1 = I + length
                    // − 1. For "host.ru" (length byte 10), the text is read from I+1..I+7 and the
                    // port from I+9 and I+10.
                    int portAt = I + count + 1;
                    byte[] convT = new byte[4] { b[portAt], b[portAt + 1], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    DataView dvChannel = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(dvChannel))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(dvChannel[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, vers2 ? BitConverter.ToInt16(b, portAt) : 0, dvChannel[0]["kodCity"].ToString()));
                    }
                    I = I + count + 3;
                }
            }

            // Before the rules are rebuilt, every КАНАЛЫ_МОДЕМА link whose source channel belongs
            // to this modem is deleted from the database.
            Func.UpdateDb(DBConnectionManager.connIntegr, "Delete * from КАНАЛЫ_МОДЕМА where КОД_КАНАЛА_ИСТОЧНИКА in(Select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА=" + pribor._kodModema + ")");

            // Rule count byte. The rule list is cleared even when the count is rejected below.
            int kol_rule = b[I];
            I++;
            pribor._arrRuleDial.Clear();
            // A count above six stops decoding here, so the SIM numbers (and the version 2 Wi-Fi
            // password) are not read.
            if (kol_rule > 6) //если получено неверно количество телефонов
            {
                return; //то выходим
            }
            for (int i = 0; i < kol_rule; i++)//то посчитать правила
            {

                // A 1,0 pair takes two bytes and adds no rule.
                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                }
                else
                {
                    // Rule i is paired with the i-th decoded phone by position; when no such phone
                    // exists, the three bytes are skipped.
                    if (pribor._arrPhonePCN.Count > i)
                    {
                        string nameCity;
                        nameCity = "";
                        // The city name is looked up by the phone's КОД_ГОРОДА and stays empty
                        // when the query returns nothing.
                        DataView zaprosCity = Func.SelectDb(DBConnectionManager.connIntegr, "select НАИМЕНОВАНИЕ from ГОРОД where КОД_ГОРОДА = " + pribor._arrPhonePCN[i]._kodCity);
                        if (zaprosCity != null && zaprosCity.Count > 0)
                        {
                            nameCity = zaprosCity[0]["НАИМЕНОВАНИЕ"].ToString();
                        }
                        int kodM = 0;
                        int kodC = 0;
                        // The interface byte selects the channel. Values 0 and 2 map to CSD
                        // channel 1 and values 1 and 3 to CSD channel 2 (КОД_ТИПА_КАНАЛА = 2).
                        // Values 4 and 5 map to GPRS channels 1 and 2 (type 3). Value 6 (UDP) and
                        // any other value leave kodC at 0.
                        switch (b[I + 1])
                        {
                            case 0x0://CSD для SIM1
                            case 0x2:
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 1", out kodM);
                                break;
                            case 0x1://CSD для SIM2
                            case 0x3:
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 2", out kodM);
                                break;
                            case 0x4://GPRS для SIM1
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 1", out kodM);
                                break;
                            case 0x5://GPRS для SIM2
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 2", out kodM);
                                break;
                            case 0x6:  //UDP (ip-адрес)
                                break;
                        }
                        // The index, interface and time bytes go into the rule as read; the number
                        // and _kodPhone come from the paired list entry.
                        pribor._arrRuleDial.Add(new ruleDial(pribor._arrPhonePCN[i]._nummPhone, (int)b[I], (int)b[I + 1], (int)b[I + 2], pribor._arrPhonePCN[i]._kodPhone, kodC, nameCity, pribor._arrPhonePCN[i]._nummPhone));
                    }
                    I = I + 3;
                }
            }

            // The SIM numbers follow the rules directly, so they are read at the right offset only
            // if every rule was consumed above.
            _nummSim1 = Func.getTextVarLen(b, ref I); //номер sim карты первой в модеме
            _nummSim2 = Func.getTextVarLen(b, ref I);
            // Version 2 packets end with the own Wi-Fi password.
            if (vers2)
                _passOwnPointNameWiFi = Func.getTextVarLen(b, ref I);
        }

        /// <summary>
        /// Преобразование массива байтов в свойства модема (без БД)
        /// </summary>
        public virtual void arrPriborInByteKommGENoDB(Pribor pribor, byte[] b)
        {
            // Walks the same header and text fields as the database decoder, but builds phones and
            // rules from the packet alone, with no table lookups.
            _countSIM = (int)b[9];
            _timeSwitchSIM = (int)((b[10]) & 0x7F) * ((b[10] > 0x7F) ? 60 : 1);//переключение в минутах
            _intervalTestMessage = (int)b[11];//тестовый интервал отправки сообщений - (срок проверки наличия соединения)
            _periodRepeatMessage = (int)b[12];//период повторной отправки
            _isKanals = 0;
            _intervalCheckCSDSim1 = (int)b[13]; //интервал проверки CSD канала Sim1 мс.
            _intervalCheckCSDGPRSSim2 = (int)b[14];
            _intervalQueryBalansSim1 = (int)b[15];  //интервал опроса сим карты на остаток баланса у оператора
            _intervalQueryBalansSim2 = (int)b[16];

            _isKanals = _GPRSSIM1 + 1;

            Array.Copy(b, 20, _IPAddressLAN, 0, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(b, 20, _IPAddressWAN, 0, 4);//ip адрес , маска и шлюз в WAN
            Array.Copy(b, 24, _gateway, 0, 4);
            Array.Copy(b, 28, _maskNet, 0, 4);
            byte[] convErL = new byte[4] { b[32], b[33], 0x0, 0x0 };
            _UDPPort = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _UDPPortLocal = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _intervalMessEthWiFi = (int)b[34];
            _intervalRepeatMessEthWiFi = (int)b[35];


            // Version 1 layout: the text fields start right after byte 35.
            int I;
            I = 36;
            string znach;
            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM1)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 0.0));
                _accessPointName1 = znach;
                _userNameSIM1 = Func.getTextVarLen(b, ref I);
                _passwordSIM1 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM2)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 1.0));
                _accessPointName2 = znach;
                _userNameSIM2 = Func.getTextVarLen(b, ref I);
                _passwordSIM2 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            _USSDQueryBalansSim1 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM1
            _USSDQueryBalansSim2 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM2


            //пароль и имя доступа для WiFi
            znach = Func.getTextVarLen(b, ref I);
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 2.0));
                _accessPointNameWiFi = znach;
                _passPointNameWiFi = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 2;
            }

            int count = 0;
            string s_ph = "";
            if (pribor._arrPhonePCN != null)
            {
                pribor._arrPhonePCN.Clear();
            }
            // Each decoded phone gets its list position as both its code and its index; the rules
            // below pick up that code through _kodPhone.
            for (int i = 0; i < 6; i++)
            {
                s_ph = "";
                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                } // иначе если начинается с + то телефон
                else if (Convert.ToChar(b[I + 1]) == '+')//если телефон обычный
                {
                    for (count = 1; count <= b[I]; count++)
                        if (b[I + count] != 0) s_ph = s_ph + Convert.ToChar(b[I + count]);
                    // Unlike the database decoder, a leading '+' is put back, so the stored number
                    // is '+' followed by the last ten characters.
                    s_ph = "+" + s_ph.Trim().Remove(0, s_ph.Length - 10);
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, 0, ""));
                    I = I + count;
                }
                else if (b[I] == 6) // если ip адрес тут 6 в начале
                {
                    s_ph += b[I + 1].ToString() + "." + b[I + 2].ToString() + "." + b[I + 3].ToString() + "." + b[I + 4].ToString();
                    byte[] convT = new byte[4] { b[I + 5], b[I + 6], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    // The port is also kept on the phone entry, read from the two bytes at I + 5.
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + 5), ""));
                    I = I + 7;
                }
                else // если тут и далее не в + то это ip без 6 вначале
                {
                    count = 0;
                    for (count = 1; count < b[I] - 2; count++)
                        s_ph = s_ph + Convert.ToChar(b[I + count]);
                    // The port bytes follow the terminator, as in the database decoder; this entry
                    // itself keeps port 0.
                    byte[] convT = new byte[4] { b[I + count + 1], b[I + count + 2], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, 0, ""));
                    I = I + count + 3;
                }
            }


            // Rule block: a count byte, then for each rule either three bytes (phone index,
            // interface, time) or a 1,0 pair.
            int kol_rule = b[I];
            I++;
            pribor._arrRuleDial.Clear();
            if (kol_rule > 6) //если получено неверно количество телефонов
            {
                return; //то выходим
            }
            for (int i = 0; i < kol_rule; i++)//то посчитать правила
            {

                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                }
                else
                {
                    if (pribor._arrPhonePCN.Count > i)
                    {
                        // Without the database there is no channel code or city name, so 0 and an
                        // empty string are passed.
                        pribor._arrRuleDial.Add(new ruleDial(pribor._arrPhonePCN[i]._nummPhone, (int)b[I], (int)b[I + 1], (int)b[I + 2], pribor._arrPhonePCN[i]._kodPhone, 0, "", pribor._arrPhonePCN[i]._nummPhone));
                    }
                    I = I + 3;
                }
            }

            // Version 1 packets end with the two SIM numbers.
            _nummSim1 = Func.getTextVarLen(b, ref I); //номер sim карты первой в модеме
            _nummSim2 = Func.getTextVarLen(b, ref I);
        }

        /// <summary>
        /// Перевод основных свойств контроллера в массив byte для команды группы «Комм» (без БД)
        /// </summary>
        public virtual byte[] arrByteInPriborKommGENoDb(Pribor pribor)
        {
            // Receives the four address bytes of an IP string from IPStringSeparate.
            byte[] convert = new byte[4];
            // Working buffer of 425 bytes; the result is trimmed to the bytes actually written.
            // Direct writes past its end throw IndexOutOfRangeException.
            byte[] b = new byte[425];
            // Bytes 0 and 1 mark the packet: 1,0 for version 1 and 1,0xFA for version 2.
            b[0] = 0x01;
            b[1] = 0x00;
            // The identifier and password are generated only when both are zero. This must happen
            // before they are copied into bytes 2..5.
            if (_identifKomm == 0 && _identParol == 0)
            {
                pribor.generateIdentifGSM(this, 1);
            }

            // The low two bytes of each value are copied, low byte first on little-endian
            // machines. Bytes 7 and 17..19 stay zero.
            Array.Copy(BitConverter.GetBytes(_identifKomm), 0, b, 0x2, 2);//идентификатор
            Array.Copy(BitConverter.GetBytes(_identParol), 0, b, 0x4, 2);//пароль

            b[6] = 0x0;//сетевой адрес - идентификатор

            b[8] = 1;//тип подключения к срвереру услуг 1-по дозвону, 0-непрерывное

            b[9] = (byte)_countSIM;
            // Example: 300 s is above 127, so 300 / 60 = 5 is ORed with 0x80 and sent as 0x85,
            // while 90 s is sent as 90. From 7680 s (128 minutes) upward, the minute count no
            // longer fits in seven bits.
            b[10] = (byte)(_timeSwitchSIM > 0x7F ? _timeSwitchSIM / 60 | 0x80 : _timeSwitchSIM);//больше 127 - в минутах
            b[11] = (byte)_intervalTestMessage;//тестовый интервал отправки сообщений
            b[12] = (byte)_periodRepeatMessage;//период повторной отправки
            // Each cast keeps only the low byte, so interval values above 255 wrap.
            b[13] = (byte)_intervalCheckCSDSim1; //интервал проверки CSD канала Sim1 мс.
            b[14] = (byte)_intervalCheckCSDGPRSSim2;  //интервал проверки GPRS канала Sim 2
            b[15] = (byte)_intervalQueryBalansSim1;  //интервал опроса сим карты на остаток баланса у оператора
            b[16] = (byte)_intervalQueryBalansSim2;

            // The gateway precedes the mask here, matching the order the decoders read.
            Array.Copy(_IPAddressLAN, 0, b, 20, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(_gateway, 0, b, 24, 4);
            Array.Copy(_maskNet, 0, b, 28, 4);
            // Only the low two bytes of _UDPPortLocal are sent.
            Array.Copy(BitConverter.GetBytes(_UDPPortLocal), 0, b, 32, 2);

            b[34] = (byte)_intervalMessEthWiFi;//1е Период отправки сообщения в интерфейc LAN
            b[35] = (byte)_intervalRepeatMessEthWiFi;//2е Период отправки сообщения в интерфейc WiFi


            int I;
            I = 36;
            // APN, user name and password are written as a group, or as three empty fields when
            // the APN is empty. This lets the decoder's fixed four-byte skip line up.
            if (!string.IsNullOrEmpty(_accessPointName1))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName1, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM1, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM1, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName2))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName2, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM2, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM2, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            // The USSD text is written only when both it and the matching APN are set.
            if (!string.IsNullOrEmpty(_accessPointName1) && !string.IsNullOrEmpty(_USSDQueryBalansSim1))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim1, I);//USSDQueryBalansSIM1
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }
            if (!string.IsNullOrEmpty(_accessPointName2) && !string.IsNullOrEmpty(_USSDQueryBalansSim2))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim2, I);//USSDQueryBalansSIM2
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //пароль и имя доступа для WiFi
            if (!string.IsNullOrEmpty(_accessPointNameWiFi))
            {
                I = Func.WriteTextToArrayA(b, _accessPointNameWiFi, I);
                I = Func.WriteTextToArrayA(b, _passPointNameWiFi, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //телефоны и адреса, для которых есть правила
            int j = 0;
            // Address slots: only phones whose _indexPhone equals some rule's _kodPhone get a
            // slot, and j counts the slots written.
            foreach (itemPhone ip in pribor._arrPhonePCN)
            {
                List<ruleDial> rules = pribor._arrRuleDial.FindAll(rr => rr._kodPhone == ip._indexPhone);
                if (rules != null && rules.Count != 0)
                {
                    // A dot anywhere in the number selects the IP path, so host names containing
                    // dots go there too. Other entries are written as plain text for CSD.
                    switch (ip._nummPhone.IndexOf(".") == -1 ? typeInterficeModem.GSM : typeInterficeModem.IP)
                    {
                        case typeInterficeModem.GSM:  //по CSD
                            I = Func.WriteTextToArrayA(b, ip._nummPhone, I);
                            break;
                        case typeInterficeModem.IP:  //по GPRS
                            if (Func.IsIPAddress(ip._nummPhone))
                            {
                                if (Func.IPStringSeparate(ip._nummPhone, out convert))
                                {
                                    // Tag 6 and four address bytes, then the port below: seven
                                    // bytes in all, which the decoders' tag-6 branch reads back.
                                    b[I] = 6;
                                    I = I + 1;
                                    Array.Copy(convert, 0, b, I, convert.Length);
                                    I = I + 4;
                                }
                            }
                            else
                            {
                                // A host-name slot starts with a length byte equal to the text
                                // length plus 2, followed by the text as written by
                                // WriteTextToArrayA.
                                b[I] = (byte)(ip._nummPhone.Length + 2);
                                I = I + 1;
                                I = Func.WriteTextToArrayA(b, ip._nummPhone.ToString(), I);
                            }
                            // Every GPRS slot gets the same port, _UDPPortRemout, as two bytes
                            // with the low byte first.
                            int RP = _UDPPortRemout;
                            Array.Copy(BitConverter.GetBytes(RP), 0, b, I, 2);
                            I = I + 2;
                            break;
                    }
                    j++;
                }
            }

            // Unused slots up to six are filled with 1,0, so the decoders' fixed loop of six slots
            // finds them.
            if (j < 6)
            {
                for (int jj = j; jj < 6; jj++)
                {
                    b[I] = 0x1;
                    b[I + 1] = 0x0;
                    I = I + 2;
                }
            }

            writeLogFile.write("Количество правил" + pribor._arrRuleDial.Count, true);
            // The rule count is the size of the whole rule list; it is logged before being
            // written.
            b[I] = (byte)pribor._arrRuleDial.Count;//количество правил
            I++;

            foreach (ruleDial rd in pribor._arrRuleDial)
            {
                // The phone index is the phone's position in _arrPhonePCN, found by number. A rule
                // whose number is not in the list writes no bytes.
                int indx = pribor._arrPhonePCN.FindIndex(ip => ip._nummPhone == rd._nummPhone);
                if (indx != -1)    //Проверка на то есть ли направление телефона
                {
                    writeLogFile.write(indx.ToString() + "  " + rd._typeInterfice + "  " + rd._timeSet.ToString(), true);
                    b[I] = (byte)(indx);
                    b[I + 1] = (byte)rd._typeInterfice;
                    // The time goes through ToString and Convert.ToInt32, then is truncated to a
                    // byte.
                    b[I + 2] = (byte)Convert.ToInt32(rd._timeSet.ToString());
                    I = I + 3;
                }
            }

            // The SIM numbers come from the device's first modem entry, not from this object's
            // fields.
            I = Func.WriteTextToArrayA(b, pribor._arrModem[0]._nummSim1, I);
            I = Func.WriteTextToArrayA(b, pribor._arrModem[0]._nummSim2, I);

            byte[] data = new byte[I];
            Array.Copy(b, 0, data, 0, I);

            return data;
        }

        /// <summary>
        /// Перевод основных свойств контроллера в массив byte для команды группы «Комм» (с БД)
        /// </summary>
        public virtual byte[] arrByteInPriborKommGE(Pribor pribor)
        {
            // Writes the same header and text fields as the no-database encoder; the address slots
            // and rules come from the КАНАЛЫ_МОДЕМА links of this device's modem.
            byte[] convert = new byte[4];
            int resQuery;
            byte[] b = new byte[425];
            b[0] = 0x01;
            b[1] = 0x00;
            if (_identifKomm == 0 && _identParol == 0)
            {
                pribor.generateIdentifGSM(this, 1);
            }

            Array.Copy(BitConverter.GetBytes(_identifKomm), 0, b, 0x2, 2);//идентификатор
            Array.Copy(BitConverter.GetBytes(_identParol), 0, b, 0x4, 2);//пароль

            b[6] = 0x0;//сетевой адрес - идентификатор

            //особенность, что нужно еще найти код модема чтоб потом по нему искать правила на явные комманды запроса баланса
            DataView ds = Func.SelectDb(DBConnectionManager.connIntegr, @"select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА  = " + pribor._idPribor.ToString() + " and НОМЕР_МОДЕМА = 1");
            // ds[0] requires a modem number 1 for this device. Its code is stored in
            // pribor._kodModema and drives every later query here.
            pribor._kodModema = Convert.ToInt32(ds[0][0]);
            int pages = Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT Page FROM МОДЕМ WHERE КОД_МОДЕМА=" + pribor._kodModema, out resQuery);
            // Byte 8 is 0x00 when the modem's Page value is 0 and 0xFF otherwise, instead of the
            // fixed 1 used without the database.
            b[8] = (byte)((pages == 0) ? 0x00 : 0xFF);

            b[9] = (byte)_countSIM;
            b[10] = (byte)(_timeSwitchSIM > 0x7F ? _timeSwitchSIM / 60 | 0x80 : _timeSwitchSIM);//больше 127 - в минутах
            b[11] = (byte)_intervalTestMessage;//тестовый интервал отправки сообщений
            b[12] = (byte)_periodRepeatMessage;//период повторной отправки
            b[13] = (byte)_intervalCheckCSDSim1; //интервал проверки CSD канала Sim1 мс.
            b[14] = (byte)_intervalCheckCSDGPRSSim2;  //интервал проверки GPRS канала Sim 2
            b[15] = (byte)_intervalQueryBalansSim1;  //интервал опроса сим карты на остаток баланса у оператора
            b[16] = (byte)_intervalQueryBalansSim2;

            Array.Copy(_IPAddressLAN, 0, b, 20, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(_gateway, 0, b, 24, 4);
            Array.Copy(_maskNet, 0, b, 28, 4);
            Array.Copy(BitConverter.GetBytes(_UDPPortLocal), 0, b, 32, 2);

            b[34] = (byte)_intervalMessEthWiFi;//1е Период отправки сообщения в интерфейc LAN
            b[35] = (byte)_intervalRepeatMessEthWiFi;//2е Период отправки сообщения в интерфейc WiFi


            int I;
            I = 36;
            if (!string.IsNullOrEmpty(_accessPointName1))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName1, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM1, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM1, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName2))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName2, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM2, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM2, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName1) && !string.IsNullOrEmpty(_USSDQueryBalansSim1))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim1, I);//USSDQueryBalansSIM1
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }
            if (!string.IsNullOrEmpty(_accessPointName2) && !string.IsNullOrEmpty(_USSDQueryBalansSim2))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim2, I);//USSDQueryBalansSIM2
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //пароль и имя доступа для WiFi
            if (!string.IsNullOrEmpty(_accessPointNameWiFi))
            {
                I = Func.WriteTextToArrayA(b, _accessPointNameWiFi, I);
                I = Func.WriteTextToArrayA(b, _passPointNameWiFi, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }


            //Запись телефонов в порядке приоритета правил
            int j = 0;
            // drs lists the receiving channels linked to this modem's channels, in rule priority
            // order. Its row order fixes the slot order, and so the phone indexes that the rules
            // refer to.
            DataView drs = Func.SelectDb(DBConnectionManager.connIntegr, " SELECT КАНАЛ.ТЕЛЕФОН as ph, КАНАЛ.КОД_ТИПА_КАНАЛА, КАНАЛ.КОД_КАНАЛА, МОДЕМ.RemotePort, МОДЕМ.КОД_ГОРОДА " +
                " FROM (КАНАЛЫ_МОДЕМА LEFT JOIN КАНАЛ ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=КАНАЛ.КОД_КАНАЛА) left join МОДЕМ on КАНАЛ.КОД_МОДЕМА=МОДЕМ.КОД_МОДЕМА " +
                " WHERE КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА IN(SELECT КОД_КАНАЛА FROM КАНАЛ WHERE КОД_МОДЕМА = " + pribor._kodModema.ToString() +
                ") ORDER BY КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");


            foreach (DataRowView dr in drs)
            {
                switch (Convert.ToInt32(dr["КОД_ТИПА_КАНАЛА"]))
                {
                    case 0x2:  //по CSD
                        string sCode;
                        int resDB;
                        // A CSD number gets '+' and the country prefix of the receiving modem's
                        // city. If that query fails or returns an empty string,
                        // Func.getDBStateDefault supplies the prefix.
                        sCode = Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ПРЕФИКС_СТРАНЫ from ГОРОД where КОД_ГОРОДА=" + dr["КОД_ГОРОДА"].ToString(), out resDB);
                        if (resDB != 0 || sCode.Length == 0)
                        {
                            sCode = Func.getDBStateDefault().ToString();
                        }
                        // Example: with prefix 7 and ТЕЛЕФОН 1234567890, the slot text is
                        // "+71234567890".
                        I = Func.WriteTextToArrayA(b, @"+" + sCode + dr["ph"].ToString(), I);
                        break;
                    case 0x3:  //по GPRS
                        // A GPRS channel holds either a dotted IP address, written as a tag 6
                        // slot, or a host name (length + 2, then the text); both are followed by
                        // _UDPPortRemout.
                        if (Func.IsIPAddress(dr["ph"].ToString()))
                        {
                            if (Func.IPStringSeparate(dr["ph"].ToString(), out convert))
                            {
                                b[I] = 6;
                                I = I + 1;
                                Array.Copy(convert, 0, b, I, 4);
                                I = I + 4;
                            }
                        }
                        else
                        {
                            b[I] = (byte)(dr["ph"].ToString().Length + 2);
                            I = I + 1;
                            I = Func.WriteTextToArrayA(b, dr["ph"].ToString(), I);
                        }
                        int RP = _UDPPortRemout;
                        Array.Copy(BitConverter.GetBytes(RP), 0, b, I, 2);
                        I = I + 2;
                        break;
                }
                j++;
            }

            // Padding to six slots, as in the no-database encoder.
            if (j < 6)
            {
                for (int jj = j; jj < 6; jj++)
                {
                    b[I] = 0x1;
                    b[I + 1] = 0x0;
                    I = I + 2;
                }
            }

            // dss holds one row per link from this modem's channels, in the same priority order.
            // PTel is the receiving phone used to find the slot index.
            DataView dss = Func.SelectDb(DBConnectionManager.connIntegr, " SELECT DC.ТЕЛЕФОН as DTel, DC.КОД_ТИПА_КАНАЛА as DType, DC.КОД_КАНАЛА as DID, DC.НОМЕР as DNum, PC.ТЕЛЕФОН as PTel, PC.КОД_ТИПА_КАНАЛА as PType, PC.КОД_КАНАЛА as PID, КАНАЛЫ_МОДЕМА.ВРЕМЯ, КАНАЛЫ_МОДЕМА.ProtocolType as interface " +
                " FROM (КАНАЛЫ_МОДЕМА INNER JOIN КАНАЛ as PC ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=PC.КОД_КАНАЛА) INNER JOIN КАНАЛ as DC ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА=DC.КОД_КАНАЛА " +
                " WHERE DC.КОД_МОДЕМА = " + pribor._kodModema.ToString() + " ORDER BY КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");
            writeLogFile.write("Количество правил" + dss.Count.ToString(), true);

            // The count byte is the number of link rows.
            b[I] = (dss != null ? (byte)dss.Count : (byte)0);//количество правил
            I++;

            foreach (DataRowView dr in dss)
            {
                // The receiving phones are gathered from drs in row order. DataRow column lookup
                // ignores case, so "Ph" finds the "ph" alias.
                List<string> Dphones = drs.Table.Rows.Cast<DataRow>().Select(x => x["Ph"].ToString()).ToList();
                // Example: if drs lists a CSD phone and then an IP address, and this rule's PTel
                // equals that address, the index byte is 1.
                int indx = Dphones.IndexOf(dr["PTel"].ToString());
                if (indx != -1)    //Проверка на то есть ли направление телефона
                {
                    writeLogFile.write(indx.ToString() + "  " + dr["interface"].ToString() + "  " + dr["ВРЕМЯ"].ToString(), true);
                    b[I] = (byte)(indx);
                    // The interface comes from ProtocolType and the time from ВРЕМЯ, each cast to
                    // one byte.
                    b[I + 1] = (byte)Convert.ToInt32(dr["interface"]);
                    b[I + 2] = (byte)Convert.ToInt32(dr["ВРЕМЯ"].ToString());
                    I = I + 3;
                }
            }

            // The own SIM numbers are the ТЕЛЕФОН values of this modem's CSD channels number 1 and
            // 2.
            I = Func.WriteTextToArrayA(b, Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА=2 and НОМЕР=1 and КОД_МОДЕМА=" + pribor._kodModema.ToString(), out resQuery), I);
            I = Func.WriteTextToArrayA(b, Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА=2 and НОМЕР=2 and КОД_МОДЕМА=" + pribor._kodModema.ToString(), out resQuery), I);

            byte[] data = new byte[I];
            Array.Copy(b, 0, data, 0, I);

            return data;
        }

        /// <summary>
        /// Перевод основных свойств контроллера в массив byte для команды группы «Комм» второй версии протокола (с БД)
        /// </summary>
        public virtual byte[] arrByteInPriborKommGE2(Pribor pribor)
        {
            byte[] convert = new byte[4];
            int pages;
            int resQuery;
            byte[] b = new byte[425];
            b[0] = 0x01;
            // 0xFA in byte 1 marks version 2.
            b[1] = 0xFA;

            if (_identifKomm == 0 && _identParol == 0)
            {
                pribor.generateIdentifGSM(this, 1);
            }

            Array.Copy(BitConverter.GetBytes(_identifKomm), 0, b, 0x2, 2);//идентификатор
            Array.Copy(BitConverter.GetBytes(_identParol), 0, b, 0x4, 2);//пароль

            b[6] = 0x0;//сетевой адрес - идентификатор

            DataView ds = Func.SelectDb(DBConnectionManager.connIntegr, @"select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА  = " + pribor._idPribor.ToString() + " and НОМЕР_МОДЕМА = 1");
            pribor._kodModema = Convert.ToInt32(ds[0][0]);

            //особенность, что нужно еще найти код модема чтоб потом по нему искать правила на явные комманды запроса баланса
            pages = Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT Page FROM МОДЕМ WHERE КОД_МОДЕМА=" + pribor._kodModema, out resQuery);
            b[8] = (byte)((pages == 0) ? 0x00 : 0xFF);

            b[9] = (byte)_countSIM;
            b[10] = (byte)(_timeSwitchSIM > 0x7F ? _timeSwitchSIM / 60 | 0x80 : _timeSwitchSIM);//больше 127 - в минутах
            b[11] = (byte)_intervalTestMessage;//тестовый интервал отправки сообщений
            b[12] = (byte)_periodRepeatMessage;//период повторной отправки
            b[13] = (byte)_intervalCheckCSDSim1; //интервал проверки CSD канала Sim1 мс.
            b[14] = (byte)_intervalCheckCSDGPRSSim2;  //интервал проверки GPRS канала Sim 2
            b[15] = (byte)_intervalQueryBalansSim1;  //интервал опроса сим карты на остаток баланса у оператора
            b[16] = (byte)_intervalQueryBalansSim2;

            Array.Copy(_IPAddressLAN, 0, b, 20, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(_gateway, 0, b, 24, 4);
            Array.Copy(_maskNet, 0, b, 28, 4);
            Array.Copy(BitConverter.GetBytes(_UDPPortLocal), 0, b, 32, 2);

            b[34] = (byte)_intervalMessEthWiFi;//1е Период отправки сообщения в интерфейc LAN
            b[35] = (byte)_intervalRepeatMessEthWiFi;//2е Период отправки сообщения в интерфейc WiFi
            // Version 2 adds the Wi-Fi IP, gateway, mask and port at bytes 36..49, in the same
            // order as the LAN block.
            Array.Copy(_IPAddressWifi, 0, b, 36, 4);//ip адрес, маска и шлюз для второго канала(для wifi)
            Array.Copy(_gatewayWifi, 0, b, 40, 4);
            Array.Copy(_maskNetWifi, 0, b, 44, 4);
            Array.Copy(BitConverter.GetBytes(_UDPPortWifi), 0, b, 48, 2);


            int I;
            // The text fields start after the Wi-Fi block.
            I = 50;
            if (!string.IsNullOrEmpty(_accessPointName1))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName1, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM1, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM1, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName2))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName2, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM2, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM2, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName1) && !string.IsNullOrEmpty(_USSDQueryBalansSim1))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim1, I);//USSDQueryBalansSIM1
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }
            if (!string.IsNullOrEmpty(_accessPointName2) && !string.IsNullOrEmpty(_USSDQueryBalansSim2))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim2, I);//USSDQueryBalansSIM2
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //пароль и имя доступа для WiFi
            if (!string.IsNullOrEmpty(_accessPointNameWiFi))
            {
                I = Func.WriteTextToArrayA(b, _accessPointNameWiFi, I);
                I = Func.WriteTextToArrayA(b, _passPointNameWiFi, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            int j = 0;
            // Slots and rules are built the same way as in the version 1 database encoder.
            DataView drs = Func.SelectDb(DBConnectionManager.connIntegr, " SELECT КАНАЛ.ТЕЛЕФОН as ph, КАНАЛ.КОД_ТИПА_КАНАЛА, КАНАЛ.КОД_КАНАЛА, МОДЕМ.RemotePort, МОДЕМ.КОД_ГОРОДА " +
                " FROM (КАНАЛЫ_МОДЕМА LEFT JOIN КАНАЛ ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=КАНАЛ.КОД_КАНАЛА) left join МОДЕМ on КАНАЛ.КОД_МОДЕМА=МОДЕМ.КОД_МОДЕМА " +
                " WHERE КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА IN(SELECT КОД_КАНАЛА FROM КАНАЛ WHERE КОД_МОДЕМА = " + pribor._kodModema.ToString() +
                ") ORDER BY КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");

            foreach (DataRowView dr in drs)
            {
                switch (Convert.ToInt32(dr["КОД_ТИПА_КАНАЛА"]))
                {
                    case 0x2:  //по CSD
                        string sCode;
                        int resDB;
                        sCode = Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ПРЕФИКС_СТРАНЫ from ГОРОД where КОД_ГОРОДА=" + dr["КОД_ГОРОДА"].ToString(), out resDB);
                        if (resDB != 0 || sCode.Length == 0)
                        {
                            sCode = Func.getDBStateDefault().ToString();
                        }
                        I = Func.WriteTextToArrayA(b, @"+" + sCode + dr["ph"].ToString(), I);
                        break;
                    case 0x3:  //по GPRS
                        if (Func.IsIPAddress(dr["ph"].ToString()))
                        {
                            if (Func.IPStringSeparate(dr["ph"].ToString(), out convert))
                            {
                                b[I] = 6;
                                I = I + 1;
                                Array.Copy(convert, 0, b, I, 4);
                                I = I + 4;
                            }
                        }
                        else
                        {
                            b[I] = (byte)(dr["ph"].ToString().Length + 2);
                            I = I + 1;
                            I = Func.WriteTextToArrayA(b, dr["ph"].ToString(), I);

                        }
                        int RP = _UDPPortRemout;
                        Array.Copy(BitConverter.GetBytes(RP), 0, b, I, 2);
                        I = I + 2;
                        break;
                }
                j++;
            }

            if (j < 6)
            {
                for (int jj = j; jj < 6; jj++)
                {
                    b[I] = 0x1;
                    b[I + 1] = 0x0;
                    I = I + 2;
                }
            }

            DataView dss = Func.SelectDb(DBConnectionManager.connIntegr, " SELECT DC.ТЕЛЕФОН as DTel, DC.КОД_ТИПА_КАНАЛА as DType, DC.КОД_КАНАЛА as DID, DC.НОМЕР as DNum, PC.ТЕЛЕФОН as PTel, PC.КОД_ТИПА_КАНАЛА as PType, PC.КОД_КАНАЛА as PID, КАНАЛЫ_МОДЕМА.ВРЕМЯ, КАНАЛЫ_МОДЕМА.ProtocolType as interface " +
                " FROM (КАНАЛЫ_МОДЕМА INNER JOIN КАНАЛ as PC ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=PC.КОД_КАНАЛА) INNER JOIN КАНАЛ as DC ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА=DC.КОД_КАНАЛА " +
                " WHERE DC.КОД_МОДЕМА = " + pribor._kodModema.ToString() + " ORDER BY КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");
            writeLogFile.write("Количество правил" + dss.Count.ToString(), true);

            b[I] = (dss != null ? (byte)dss.Count : (byte)0);//количество правил
            I++;

            foreach (DataRowView dr in dss)
            {
                List<string> Dphones = drs.Table.Rows.Cast<DataRow>().Select(x => x["Ph"].ToString()).ToList();
                int indx = Dphones.IndexOf(dr["PTel"].ToString());
                if (indx != -1)    //Проверка на то есть ли направление телефона
                {
                    writeLogFile.write(indx.ToString() + "  " + dr["interface"].ToString() + "  " + dr["ВРЕМЯ"].ToString(), true);
                    b[I] = (byte)(indx);
                    b[I + 1] = (byte)Convert.ToInt32(dr["interface"]);
                    b[I + 2] = (byte)Convert.ToInt32(dr["ВРЕМЯ"].ToString());
                    I = I + 3;
                }
            }


            I = Func.WriteTextToArrayA(b, Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА=2 and НОМЕР=1 and КОД_МОДЕМА=" + pribor._kodModema.ToString(), out resQuery), I);
            I = Func.WriteTextToArrayA(b, Func.SelectDbString(DBConnectionManager.connIntegr, @"Select ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА=2 and НОМЕР=2 and КОД_МОДЕМА=" + pribor._kodModema.ToString(), out resQuery), I);

            // The own Wi-Fi password closes the version 2 packet, after the SIM numbers.
            I = Func.WriteTextToArrayA(b, this._passOwnPointNameWiFi, I);

            byte[] data = new byte[I];
            Array.Copy(b, 0, data, 0, I);
            return data;

        }

        /// <summary>
        /// Преобразование массива байтов в свойства модема второй версии протокола (без БД)
        /// </summary>
        public virtual void arrPriborInByteKommGENoDB2(Pribor pribor, byte[] b)
        {
            // Version 2 without the database. The header, Wi-Fi block, text fields, slots and
            // rules are read as in the other decoders, and each address keeps its port on its
            // phone entry.
            _countSIM = (int)b[9];
            _timeSwitchSIM = (int)((b[10]) & 0x7F) * ((b[10] > 0x7F) ? 60 : 1);//переключение в минутах
            _intervalTestMessage = (int)b[11];//тестовый интервал отправки сообщений - (срок проверки наличия соединения)
            _periodRepeatMessage = (int)b[12];//период повторной отправки
            _isKanals = 0;
            _intervalCheckCSDSim1 = (int)b[13]; //интервал проверки CSD канала Sim1 мс.
            _intervalCheckCSDGPRSSim2 = (int)b[14];
            _intervalQueryBalansSim1 = (int)b[15];  //интервал опроса сим карты на остаток баланса у оператора
            _intervalQueryBalansSim2 = (int)b[16];

            _isKanals = _GPRSSIM1 + 1;

            Array.Copy(b, 20, _IPAddressLAN, 0, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(b, 20, _IPAddressWAN, 0, 4);//ip адрес , маска и шлюз в WAN
            Array.Copy(b, 24, _gateway, 0, 4);
            Array.Copy(b, 28, _maskNet, 0, 4);
            byte[] convErL = new byte[4] { b[32], b[33], 0x0, 0x0 };
            _UDPPort = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _UDPPortLocal = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _intervalMessEthWiFi = (int)b[34];
            _intervalRepeatMessEthWiFi = (int)b[35];

            Array.Copy(b, 36, _IPAddressWifi, 0, 4);//ip адрес, маска и шлюз для второго канала(для wifi)
            Array.Copy(b, 40, _gatewayWifi, 0, 4);
            Array.Copy(b, 44, _maskNetWifi, 0, 4);
            convErL = new byte[4] { b[48], b[49], 0x0, 0x0 };
            _UDPPortWifi = BitConverter.ToInt32(convErL, 0);


            int I;
            I = 50;
            string znach;
            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM1)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 0.0));
                _accessPointName1 = znach;
                _userNameSIM1 = Func.getTextVarLen(b, ref I);
                _passwordSIM1 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM2)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 1.0));
                _accessPointName2 = znach;
                _userNameSIM2 = Func.getTextVarLen(b, ref I);
                _passwordSIM2 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            _USSDQueryBalansSim1 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM1
            _USSDQueryBalansSim2 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM2


            //пароль и имя доступа для WiFi
            znach = Func.getTextVarLen(b, ref I);
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 2.0));
                _accessPointNameWiFi = znach;
                _passPointNameWiFi = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 2;
            }

            int count = 0;
            string s_ph = "";
            if (pribor._arrPhonePCN != null)
            {
                pribor._arrPhonePCN.Clear();
            }
            for (int i = 0; i < 6; i++)
            {
                s_ph = "";
                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                } // иначе если начинается с + то телефон
                else if (Convert.ToChar(b[I + 1]) == '+')//если телефон обычный
                {
                    for (count = 1; count <= b[I]; count++)
                        if (b[I + count] != 0) s_ph = s_ph + Convert.ToChar(b[I + count]);
                    s_ph = "+" + s_ph.Trim().Remove(0, s_ph.Length - 10);
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, 0, ""));

                    I = I + count;
                }
                else if (b[I] == 6) // если ip адрес тут 6 в начале
                {
                    s_ph += b[I + 1].ToString() + "." + b[I + 2].ToString() + "." + b[I + 3].ToString() + "." + b[I + 4].ToString();
                    byte[] convT = new byte[4] { b[I + 5], b[I + 6], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + 5), ""));

                    I = I + 7;
                }
                else // если тут и далее не в + то это ip без 6 вначале
                {
                    count = 0;
                    // Host slots written by arrByteInPriborKommGENoDb2 have length = text + 3.
                    // With length byte 10, the loop reads seven characters, and the port lies at I
                    // + 9 and I + 10.
                    for (count = 1; count < b[I] - 2; count++)
                        s_ph = s_ph + Convert.ToChar(b[I + count]);
                    byte[] convT = new byte[4] { b[I + count + 1], b[I + count + 2], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    // Unlike the database decoder's version 1 path, the host's port is stored on
                    // the phone entry.
                    pribor._arrPhonePCN.Add(new itemPhone(pribor._arrPhonePCN.Count, pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + count + 1), ""));

                    I = I + count + 3;
                }
            }


            int kol_rule = b[I];
            I++;
            pribor._arrRuleDial.Clear();
            if (kol_rule > 6) //если получено неверно количество телефонов
            {
                return; //то выходим
            }
            for (int i = 0; i < kol_rule; i++)//то посчитать правила
            {

                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                }
                else
                {
                    if (pribor._arrPhonePCN.Count > i)
                    {
                        pribor._arrRuleDial.Add(new ruleDial(pribor._arrPhonePCN[i]._nummPhone, (int)b[I], (int)b[I + 1], (int)b[I + 2], pribor._arrPhonePCN[i]._kodPhone, 0, "", pribor._arrPhonePCN[i]._nummPhone));
                    }
                    I = I + 3;
                }
            }

            _nummSim1 = Func.getTextVarLen(b, ref I); //номер sim карты первой в модеме
            _nummSim2 = Func.getTextVarLen(b, ref I);
            // Version 2 ends with the own Wi-Fi password.
            _passOwnPointNameWiFi = Func.getTextVarLen(b, ref I);
        }

        /// <summary>
        /// Перевод основных свойств контроллера в массив byte для команды группы «Комм» второй версии протокола (без БД)
        /// </summary>
        public virtual byte[] arrByteInPriborKommGENoDb2(Pribor pribor)
        {
            // Same as the version 1 no-database encoder, except for the 0xFA marker, the Wi-Fi
            // block, the host-name slot format, per-address ports and the closing Wi-Fi password.
            byte[] convert = new byte[4];
            byte[] b = new byte[425];
            b[0] = 0x01;
            b[1] = 0xFA;
            if (_identifKomm == 0 && _identParol == 0)
            {
                pribor.generateIdentifGSM(this, 1);
            }



            Array.Copy(BitConverter.GetBytes(_identifKomm), 0, b, 0x2, 2);//идентификатор
            Array.Copy(BitConverter.GetBytes(_identParol), 0, b, 0x4, 2);//пароль

            b[6] = 0x0;//сетевой адрес - идентификатор

            b[8] = 1;//тип подключения к срвереру услуг 1-по дозвону, 0-непрерывное

            b[9] = (byte)_countSIM;
            b[10] = (byte)(_timeSwitchSIM > 0x7F ? _timeSwitchSIM / 60 | 0x80 : _timeSwitchSIM);//больше 127 - в минутах
            b[11] = (byte)_intervalTestMessage;//тестовый интервал отправки сообщений
            b[12] = (byte)_periodRepeatMessage;//период повторной отправки
            b[13] = (byte)_intervalCheckCSDSim1; //интервал проверки CSD канала Sim1 мс.
            b[14] = (byte)_intervalCheckCSDGPRSSim2;  //интервал проверки GPRS канала Sim 2
            b[15] = (byte)_intervalQueryBalansSim1;  //интервал опроса сим карты на остаток баланса у оператора
            b[16] = (byte)_intervalQueryBalansSim2;

            Array.Copy(_IPAddressLAN, 0, b, 20, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(_gateway, 0, b, 24, 4);
            Array.Copy(_maskNet, 0, b, 28, 4);
            Array.Copy(BitConverter.GetBytes(_UDPPortLocal), 0, b, 32, 2);

            b[34] = (byte)_intervalMessEthWiFi;//1е Период отправки сообщения в интерфейc LAN
            b[35] = (byte)_intervalRepeatMessEthWiFi;//2е Период отправки сообщения в интерфейc WiFi

            // The Wi-Fi block at 36..49 is read back only by the version 2 decoders.
            Array.Copy(_IPAddressWifi, 0, b, 36, 4);//ip адрес, маска и шлюз для второго канала(для wifi)
            Array.Copy(_gatewayWifi, 0, b, 40, 4);
            Array.Copy(_maskNetWifi, 0, b, 44, 4);
            Array.Copy(BitConverter.GetBytes(_UDPPortWifi), 0, b, 48, 2);

            int I;
            I = 50;
            if (!string.IsNullOrEmpty(_accessPointName1))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName1, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM1, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM1, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName2))
            {
                I = Func.WriteTextToArrayA(b, _accessPointName2, I);
                I = Func.WriteTextToArrayA(b, _userNameSIM2, I);
                I = Func.WriteTextToArrayA(b, _passwordSIM2, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            if (!string.IsNullOrEmpty(_accessPointName1) && !string.IsNullOrEmpty(_USSDQueryBalansSim1))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim1, I);//USSDQueryBalansSIM1
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }
            if (!string.IsNullOrEmpty(_accessPointName2) && !string.IsNullOrEmpty(_USSDQueryBalansSim2))
            {
                I = Func.WriteTextToArrayA(b, _USSDQueryBalansSim2, I);//USSDQueryBalansSIM2
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //пароль и имя доступа для WiFi
            if (!string.IsNullOrEmpty(_accessPointNameWiFi))
            {
                I = Func.WriteTextToArrayA(b, _accessPointNameWiFi, I);
                I = Func.WriteTextToArrayA(b, _passPointNameWiFi, I);
            }
            else
            {
                I = Func.WriteTextToArrayA(b, "", I);
                I = Func.WriteTextToArrayA(b, "", I);
            }

            //телефоны и адреса, для которых есть правила
            int j = 0;
            foreach (itemPhone ip in pribor._arrPhonePCN)
            {
                List<ruleDial> rules = pribor._arrRuleDial.FindAll(rr => rr._kodPhone == ip._indexPhone);
                if (rules != null && rules.Count != 0)
                {
                    switch (ip._nummPhone.IndexOf(".") == -1 ? typeInterficeModem.GSM : typeInterficeModem.IP)
                    {
                        case typeInterficeModem.GSM:  //по CSD
                            I = Func.WriteTextToArrayA(b, ip._nummPhone, I);
                            break;
                        case typeInterficeModem.IP:  //по GPRS
                            if (Func.IsIPAddress(ip._nummPhone))
                            {
                                if (Func.IPStringSeparate(ip._nummPhone, out convert))
                                {
                                    b[I] = 6;
                                    I = I + 1;
                                    Array.Copy(convert, 0, b, I, convert.Length);
                                    I = I + 4;
                                }
                            }
                            else
                            {
                                // The host-name slot is built byte by byte: length = text + 3, the
                                // characters, a zero terminator, then the port. Example: "host.ru"
                                // gives 10, seven characters at I+1..I+7, 0 at I+8 and the port at
                                // I+9..I+10, eleven bytes in all.
                                b[I] = (byte)(ip._nummPhone.Length + 3);
                                for (int p = 0; p < ip._nummPhone.Length; p++)
                                {
                                    I = I + 1;
                                    // Each char is cast to a byte, so only characters below 256
                                    // keep their value.
                                    b[I] = (byte)Convert.ToInt32(ip._nummPhone[p]);
                                }
                                I = I + 1;
                                b[I] = 0;
                                I = I + 1;
                            }
                            // Each address carries its own port from its phone entry, whereas
                            // version 1 writes _UDPPortRemout for every address.
                            int RP = ip._port;
                            Array.Copy(BitConverter.GetBytes(RP), 0, b, I, 2);
                            I = I + 2;
                            break;
                    }
                    j++;
                }
            }

            if (j < 6)
            {
                for (int jj = j; jj < 6; jj++)
                {
                    b[I] = 0x1;
                    b[I + 1] = 0x0;
                    I = I + 2;
                }
            }

            writeLogFile.write("Количество правил" + pribor._arrRuleDial.Count, true);
            b[I] = (byte)pribor._arrRuleDial.Count;//количество правил
            I++;

            foreach (ruleDial rd in pribor._arrRuleDial)
            {
                int indx = pribor._arrPhonePCN.FindIndex(ip => ip._nummPhone == rd._nummPhone);
                if (indx != -1)    //Проверка на то есть ли направление телефона
                {
                    writeLogFile.write(indx.ToString() + "  " + rd._typeInterfice + "  " + rd._timeSet.ToString(), true);
                    b[I] = (byte)(indx);
                    b[I + 1] = (byte)rd._typeInterfice;
                    b[I + 2] = (byte)Convert.ToInt32(rd._timeSet.ToString());
                    I = I + 3;
                }
            }

            I = Func.WriteTextToArrayA(b, pribor._arrModem[0]._nummSim1, I);
            I = Func.WriteTextToArrayA(b, pribor._arrModem[0]._nummSim2, I);

            // The own Wi-Fi password is the last field, where the version 2 decoders read it.
            I = Func.WriteTextToArrayA(b, this._passOwnPointNameWiFi, I);

            byte[] data = new byte[I];
            Array.Copy(b, 0, data, 0, I);
            return data;
        }

        /// <summary>
        /// Removes from the device's phone list every phone whose number appears in no dial rule.
        /// Matching is by exact string, so a number stored with and without '+' counts as two
        /// different numbers.
        /// </summary>
        void delUnUsedNumm(Pribor pribor)
        {
            // Removal waits for a second loop because changing a List<T> during foreach makes the
            // enumerator throw InvalidOperationException.
            List<itemPhone> delitems = new List<itemPhone>();
            foreach (itemPhone ip in pribor._arrPhonePCN)
            {
                ruleDial rd = pribor._arrRuleDial.Find(rd1 => rd1._nummPhone == ip._nummPhone);
                if (rd == null)
                {
                    delitems.Add(ip);
                }
            }
            foreach (itemPhone ip in delitems)
            {
                pribor._arrPhonePCN.Remove(ip);
            }
        }

    }

}
