/*
 * Loads a device's configuration from the integration database into the in-memory Pribor model,
 * and writes GSM modem settings back. forDB runs a chain of independent queries, each in its own
 * try block, filling guard state, relay mode, object code, partitions, key owners and zone data.
 * It then marks partitions that have neither zones nor keys, a step that depends on the
 * zone-to-partition mapping set earlier. loadObjToPart and createArrObj bind object and partition
 * ids when MetaDataProgramm.isDBRaldador is set, and createArrObj also builds the object list.
 * PriborAuto mostly delegates to Pribor and adds kommWriteDB, which updates or inserts the МОДЕМ
 * row, its КАНАЛ phone channels and a Journal entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO.Ports;
using System.Net.Sockets;

using writeLogFileDll;
using dllWorkPort;
using dllWorkHDD;

namespace UsbPribors
{
    public partial class Pribor
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, for example
        /// a'b becomes a''b; Convert.ToString turns null into an empty string.
        /// </summary>
        protected static string quoteSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Every block below has its own empty catch, so a failing query or conversion ends only
        /// that block; fields it had not reached keep their previous values, and the next block
        /// still runs.
        /// </summary>
        public virtual void forDB()
        {
            DataView dv;
            try
            {

                dv = Func.SelectDb(DBConnectionManager.connIntegr, "select ID, СТАТУС_ОХРАНЫ from ПРИБОР where КОД_ПРИБОРА = " + _idPribor);
                if(!(dv == null || dv.Count == 0))
                {
                    // Guard status 0 or 4 gives _statePribor 4, and any other value gives 1; for
                    // example, status 2 gives 1.
                    int t = Convert.ToInt32(dv[0]["СТАТУС_ОХРАНЫ"]);
                    switch (t)
                    {
                        case 0:
                        case 4: _statePribor = 4; break;
                        default: _statePribor = 1; break;
                    }                                        
                    _idProg = Convert.ToInt32(dv[0]["ID"]);
                    // Runs only when the ПРИБОР row was found, after _idProg already holds that
                    // row's ID.
                    IdProgToParse();
                }
            }
            catch { }



            try
            {
                // Takes the first row for output type 7, output number 1; with no such row,
                // _modeRele keeps its value.
                dv = Func.SelectDb(DBConnectionManager.connIntegr, "select УПРАВЛЕНИЕ from ВЫХОД where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_ВЫХОДА = 7 and НОМЕР_ВЫХОДА=1");
                if (!(dv == null || dv.Count == 0))
                {
                    _modeRele = Convert.ToInt32(dv[0]["УПРАВЛЕНИЕ"]);
                }
            }
            catch { }

            try
            {
                // getTypePribor() supplies КОД_ТБ, so the БЛОК row must match both this device and
                // its block type.
                dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ОБЪЕКТА from БЛОК where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТБ = " + getTypePribor());
                if (!(dv == null || dv.Count == 0))
                {
                    _nummObj = Convert.ToInt32(dv[0]["КОД_ОБЪЕКТА"]);
                }
            }
            catch { }


            try
            {
                dv = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_РАЗДЕЛА, OnAllow, КОД_ОБЪЕКТА, НАИМЕНОВАНИЕ from РАЗДЕЛ where КОД_ПРИБОРА = " + _idPribor);
                // Rows whose НОМЕР_РАЗДЕЛА has no Partition in _arrPartition are skipped; no
                // partition is created here.
                foreach (DataRowView drv in dv)
                {
                    Partition p;
                    p = _arrPartition.Find(delegate(Partition pp) { return pp._nummPart == Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]); });
                    if (p != null)
                    {
                        p._def = drv["НАИМЕНОВАНИЕ"].ToString();
                        p._modeRemotePart = Convert.ToInt32(drv["OnAllow"]);
                        p._idObject = Convert.ToInt32(drv["КОД_ОБЪЕКТА"]);
                        // A second query per partition turns its КОД_ОБЪЕКТА into the object's
                        // НОМЕР_ОБЪЕКТА, which is read only when Func.isNullCount returns true.
                        DataView dvo = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_ОБЪЕКТА from ОБЪЕКТ where КОД_ОБЪЕКТА = " + p._idObject);
                        if (Func.isNullCount(dvo))
                        {
                            p._nummObject = Convert.ToInt32(dvo[0]["НОМЕР_ОБЪЕКТА"]);
                        }
                    }
                }
            }
            catch { }

            try
            {
                foreach (Key k in _arrKey)
                {
                    // Matches by substring: _tmk is quoted and wrapped in % wildcards, and only
                    // rows with УДАЛЕН = 0 count; when several rows match, the first row's
                    // КОД_ПЕРСОНАЛА is used.
                    DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ИДЕНТИФИКАТОРА, КОД_ПЕРСОНАЛА from ИДЕНТИФИКАТОР where ИДЕНТИФИКАТОР like '%" + quoteSql(k._tmk) + "%' and УДАЛЕН = 0");
                    if (Func.isNullCount(dv1))
                    {
                        k._idPerson = Convert.ToInt32(dv1[0]["КОД_ПЕРСОНАЛА"]);
                    }
                }
            }
            catch { }

            try
            {
                // Only zone 6 takes its partition number from the database here; the other lines
                // keep the _partition they already hold.
                DataView dvk1 = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.НОМЕР_РАЗДЕЛА from ЗОНА left join РАЗДЕЛ on ЗОНА.КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА where ЗОНА.КОД_ПРИБОРА = "+_idPribor+" and ЗОНА.НОМЕР_ЗОНЫ = 6");
                if(!(dvk1 == null || dvk1.Count == 0))
                {
                    LinesIN line = _arrLineIN.Find(delegate(LinesIN l){return l._nummLine == 6;});
                    line._partition = Convert.ToInt32(dvk1[0]["НОМЕР_РАЗДЕЛА"]);
                }
            }
            catch { }


            try
            {
                foreach(LinesIN line in _arrLineIN)
                {
                    DataView dvl = Func.SelectDb(DBConnectionManager.connIntegr,"select AlarmButton, ПЛОЩАДЬ, КОД_ТЗ from ЗОНА where КОД_ПРИБОРА = "+_idPribor+" and НОМЕР_ЗОНЫ = "+line._nummLine);
                    if(Func.isNullCount(dvl))
                    {
                        line._callNarad = Convert.ToInt32(dvl[0]["AlarmButton"]);
                        line._areaRoom = Convert.ToInt32(dvl[0]["ПЛОЩАДЬ"]);
                        // КОД_ТЗ 4 sets the line to typeZonePribor.NoUseZone; any other code
                        // leaves _typeLine as it was.
                        if(Convert.ToInt32(dvl[0]["КОД_ТЗ"])==4)
                        {
                            line._typeLine = typeZonePribor.NoUseZone;
                        }
                    }                    
                }
            }
            catch { }

            try
            {
                // Must run after the zone and key data above, because it reads their _partition
                // values. A partition with no line and no key gets _isDel = true; a partition that
                // has any is not set back to false.
                foreach (Partition p in _arrPartition)
                {
                    List<LinesIN> lll = _arrLineIN.FindAll(delegate(LinesIN l) { return l._partition == p._nummPart; });
                    List<Key> kk = _arrKey.FindAll(delegate(Key k) { return k._partition == p._nummPart; });
                    if (lll.Count == 0 && kk.Count == 0)
                    {
                        p._isDel = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Fills object and partition ids only for the Raldador database and only when the device id
        /// is not -1. A NULL column leaves that field unchanged.
        /// </summary>
        public virtual void loadObjToPart()
        {
            if (MetaDataProgramm.isDBRaldador)
            {
                if (_idPribor != -1)
                {
                    // The left join still returns a partition whose КОД_ОБЪЕКТА has no ОБЪЕКТ row,
                    // only with nummObj NULL; partitions with УДАЛЕН = true are excluded.
                    DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj from РАЗДЕЛ left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА where РАЗДЕЛ.УДАЛЕН = false and РАЗДЕЛ.КОД_ПРИБОРА = " + _idPribor);
                    if (!(dv == null || dv.Count == 0))
                    {
                        foreach (DataRowView drv in dv)
                        {
                            // nummPart is matched against _nummPart; rows without a matching
                            // Partition change nothing.
                            Partition p = _arrPartition.Find(delegate(Partition pp) { return pp._nummPart == Convert.ToInt32(drv["nummPart"].ToString()); });
                            if (p != null)
                            {
                                if (drv["nummObj"] != DBNull.Value)
                                {
                                    p._nummObject = Convert.ToInt32(drv["nummObj"].ToString());
                                }
                                if (drv["idObj"] != DBNull.Value)
                                {
                                    p._idObject = Convert.ToInt32(drv["idObj"].ToString());
                                }
                                if (drv["idPart"] != DBNull.Value)
                                {
                                    p._kodPart = Convert.ToInt32(drv["idPart"].ToString());
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// _arrObjDB is replaced by a new empty list on every call, so it stays empty when
        /// isDBRaldador is false.
        /// </summary>
        public virtual void createArrObj()
        {
            _arrObjDB = new List<ObjectItem>();

            if (MetaDataProgramm.isDBRaldador)
            {
                _arrObjDB.Clear();

                if (MetaDataProgramm.isDBRaldador)
                {
                    // The entry with id 0 and number 0 always comes first, and database objects
                    // follow in query order.
                    _arrObjDB.Add(new ObjectItem(0, 0, "Не привязан"));
                    // Lists only objects with КОД_ПРЕДПРИЯТИЯ <> 0 that are not deleted.
                    DataView dva = Func.SelectDb(DBConnectionManager.connIntegr, "select distinct НОМЕР_ОБЪЕКТА, КОД_ОБЪЕКТА, НАИМЕНОВАНИЕ from ОБЪЕКТ where КОД_ПРЕДПРИЯТИЯ <> 0 and УДАЛЕН = false");
                    foreach (DataRowView drv in dva)
                    {
                        // ObjectItem receives КОД_ОБЪЕКТА, НОМЕР_ОБЪЕКТА and НАИМЕНОВАНИЕ in that
                        // order.
                        _arrObjDB.Add(new ObjectItem(Convert.ToInt32(drv["КОД_ОБЪЕКТА"].ToString()), Convert.ToInt32(drv["НОМЕР_ОБЪЕКТА"].ToString()), drv["НАИМЕНОВАНИЕ"].ToString()));
                    }

                    // "edit" reloads the bindings from the database, and "add" copies
                    // MetaDataProgramm.nummObj to the device and every partition; any other action
                    // leaves the bindings untouched and only rebuilds the list.
                    if (MetaDataProgramm.action == "edit")
                    {
                        DataView dvc = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ОБЪЕКТА, НОМЕР_РАЗДЕЛА from РАЗДЕЛ where УДАЛЕН = false and КОД_ПРИБОРА = " + _idPribor);
                        foreach (DataRowView drv in dvc)
                        {
                            // Partitions are matched by number; only _idObject is set, and
                            // _nummObject is left as it was.
                            Partition p = _arrPartition.Find(delegate(Partition pp) { return pp._nummPart == Convert.ToInt32(drv["НОМЕР_РАЗДЕЛА"]); });
                            if (p != null)
                            {
                                p._idObject = Convert.ToInt32(drv["КОД_ОБЪЕКТА"]);
                            }
                        }

                        DataView dvb = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ОБЪЕКТА from БЛОК where УДАЛЕН = false and КОД_ПРИБОРА = " + _idPribor);
                        // The device's site is the block's. If dvb is empty, _nummObj is left unchanged.
                        foreach (DataRowView drv in dvb)
                        {
                            _nummObj = Convert.ToInt32(dvb[0]["КОД_ОБЪЕКТА"]);
                        }

                    }
                    else if (MetaDataProgramm.action == "add")
                    {
                        // In add mode _nummObj and each partition's _idObject end up with the same
                        // value, while in edit mode _nummObj comes from the БЛОК row's
                        // КОД_ОБЪЕКТА.
                        _nummObj = Convert.ToInt32(MetaDataProgramm.nummObj);


                        foreach (Partition p in _arrPartition)
                        {
                            p._idObject = _nummObj;
                        }
                    }
                }
            }
        }
    }

    [Serializable]
    public class PriborAuto : Pribor
    {
        /// <summary>
        /// The ids are passed to the base constructor and then assigned again here.
        /// </summary>
        public PriborAuto(int idPribor, int identifPribor):base(idPribor, identifPribor)
        {
            _idPribor = idPribor;
            _identifPribor = identifPribor;                      
        }
        public PriborAuto() { }     

        /// <summary>
        /// This override and the next three only call the base implementation, so their behaviour
        /// is exactly Pribor's.
        /// </summary>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            return base.createPriborDB(name, dataSettings);
        }
        
        public override int blockWriteDB()
        {
            return base.blockWriteDB();
        }
        
        public override int lineWriteDB()
        {
            return base.lineWriteDB();
        }
        
        public override int keyWriteDB()
        {
            return base.keyWriteDB();
        }
       
        public override int endWriteDB()
        {
            return base.endWriteDB();
        }

        /// <summary>
        /// The method requires _arrModem[0] to be a ModemGSM, because of the casts, and the
        /// default-city query to return a row, because of dv[0][0]. nummKomm is used only when a
        /// new modem is inserted; an existing modem's НОМЕР_МОДЕМА replaces it.
        /// </summary>
        public virtual void kommWriteDB(int nummKomm)
        {
            // The default city's code is written as КОД_ГОРОДА in both the update and the insert.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА from ГОРОД WHERE Default = true");
            // The first 1024 bytes come from the modem's convertToBytes, and users then overwrite
            // 32-byte slots from offset 120; three users fill bytes 120–215. A 29th user would
            // start at 1016 and need up to 1048, beyond the 1025-byte buffer, so Array.Copy would
            // throw.
            byte[] dataModem = new byte[1025];
            Array.Copy(_arrModem[0].convertToBytes(this), 0, dataModem, 0, 1024);

            int ind = 120;
            foreach (Users u in _arrUsers)
            {
                Array.Copy(arrByteInPriborUsers(u), 0, dataModem, ind, 32);
                ind += 32;
            }

            // Whether a type-8 modem already exists for the device decides between the update
            // branch and the insert branch below.
            DataView dvm = Func.SelectDb(DBConnectionManager.connIntegr, "Select КОД_МОДЕМА, НОМЕР_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 8");
            int codeM = 1;
            if (!(dvm == null || dvm.Count == 0))
            {
                nummKomm = Convert.ToInt32(dvm[0]["НОМЕР_МОДЕМА"]);
                codeM = Convert.ToInt32(dvm[0]["КОД_МОДЕМА"]);

                // dataSim is all zero except index 2, which holds the SIM count; it goes to
                // ДАННЫЕ, while dataModem goes to ДАННЫЕ2 only when verDB is above 631.
                byte[] dataSim = new byte[323];
                dataSim[2] = (byte)((ModemGSM)_arrModem[0])._countSIM;
                OleDbCommand sqlCommand = DBConnectionManager.connIntegr.CreateCommand();
                if (MetaDataProgramm.verDB == 630 || MetaDataProgramm.verDB == 631)
                {
                    sqlCommand.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + nummKomm + ", КОД_ГОРОДА = " + dv[0][0].ToString() + ", ДАННЫЕ = @Data where КОД_МОДЕМА = " + codeM;
                }
                else if (MetaDataProgramm.verDB > 631)
                {
                    sqlCommand.CommandText = "update МОДЕМ set НОМЕР_МОДЕМА = " + nummKomm + ", КОД_ГОРОДА = " + dv[0][0].ToString() + ", ДАННЫЕ = @Data, ДАННЫЕ2 = @Data2 where КОД_МОДЕМА = " + codeM;
                }
                // OleDb binds parameters by position rather than by name, so @Data must be added
                // before @Data2 to match their order in the statement.
                OleDbParameter param = new OleDbParameter("@Data", OleDbType.VarBinary);
                param.Value = dataSim;
                sqlCommand.Parameters.Add(param);
                if (MetaDataProgramm.verDB > 631)
                {
                    param = new OleDbParameter("@Data2", OleDbType.VarBinary);
                    param.Value = dataModem;
                    sqlCommand.Parameters.Add(param);
                }
                sqlCommand.ExecuteNonQuery();

                // indm is the КАНАЛ НОМЕР to write next and starts at 1.
                int indm = 1;
                // With one SIM, channel 1 gets _nummSim1: the existing row is updated, or a new
                // row is inserted.
                if (((ModemGSM)_arrModem[0])._countSIM == 1)
                {
                    DataView dvc = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + codeM + " and НОМЕР= " + indm);
                    if (dvc != null && dvc.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', НОМЕР = " + indm + " where КОД_КАНАЛА = " + dvc[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', " + indm + ")");
                    }
                    indm++;
                }
                // Any SIM count other than 2 deletes an existing channel 2 for this modem.
                if (((ModemGSM)_arrModem[0])._countSIM != 2)
                {
                    DataView dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + codeM + " and НОМЕР= 2");
                    if (dv2 != null && dv2.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ where КОД_КАНАЛА = " + Convert.ToInt32(dv2[0]["КОД_КАНАЛА"]));
                    }
                }

                // With two SIMs, indm is still 1 here because the one-SIM block did not run, so
                // channel 1 gets _nummSim1 and channel 2 gets _nummSim2, each updated or inserted.
                if (((ModemGSM)_arrModem[0])._countSIM == 2)
                {
                    DataView dvc = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + codeM + " and НОМЕР= " + indm);
                    if (dvc != null && dvc.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', НОМЕР = " + indm + " where КОД_КАНАЛА = " + dvc[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', " + indm + ")");
                    }
                    indm++;

                    DataView dvc2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + codeM + " and НОМЕР= " + indm);
                    if (dvc2 != null && dvc2.Count != 0)
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim2) + "', НОМЕР = " + indm + " where КОД_КАНАЛА = " + dvc2[0][0]);
                    }
                    else
                    {
                        Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim2) + "', " + indm + ")");
                    }
                    indm++;
                }

                // The update branch writes 3 as B in the archive Journal, and the insert branch
                // writes 1, both with the modem code and the current time.
                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + codeM + ", Now, 'Модем')");
            }
            else
            {
                // The insert branch stores dataModem in ДАННЫЕ, with no ДАННЫЕ2 column and no
                // dataSim.
                OleDbCommand sqlCommand = DBConnectionManager.connIntegr.CreateCommand();
                sqlCommand.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, НОМЕР_МОДЕМА, КОД_ГОРОДА, ДАННЫЕ) values (" + _idPribor + ", 8, " + nummKomm + ", " + dv[0][0].ToString() + ", @Data)";
                OleDbParameter param = new OleDbParameter("@Data", OleDbType.VarBinary);
                param.Value = dataModem;
                sqlCommand.Parameters.Add(param);
                sqlCommand.ExecuteNonQuery();

                // The new row's number and code are taken as the maximum НОМЕР_МОДЕМА and
                // КОД_МОДЕМА for this device; when a value is NULL, nummKomm and codeM keep their
                // earlier values.
                DataView dvec = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(НОМЕР_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                if (dvec[0][0] != DBNull.Value)
                {
                    nummKomm = Convert.ToInt32(dvec[0][0]);
                }

                DataView dvcc = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                if (dvcc[0][0] != DBNull.Value)
                {
                    codeM = Convert.ToInt32(dvcc[0][0]);
                }

                if (dvec[0][0] != DBNull.Value)
                {
                    nummKomm = Convert.ToInt32(dvec[0][0]);
                }

                // Channels are inserted from НОМЕР 1 without checking for existing rows; one SIM
                // adds channel 1, two SIMs add channels 1 and 2, and any other count adds none.
                int indC = 1;
                if (((ModemGSM)_arrModem[0])._countSIM == 1)
                {
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', " + indC + ")");
                    indC++;
                }
                if (((ModemGSM)_arrModem[0])._countSIM == 2)
                {
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim1) + "', " + indC + ")");
                    indC++;
                    Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + codeM + ", 2, '" + quoteSql(((ModemGSM)_arrModem[0])._nummSim2) + "', " + indC + ")");
                }

                Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + codeM + ", Now, 'Модем')");
            }
        }

        public virtual int kommGEWriteDB(int nummKomm)
        {
            return 0;
        }
        public virtual void arrPriborInByteKommGE(byte[] b)
        {
        }

        /// <summary>
        /// Always returns a new empty list, so this device reports no control-field errors.
        /// </summary>
        public override List<errorParamm> getErrorControlField()
        {
            return new List<errorParamm>();
        }
        

    }
}
