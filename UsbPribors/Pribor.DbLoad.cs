/*
 * Loads one device's stored setup from the database into this object's fields, in this order: the
 * device row, its outputs, its zones with their sensors and temperature thresholds, and its keys.
 * fillFieldInDB drives the load, keyed by the device code _idPribor. It then calls forDB and,
 * depending on the program-wide device kind, one of the communication loaders, among them
 * fillFieldKommInDBAuto, which reads the modem blobs, the user records and the SIM phone numbers.
 * Both methods write into arrays and lists the class already holds, so these must be allocated and
 * large enough beforehand. A missing row leaves the matching fields as they were.
 */
using System;
using System.Linq;
using dllWorkPort;
using System.Data;
using System.Data.OleDb;

namespace UsbPribors
{
    /// <summary>
    /// Класс структура прямого заполнения прибора
    /// </summary>
    public partial class Pribor
    {
        /// <summary>
        /// Наполнение объекта save данным из БД
        /// </summary>
        public virtual void fillFieldInDB()
        {
            // Only a non-deleted device with this code is read, and _idPribor is concatenated
            // straight into the SQL text. All later per-row reads use the first row only.
            DataView dataView1 = Func.SelectDb(DBConnectionManager.connIntegr, "select " +
            "КОД_ТП, " +
            "ДАННЫЕ, " +
            "ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, " +
            "КОД_ОБЪЕКТА, " +
            "PermanentTest, " +
            "РЕЖИМ, " +
            "ID, " +
            "IDExternal, " +
            "IgnoreUnknownKey, " +
            "ЗАВОДСКОЙ_НОМЕР " +
            "from ПРИБОР where КОД_ПРИБОРА = " + _idPribor + " and УДАЛЕН = false");
            // With no row the method returns before any field is touched, so the object keeps its
            // earlier state.
            if (dataView1 == null || dataView1.Count == 0)
                return;
            int mton = Convert.ToInt32(dataView1[0]["КОД_ТП"]);
            // The type code is kept twice: as a number for the switch below and as a string in
            // typePriborDB.
            typePriborDB = dataView1[0]["КОД_ТП"].ToString();
            // The device type code sets the zone count, for example code 26 gives 8 zones. Any
            // code not listed leaves _countZone unchanged.
            switch (mton)
            {
                case 24:
                    _countZone = 3;
                    break;
                case 25:
                    _countZone = 5;
                    break;
                case 26:
                    _countZone = 8;
                    break;
                case 27:
                    _countZone = 12;
                    break;
                case 30:
                    _countZone = 6;
                    break;
                default:
                    break;
            }
            _modeDBPribor = Convert.ToInt32(dataView1[0]["РЕЖИМ"]);
            // getStringTypePribor is called only after _modeDBPribor has been assigned.
            getStringTypePribor();
            _identifPribor = Convert.ToInt32(dataView1[0]["ЗАВОДСКОЙ_НОМЕР"]);
            // The ДАННЫЕ blob is read at fixed byte offsets up to 1199, so it must hold at least
            // 1200 bytes or the cast and indexing throw.
            byte[] numArray = (byte[])dataView1[0]["ДАННЫЕ"];
            // This flag is inverted: a stored byte of 0 gives 1, and any other value gives 0.
            // _fireNoGet below follows the same rule.
            _fireZv = (int)numArray[8] == 0 ? 1 : 0;
            _faultSir = (int)numArray[9];
            _autoSet = (int)numArray[10];
            _numFaultPcn = (int)numArray[1195];
            _zv = (int)numArray[13];
            _fireNoGet = (int)numArray[11] == 0 ? 1 : 0;
            _fault220 = (int)numArray[1196];
            // The stored interval is divided by 6 with integer division, for example 60 gives 10
            // and 65 also gives 10.
            _IWork = Convert.ToInt32(dataView1[0]["ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ"]) / 6;
            _MainNumKomm = (int)numArray[1197];
            _IWorkDisarmed = Convert.ToInt32(dataView1[0]["PermanentTest"]);
            // Both switch-over times are the stored byte multiplied by 30, for example a byte of 4
            // gives 120.
            _TimeToReserve = (int)numArray[1198] * 30;
            _TimeToMain = (int)numArray[1199] * 30;
            // IDExternal is stored as a hexadecimal string and converted to an integer here.
            _idExternal = Func.convertHexToInt(dataView1[0]["IDExternal"].ToString());
            _unknownKey = Convert.ToInt32(dataView1[0]["IgnoreUnknownKey"]);
            _idProg = Convert.ToInt32(dataView1[0]["ID"]);
            // IdProgToParse runs after _idProg is set from the ID column.
            IdProgToParse();
            Random random = new Random();
            bool flag = true;
            while (flag)
            {
                int val = random.Next(0, 2000000000);
                DataView dataView2 = Func.SelectDb(DBConnectionManager.connIntegr, "select Count(*) from ПРИБОР where ID = " + val + " and УДАЛЕН = false");
                if (Convert.ToInt32(dataView2[0][0]) == 0)
                    flag = false;
            }
            // Output mode of type 1, number 1, goes to _pcn1mode. Each following query reads one
            // more output kind the same way. Only the first matching row is used, and no row
            // leaves the field unchanged.
            DataView dataView3 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 1 and НОМЕР_ВЫХОДА = 1 and КОД_ПРИБОРА = " + _idPribor);
            if (dataView3 != null && dataView3.Count != 0)
            {
                _pcn1mode = Convert.ToInt32(dataView3[0][0]);
            }
            dataView3 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 1 and НОМЕР_ВЫХОДА = 2 and КОД_ПРИБОРА = " + _idPribor);
            if (dataView3 != null && dataView3.Count != 0)
            {
                _pcn2mode = Convert.ToInt32(dataView3[0][0]);
            }
            dataView3 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РЕЖИМА from ВЫХОД where КОД_ТИПА_ВЫХОДА = 8 and КОД_ПРИБОРА = " + _idPribor);
            if (dataView3 != null && dataView3.Count != 0)
            {
                _pcn3 = Convert.ToInt32(dataView3[0][0]);
            }
            // For output type 7 the УПРАВЛЕНИЕ column is read instead of КОД_РЕЖИМА.
            dataView3 = Func.SelectDb(DBConnectionManager.connIntegr, "select УПРАВЛЕНИЕ from ВЫХОД where КОД_ТИПА_ВЫХОДА = 7 and КОД_ПРИБОРА = " + _idPribor);
            if (dataView3 != null && dataView3.Count != 0)
            {
                _modeRele = Convert.ToInt32(dataView3[0][0]);
            }
            // index follows the order in which the zone rows are returned, not НОМЕР_ЗОНЫ. The
            // first returned zone fills _arrLineIN[0], and there must be at least as many slots as
            // zones.
            int index = 0;
            DataView dataView4 = Func.SelectDb(DBConnectionManager.connIntegr, "select " +
                "КОД_ЗОНЫ, " +
                "КОД_ПРИБОРА, " +
                "КОД_БЛОКА, " +
                "КОД_РАЗДЕЛА, " +
                "КОД_ТЗ, " +
                "НОМЕР_ЗОНЫ, " +
                "ХАРАКТЕРИСТИКА, " +
                "ДАННЫЕ, " +
                "КРУГЛОСУТОЧНАЯ " +
                "from ЗОНА where КОД_ПРИБОРА = " + _idPribor);
            foreach (DataRowView dataRowView in dataView4)
            {
                byte[] buffer = dataRowView["ДАННЫЕ"] as byte[];
                // If the zone blob is null or shorter than 10 bytes, the exception is swallowed.
                // Fields assigned before the failing byte keep their new values and the rest keep
                // their old ones.
                try
                {
                    _arrLineIN[index]._mode = buffer[0];
                    _arrLineIN[index]._delSet = buffer[1];
                    _arrLineIN[index]._silent = buffer[2];
                    _arrLineIN[index]._delSir = buffer[3];
                    _arrLineIN[index]._numPcnFault = buffer[4];
                    _arrLineIN[index]._areaRoom = buffer[7];
                    _arrLineIN[index]._delSirZv = buffer[8];
                    _arrLineIN[index]._callNarad = buffer[9];
                }
                catch { }
                // Only zone type codes 4, 1 and 2 set _typeLine; any other code leaves it
                // unchanged. Code 5 also triggers the threshold load below.
                switch (Convert.ToInt32(dataRowView["КОД_ТЗ"]))
                {
                    case 4:
                        _arrLineIN[index]._typeLine = typeZonePribor.NoUseZone;
                        break;
                    case 1:
                        _arrLineIN[index]._typeLine = typeZonePribor.SecuryZone;
                        break;
                    case 2:
                        _arrLineIN[index]._typeLine = typeZonePribor.FireZone;
                        break;
                }
                _arrLineIN[index]._notm = Convert.ToInt32(dataRowView["КРУГЛОСУТОЧНАЯ"]);
                // The partition row is expected to exist; its number is stored on the zone, and
                // its OnAllow value goes to the partition object with that number, if there is
                // one.
                DataView dataView5 = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_РАЗДЕЛА, OnAllow from РАЗДЕЛ where КОД_РАЗДЕЛА = " + dataRowView["КОД_РАЗДЕЛА"].ToString());
                _arrLineIN[index]._partition = Convert.ToInt32(dataView5[0]["НОМЕР_РАЗДЕЛА"]);
                _arrLineIN[index]._nameZone = dataRowView["ХАРАКТЕРИСТИКА"].ToString();
                Partition partition = _arrPartition.Find((Predicate<Partition>)(x => x._nummPart == this._arrLineIN[index]._partition));
                if (partition != null)
                    partition._modeRemotePart = Convert.ToInt32(dataView5[0]["OnAllow"]);
                DataView dataView6 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА from ДАТЧИК where КОД_ЗОНЫ = " + dataRowView["КОД_ЗОНЫ"].ToString());
                // Sensors are stored in _arrRR by their own number, not by zone, and the address
                // is that number minus one, for example sensor 5 gets address 4. The device name
                // comes from the _arrTypeDevice entry with a matching type code.
                foreach (DataRowView dataRowView2 in dataView6)
                {
                    int num = Convert.ToInt32(dataRowView2["НОМЕР_ДАТЧИКА"]);
                    _arrRR[num]._addressDevice = num - 1;
                    _arrRR[num]._typeDevice = Convert.ToInt32(dataRowView2["КОД_ТИПА_ДАТЧИКА"]);
                    TypeDevice typeDevice = _arrTypeDevice.Find((Predicate<TypeDevice>)(x => x._typeDevice == _arrRR[num]._typeDevice));
                    _arrRR[num]._nameDevice = typeDevice._nameDevice;
                    // This zone lookup uses the sensor's КОД_ЗОНЫ, which equals the current zone's
                    // code, so _nummLine is the current zone's НОМЕР_ЗОНЫ.
                    DataView dataView7 = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_ЗОНЫ from ЗОНА where КОД_ЗОНЫ = " + dataRowView2["КОД_ЗОНЫ"].ToString());
                    _arrRR[num]._nummLine = Convert.ToInt32(dataView7[0]["НОМЕР_ЗОНЫ"]);
                    _arrRR[num]._nummDevice = Convert.ToInt32(dataRowView2["НОМЕР_ДАТЧИКА"]);
                }
                if (Convert.ToInt32(dataRowView["КОД_ТЗ"]) == 5)
                {
                    try
                    {
                        // Threshold rows fill _arrBound in query order and always go to the first
                        // thermal element, _arrTermo[0]. Any error stops the fill at that row
                        // without being reported.
                        DataView dataView7 = Func.SelectDb(DBConnectionManager.connIntegr, "select Num, [Value] as temper, EventUp, RelayUp, EventDown, RelayDown from ПОРОГ where IdZone = " + dataRowView["КОД_ЗОНЫ"]);
                        for (int index1 = 0; index1 < dataView7.Count; ++index1)
                        {
                            RaldadorTemperatureAdaptor temperatureAdaptor = new RaldadorTemperatureAdaptor();
                            // The threshold is the stored value minus 273, for example 298 becomes
                            // 25.
                            _arrTermo[0]._arrBound[index1]._temperature = Convert.ToInt32(dataView7[index1]["temper"]) - 273;
                            _arrTermo[0]._arrBound[index1]._action1 = Convert.ToInt32(dataView7[index1]["RelayUp"]);
                            // Event codes for crossing up and crossing down are both mapped
                            // through RaldadorTemperatureAdaptor.ToValue.
                            _arrTermo[0]._arrBound[index1]._eventt1 = temperatureAdaptor.ToValue(Convert.ToInt32(dataView7[index1]["EventUp"]));
                            _arrTermo[0]._arrBound[index1]._action2 = Convert.ToInt32(dataView7[index1]["RelayDown"]);
                            _arrTermo[0]._arrBound[index1]._eventt2 = temperatureAdaptor.ToValue(Convert.ToInt32(dataView7[index1]["EventDown"]));
                        }
                    }
                    catch
                    {
                    }
                }
                ++index;
            }
            // Key numbers start at 1, so the first entry of _arrKey is matched with НОМЕР_КЛЮЧА 1
            // and the next with 2. Entries with no matching key row keep their old values.
            int index2 = 1;
            foreach (Key item_3 in _arrKey)
            {
                DataView dataView5 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КЛЮЧА, ИДЕНТИФИКАТОР, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА, ХАРАКТЕРИСТИКА, ДАННЫЕ from КЛЮЧИ inner join ИДЕНТИФИКАТОР on КЛЮЧИ.КОД_ИДЕНТИФИКАТОРА = ИДЕНТИФИКАТОР.КОД_ИДЕНТИФИКАТОРА where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_КЛЮЧА = " + index2 + " and КЛЮЧИ.УДАЛЕН = false");
                if (dataView5 != null && dataView5.Count != 0)
                {
                    // Without a ДАННЫЕ blob the buffer is two zero bytes, so key type 4 then gets
                    // _tma 1126.
                    byte[] buffer = new byte[2];
                    if (dataView5[0]["ДАННЫЕ"] != System.DBNull.Value)
                        buffer = (byte[])dataView5[0]["ДАННЫЕ"];
                    // Every "X" character is removed from the stored identifier before it is kept
                    // in _tmk.
                    item_3._tmk = dataView5[0]["ИДЕНТИФИКАТОР"].ToString().Replace("X", "");
                    // The key type code sets _tma: 2 gives 1, 1 gives 126, and 4 gives 1126 or
                    // 1002 depending on the second blob byte. Other codes leave _tma unchanged.
                    switch (Convert.ToInt32(dataView5[0]["КОД_ТИПА_КЛЮЧА"]))
                    {
                        case 2:
                            item_3._tma = 1;
                            break;
                        case 4:
                            if (buffer[1] == 0)
                                item_3._tma = 1126;
                            else
                                item_3._tma = 1002;
                            break;
                        case 1:
                            item_3._tma = 126;
                            break;
                    }
                    // Identifier types 1 and 2 both map to key type 2, while 3 and 5 keep their
                    // own value. Other codes leave _typeKey unchanged.
                    switch (Convert.ToInt32(dataView5[0]["КОД_ТИПА_ИДЕНТИФИКАТОРА"]))
                    {
                        case 1:
                        case 2:
                            item_3._typeKey = 2;
                            break;
                        case 3:
                            item_3._typeKey = 3;
                            break;
                        case 5:
                            item_3._typeKey = 5;
                            break;
                    }
                    item_3._nummKey = index2;
                    item_3._idPerson = Convert.ToInt32(dataView5[0]["КОД_ПЕРСОНАЛА"]);
                    DataView dataView6 = Func.SelectDb(DBConnectionManager.connIntegr, "select НОМЕР_РАЗДЕЛА from [Р-К] inner join РАЗДЕЛ on [Р-К].КОД_РАЗДЕЛА = РАЗДЕЛ.КОД_РАЗДЕЛА where [Р-К].КОД_КЛЮЧА = " + dataView5[0]["КОД_КЛЮЧА"].ToString());
                    // A key with no linked partition gets partition 0. Otherwise the first linked
                    // partition number is used.
                    item_3._partition = dataView6.Count == 0 ? 0 : Convert.ToInt32(dataView6[0]["НОМЕР_РАЗДЕЛА"]);
                    item_3._def = dataView5[0]["ХАРАКТЕРИСТИКА"].ToString();
                }
                ++index2;
            }
            // forDB runs after all device, zone and key fields are filled, and before the
            // communication settings are loaded.
            forDB();
            switch (MetaDataProgramm.wp._typePribor)
            {
                case enumTypePribor.TypePriborLav:
                    // For this device kind, each of the first two communication channels is loaded
                    // only when its name is not empty.
                    if (_listKomm[0].name != "")
                        fillFieldKommInDBLav(0);
                    if (_listKomm[1].name != "")
                        fillFieldKommInDBLav(1);
                    break;
                case enumTypePribor.TypePriborGE:
                    fillFieldKommInDBAuto();
                    break;
                case enumTypePribor.TypePriborObject:
                    fillFieldKommInDBGE(0);
                    break;
                case enumTypePribor.TypePriborHSSD:
                    fillFieldKommInDBAuto();
                    break;
            }
        }

