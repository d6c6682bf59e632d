/*
 * Saves the communication modules (modems) set up on a device into the OleDb databases held by
 * DBConnectionManager. kommInDBUpdate takes the modem in slot nummKomm and packs its settings into
 * a fixed-layout byte block. It then inserts or updates the МОДЕМ row for this device and modem
 * type, inserts or updates its КАНАЛ rows, and rebuilds its КАНАЛЫ_МОДЕМА link rows. Last, it
 * writes one Journal row through the archive connection. New row ids are read back with Max
 * queries straight after each insert, so each insert and its Max select must stay next to each
 * other. The two other virtual methods are empty defaults.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
namespace UsbPribors
{
    public partial class Pribor
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL string literal; it's
        /// becomes it''s. A null value throws, because Replace is called on it.
        /// </summary>
        private static string sqlEscape(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Saves one modem by branching on its _typeModem. Statements go out one at a time through
        /// Func.InsertDb, Func.SelectDb and direct OleDbCommand calls on connIntegr, and the
        /// Journal row is written last on connArchiv.
        /// </summary>
        public virtual void kommInDBUpdate(int nummKomm)
        {
          

            // nummKomm must index a non-null element of _arrModem, because _typeModem is read
            // here. Only types 1 and 2 have a branch; any other type saves nothing.
            switch (_arrModem[nummKomm]._typeModem)
            {
                #region ModemGSM

                // Type 1 is a GSM modem. It is read as ModemGSMLav and saved in МОДЕМ with
                // КОД_ТИПА_МОДЕМА 4.
                case 1:
                    if (_arrModem[nummKomm] != null)
                    {
                        // Layout of the 323-byte block saved as ДАННЫЕ: byte 1 GTS flag, 2 SIM
                        // count, 96 wait answer, 98 dial number, 146 state id, 147 key number,
                        // 174–177 single-byte settings, 178–179 and 180–181 local and remote UDP
                        // ports. Six text fields padded with 255 follow: 182–211 APN 1, 212–231
                        // user 1, 232–251 password 1, 252–281 APN 2, 282–301 user 2, 302–321
                        // password 2. Bytes never written, including 322, stay 0.
                        byte[] arr = new byte[323];
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        byte[] ccd = new byte[15];
                        // With no own GTS number, the GTS flag is forced to 0 on the modem object
                        // itself, so byte 1 and any later reader of _isGTS see 0.
                        if (((ModemGSMLav)_arrModem[nummKomm])._nummOwnGTS == "")
                        {
                            ((ModemGSMLav)_arrModem[nummKomm])._isGTS = 0;
                        }
                        // Each single-byte field keeps only the low 8 bits of its value; 300 would
                        // be stored as 44.
                        arr[175] = (byte)((ModemGSMLav)_arrModem[nummKomm])._isGPRS;
                        arr[174] = (byte)((ModemGSMLav)_arrModem[nummKomm])._timeSwitchSIM;
                        arr[176] = (byte)((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage;
                        arr[177] = (byte)((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage;
                        arr[147] = (byte)((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt;
                        arr[146] = (byte)_idState;
                        ccd = new byte[2];
                        // BitConverter uses the machine's byte order and only its first two bytes
                        // are copied. On a little-endian machine, port 5000 (0x1388) is stored as
                        // 0x88, 0x13 at 178–179.
                        ccd = BitConverter.GetBytes(((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal);
                        Array.Copy(ccd, 0, arr, 178, 2);
                        ccd = new byte[2];
                        ccd = BitConverter.GetBytes(((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout);
                        Array.Copy(ccd, 0, arr, 180, 2);
                        // Each text field is first filled with 255. The ASCII bytes of the text,
                        // with every я removed, are then laid over its start, and one 255 follows
                        // them, so 255 serves both as padding and as the end marker.
                        ccd = new byte[30];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 182, 30);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 182, ccd.Length);
                        // A 29-byte name puts the end marker at 211, the last byte of its field. A
                        // 30-byte name puts it at 212, which the SIM 1 user name field below then
                        // rewrites.
                        arr[182 + ccd.Length] = (byte)255;
                        ccd = new byte[30];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 252, 30);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 252, ccd.Length);
                        arr[252 + ccd.Length] = (byte)255;


                        // User names for SIM 1 and SIM 2 take 20 bytes each, at 212 and 282, and
                        // follow the same fill, copy and end-marker steps as the APN fields.
                        ccd = new byte[20];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 212, 20);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 212, ccd.Length);
                        arr[212 + ccd.Length] = (byte)255;
                        ccd = new byte[20];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 282, 20);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 282, ccd.Length);
                        arr[282 + ccd.Length] = (byte)255;


                        // Passwords for SIM 1 and SIM 2 take 20 bytes each, at 232 and 302, and
                        // are packed the same way.
                        ccd = new byte[20];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 232, 20);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 232, ccd.Length);
                        arr[232 + ccd.Length] = (byte)255;
                        ccd = new byte[20];
                        Func.fillArrayByte(ccd, (byte)255);
                        Array.Copy(ccd, 0, arr, 302, 20);
                        ccd = Func.ToAsciiArray(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2.Replace("я", ""));
                        Array.Copy(ccd, 0, arr, 302, ccd.Length);
                        arr[302 + ccd.Length] = (byte)255;


                        // These four bytes are set after the text fields; none of their offsets
                        // fall inside a text field.
                        arr[1] = (byte)((ModemGSMLav)_arrModem[nummKomm])._isGTS;
                        arr[98] = (byte)((ModemGSMLav)_arrModem[nummKomm])._dialNumm;
                        arr[96] = (byte)((ModemGSMLav)_arrModem[nummKomm])._waitAnswer;
                        arr[2] = (byte)((ModemGSMLav)_arrModem[nummKomm])._countSIM;
                        // Deletes every link row whose source channel belongs to this device's
                        // type-4 modem. The loops further down insert the current set, so the link
                        // table is rebuilt, not merged.
                        Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА  where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ  inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where  КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4)");

                        OleDbCommand CMD = DBConnectionManager.connIntegr.CreateCommand();

                        // At most one type-4 modem per device is expected: the first row found is
                        // updated; with none, a new row is inserted.
                        DataView find = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 4");
                        int kodModem = -1;
                        bool issert = false;
                        if (find != null && find.Count != 0)
                        {
                            issert = false;
                            kodModem = Convert.ToInt32(find[0][0]);
                            // ПРИОРИТЕТ is the slot number plus one, so slot 0 saves 1, and ВЕРСИЯ
                            // is fixed at 4. ИДЕНТИФИКАТОР and НОМЕР_МОДЕМА are written only on
                            // insert. Numeric settings are pasted into the text; only the block is
                            // passed as a parameter.
                            CMD.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ = " + (nummKomm + 1) + ", ТЕСТ = " + ((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage + ", ТЕСТ_ПОВТОР = " + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage + ", Page = " + ((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt + ", ПАРОЛЬ = " + ((ModemGSMLav)_arrModem[nummKomm])._identParol + ", ВЕРСИЯ = 4, LocalPort = " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal + ", RemotePort = " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + " where КОД_МОДЕМА = " + kodModem;
                            // OleDb matches parameters to placeholders by position, so this single
                            // parameter fills the one placeholder, @Data.
                            OleDbParameter PR = new OleDbParameter("@Data", arr);

                            CMD.Parameters.Add(PR);
                            CMD.ExecuteNonQuery();
                        }
                        else
                        {
                            issert = true;
                            // НОМЕР_МОДЕМА gets the same slot-plus-one value as ПРИОРИТЕТ, and
                            // ИДЕНТИФИКАТОР comes from _identifKomm.
                            CMD.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ, ВЕРСИЯ, LocalPort, RemotePort) values (" + _idPribor + ", 4, @Data, " + (nummKomm + 1) + ", " + ((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage + ", " + ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage + ", " + ((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt + ", " + (nummKomm + 1) + ", " + ((ModemGSMLav)_arrModem[nummKomm])._identifKomm + ", " + ((ModemGSMLav)_arrModem[nummKomm])._identParol + ", 4, " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal + ", " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + ")";
                            OleDbParameter PR = new OleDbParameter("@Data", arr);

                            CMD.Parameters.Add(PR);
                            CMD.ExecuteNonQuery();

                            // The new modem id is taken as the largest КОД_МОДЕМА for this device.
                            // That holds only if ids grow and no other row for the device is
                            // inserted between these two statements.
                            DataView findID = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + _idPribor + "");
                            kodModem = Convert.ToInt32(findID[0][0]); ;
                        }
                        int numKodCan_1 = -1;
                        int numKodCan_2 = -1;
                        // Builds one КАНАЛ row, КОД_ТИПА_КАНАЛА 2, per SIM, numbered 1 and 2. A
                        // count above 2 adds nothing more. A count of 0 leaves numKodCan_1 at -1,
                        // and -1 then becomes the source id of every link row below.
                        for (int i = 0; i < ((ModemGSMLav)_arrModem[nummKomm])._countSIM; i++)
                        {
                            if (i == 0)
                            {
                                // An existing channel 1 for this modem is updated in place, so its
                                // КОД_КАНАЛА is kept.
                                DataView findCan1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + kodModem + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 1");
                                if (findCan1 != null && findCan1.Count != 0)
                                {
                                    numKodCan_1 = Convert.ToInt32(findCan1[0][0]); ;
                                    // Without GPRS, only the phone is written and login and
                                    // password are blanked. With GPRS and a non-empty APN, phone,
                                    // СОЕДИНЕНИЕ, login and password are all set. With GPRS but an
                                    // empty APN, it falls back to the phone-only form. The
                                    // phone-only forms never touch СОЕДИНЕНИЕ.
                                    if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + numKodCan_1 + "");
                                    }
                                    else if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1 != "")
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', СОЕДИНЕНИЕ = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "")) + "', ЛОГИН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1.Replace("я", "")) + "', ПАРОЛЬ= '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1.Replace("я", "")) + "' where КОД_КАНАЛА = " + numKodCan_1 + "");
                                    }
                                    else
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + numKodCan_1 + "");
                                    }
                                }
                                else
                                {


                                    // The insert mirrors the update branches, but here the APN is
                                    // tested after я is removed, so a name made only of я counts
                                    // as empty.
                                    if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', 1)");
                                    }
                                    else if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "") != "")
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', 1, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._accessPointName1.Replace("я", "")) + "', '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1.Replace("я", "")) + "', '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1.Replace("я", "")) + "')");
                                    }
                                    else
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim1.Replace("я", "")) + "', 1)");
                                    }


                                    // Max(КОД_КАНАЛА) is taken over the whole table, not just this
                                    // modem's rows, so it is the new row only if that row got the
                                    // highest id.
                                    DataView findCan1id = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                                    numKodCan_1 = Convert.ToInt32(findCan1id[0][0]); ;

                                }


                            }
                            else if (i == 1)
                            {
                                // Same three-way choice for SIM 2, using the SIM 2 phone, APN,
                                // user and password, with НОМЕР 2.
                                DataView findCan2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + kodModem + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 2");
                                if (findCan2 != null && findCan2.Count != 0)
                                {
                                    numKodCan_2 = Convert.ToInt32(findCan2[0][0]); ;
                                    if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + numKodCan_2 + "");
                                    }
                                    else if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "") != "")
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', СОЕДИНЕНИЕ = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "")) + "', ЛОГИН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2.Replace("я", "")) + "', ПАРОЛЬ= '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2.Replace("я", "")) + "' where КОД_КАНАЛА = " + numKodCan_2 + "");
                                    }
                                    else
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + numKodCan_2 + "");
                                    }
                                }
                                else
                                {

                                    // In this insert branch the APN test uses the raw name, while
                                    // the matching update branch above tests it with я removed.
                                    if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', 2)");

                                    }
                                    else if (((ModemGSMLav)_arrModem[nummKomm])._accessPointName2 != "")
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._accessPointName2.Replace("я", "")) + "', '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2.Replace("я", "")) + "', '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2.Replace("я", "")) + "')");
                                    }
                                    else
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + kodModem + ", 2, '" + sqlEscape(((ModemGSMLav)_arrModem[nummKomm])._nummSim2.Replace("я", "")) + "', 2)");
                                    }

                                    DataView findCan2ip = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");
                                    numKodCan_2 = Convert.ToInt32(findCan2ip[0][0]); ;
                                }
                            }
                        }
                        // Every link row gets priority 1 and the remote UDP port as ПОРТ, and each
                        // one uses channel 1 as its source.
                        int numPri = 1;
                        if (((ModemGSMLav)_arrModem[nummKomm])._isGPRS == 0)
                        {
                            int i = 1;
                            // Without GPRS, only entries of _arrPhone whose _idCanal is 255 are
                            // linked, each to its own _idKodCanal.
                            foreach (modemNumm ttt in ((ModemGSMLav)_arrModem[nummKomm])._arrPhone.FindAll(mmm => mmm._idCanal == 255))
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" + numKodCan_1 + ", " + ttt._idKodCanal + ", " + numPri + ", " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + ")");
                                i++;
                            }

                        }
                        else
                        {
                            int i = 1;
                            // With GPRS, entries with _idCanal 2 are linked first, then those with
                            // 255. Entries with any other _idCanal are never linked, and repeated
                            // entries give repeated link rows.
                            foreach (modemNumm ttt in ((ModemGSMLav)_arrModem[nummKomm])._arrPhone.FindAll(mmm => mmm._idCanal == 2))
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" + numKodCan_1 + ", " + ttt._idKodCanal + ", " + numPri + ", " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + ")");
                                i++;
                            }
                            foreach (modemNumm ttt in ((ModemGSMLav)_arrModem[nummKomm])._arrPhone.FindAll(mmm => mmm._idCanal == 255))
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" + numKodCan_1 + ", " + ttt._idKodCanal + ", " + numPri + ", " + ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout + ")");
                                i++;
                            }
                        }

                        // One Journal row goes to the archive database. B is 1 after the modem row
                        // was inserted and 3 after it was updated, C is the modem id, and E comes
                        // from the database's Now function.
                        if (issert)
                        {
                            Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + kodModem + ", Now, 'Модем')");
                        }
                        else
                        {
                            Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + kodModem + ", Now, 'Модем')");
                        }
                    }
                    break;

              #endregion
              #region ModemIP

                // Type 2 is an IP modem. It is read as ModemIP and saved in МОДЕМ with
                // КОД_ТИПА_МОДЕМА 3.
                case 2:
                    if (_arrModem[nummKomm] != null)
                    {

                        // Layout of the 322-byte block: byte 48 is set to 1, and ASCII address
                        // texts go at 49 (LAN), 64 (mask), 79 (gateway) and 131 (WAN). The UDP
                        // port sits at 94–95, mode at 97, test interval at 129, repeat count at
                        // 130, key number at 147. Texts carry no end marker; the zero-filled array
                        // leaves 0 after each. The 15-byte spacing of the first three slots gives
                        // each text at most 15 bytes before the next slot starts.
                        byte[] arr = new byte[322];
                        arr[48] = 1;
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        byte[] ccd = new byte[15];
                        ccd = encoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN));
                        Array.Copy(ccd, 0, arr, 49, ccd.Length);
                        ccd = encoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._maskNet));
                        Array.Copy(ccd, 0, arr, 64, ccd.Length);
                        ccd = new byte[15];
                        ccd = encoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._gateway));
                        Array.Copy(ccd, 0, arr, 79, ccd.Length);
                        ccd = new byte[15];
                        ccd = encoding.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN));
                        Array.Copy(ccd, 0, arr, 131, ccd.Length);
                        ccd = new byte[2];
                        // Same two-byte, machine-order port encoding as in the GSM block.
                        ccd = BitConverter.GetBytes(((ModemIP)_arrModem[nummKomm])._UDPPort);
                        Array.Copy(ccd, 0, arr, 94, 2);
                        arr[97] = (byte)((ModemIP)_arrModem[nummKomm])._modePribor;
                        arr[129] = (byte)((ModemIP)_arrModem[nummKomm])._intervalTestMessage;
                        arr[130] = (byte)((ModemIP)_arrModem[nummKomm])._countRepeatMessage;
                        arr[147] = (byte)((ModemIP)_arrModem[nummKomm])._nummKeyCrypt;

                        // As in the GSM case, the link rows of this device's type-3 modem are
                        // cleared here and rebuilt below.
                        Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛЫ_МОДЕМА  where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ  inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where  КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 3)");

                        DataView find = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 3");
                        int kodModem = -1;
                        OleDbCommand CMD = DBConnectionManager.connIntegr.CreateCommand(); CMD = DBConnectionManager.connIntegr.CreateCommand();
                        bool issert = false;
                        if (find != null && find.Count != 0)
                        {
                            issert = false;
                            kodModem = Convert.ToInt32(find[0][0]);
                            // Here ПРИОРИТЕТ comes from _modePribor, not the slot number, and the
                            // single _UDPPort is written as both LocalPort and RemotePort.
                            // WanAddress holds the same text packed at byte 131. The where clause
                            // matches both КОД_ПРИБОРА and КОД_МОДЕМА.
                            CMD.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ= " + (((ModemIP)_arrModem[nummKomm])._modePribor) + ", ТЕСТ=" + ((ModemIP)_arrModem[nummKomm])._intervalTestMessage + ", ТЕСТ_ПОВТОР=" + ((ModemIP)_arrModem[nummKomm])._countRepeatMessage + ", Page=" + ((ModemIP)_arrModem[nummKomm])._nummKeyCrypt + ", WanAddress = '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN) + "', LocalPort = " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ", RemotePort = " + ((ModemIP)_arrModem[nummKomm])._UDPPort + " where КОД_ПРИБОРА = " + _idPribor + " and КОД_МОДЕМА = " + kodModem;
                            OleDbParameter prNull = new OleDbParameter("@Data", arr);

                            CMD.Parameters.Add(prNull);
                            CMD.ExecuteNonQuery();
                        }
                        else
                        {
                            issert = true;
                            // НОМЕР_МОДЕМА is the slot number plus one, as for GSM. No ПАРОЛЬ or
                            // ВЕРСИЯ column is written for this type.
                            CMD.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, WanAddress, LocalPort, RemotePort) values (" + _idPribor + ", 3, @Data, " + (((ModemIP)_arrModem[nummKomm])._modePribor) + ", " + ((ModemIP)_arrModem[nummKomm])._intervalTestMessage + ", " + ((ModemIP)_arrModem[nummKomm])._countRepeatMessage + ", " + ((ModemIP)_arrModem[nummKomm])._nummKeyCrypt + ", " + (nummKomm + 1) + ", " + ((ModemIP)_arrModem[nummKomm])._identifKomm + ", '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressWAN) + "', " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ", " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ")";
                            OleDbParameter prNull = new OleDbParameter("@Data", arr);

                            CMD.Parameters.Add(prNull);
                            CMD.ExecuteNonQuery();

                            // Unlike the GSM branch, Max(КОД_МОДЕМА) is taken across every device,
                            // so the new row must hold the highest id in the whole table.
                            DataView findID = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ");
                            kodModem = Convert.ToInt32(findID[0][0]);
                        }

                        // Only the first channel found for this modem is used, whatever its type;
                        // the IP modem is given a single channel.
                        DataView find_Can = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + kodModem);
                        int kod_Can = 0;
                        if (find_Can != null && find_Can.Count != 0)
                        {
                            kod_Can = Convert.ToInt32(find_Can[0][0]);
                            // The update matches by modem id, so every channel row of this modem,
                            // not only kod_Can, gets the LAN address as ТЕЛЕФОН.
                            Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN) + "' where КОД_МОДЕМА=" + kodModem + "");
                        }
                        else
                        {
                            // A missing channel is inserted as type 3, number 1, through the
                            // InsertDb overload that also takes the table and key column. Its int
                            // result is kept as the channel id.
                            kod_Can = Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + kodModem + ", 3, '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN) + "', 1)", "КАНАЛ", "КОД_КАНАЛА");

                        }

                        // Exactly one link row is written: from the LAN channel to _idDestination,
                        // with priority 1, on the UDP port.
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" + kod_Can + ", " + ((ModemIP)_arrModem[nummKomm])._idDestination + ", 1, " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ")");
                          
                        // Journal entry as in the GSM case: B is 1 after an insert and 3 after an
                        // update.
                        if (issert)
                        {
                            Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + kodModem + ", Now, 'Модем')");
                        }
                        else
                        {
                            Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + kodModem + ", Now, 'Модем')");
                        }
                    }
                    break;
               #endregion
                


            }

        }
        /// <summary>
        /// The default returns 0 without using its arguments or any database. Being virtual, it can
        /// be overridden in a derived class.
        /// </summary>
        public virtual int kommInDB(int nummKomm, string typeKomm, byte[] b)
        {
            return 0;
        }
        /// <summary>
        /// This default overload, which takes a type string and a data block, does nothing.
        /// </summary>
        public virtual void kommInDBUpdate(int nummKomm, string typeKomm, byte[] b)
        {
            
        }

  


    }
}
