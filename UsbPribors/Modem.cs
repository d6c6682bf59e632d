/*
 * Converts modem settings between object fields and the fixed-layout byte images exchanged with a
 * device, and encodes and decodes the phone numbers of notification channels. Modem is the base
 * class: it handles a 17-byte channel-number block and resolves numbers against the КАНАЛ table,
 * while ModemGSM and ModemIP override the convertToBytes/convertToField pair. ModemGSM uses a
 * 1024-byte image that also carries the Pribor's users, zone names and failure flags. ModemIP uses
 * a 432-byte image of addresses, identifiers and a key loaded from the database. Writers and
 * readers largely mirror each other offset for offset, so an offset changed on one side must
 * change on the other, and several conversions need a working DBConnectionManager.connIntegr
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Net;

namespace UsbPribors
{
    /// <summary>
    /// Base settings shared by the GSM and IP variants; its virtual convertToBytes returns an
    /// all-zero image and convertToField does nothing, and the subclasses replace both with real
    /// layouts.
    /// </summary>
    [Serializable()]
    public class Modem
    {
        #region поля

        int typeModem;
        int countSIMq;

        public int _typeModem { get { return typeModem; } set { typeModem = value; } }
        public int _identParol { get; set; }
        public int _identifKomm { get; set; }
        /// <summary>
        /// Gates ModemGSM.convertToField: device bytes are copied into fields only while this is
        /// true, and the constructor starts it false.
        /// </summary>
        public bool _isRead { get; set; }
        public int _city { get; set; }
        public int _countSIM { get { return countSIMq; } set { countSIMq = value; } }
        public string _nummSim1 { get; set; }
        public string _nummSim2 { get; set; }
        public int _GPRSSIM1 { get; set; }
        public int _GPRSSIM2 { get; set; }
        /// <summary>
        /// ModemIP uses this to choose byte 55 of its image and passes it to
        /// pribor.generateIdentifIP.
        /// </summary>
        public int _numModem { get; set; }

        #endregion

        #region конструкторы

        /// <summary>
        /// Stores the type and leaves _isRead false, so a fresh GSM object ignores convertToField
        /// until a caller marks it as read.
        /// </summary>
        public Modem(int typeModem)
        {
            this.typeModem = typeModem;
            _isRead = false;
        }


        #endregion

        #region методы

        /// <summary>
        /// Преобразование массива байт в структуру modemNumm
        /// </summary>
        public virtual modemNumm convertArrToStructNumm(byte[] b)
        {
            // Decodes a 17-byte block into text, strips W markers, then looks the text up in КАНАЛ
            // to find the channel code and its full stored number.
            string s = "";
            modemNumm mn = new modemNumm();

            // Byte 15 holds the channel id and picks the decoding: 2 means the number is ASCII
            // text, any other value means one byte per digit.
            int idCanal = b[15];
            mn._idCanal = idCanal;
            // Defaults are no matching channel (-1) and state code 1; _idKodCanal is replaced only
            // when a database row matches.
            mn._idKodCanal = -1;
            mn._idKodState = 1;

            int idx;
            // GSM + TLF
            if (idCanal == 2)
            {
                byte[] barr = new byte[15];
                Array.Copy(b, 0, barr, 0, 15);
                // A leading 0xFF or 0x00 marks an empty slot and leaves s empty.
                if (barr[0] != 255 && barr[0] != 0)
                {
                    byte[] barr1 = new byte[15];
                    int count = 0;
                    // Bytes are copied up to the first 0xFF terminator and the buffer is trimmed
                    // to that count, so an unterminated block yields all 15 bytes.
                    for (int i = 0; i < barr.Length; i++)
                    {
                        if (barr[i] == 255)
                        {
                            break;
                        }
                        barr1[i] = barr[i];
                        count++;
                    }
                    Array.Resize(ref barr1, count);
                    s = Func.AsciiArrayToString(barr1);
                }
            }
            else
            {
                if (b[0] != 255 && b[0] != 0)
                {
                    // Each byte becomes its decimal text, with 251 as '+' and 238 as 'W'; e.g. FB
                    // 07 09 00 01 FF gives "+7901".
                    for (int i = 0; i < 15; i++)
                    {
                        if (b[i] == 255)
                            break;

                        if (b[i] == 251)
                        {
                            s += "+";
                        }
                        else if (b[i] == 238)
                        {
                            s += "W";
                        }
                        else
                        {
                            s += b[i].ToString();
                        }
                    }
                }
            }

            // W markers are removed in either case before matching, so they never take part in the
            // database search.
            string ss = s.Replace("w", "").Replace("W", "");

            if (ss != "")
            {
                DataView dv2;
                switch (idCanal)
                {
                    case 2:
                        // For ASCII numbers the first type-3 channel whose ТЕЛЕФОН contains ss as
                        // a substring wins, and later matches are ignored.
                        dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 3");
                        foreach (DataRowView row in dv2)
                        {
                            idx = row["ТЕЛЕФОН"].ToString().IndexOf(ss);
                            if (idx != -1)
                            {
                                mn._idKodCanal = Convert.ToInt32(row["КОД_КАНАЛА"]);
                                mn._numm = row["ТЕЛЕФОН"].ToString();
                                break;
                            }
                        }
                        break;
                    case 255:
                        // With the earlier example "+7901" becomes "901"; text of two characters
                        // or fewer is searched unchanged.
                        if (ss.Length > 2)
                        {
                            ss = ss.Remove(0, 2); //убираем код страны
                        }
                        // Digit-coded numbers are matched against type-2 channels by the same
                        // substring, first-match rule.
                        dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_ТИПА_КАНАЛА = 2");
                        foreach (DataRowView row in dv2)
                        {
                            idx = row["ТЕЛЕФОН"].ToString().IndexOf(ss);
                            if (idx != -1)
                            {
                                mn._idKodCanal = Convert.ToInt32(row["КОД_КАНАЛА"]);
                                mn._numm = row["ТЕЛЕФОН"].ToString();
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

            // Only a resolved number is returned; an empty slot, an unmatched number or a channel
            // id other than 2 or 255 all yield a default modemNumm.
            if (mn.numm != null && mn.numm != "")
            {
                return mn;
            }
            else
            {
                return new modemNumm();
            }
        }

        public virtual byte[] convertStringPhoneToArr(string str)
        {
            // Writes one digit per byte into a fixed 10-byte buffer and leaves 'я' positions at 0;
            // the text may hold only digits or 'я' and at most 10 characters, or byte.Parse or the
            // indexer throws.
            byte[] bb = new byte[10];
            if (str != "")
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != 'я')
                    {
                        bb[i] = byte.Parse(str[i].ToString());
                    }
                }
            }
            return bb;
        }

        public virtual byte[] convertStructToArrNumm(modemNumm mn)
        {
            // Builds the block read by convertArrToStructNumm: bytes 0..14 hold the number, 15 the
            // channel id, 16 is set to 1; other channel ids or missing rows leave all zeros.
            byte[] b = new byte[17];
            switch (mn._idCanal)
            {
                case 2:
                    // The number is the ТЕЛЕФОН of the КАНАЛ row for _idKodCanal, written as ASCII
                    // with a 0xFF terminator right after it.
                    DataView dv3 = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                    if (dv3 != null && dv3.Count != 0)
                    {
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        string s = dv3[0]["ТЕЛЕФОН"].ToString();
                        if (s != "")
                        {
                            byte[] bb = Func.ToAsciiArray(s);
                            Array.Copy(bb, 0, b, 0, bb.Length);
                            b[bb.Length] = 0xff;
                            b[15] = (byte)mn._idCanal;
                            b[16] = 1;
                        }
                    }
                    break;
                case 255:
                    //формат 80XXXXXX
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД, ПРЕФИКС_СТРАНЫ from ГОРОД where КОД_ГОРОДА = " + mn._idKodState);
                    DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where КОД_КАНАЛА = " + mn._idKodCanal);
                    int idx = 0;
                    if (dv != null && dv.Count != 0)
                    {
                        //код страны
                        b[idx] = 0xfb; idx++;
                        b[idx] = (byte)Convert.ToInt32(dv[0]["ПРЕФИКС_СТРАНЫ"]); idx++;
                        
                        if (dv1 != null && dv1.Count != 0)
                        {
                            string s = dv1[0]["ТЕЛЕФОН"].ToString();
                            if (s != "")
                            {
                                for (int i = 0; i < s.Length; i++)
                                {
                                    b[idx] = Convert.ToByte(s[i].ToString());
                                    idx++;
                                }
                            }
                        }
                    }

                    // If the city row is missing, idx is still 0, so the block starts with 0xFF
                    // and reads back as empty.
                    b[idx] = 0xff;
                    b[15] = (byte)mn._idCanal;
                    b[16] = 1;

                    break;
            }
            return b;
        }

        public virtual string convertArrPhoneToString(byte[] b)
        {
            string s = "";
            // Concatenates the decimal text of every byte with no terminator check, e.g. {9,0,1}
            // gives "901"; the result is empty when the first byte is 0 or 0xFF.
            if (b.Length != 0 && b[0] != 0 && b[0] != 255)
            {
                for (int i = 0; i < b.Length; i++)
                {
                    s += b[i].ToString();
                }
            }
            return s;
        }

        //для вида модема "IP адрес" и "GSM + встроенный IP адрес" - из объекта Прибор
        //для вида модема "GSM"  из объекта Модем + доп.настройки из объекта Прибор - флажок Уведомления о запросе
        public virtual byte[] convertToBytes(Pribor pribor)
        {
            return new byte[1024];
        }

        /// <summary>
        /// Does nothing in the base class; only the subclasses decode device bytes.
        /// </summary>
        public virtual void convertToField(Pribor pribor, byte[] b)
        {
        }

        #endregion
    }

    /// <summary>
    /// GSM settings whose image also carries the Pribor's users, zone names and per-user failure
    /// flags, so both conversions take the Pribor and walk pribor._arrUsers and pribor._arrLineIN
    /// in their stored order.
    /// </summary>
    [Serializable()]
    public class ModemGSM : Modem
    {
        #region поля

        public int _numObj { get; set; }
        public string _nameObj { get; set; }
        public string[] _nummPhone { get; set; }
        public string _nummPhoneSMSPcn { get; set; }
        public int _indexModem { get; set; }
        public int _dialNummGTS { get; set; }
        public int _WaitAnswer { get; set; }
        public int _TimeSwitchSIM { get; set; }
        public int _NummObject { get; set; }
        public int _QueryPass { get; set; }
        public int _RemoutControl { get; set; }
        public int _Mikr { get; set; }
        public int _ZaprosGTS { get; set; }
        public byte[] _ZoneDisableGTS { get; set; }
        public byte[] _ZoneRemoutControl { get; set; }
        public byte[] _identif { get; set; }
        public string _NummBalans1 { get; set; }
        public string _NummBalans2 { get; set; }
        public int _LastLimitBalans1 { get; set; } //1..20 минут
        public int _LastLimitBalans2 { get; set; } //1..20 минут
        public int _TopTemperature1 { get; set; }
        public int _TopTemperature2 { get; set; }
        public int _BottomTemperature1 { get; set; }
        public int _BottomTemperature2 { get; set; }
        public int _KontrAfterFailure { get; set; }
        public int _TimeToLive { get; set; }
        public int _nummKeyCrypt { get; set; }
        public bool _isCrypt { get; set; }
        public int _language { get; set; }
        public string _passGen { get; set; }

        #region GPRS

        public string _gprsIp { get; set; }

        public string _gprsPort { get; set; }

        public string _gprsAccessPointName { get; set; }

        public string _gprsUserName { get; set; }

        public string _gprsPassword { get; set; }

        #endregion

        #endregion
        
        #region конструкторы

        /// <summary>
        /// Sets the defaults that convertToBytes writes when nothing else is loaded: one SIM, empty
        /// strings rather than null, seven phone slots, zone-control bytes filled with 0xFF and
        /// temperature limits of 50 and -50.
        /// </summary>
        public ModemGSM(int typeModem) : base(typeModem)
        {
            this._nameObj = "";
            this._countSIM = 1;
            this._TimeToLive = 12;
            this._Mikr = 3;
            this._LastLimitBalans1 = 10;
            this._LastLimitBalans2 = 10;
            this._KontrAfterFailure = 60;
            this._nummPhone = new string[7];
            this._nummSim1 = "";
            this._nummSim2 = "";
            this._NummBalans1 = "";
            this._NummBalans2 = "";

            this._passGen = "";
            this._gprsIp = "";

            this._gprsPort = "";
            this._gprsAccessPointName = "";
            this._gprsUserName = "";
            this._gprsPassword = "";
      
            
            this._identif = new byte[4];
            this._ZoneDisableGTS = new byte[5];
            this._ZoneRemoutControl = new byte[5];
            Func.fillArrayByte(this._ZoneRemoutControl, 0xff);
            this._TopTemperature1 = 50;
            this._BottomTemperature1 = -50;
            this._TopTemperature2 = 50;
            this._BottomTemperature2 = -50;
            this._city = 31;

           

        }

        #endregion

        #region методы
        
        public override byte[] convertToBytes(Pribor pribor)
        {
            // Fills the 1024-byte image: settings at 48..57 and 90..111, balance numbers and
            // object name as 10-byte ASCII fields, failure flags at 114..115, users as 32-byte
            // records from 120 and zone names as 14-byte records from 632.
            byte[] b = new byte[1024];
            //чтение
            b[1] = 00;

            b[48] = (byte)_dialNummGTS;
            b[49] = (byte)_WaitAnswer;
            b[50] = (byte)_countSIM;
            b[51] = (byte)_TimeSwitchSIM;
            b[52] = (byte)_numObj;
            b[53] = (byte)_QueryPass;
            b[55] = (byte)_RemoutControl;
            b[56] = (byte)_Mikr;
            b[57] = (byte)_ZaprosGTS;

            Array.Copy(_ZoneDisableGTS, 0, b, 58, _ZoneDisableGTS.Length);
            Array.Copy(_ZoneRemoutControl, 0, b, 118, _ZoneRemoutControl.Length);

            // "AUTO" is written as an empty balance number, and the field itself is changed to ""
            // as a side effect; convertToField turns an empty number back into "AUTO".
            if (_NummBalans1 == "AUTO")
            {
                _NummBalans1 = "";
            }
            if (_NummBalans2 == "AUTO")
            {
                _NummBalans2 = "";
            }

            byte[] arrNumBalans1 = Func.ToAsciiArray(_NummBalans1);
            // The resize pads with zeros or truncates to exactly 10 bytes, so longer values are
            // cut.
            Array.Resize(ref arrNumBalans1, 10);
            if (_NummBalans1 != "")
            {
                arrNumBalans1.CopyTo(b, 60);
            }
            else
            {
                // An empty value leaves its own field zero and sets byte 0 of the image to 0xFF;
                // the same happens for the second balance number and the object name.
                b[0] = 0xff;
            }

            byte[] arrNumBalans2 = Func.ToAsciiArray(_NummBalans2);
            Array.Resize(ref arrNumBalans2, 10);
            if (_NummBalans2 != "")
            {
                arrNumBalans2.CopyTo(b, 91);
            }
            else
            {
                b[0] = 0xff;
            }

            byte[] arrObj = Func.ToAsciiArray(_nameObj);
            Array.Resize(ref arrObj, 10);
            if (_nameObj != "")
            {
                arrObj.CopyTo(b, 70);
            }
            else
            {
                b[0] = 0xff;
            }

            b[110] = (byte)_LastLimitBalans1;
            b[111] = (byte)_LastLimitBalans2;
            // Limits go through Func.convertTemperatureInByte because they can be negative, and
            // convertToField reverses this with convertByteInTemperature.
            b[103] = Func.convertTemperatureInByte(_TopTemperature1);
            b[107] = Func.convertTemperatureInByte(_TopTemperature2);
            b[102] = Func.convertTemperatureInByte(_BottomTemperature1);
            b[106] = Func.convertTemperatureInByte(_BottomTemperature2);
            b[90] = (byte)_KontrAfterFailure;
            b[101] = (byte)_TimeToLive; //так написано в протоколе

            // GranitNew devices always get 1 at byte 101, overriding _TimeToLive.
            if (pribor is GranitNew)
                b[101] = 1;


            // Packs each user's _FailtGSM as bit i for the i-th user: flags 1,0,1 give 5, stored
            // as 05 00 on a little-endian machine; only two bytes are kept, so only the first 16
            // users are represented.
            int allFailt = 0;
            int i1 = 0;
            foreach (Users user in pribor._arrUsers)
            {
                allFailt += user._FailtGSM << i1; i1++;
            }
            byte[] b1 = new byte[2];
            b1 = BitConverter.GetBytes(allFailt);
            Array.Copy(b1, 0, b, 114, 2);
            //зона
            for (int i = 0; i < pribor._countZone; i++)
            {
                // Each zone name becomes a 14-byte ASCII record, zero-padded or truncated, at 632
                // + i*14; e.g. zone index 2 lands at 660.
                byte[] b2 = Func.ToAsciiArray(pribor._arrLineIN[i]._nameZone);
                Array.Resize(ref b2, 14);
                b2.CopyTo(b, 632 + i * 14);
            }

            // The same records are then written again by one of the two branches, so the final
            // names come from whichever branch runs.
            if (!MetaDataProgramm.isDBRaldador)
            {
                //сохранение наименований зон прибора
                for (int i = 0; i < pribor._countZone; i++)
                {
                    byte[] b2 = Func.ToAsciiArray(pribor._arrLineIN[i]._nameZone);
                    Array.Resize(ref b2, 14);
                    b2.CopyTo(b, 632 + i * 14);
                }
            }
            else if (MetaDataProgramm.isDBRaldador)
            {
                //для Лавины. при сохранении нумерация зон начинается с единицы
                for (int i = 0; i < pribor._countZone; i++)
                {
                    // For Raldador databases the zone name is written as its 1-based number ("1",
                    // "2", ...), and this overwrites the names copied just above.
                    byte[] b2 = Func.ToAsciiArray((i+1).ToString());
                    Array.Resize(ref b2, 14);
                    b2.CopyTo(b, 632 + i * 14);
                }
            }

            //3..7 пользователи
            int h = 120;
            // User k's record goes to 120 + k*32; with zone names starting at 632, 16 users fit
            // before them.
            foreach (Users user in pribor._arrUsers)
            {
                Array.Copy(convertUserToBytes(user), 0, b, h, 32);
                h += 32;
            }

            return b;
        }

        public override void convertToField(Pribor pribor, byte[] b)
        {
            // Decoding runs only while _isRead is true; otherwise neither the fields nor the
            // Pribor change.
            if (_isRead)
            {
                //чтение
                Array.Copy(b, 4, _identif, 0, 4);
                _dialNummGTS = b[48];
                _WaitAnswer = b[49];
                _countSIM = b[50];
                _TimeSwitchSIM = b[51];
                _numObj = b[52];
                _QueryPass = b[53];
                _Mikr = b[56];
                _ZaprosGTS = b[57];
                byte[] b1 = new byte[2];
                Array.Copy(b, 58, b1, 0, b1.Length);
                // The zone fields are replaced by new 2-byte arrays copied from offsets 58 and
                // 118.
                _ZoneDisableGTS = b1;
                b1 = new byte[2];
                Array.Copy(b, 118, b1, 0, b1.Length);
                _ZoneRemoutControl = b1;
                string s = "";
                ASCIIEncoding encoding = new ASCIIEncoding();
                b1 = new byte[10];
                Array.Copy(b, 60, b1, 0, b1.Length);
                // A field starting with 0xFF leaves _NummBalans1 untouched; otherwise the text is
                // cut at the first 'я', and an empty result is stored as "AUTO", the inverse of
                // convertToBytes.
                if (b1[0] != 255)
                {
                    s = Func.cropExtraSimbol(Func.AsciiArrayToString(b1));
                    string sNumBalance1 = "";
                    if (s.Length != 0 && s[0] != 'я')
                    {
                        foreach (char ch in s)
                        {
                            if (ch == 'я')
                                break;
                            sNumBalance1 += ch.ToString();
                        }
                    }
                    _NummBalans1 = sNumBalance1 == "" ? "AUTO" : sNumBalance1;
                }
                Array.Copy(b, 91, b1, 0, b1.Length);
                if (b1[0] != 255)
                {
                    s = Func.cropExtraSimbol(Func.AsciiArrayToString(b1));
                    string sNumBalance2 = "";
                    if (s.Length != 0 && s[0] != 'я')
                    {
                        foreach (char ch in s)
                        {
                            if (ch == 'я')
                                break;
                            sNumBalance2 += ch.ToString();
                        }
                    }
                    _NummBalans2 = sNumBalance2 == "" ? "AUTO" : sNumBalance2;
                }

                // Cleared first, so the name ends empty when its field starts with 0xFF or 'я'.
                _nameObj = "";
                Array.Copy(b, 70, b1, 0, b1.Length);
                if (b1[0] != 255)
                {
                    s = Func.cropExtraSimbol(Func.AsciiArrayToString(b1));
                    if (s.Length != 0 && s[0] != 'я')
                    {
                        foreach (char ch in s)
                        {
                            if (ch == 'я')
                                break;
                            _nameObj += ch.ToString();
                        }
                    }
                }

                _LastLimitBalans1 = b[110];
                _LastLimitBalans2 = b[111];
                _TopTemperature1 = Func.convertByteInTemperature(b[103]);
                _TopTemperature2 = Func.convertByteInTemperature(b[107]);
                _BottomTemperature1 = Func.convertByteInTemperature(b[102]);
                _BottomTemperature2 = Func.convertByteInTemperature(b[106]);
                _KontrAfterFailure = b[90];
                _TimeToLive = b[101];

                // Bit i of the 16-bit value at 114 becomes user i's _FailtGSM, the inverse of the
                // packing in convertToBytes.
                byte[] b2 = new byte[2];
                Array.Copy(b, 114, b2, 0, 2);
                Int16 icis = BitConverter.ToInt16(b2, 0);
                int i1 = 0;
                foreach (Users user in pribor._arrUsers)
                {
                    int tdds = (icis >> i1) & 0x01;
                    user._FailtGSM = tdds; i1++;
                }

                // Each 14-byte zone record has its NUL padding turned into spaces and trimmed, so
                // "Hall" followed by ten zeros reads back as "Hall".
                for (int j = 0; j < pribor._countZone; j++)
                {
                    byte[] bb = new byte[14];
                    Array.Copy(b, 632 + j * 14, bb, 0, bb.Length);
                    s = Func.AsciiArrayToString(bb);
                    s = s.Replace('\0', ' ').Trim();
                    pribor._arrLineIN[j]._nameZone = s;
                }

                // Records are read from 120 in 32-byte steps, matched to users by their order in
                // pribor._arrUsers.
                int h = 120;
                foreach (Users user in pribor._arrUsers)
                {
                    byte[] bb = new byte[32];
                    Array.Copy(b, h, bb, 0, 32);
                    convertUserToField(bb, user);
                    h += 32;
                }
            }
        }

        /// <summary>
        /// всего 32 байта
        /// </summary>
        public byte[] convertUserToBytes(Users user)
        {
            // Record layout: 0..14 phone, 15 channel, 16 dialing time, 17..20 events, 21..22 line
            // ids, 23 key, from 24 password, 30 NotSendTM, 31 SettingSMS.
            byte[] b = new byte[32];

            // Phone bytes are pre-filled with 0xFF so every position after the last digit reads as
            // a terminator.
            byte[] barrFF = Func.fillArrayByte(new byte[15], 255);
            Array.Copy(barrFF, 0, b, 0, 15);

            // An empty phone or one starting with 'я' leaves everything after the phone area zero,
            // so the user is written as unused.
            if (user._NumberPhone.Length != 0)
            {
                if (user._NumberPhone[0].ToString() != "я")
                {
                    for (int j = 0; j < user._NumberPhone.Length; j++)
                    {
                        // '+', 'w' and 'W' all become 0xFB and 'я' becomes 0xFF; every other
                        // character must be a digit and the number at most 15 long, e.g. "+79"
                        // gives FB 07 09 FF.
                        if (user._NumberPhone[j].ToString() == "+" || user._NumberPhone[j].ToString() == "w" || user._NumberPhone[j].ToString() == "W")
                        {
                            b[j] = 0xfb;
                        }
                        else
                        {
                            if (user._NumberPhone[j].ToString() == "я")
                            {
                                b[j] = 255;
                            }
                            else
                            {
                                b[j] = byte.Parse(user._NumberPhone[j].ToString());
                            }
                        }
                    }
                    // The password starts at 24 and bytes 30 and 31 are written after it;
                    // convertUserToField reads back only six bytes.
                    Func.ToAsciiArray(user._Password).CopyTo(b, 24);
                    b[15] = (byte)user._Canal;
                    // Dialing time and key are stored with offsets: _TimeDialing 3 gives byte 2
                    // and _IdKey 0 gives byte 1, and convertUserToField reverses both.
                    b[16] = (byte)(user._TimeDialing - 1);
                    Array.Copy(user._Event, 0, b, 17, 4);
                    Array.Copy(user._IdLine, 0, b, 21, 2);
                    b[31] = (byte)user._SettingSMS;
                    b[23] = (byte)(user._IdKey + 1);
                    b[30] = (byte)user._NotSendTM;
                }
            }
            return b;
        }

        /// <summary>
        /// конвертация 32 байтов пользователя из прибора в объект
        /// </summary>
        public void convertUserToField(byte[] b, Users user)
        {
            // Decodes one record; if its first byte is 0 or 0xFF, the user object is left
            // unchanged.
            string s = "";
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] b1 = new byte[15];
            Array.Copy(b, 0, b1, 0, b1.Length);
            if (b1[0] != 255 && b1[0] != 0)
            {
                // 0xFF bytes are skipped rather than ending the number, and 251 becomes '+', so FB
                // 07 09 FF gives "+79".
                for (int i = 0; i < 15; i++)
                {
                    if (b1[i] != 255)
                    {
                        if (b1[i] == 251)
                        {
                            s += "+";
                        }
                        else
                        {
                            s += b1[i].ToString();
                        }
                    }
                }
                user._NumberPhone = s;
                user._Canal = (int)b[15];
                user._TimeDialing = (int)b[16] + 1;
                Array.Copy(b, 17, user._Event, 0, 4);
                Array.Copy(b, 21, user._IdLine, 0, 2);
                user._IdKey = (int)b[23] - 1;
                b1 = new byte[6];
                Array.Copy(b, 24, b1, 0, b1.Length);
                s = Func.AsciiArrayToString(b1);
                // The password is reset first and then rebuilt from the read bytes.
                user._Password = "";
                // The password ends at the first 'я' or NUL within bytes 24..29.
                if (s[0] != 'я')
                {
                    foreach (char ch in s)
                    {
                        if (ch == 'я' || ch == '\0')
                            break;
                        user._Password += ch.ToString();
                    }
                }
                user._NotSendTM = (int)b[30];
                user._SettingSMS = (int)b[31];
            }
        }

        #endregion
    }

    /// <summary>
    /// IP settings held as 4-byte address arrays and small integers; building the image also reads
    /// database rows for the destination channel, its modem and the encryption key.
    /// </summary>
    [Serializable()]
    public class ModemIP : Modem
    {
        #region поля

        private byte[] IPAddressLAN;
        public byte[] _IPAddressLAN
        {
            get { return IPAddressLAN; }
            set { IPAddressLAN = value; }
        }

        private byte[] IPDestination;
        public byte[] _IPDestination
        {
            get { return IPDestination; }
            set { IPDestination = value; }
        }

        private byte[] maskNet;
        public byte[] _maskNet
        {
            get { return maskNet; }
            set { maskNet = value; }
        }

        private byte[] gateway;
        public byte[] _gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }

        /// <summary>
        /// Defaults are port 1235, test interval 12, 5 repeats and key number 1, and convertToBytes
        /// writes them unless changed.
        /// </summary>
        private int UDPPort = 1235;
        public int _UDPPort
        {
            get { return UDPPort; }
            set { UDPPort = value; }
        }

        private int modePribor;
        public int _modePribor
        {
            get { return modePribor; }
            set { modePribor = value; }
        }

        private int intervalTestMessage = 12;
        public int _intervalTestMessage
        {
            get { return intervalTestMessage; }
            set { intervalTestMessage = value; }
        }

        private int countRepeatMessage = 5;
        public int _countRepeatMessage
        {
            get { return countRepeatMessage; }
            set { countRepeatMessage = value; }
        }

        private byte[] IPAddressWAN;
        public byte[] _IPAddressWAN
        {
            get { return IPAddressWAN; }
            set { IPAddressWAN = value; }
        }

        private int nummKeyCrypt = 1;
        public int _nummKeyCrypt
        {
            get { return nummKeyCrypt; }
            set { nummKeyCrypt = value; }
        }

        private int idDestination;
        public int _idDestination
        {
            get { return idDestination; }
            set { idDestination = value; }
        }
        #endregion

        #region конструкторы

        public ModemIP(int typeModem)
            : base(typeModem)
        {
            // Every address starts as four zero bytes, and both conversions copy exactly four
            // bytes of each.
            this.IPAddressLAN = new byte[4];
            this.IPAddressWAN = new byte[4];
            this.maskNet = new byte[4];
            this.gateway = new byte[4];
            this.IPDestination = new byte[4];
        }

        #endregion

        #region методы

        public override byte[] convertToBytes(Pribor pribor)
        {
            // Builds the 432-byte image: addresses at 30..45 and 70..73, port at 46, identifiers
            // at 58 and 64, single-byte settings, and the encryption key from 80.
            byte[] b = new byte[432];

            // A Pribor with _idPribor -1 and _syn set gets zeroed bytes 58..69; otherwise
            // pribor.generateIdentifIP runs with this modem and _numModem before the image is
            // filled.
            if (pribor._idPribor == -1 && pribor._syn)
            {
                Array.Copy(new byte[12], 0, b, 58, 12);
            }
            else
            {
                pribor.generateIdentifIP(this, this._numModem);
            }
            
            //айди и пароль дестинейшна
            DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from КАНАЛ where КОД_КАНАЛА = " + _idDestination);

            // Without a КАНАЛ row for _idDestination the identifier bytes are not written; with
            // one, the row's modem must exist in МОДЕМ, its identifier goes to 58 and _identifKomm
            // to 64, unless a new Pribor with _syn keeps both zero.
            if (dv1 != null && dv1.Count != 0)
            {
                DataView dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_МОДЕМА = " + Convert.ToInt32(dv1[0][0]));
                if (pribor._newPribor && pribor._syn)
                {
                    byte[] bnn = new byte[4];
                    Array.Copy(bnn, 0, b, 64, 4);
                    Array.Copy(bnn, 0, b, 58, 4);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(_identifKomm), 0, b, 64, 4);
                    Array.Copy(BitConverter.GetBytes(Convert.ToInt32(dv2[0][0])), 0, b, 58, 4);
                }
            }

            //ip Адрес лан для данного устройтва
            Array.Copy(_IPAddressLAN, 0, b, 30, 4);

            //ip Адрес wan для данного устройтва
            Array.Copy(_IPAddressWAN, 0, b, 70, 4);

            //маска сети
            Array.Copy(_maskNet, 0, b, 42, 4);

            //шлюз
            Array.Copy(_gateway, 0, b, 38, 4);

            //ip Адрес лан дестинейшна 
            Array.Copy(_IPDestination, 0, b, 34, 4);

            //udp порт
            byte[] b1 = new byte[4];
            b1 = BitConverter.GetBytes(_UDPPort);

            // Only the two low bytes of the port are stored, so 1235 (0x04D3) becomes D3 04 on a
            // little-endian machine.
            Array.Copy(b1, 0, b, 46, 2);

            //режим алгоритма 
            b[55] = (byte)(_numModem == 1 ? 250 : 251);

            // Byte 55 above is 250 for modem number 1 and 251 otherwise; these settings keep only
            // their low 8 bits.
            b[23] = (byte)_modePribor;

            b[48] = (byte)_intervalTestMessage;
            b[50] = (byte)_countRepeatMessage;

            b[53] = (byte)_nummKeyCrypt;

            // Bytes 56, 52 and 57 get fixed values that no field controls.
            b[56] = 0;

            //часовой пояс
            b[52] = 2;

            //скорость передачи данных между миком и центром
            b[57] = 50;

            //ключ шифрования
            var dv3 = Func.SelectDb(DBConnectionManager.connIntegr, "select Val from Page where Num = " + _nummKeyCrypt);
            // The key is the Val blob of the Page row whose Num equals _nummKeyCrypt, copied whole
            // from offset 80; that row must exist and the blob must fit in the remaining 352
            // bytes.
            var keycrupt = ((byte[])dv3[0]["Val"]);
            Array.Copy(keycrupt, 0, b, 80, keycrupt.Length);
            
            return b;
        }

        /// <summary>
        /// Reads the image back without checking _isRead; the identifiers, byte 55 and the fixed
        /// bytes are not read.
        /// </summary>
        public override void convertToField(Pribor pribor, byte[] b)
        {
            //ip Адрес лан устройства
            Array.Copy(b, 30, _IPAddressLAN, 0, 4);

            //ip Адрес wan устройства
            byte[] b1 = new byte[4];
            Array.Copy(b, 70, b1, 0, b1.Length);
           // When Func.comparArr reports bytes 70..73 equal to four zero bytes, the WAN address
           // falls back to the LAN address at 30.
           if (Func.comparArr(new byte[4], b1))
            {
                Array.Copy(b, 30, _IPAddressWAN, 0, 4);
            }
            else
            {
                Array.Copy(b, 70, _IPAddressWAN, 0, 4);
            }

            //маска сети
            Array.Copy(b, 42, _maskNet, 0, 4);

            //шлюз
            Array.Copy(b, 38, _gateway, 0, 4);

            //ip адрес дестинейшна
            Array.Copy(b, 34, _IPDestination, 0, 4);
            IPAddress ip = new IPAddress(this._IPDestination);
            string ipAddress = ip.ToString();

            DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where ТЕЛЕФОН = '" + ipAddress + "'");
            if (dv1 != null && dv1.Count != 0)
            {
                _idDestination = Convert.ToInt32(dv1[0]["КОД_КАНАЛА"]);
            }

            //udp порт
            b1 = new byte[4];
            // The two port bytes go into a zeroed 4-byte buffer, so ToInt32 yields 0..65535 and D3
            // 04 reads back as 1235.
            Array.Copy(b, 46, b1, 0, 2);
            _UDPPort = BitConverter.ToInt32(b1, 0);

            // Each of these single bytes reads back as a value from 0 to 255.
            _modePribor = (int)b[23];
            _intervalTestMessage = (int)b[48];
            _countRepeatMessage = (int)b[50];
            _nummKeyCrypt = (int)b[53];
        }

        #endregion
    }
}
