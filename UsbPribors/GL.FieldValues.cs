/*
 * Connects an editing interface to the in-memory configuration of a GL device. changeValueControl
 * takes a parameter name and either an integer or a string, and writes it into a field of GL
 * itself or of an element of _arrLineIN, _arrKey, _arrModem or _arrUsers. controlFieldDevice works
 * in the other direction for attached devices in _arrRR. It rebuilds the shared _arrNV list with
 * the choices for one parameter, each carrying the current value read from the device's setting
 * bytes, and sets _typeControl. convertByteToInt and convertIntToByte read and write integers of
 * up to four bytes inside a byte array, using BitConverter byte order.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
namespace UsbPribors
{
    /// <summary>
    /// Описывает работу всего ПК Р-08
    /// </summary>
    public partial class GL: PriborAuto
    {
        /// <summary>
        /// Writes one edited value into the configuration. The case label picks both the target and
        /// which argument is used: numeric settings take cbValue, while names, SIM and phone
        /// numbers, addresses and GPRS strings take text. index picks the list element for the
        /// per-item cases. A name that matches no case changes nothing. index is not range-checked
        /// here. Each cast to ModemGSM, ModemGSMLav or ModemIP throws InvalidCastException when the
        /// element at that position is of an unrelated class.
        /// </summary>
        public override void changeValueControl(string nameParamm, int cbValue, int index=0, string text="")
       {
           switch (nameParamm)
           {
               case "pcn1mode": _pcn1mode = cbValue ; break;
               case "pcn2mode": _pcn2mode = cbValue ; break;
               case "pcn3": _pcn3 = cbValue ; break;
               case "numFaultPcn": _numFaultPcn = cbValue; break;
               case "fault220": _fault220 = cbValue ; break;
               case "zv": _zv = cbValue ; break;
               case "fireZv": _fireZv = cbValue ; break;
               case "autoSet": _autoSet = cbValue ; break;
               case "fireNoGet": _fireNoGet = cbValue ; break;
               case "IWork": _IWork = cbValue ; break;
               case "MainNumKomm": _MainNumKomm = cbValue ; break;
               case "TimeToReserve": _TimeToReserve = cbValue ; break;
               case "TimeToMain": _TimeToMain = cbValue ; break;
               case "nummObj": _nummObj = cbValue ; break;
               case "stateObj": _statePribor = cbValue ; break;
               // state, phonePCN and GPRSSIM1 are accepted but leave every field untouched.
               case "state": break;
               case "sendTestMess": _IWorkDisarmed = cbValue ; break;
               // Per-input settings go to _arrLineIN[index], so index must be a valid position in
               // that list or an exception is thrown before anything is stored. Several keys
               // differ from the field they fill: note goes to _notm and dopMode to _delSet.
               case "part": _arrLineIN[index]._partition = cbValue; break;
               case "note": _arrLineIN[index]._notm = cbValue; break;
               case "pcnPTV": _arrLineIN[index]._numPcnFault = cbValue; break;
               case "mode": _arrLineIN[index]._mode = cbValue; break;
               case "dopMode": _arrLineIN[index]._delSet = cbValue; break;
               case "tihTr": _arrLineIN[index]._silent = cbValue; break;
               case "zadSirVh": _arrLineIN[index]._delSir = cbValue; break;
               case "zadIzvSir": _arrLineIN[index]._delSirZv = cbValue; break;
               case "callNarad": _arrLineIN[index]._callNarad = cbValue; break;
               case "areaRoom": _arrLineIN[index]._areaRoom = cbValue; break;
               // tma and tml address _arrKey[index], and tml lands in the key's _partition field.
               case "tma": _arrKey[index]._tma = cbValue; break;
               case "tml": _arrKey[index]._partition = cbValue; break;
               // Modem settings use the element at index cast to a specific class: countSIM and
               // the nummSim cases use ModemGSM, the isGPRS through nummKriptKeyGSM group uses
               // ModemGSMLav, and udp through ipPCN use ModemIP. The element must match the class
               // used by its key.
               case "countSIM": ((ModemGSM)_arrModem[index])._countSIM = cbValue; break;
               case "isGPRS": ((ModemGSMLav)_arrModem[index])._isGPRS = cbValue; break;
               case "timeCheckSim": ((ModemGSMLav)_arrModem[index])._timeSwitchSIM = cbValue; break;
               case "phonePCN": break;
               case "GPRSSIM1": break;
               // GPRSSIM2 stores nothing in a modem. It only clears _typeControl, the same field
               // controlFieldDevice sets to ComboBox.
               case "GPRSSIM2": _typeControl = ""; break;
               case "periodTestGSM": ((ModemGSMLav)_arrModem[index])._intervalTestMessage = cbValue; break;
               case "periodRepeat": ((ModemGSMLav)_arrModem[index])._periodRepeatMessage = cbValue; break;
               case "UDPLocal": ((ModemGSMLav)_arrModem[index])._UDPPortLocal = cbValue; break;
               case "UDPRemote": ((ModemGSMLav)_arrModem[index])._UDPPortRemout = cbValue; break;
               case "nummKriptKeyGSM": ((ModemGSMLav)_arrModem[index])._nummKeyCrypt = cbValue; break;
               case "udp": ((ModemIP)_arrModem[index])._UDPPort = cbValue; break;
               case "periodTestIP": ((ModemIP)_arrModem[index])._intervalTestMessage = cbValue; break;
               case "missedTestMess": ((ModemIP)_arrModem[index])._countRepeatMessage = cbValue; break;
               case "nummKriptKeyIP": ((ModemIP)_arrModem[index])._nummKeyCrypt = cbValue; break;
               case "ipPCN": ((ModemIP)_arrModem[index])._idDestination = cbValue; break;
               // The string-valued cases from here on ignore cbValue and read text instead.
               case "nummSim1": ((ModemGSM)_arrModem[index])._nummSim1 = text; break;
               case "nummSim2": ((ModemGSM)_arrModem[index])._nummSim2 = text; break;
               case "nameZone": _arrLineIN[index]._nameZone = text; break;
               case "def": _arrKey[index]._def = text; break;
               case "nummPhone1": ((ModemGSMLav)_arrModem[index])._nummSim1 = text; break;
               case "nummPhone2": ((ModemGSMLav)_arrModem[index])._nummSim2 = text; break;
               // Address fields are stored as byte arrays produced from the dotted text by
               // Func.convertIPStrintToArrByte, with '.' passed as separator. The field is
               // reassigned to whatever array that call returns.
               case "lan": { ((ModemIP)_arrModem[index])._IPAddressLAN = Func.convertIPStrintToArrByte(text,'.');} ; break;
               case "mask": ((ModemIP)_arrModem[index])._maskNet = Func.convertIPStrintToArrByte(text, '.'); break;
               case "gateWay": ((ModemIP)_arrModem[index])._gateway = Func.convertIPStrintToArrByte(text,'.') ; break;
               case "wan": ((ModemIP)_arrModem[index])._IPAddressWAN = Func.convertIPStrintToArrByte(text, '.'); break;
               // GPRS and SMS settings ignore index and always target _arrModem[0]. When the list
               // is empty or its first slot is null, the value is dropped without any error.
               case "apn":if (_arrModem.Count >0 && _arrModem[0]!=null)((ModemGSM)_arrModem[0])._gprsAccessPointName = text; break;
               case "user":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._gprsUserName = text; break;
               case "pass":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._gprsPassword = text; break;
               case "ip":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._gprsIp = text; break;
               case "port":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._gprsPort = text; break;
               case "nummSim":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummSim1 = text; break;
               case "nummPhoneSMSPcn":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhoneSMSPcn = text; break;
               // Phone slots are fixed: genNumm fills _nummPhone[0], resNumm1 to resNumm5 fill
               // slots 1 to 5, and balansNumm fills slot 6. _nummPhone therefore needs at least
               // seven elements.
               case "genNumm":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[0] = text; break;
               case "resNumm1":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[1] = text; break;
               case "resNumm2":if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[2] = text; break;
               case "resNumm3": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[3] = text; break;
               case "resNumm4": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[4] = text; break;
               case "resNumm5": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[5] = text; break;
               case "balansNumm": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._nummPhone[6] = text; break;
               // User settings write to _arrUsers[index], but they run only when modem slot 0
               // exists and is not null. The check does not look at _arrUsers itself.
               case "Kanal": if(_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._Canal = cbValue; break;
               case "TimeDialing": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._TimeDialing = cbValue; break;
               case "PosOpoveh": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._SettingSMS = cbValue; break;
               case "Key": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._IdKey = cbValue; break;
               case "PostSnat": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._NotSendTM = cbValue; break;
               case "RemoteControl": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._Canal = cbValue; break;
               case "NoGSM": if (_arrModem.Count > 0 && _arrModem[0] != null)_arrUsers[index]._FailtGSM = cbValue; break;
               // Balance numbers come from text. Balance limits, temperature bounds and the
               // remaining modem options come from cbValue. All of them go to the first modem
               // under the same guard.
               case "NummBalans1": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._NummBalans1 = text; break;
               case "NummBalans2": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._NummBalans2 = text; break;
               case "MarkBalans1": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._LastLimitBalans1 = cbValue; break;
               case "MarkBalans2": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._LastLimitBalans2 = cbValue; break;
               case "TopTemperature1": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._TopTemperature1 = cbValue; break;
               case "BottomTemperature1": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._BottomTemperature1 = cbValue; break;
               case "TopTemperature2": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._TopTemperature2 = cbValue; break;
               case "BottomTemperature2": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._BottomTemperature2 = cbValue; break;
               case "KontrAfterFailure": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._KontrAfterFailure = cbValue; break;
               case "TimeToLive": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._TimeToLive = cbValue; break;
               case "Mikr": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._Mikr = cbValue; break;
               case "dialNummGTS": if (_arrModem.Count > 0 && _arrModem[0] != null)((ModemGSM)_arrModem[0])._dialNummGTS = cbValue; break;
           }
       }
        /// <summary>
        /// Rebuilds _arrNV with the selectable options for one parameter of the attached device
        /// _arrRR[idDev]. type picks the device kind (21, 16, 13 or 14) and namePar picks the
        /// parameter. Each option is made by NVFabric.CreateInt from a label, the value it stands
        /// for, and the current value read from the device's setting bytes; that third argument is
        /// the same for every option in a group. For an unknown type or name, _arrNV stays empty
        /// and _typeControl keeps whatever it held before.
        /// </summary>
        public override void controlFieldDevice(int type,string namePar, int idDev)
        {
            
            // Clearing first ensures the list never mixes in options from a previous call, even
            // when no case matches below.
            _arrNV.Clear();
            switch (type)
            {
                // The outer switch matches type codes and the inner one matches namePar.
                // _arrRR[idDev] is indexed only after a pair matches, so an unmatched pair cannot
                // throw for a bad idDev.
                case 21:
                    switch (namePar)
                    {
                        case "biuVklIndPanel":
                            {
                                // Every type 21 parameter reads _setting[0]. The one-bit choices
                                // pass second arguments 0 to 4 with a third argument of 1 to
                                // Func.getIntFromByte.
                                _arrNV.Add(NVFabric.CreateInt("Да",1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 1)));
                                _arrNV.Add(NVFabric.CreateInt("Нет", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0],0, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "biuZvSignInd":
                            {
                                _arrNV.Add(NVFabric.CreateInt("Длинный", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 1, 1)));
                                _arrNV.Add(NVFabric.CreateInt("Короткий", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 1, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "biuOtklTamper":
                            {
                                _arrNV.Add(NVFabric.CreateInt("Да", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 1)));
                                _arrNV.Add(NVFabric.CreateInt("Нет", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "biuAutoBlock":
                            {
                                _arrNV.Add(NVFabric.CreateInt("Да", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 3, 1)));
                                _arrNV.Add(NVFabric.CreateInt("Нет", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 3, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "biuIndZv":
                            {
                                _arrNV.Add(NVFabric.CreateInt("Тревоги и неисправности", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 4, 1)));
                                _arrNV.Add(NVFabric.CreateInt("Тревоги", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 4, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "biuSpatEvent":
                            {
                                // Four choices with values 0 to 3 share one read from _setting[0]
                                // with arguments 5 and 3.
                                _arrNV.Add(NVFabric.CreateInt("Нет", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("Тех. датчиков", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("Устр. управления", 2, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("Тех. датчиков и Устр. управления", 3, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 3)));
                                _typeControl = "ComboBox";
                            } break;
                    }
                    break;
                // Type 16 parameters read both setting bytes: the first eight cases use
                // _setting[0] and the rest use _setting[1].
                case 16:
                    switch (namePar)
                    {
                        case "brSostVikl": {

                            // The option with value 1 is listed before value 0, so list position
                            // does not equal value. Code matching a selection must compare values,
                            // not positions.
                            _arrNV.Add(NVFabric.CreateInt("НР и ПР замкнуты", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("НР и ПР разомкнуты", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("переключение 1/1 сек.", 2, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("переключение 1/2 сек.", 3, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _typeControl = "ComboBox";
                        } break;

                        case "brSostVkl":
                            {

                                _arrNV.Add(NVFabric.CreateInt("НР и ПР замкнуты", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("НР и ПР разомкнуты", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("переключение 1/1 сек.", 2, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("переключение 1/2 сек.", 3, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brVHLk":
                            {
                                _arrNV.Add(NVFabric.CreateInt("не контролируется", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 4, 1)));
                                _arrNV.Add(NVFabric.CreateInt("контролируется", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 4, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brVhFault":
                            {
                                _arrNV.Add(NVFabric.CreateInt("не контролируется", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 1)));
                                _arrNV.Add(NVFabric.CreateInt("контролируется", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 5, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brVhVvod":
                            {
                                _arrNV.Add(NVFabric.CreateInt("не контролируется", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 6, 1)));
                                _arrNV.Add(NVFabric.CreateInt("контролируется", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 6, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brKontrolLine":
                            {
                                _arrNV.Add(NVFabric.CreateInt("не контролируется", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 7, 1)));
                                _arrNV.Add(NVFabric.CreateInt("контролируется", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 7, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brActionVih":
                            {
                                // From here on the type 16 parameters read _setting[1] instead of
                                // _setting[0].
                                _arrNV.Add(NVFabric.CreateInt("реле (выход ВЫХ)", 0, Func.getIntFromByte(_arrRR[idDev]._setting[1], 0, 3)));
                                _arrNV.Add(NVFabric.CreateInt("выход 12/24", 1, Func.getIntFromByte(_arrRR[idDev]._setting[1], 0, 3)));
                                _arrNV.Add(NVFabric.CreateInt("реле + 12/24 независимые", 2, Func.getIntFromByte(_arrRR[idDev]._setting[1], 0, 3)));
                                _arrNV.Add(NVFabric.CreateInt("реле + 12/24 совместная работа", 3, Func.getIntFromByte(_arrRR[idDev]._setting[1], 0, 3)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brNaprVh":
                            {
                                _arrNV.Add(NVFabric.CreateInt("12 В", 0, Func.getIntFromByte(_arrRR[idDev]._setting[1], 2, 1)));
                                _arrNV.Add(NVFabric.CreateInt("24 В", 1, Func.getIntFromByte(_arrRR[idDev]._setting[1], 2, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brPit":
                            {
                                _arrNV.Add(NVFabric.CreateInt("автономное (батарея питания)", 0, Func.getIntFromByte(_arrRR[idDev]._setting[1], 3, 1)));
                                _arrNV.Add(NVFabric.CreateInt("внешнее (220 В или РИП)", 1, Func.getIntFromByte(_arrRR[idDev]._setting[1], 3, 1)));
                               
                                _typeControl = "ComboBox";
                            } break;
                        case "brKontrolVih":
                            {
                                _arrNV.Add(NVFabric.CreateInt("не контролируется", 0, Func.getIntFromByte(_arrRR[idDev]._setting[1], 4, 1)));
                                _arrNV.Add(NVFabric.CreateInt("контролируется", 1, Func.getIntFromByte(_arrRR[idDev]._setting[1], 4, 1)));
                                _typeControl = "ComboBox";
                            } break;
                        case "brTimeActionVih":
                            {
                                // Eight choices with values 0 to 7, listed in value order, all
                                // sharing one read from _setting[1] with arguments 5 and 3.
                                _arrNV.Add(NVFabric.CreateInt("10 сек", 0, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("30 сек", 1, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("1 мин", 2, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("2 мин", 3, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("3 мин", 4, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("5 мин", 5, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("8 мин", 6, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _arrNV.Add(NVFabric.CreateInt("12 мин", 7, Func.getIntFromByte(_arrRR[idDev]._setting[1], 5, 3)));
                                _typeControl = "ComboBox";
                            } break;
                    }
                    break;
                case 13:
                    switch (namePar)
                    {
                        case "termoPorogTop":

                            // The top threshold list runs downward from 125 and stops, inclusive,
                            // at the temperature decoded from _setting[1], so it never offers a
                            // top below the current bottom. For example, if _setting[1] decodes to
                            // 20, the options are 125 down to 20, which is 106 entries. Each
                            // option's value is that temperature encoded back to a byte, and its
                            // current value is the raw _setting[0].
                            for (int i = 125; i >= Func.convertByteInTemperature(_arrRR[idDev]._setting[1]); i--)
                            {
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), Func.convertTemperatureInByte(i), _arrRR[idDev]._setting[0]));
                            }
                            _typeControl = "ComboBox";

                            break;
                        case "termoPorogBottom":

                            // The bottom list mirrors the top list: it starts at the temperature
                            // decoded from _setting[0] and goes down to -55. If _setting[0]
                            // decodes to 30, that gives 86 entries, 30 down to -55. If it decodes
                            // below -55, the loop adds nothing and the list is empty.
                            for (int i = Func.convertByteInTemperature(_arrRR[idDev]._setting[0]); i >= -55; i--)
                            {
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), Func.convertTemperatureInByte(i), _arrRR[idDev]._setting[1]));
                            }
                            _typeControl = "ComboBox";
                            break;
                    }
                    break;
                case 14:
                    switch (namePar)
                    {
                        case "rozetkaSostVikl": {

                            // Same four values as brSostVikl of type 16, read from the same bit
                            // arguments of _setting[0]; value 1 again comes first.
                            _arrNV.Add(NVFabric.CreateInt("НР и ПР замкнуты", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("НЗ и ПР замкнуты", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("переключение 1/1 сек.", 2, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _arrNV.Add(NVFabric.CreateInt("переключение 1/2 сек.", 3, Func.getIntFromByte(_arrRR[idDev]._setting[0], 0, 3)));
                            _typeControl = "ComboBox";
                        } break;

                        case "rozetkaSostVkl":
                            {
                                _arrNV.Add(NVFabric.CreateInt("НР и ПР замкнуты", 1, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("НЗ и ПР замкнуты", 0, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("переключение 1/1 сек.", 2, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _arrNV.Add(NVFabric.CreateInt("переключение 1/2 сек.", 3, Func.getIntFromByte(_arrRR[idDev]._setting[0], 2, 3)));
                                _typeControl = "ComboBox";
                                
                            } break;
                    }
                    break;
            } 
        }
      
        /// <summary>
        /// Copies count bytes starting at position into a zeroed four-byte buffer and reads them
        /// with BitConverter.ToInt32, which uses the machine's byte order. Unused high bytes stay
        /// zero, so short values are never sign-extended: bytes 0xFF, 0xFF with count 2 give 65535
        /// on little-endian hardware, not -1. Array.Copy throws ArgumentException when count is
        /// above 4 or the range runs past the end of b. A count of 0 returns 0.
        /// </summary>
        public override int convertByteToInt(byte[] b, int position, int count)
        {
            byte[] temp = new byte[4];
            Array.Copy(b, position, temp , 0, count);
            return BitConverter.ToInt32(temp, 0);
        }
        /// <summary>
        /// Writes the low count bytes of value into b at position and returns the same array b,
        /// modified in place. With count 2 and value 4660 (0x1234) on little-endian hardware, the
        /// bytes 0x34, 0x12 are written. With count 1 and value 300 (0x012C), only 0x2C is kept and
        /// the rest is lost.
        /// </summary>
        public override byte[] convertIntToByte(byte[] b,int value,int position, int count)
        {
            // Sizing temp to count means a count above four writes zeros for the extra bytes. A
            // negative count throws here, before b is touched.
            byte[] temp = new byte[count];
            // Math.Min keeps the copy within the four bytes that GetBytes returns for an int.
            Array.Copy(BitConverter.GetBytes(value), 0, temp, 0, Math.Min(count, 4));
            Array.Copy(temp, 0, b, position, count);
            return b;
        }
    }
}
