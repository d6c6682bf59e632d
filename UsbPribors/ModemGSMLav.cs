/*
 * Converts a GSM/GPRS modem's settings to and from a fixed 432-byte configuration block.
 * convertToBytes writes these at fixed offsets: dial parameters, six 17-byte phone entries, two
 * SIM numbers, a crypt key loaded from the Page table, access point, user name and password text
 * for each SIM, test-message timings and two UDP ports. convertToField reads the same offsets back
 * into the properties. Both methods depend on one shared layout, so an offset changed in one must
 * be changed in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VIBlend.Utilities;

namespace UsbPribors
{
    public class ModemGSMLav: Modem
    {
        /// <summary>
        /// Key number, 1 by default; it is written to byte 149 and picks the Page row whose Val is
        /// copied into the block from byte 150.
        /// </summary>
        private int nummKeyCrypt = 1;
        /// <summary>
        /// GPRS mode: 0 clears both SIMs' credentials before serialization, 1 clears only the
        /// second SIM's, and convertToField sets 3 when both access points are present.
        /// </summary>
        private int isGPRS = 1;

        private String nummOwnGTS = "";
        private int isGTS = 0;

        private String nummATS = "";
  
        private int identifPCN;
        private int dialNumm;
        private int waitAnswer;
        private int timeSwitchSIM;

        private int intervalTestMessage;
        private int periodRepeatMessage;
        
        /// <summary>
        /// Exactly six entries are expected; entry i occupies bytes 13 + i*17 of the block in both
        /// directions.
        /// </summary>
        private List<modemNumm> arrPhone;

        private modemNumm numm1;
        private modemNumm numm2;
        private modemNumm numm3;
        private modemNumm numm4;
        private modemNumm numm5;
        private modemNumm numm6;

        /// <summary>
        /// Each array is 17 bytes, the same size as one serialized phone entry.
        /// </summary>
        private byte[] numm7 = new byte[17];
        private byte[] numm8 = new byte[17];

        private int UDPPortLocal;
        private int UDPPortRemout;

        private String accessPointName1    = "";
        private String userNameSIM1        = "";
        private String passwordSIM1        = "";

        private String accessPointName2    = "";
        private String userNameSIM2        = "";
        private String passwordSIM2        = "";


        public int _identifPCN { get { return identifPCN; } set { identifPCN = value; }}
        public int _dialNumm { get { return dialNumm; } set { dialNumm = value; } }
        public int _waitAnswer { get { return waitAnswer; } set { waitAnswer = value; } }
        public int _timeSwitchSIM { get { return timeSwitchSIM; } set { timeSwitchSIM = value; } }

        public int _intervalTestMessage { get { return intervalTestMessage; } set { intervalTestMessage = value; } }
        public int _periodRepeatMessage { get { return periodRepeatMessage; } set { periodRepeatMessage = value; } }

        
        public int _UDPPortLocal { get { return UDPPortLocal; } set { UDPPortLocal = value; } }
        public int _UDPPortRemout { get { return UDPPortRemout; } set { UDPPortRemout = value; } }

        public int _nummKeyCrypt { get { return nummKeyCrypt; } set { nummKeyCrypt = value; } }
        public int _isGTS { get { return isGTS; } set { isGTS = value; } }
        public int _isGPRS { get { return isGPRS; } set { isGPRS = value; } }

        public string _nummOwnGTS { get { return nummOwnGTS; } set { nummOwnGTS = value; } }
        public string _nummATS { get { return nummATS; } set { nummATS = value; } }

        public List<modemNumm> _arrPhone { get { return arrPhone; } set { arrPhone = value; } }

        public modemNumm _numm1 { get { return numm1; } set { numm1 = value; } }
        public modemNumm _numm2 { get { return numm2; } set { numm2 = value; } }
        public modemNumm _numm3 { get { return numm3; } set { numm3 = value; } }
        public modemNumm _numm4 { get { return numm4; } set { numm4 = value; } }
        public modemNumm _numm5 { get { return numm5; } set { numm5 = value; } }
        public modemNumm _numm6 { get { return numm6; } set { numm6 = value; } }
        public byte[] _numm7 { get { return numm7; } set { numm7 = value; } }
        public byte[] _numm8 { get { return numm8; } set { numm8 = value; } }

        public String _accessPointName1 { get { return accessPointName1; } set { accessPointName1 = value; } }
        public String _userNameSIM1 { get { return userNameSIM1; } set { userNameSIM1 = value; } }
        public String _passwordSIM1 { get { return passwordSIM1; } set { passwordSIM1 = value; } }

        public String _accessPointName2 { get { return accessPointName2; } set { accessPointName2 = value; } }
        public String _userNameSIM2 { get { return userNameSIM2; } set { userNameSIM2 = value; } }
        public String _passwordSIM2 { get { return passwordSIM2; } set { passwordSIM2 = value; } }
            
        /// <summary>
        /// Sets key number 1, points the six single-number fields at one placeholder whose _idCanal
        /// is -1, and fills the phone list with six empty entries.
        /// </summary>
        public ModemGSMLav(int typeModem) : base(typeModem)
        {
            arrPhone = new List<modemNumm>();
            _nummKeyCrypt=1;
            modemNumm numm = new modemNumm();
            numm._idCanal = -1;
            // All six fields hold the same object, so a change made to _idCanal through one of
            // them shows through all of them.
            _numm1 = numm; _numm2 = numm; _numm3 = numm; _numm4 = numm; _numm5 = numm; _numm6 = numm;
            // Six entries must exist before convertToBytes reads indexes 0..5 or convertToField
            // assigns them.
            for (int i = 0; i < 6; i++)
            {
                arrPhone.Add(new modemNumm());
            }
        }

        //============================================================ 
        public override byte[] convertToBytes(Pribor pribor)
        {
            // The block is zero-filled, so every byte not written below goes out as 0.
            byte[] arr = new byte[432];
            byte[] arr2;

            // For a new device being synchronized, bytes 2..5 (command identifier and password)
            // stay zero; otherwise the current identifiers go out as their low two bytes.
            if (pribor._newPribor && pribor._syn)
            {
                arr2 = new byte[2];
                Array.Copy(arr2, 0, arr, 2, 2);
                Array.Copy(arr2, 0, arr, 4, 2);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(_identifKomm), 0, arr, 2, 2);
                Array.Copy(BitConverter.GetBytes(_identParol), 0, arr, 4, 2);
            }
            // Identifiers are reset or regenerated only after bytes 2..5 are written, so values
            // set here show up in the next call, not in this block.
            if (pribor._idPribor == -1 && pribor._syn)
            {
                _identifKomm = 0;
                _identParol = 0;
            }
            else
            {
                pribor.generateIdentifGSM(this, _numModem);
            }

            // Byte 1 encodes the modem slot: 0xfa for modem 1, 0xfb for any other number.
            arr[1] = (byte)(_numModem == 1 ? 0xfa : 0xfb);//тип модема
            arr[6] = 200;				                //количество попыток получения ответа

            arr[11] = 211;          //Идентификатор команды

            arr[7] = 0xff;				                    //Тип связи: 255 - GSM
            arr[8] = (byte)_dialNumm;			                //Число дозвона (1...9)
            arr[9] = (byte)_waitAnswer;                         //Время ожидания ответа в тиках (0..360 по 100мс)

            arr[278] = (byte)_countSIM;		                    //Применяемые SIM карты				      0)нет приема 1)основная 2)резервная 3)обе
                                                                //На основной SIM карте произошел отказ 
            arr[279] = (byte)_timeSwitchSIM;			        //Через это время после отказа осн. SIM карты обмен будет идти на резервной 

            int i;
            // Example: entry 5 fills bytes 98..114, the last byte of the phone area.
            for (i = 0; i < 6; i++)
            {
                Array.Copy(convertStructToArrNumm(_arrPhone[i]), 0, arr, 13 + i * 17, 17);
            }

            // Each SIM number takes 10 bytes: SIM 1 at 128..137, SIM 2 at 138..147.
            byte[] arrPhone = new byte[10];
            arrPhone = convertStringPhoneToArr(_nummSim1);
            Array.Copy(arrPhone, 0, arr, 128, 10);

            arrPhone = new byte[10];
            arrPhone = convertStringPhoneToArr(_nummSim2);
            Array.Copy(arrPhone, 0, arr, 138, 10);


            // Only the low byte of the key number is stored.
            arr[149] = (byte)_nummKeyCrypt;

            

            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] bArrTemp = new byte[140];
            
            //АКТИВИЗАЦИЯ GPRS

                if (_isGPRS == 0)                                            //GSM
                {
                    // The clearing changes the object's own properties, so after this call with
                    // mode 0 the credentials stay empty in memory too.
                    _accessPointName1   = "";
                    _userNameSIM1       = "";
                    _passwordSIM1       = "";

                    _accessPointName2   = "";
                    _userNameSIM2       = "";
                    _passwordSIM2       = "";
                }
                // Mode 1 keeps only the first SIM's credentials; any other nonzero mode leaves
                // both sets as they are.
                if (_isGPRS == 1)                                             //GPRS на ОСНОВНОЙ SIM в ТОТ слот куда вставлена основная SIM. 
                {                                                             // GSM на УЗЕЛ GSM/GPRS Модема
                    _accessPointName2   = "";
                    _userNameSIM2       = "";
                    _passwordSIM2       = "";
                } 

            //Точка доступа 
            if (_accessPointName1.Length != 0 && _accessPointName1[0] != '\u044F') //не "?"
            {
                // All '?' and space characters are removed before encoding; ASCIIEncoding turns
                // any remaining non-ASCII character into '?'. The access point area runs from 280
                // up to the user name at 310.
                bArrTemp = enc.GetBytes(_accessPointName1.Replace("?", "").Replace(" ", ""));//Пробелы удалить все. Потом, если уже загрузится то они не там(не с конца) будут
                Array.Copy(bArrTemp, 0, arr, 280, bArrTemp.Length);//ограничение на длину перед этим
                // A 255 byte ends the text. Example: "internet" fills 280..287 and 255 goes to
                // 288.
                arr[bArrTemp.Length + 280] = 255;
            }
            else
            {
                // A leading 255 marks the field as empty, and convertToField then keeps its
                // current value.
                arr[280] = 255;
            }

            //Имя пользователя 
            if (_userNameSIM1.Length != 0 && _userNameSIM1[0] != '\u044F') //не "?"
            {
                // The first SIM's user name area is 310..329, ending with a 255 byte as above.
                bArrTemp = enc.GetBytes(_userNameSIM1.Replace("?", "").Replace(" ", ""));
                Array.Copy(bArrTemp, 0, arr, 310, bArrTemp.Length);//ограничение на длину перед этим
                arr[bArrTemp.Length + 310] = 255;
            }
            else
            {
                arr[310] = 255;
            }


            //Пароль  
            if (_passwordSIM1.Length != 0 && _passwordSIM1[0] != '\u044F') //не "?"
            {
                // The first SIM's password area is 330..349, ending with a 255 byte.
                bArrTemp = enc.GetBytes(_passwordSIM1.Replace("?", "").Replace(" ", ""));
                Array.Copy(bArrTemp, 0, arr, 330, bArrTemp.Length);//ограничение на длину перед этим
                arr[bArrTemp.Length + 330] = 255;
            }
            else
            {
                arr[330] = 255;
            }

            //Точка доступа 
            if (_accessPointName2.Length != 0 && _accessPointName2[0] != '\u044F') //не "?"
            {
                // The second SIM's access point uses 350..379, laid out the same way as the first
                // SIM's.
                bArrTemp = enc.GetBytes(_accessPointName2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bArrTemp, 0, arr, 350, bArrTemp.Length);//ограничение на длину перед этим
                arr[bArrTemp.Length + 350] = 255;
            }
            else
            {
                arr[350] = 255;
            }

            //Имя пользователя 
            if (_userNameSIM2.Length != 0 && _userNameSIM2[0] != '\u044F') //не "?"
            {
                // The second SIM's user name area is 380..399.
                bArrTemp = enc.GetBytes(_userNameSIM2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bArrTemp, 0, arr, 380, bArrTemp.Length);//ограничение на длину перед этим
                arr[bArrTemp.Length + 380] = 255;
            }
            else
            {
                arr[380] = 255;
            }


            //Пароль  
            if (_passwordSIM2.Length != 0 && _passwordSIM2[0] != '\u044F') //не "?"
            {
                // The second SIM's password area is 400..419; the timing bytes follow at 420.
                bArrTemp = enc.GetBytes(_passwordSIM2.Replace("?", "").Replace(" ", ""));
                Array.Copy(bArrTemp, 0, arr, 400, bArrTemp.Length);//ограничение на длину перед этим
                arr[bArrTemp.Length + 400] = 255;
            }
            else
            {
                arr[400] = 255;
            }



            // The test interval and repeat period are stored as single bytes, so only their low 8
            // bits are sent.
            arr[420] = (byte)_intervalTestMessage;              //интервал между проверками модема HD171 (в минутах)
            arr[421] = (byte)_periodRepeatMessage;              //время, в течение которого оператор не выключает модем (на меньший период работы времени в HD171 не хватит на установление соединения и отсылку провер сообщения, вряд ли)

            // Each port goes out as the first two bytes of BitConverter's output. Example on a
            // little-endian machine: 5000 (0x1388) becomes 0x88 at 422 and 0x13 at 423.
            Array.Copy(BitConverter.GetBytes(_UDPPortLocal), 0, arr, 422, 2);     //Порт локальный
            Array.Copy(BitConverter.GetBytes(_UDPPortRemout), 0, arr, 424, 2);    //Порт хоста

            // The key bytes come from the Val column of the first row whose Num equals the key
            // number; their full stored length is copied starting at byte 150.
            System.Data.DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select Val from Page where Num = " + this._nummKeyCrypt);
            byte[] arrCrypt = (byte[])dv[0]["Val"];
            Array.Copy(arrCrypt, 0, arr, 150, arrCrypt.Length);

            // The returned block holds the values as they stood after the identifier and
            // credential changes above.
            return arr;            
        }//вернуть массив байт
        
        //============================================================ 
        public override void convertToField(Pribor pribor, byte[] b)
        {
                // Reads the block back using the offsets convertToBytes writes. It does not read
                // bytes 2..5, the type byte or the key bytes from 150.
                _dialNumm = b[8];			        //Число дозвона (1...9)
                _waitAnswer = b[9];          	    //Время ожидания ответа в тиках (0..360 по 100мс)


                _countSIM = b[278];		            //Применяемые SIM карты				      0)нет приема 1)основная 2)резервная 3)обе
            //На основной SIM карте произошел отказ 
                _timeSwitchSIM  = b[279];			//Через это время после отказа осн. SIM карты обмен будет идти на резервной 
                
                int i;
                // Each 17-byte slice from 13 + i*17 replaces list entry i, so the list must
                // already hold six entries.
                for (i = 0; i < 6; i++)
                {
                    byte[] ch = new byte[17];
                    Array.Copy(b, 13 + i * 17, ch, 0, 17);                        
                    _arrPhone[i] = convertArrToStructNumm(ch);
                }

                // SIM numbers are read from the same 10-byte slots at 128 and 138 that
                // convertToBytes fills.
                byte[] arrNumm = new byte[10];
                Array.Copy(b, 128, arrNumm, 0, 10);
                _nummSim1 = convertArrPhoneToString(arrNumm);

                arrNumm = new byte[10];
                Array.Copy(b, 138, arrNumm, 0, 10);
                _nummSim2 = convertArrPhoneToString(arrNumm);

                // The key number is read back from byte 149 of the incoming buffer.
                _nummKeyCrypt = b[149];

                ASCIIEncoding enc = new ASCIIEncoding();
                byte[] tmpAccessPointName =   new byte[30];

                tmpAccessPointName = new byte[30];
                Array.Copy(b, 280, tmpAccessPointName, 0, tmpAccessPointName.Length);
                // Each text field is overwritten only when its first byte is neither 0 nor 255;
                // otherwise the value already held is kept. Accepted text goes through
                // Func.AsciiArrayToStringNo255And0 and is trimmed.
                if (tmpAccessPointName[0] != 0 && tmpAccessPointName[0] != 255)
                {
                    _accessPointName1 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }
                // The first SIM's user name is read from the 20-byte area at 310.
                tmpAccessPointName = new byte[20];
                Array.Copy(b, 310, tmpAccessPointName, 0, tmpAccessPointName.Length);
                
                if (tmpAccessPointName[0] != 255 && tmpAccessPointName[0] != 0)
                {
                    _userNameSIM1 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }               

                // The first SIM's password is read from the 20-byte area at 330.
                tmpAccessPointName = new byte[20];
                Array.Copy(b, 330, tmpAccessPointName, 0, tmpAccessPointName.Length);
                if (tmpAccessPointName[0] != 255 && tmpAccessPointName[0] != 0)
                {
                    _passwordSIM1 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }                

                // The second SIM's access point is read from the 30-byte area at 350.
                tmpAccessPointName = new byte[30];
                Array.Copy(b, 350, tmpAccessPointName, 0, tmpAccessPointName.Length);
                if (tmpAccessPointName[0] != 255 && tmpAccessPointName[0] != 0)
                {
                    _accessPointName2 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }
                // The second SIM's user name is read from the 20-byte area at 380.
                tmpAccessPointName = new byte[20];
                Array.Copy(b, 380, tmpAccessPointName, 0, tmpAccessPointName.Length);

                if (tmpAccessPointName[0] != 255 && tmpAccessPointName[0] != 0)
                {
                    _userNameSIM2 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }

                // The second SIM's password is read from the 20-byte area at 400.
                tmpAccessPointName = new byte[20];
                Array.Copy(b, 400, tmpAccessPointName, 0, tmpAccessPointName.Length);
                if (tmpAccessPointName[0] != 255 && tmpAccessPointName[0] != 0)
                {
                    _passwordSIM2 = Func.AsciiArrayToStringNo255And0(tmpAccessPointName).Trim();
                }

                // The GPRS mode is derived from the access points after null characters are
                // removed: neither present gives 0, only the first gives 1, both give 3. When only
                // the second is present, none of the branches match and _isGPRS keeps its previous
                // value.
                if (_accessPointName1.Replace("\0","") == "" && _accessPointName2.Replace("\0", "") == "")
                {
                    _isGPRS = 0;
                }
                else if (_accessPointName1.Replace("\0", "") != "" && _accessPointName2.Replace("\0", "") == "")
                {
                     _isGPRS = 1;
                }
                else if (_accessPointName1.Replace("\0", "") != "" && _accessPointName2.Replace("\0", "") != "")
                {
                    _isGPRS = 3;
                }

                // Both timing bytes are read as values from 0 to 255.
                _intervalTestMessage = b[420];              //интервал между проверками модема HD171 (в минутах)
                _periodRepeatMessage = b[421];              //время, в течение которого оператор не выключает модем 

                // Two bytes are copied into a zeroed 4-byte buffer so that ToInt32 yields
                // 0..65535. Example: 0x88, 0x13 reads back as 5000 on a little-endian machine.
                tmpAccessPointName = new byte[4];
                Array.Copy(b, 422, tmpAccessPointName, 0, 2);
                _UDPPortLocal = BitConverter.ToInt32(tmpAccessPointName, 0);

                tmpAccessPointName = new byte[4];
                Array.Copy(b,424, tmpAccessPointName, 0, 2);
                _UDPPortRemout = BitConverter.ToInt32(tmpAccessPointName, 0);

        }//по своим полям разложить массив байт
    }
}
