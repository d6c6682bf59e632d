/*
 * Saves a panel's configuration into the integration database through OLE DB and records each save
 * in the archive database's Journal. createPriborDB creates the ПРИБОР row when _idPribor is -1 or
 * 0, then writes a packed settings blob and current values into it, leaving the row key in
 * _idPribor and the new-row state in _newPribor. blockWriteDB uses both to create or refresh the
 * panel's single БЛОК row and its output rows, and stores the block key in _idBlock. lineWriteDB
 * then uses _idPribor, _idBlock, _newPribor and idPredpr to write a РАЗДЕЛ, ЗОНА, threshold and
 * sensor set for each input line, so the three calls must run in that order. The two later methods
 * catch every exception and report it as -1.
 */
using System;

using System.Collections.Generic;


using System.IO.Ports;

using System.Data;

using System.Data.OleDb;



namespace UsbPribors

{
    public partial class Pribor

    

    {

        /// <summary>

        /// Create Pribor Data in DB

        /// </summary>

        public virtual int createPriborDB(string name, byte[] dataSettings)

        {

            // A zero program id is replaced by the first four bytes of arrByteInPriborRaldador(),
            // read as an Int32 by BitConverter.
            if (_idProg == 0)

            {

                _idProg = BitConverter.ToInt32(arrByteInPriborRaldador(), 0);

            }

            getTypePribor();

            // The settings blob is fixed at 1204 bytes; only the offsets set below are filled and
            // every other byte stays zero.
            byte[] dataPribor = new Byte[1204];

            // Both fire flags are stored inverted: a field value of 0 stores 1 and any other value
            // stores 0.
            dataPribor[8] = (Byte)(_fireZv == 0 ? 1 : 0);

            dataPribor[9] = (Byte)_faultSir;

            dataPribor[10] = (Byte)_autoSet;

            dataPribor[11] = (Byte)(_fireNoGet == 0 ? 1 : 0);

            dataPribor[13] = (Byte)_zv;



            dataPribor[1195] = (Byte)_numFaultPcn;

            dataPribor[1196] = (Byte)_fault220;

            dataPribor[1197] = (Byte)_MainNumKomm;

            // Times are stored in units of 30 by integer division, e.g. 95 becomes 3; the byte
            // cast keeps only the low eight bits, so the stored value matches only for times below
            // 7680.
            dataPribor[1198] = (Byte)(_TimeToReserve / 30);

            dataPribor[1199] = (Byte)(_TimeToMain / 30);

            

            // Enterprise code of the panel's object; if the object row is missing, idPredpr keeps
            // whatever value it already had.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ПРЕДПРИЯТИЯ from ОБЪЕКТ where КОД_ОБЪЕКТА = " + _nummObj);

            if (dv != null && dv.Count != 0)

            {

                idPredpr = Convert.ToInt32(dv[0][0]);

            }

            // Stays 1 for an existing panel; only a new panel gets the lowest free number below.
            nummPribor = 1;

            int modePribor = 0;

            // GLav gives mode 3 or 2 and GAuto gives 1 or 0, the higher value when _typeRRPribor
            // is set, and any other type keeps 0; the GAuto test runs second, so it wins if an
            // object matches both.
            if (this is GLav)

            {

                modePribor = _typeRRPribor ? 3 : 2;

            }

            if (this is GAuto)

            {

                modePribor = _typeRRPribor ? 1 : 0;

            }

            // Reset on every call and read afterwards by blockWriteDB and lineWriteDB to choose
            // between new-panel and existing-panel handling.
            _newPribor = false;

            

            // Both -1 and 0 mean the panel has no database row yet.
            if (_idPribor == -1 || _idPribor == 0)

            {

                _newPribor = true;

                nummPribor = getMinFreeNummPriborDB();

                int namReg = 0;

                // Region code of the panel's object, left at 0 if the object row is missing.
                DataView dvir = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РМ from ОБЪЕКТ where КОД_ОБЪЕКТА = " + _nummObj);

                if (dvir != null && dvir.Count != 0)

                {

                    namReg = Convert.ToInt32(dvir[0][0]);

                }

                OleDbCommand comm = DBConnectionManager.connIntegr.CreateCommand();

                // The test interval is stored as _IWork times 6, the external id as the text from
                // Func.convertIntToHex, and the name as 'Прибор№ ' plus the chosen number.
                comm.CommandText = "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ДАННЫЕ, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, ID, ЗАВОДСКОЙ_НОМЕР, РЕЖИМ, НОМЕР_ПРИБОРА, КОД_РМ, PermanentTest, ЗАПИСЬ, ConfigCode, PermitCode, ДАТА_ВВОДА, IDExternal, СТАТУС_ОХРАНЫ, IgnoreUnknownKey)" +

                    " values (" + typePriborDB + ", 'Прибор№ " + nummPribor + "', @Data, " + _IWork * 6 + ", " + _idProg + ", " + _identifPribor + ", " + modePribor + ", " + nummPribor + ", " + namReg + ", " + _IWorkDisarmed + ", " + _configState + ", " + _configCode + ", " + _permitCode + ", Now, '" + Func.convertIntToHex(_idExternal) + "', " + _statePribor + ", " + _unknownKey + ")";

                // OLE DB binds parameters by position, so this single parameter fills the one
                // @Data placeholder.
                OleDbParameter oleDbP = new OleDbParameter("@Data", OleDbType.VarBinary);

                oleDbP.Value = dataPribor;

                comm.Parameters.Add(oleDbP);

                comm.ExecuteNonQuery();

                // The new key is taken as the largest non-deleted КОД_ПРИБОРА, so the inserted row
                // is assumed to hold the highest key; if nothing is found, _idPribor keeps -1 or
                // 0.
                DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_ПРИБОРА) from ПРИБОР where УДАЛЕН = false");

                if (dv1 != null && dv1.Count != 0 && dv1[0][0] != DBNull.Value)

                {

                    _idPribor = Convert.ToInt32(dv1[0][0]);

                }

            }

