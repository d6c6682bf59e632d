/*
 * Saves a device's modem settings to the database: each modem object in _arrModem becomes a
 * fixed-size settings byte block plus МОДЕМ, КАНАЛ and КАНАЛЫ_МОДЕМА rows, and each save adds a
 * Journal row on the archive connection. kommWriteDB handles GSM (type 1) and IP (type 2) modems,
 * and kommGEWriteDB handles ModemV6Lav modems, whose links come from _arrRuleDial. Each save looks
 * up the modem row by device key, modem type code and 1-based modem number, then updates it or
 * inserts it, and then rebuilds the links. When a modem's identifier and password are both zero,
 * the save first calls a generateIdentif method, which either draws new values that no stored
 * modem uses or, when syncing, copies them from the stored row. All queries run on the shared
 * DBConnectionManager connections; isModemToDel deletes modems marked "no", and the other DB-write
 * overrides just pass through to Pribor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Security.Cryptography;
using writeLogFileDll;
using VIBlend.WinForms.DataGridView;
using System.Windows.Forms;


namespace UsbPribors
{
    /// <summary>
    /// Serializable device class whose own logic covers modem persistence; the block, line, key and
    /// end writes are inherited from Pribor unchanged.
    /// </summary>
    [Serializable]
    public class PriborLav : Pribor
    {
        /// <summary>
        /// создание на сонове идентификаторов
        /// </summary>
        /// <param name="idPribor">идентификатор базы</param>
        /// <param name="identifPribor">идентификатор прибора</param>
        public PriborLav(int idPribor, int identifPribor)
            : base(idPribor, identifPribor)
        {
            // _idPribor is the device key that every query in this class filters by as КОД_ПРИБОРА
            // and writes into new МОДЕМ rows, so it must be set before any of the DB methods run.
            _idPribor = idPribor;
            _identifPribor = identifPribor;
        }
        /// <summary>
        /// The parameterless constructor does not set _idPribor here, so the queries below use
        /// whatever value the base class or a later assignment leaves in it.
        /// </summary>
        public PriborLav()
        { }

        /// <summary>
        /// создание базы под нужгый прибор
        /// </summary>
        /// <param name="name">имя обекта</param>
        /// <param name="dataSettings">настройки</param>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            // Only forwards to Pribor and returns its result unchanged; the name and settings
            // bytes are passed through untouched.
            return base.createPriborDB(name, dataSettings);
        }
        /// <summary>
        /// запись блока в базу данных
        /// </summary>
        public override int blockWriteDB()
        {
           // Pass-through to the base block write; its return code is returned as is.
           return  base.blockWriteDB();

        }
        /// <summary>
        /// запись в базу данных линий
        /// </summary>
        public override int lineWriteDB()
        {
            // Pass-through to the base line write.
            return base.lineWriteDB();
        }
        /// <summary>
        /// запись в базу данных клавиш
        /// </summary>
        public override int keyWriteDB()
        {
            // Pass-through to the base key write.
            return base.keyWriteDB();
        }
        /// <summary>
        /// запись в базу даных коментов
        /// </summary>
        public override int endWriteDB()
        {
            // Pass-through to the base end write.
            return base.endWriteDB();
        }

        /// <summary>
        /// выполнение запроса с параметрами
        /// </summary>
        private static void executeWithParams(string sql, params object[] values)
        {
            // Runs one non-query on the shared integration connection with no transaction of its
            // own. OleDb binds parameters by position, so the values must follow the order of the
            // "?" marks in sql; the "?" name given to each parameter plays no part in binding. Any
            // exception reaches the caller: kommWriteDB turns it into -1, and kommGEWriteDB lets
            // it through.
            OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
            command.CommandText = sql;
            foreach (object value in values)
            {
                // A null value is sent as an empty string, so a missing login or password writes
                // "" into its column.
                command.Parameters.Add(new OleDbParameter("?", value ?? ""));
            }
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// случайное число для пароля
        /// </summary>
        private static int nextSecureInt(int minValue, int maxValue)
        {
            // Takes four bytes from the cryptographic generator, reads them as an unsigned 32-bit
            // number and reduces it into the range, so the result lies in [minValue, maxValue) and
            // maxValue itself never comes out.
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            // Example: for 20128 and 32767 the range is 12639; a raw value of 12640 gives 12640 %
            // 12639 = 1 and the result 20129. If both bounds are equal the range is 0, and the
            // modulo throws DivideByZeroException.
            uint range = (uint)(maxValue - minValue);
            return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % range);
        }

        /// <summary>
        /// запись в базу данных комуникационных прибороов
        /// </summary>
        public override int kommWriteDB(int nummKomm)
        {
            // Returns 1 when the write finishes and -1 when anything inside the try throws; no
            // exception leaves this method. A _typeModem other than 1 or 2 writes nothing and
            // still returns 1.
            int ERROR = 1;
            try
            {
                // nummKomm is the 0-based slot in _arrModem, and nummKomm + 1 is stored as
                // НОМЕР_МОДЕМА. An index outside the array or a null slot throws on this line and
                // ends up as -1.
                switch (_arrModem[nummKomm]._typeModem)
                {
                    // GSM/GPRS modem, handled as ModemGSMLav and stored as МОДЕМ type code 4.
                    case 1:
                        if (_arrModem[nummKomm] != null)
                        {
                            // New credentials are made only when both are zero. This overload
                            // reads the _syn field; when it is true and no row exists, both values
                            // stay 0 and are written that way below.
                            if (((ModemGSMLav)_arrModem[nummKomm])._identifKomm == 0 && ((ModemGSMLav)_arrModem[nummKomm])._identParol == 0)
                            {
                                generateIdentifGSM(_arrModem[nummKomm],  nummKomm + 1);
                            }
                            // The settings block is 323 bytes (offsets 0 to 322); every byte not
                            // written below stays 0. Byte 175 is reused further down as the
                            // GprsEnabled column value.
                            byte[] inGPRSModem = new byte[323];
                            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                            byte[] temp = new byte[15];

                            // With no own number, the flag that goes to byte 1 is cleared,
                            // whatever value it held.
                            if (((ModemGSMLav)_arrModem[nummKomm])._nummOwnGTS == "")
                            {
                                ((ModemGSMLav)_arrModem[nummKomm])._isGTS = 0;
                            }
                            // Byte 175 is 0 when GPRS is off. Otherwise it is 1 for APN 1 only, 2
                            // for APN 2 only and 3 for both, and it stays 0 when neither is set.
                            if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0x00)
                            {
                                inGPRSModem[175] = 0x00;
                            }
                            else
                            {
                                // Every 'я' is removed before the emptiness test, so a name made
                                // only of 'я' counts as empty. Example: APN 1 "internet" with APN
                                // 2 "яя" gives byte 175 = 1.
                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "" && ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "")
                                {
                                    inGPRSModem[175] = 3;
                                }
                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "" && ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") == "")
                                {
                                    inGPRSModem[175] = 1;
                                }

                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") == "" && ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "")
                                {
                                    inGPRSModem[175] = 2;
                                }


                            }
                            // Single-byte fields take only the low 8 bits of their values, for
                            // example 300 becomes 44. Byte 146 holds _idState from the device
                            // itself, not from the modem.
                            inGPRSModem[174] = (byte)((ModemGSMLav)_arrModem[nummKomm])._timeSwitchSIM;
                            inGPRSModem[176] = (byte)((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage;
                            inGPRSModem[177] = (byte)((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage;
                            inGPRSModem[147] = (byte)((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt;
                            inGPRSModem[146] = (byte)_idState;

                            temp = new byte[15];
                            // Phone 7 fills 15 bytes from offset 99. If the array is empty or
                            // starts with 0 or 255, the 15 zero bytes are copied instead. A
                            // converted text that is not exactly 15 bytes long loses its last
                            // byte, so 12 characters copy 11.
                            if (((ModemGSMLav)_arrModem[nummKomm])._numm7.Length != 0 && (((ModemGSMLav)_arrModem[nummKomm])._numm7[0] != 0 && ((ModemGSMLav)_arrModem[nummKomm])._numm7[0] != 255))
                            {
                                temp = asciiEncoding.GetBytes(Func.getStringFromArrBytesPhone(
                                     ((ModemGSMLav)_arrModem[nummKomm])._numm7));
                                if (temp.Length != 15)
                                {
                                    Array.Resize(ref temp, temp.Length - 1);
                                }
                            }
                            Array.Copy(temp, 0, inGPRSModem, 99, temp.Length);

                            temp = new byte[15];
                            // Phone 8 follows the same rule in the 15 bytes from offset 114.
                            if (((ModemGSMLav)_arrModem[nummKomm])._numm8.Length != 0 && ((ModemGSMLav)_arrModem[nummKomm])._numm8[0] != 0 && ((ModemGSMLav)_arrModem[nummKomm])._numm8[0] != 255)
                            {
                                temp = asciiEncoding.GetBytes(Func.getStringFromArrBytesPhone(
                                   ((ModemGSMLav)_arrModem[nummKomm])._numm8));
                                if (temp.Length != 15)
                                {
                                    Array.Resize(ref temp, temp.Length - 1);
                                }
                            }
                            System.Array.Copy(temp, 0, inGPRSModem, 114, temp.Length);

                            temp = new byte[2];
                            // Only the first two bytes of BitConverter's output are copied; on a
                            // little-endian machine these are the low 16 bits, so port 5000
                            // (0x1388) is stored as 0x88, 0x13 at 178 and 179.
                            temp = BitConverter.GetBytes(((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal);
                            Array.Copy(temp, 0, inGPRSModem, 178, 2);

                            temp = new byte[2];
                            temp = BitConverter.GetBytes(((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout);
                            Array.Copy(temp, 0, inGPRSModem, 180, 2);

                            // The text fields use this layout: APN 1 at 182 (30 bytes), user 1 at
                            // 212 (20), password 1 at 232 (20), APN 2 at 252 (30), user 2 at 282
                            // (20) and password 2 at 302 (20). Each field is filled with 255, then
                            // the ASCII text is written, then a 255 is placed right after it.
                            temp = new byte[30];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 182, 30);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 182, temp.Length);
                            // A 30-character APN puts its 255 at 212, the first byte of the user 1
                            // field, which is filled next; that order is why that byte ends up
                            // holding user data.
                            inGPRSModem[182 + temp.Length] = 255;

                            temp = new byte[30];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 252, 30);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 252, temp.Length);
                            inGPRSModem[252 + temp.Length] = 255;

                            temp = new byte[20];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 212, 20);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 212, temp.Length);
                            inGPRSModem[212 + temp.Length] = 255;

                            temp = new byte[20];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 282, 20);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 282, temp.Length);
                            inGPRSModem[282 + temp.Length] = 255;

                            temp = new byte[20];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 232, 20);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 232, temp.Length);
                            inGPRSModem[232 + temp.Length] = 255;

                            temp = new byte[20];
                            Func.fillArrayByte(temp, 255);
                            Array.Copy(temp, 0, inGPRSModem, 302, 20);
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2.Replace("я", ""));
                            Array.Copy(temp, 0, inGPRSModem, 302, temp.Length);
                            // A 20-character second password puts its 255 at 322, the last byte of
                            // the 323-byte block.
                            inGPRSModem[302 + temp.Length] = 255;

                            temp = new byte[5];
                            // The ATS number goes in as plain ASCII from offset 165, with no
                            // padding and no terminator.
                            temp = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._nummATS);
                            System.Array.Copy(temp, 0, inGPRSModem, 165, temp.Length);
                            inGPRSModem[1] = (byte)((ModemGSMLav)_arrModem[nummKomm])._isGTS;
                            inGPRSModem[98] = (byte)((ModemGSMLav)_arrModem[nummKomm])._dialNumm;
                            inGPRSModem[96] = (byte)((ModemGSMLav)_arrModem[nummKomm])._waitAnswer;

                            inGPRSModem[2] = (byte)((ModemGSMLav)_arrModem[nummKomm])._countSIM;

                            // Removes the links of every type-4 modem of this device, whatever its
                            // modem number, before this modem's links are rebuilt below.
                            Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
               " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in " +
              "(select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
               " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " +
              " КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4)");

                            OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
                            // An existing row is found by device, type code 4 and the 1-based
                            // modem number.
                            DataView dView = Func.SelectDb(DBConnectionManager.connIntegr,
                            "select КОД_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + _idPribor +
                            " and КОД_ТИПА_МОДЕМА = 4 and НОМЕР_МОДЕМА = " + (nummKomm + 1)
                            );
                            int idModem = -1;
                            if (dView != null && dView.Count != 0)
                            {
                                ((ModemGSMLav)_arrModem[nummKomm])._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                                ((ModemGSMLav)_arrModem[nummKomm])._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                                idModem = Convert.ToInt32(dView[0]["КОД_МОДЕМА"]);

                                command.CommandText = "update МОДЕМ set КОД_ТИПА_МОДЕМА= 4" +
                                     ",ИДЕНТИФИКАТОР = " + ((ModemGSMLav)_arrModem[nummKomm])._identifKomm + ",ДАННЫЕ = @Data" +
                                     ",ПРИОРИТЕТ = " + (nummKomm + 1) + ",Test = " + ((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage +
                                     ",TestRepeat = " + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage +
                                     ",Page = " + ((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt + ",ПАРОЛЬ = " + ((ModemGSMLav)_arrModem[nummKomm])._identParol + ",GprsEnabled = " +
                                   inGPRSModem[175] + ",LocalPort = " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal + ",RemotePort = " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout
                                   + ", КОД_ГОРОДА = " + ((ModemGSMLav)_arrModem[nummKomm])._city +
                                    " where КОД_МОДЕМА = " + idModem;
                                // The settings block is the only parameter. OleDb binds it by
                                // position to the single @Data mark, so the parameter's name is
                                // not used for matching.
                                OleDbParameter Data = new OleDbParameter("@Data", inGPRSModem);
                                command.Parameters.Add(Data);
                                command.ExecuteNonQuery();
                            }
                            else
                            {

                                // A new row gets nummKomm + 1 as both ПРИОРИТЕТ and НОМЕР_МОДЕМА,
                                // and type 4 as ВЕРСИЯ. Its key is then read back as the largest
                                // КОД_МОДЕМА of this device, which assumes the new row has that
                                // key.
                                command.CommandText = "insert into МОДЕМ" +
                                    "(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, Test, TestRepeat, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ,ВЕРСИЯ, GprsEnabled, LocalPort, RemotePort, КОД_ГОРОДА) values " +
                                    "(" + _idPribor + ",4" + ",@Data" + "," + (nummKomm + 1) + "," +
                                    ((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage + "," + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage +
                                    "," + ((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt + "," + (nummKomm + 1) + "," + ((ModemGSMLav)_arrModem[nummKomm])._identifKomm +
                                     "," + ((ModemGSMLav)_arrModem[nummKomm])._identParol + ",4" + "," + inGPRSModem[175] + "," + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal +
                                    "," + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + "," + ((ModemGSMLav)_arrModem[nummKomm])._city + ")";

                                OleDbParameter Data = new OleDbParameter("@Data", inGPRSModem);
                                command.Parameters.Add(Data);
                                command.ExecuteNonQuery();
                                DataView dData = Func.SelectDb(DBConnectionManager.connIntegr,
                                "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + _idPribor);
                                idModem = Convert.ToInt32(dData[0][0]);
                            }

                            // Both channel keys stay -1 until a channel is found or created. The
                            // loop handles only i = 0 and i = 1, so with _countSIM = 0 no channel
                            // is touched.
                            int idCanlS1 = -1;
                            int idCanlS2 = -1;
                            for (int i = 0; i < ((ModemGSMLav)_arrModem[nummKomm])._countSIM; i++)
                            {
                                if (i == 0)
                                {
                                    // The SIM 1 channel is the КАНАЛ row of type 2 with number 1
                                    // under this modem. With GPRS off, or GPRS on with no APN 1,
                                    // only the phone is set and login and password are cleared;
                                    // with an APN, all four fields are set.
                                    DataView dViewS1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idModem +
                                         " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 1");
                                    if (dViewS1 != null && dViewS1.Count != 0)
                                    {
                                        idCanlS1 = Convert.ToInt32(dViewS1[0][0]);
                                        if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                        {
                                            executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?,ЛОГИН = '',ПАРОЛЬ= ''" + " where КОД_КАНАЛА = " + idCanlS1,
                                                ((ModemGSMLav)_arrModem[nummKomm])._nummSim1);

                                        }
                                        else
                                        {
                                            if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "")
                                            {
                                                executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?, СОЕДИНЕНИЕ = ?,ЛОГИН = ?,ПАРОЛЬ= ?  where КОД_КАНАЛА = " + idCanlS1,
                                                    ((ModemGSMLav)_arrModem[nummKomm])._nummSim1, ((ModemGSMLav)_arrModem[nummKomm])._accessPointName1,
                                                    ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1, ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1);
                                            }
                                            else
                                            {
                                                executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?,ЛОГИН = '',ПАРОЛЬ= ''" +
                                                    " where КОД_КАНАЛА = " + idCanlS1, ((ModemGSMLav)_arrModem[nummKomm])._nummSim1);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                        {
                                            executeWithParams("insert into КАНАЛ" +
                                           "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР)values (" +
                                           idModem + ",2,?,1)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim1);
                                        }
                                        else
                                            if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "")
                                            {
                                                executeWithParams("insert into КАНАЛ" +
                                               "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР,СОЕДИНЕНИЕ,ЛОГИН,ПАРОЛЬ)values (" +
                                               idModem + ",2,?,1,?,?,?)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim1, ((ModemGSMLav)_arrModem[nummKomm])._accessPointName1,
                                               ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1, ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1);
                                        }
                                            else
                                            {
                                                executeWithParams("insert into КАНАЛ" +
                                              "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР)values (" +
                                              idModem + ",2,?,1)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim1);
                                            }

                                        // The new channel's key is read as the largest КОД_КАНАЛА
                                        // in the whole table, with no filter by modem.
                                        DataView dViewC = Func.SelectDb(DBConnectionManager.connIntegr,
                                        "select Max(КОД_КАНАЛА) from КАНАЛ");
                                        idCanlS1 = Convert.ToInt32(dViewC[0][0]);


                                    }

                                }
                                else
                                    if (i == 1)
                                    {

                                        // The SIM 2 channel (type 2, number 2) follows the same
                                        // rules, using APN 2 with 'я' removed.
                                        DataView dViewS2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idModem +
                                         " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 2");
                                        if (dViewS2 != null && dViewS2.Count != 0)
                                        {
                                            idCanlS2 = Convert.ToInt32(dViewS2[0][0]);
                                            if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                            {
                                                executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?,ЛОГИН = ''" +
                                                    ",ПАРОЛЬ= ''" +
                                         " where КОД_КАНАЛА = " + idCanlS2, ((ModemGSMLav)_arrModem[nummKomm])._nummSim2);
                                            }
                                            else
                                            {
                                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "")
                                                {
                                                    executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?, СОЕДИНЕНИЕ = ?,ЛОГИН = ?" +
                                                    ",ПАРОЛЬ= ?" +
                                         " where КОД_КАНАЛА = " + idCanlS2, ((ModemGSMLav)_arrModem[nummKomm])._nummSim2,
                                                    ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", ""), ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2,
                                                    ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2);
                                                }
                                                else
                                                {
                                                    executeWithParams("update КАНАЛ set ТЕЛЕФОН = ?,ЛОГИН = ''" +
                                                   ",ПАРОЛЬ= ''" +
                                        " where КОД_КАНАЛА = " + idCanlS2, ((ModemGSMLav)_arrModem[nummKomm])._nummSim2);
                                                }
                                            }



                                        }
                                        else
                                        {
                                            if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                            {
                                                executeWithParams("insert into КАНАЛ" +
                                                                                         "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР)values (" +
                                                                                         idModem + ",2,?,2)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim2);
                                            }
                                            else
                                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "")
                                                {
                                                    executeWithParams("insert into КАНАЛ" +
                                                             "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР,СОЕДИНЕНИЕ,ЛОГИН,ПАРОЛЬ)values (" +
                                               idModem + ",2,?,2,?,?,?)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim2, ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", ""),
                                               ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2, ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2);
                                                }
                                                else
                                                {
                                                    executeWithParams("insert into КАНАЛ" +
                                                                                         "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР)values (" +
                                                                                         idModem + ",2,?,2)", ((ModemGSMLav)_arrModem[nummKomm])._nummSim2);
                                                }


                                            // As for SIM 1, the inserted key is read back as the
                                            // table-wide maximum.
                                            DataView dViewS = Func.SelectDb(DBConnectionManager.connIntegr,
                                                       "select Max(КОД_КАНАЛА) from КАНАЛ");
                                            idCanlS2 = Convert.ToInt32(dViewS[0][0]);

                                        }

                                    }
                            }

                            // Chooses where links come from. GPRS off with any SIM gives 3. With
                            // GPRS on, no APN gives 3, APN 2 with two SIMs gives 2, and APN 1 with
                            // one or two SIMs gives 1, which overrides 2. Example: GPRS on, two
                            // SIMs and both APNs give 1. With APN 2 only and one SIM, or with no
                            // SIM, it stays 0 and no links are written.
                            int typeChannel = 0;
                            if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0 && ((ModemGSMLav)_arrModem[nummKomm])._countSIM != 0)
                            {
                                typeChannel = 3;
                            }
                            if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS != 0 && ((ModemGSMLav)_arrModem[nummKomm])._countSIM != 0)
                            {
                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") == "" && ((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") == "")
                                {
                                    typeChannel = 3;
                                }
                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "" && ((ModemGSMLav)_arrModem[nummKomm])._countSIM == 2)
                                {
                                    typeChannel = 2;
                                }
                                if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "")
                                {
                                    if (((ModemGSMLav)_arrModem[nummKomm])._countSIM == 2 || ((ModemGSMLav)_arrModem[nummKomm])._countSIM == 1)
                                    {
                                        typeChannel = 1;
                                    }
                                }
                            }

                            if (typeChannel == 1)
                            {

                                // Source is SIM 1. The first pass links slots marked 2 using the
                                // repeat period as ВРЕМЯ; the second pass links slots marked 255
                                // with ВРЕМЯ 40. Priority is the slot position j + 1 in both
                                // passes, across the 6 fixed slots.
                                for (int j = 0; j < 6; j++)
                                {

                                    if (((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j].idCanal == 2)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                            "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                            idCanlS1 + "," + ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idKodCanal + "," + (j + 1) + "," + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage + ")");
                                    }
                                }
                                for (int j = 0; j < 6; j++)
                                {

                                    if (((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idCanal == 255)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                            "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                            idCanlS1 + "," + ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idKodCanal + "," + (j + 1) + "," + 40 + ")");
                                    }
                                }
                            }

                            // Source is SIM 2, in a single pass over the 6 slots: slots marked 2
                            // get the repeat period, slots marked 255 get 40, and each has
                            // priority j + 1.
                            if (typeChannel == 2)
                            {
                                for (int j = 0; j < 6; j++)
                                {

                                    if (((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idCanal == 2)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                            "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                            idCanlS2 + "," + ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idKodCanal + "," + (j + 1) + "," + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage + ")");
                                    }
                                    if (((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idCanal == 255)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                            "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                            idCanlS2 + "," + ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idKodCanal + "," + (j + 1) + "," + 40 + ")");
                                    }
                                }
                            }
                            // Source is SIM 1, and only slots marked 255 are linked, each with
                            // ВРЕМЯ 40.
                            if (typeChannel == 3)
                            {

                                for (int j = 0; j < 6; j++)
                                {

                                    if (((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idCanal == 255)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                            "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                            idCanlS1 + "," + ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[j]._idKodCanal + "," + (j + 1) + "," + 40 + ")");
                                    }
                                }
                            }

                            // Both branches above assign idModem, so this journal row (code 3) is
                            // written for new and updated GSM modems alike.
                            if (idModem != -1)
                            {


                                Func.InsertDb(DBConnectionManager.connArchiv,
                              "insert into Journal(B, D, C, E, G) values (3, 6, " + idModem + ", Now, 'Модем')");

                            }

                        }
                        break;
                    // IP modem, handled as ModemIP and stored as МОДЕМ type code 3 with a 322-byte
                    // block in which byte 48 is set to 1.
                    case 2:
                        if (_arrModem[nummKomm] != null)
                        {
                            if (((ModemIP)_arrModem[nummKomm])._identifKomm == 0 && ((ModemIP)_arrModem[nummKomm])._identParol == 0)
                            {
                                // This overload also reads _syn, but it draws from the larger IP
                                // range.
                                generateIdentifIP(_arrModem[nummKomm], nummKomm + 1);
                            }

                            byte[] inETHModem = new byte[322];
                            inETHModem[48] = 1;
                            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                            byte[] temp = new byte[15];

                            // Addresses are stored as dotted ASCII text in 15-byte fields: LAN at
                            // 49, mask at 64, gateway at 79 and WAN at 131. A shorter text leaves
                            // the rest of its field at 0.
                            temp = asciiEncoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN));
                            System.Array.Copy(temp, 0, inETHModem, 49, temp.Length);

                            temp = asciiEncoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._maskNet));
                            System.Array.Copy(temp, 0, inETHModem, 64, temp.Length);

                            temp = new byte[15];
                            temp = asciiEncoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._gateway));
                            System.Array.Copy(temp, 0, inETHModem, 79, temp.Length);

                            temp = new byte[15];
                            temp = asciiEncoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN));
                            System.Array.Copy(temp, 0, inETHModem, 131, temp.Length);

                            temp = new byte[2];
                            // The single UDP port goes to offset 94 and is written below as both
                            // LocalPort and RemotePort.
                            temp = BitConverter.GetBytes(((ModemIP)_arrModem[nummKomm])._UDPPort);
                            System.Array.Copy(temp, 0, inETHModem, 94, 2);
                            inETHModem[97] = (byte)((ModemIP)_arrModem[nummKomm])._modePribor;
                            inETHModem[129] = (byte)((ModemIP)_arrModem[nummKomm])._intervalTestMessage;
                            inETHModem[130] = (byte)((ModemIP)_arrModem[nummKomm])._countRepeatMessage;
                            inETHModem[147] = (byte)((ModemIP)_arrModem[nummKomm])._nummKeyCrypt;


                            // As in the GSM case, links of every type-3 modem of this device are
                            // removed first.
                            Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in " +
               "(select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
                " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " +
               " КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 3)");


                            DataView dView = Func.SelectDb(DBConnectionManager.connIntegr,
                              "select КОД_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + _idPribor +
                              " and КОД_ТИПА_МОДЕМА = 3 and НОМЕР_МОДЕМА = " + (nummKomm + 1)
                              );
                            int idModem = -1;

                            if (dView != null && dView.Count != 0)
                            {
                                ((ModemIP)_arrModem[nummKomm])._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                                ((ModemIP)_arrModem[nummKomm])._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                                // Column 0 of the lookup is КОД_МОДЕМА, because it comes first in
                                // the select list.
                                idModem = Convert.ToInt32(dView[0][0]);

                                OleDbCommand command1 = DBConnectionManager.connIntegr.CreateCommand();

                                // Unlike the GSM update, ПРИОРИТЕТ gets _modePribor, and the test
                                // values go to ТЕСТ and ТЕСТ_ПОВТОР rather than Test and
                                // TestRepeat.
                                command1.CommandText = "update МОДЕМ set КОД_ТИПА_МОДЕМА= 3,ИДЕНТИФИКАТОР = " + ((ModemIP)_arrModem[nummKomm])._identifKomm + ",ДАННЫЕ = @Data" + ",ПРИОРИТЕТ= " +
                                    ((ModemIP)_arrModem[nummKomm])._modePribor + ",ТЕСТ=" + ((ModemIP)_arrModem[nummKomm])._intervalTestMessage + ",ТЕСТ_ПОВТОР=" + ((ModemIP)_arrModem[nummKomm])._countRepeatMessage
                                    + ",Page=" + ((ModemIP)_arrModem[nummKomm])._nummKeyCrypt + ",LocalPort = " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ",RemotePort = " + ((ModemIP)_arrModem[nummKomm])._UDPPort + " where КОД_ПРИБОРА = "
                                    + _idPribor + " and КОД_МОДЕМА = " + dView[0][0];



                                OleDbParameter Data = new OleDbParameter("@Data", inETHModem);
                                command1.Parameters.Add(Data);
                                command1.ExecuteNonQuery();
                                Func.InsertDb(DBConnectionManager.connArchiv,
                             "insert into Journal(B, D, C, E, G) values (3, 6, " + idModem + ", Now, 'Модем')");

                            }
                            else
                            {
                                OleDbCommand command1 = DBConnectionManager.connIntegr.CreateCommand();

                                command1 = DBConnectionManager.connIntegr.CreateCommand();
                                // The IP insert stores the generated ПАРОЛЬ along with the identifier.
                                command1.CommandText = "insert into МОДЕМ" +
                                    "(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ,LocalPort,RemotePort) values " +
                                    "(" + _idPribor + ",3" + ",@Data" + "," + ((ModemIP)_arrModem[nummKomm])._modePribor + "," +
                                    ((ModemIP)_arrModem[nummKomm])._intervalTestMessage + "," + ((ModemIP)_arrModem[nummKomm])._countRepeatMessage +
                                    "," + ((ModemIP)_arrModem[nummKomm])._nummKeyCrypt + "," + (nummKomm + 1) + "," + ((ModemIP)_arrModem[nummKomm])._identifKomm +
                                    "," + ((ModemIP)_arrModem[nummKomm])._identParol +
                                    "," + ((ModemIP)_arrModem[nummKomm])._UDPPort + "," + ((ModemIP)_arrModem[nummKomm])._UDPPort + ")";

                                OleDbParameter Data = new OleDbParameter("@Data", inETHModem);
                                command1.Parameters.Add(Data);
                                command1.ExecuteNonQuery();
                                // The new key is the largest КОД_МОДЕМА in the whole МОДЕМ table,
                                // not just this device's.
                                DataView dData = Func.SelectDb(DBConnectionManager.connIntegr,
                                "select Max(КОД_МОДЕМА) from МОДЕМ");
                                idModem = Convert.ToInt32(dData[0][0]);

                                // A new IP modem gets one journal row, with code 1.
                                Func.InsertDb(DBConnectionManager.connArchiv,
                              "insert into Journal(B, D, C, E, G) values (1, 6, " + idModem + ", Now, 'Модем')");

                            }

                            // The first КАНАЛ row of the modem is taken as its IP channel,
                            // whatever its type. The update writes the LAN address as ТЕЛЕФОН and
                            // the WAN address to every channel of this modem.
                            DataView dViewCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idModem);
                            int idCanalIP = 0;
                            if (dViewCanal != null && dViewCanal.Count != 0)
                            {
                                idCanalIP = Convert.ToInt32(dViewCanal[0][0]);
                                Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN) + "',WanAddress = '" +
                                    Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN) + "' where КОД_МОДЕМА=" + idModem);
                            }
                            else
                            {
                                // The four-argument InsertDb call names the table and key column,
                                // and its return value is used as the new channel's key.
                                idCanalIP = Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ" +
                              "(КОД_МОДЕМА,КОД_ТИПА_КАНАЛА,ТЕЛЕФОН,НОМЕР, WanAddress)values (" +
                              idModem + ",3,'" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN) + "',1,'" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN) + "')", "КАНАЛ",
                                  "КОД_КАНАЛА");
                            }

                            // One link is made, to _idDestination, with priority 1 and ВРЕМЯ 40.
                            Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА" +
                           "(КОД_КАНАЛА_ИСТОЧНИКА,КОД_КАНАЛА_ПОЛУЧАТЕЛЯ,ПРИОРИТЕТ, ВРЕМЯ)values (" +
                           idCanalIP + "," + ((ModemIP)_arrModem[nummKomm])._idDestination + ",1, 40)");

                        }
                        break;
                }
            }
            catch
            {
                ERROR = -1;
            }
            return ERROR;
        }
        /// <summary>
        /// запись в базу данных комуникационных прибороов
        /// </summary>
        public virtual int kommGEWriteDB(int nummKomm)
        {
            // Saves a ModemV6Lav as МОДЕМ type code 6 with a 700-byte block. There is no try here,
            // so database errors propagate to the caller, and the method returns 0 whenever it
            // finishes.
            byte[] modemsSettingsV6 = new byte[700];
            // These channel keys stay 0 when their section is turned off, and the rule loop below
            // skips any source that is not above 0.
            int oldidCanalGPRS_WireSIM1 = 0;
            int oldidCanalGPRS_WireSIM2 = 0;
            int oldidCanalWiFi = 0;
            int oldidCanalGprsWireSim = 0;

            // nummKomm + 1 is used here as the modem number for the lookup done when syncing.
            if (((ModemV6Lav)_arrModem[nummKomm])._identifKomm == 0 && ((ModemV6Lav)_arrModem[nummKomm])._identParol == 0)
            {
                generateIdentifGSM(_arrModem[nummKomm], nummKomm + 1);
            }

            DataView dView2 = Func.SelectDb(DBConnectionManager.connIntegr,
                            "select КОД_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " + _idPribor +
                            " and КОД_ТИПА_МОДЕМА = 6 and НОМЕР_МОДЕМА = " + (nummKomm + 1)
                            );
            OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
            bool addModem = false;
            if (dView2 != null && dView2.Count != 0)
            {
                // _kodModema is a field, and every later step of this method uses it as the modem
                // key.
                _kodModema = Convert.ToInt32(dView2[0]["КОД_МОДЕМА"]);
                addModem = false;
            }
            else
            {
                command.CommandText = "Insert into МОДЕМ (КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ, Page, AlarmAtGprsLost, КОД_ГОРОДА, GprsEnabled) values(" +
                _idPribor + ", 6, " + (nummKomm + 1) + ", " + ((ModemV6Lav)_arrModem[nummKomm])._identifKomm + ", " + ((ModemV6Lav)_arrModem[nummKomm])._identParol + ", " +
                ((ModemV6Lav)_arrModem[nummKomm])._nummKeyCrypt + ", " + ((ModemV6Lav)_arrModem[nummKomm])._reaction + ", " + ((ModemV6Lav)_arrModem[nummKomm])._city + ", " +
                ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled + ") ";
                command.ExecuteNonQuery();

                DataView dData = Func.SelectDb(DBConnectionManager.connIntegr,
                               "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + _idPribor);
                _kodModema = Convert.ToInt32(dData[0][0]);
                addModem = true;

            }

            // All links of this modem are removed before any channel below is deleted, so a
            // deleted channel leaves no links; links are then rebuilt from the rules below.
            Func.UpdateDb(DBConnectionManager.connIntegr, "Delete * from КАНАЛЫ_МОДЕМА where КОД_КАНАЛА_ИСТОЧНИКА in" +
                "(Select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА=" + _kodModema + ")");
            // With at least one SIM, bytes 323 and 324 hold SIM 1's check and balance intervals.
            // Func.GetChannelID(2, 1, key) provides the type-2, number-1 channel, which then gets
            // the phone, APN, login, password and balance USSD string.
            if (((ModemV6Lav)_arrModem[nummKomm])._countSIM > 0)
            {
                modemsSettingsV6[323] = (byte)((ModemV6Lav)_arrModem[nummKomm])._intervalCheckCSDSim1;
                modemsSettingsV6[324] = (byte)((ModemV6Lav)_arrModem[nummKomm])._intervalQueryBalansSim1;
                oldidCanalGPRS_WireSIM1 = Func.GetChannelID(2, 1, _kodModema);
                executeWithParams("Update КАНАЛ set ТЕЛЕФОН=?, СОЕДИНЕНИЕ=?, ЛОГИН=?, ПАРОЛЬ=?, BalanceString=? where КОД_КАНАЛА=" + oldidCanalGPRS_WireSIM1,
                    ((ModemV6Lav)_arrModem[nummKomm])._nummSim1, ((ModemV6Lav)_arrModem[nummKomm])._accessPointName1, ((ModemV6Lav)_arrModem[nummKomm])._userNameSIM1,
                    ((ModemV6Lav)_arrModem[nummKomm])._passwordSIM1, ((ModemV6Lav)_arrModem[nummKomm])._USSDQueryBalansSim1);
            }
            else
            {
                // With no SIM, any existing SIM 1 channel is deleted; its links are already gone.
                Func.UpdateDb(DBConnectionManager.connIntegr, "Delete from КАНАЛ where КОД_ТИПА_КАНАЛА = 2 and НОМЕР= 1 and КОД_МОДЕМА=" + _kodModema);
            }
            // A second SIM needs _countSIM above 1; its intervals go to bytes 580 and 581, and its
            // channel is type 2, number 2.
            if (((ModemV6Lav)_arrModem[nummKomm])._countSIM > 1)
            {
                modemsSettingsV6[580] = (byte)((ModemV6Lav)_arrModem[nummKomm])._intervalCheckCSDGPRSSim2;
                modemsSettingsV6[581] = (byte)((ModemV6Lav)_arrModem[nummKomm])._intervalQueryBalansSim2;
                oldidCanalGPRS_WireSIM2 = Func.GetChannelID(2, 2, _kodModema);
                executeWithParams("Update КАНАЛ set ТЕЛЕФОН=?, СОЕДИНЕНИЕ=?, ЛОГИН=?, ПАРОЛЬ=?, BalanceString=? where КОД_КАНАЛА=" + oldidCanalGPRS_WireSIM2,
                    ((ModemV6Lav)_arrModem[nummKomm])._nummSim2, ((ModemV6Lav)_arrModem[nummKomm])._accessPointName2, ((ModemV6Lav)_arrModem[nummKomm])._userNameSIM2,
                    ((ModemV6Lav)_arrModem[nummKomm])._passwordSIM2, ((ModemV6Lav)_arrModem[nummKomm])._USSDQueryBalansSim2);
            }
            else
            {
                Func.UpdateDb(DBConnectionManager.connIntegr, "Delete from КАНАЛ where КОД_ТИПА_КАНАЛА = 2 and НОМЕР= 2 and КОД_МОДЕМА=" + _kodModema);
            }


            // A non-empty Wi-Fi network name keeps the type-3, number-1 channel and stores the
            // name and password there; an empty or null name deletes it.
            if (!String.IsNullOrEmpty(((ModemV6Lav)_arrModem[nummKomm])._accessPointNameWiFi))
            {
                oldidCanalWiFi = Func.GetChannelID(3, 1, _kodModema);
                executeWithParams("Update КАНАЛ set СОЕДИНЕНИЕ=?, ПАРОЛЬ=? where КОД_КАНАЛА=" + oldidCanalWiFi,
                    ((ModemV6Lav)_arrModem[nummKomm])._accessPointNameWiFi, ((ModemV6Lav)_arrModem[nummKomm])._passPointNameWiFi);
            }
            else
            {
                Func.UpdateDb(DBConnectionManager.connIntegr, "Delete from КАНАЛ where КОД_ТИПА_КАНАЛА = 3 and НОМЕР= 1 and КОД_МОДЕМА=" + _kodModema);
            }
            if (!Func.comparArr(((ModemV6Lav)_arrModem[nummKomm])._IPAddressLAN, new byte[] { 0, 0, 0, 0 }))
            {

                Array.Copy(((ModemV6Lav)_arrModem[nummKomm])._IPAddressLAN, 0, modemsSettingsV6, 49, 4);
                Array.Copy(((ModemV6Lav)_arrModem[nummKomm])._maskNet, 0, modemsSettingsV6, 64, 4);
                Array.Copy(((ModemV6Lav)_arrModem[nummKomm])._gateway, 0, modemsSettingsV6, 79, 4);
                oldidCanalGprsWireSim = Func.GetChannelID(3, 2, _kodModema);
                Func.UpdateDb(DBConnectionManager.connIntegr, "Update КАНАЛ set ТЕЛЕФОН='" + Func.convertIPArrByteToStrint(((ModemV6Lav)_arrModem[nummKomm])._IPAddressLAN) + "' where КОД_КАНАЛА=" + oldidCanalGprsWireSim);
            }
            else
            {
                Func.UpdateDb(DBConnectionManager.connIntegr, "Delete from КАНАЛ where КОД_ТИПА_КАНАЛА = 3 and НОМЕР= 2 and КОД_МОДЕМА=" + _kodModema);
            }


            // Byte 2 holds the SIM count, and offsets 178 and 180 take the low two bytes of each
            // UDP port, as in the GSM block.
            modemsSettingsV6[2] = (byte)((ModemV6Lav)_arrModem[nummKomm])._countSIM;


            byte[] temp = new byte[2];
            temp = BitConverter.GetBytes(((ModemV6Lav)_arrModem[nummKomm])._UDPPortLocal);
            Array.Copy(temp, 0, modemsSettingsV6, 178, 2);

            temp = new byte[2];
            temp = BitConverter.GetBytes(((ModemV6Lav)_arrModem[nummKomm])._UDPPortRemout);
            Array.Copy(temp, 0, modemsSettingsV6, 180, 2);

            // GPRS intervals go to Test and TestRepeat, and Ethernet/Wi-Fi intervals go to ТЕСТ
            // and ТЕСТ_ПОВТОР. Identifier and password are written here too, so a new row gets
            // them twice.
            command.CommandText = "update МОДЕМ set GprsEnabled = " + ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled + ", Test = " + ((ModemV6Lav)_arrModem[nummKomm])._intervalTestMessage +
                                    ", TestRepeat = " + ((ModemV6Lav)_arrModem[nummKomm])._periodRepeatMessage + ", AlarmAtGprsLost = " + ((ModemV6Lav)_arrModem[nummKomm])._reaction +
                                    ", ТЕСТ = " + ((ModemV6Lav)_arrModem[nummKomm])._intervalMessEthWiFi + ", ТЕСТ_ПОВТОР = " + ((ModemV6Lav)_arrModem[nummKomm])._intervalRepeatMessEthWiFi
                                    + ", ДАННЫЕ = @Data" + ", LocalPort = " + ((ModemV6Lav)_arrModem[nummKomm])._UDPPortLocal + ", RemotePort = " + ((ModemV6Lav)_arrModem[nummKomm])._UDPPortRemout
                                    + ", ИДЕНТИФИКАТОР= " + ((ModemV6Lav)_arrModem[nummKomm])._identifKomm + ", ПАРОЛЬ= " + ((ModemV6Lav)_arrModem[nummKomm])._identParol + ", КОД_ГОРОДА = " + ((ModemV6Lav)_arrModem[nummKomm])._city +

                                    " where КОД_МОДЕМА = " + _kodModema;

            OleDbParameter Data = new OleDbParameter("@Data", modemsSettingsV6);
            command.Parameters.Add(Data);
            command.ExecuteNonQuery();
            // k counts every rule, skipped ones included, so a link's priority is its rule's
            // position plus 1. Example: if rule 0 has no channel and rule 1 is linked, that link
            // gets priority 2.
            int k = 0;
            int temp2 = 0;
            foreach (ruleDial o in _arrRuleDial)
            {
                temp2 = 0;
                // Interface types 0, 2 and 6 use the SIM 1 channel; 1, 3 and 7 use SIM 2; 4 uses
                // Wi-Fi and 5 the wired channel. Any other value leaves 0, and that rule is
                // skipped.
                switch (o._typeInterfice)
                {
                    case 0:
                        temp2 = oldidCanalGPRS_WireSIM1;
                        break;
                    case 1:
                        temp2 = oldidCanalGPRS_WireSIM2;
                        break;

                    case 2:
                        temp2 = oldidCanalGPRS_WireSIM1;
                        break;

                    case 3:
                        temp2 = oldidCanalGPRS_WireSIM2;
                        break;

                    case 4:
                        temp2 = oldidCanalWiFi;
                        break;

                    case 5:
                        temp2 = oldidCanalGprsWireSim;
                        break;
                    case 6:
                        temp2 = oldidCanalGPRS_WireSIM1;
                        break;

                    case 7:
                        temp2 = oldidCanalGPRS_WireSIM2;
                        break;
                }
                // All links were deleted at the start, so this check only stops a repeated source
                // and destination pair within _arrRuleDial from being inserted twice; the
                // interface type is stored as ProtocolType.
                DataView temp3 = Func.SelectDb(DBConnectionManager.connIntegr, "select * from " +
                                        "КАНАЛЫ_МОДЕМА where КОД_КАНАЛА_ПОЛУЧАТЕЛЯ = " + o._kodPhone +
                                     " and КОД_КАНАЛА_ИСТОЧНИКА = " + temp2);
                if (temp3.Count == 0 && temp2 > 0)
                {
                    Func.InsertDb(DBConnectionManager.connIntegr, "Insert into КАНАЛЫ_МОДЕМА (КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ВРЕМЯ, ProtocolType) values (" + temp2 + "," + o._kodPhone + "," + (k + 1) + ", " + o._timeSet + ", " + o._typeInterfice + ")");
                }
                k++;
            }
            // The journal code is 1 when the modem row was created in this call and 3 when it
            // already existed.
            if (addModem)
            {
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + _kodModema + ", Now, 'Модем')");
            }
            else
            {
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + _kodModema + ", Now, 'Модем')");
            }
            return 0;
        }

        /// <summary>
        /// создать код идентификации GSM
        /// </summary>
        public override void generateIdentifGSM(Modem modem, int nummModem)
        {
            // When _syn is false, new values are drawn. The identifier comes from System.Random in
            // [20128, 32767), so 32766 is the highest, and drawing repeats until no МОДЕМ row of
            // any device or type has it. The password comes from nextSecureInt in the same range,
            // checked against ПАРОЛЬ in the same way.
            if (_syn == false)
            {
                bool isVal = true;
                Random random2 = new Random();
                int identif = 128;

                while (isVal)
                {
                    identif = random2.Next(20128,32767);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + identif);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                modem._identifKomm = identif;

                isVal = true;
                int parol = 128;

                while (isVal)
                {
                    parol = nextSecureInt(20128,32767);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + parol);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                modem._identParol = parol;
            }
            else
            {
                // When syncing, the stored pair is read by device and modem number with no type
                // filter. If no row exists, both are set to 0, which callers then write as is.
                DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                                                _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dView != null && dView.Count != 0)
                {
                    modem._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                    modem._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                }
                else
                {
                    modem._identifKomm = 0;
                    modem._identParol = 0;

                }
            }
        }
        /// <summary>
        /// создать код идентификации IP
        /// </summary>
        public override void generateIdentifIP(Modem modem, int nummModem)
        {
            // Same as the GSM version but in [1000032677, 2000032677), a span of 1,000,000,000
            // that fits in int. The modem must be a ModemIP, or the cast throws.
            if (_syn == false)
            {
                bool isVal = true;
                Random random2 = new Random();
                int identif = 128;

                while (isVal)
                {
                    identif = random2.Next(1000032677, 2000032677);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + identif);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemIP)modem)._identifKomm = identif;

                isVal = true;
                int parol = 128;

                while (isVal)
                {
                    parol = nextSecureInt(1000032677, 2000032677);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + parol);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemIP)modem)._identParol = parol;
            }
            else
            {
                DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                                                _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dView != null && dView.Count != 0)
                {
                    ((ModemIP)modem)._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemIP)modem)._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemIP)modem)._identifKomm = 0;
                    ((ModemIP)modem)._identParol = 0;

                }
            }
        }

        /// <summary>
        /// создать код идентификации GSM
        /// </summary>
        public override void generateIdentifGSM(Modem modem, bool syn, int nummModem)
        {
            // Same as the two-argument GSM overload except that the sync choice comes from the syn
            // argument instead of _syn, and the modem is cast to ModemGSMLav.
            if (syn == false)
            {
                bool isVal = true;
                Random random2 = new Random();
                int identif = 128;

                while (isVal)
                {
                    identif = random2.Next(20128, 32767);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + identif);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemGSMLav)modem)._identifKomm = identif;

                isVal = true;
                int parol = 128;

                while (isVal)
                {
                    parol = nextSecureInt(20128, 32767);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + parol);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemGSMLav)modem)._identParol = parol;
            }
            else
            {
                DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                                                _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dView != null && dView.Count != 0)
                {
                    ((ModemGSMLav)modem)._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemGSMLav)modem)._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemGSMLav)modem)._identifKomm = 0;
                    ((ModemGSMLav)modem)._identParol = 0;

                }
            }
        }

        /// <summary>
        /// создать код идентификации IP
        /// </summary>
        public override void generateIdentifIP(Modem modem,bool syn, int nummModem)
        {
            // IP overload that takes the sync choice from syn, using the 1000032677 to 2000032677
            // range and a ModemIP cast.
            if (syn == false)
            {
                bool isVal = true;
                Random random2 = new Random();
                int identif = 128;

                while (isVal)
                {
                    identif = random2.Next(1000032677, 2000032677);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ИДЕНТИФИКАТОР = " + identif);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemIP)modem)._identifKomm = identif;

                isVal = true;
                int parol = 128;

                while (isVal)
                {
                    parol = nextSecureInt(1000032677, 2000032677);
                    DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where ПАРОЛЬ = " + parol);
                    if (dView != null && dView.Count != 0)
                    {
                        isVal = true;
                    }
                    else
                    {
                        isVal = false;
                    }
                }
                ((ModemIP)modem)._identParol = parol;
            }
            else
            {
                DataView dView = Func.SelectDb(DBConnectionManager.connIntegr, "select ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ where КОД_ПРИБОРА = " +
                                                _idPribor + " and НОМЕР_МОДЕМА = " + nummModem);
                if (dView != null && dView.Count != 0)
                {
                    ((ModemIP)modem)._identifKomm = Convert.ToInt32(dView[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemIP)modem)._identParol = Convert.ToInt32(dView[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemIP)modem)._identifKomm = 0;
                    ((ModemIP)modem)._identParol = 0;

                }
            }
        }

        /// <summary>
        /// Если надо удалить GPRS, GSM, IP
        /// </summary>
        public virtual void isModemToDel()
        {
            // Only the first two entries of _listKomm are checked; an entry named "no" deletes
            // modem number 1 or 2 of this device.
            if (_listKomm.Count > 0 && _listKomm[0].name == "no")
            {
                // Links are deleted first because their subquery finds them through КАНАЛ; after
                // the channels were gone it would match nothing. Channels are deleted before the
                // modem for the same reason, since they are found through МОДЕМ.
                Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in " +
               "(select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
                " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " +
               " КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = 1)");

                Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ " +
                " where КОД_МОДЕМА in (select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = "
                + _idPribor + " and НОМЕР_МОДЕМА = 1)");

                Func.InsertDb(DBConnectionManager.connIntegr, "delete from МОДЕМ " +
               " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = 1");

            }
            if (_listKomm.Count > 1 && _listKomm[1].name == "no")
            {
                Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА " +
                " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in " +
               "(select КАНАЛ.КОД_КАНАЛА from КАНАЛ " +
                " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " +
               " КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = 2)");

                Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ " +
                " where КОД_МОДЕМА in (select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = 2)");

                Func.InsertDb(DBConnectionManager.connIntegr, "delete from МОДЕМ " +
               " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = 2");
            }
        }
        /// <summary>
        /// формирование коммуникационного массива конфигурации
        /// </summary>
        public virtual void arrPriborInByteKommGall(byte[] b)
        {

        }

        /// <summary>
        /// A new empty list is returned on each call, so this device type reports no error fields.
        /// </summary>
        public override List<errorParamm> getErrorControlField()
        {
            return new List<errorParamm>();
        }
    }
}