        /// <summary>
        /// Заполнение полей класса из PribData.TypePriborGE объекта
        /// </summary>
        public virtual void fillFieldKommInDBAuto()
        {
            DataView dataViewKomm1 = new DataView();
            // The layout depends on the database version: above 631 both blobs and the user
            // records are read, at 630 or 631 only the SIM count is read, and below 630 no modem
            // query runs.
            if (MetaDataProgramm.verDB > 631)
            {
                dataViewKomm1 = Func.SelectDb(DBConnectionManager.connIntegr, "select ДАННЫЕ, ДАННЫЕ2, КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                ((ModemGSM)_arrModem[0])._countSIM = ((byte[])dataViewKomm1[0]["ДАННЫЕ"])[2];
                // A null ДАННЫЕ2 is replaced by 1025 zero bytes, so the user copies below still
                // find enough bytes.
                byte[] buffer = dataViewKomm1[0]["ДАННЫЕ2"] == DBNull.Value ? new byte[1025] : (byte[])dataViewKomm1[0]["ДАННЫЕ2"];
                // заполняю основной и резервный ПЦН
                _arrModem[0].convertToField(this, buffer);

                // заполняю пользователей
                int index_start = 120;
                foreach (Users tempPers in _arrUsers)
                {
                    byte[] bufUser = new byte[32];
                    Array.Copy(buffer, index_start, bufUser, 0, 32);
                    this.arrPriborInByteUser(bufUser, tempPers);
                    index_start = index_start + 32;
                }
            }
            else if (MetaDataProgramm.verDB == 630 || MetaDataProgramm.verDB == 631)
            {
                // старые общие настройки прибора
                dataViewKomm1 = Func.SelectDb(DBConnectionManager.connIntegr, "select ДАННЫЕ, КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor);
                ((ModemGSM)this._arrModem[0])._countSIM = ((byte[])dataViewKomm1[0]["ДАННЫЕ"])[2];
            }
            // SIM phone numbers are read only when MetaDataProgramm.action is not empty and a
            // modem row was found. They come from the КАНАЛ rows numbered 1 and 2 of that modem.
            if (MetaDataProgramm.action != "")
            {
                if (dataViewKomm1.Count != 0)
                {
                    // A SIM count of 1 loads only _nummSim1, and a count of 2 loads both numbers.
                    // Any other count leaves both numbers unchanged.
                    if (((ModemGSM)this._arrModem[0])._countSIM == 1)
                    {
                        DataView dataView = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where НОМЕР = 1 and КОД_МОДЕМА = " + dataViewKomm1[0]["КОД_МОДЕМА"].ToString());
                        if (dataView != null && dataView.Count != 0)
                            this._nummSim1 = dataView[0]["ТЕЛЕФОН"].ToString();
                    }
                    if (((ModemGSM)this._arrModem[0])._countSIM == 2)
                    {
                        DataView dataView = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where НОМЕР = 1 and КОД_МОДЕМА = " + dataViewKomm1[0]["КОД_МОДЕМА"].ToString());
                        if (dataView != null && dataView.Count != 0)
                            this._nummSim1 = dataView[0]["ТЕЛЕФОН"].ToString();
                        dataView = Func.SelectDb(DBConnectionManager.connIntegr, "select ТЕЛЕФОН from КАНАЛ where НОМЕР = 2 and КОД_МОДЕМА = " + dataViewKomm1[0]["КОД_МОДЕМА"].ToString());
                        if (dataView != null && dataView.Count != 0)
                            this._nummSim2 = dataView[0]["ТЕЛЕФОН"].ToString();
                    }
                }
            }
        }
    }
}