            // The update runs for new and existing panels alike, so a freshly inserted row is
            // written a second time and also gets ВРЕМЯ_ИЗМЕНЕНИЯ set.
            OleDbCommand updComm = DBConnectionManager.connIntegr.CreateCommand();

            updComm.CommandText = "update ПРИБОР set ДАННЫЕ = @Data, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ = " + _IWork * 6 + ", ID = " + _idProg +

                ", ЗАВОДСКОЙ_НОМЕР= " + _identifPribor + ", ConfigCode = " + _configCode + ", ЗАПИСЬ = " + _configState + ", PermitCode = " + _permitCode +

                ", ВРЕМЯ_ИЗМЕНЕНИЯ = Now, РЕЖИМ = " + modePribor + ", PermanentTest = " + _IWorkDisarmed + ", IDExternal = '" + Func.convertIntToHex(_idExternal) + "', " + 

                " СТАТУС_ОХРАНЫ = " + _statePribor + ", IgnoreUnknownKey = " + _unknownKey + 

                " where КОД_ПРИБОРА = " + _idPribor;

            OleDbParameter oleDbPUpd = new OleDbParameter("@Data", OleDbType.VarBinary);

            oleDbPUpd.Value = dataPribor;

            updComm.Parameters.Add(oleDbPUpd);

            updComm.ExecuteNonQuery();

            // Returns the panel key, which stays -1 or 0 if the new row could not be read back.
            return _idPribor;

        }



       /// <summary>

       /// Write Block data in DB

       /// </summary>

        public virtual int blockWriteDB()

