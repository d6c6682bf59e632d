/*
 * Writes one device's configuration from its in-memory lists into the database on
 * DBConnectionManager.connIntegr, using Func.SelectDb, InsertDb and UpdateDb for plain SQL and
 * OleDbCommand with a binary parameter for byte columns. keyWriteDB walks _arrKey in order: for
 * each key it finds or creates an ИДЕНТИФИКАТОР row, a РАЗДЕЛ row and a КЛЮЧИ row numbered by the
 * key's position, links them in [Р-К], and then runs the queued _listWriteDb queries. endWriteDB
 * flags РАЗДЕЛ rows that no input line or key uses and writes the status and journal events.
 * loadListPhone rebuilds _arrPhonePCN from КАНАЛ. kommAutoWriteDB stores the first modem's bytes
 * and its SIM channels. Quoted string values such as key numbers, descriptions and SIM numbers go
 * through sqlText before they are concatenated into SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Net.Sockets;
using VIBlend.WinForms.DataGridView;
using System.Data.OleDb;
using System.Xml.Linq;
using writeLogFileDll;

namespace UsbPribors
{
    public partial class Pribor
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string sqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns 1 when every key has been processed, or -1 if anything in the loop throws. The
        /// loop stops at the first exception, and the rows already written are not undone here. The
        /// queued _listWriteDb queries run in both cases.
        /// </summary>
        public virtual int keyWriteDB()
        {
            int result = -1;
            try
            {
                // 1-based position of the key in _arrKey, written as НОМЕР_КЛЮЧА and used to find
                // the key's existing row. It advances for every key, including skipped keys and
                // _tma == -1 keys.
                int nummKey = 1;
                foreach (Key key in _arrKey)
                {
                    int idIdentif = -1;
                    string numIdentif = "";
                    // A key with _tma == -1 goes to the else branch at the end of the loop, which
                    // only flags the КЛЮЧИ rows of its old identifier as deleted.
                    if (key._tma != -1)
                    {
                        // partit is used only for the skip check below; for _tma values other than
                        // 1 it stays this non-null placeholder.
                        Partition partit = new Partition(0);
                        // For _tma 1 the key must belong to a partition known to the device;
                        // otherwise the key is skipped, but nummKey still advances so later
                        // keys keep their positions.
                        if (key._tma == 1)
                        {
                            partit = _arrPartition.Find(p => p._nummPart == key._partition);
                            if (partit == null) { nummKey++; continue; }
                        }
                        // A seven-character _tmk whose _typeKey is not 3 has every 'X' removed and
                        // "XX" put in front: "X123456" becomes "XX123456", and "12X45X6" becomes
                        // "XX12456". Any other _tmk is used unchanged.
                        if (key._tmk.Length == 7 && key._typeKey != 3)
                            numIdentif = "XX" + key._tmk.Replace("X", "");
                        else
                            numIdentif = key._tmk;

                        // typeKey is written only when a new ИДЕНТИФИКАТОР row is inserted. For
                        // _typeKey 2 it depends on the last two characters of _tmk: "…01" gives 2
                        // and anything else gives 1. _typeKey 3 and 5 are copied through, and any
                        // other value gives 0.
                        int typeKey = 0;
                        switch (key._typeKey)
                        {
                            case 2:
                                string nn = key._tmk.Substring(key._tmk.Length - 2, 2);
                                if (nn == "01")
                                    typeKey = 2;
                                else
                                    typeKey = 1;
                                break;
                            case 3:
                                typeKey = 3;
                                break;
                            case 5:
                                typeKey = 5;
                                break;
                        }

                        // The ПЕРСОНАЛ row of the key's owner supplies the КОД_ПОДРАЗДЕЛЕНИЯ and
                        // КОД_ПРЕДПРИЯТИЯ copied onto the identifier below.
                        DataView dvPerson = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА from ПЕРСОНАЛ where КОД_ПЕРСОНАЛА =" + key._idPerson);
                        // Both sides are compared on their last 14 characters, so a 16-character
                        // number matches a stored row whose tail holds the same 14 characters.
                        // Shorter numbers are compared whole.
                        DataView dvId = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ИДЕНТИФИКАТОРА, УДАЛЕН, СТАТУС from ИДЕНТИФИКАТОР where right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(numIdentif.Length > 14 ? numIdentif.Substring(numIdentif.Length - 14) : numIdentif) + "'");
                        // Live rows (УДАЛЕН false) first; an empty or failed view has no column to sort.
                        if (dvId.Count > 1) dvId.Sort = "УДАЛЕН";
                        // Only the first row after sorting is looked at. If it is live, that
                        // identifier is reused and its owner is rewritten; otherwise a new
                        // identifier row is inserted.
                        if (dvId != null && dvId.Count != 0 && Convert.ToInt32(dvId[0]["УДАЛЕН"]) == 0)
                        {
                            idIdentif = Convert.ToInt32(dvId[0][0]);
                            int status = Convert.ToInt32(dvId[0]["СТАТУС"]);
                            // The key belongs to a real person when both the looked-up
                            // КОД_ПЕРСОНАЛА and _idPerson differ from 1. Then the owner codes are
                            // copied and СТАТУС becomes 1. ДАТА_ВЫДАЧИ is set to Now only when the
                            // old status was not 1, so saving an already issued key again keeps
                            // its date.
                            if (dvPerson != null && dvPerson.Count != 0 && Convert.ToInt32(dvPerson[0]["КОД_ПЕРСОНАЛА"]) != 1 && key._idPerson != 1)
                            {
                                int statusEvent = 1;
                                Func.InsertDb(DBConnectionManager.connIntegr, "update ИДЕНТИФИКАТОР set КОД_ПОДРАЗДЕЛЕНИЯ = " + dvPerson[0]["КОД_ПОДРАЗДЕЛЕНИЯ"] + ", КОД_ПРЕДПРИЯТИЯ = " + dvPerson[0]["КОД_ПРЕДПРИЯТИЯ"] + ", КОД_ПЕРСОНАЛА = " + key._idPerson + ", УДАЛЕН = 0, СТАТУС = " + statusEvent + " " + (status != 1 ? ", ДАТА_ВЫДАЧИ = Now" : "") + " where КОД_ИДЕНТИФИКАТОРА=" + dvId[0][0]);
                            }
                            else
                            {
                                // When there is no owner, the identifier is reset to 0/0/1 and
                                // КОД_ПРОПУСКА is cleared. The old status maps as 1 → 3, 3 → 3, 0
                                // → 0, and any other value → 0. ДАТА_ИЗЪЯТИЯ is stamped only when
                                // the old status was 1.
                                int statusEvent = 0;
                                if (status == 1)
                                    statusEvent = 3;
                                else if (status == 0)
                                    statusEvent = 0;
                                else if (status == 3)
                                    statusEvent = 3;
                                Func.InsertDb(DBConnectionManager.connIntegr, "update ИДЕНТИФИКАТОР set КОД_ПОДРАЗДЕЛЕНИЯ = 0, КОД_ПРЕДПРИЯТИЯ = 0, КОД_ПЕРСОНАЛА = 1, УДАЛЕН = 0, СТАТУС = " + statusEvent + ", КОД_ПРОПУСКА = 0 " + (status == 1 ? ", ДАТА_ИЗЪЯТИЯ = Now" : "") + " where КОД_ИДЕНТИФИКАТОРА=" + dvId[0][0]);
                            }
                        }
                        else
                        {
                            // НОМЕР_ИДЕНТИФИКАТОРА for the new row is one more than the table
                            // maximum: a maximum of 41 gives 42, and an empty table (NULL maximum)
                            // gives 1.
                            int numb = 1;
                            DataView dvNumb = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(НОМЕР_ИДЕНТИФИКАТОРА) from ИДЕНТИФИКАТОР");
                            if (Func.isNullCount(dvNumb)) numb = dvNumb[0][0] == DBNull.Value ? 1 : Convert.ToInt32(dvNumb[0][0]) + 1;
                            if (dvPerson != null && dvPerson.Count != 0 && Convert.ToInt32(dvPerson[0]["КОД_ПЕРСОНАЛА"]) != 1)
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА, СТАТУС, НОМЕР_ИДЕНТИФИКАТОРА) values ('" + sqlText(numIdentif) + "', " + dvPerson[0]["КОД_ПОДРАЗДЕЛЕНИЯ"] + ", " + dvPerson[0]["КОД_ПРЕДПРИЯТИЯ"] + ", " + key._idPerson + ", " + typeKey + ", 1, " + numb + ")");
                            else
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА, СТАТУС, НОМЕР_ИДЕНТИФИКАТОРА) values ('" + sqlText(numIdentif) + "', 0, 0, 1, " + typeKey + ", 0,  " + numb + ")");
                            // The new row's КОД_ИДЕНТИФИКАТОРА is read back as the highest code
                            // among rows with exactly this number text.
                            idIdentif = Convert.ToInt32(Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_ИДЕНТИФИКАТОРА) from ИДЕНТИФИКАТОР where ИДЕНТИФИКАТОР ='" + sqlText(numIdentif) + "'")[0][0]);
                        }

                        // Maps _tma to КОД_ТИПА_КЛЮЧА: 1 → 2, 126 → 1, and 2, 1002 and 1126 → 4.
                        // Any other value gives 0.
                        int typeKeyDB = 0;
                        switch (key._tma)
                        {
                            case 1:
                                typeKeyDB = 2;
                                break;
                            case 2:
                                typeKeyDB = 4;
                                break;
                            case 126:
                                typeKeyDB = 1;
                                break;
                            case 1002:
                                typeKeyDB = 4;
                                break;
                            case 1126:
                                typeKeyDB = 4;
                                break;
                        }

                        // Stays -1 when the key's partition number is not in _arrPartition; in
                        // that case no РАЗДЕЛ row is read or written for this key.
                        int idPartitionKey = -1;
                        Partition partDel = _arrPartition.Find(p => p._nummPart == key._partition);
                        if (partDel != null)
                        {
                            // Looks for the live РАЗДЕЛ row with this device and partition number.
                            // If there is none, it is inserted through the InsertDb overload that
                            // takes table and key column names, and that call's return value
                            // becomes idPartitionKey.
                            DataView dvPart = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_РАЗДЕЛА =" + key._partition + " and УДАЛЕН = false");
                            if (dvPart == null || dvPart.Count == 0)
                            {
                                // An empty _def gives the name 'Раздел № ' plus the number, for
                                // example 'Раздел № 3' for partition 3; otherwise _def is quoted.
                                idPartitionKey = Func.InsertDb(DBConnectionManager.connIntegr, "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, НАИМЕНОВАНИЕ, КОД_ОБЪЕКТА, OnAllow) values (" + _idPribor + ", " + _idBlock + ", " + key._partition + ", " + (partDel != null && partDel._def == "" ? "'Раздел № " + key._partition : "'" + sqlText(partDel._def)) + "', " + partDel._idObject + ", " + (partDel != null ? partDel._modeRemotePart : 0) + ")", "РАЗДЕЛ", "КОД_РАЗДЕЛА");
                            }
                            else
                            {
                                idPartitionKey = Convert.ToInt32(dvPart[0][0]);
                                if (partDel != null)
                                {
                                    // An existing partition row is refreshed with the current
                                    // object, OnAllow mode and name, using the same naming rule as
                                    // the insert.
                                    Func.UpdateDb(DBConnectionManager.connIntegr, "update РАЗДЕЛ set КОД_ОБЪЕКТА = " + partDel._idObject + ", OnAllow = " + partDel._modeRemotePart + ", НАИМЕНОВАНИЕ = " + (partDel != null && partDel._def == "" ? "'Раздел № " + key._partition : "'" + sqlText(partDel._def)) + "' where КОД_РАЗДЕЛА = " + idPartitionKey);
                                }
                            }
                        }

                        // The key row is matched by device and position nummKey, not by
                        // identifier. A different key saved at the same position therefore
                        // overwrites that row.
                        DataView dvKey = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КЛЮЧА, УДАЛЕН from КЛЮЧИ where НОМЕР_КЛЮЧА = " + nummKey + " and КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");
                        byte[] araydata = new byte[2];
                        // ДАННЫЕ is two bytes. Byte 0 stays 0, and byte 1 is 1 only for _tma 1002,
                        // which shares КОД_ТИПА_КЛЮЧА 4 with _tma 2 and 1126.
                        araydata[1] = (byte)((key._tma == 1002) ? 1 : 0);
                        int idKey = -1;
                        if (dvKey != null && dvKey.Count != 0)
                        {
                            idKey = Convert.ToInt32(dvKey[0][0]);
                            OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
                            // Text fields are concatenated into the SQL, while ДАННЫЕ is bound as
                            // a VarBinary parameter so the bytes are stored as they are.
                            command.CommandText = "update КЛЮЧИ set КОД_ИДЕНТИФИКАТОРА = '" + idIdentif + "', КОД_ТИПА_КЛЮЧА = " + typeKeyDB + ", ХАРАКТЕРИСТИКА = '" + sqlText(key._def) + "', ДАННЫЕ = @Data where КОД_КЛЮЧА = " + idKey;
                            OleDbParameter paramData = new OleDbParameter("@Data", OleDbType.VarBinary);
                            paramData.Value = araydata;
                            command.Parameters.Add(paramData);
                            command.ExecuteNonQuery();

                            // The [Р-К] link is touched only when a partition row was found or
                            // created above.
                            if (idPartitionKey != -1)
                            {
                                DataView dvPartKey = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ЗАПИСИ from [Р-К] inner join КЛЮЧИ on КЛЮЧИ.КОД_КЛЮЧА = [Р-К].КОД_КЛЮЧА where КЛЮЧИ.КОД_КЛЮЧА = " + idKey + " and КЛЮЧИ.КОД_ПРИБОРА = " + _idPribor);
                                // With a partition number, the key's existing link is repointed,
                                // or a new link is inserted if there is none.
                                if (key._partition != -1)
                                {
                                    if (dvPartKey != null && dvPartKey.Count != 0)
                                    {
                                        Func.UpdateDb(DBConnectionManager.connIntegr, "update [Р-К] set КОД_РАЗДЕЛА = " + idPartitionKey + " where КОД_ЗАПИСИ = " + Convert.ToInt32(dvPartKey[0][0]));
                                    }
                                    else
                                    {
                                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) values (" + idPartitionKey + ", " + idKey + ")");
                                    }
                                }
                                else //удаление раздела из [Р-К]
                                {
                                    Func.InsertDb(DBConnectionManager.connIntegr, "delete from [Р-К] where КОД_ЗАПИСИ = " + Convert.ToInt32(dvPartKey[0]["КОД_ЗАПИСИ"]));
                                }
                            }
                        }
                        else
                        {
                            // A new key row gets nummKey as НОМЕР_КЛЮЧА. Its КОД_КЛЮЧА is then
                            // read back as the highest code in the whole КЛЮЧИ table.
                            OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
                            command.CommandText = "insert into КЛЮЧИ(КОД_ПРИБОРА, КОД_ИДЕНТИФИКАТОРА, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, ХАРАКТЕРИСТИКА, ДАННЫЕ) values (" + _idPribor + ", '" + idIdentif + "', " + typeKeyDB + ", " + nummKey + ", '" + sqlText(key._def) + "', @Data)";
                            OleDbParameter paramData = new OleDbParameter("@Data", OleDbType.VarBinary);
                            paramData.Value = araydata;
                            command.Parameters.Add(paramData);
                            command.ExecuteNonQuery();
                            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_КЛЮЧА) from КЛЮЧИ");
                            idKey = Convert.ToInt32(dv[0][0]);
                            // The link row is inserted with idPartitionKey as it stands, which is
                            // -1 when no partition matched.
                            Func.InsertDb(DBConnectionManager.connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) values (" + idPartitionKey + ", " + idKey + ")");
                        }
                    }
                    else
                    {
                        // For a _tma == -1 key with an old number, the live identifier is found by
                        // the last 14 characters of _tmkOld. Its КЛЮЧИ rows on this device are
                        // flagged УДАЛЕН. Nothing happens when _tmkOld is null.
                        if (key._tmkOld != null)
                        {
                            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ИДЕНТИФИКАТОРА, УДАЛЕН from ИДЕНТИФИКАТОР where УДАЛЕН = false and right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(key._tmkOld.Length > 14 ? key._tmkOld.Substring(key._tmkOld.Length - 14) : key._tmkOld) + "'");
                            if (Func.isNullCount(dv))
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "update КЛЮЧИ set УДАЛЕН = 1 where КОД_ИДЕНТИФИКАТОРА = " + dv[0][0] + " and КОД_ПРИБОРА = " + _idPribor);
                            }
                        }
                    }
                    nummKey++;
                }
                result = 1;
            }
            catch
            {
                result = -1;
            }
            // This loop is outside the try block: it runs whatever keyWriteDB returns, and an
            // exception here reaches the caller.
            foreach (itemWriteDb item in _listWriteDb)
            {
                Func.InsertDb(DBConnectionManager.connIntegr, item._query);
            }
            return result;
        }

        /// <summary>
        /// Finishes a save. First, partition numbers stored for this device but used by neither
        /// _arrLineIN nor _arrKey are flagged УДАЛЕН; then service events and statuses are written.
        /// </summary>
        public virtual int endWriteDB()
        {
            int res = -1;
            try
            {
                DataView dvPartDB = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_РАЗДЕЛА As PartNumber from РАЗДЕЛ where КОД_ПРИБОРА = " + _idPribor);
                // Example: the database holds partitions 1, 2, 3 and 5, input lines use 1 and 2,
                // and keys use 3, so only 5 is flagged. arrNoDelete holds the numbers to flag.
                List<int> arrPartNumberDB = dvPartDB.Cast<DataRowView>().Select(x => Convert.ToInt32(x["PartNumber"])).ToList();
                List<int> arrPartNumberCur = _arrLineIN.Select(x => x._partition).ToList();
                List<int> arrPartNumberKey = _arrKey.Select(x => x._partition).ToList();
                var arrPartNumberUnion = arrPartNumberKey.Union(arrPartNumberCur).Distinct();
                var arrNoDelete = arrPartNumberDB.Except(arrPartNumberUnion);
                foreach (int part in arrNoDelete)
                {
                    Func.UpdateDb(DBConnectionManager.connIntegr, "update РАЗДЕЛ set УДАЛЕН = true where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_РАЗДЕЛА = " + part);
                }
            }
            catch { }


            // _statePribor 1 gives admin code 6 with PostanovkaObslugivanie, and 4 gives code 7
            // with SnatieObslugivanie. Any other state keeps code 0 with SnatieObslugivanie.
            EventSystem eveType = EventSystem.SnatieObslugivanie;
            int codeAdminEvent = 0;
            switch (_statePribor)
            {
                case 1:
                    codeAdminEvent = 6;
                    eveType = EventSystem.PostanovkaObslugivanie;
                    break;
                case 4:
                    codeAdminEvent = 7;
                    eveType = EventSystem.SnatieObslugivanie;
                    break;
            }
            UpdateStatus.WriteEventPostSnat(_nummObj, _idPribor, _idBlock, eveType);
            // The journal text starts with the device number padded to four digits, so device 12
            // gives "0012, " followed by the device type's name.
            UpdateStatus.WriteJournalAdmin(codeAdminEvent, _idPribor, nummPribor.ToString("0000") + ", " + MetaDataProgramm.getNamePribor(Convert.ToInt32(typePriborDB)));
            // Statuses are refreshed for the object, the device and the block, and then once for
            // each distinct positive _idObject among the partitions.
            UpdateStatus.DetectedStatus(_nummObj, 1, true);
            UpdateStatus.DetectedStatus(_idPribor, 2, true);
            UpdateStatus.DetectedStatus(_idBlock, 19, true);
            List<int> uniqueObj = _arrPartition.Where(x => x._idObject > 0).Select(x => x._idObject).Distinct().ToList();
            foreach (int idObj in uniqueObj)
            {
                UpdateStatus.DetectedStatus(idObj, 1, true);
            }
            // res is 1 whenever the event and status calls complete; a failed partition clean-up
            // does not change it.
            res = 1;
            return res;
        }

        /// <summary>
        /// Returns 0 here and writes nothing; derived classes can override it.
        /// </summary>
        public virtual int kommWriteDB(int nummKomm)
        {
            return 0;
        }

        /// <summary>
        /// The generateIdentif overloads are virtual with empty bodies, so on this class they do
        /// nothing.
        /// </summary>
        public virtual void generateIdentifGSM(Modem modem, int nummModem)
        {
        }

        public virtual void generateIdentifIP(Modem modem, int nummModem)
        {
        }

        public virtual void generateIdentifGSM(Modem modem, bool syn, int nummModem)
        {
        }

        public virtual void generateIdentifIP(Modem modem, bool syn, int nummModem)
        {
        }

        /// <summary>
        /// Clears and refills _arrPhonePCN from the КАНАЛ rows of modems of types 101–104, keeping
        /// only channel types 2 (labelled "GSM ") and 3 (labelled "IP ").
        /// </summary>
        public virtual void loadListPhone()
        {
            if (_arrPhonePCN == null) _arrPhonePCN = new List<itemPhone>();
            _arrPhonePCN.Clear();
            // nummBase counts every row read, including the ones skipped, so it is the row's index
            // in dvCanal. For example, rows of types 2, 1 and 3 give items with nummBase 0 and 2.
            int nummBase = 0;
            if (_arrPhonePCN == null) _arrPhonePCN = new List<itemPhone>();
            DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН from КАНАЛ where КОД_МОДЕМА in(Select КОД_МОДЕМА from МОДЕМ where КОД_ТИПА_МОДЕМА in(101,102,103,104))");
            foreach (DataRowView item in dvCanal)
            {
                if (Convert.ToInt32(item["КОД_ТИПА_КАНАЛА"]) == 2 || Convert.ToInt32(item["КОД_ТИПА_КАНАЛА"]) == 3)
                {
                    int idCity = 0;
                    // The city of the channel's modem is looked up for each channel; it stays 0
                    // when the join returns no row.
                    DataView dvModem = Func.SelectDb(DBConnectionManager.connIntegr, "select МОДЕМ.КОД_ГОРОДА as City from МОДЕМ  left join КАНАЛ on МОДЕМ.КОД_МОДЕМА = КАНАЛ.КОД_МОДЕМА where КАНАЛ.КОД_КАНАЛА = " + Convert.ToInt32(item["КОД_КАНАЛА"]));
                    if (dvModem != null && dvModem.Count != 0)
                    {
                        idCity = Convert.ToInt32(dvModem[0]["City"]);
                    }
                    _arrPhonePCN.Add(new itemPhone(Convert.ToInt32(item["КОД_КАНАЛА"]), nummBase, item["ТЕЛЕФОН"].ToString(), (Convert.ToInt32(item["КОД_ТИПА_КАНАЛА"]) == 2 ? "GSM " : "IP ") + item["ТЕЛЕФОН"].ToString(), 0, idCity.ToString()));
                }
                nummBase++;
            }
        }

        /// <summary>
        /// Saves the device's GSM modem, which is _arrModem[0] and is cast to ModemGSM, together
        /// with its SIM channels. The existing type-8 modem row is updated, or a new one is
        /// created.
        /// </summary>
        public virtual void kommAutoWriteDB()
        {
            // The default city code is read from the first row and written into the modem row in
            // both branches.
            DataView dvCity = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА from ГОРОД WHERE Default = true");
            // The block is 1025 bytes. The first 1024 come from the modem, and user records of 32
            // bytes each then overwrite it from offset 120: three users fill offsets 120–247. The
            // 29th user would need bytes up to 1048, so Array.Copy throws past 28 users.
            byte[] data = new byte[1025];
            Array.Copy(_arrModem[0].convertToBytes(this), 0, data, 0, 1024);
            int iibjDop = 120;
            foreach (Users user in _arrUsers)
            {
                Array.Copy(arrByteInPriborUsers(user), 0, data, iibjDop, 32);
                iibjDop += 32;
            }
            // numm and id default to 1 and are replaced by the existing type-8 modem's number and
            // code when one is found.
            DataView dvModem = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_МОДЕМА, НОМЕР_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 8");
            int numm = 1, id = 1;
            if (dvModem != null && dvModem.Count != 0)
            {
                numm = Convert.ToInt32(dvModem[0]["НОМЕР_МОДЕМА"]);
                id = Convert.ToInt32(dvModem[0]["КОД_МОДЕМА"]);
                // In the update branch, ДАННЫЕ receives this 323-byte array, all zero except byte
                // 2, which holds the SIM count. The full user block goes to ДАННЫЕ2 only when
                // verDB is above 631.
                byte[] dtMod = new byte[323];
                dtMod[2] = (byte)((ModemGSM)_arrModem[0])._countSIM;
                OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
                if (MetaDataProgramm.verDB == 630 || MetaDataProgramm.verDB == 631)
                {
                    command.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + numm + ", КОД_ГОРОДА = " + dvCity[0][0] + ", ДАННЫЕ = @Data where КОД_МОДЕМА = " + id;
                }
                else if (MetaDataProgramm.verDB > 631)
                {
                    command.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + numm + ", КОД_ГОРОДА = " + dvCity[0][0] + ", ДАННЫЕ = @Data, ДАННЫЕ2 = @Data2 where КОД_МОДЕМА = " + id;
                }
                OleDbParameter paramData = new OleDbParameter("@Data", OleDbType.VarBinary);
                paramData.Value = dtMod;
                command.Parameters.Add(paramData);
                // The parameters are added in the same order as their placeholders, because OleDb
                // binds them by position.
                if (MetaDataProgramm.verDB > 631)
                {
                    paramData = new OleDbParameter("@Data2", OleDbType.VarBinary);
                    paramData.Value = data;
                    command.Parameters.Add(paramData);
                }
                command.ExecuteNonQuery();
                // Channel numbers start at 1 and advance by one for each SIM written.
                int nnumm = 1;
                // With one SIM, channel 1 gets SIM 1; with fewer than two SIMs a stale channel 2
                // is deleted.
                if (((ModemGSM)_arrModem[0])._countSIM == 1)
                {
                    DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + id + " and НОМЕР= " + nnumm);
                    if (dvCanal != null && dvCanal.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', НОМЕР = " + nnumm + " where КОД_КАНАЛА = " + dvCanal[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', " + nnumm + ")");
                    }
                    nnumm++;
                }
                if (((ModemGSM)_arrModem[0])._countSIM != 2)
                {
                    DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + id + " and НОМЕР= 2");
                    if (dvCanal != null && dvCanal.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ where КОД_КАНАЛА = " + Convert.ToInt32(dvCanal[0]["КОД_КАНАЛА"]));
                    }
                }
                // With two SIMs, channel 1 takes _nummSim1 and channel 2 takes _nummSim2; each is
                // updated when its row exists and inserted otherwise.
                if (((ModemGSM)_arrModem[0])._countSIM == 2)
                {
                    DataView dvCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + id + " and НОМЕР= " + nnumm);
                    if (dvCanal != null && dvCanal.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', НОМЕР = " + nnumm + " where КОД_КАНАЛА = " + dvCanal[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', " + nnumm + ")");
                    }
                    nnumm++;
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + id + " and НОМЕР= " + nnumm);
                    if (dv != null && dv.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + sqlText(((ModemGSM)_arrModem[0])._nummSim2) + "', НОМЕР = " + nnumm + " where КОД_КАНАЛА = " + dv[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim2) + "', " + nnumm + ")");
                    }
                    nnumm++;
                }
                // This archive Journal row differs from the one written after an insert only in
                // its first value: 3 here and 1 there.
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + id + ", Now, 'Модем')");
            }
            else
            {
                // A new modem row stores the full 1025-byte block in ДАННЫЕ rather than the
                // SIM-count array used by the update branch.
                OleDbCommand command = DBConnectionManager.connIntegr.CreateCommand();
                command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, НОМЕР_МОДЕМА, КОД_ГОРОДА, ДАННЫЕ) values (" + _idPribor + ", 8, " + numm + ", " + dvCity[0][0] + ", @Data)";
                OleDbParameter paramData = new OleDbParameter("@Data", OleDbType.VarBinary);
                paramData.Value = data;
                command.Parameters.Add(paramData);
                command.ExecuteNonQuery();

                // The new row's number and code are read back as the maxima for this device. numm
                // and id keep 1 when the maximum is NULL.
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(НОМЕР_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                if (dv[0][0] != DBNull.Value) numm = Convert.ToInt32(dv[0][0]);
                DataView dvMax = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                if (dvMax[0][0] != DBNull.Value) id = Convert.ToInt32(dvMax[0][0]);
                if (dv[0][0] != DBNull.Value) numm = Convert.ToInt32(dv[0][0]);
                int numChanel = 1;

                // A new modem has no channels yet, so each SIM gets a fresh КАНАЛ row of type 2,
                // numbered from 1 in SIM order.
                if (((ModemGSM)_arrModem[0])._countSIM == 1)
                {
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', " + numChanel + ")");
                    numChanel++;
                }
                if (((ModemGSM)_arrModem[0])._countSIM == 2)
                {
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim1) + "', " + numChanel + ")");
                    numChanel++;
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + id + ", 2, '" + sqlText(((ModemGSM)_arrModem[0])._nummSim2) + "', " + numChanel + ")");
                }
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + id + ", Now, 'Модем')");
            }
        }
    }
}
