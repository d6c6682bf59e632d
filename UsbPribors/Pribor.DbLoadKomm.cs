/*
 * Loads the settings of one communication module of the device _idPribor from the connIntegr
 * database into _arrModem[nummKomm]. fillFieldKommInDBLav picks the module object by
 * КОД_ТИПА_МОДЕМА, decodes fixed offsets of the ДАННЫЕ blob, and lets КАНАЛ and КАНАЛЫ_МОДЕМА rows
 * fill or override fields. Its Ethernet branch also writes a channel back and logs to connArchiv.
 * fillFieldKommInDBGE fills a ModemV6Lav that must already be in the slot, then rebuilds the
 * shared _arrRuleDial list from the module's channel links. Both methods throw when the МОДЕМ row
 * is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using writeLogFileDll;
using System.Data;
using System.Windows.Forms;

namespace UsbPribors
{
    public partial class Pribor
    {

        /// <summary>
        /// Creates a new module object in _arrModem[nummKomm] for the GSM and Ethernet type codes.
        /// nummKomm is zero-based while НОМЕР_МОДЕМА is one-based, so nummKomm 0 reads the row with
        /// НОМЕР_МОДЕМА 1. Any exception, whether from a missing row, a short blob or a failed
        /// query, reaches the caller with its stack intact.
        /// </summary>
        public virtual void fillFieldKommInDBLav(int nummKomm)
        {
            try
            {
                DataView _commP = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ" +
                " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + (nummKomm + 1));

                // A МОДЕМ row must exist for this device and slot. Otherwise indexing row 0
                // throws, and the catch below passes the error on to the caller.
                byte[] _data = (byte[])_commP[0]["ДАННЫЕ"];

                // ASCIIEncoding turns every byte above 0x7F into '?'. That is why '?' is stripped
                // from the strings decoded from the blob below; a real '?' in the data is dropped
                // as well.
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                byte[] _bytetempt = new byte[15];
                byte[] _bytetempt1 = new byte[15];

                // A type code with no matching case falls through the switch and leaves the slot
                // holding whatever it held before.
                switch (Convert.ToInt32(_commP[0]["КОД_ТИПА_МОДЕМА"]))
                {
                    case (int)typeModem.GSM://GSM
                        // The GSM branch reads single settings from fixed blob offsets and strings
                        // up to offset 321, so ДАННЫЕ must hold at least 322 bytes or the reads
                        // throw. The ports at 178 and 180 use BitConverter in machine byte order,
                        // so on a little-endian machine the bytes 0x50 0x00 give 80.
                        _arrModem[nummKomm] = new ModemGSMLav(1);
                        ((ModemGSMLav)_arrModem[nummKomm])._identifKomm = (Convert.ToInt32(_commP[0]["ИДЕНТИФИКАТОР"]));
                        ((ModemGSMLav)_arrModem[nummKomm])._identParol = (Convert.ToInt32(_commP[0]["ПАРОЛЬ"]));
                        ((ModemGSMLav)_arrModem[nummKomm])._isGTS = _data[1];
                        ((ModemGSMLav)_arrModem[nummKomm])._dialNumm = _data[98];
                        ((ModemGSMLav)_arrModem[nummKomm])._waitAnswer = _data[96];
                        ((ModemGSMLav)_arrModem[nummKomm])._countSIM = _data[2];
                        ((ModemGSMLav)_arrModem[nummKomm])._isGPRS = _data[175];
                        ((ModemGSMLav)_arrModem[nummKomm])._timeSwitchSIM = _data[174];
                        ((ModemGSMLav)_arrModem[nummKomm])._intervalTestMessage = _data[176];
                        ((ModemGSMLav)_arrModem[nummKomm])._periodRepeatMessage = _data[177];
                        ((ModemGSMLav)_arrModem[nummKomm])._nummKeyCrypt = _data[147];
                        // _idState is a field of the device, not of the module. It is set here,
                        // before the link loop below copies it into every modemNumm, so this line
                        // must stay ahead of that loop.
                        _idState = _data[146];

                        _bytetempt = new byte[15];
                        _bytetempt1 = new byte[15];
                        Array.Copy(_data, 99, _bytetempt, 0, _bytetempt.Length);
                        for (int i = 0; i < _bytetempt.Length; i++)
                        {
                           if (_bytetempt[i] == 0x00) 
                            {
                                break;
                            }
                            _bytetempt1[i] = _bytetempt[i];
                        }

                        _bytetempt = new byte[15];
                        _bytetempt1 = new byte[15];
                        Array.Copy(_data, 114, _bytetempt, 0, _bytetempt.Length);
                        for (int i = 0; i < _bytetempt.Length; i++)
                        {
                            if (_bytetempt[i] == 0x00)
                            {
                                break;
                            }
                            _bytetempt1[i] = _bytetempt[i];
                        }

                        ((ModemGSMLav)_arrModem[nummKomm])._UDPPortLocal = BitConverter.ToUInt16(_data, 178);
                        ((ModemGSMLav)_arrModem[nummKomm])._UDPPortRemout = BitConverter.ToUInt16(_data, 180);
                        ((ModemGSMLav)_arrModem[nummKomm])._accessPointName1 = asciiEncoding.GetString(_data, 182, 30).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2 = asciiEncoding.GetString(_data, 252, 30).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1 = asciiEncoding.GetString(_data, 212, 20).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2 = asciiEncoding.GetString(_data, 282, 20).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1 = asciiEncoding.GetString(_data, 232, 20).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2 = asciiEncoding.GetString(_data, 302, 20).Replace("?", "");
                        ((ModemGSMLav)_arrModem[nummKomm])._nummATS = asciiEncoding.GetString(_data, 165, 5).Replace("\0", "");
                        //ЧТение параметров канала GTS
                        DataView _commandGTS = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ " +
                        "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 1");
                        // Only _nummOwnGTS comes from the channel with type code 1. Without such a
                        // row, the field keeps the value the new ModemGSMLav gave it.
                        if ((_commandGTS != null) && (_commandGTS.Count != 0))
                        {
                            ((ModemGSMLav)_arrModem[nummKomm])._nummOwnGTS = _commandGTS[0]["ТЕЛЕФОН"].ToString();
                        }
                        //ЧТение параметров NumberDial1
                        DataView _commandSim1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ " +
                        "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 1");
                        // When the SIM 1 channel row exists, its СОЕДИНЕНИЕ, ЛОГИН and ПАРОЛЬ
                        // override the access point, user and password just decoded from the blob.
                        // The blob values remain only when the row is absent, and the SIM 2 block
                        // below works the same way.
                        if ((_commandSim1 != null) && (_commandSim1.Count != 0))
                        {
                            ((ModemGSMLav)_arrModem[nummKomm])._nummSim1 = _commandSim1[0]["ТЕЛЕФОН"].ToString();
                            ((ModemGSMLav)_arrModem[nummKomm])._accessPointName1 = _commandSim1[0]["СОЕДИНЕНИЕ"].ToString().Replace("?", "");
                            ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM1 = _commandSim1[0]["ЛОГИН"].ToString().Replace("?", "");
                            ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM1 = _commandSim1[0]["ПАРОЛЬ"].ToString().Replace("?", "");
                        }
                        //ЧТение параметров NumberDial2
                        DataView _commandSim2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ " +
                        "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 2");
                        if ((_commandSim2 != null) && (_commandSim2.Count != 0))
                        {
                            ((ModemGSMLav)_arrModem[nummKomm])._nummSim2 = _commandSim2[0]["ТЕЛЕФОН"].ToString();
                            ((ModemGSMLav)_arrModem[nummKomm])._accessPointName2 = _commandSim2[0]["СОЕДИНЕНИЕ"].ToString().Replace("?", "");
                            ((ModemGSMLav)_arrModem[nummKomm])._userNameSIM2 = _commandSim2[0]["ЛОГИН"].ToString().Replace("?", "");
                            ((ModemGSMLav)_arrModem[nummKomm])._passwordSIM2 = _commandSim2[0]["ПАРОЛЬ"].ToString().Replace("?", "");
                        }

                        //ЧТение привязок
                        DataView _commandLinks = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН " +
                        "from КАНАЛЫ_МОДЕМА inner join КАНАЛ on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ.КОД_КАНАЛА where КАНАЛ.КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString());
                        // The links are those whose source channel belongs to this modem. The i-th
                        // link row is written to _arrPhone[i], so the number of links must not
                        // exceed the length of _arrPhone. The query has no order by, so the rows
                        // arrive in whatever order the database returns.
                        for (int i = 0; i < _commandLinks.Count; i++)
                        {
                            // Each link's receiving channel is looked up by its own code. A
                            // missing КАНАЛ row makes _commandCanal[0] throw, which ends the whole
                            // fill.
                            DataView _commandCanal = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ " +
                            "where КОД_КАНАЛА = " + _commandLinks[i]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"].ToString());
                            modemNumm _numbDial = new modemNumm();
                            // The receiving channel's type code is passed through
                            // Func.convertIdCanalRaldadorToConf before it is stored, so _idCanal
                            // holds the converted code, not the raw КОД_ТИПА_КАНАЛА.
                            _numbDial._idCanal = Func.convertIdCanalRaldadorToConf(Convert.ToInt32(_commandCanal[0]["КОД_ТИПА_КАНАЛА"]));
                            _numbDial._idKodCanal = Convert.ToInt32(_commandLinks[i]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"]);
                            _numbDial._idKodState = _idState;
                            // _numm takes the receiving channel's ТЕЛЕФОН column as text.
                            _numbDial._numm = _commandCanal[0]["ТЕЛЕФОН"].ToString();

                            ((ModemGSMLav)_arrModem[nummKomm])._arrPhone[i] = _numbDial;
                        }
                        break;
                    case (int)typeModem.Ethernet://Ethernet
                        // The Ethernet branch reads four 15-byte ASCII fields, at offsets 49, 64,
                        // 79 and 131, and hands each string to Func.convertIPStrintToArrByte with
                        // '.' as the separator. One buffer is reused, but each Array.Copy
                        // overwrites all 15 bytes, so nothing carries over from one field to the
                        // next.
                        _arrModem[nummKomm] = new ModemIP(2);
                        ((ModemIP)_arrModem[nummKomm])._identifKomm = (Convert.ToInt32(_commP[0]["ИДЕНТИФИКАТОР"]));
                        ((ModemIP)_arrModem[nummKomm])._identParol = (Convert.ToInt32(_commP[0]["ПАРОЛЬ"]));

                        _bytetempt = new byte[15];
                        string _st = "";
                        Array.Copy(_data, 49, _bytetempt, 0, _bytetempt.Length);
                        _st = asciiEncoding.GetString(_bytetempt);
                        ((ModemIP)_arrModem[nummKomm])._IPAddressLAN = Func.convertIPStrintToArrByte(_st, '.');
                        Array.Copy(_data, 64, _bytetempt, 0, _bytetempt.Length);
                        _st = asciiEncoding.GetString(_bytetempt);
                        ((ModemIP)_arrModem[nummKomm])._maskNet = Func.convertIPStrintToArrByte(_st, '.');
                        Array.Copy(_data, 79, _bytetempt, 0, _bytetempt.Length);
                        _st = asciiEncoding.GetString(_bytetempt);
                        ((ModemIP)_arrModem[nummKomm])._gateway = Func.convertIPStrintToArrByte(_st, '.');
                        Array.Copy(_data, 131, _bytetempt, 0, _bytetempt.Length);
                        _st = asciiEncoding.GetString(_bytetempt);
                        ((ModemIP)_arrModem[nummKomm])._IPAddressWAN = Func.convertIPStrintToArrByte(_st, '.');

                        // Only the first link of this modem is used. Its receiving channel becomes
                        // the destination, with КОД_КАНАЛА as _idDestination and ТЕЛЕФОН parsed as
                        // the destination IP. A modem with no links makes _command1[0] throw.
                        DataView _command1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН from КАНАЛЫ_МОДЕМА " +
                        "inner join КАНАЛ on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ.КОД_КАНАЛА where КАНАЛ.КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString());
                        DataView _command = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ from КАНАЛ " +
                          "where КОД_КАНАЛА = " + _command1[0]["КОД_КАНАЛА_ПОЛУЧАТЕЛЯ"].ToString());
                        ((ModemIP)_arrModem[nummKomm])._idDestination = Convert.ToInt32(_command[0]["КОД_КАНАЛА"]);
                        ((ModemIP)_arrModem[nummKomm])._IPDestination = Func.convertIPStrintToArrByte(_command[0]["ТЕЛЕФОН"].ToString(), '.');

                        // The port is two bytes at offsets 94 and 95, copied into a zeroed 4-byte
                        // buffer, so ToInt32 gives a value from 0 to 65535. On a little-endian
                        // machine the bytes 0x90 0x1F give 0x1F90 = 8080.
                        _bytetempt = new byte[4];

                        Array.Copy(_data, 94, _bytetempt, 0, 2);

                        ((ModemIP)_arrModem[nummKomm])._UDPPort = BitConverter.ToInt32(_bytetempt, 0);
                        ((ModemIP)_arrModem[nummKomm])._modePribor = _data[97];
                        ((ModemIP)_arrModem[nummKomm])._intervalTestMessage = _data[129];
                        ((ModemIP)_arrModem[nummKomm])._countRepeatMessage = _data[130];
                        ((ModemIP)_arrModem[nummKomm])._nummKeyCrypt = _data[147];

                        // The device's module with type code 3 is looked up separately. The LAN
                        // address just decoded is then written to that module's channel, so the
                        // channel follows this Ethernet module's blob on every run.
                        DataView _command2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА from МОДЕМ" +
                        " where КОД_ПРИБОРА = " + _idPribor + " and КОД_ТИПА_МОДЕМА = 3");
                        // -1 marks that the device has no type-3 module. The value still reaches
                        // the channel query and the insert below; only the journal entry is
                        // skipped.
                        int idmodem = -1;
                        if (_command2 != null && _command2.Count!=0)
                        {
                            idmodem = Convert.ToInt32(_command2[0][0]);
                        }
                        //запишем адрес ИП
                        DataView _command3 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + idmodem);
                        int idch = 0;
                        // If the type-3 modem already has a channel, its address is updated to the
                        // LAN address; its link, read above, stays. Otherwise a channel is inserted,
                        // its new key becomes idch, and it gets a link to the destination, with
                        // priority 1 and the UDP port.
                        if (_command3 != null && _command3.Count!=0)
                        {
                            idch = Convert.ToInt32(_command3[0][0]);
                            Func.InsertDb(DBConnectionManager.connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN)
                                + "' where КОД_МОДЕМА=" + idmodem);
                        }
                        else
                        {
                             idch = Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) values (" + idmodem + ", 3" + ", '" + Func.convertIPArrByteToStrint(((ModemIP)_arrModem[nummKomm])._IPAddressLAN) + "', 1)", "КАНАЛ", "КОД_КАНАЛА");
                             Func.InsertDb(DBConnectionManager.connIntegr, "insert into КАНАЛЫ_МОДЕМА(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) values (" + idch.ToString() + ", " + ((ModemIP)_arrModem[nummKomm])._idDestination + ", 1, " + ((ModemIP)_arrModem[nummKomm])._UDPPort + ")");
                        }

                        // The connArchiv Journal gets one row per run for the type-3 module,
                        // stamped by the database's Now and carrying the text 'Модем'.
                        if (idmodem != -1)
                        {
                            Func.InsertDb(DBConnectionManager.connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + idmodem + ", Now, 'Модем')");
                        }
                        break;
                    // The GSMLav and TCPLav codes do nothing here, so the slot keeps whatever
                    // object it held before this call.
                    case (int)typeModem.GSMLav://Добавлен GSMLav
                        break;
                    case (int)typeModem.TCPLav://Добавлен TCPLav
                        break;
                }
            }
            // модуль, не прочитанный из базы, - ошибка загрузки прибора, а не успех
            catch { throw; }
        }

        /// <summary>
        /// Fills the ModemV6Lav already stored in _arrModem[nummKomm], then rebuilds _arrRuleDial.
        /// The cast throws InvalidCastException if the slot holds another type and
        /// NullReferenceException if it is empty, so the caller must create the object first. There
        /// is no try block, so every failure, including a missing МОДЕМ row at _commP[0], goes
        /// straight to the caller.
        /// </summary>
        public virtual void fillFieldKommInDBGE(int nummKomm)
        {
                // Most numeric settings here come from МОДЕМ columns rather than the blob. Page
                // fills _nummKeyCrypt, Test and TestRepeat fill _intervalTestMessage and
                // _periodRepeatMessage, and ТЕСТ and ТЕСТ_ПОВТОР fill the EthWiFi intervals.
                DataView _commP = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, ИДЕНТИФИКАТОР, ПАРОЛЬ, " +
                    "AlarmAtGprsLost, КОД_ГОРОДА, Test, TestRepeat, LocalPort, RemotePort from МОДЕМ" + " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + (nummKomm + 1));
                // The blob supplies only a few values: bytes 323 and 324 for SIM 1, 580 and 581
                // for SIM 2, the LAN block at 49, 64 and 79, and the ports at 178 and 180. With a
                // SIM 2 channel present, it must hold at least 582 bytes.
                byte[] _data = (byte[])_commP[0]["ДАННЫЕ"];

                    ((ModemV6Lav)_arrModem[nummKomm])._identifKomm = (Convert.ToInt32(_commP[0]["ИДЕНТИФИКАТОР"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._identParol = (Convert.ToInt32(_commP[0]["ПАРОЛЬ"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._nummKeyCrypt = (Convert.ToInt32(_commP[0]["Page"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._reaction = (Convert.ToInt32(_commP[0]["AlarmAtGprsLost"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._city = (Convert.ToInt32(_commP[0]["КОД_ГОРОДА"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._intervalTestMessage = (Convert.ToInt32(_commP[0]["Test"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._periodRepeatMessage = (Convert.ToInt32(_commP[0]["TestRepeat"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._intervalMessEthWiFi = (Convert.ToInt32(_commP[0]["ТЕСТ"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._intervalRepeatMessEthWiFi = (Convert.ToInt32(_commP[0]["ТЕСТ_ПОВТОР"]));
                    ((ModemV6Lav)_arrModem[nummKomm])._UDPPortLocal =Convert.ToInt32(_commP[0]["LocalPort"]);
                    ((ModemV6Lav)_arrModem[nummKomm])._UDPPortRemout = Convert.ToInt32(_commP[0]["RemotePort"]);

                    //Считаем каналы модема
                    DataView _command = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ, WanAddress, WanPort, BalanceString from КАНАЛ " +
                       "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 1");
                    // Each КАНАЛ query picks one channel by type code and НОМЕР. A found row sets
                    // one flag in _kommGEMaskChannel: index 0 for SIM 1, 1 for SIM 2, 2 for WiFi
                    // and 3 for LAN. A missing row leaves that flag and the related fields
                    // unchanged.
                    if ((_command != null) && (_command.Count != 0))
                    {
                        ((ModemV6Lav)_arrModem[nummKomm])._countSIM = 1;
                        ((ModemV6Lav)_arrModem[nummKomm])._intervalCheckCSDSim1 = _data[323];
                        ((ModemV6Lav)_arrModem[nummKomm])._intervalQueryBalansSim1 = _data[324];
                        ((ModemV6Lav)_arrModem[nummKomm])._nummSim1 = _command[0]["ТЕЛЕФОН"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._accessPointName1 = _command[0]["СОЕДИНЕНИЕ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._userNameSIM1 = _command[0]["ЛОГИН"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._passwordSIM1 = _command[0]["ПАРОЛЬ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._USSDQueryBalansSim1 = _command[0]["BalanceString"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._kommGEMaskChannel[0] = 1;
                        // _GprsEnabled is shifted left by one when the access point name is
                        // non-empty; the else branch leaves it unchanged. If it starts at 1, SIM 1
                        // and SIM 2 both with names give 1 << 2 = 4, and SIM 1 alone gives 2.
                        if (!string.IsNullOrEmpty(((ModemV6Lav)_arrModem[nummKomm])._accessPointName1)) ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled << 1; else ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled;
                    }
                    _command = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ, WanAddress, WanPort, BalanceString from КАНАЛ " +
                       "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 2");
                    // _countSIM is set by whichever SIM block runs last. A SIM 2 channel therefore
                    // gives 2 even when SIM 1 has no row, and with neither row the field is
                    // untouched.
                    if ((_command != null) && (_command.Count != 0))
                    {
                        ((ModemV6Lav)_arrModem[nummKomm])._countSIM = 2;
                        ((ModemV6Lav)_arrModem[nummKomm])._intervalCheckCSDGPRSSim2 = _data[580];
                        ((ModemV6Lav)_arrModem[nummKomm])._intervalQueryBalansSim2 = _data[581];
                        ((ModemV6Lav)_arrModem[nummKomm])._nummSim2 = _command[0]["ТЕЛЕФОН"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._accessPointName2 = _command[0]["СОЕДИНЕНИЕ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._userNameSIM2 = _command[0]["ЛОГИН"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._passwordSIM2 = _command[0]["ПАРОЛЬ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._USSDQueryBalansSim2 = _command[0]["BalanceString"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._kommGEMaskChannel[1] = 1;
                        if (!string.IsNullOrEmpty(((ModemV6Lav)_arrModem[nummKomm])._accessPointName2)) ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled << 1; else ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled;
                    }
                    _command = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ, WanAddress, WanPort, BalanceString from КАНАЛ " +
                       "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 1");
                    // WiFi takes only the network name and password, from СОЕДИНЕНИЕ and ПАРОЛЬ;
                    // no blob bytes are read for it.
                    if ((_command != null) && (_command.Count != 0))
                    {
                        ((ModemV6Lav)_arrModem[nummKomm])._accessPointNameWiFi =_command[0]["СОЕДИНЕНИЕ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._passPointNameWiFi =_command[0]["ПАРОЛЬ"].ToString();
                        ((ModemV6Lav)_arrModem[nummKomm])._kommGEMaskChannel[2] = 1;
                        if (!string.IsNullOrEmpty(((ModemV6Lav)_arrModem[nummKomm])._accessPointNameWiFi)) ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled << 1; else ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled;
                    }
                    _command = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ, WanAddress, WanPort, BalanceString from КАНАЛ " +
                       "where КОД_МОДЕМА = " + _commP[0]["КОД_МОДЕМА"].ToString() + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 2");
                    if ((_command != null) && (_command.Count != 0))
                    {
                        // Four bytes each for the LAN address, mask and gateway are copied into
                        // the module's existing arrays, which must be non-null and at least 4
                        // bytes long. Unlike the Ethernet branch of the Lav method, these bytes
                        // are taken as raw octets, not parsed from ASCII text.
                        Array.Copy(_data, 49, ((ModemV6Lav)_arrModem[nummKomm])._IPAddressLAN, 0, 4);
                        Array.Copy(_data, 64, ((ModemV6Lav)_arrModem[nummKomm])._maskNet, 0, 4);
                        Array.Copy(_data, 79, ((ModemV6Lav)_arrModem[nummKomm])._gateway, 0, 4);
                        ((ModemV6Lav)_arrModem[nummKomm])._kommGEMaskChannel[3] = 1;
                        if (!string.IsNullOrEmpty(((ModemV6Lav)_arrModem[nummKomm])._accessPointName2)) ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled << 1; else ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled = ((ModemV6Lav)_arrModem[nummKomm])._GprsEnabled;
                    }
           
                     // The ports are read again from blob offsets 178 and 180, as two bytes in a
                     // zeroed 4-byte buffer. This replaces the LocalPort and RemotePort column
                     // values set above; the bytes 0x50 0x00 give 80 on a little-endian machine.
                     byte[] _bytetmpLocalPort = new byte[4];
                    Array.Copy(_data, 178, _bytetmpLocalPort, 0, 2);
                    ((ModemV6Lav)_arrModem[nummKomm])._UDPPortLocal = BitConverter.ToInt32(_bytetmpLocalPort, 0);
                    byte[] _bytetmpRemoteport = new byte[4];
                    Array.Copy(_data, 180, _bytetmpRemoteport, 0, 2);
                    ((ModemV6Lav)_arrModem[nummKomm])._UDPPortRemout = BitConverter.ToInt32(_bytetmpRemoteport, 0);
            // _arrRuleDial belongs to the device. It is emptied here and refilled for this module
            // only, so calling the method for another slot discards the rules built before. _ct
            // numbers the rules from 0 in query order.
            _arrRuleDial.Clear();
            int _ct = 0;
            string nameCity = "";
                // The city name goes into every rule. An unknown КОД_ГОРОДА leaves it as an empty
                // string.
                DataView _commN1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА, НАИМЕНОВАНИЕ from ГОРОД " +
                       "where КОД_ГОРОДА = " + ((ModemV6Lav)_arrModem[nummKomm])._city);
                if ((_commN1 != null) && (_commN1.Count != 0))
                {
                    nameCity = _commN1[0]["НАИМЕНОВАНИЕ"].ToString();
                }
            // The database version decides where each rule's type code comes from. Below 636 it is
            // derived from channel types and numbers; from 636 on it is read from the ProtocolType
            // column, which the older query does not select.
            if (MetaDataProgramm.verDB < 636)
            {
                // Each row pairs a link's source channel, DChannel, which belongs to this module,
                // with its receiving channel, PChannel. The rows are sorted by ПРИОРИТЕТ, so _ct
                // follows priority.
                _command = Func.SelectDb(DBConnectionManager.connIntegr, "Select PChannel.КОД_КАНАЛА as IDPChannel, DChannel.КОД_КАНАЛА as IDDChannel, " +
                                              "DChannel.ТЕЛЕФОН as DAddress, PChannel.КОД_ТИПА_КАНАЛА as PType, DChannel.КОД_ТИПА_КАНАЛА as DType, DChannel.НОМЕР as DNumber, PChannel.ТЕЛЕФОН as PAddress, " +
                                              "КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ, КАНАЛЫ_МОДЕМА.ВРЕМЯ  from (КАНАЛЫ_МОДЕМА inner join КАНАЛ as DChannel on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА=DChannel.КОД_КАНАЛА) " +
                                              " inner join КАНАЛ as PChannel on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=PChannel.КОД_КАНАЛА where DChannel.КОД_МОДЕМА=" + _commP[0]["КОД_МОДЕМА"].ToString() + " order by КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");
                foreach (DataRowView row in _command)
                {
                    // A gprs source linked to a gprs receiver gives 0 for source НОМЕР 1 and 1
                    // otherwise. A gprs source linked to any other receiver gives 2 or 3, and a
                    // non-gprs source gives 4 or 5. For example, a gprs channel with НОМЕР 2
                    // linked to a non-gprs receiver gets 3.
                    int _idtype = 0;
                    //GTS
                    if (Convert.ToInt32(row["DType"]) == (int)typeCanal.gprs)
                    {
                        if (Convert.ToInt32(row["PType"]) == (int)typeCanal.gprs)
                        {
                            _idtype = (Convert.ToInt32(row["DNumber"])) == 1 ? 0 : 1;
                        }
                        else
                        {
                            _idtype = (Convert.ToInt32(row["DNumber"])) == 1 ? 2 : 3;
                        }
                    }
                    //DIAL
                    else
                    {
                        _idtype = (Convert.ToInt32(row["DNumber"])) == 1 ? 4 : 5;
                    }
                    // The arguments are, in order: the receiver address, the position _ct, the
                    // type code, the link's ВРЕМЯ, the receiver channel code, the source channel
                    // code, the city name and the receiver address again.
                    _arrRuleDial.Add(new ruleDial(
                        row["PAddress"].ToString(),
                        _ct,
                        _idtype,
                        Convert.ToInt32(row["ВРЕМЯ"]),
                        Convert.ToInt32(row["IDPChannel"]),
                        Convert.ToInt32(row["IDDChannel"]),
                        nameCity,
                        row["PAddress"].ToString()
                        )
                 );
                _ct++;
                }
            }
            else
            {
                // Uses the same join and ordering as the older query, with ProtocolType added and
                // passed unchanged as the rule's type code.
                _command = Func.SelectDb(DBConnectionManager.connIntegr, "Select PChannel.КОД_КАНАЛА as IDPChannel, DChannel.КОД_КАНАЛА as IDDChannel, " +
                              "DChannel.ТЕЛЕФОН as DAddress, PChannel.КОД_ТИПА_КАНАЛА as PType, DChannel.КОД_ТИПА_КАНАЛА as DType, DChannel.НОМЕР as DNumber, PChannel.ТЕЛЕФОН as PAddress,ProtocolType, " +
                              "КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ, КАНАЛЫ_МОДЕМА.ВРЕМЯ  from (КАНАЛЫ_МОДЕМА inner join КАНАЛ as DChannel on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА=DChannel.КОД_КАНАЛА) " +
                              " inner join КАНАЛ as PChannel on КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ=PChannel.КОД_КАНАЛА where DChannel.КОД_МОДЕМА=" + _commP[0]["КОД_МОДЕМА"].ToString() + " order by КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ");
                foreach (DataRowView row in _command)
                {
                    _arrRuleDial.Add(new ruleDial(row["PAddress"].ToString(), _ct,
                        Convert.ToInt32(row["ProtocolType"]),Convert.ToInt32(row["ВРЕМЯ"]),
                        Convert.ToInt32(row["IDPChannel"]),Convert.ToInt32(row["IDDChannel"]),nameCity, row["PAddress"].ToString()));
                    _ct++;
                }
            }
        }
    }
}