        {

            // Starts at -1 and becomes 1 only when every statement below completes; any exception
            // leaves -1.
            int retInt = -1;

            try

            {

                // считывание базы //

                DataView dvB = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");

                // A panel gets at most one block, numbered 1, and an object of -1 is stored as 0.
                if (dvB == null || dvB.Count == 0)

                {

                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into БЛОК(КОД_ПРИБОРА, КОД_ТБ, КОД_ОБЪЕКТА, НОМЕР_БЛОКА, СТАТУС_ОХРАНЫ) values (" +

                    _idPribor + ", " + typePriborDB + ", " + (_nummObj == -1 ? 0 : _nummObj) + ", 1, " + _statePribor + ")");

                }

                // For a new panel an object of -1 becomes 0, while an existing panel writes
                // _nummObj unchanged, including -1.
                string forObj = "";

                if (_newPribor)

                {

                    if (_nummObj == -1)

                    {

                        forObj = ", КОД_ОБЪЕКТА = 0";

                    }

                    else

                    {

                        forObj = ", КОД_ОБЪЕКТА = " + _nummObj;

                    }

                }

                else

                {

                    forObj = ", КОД_ОБЪЕКТА = " + _nummObj;

                }

                Func.InsertDb(DBConnectionManager.connIntegr, "update БЛОК set КОД_ТБ = " + typePriborDB + forObj + ", СТАТУС_ОХРАНЫ = " + _statePribor +

                    " where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");

                // Reads back the block key for the output and zone rows; if no row exists, dvB1[0]
                // throws and the method returns -1.
                DataView dvB1 = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");

                _idBlock = Convert.ToInt32(dvB1[0][0]);

                // Journal row in the archive database: the first value is 1 for a new panel and 3
                // for an existing one, with the panel key in C.
                if (_newPribor)

                {

                    Func.InsertDb(DBConnectionManager.connArchiv,"insert into Journal(B, D, C, E, G) values (1, 2, "+_idPribor+", Now, 'Прибор')");

                }

                else

                {

                    Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 2, " + _idPribor + ", Now, 'Прибор')");

                }

                // Each of the three lookups decides whether one of the three inserts below runs,
                // so an output row is only added when its lookup finds nothing.
                DataView dvO = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ВЫХОДА from ВЫХОД where КОД_ПРИБОРА = " + _idPribor + " and КОД_БЛОКА = " + _idBlock + " and НОМЕР_ВЫХОДА=0 and УДАЛЕН = false");

                DataView dvp = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ВЫХОДА from ВЫХОД where КОД_ПРИБОРА = " + _idPribor + " and КОД_БЛОКА = " + _idBlock + " and НОМЕР_ВЫХОДА=1 and УДАЛЕН = false");

                DataView dvr = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ВЫХОДА from ВЫХОД where КОД_ПРИБОРА = " + _idPribor + " and КОД_БЛОКА = " + _idBlock + " and НОМЕР_ВЫХОДА=2 and УДАЛЕН = false");

                if (dvO == null || dvO.Count == 0)

                {

                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +

                        _idPribor + ", " + _idBlock + ", 1, 1, " + _pcn1mode + ")");

                }

                if (dvp == null || dvp.Count == 0)

