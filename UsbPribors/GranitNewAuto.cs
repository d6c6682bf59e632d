/*
 * Saves and describes an auto variant of the GranitNew device. createArrModem builds two GSM
 * modems. getArrField sets up the editable general modem fields. kommWriteDB packs the first modem
 * and the users into a byte image and stores it in the МОДЕМ table, then writes one КАНАЛ row per
 * SIM through writeChannelPhone. kommWriteDB needs createArrModem to have run first, because it
 * reads _arrModem[0] and casts it to ModemGSM, and it reads _arrUsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UsbPribors
{
    /// <summary>
    /// Класс "ГранитНью Авто"
    /// </summary>
    public class GranitNewAuto : GranitNew
    {
        /// <summary>
        /// The base constructor gets the same three values; the body stores them again, sets the
        /// state to 1 and gives this variant empty NV and holiday lists.
        /// </summary>
        public GranitNewAuto(Int32 identifPribor, Int32 _countZone, Int32 idPribor) : base(identifPribor, _countZone, idPribor)
        {
            _statePribor = 1;
            this._countZone = _countZone;
            this._idPribor = idPribor;
            this._identifPribor = identifPribor;

            _arrNV = new List<NV>();
            _arrHoliday = new List<HolidayItem>();
            // Three zone label strings: the first two hold the singular form and the third the
            // plural.
            _textZoneRR = new string[3];
            _textZoneRR[0] = "Зона";
            _textZoneRR[1] = "Зона";
            _textZoneRR[2] = "Зоны";
        }

        /// <summary>
        /// Раздел "параметры прибора"
        /// </summary>
        public override void getArrField()
        {
            // Base fields are built first; whatever the base left in _arrFieldModemGen is then
            // replaced by a new list of five entries.
            base.getArrField();

            _arrFieldModemGen = new List<arrFieldObj>();
            // Each entry gets a one-element typeZonePribor array, 0, a key, a caption, "100" and a
            // hint whose text carries \n line breaks.
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "nummObjAuto", "Номер объекта", "100", "От 1 до 99, задаётся произвольно. Если задан \n" +
                                                                                                                                                  "номер объекта, то он озвучивается в начале \n" +
                                                                                                                                                  "каждого голосового сообщения."));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "nameObj", "Название объекта", "100", "До 14 символов, задаётся произвольно. Если задано \n" +
                                                                                                                                                  "название объекта, то оно отображается в начале \n" +
                                                                                                                                                  "каждого SMS по событию."));
            // The hint allows 1 or 2 SIMs, which matches kommWriteDB writing channel rows only for
            // a _countSIM of 1 or 2.
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "countSIMGSM", "Используемое количество SIM", "100", "Коммуникатор позволяет подключать 1 или 2 SIM карты."));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "Mikr", "Чувствительность микрофона", "100", "Регулировка чувствительности микрофона."));
            _arrFieldModemGen.Add(new arrFieldObj(new typeZonePribor[1], 0, "ZoneRemoutControl", "Разделы для удаленного снят/пост", "100", "Номера разделов, для которых разрешено удалённое \n" +
                                                                                                                                                  "снятие/постановка с телефонов оповещения."));
        }

        public override void createArrModem()
        {
            // Order matters: kommWriteDB reads only index 0, so the modem added first is the one
            // saved.
            _arrModem = new List<Modem>();
            _arrModem.Clear();

            _arrModem.Add(new ModemGSM(1));         // Модем для вывода на охрану
            _arrModem.Add(new ModemGSM(3));         // Модем для вывода на компьютер
        }

        /// <summary>
        /// Выполнение запроса к таблице каналов с номером телефона в виде параметра
        /// </summary>
        private static void writeChannelPhone(string sqlText, object phone)
        {
            // The command runs at once on the shared connIntegr connection; OleDb binds parameters
            // by position, so the single placeholder in sqlText gets this value whatever it is
            // called.
            System.Data.OleDb.OleDbCommand oc = DBConnectionManager.connIntegr.CreateCommand();
            oc.CommandText = sqlText;
            System.Data.OleDb.OleDbParameter op = new System.Data.OleDb.OleDbParameter("@Phone", System.Data.OleDb.OleDbType.VarWChar);
            // The ?? "" fallback means the channel phone is always written as text and never as
            // null.
            op.Value = Convert.ToString(phone) ?? "";
            oc.Parameters.Add(op);
            oc.ExecuteNonQuery();
        }

        public override Int32 kommWriteDB(Int32 nummKomm)
        {
            // Returns 1 if every statement ran and -1 if any step throws; statements run one by
            // one with no transaction, so a failure partway leaves earlier writes in place.
            Int32 result = 1;
            try
            {
                //запрос города по умолчанию
                System.Data.DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА from ГОРОД WHERE Default = true");

                //Массив для записи в базу данных
                byte[] arrData = new byte[1024 + 1];

                //Записываем модем
                Array.Copy(_arrModem[0].convertToBytes(this), 0, arrData, 0, 1024);

                // arrData holds 1025 bytes, and the first 1024 come from the modem (convertToBytes
                // must give at least that many or Array.Copy throws). Users overwrite that image
                // in 32-byte slots starting at offset 120: user i lands at 120 + 32*i, so the
                // third user fills 184..215. Only 28 users fit; a 29th would start at 1016 and run
                // past the end, so the copy throws and the method returns -1.
                Int32 kk2 = 120;

                //Записываем данные пользователей
                foreach (Users tmpUsers in _arrUsers)
                {
                    // arrByteInPriborUsers must give at least 32 bytes; only the first 32 are
                    // copied.
                    Array.Copy(arrByteInPriborUsers(tmpUsers), 0, arrData, kk2, 32);
                    kk2 = kk2 + 32;
                }

                //запрос кода модема
                System.Data.DataView dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_МОДЕМА, НОМЕР_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = " + 8);
                {
                    // An existing type-8 modem row for this device is updated, otherwise a new one
                    // is inserted. If no default city exists, dv1[0][0] throws and the method
                    // returns -1.
                    if (dv2 != null && dv2.Count > 0)
                    {
                        // On this path the incoming nummKomm is replaced by the stored number, so
                        // the modem number is written back unchanged; only the insert path uses
                        // the caller's value.
                        nummKomm = Convert.ToInt32(dv2[0]["НОМЕР_МОДЕМА"]);

                        Int32 nummModem= 1;
                        // nummModem keys every channel and journal write on this path.
                        nummModem = Convert.ToInt32(dv2[0]["КОД_МОДЕМА"]);

                        // The update's ДАННЫЕ block is 323 bytes, all zero except byte 2, which
                        // holds the SIM count; the full arrData image goes only to ДАННЫЕ2.
                        byte[] b = new byte[323];
                        b[2] = (byte)((ModemGSM)_arrModem[0])._countSIM;

                        System.Data.OleDb.OleDbCommand oc = DBConnectionManager.connIntegr.CreateCommand();
                        // The statement depends on the database version: 630 and 631 update ДАННЫЕ
                        // only, while versions above 631 also set ДАННЫЕ2; both set the default
                        // city code.
                        if (MetaDataProgramm.verDB == 630 || MetaDataProgramm.verDB == 631) oc.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + nummKomm + ", КОД_ГОРОДА = " + dv1[0][0].ToString() + ", ДАННЫЕ = @Data where КОД_МОДЕМА = " + nummModem + "";
                        else if (MetaDataProgramm.verDB > 631) oc.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + nummKomm + ", КОД_ГОРОДА = " + dv1[0][0].ToString() + ", ДАННЫЕ = @Data, ДАННЫЕ2 = @Data2 where КОД_МОДЕМА = " + nummModem + "";
                        // Parameters are added in the order their placeholders appear, @Data and
                        // then @Data2, because OleDb matches them by position.
                        System.Data.OleDb.OleDbParameter op = new System.Data.OleDb.OleDbParameter("@Data", System.Data.OleDb.OleDbType.VarBinary);
                        op.Value = b;
                        oc.Parameters.Add(op);
                        if (MetaDataProgramm.verDB > 631)
                        {
                            op = new System.Data.OleDb.OleDbParameter("@Data2", System.Data.OleDb.OleDbType.VarBinary);
                            op.Value = arrData;
                            oc.Parameters.Add(op);
                        }
                        oc.ExecuteNonQuery();

                        // k is the НОМЕР of the next channel and advances after each SIM, so SIM 1
                        // takes channel 1 and SIM 2 takes channel 2.
                        Int32 k = 1;
                        // With one SIM, channel 1 gets _nummSim1: the row is updated if found,
                        // otherwise a channel of type 2 is inserted.
                        if (((ModemGSM)_arrModem[0])._countSIM == 1)
                        {
                            System.Data.DataView dvchannel1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + nummModem + " and НОМЕР= " + k);
                            if (dvchannel1 != null && dvchannel1.Count > 0)
                            {
                                writeChannelPhone("update КАНАЛ set ТЕЛЕФОН = @Phone, НОМЕР = " + k + " where КОД_КАНАЛА = " + dvchannel1[0][0], ((ModemGSM)_arrModem[0])._nummSim1);
                            }
                            else
                            {
                                writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + nummModem + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim1);
                            }
                            k++;
                        }
                        if (((ModemGSM)_arrModem[0])._countSIM != 2)
                        {
                            // With fewer than two SIMs a channel 2 left from a two-SIM setup is
                            // deleted; with two the next block writes both channels.
                            System.Data.DataView dvchannel1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + nummModem + " and НОМЕР= " + 2);
                            if (dvchannel1 != null && dvchannel1.Count > 0)
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ where КОД_КАНАЛА = " + Convert.ToInt32(dvchannel1[0]["КОД_КАНАЛА"]));
                            }
                        }

                        // k is still 1 here because the one-SIM block was skipped. For example,
                        // with _countSIM = 2 and only channel 1 stored, channel 1 is updated with
                        // SIM 1 and channel 2 is inserted with SIM 2. Any count other than 1 or 2
                        // writes no channel and only removes channel 2.
                        if (((ModemGSM)_arrModem[0])._countSIM == 2)
                        {
                            System.Data.DataView dvchannel1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + nummModem + " and НОМЕР= " + k);
                            if (dvchannel1 != null && dvchannel1.Count > 0)
                            {
                                writeChannelPhone("update КАНАЛ set ТЕЛЕФОН = @Phone, НОМЕР = " + k + " where КОД_КАНАЛА = " + dvchannel1[0][0], ((ModemGSM)_arrModem[0])._nummSim1);
                            }
                            else
                            {
                                writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + nummModem + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim1);
                            }
                            k++;

                            System.Data.DataView dvchannel2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + nummModem + " and НОМЕР= " + k);
                            if (dvchannel2 != null && dvchannel2.Count > 0)
                            {
                                writeChannelPhone("update КАНАЛ set ТЕЛЕФОН = @Phone, НОМЕР = " + k + " where КОД_КАНАЛА = " + dvchannel2[0][0], ((ModemGSM)_arrModem[0])._nummSim2);
                            }
                            else
                            {
                                writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + nummModem + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim2);
                            }
                            k++;
                        }

                        // The journal row goes to the archive connection, with the modem code in C
                        // and the database's Now; its first value is 3 here and 1 on the insert
                        // path.
                        Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + nummModem + ", Now, 'Модем')");
                    }
                    else
                    {
                        System.Data.OleDb.OleDbCommand oc = DBConnectionManager.connIntegr.CreateCommand();
                        // The new row gets type 8, the caller's nummKomm and the default city, and
                        // here ДАННЫЕ takes the full 1025-byte arrData, not the 323-byte block the
                        // update path writes.
                        oc.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, НОМЕР_МОДЕМА, КОД_ГОРОДА, ДАННЫЕ) " +
                            "values (" + _idPribor + ", " + 8 + ", " + nummKomm + ", " + dv1[0][0].ToString() + ", @Data)";
                        System.Data.OleDb.OleDbParameter op = new System.Data.OleDb.OleDbParameter("@Data", System.Data.OleDb.OleDbType.VarBinary);
                        op.Value = arrData;
                        oc.Parameters.Add(op);
                        oc.ExecuteNonQuery();

                        // The insert does not return the new keys, so they are read back as the
                        // largest modem number and code for this device; modemCode stays 1 if the
                        // maximum comes back as DBNull.
                        System.Data.DataView dvTest = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(НОМЕР_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                        if (dvTest[0][0] != DBNull.Value) nummKomm = Convert.ToInt32(dvTest[0][0]);
                        Int32 modemCode = 1;
                        System.Data.DataView dvModemCode = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                        if (dvModemCode[0][0] != DBNull.Value) modemCode = Convert.ToInt32(dvModemCode[0][0]);
                        if (dvTest[0][0] != DBNull.Value) nummKomm = Convert.ToInt32(dvTest[0][0]);

                        // Channels are numbered as on the update path, but with no rows to check,
                        // each one is inserted; a SIM count other than 1 or 2 adds no channel.
                        Int32 k = 1;
                        if (((ModemGSM)_arrModem[0])._countSIM == 1)
                        {
                            writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + modemCode + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim1);
                            k++;
                        }
                        if (((ModemGSM)_arrModem[0])._countSIM == 2)
                        {
                            writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + modemCode + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim1);
                            k++;

                            writeChannelPhone("insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + modemCode + ", " + 2 + ", @Phone, " + k + ")", ((ModemGSM)_arrModem[0])._nummSim2);
                        }

                        Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + modemCode + ", Now, 'Модем')");
                    }
                }
            }
            catch
            {
                // Any exception from a query, a cast or a copy lands here; nothing is rolled back
                // and the cause is not kept.
                result = -1;
            }
            return result;
        }
    }
}