                {

                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +

                        _idPribor + ", " + _idBlock + ", 1, 2, " + _pcn2mode + ")");

                }

                if (dvr == null || dvr.Count == 0)

                {

                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +

                        _idPribor + ", " + _idBlock + ", 8, 0, " + _pcn3 + ")");

                }

                // The modes are rewritten on every call, so rows found or inserted above end up
                // with the current _pcn1mode, _pcn2mode and _pcn3.
                Func.InsertDb(DBConnectionManager.connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + _pcn1mode + " where КОД_ПРИБОРА=" + _idPribor + " and КОД_БЛОКА=" + _idBlock + " and НОМЕР_ВЫХОДА=" +

                    "1 and КОД_ТИПА_ВЫХОДА=1");

                Func.InsertDb(DBConnectionManager.connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + _pcn2mode + " where КОД_ПРИБОРА=" + _idPribor + " and КОД_БЛОКА=" + _idBlock + " and НОМЕР_ВЫХОДА=" +

                    "2 and КОД_ТИПА_ВЫХОДА=1");

                Func.InsertDb(DBConnectionManager.connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + _pcn3 + " where КОД_ПРИБОРА=" + _idPribor + " and КОД_БЛОКА=" + _idBlock + " and НОМЕР_ВЫХОДА=" +

                    "0 and КОД_ТИПА_ВЫХОДА=8");

                retInt = 1;

            }

            catch

            {

                retInt = -1;

            }



            return retInt;

        }

        /// <summary>

        /// Write line data in DB

        /// </summary>

        public virtual int lineWriteDB()

        {

            // Returns 1 unless an exception is thrown; partitions, zones and sensors written
            // before a failure stay in the database.
            int retInt = 1;

            try

            {

                // Zone numbers follow list order starting at 1, so the third line is zone 3; the
                // same number also selects that zone's sensors from _arrRR.
                int indexZonav = 1;

                foreach (LinesIN line in _arrLineIN)

                {

                    // Per-zone blob of 10 bytes: _delSet goes into both byte 1 and byte 6, byte 5
                    // stays zero, and -1 in the three delay fields is written as 0.
                    byte[] dataLine = new byte[10];

                    dataLine[0] = (Byte)line._mode;

                    dataLine[1] = (Byte)line._delSet;

                    dataLine[2] = (Byte)(line._silent == -1 ? 0 : line._silent);

                    dataLine[3] = (Byte)(line._delSir == -1 ? 0 : line._delSir);

                    dataLine[4] = (Byte)(line._numPcnFault);

                    dataLine[6] = (Byte)(line._delSet);

                    dataLine[7] = (Byte)(line._areaRoom);

                    dataLine[8] = (Byte)(line._delSirZv == -1 ? 0 : line._delSirZv);

                    dataLine[9] = (Byte)(line._callNarad);

                    int idPartition = -1;

                    int nummObj = 0;

                    // Object for the partition and zone: an existing panel uses the matched
                    // partition's _idObject, a new panel uses the panel's object (-1 as 0), and an
                    // existing panel with no matching partition uses 0.
                    Partition objPart = _arrPartition.Find(p => p._nummPart == line._partition);

                    if (!_newPribor && objPart != null)

                    {

                        nummObj = objPart._idObject;

                    }

                    else if (_newPribor)

                    {

                        nummObj = (_nummObj == -1 ? 0 : _nummObj);

                    }

                    Partition thisPart = _arrPartition.Find(p => p._nummPart == line._partition);

                    DataView dvPart = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_РАЗДЕЛА = " + line._partition +

                        " and УДАЛЕН = false");

                    // An existing partition row for this panel and partition number is updated;
                    // otherwise a new one is inserted.
                    if (dvPart != null && dvPart.Count != 0)

                    {

                        idPartition = Convert.ToInt32(dvPart[0][0]);

                        // Name is 'Раздел № ' plus the number when no partition matches or its
                        // _def is empty, e.g. 'Раздел № 3'; a null _def gives an empty string
                        // through the ?? fallback.
                        string partName = (objPart == null || objPart._def == "" ? "Раздел № " + line._partition : thisPart._def) ?? "";

                        OleDbCommand partComm = DBConnectionManager.connIntegr.CreateCommand();

                        partComm.CommandText = "update РАЗДЕЛ set КОД_ОБЪЕКТА = " + nummObj + ", OnAllow = " + (thisPart != null ? thisPart._modeRemotePart : 0) + ", КОД_ПРЕДПРИЯТИЯ = " + idPredpr +

                            ", НАИМЕНОВАНИЕ = @Name where КОД_РАЗДЕЛА = " + idPartition;

                        partComm.Parameters.AddWithValue("@Name", partName);

                        partComm.ExecuteNonQuery();

                    }

                    else

                    {

                        string partName = (objPart == null || objPart._def == "" ? "Раздел № " + line._partition : thisPart._def) ?? "";

                        OleDbCommand partComm = DBConnectionManager.connIntegr.CreateCommand();

                        partComm.CommandText = "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ, НАИМЕНОВАНИЕ, OnAllow) values (" +

                            _idPribor + ", " + _idBlock + ", " + line._partition + ", " + nummObj + ", " + idPredpr + ", @Name, " + 

                            (thisPart != null ? thisPart._modeRemotePart : 0) + ")";

                        partComm.Parameters.AddWithValue("@Name", partName);

                        partComm.ExecuteNonQuery();

                        // The new partition key is taken as the largest КОД_РАЗДЕЛА in the whole
                        // table.
                        DataView dvPart1 = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_РАЗДЕЛА) from РАЗДЕЛ");

                        idPartition = Convert.ToInt32(dvPart1[0][0]);

                    }

                    // Zone type code: NotTypeZone gives 2, SecuryZone 1, NoUseZone 4,
                    // TemperatureZone 5, and any other type 0.
                    int typeIdZone = 0;

                    if (line._typeLine == typeZonePribor.NotTypeZone)

                    {

                        typeIdZone = 2;

                    }

                    else if (line._typeLine == typeZonePribor.SecuryZone)

                    {

                        typeIdZone = 1;

                    }

                    else if (line._typeLine == typeZonePribor.NoUseZone)

                    {

                        typeIdZone = 4;

                    }

                    else if (line._typeLine == typeZonePribor.TemperatureZone)

                    {

                        typeIdZone = 5;

                    }

                    OleDbCommand oleDbComm = DBConnectionManager.connIntegr.CreateCommand();

                    // Zones are matched by panel and zone number only, so a zone that already
                    // exists is rewritten in place.
                    DataView dvZona = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ЗОНЫ from ЗОНА  where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_ЗОНЫ = " + indexZonav);

                    if (dvZona != null && dvZona.Count != 0)

                    {

                        oleDbComm.CommandText = "update ЗОНА set КОД_РАЗДЕЛА = "+ idPartition+ ", КОД_ТЗ= " + typeIdZone + ", ХАРАКТЕРИСТИКА = @Name, ДАННЫЕ = @Data" +

                            ", КРУГЛОСУТОЧНАЯ = " + line._notm + ", КОД_ОБЪЕКТА = " + nummObj + ", КОД_ПРЕДПРИЯТИЯ = " + idPredpr + ", ПЛОЩАДЬ = " + line._areaRoom + ", AlarmButton = " + (line._callNarad) + 

                            " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_ЗОНЫ = " + indexZonav;


                    }

                    else

                    {

                        oleDbComm.CommandText = "insert into ЗОНА(КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ТЗ, НОМЕР_ЗОНЫ, ХАРАКТЕРИСТИКА, ДАННЫЕ, КРУГЛОСУТОЧНАЯ, КОД_ОБЪЕКТА, " +

                            "КОД_ПРЕДПРИЯТИЯ, ПЛОЩАДЬ, AlarmButton) values (" +

                            _idPribor + ", " + _idBlock + ", " + idPartition + "," + typeIdZone + ", " + indexZonav + ", @Name, @Data, " + line._notm + ", " + nummObj + ", " + idPredpr + ", " +

                            line._areaRoom + ", " + line._callNarad + ")";

                    }

                    // @Name is added before @Data because OLE DB binds by position and both
                    // statements list the placeholders in that order.
                    oleDbComm.Parameters.AddWithValue("@Name", line._nameZone ?? "");

                    OleDbParameter oleDbParam = new OleDbParameter("@Data", OleDbType.VarBinary);

                    oleDbParam.Value = dataLine;

                    oleDbComm.Parameters.Add(oleDbParam);

                    oleDbComm.ExecuteNonQuery();

                    // Zone key used by the thresholds and sensors; it is indexed without a check
                    // below, so a missing row throws and ends the loop with -1.
                    DataView dvZone = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_ЗОНЫ = " + indexZonav);

                    // Thresholds are replaced, not merged: the zone's old rows are deleted and two
                    // are inserted, both taken from _arrTermo[0] whichever zone this is.
                    if (line._typeLine == typeZonePribor.TemperatureZone)

                    {

                        Func.UpdateDb(DBConnectionManager.connIntegr, "delete from ПОРОГ where IDZone = " + dvZone[0][0].ToString());

                        RaldadorTemperatureAdaptor lavTemperAdapt = new RaldadorTemperatureAdaptor();

                        int temperEvent1 = lavTemperAdapt.FromValue(_arrTermo[0]._arrBound[0]._eventt1);

                        int temperEvent2 = lavTemperAdapt.FromValue(_arrTermo[0]._arrBound[0]._eventt2);

                        int temperEvent3 = lavTemperAdapt.FromValue(_arrTermo[0]._arrBound[1]._eventt1);

                        int temperEvent4 = lavTemperAdapt.FromValue(_arrTermo[0]._arrBound[1]._eventt2);

                        // The temperature is stored plus 273, e.g. 25 becomes 298, and the event
                        // codes are converted by RaldadorTemperatureAdaptor.FromValue.
                        Func.UpdateDb(DBConnectionManager.connIntegr, "insert into ПОРОГ(IDZone, Num, [Value], EventUp, RelayUp, EventDown, RelayDown) values (" +

                            dvZone[0][0].ToString() + ", 1, " + (_arrTermo[0]._arrBound[0]._temperature + 273) + ", " + temperEvent1 + ", " + _arrTermo[0]._arrBound[0]._action1 +

                            ", " + temperEvent2 + ", " + _arrTermo[0]._arrBound[0]._action2 + ")");

                        Func.UpdateDb(DBConnectionManager.connIntegr, "insert into ПОРОГ(IDZone, Num, [Value], EventUp, RelayUp, EventDown, RelayDown) values (" +

                            dvZone[0][0].ToString() + ", 2, " + (_arrTermo[0]._arrBound[1]._temperature + 273) + ", " + temperEvent3 + ", " + _arrTermo[0]._arrBound[1]._action1 +

                            ", " + temperEvent4 + ", " + _arrTermo[0]._arrBound[1]._action2 + ")");

                    }



                    // Sensors belong to this zone when their _nummLine equals the current zone
                    // number.
                    List<RR> arrRR = _arrRR.FindAll(r => r._nummLine == indexZonav);

                    foreach (RR rr in arrRR)

                    {

                        // A sensor is looked up by its number together with the panel id.
                        DataView dvDev = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК where НОМЕР_ДАТЧИКА = " +

                                rr._nummDevice + " and КОД_ПРИБОРА = " + _idPribor);

                        // Type -1 removes the existing sensor together with the ЭЛЕМЕНТЫ_КАРТЫ
                        // rows whose ССЫЛКА points to it.
                        if (dvDev != null && dvDev.Count != 0 && rr._typeDevice == -1)

                        {

                            Func.InsertDb(DBConnectionManager.connIntegr, "delete ДАТЧИК where КОД_ДАТЧИКА = " + Convert.ToInt32(dvDev[0]["КОД_ДАТЧИКА"]));

                            Func.InsertDb(DBConnectionManager.connIntegr, "delete ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА = " + Convert.ToInt32(dvDev[0]["КОД_ДАТЧИКА"]));

                        }

                        else if (dvDev != null && dvDev.Count != 0 && rr._typeDevice != -1)

                        {

                            // A changed type is applied by deleting the sensor and reinserting it
                            // in this zone; type 34 or an unchanged type leaves the row, zone
                            // included, as it is.
                            if (rr._typeDevice != Convert.ToInt32(dvDev[0]["КОД_ТИПА_ДАТЧИКА"]) && rr._typeDevice != 34)

                            {

                                Func.InsertDb(DBConnectionManager.connIntegr, "delete ДАТЧИК where КОД_ДАТЧИКА = " + Convert.ToInt32(dvDev[0]["КОД_ДАТЧИКА"]));

                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" +

                                    rr._typeDevice + ", " + dvZone[0][0].ToString() + ", " + rr._nummDevice + ", " + _idPribor + ")");

                            }

                        }

                        else if (dvDev == null || dvDev.Count == 0)

                        {

                            // A sensor not yet in the table is added only when it has a type other
                            // than -1.
                            if (rr._typeDevice != -1)

                            {

                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" +

                                    rr._typeDevice + ", " + dvZone[0][0].ToString() + ", " + rr._nummDevice + ", " + _idPribor + ")");

                            }

                        }

                    }

                    indexZonav++;

                }

            }

            catch

            {

                retInt = -1;

            }

            return retInt;

        }


    }
}
