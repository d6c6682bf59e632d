/*
 * Applies one named setting value to a Pribor device object by mapping a string key to a field
 * write. The single static method switches on the key. Plain keys write device-wide fields. Other
 * keys reach into the input-line, key, user or modem collections at the given index, casting modem
 * entries to the concrete modem class the key belongs to. Numeric settings come from cbValue and
 * textual ones from text, and a few keys first parse text into a hex integer or address bytes.
 * Keys not listed in the switch have no effect.
 */
using System;

namespace UsbPribors
{
    public static class SetParammSettings
    {
        public static void setParamm(Pribor pr, string nameParamm, int cbValue, int index = 0, string text = "")
        {
            // Matching is an exact, case-sensitive string comparison, so "iwork" would not reach
            // the "IWork" case. The switch has no default, so a name with no case is silently
            // ignored.
            switch (nameParamm)
            {
                // Device-wide integer settings: each key copies cbValue straight into one field of
                // pr without range checks, so any validation of allowed values has to happen
                // before the call.
                case "pcn1mode":
                    pr._pcn1mode = cbValue;
                    break;
                case "pcn2mode":
                    pr._pcn2mode = cbValue;
                    break;
                case "pcn3":
                    pr._pcn3 = cbValue;
                    break;
                case "ok":
                    pr._ok = cbValue;
                    break;
                case "modeUdp":
                    pr._modeUdp = cbValue;
                    break;
                case "tm":
                    pr._tm = cbValue;
                    break;
                case "noContr":
                    pr._noContr = cbValue;
                    break;
                case "startFire2":
                    pr._startFire2 = cbValue;
                    break;
                case "fault_fix":
                    pr._fault_fix = cbValue;
                    break;
                case "numFaultPcn":
                    pr._numFaultPcn = cbValue;
                    break;
                case "fault220":
                    pr._fault220 = cbValue;
                    break;
                case "zv":
                    pr._zv = cbValue;
                    break;
                case "fireZv":
                    pr._fireZv = cbValue;
                    break;
                case "autoSet":
                    pr._autoSet = cbValue;
                    break;
                case "fireNoGet":
                    pr._fireNoGet = cbValue;
                    break;
                case "IWork":
                    pr._IWork = cbValue;
                    break;
                case "MainNumKomm":
                    pr._MainNumKomm = cbValue;
                    break;
                case "TimeToReserve":
                    pr._TimeToReserve = cbValue;
                    break;
                case "TimeToMain":
                    pr._TimeToMain = cbValue;
                    break;
                case "nummObj":
                    pr._nummObj = cbValue;
                    break;
                // Some keys differ from the field they write: "stateObj" goes to _statePribor,
                // "sendTestMess" to _IWorkDisarmed and "modePcn" to _modeRele. Searching by field
                // name alone will not find these keys.
                case "stateObj":
                    pr._statePribor = cbValue;
                    break;
                case "sendTestMess":
                    pr._IWorkDisarmed = cbValue;
                    break;
                // This key reads text, not cbValue. The string is parsed by Func.convertHexToInt
                // and the result is stored, so the caller must pass the identifier as hex text.
                case "IDExternal":
                    pr._idExternal = Func.convertHexToInt(text);
                    break;
                case "termoTop":
                    pr._termoTop = cbValue;
                    break;
                case "termoBottom":
                    pr._termoBottom = cbValue;
                    break;
                case "unknownKey":
                    pr._unknownKey = cbValue;
                    break;
                case "modePcn":
                    pr._modeRele = cbValue;
                    break;
                // Per-input-line settings: index is a position in _arrLineIN, so it must lie
                // within that collection. The element at that position must already exist and be
                // non-null, because its fields are written directly.
                case "nameZone":
                    pr._arrLineIN[index]._nameZone = text;
                    break;
                // cbValue is cast directly to typeZonePribor, so it must be the enum's underlying
                // number. Changing a line's type also changes what its _callNarad getter returns,
                // since that getter yields 0 for any type other than SecuryZone.
                case "typeZone":
                    pr._arrLineIN[index]._typeLine = (typeZonePribor)cbValue;
                    break;
                case "part":
                    pr._arrLineIN[index]._partition = cbValue;
                    break;
                case "note":
                    pr._arrLineIN[index]._notm = cbValue;
                    break;
                case "pcnPTV":
                    pr._arrLineIN[index]._numPcnFault = cbValue;
                    break;
                case "mode":
                    pr._arrLineIN[index]._mode = cbValue;
                    break;
                case "dopMode":
                    pr._arrLineIN[index]._delSet = cbValue;
                    break;
                case "tihTr":
                    pr._arrLineIN[index]._silent = cbValue;
                    break;
                case "zadSirVh":
                    pr._arrLineIN[index]._delSir = cbValue;
                    break;
                case "zadIzvSir":
                    pr._arrLineIN[index]._delSirZv = cbValue;
                    break;
                case "callNarad":
                    pr._arrLineIN[index]._callNarad = cbValue;
                    break;
                case "areaRoom":
                    pr._arrLineIN[index]._areaRoom = cbValue;
                    break;
                // Key settings here address _arrKey by position. The typeKey cases below work
                // differently: they search for a key whose _identifInt equals index.
                case "tma":
                    pr._arrKey[index]._tma = cbValue;
                    break;
                case "tml":
                    pr._arrKey[index]._partition = cbValue;
                    break;
                // Modem settings: the element at index is cast to the modem class the key belongs
                // to (ModemGSM, ModemGSMLav or ModemIP). The caller must pick a key that matches
                // the modem's actual class, or the explicit cast throws InvalidCastException.
                case "nummObjAuto":
                    ((ModemGSM)pr._arrModem[index])._numObj = cbValue;
                    break;
                case "nameObj":
                    ((ModemGSM)pr._arrModem[index])._numObj = cbValue;
                    break;
                case "DialNummGTS":
                    ((ModemGSM)pr._arrModem[index])._dialNummGTS = cbValue;
                    break;
                case "WaitAnswer":
                    ((ModemGSM)pr._arrModem[index])._WaitAnswer = cbValue;
                    break;
                case "QueryPass":
                    ((ModemGSM)pr._arrModem[index])._QueryPass = cbValue;
                    break;
                case "TimeToLive":
                    ((ModemGSM)pr._arrModem[index])._TimeToLive = cbValue;
                    break;
                case "Mikr":
                    ((ModemGSM)pr._arrModem[index])._Mikr = cbValue;
                    break;
                case "ZaprosGTS":
                    ((ModemGSM)pr._arrModem[index])._ZaprosGTS = cbValue;
                    break;
                case "MarkBalans1":
                    ((ModemGSM)pr._arrModem[index])._LastLimitBalans1 = cbValue;
                    break;
                case "MarkBalans2":
                    ((ModemGSM)pr._arrModem[index])._LastLimitBalans2 = cbValue;
                    break;
                case "TopTemperature1":
                    ((ModemGSM)pr._arrModem[index])._TopTemperature1 = cbValue;
                    break;
                case "BottomTemperature1":
                    ((ModemGSM)pr._arrModem[index])._BottomTemperature1 = cbValue;
                    break;
                case "TopTemperature2":
                    ((ModemGSM)pr._arrModem[index])._TopTemperature2 = cbValue;
                    break;
                case "BottomTemperature2":
                    ((ModemGSM)pr._arrModem[index])._BottomTemperature2 = cbValue;
                    break;
                case "KontrAfterFailure":
                    ((ModemGSM)pr._arrModem[index])._KontrAfterFailure = cbValue;
                    break;
                // This case writes _city through the collection's element type without a cast, so
                // it works for whichever modem class sits at index.
                case "state":
                    pr._arrModem[index]._city = cbValue;
                    break;
                case "countSIMGSM":
                    ((ModemGSM)pr._arrModem[index])._countSIM = cbValue;
                    break;
                // "countSIMGSM" and "countSIMGSMLav" both set a SIM count, but each casts to a
                // different modem class, so each requires its own class of modem at index.
                case "countSIMGSMLav":
                    ((ModemGSMLav)pr._arrModem[index])._countSIM = cbValue;
                    break;
                case "isGPRS":
                    ((ModemGSMLav)pr._arrModem[index])._isGPRS = cbValue;
                    break;
                case "timeCheckSim":
                    ((ModemGSMLav)pr._arrModem[index])._timeSwitchSIM = cbValue;
                    break;
                case "phonePCN":
                    break;
                case "GPRSSIM1":
                    break;
                case "GPRSSIM2":
                    pr._typeControl = "";
                    break;
                case "periodTestGSM":
                    ((ModemGSMLav)pr._arrModem[index])._intervalTestMessage = cbValue;
                    break;
                case "periodRepeat":
                    ((ModemGSMLav)pr._arrModem[index])._periodRepeatMessage = cbValue;
                    break;
                case "UDPLocal":
                    ((ModemGSMLav)pr._arrModem[index])._UDPPortLocal = cbValue;
                    break;
                case "UDPRemote":
                    ((ModemGSMLav)pr._arrModem[index])._UDPPortRemout = cbValue;
                    break;
                case "nummKriptKeyGSM":
                    ((ModemGSMLav)pr._arrModem[index])._nummKeyCrypt = cbValue;
                    break;
                // IP modem keys store cbValue unchanged. This includes "ipPCN", which sets the
                // numeric _idDestination rather than an address.
                case "udp":
                    ((ModemIP)pr._arrModem[index])._UDPPort = cbValue;
                    break;
                case "periodTestIP":
                    ((ModemIP)pr._arrModem[index])._intervalTestMessage = cbValue;
                    break;
                case "missedTestMess":
                    ((ModemIP)pr._arrModem[index])._countRepeatMessage = cbValue;
                    break;
                case "nummKriptKeyIP":
                    ((ModemIP)pr._arrModem[index])._nummKeyCrypt = cbValue;
                    break;
                case "ipPCN":
                    ((ModemIP)pr._arrModem[index])._idDestination = cbValue;
                    break;
                // Phone numbers are kept as text. The GSM keys here and the Lav "nummPhone" keys
                // write fields of the same names but through different casts, so they apply to
                // different modem classes.
                case "nummSim1":
                    ((ModemGSM)pr._arrModem[index])._nummSim1 = text;
                    break;
                case "nummSim2":
                    ((ModemGSM)pr._arrModem[index])._nummSim2 = text;
                    break;
                case "def":
                    pr._arrKey[index]._def = text;
                    break;
                case "nummPhone1":
                    ((ModemGSMLav)pr._arrModem[index])._nummSim1 = text;
                    break;
                case "nummPhone2":
                    ((ModemGSMLav)pr._arrModem[index])._nummSim2 = text;
                    break;
                // Address keys parse dotted text through Func.convertIPStrintToArrByte, with '.'
                // as the separator, and store the returned byte array. The caller passes the
                // address as a string, and cbValue is unused.
                case "lan":
                    ((ModemIP)pr._arrModem[index])._IPAddressLAN = Func.convertIPStrintToArrByte(text, '.');
                    break;
                case "mask":
                    ((ModemIP)pr._arrModem[index])._maskNet = Func.convertIPStrintToArrByte(text, '.');
                    break;
                case "gateWay":
                    ((ModemIP)pr._arrModem[index])._gateway = Func.convertIPStrintToArrByte(text, '.');
                    break;
                case "wan":
                    ((ModemIP)pr._arrModem[index])._IPAddressWAN = Func.convertIPStrintToArrByte(text, '.');
                    break;
                // GPRS and phone-book keys ignore index and always target modem 0. The guard skips
                // the write when the collection is empty or its first entry is null. A non-null
                // first entry must still be a ModemGSM for the cast to succeed.
                case "apn":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsAccessPointName = text;
                    break;
                case "user":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsUserName = text;
                    break;
                case "pass":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsPassword = text;
                    break;
                case "ip":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsIp = text;
                    break;
                case "port":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsPort = text;
                    break;
                case "nummSim":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummSim1 = text;
                    break;
                case "nummPhoneSMSPcn":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhoneSMSPcn = text;
                    break;
                // These keys fill fixed slots of _nummPhone: genNumm is slot 0, resNumm1 to
                // resNumm5 are slots 1 to 5, and balansNumm is slot 6. That array must therefore
                // already be allocated with at least seven elements.
                case "genNumm":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[0] = text;
                    break;
                case "resNumm1":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[1] = text;
                    break;
                case "resNumm2":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[2] = text;
                    break;
                case "resNumm3":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[3] = text;
                    break;
                case "resNumm4":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[4] = text;
                    break;
                case "resNumm5":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[5] = text;
                    break;
                case "balansNumm":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._nummPhone[6] = text;
                    break;
                // User settings address _arrUsers by position, so index must lie within that
                // collection. Several keys map to differently named fields, such as "PosOpoveh" to
                // _SettingSMS and "PostSnat" to _NotSendTM.
                case "Kanal":
                    pr._arrUsers[index]._Canal = cbValue;
                    break;
                case "TimeDialing":
                    pr._arrUsers[index]._TimeDialing = cbValue;
                    break;
                case "PosOpoveh":
                    pr._arrUsers[index]._SettingSMS = cbValue;
                    break;
                case "Key":
                    pr._arrUsers[index]._IdKey = cbValue;
                    break;
                case "PostSnat":
                    pr._arrUsers[index]._NotSendTM = cbValue;
                    break;
                case "NoGSM":
                    pr._arrUsers[index]._FailtGSM = cbValue;
                    break;
                // Keys from here to the relay settings write the _Ex_ group of device fields,
                // again copying cbValue unchanged.
                case "pcnFault":
                    pr._Ex_pcnFault = cbValue;
                    break;
                case "periodTestMess":
                    pr._Ex_periodTestMessage = cbValue;
                    break;
                case "smsPostSnat":
                    pr._Ex_postSnatMessage = cbValue;
                    break;
                case "periodAutopost":
                    pr._Ex_periodAutoPost = cbValue;
                    break;
                case "opovechFault":
                    pr._Ex_messageFault = cbValue;
                    break;
                case "zadergPost":
                    pr._Ex_zadPostOhr = cbValue;
                    break;
                case "zadergOpovech":
                    pr._Ex_zadMessageFault = cbValue;
                    break;
                case "ParammZvukOpovech":
                    pr._Ex_zvukMessage = cbValue;
                    break;
                case "ZvukFault":
                    pr._Ex_zvukFault = cbValue;
                    break;
                // Like the GPRS cases, this skips the write when the list is empty or modem 0 is
                // null.
                case "language":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._language = cbValue;
                    break;
                case "termo":
                    pr._Ex_termo = cbValue;
                    break;
                case "externalOut":
                    pr._Ex_externalOut = cbValue;
                    break;
                case "modeRele":
                    pr._Ex_modeRele = cbValue;
                    break;
                case "topTemperatura":
                    pr._Ex_topTemperatura = cbValue;
                    break;
                case "bottomTemperatura":
                    pr._Ex_bottomTemperatura = cbValue;
                    break;
                case "timeVklRele":
                    break;
                case "timeViklRele":
                    break;
                // Here index is an identifier, not a position: Find returns the first key whose
                // _identifInt equals index, and cbValue goes into slot 0 of that key's _button1.
                // The lookup and write repeat once per entry of _arrTypeKey. With an empty
                // _arrTypeKey no key is touched, yet _typeControl is still set afterwards.
                case "typeKey1":
                    foreach (TypeDevice tDev in pr._arrTypeKey)
                    {
                        Key key = pr._arrKey.Find(kkk => { if (kkk._identifInt == index) return true; return false; });
                        key._button1[0] = cbValue;
                    }
                    pr._typeControl = "ComboBox";
                    break;
                // Same lookup as typeKey1, but this case writes slot 1; typeKey3 below writes slot
                // 2.
                case "typeKey2":
                    foreach (TypeDevice tDev in pr._arrTypeKey)
                    {
                        Key key = pr._arrKey.Find(kkk => { if (kkk._identifInt == index) return true; return false; });
                        key._button1[1] = cbValue;
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "typeKey3":
                    foreach (TypeDevice tDev in pr._arrTypeKey)
                    {
                        Key key = pr._arrKey.Find(kkk => { if (kkk._identifInt == index) return true; return false; });
                        key._button1[2] = cbValue;
                    }
                    pr._typeControl = "ComboBox";
                    break;
                // This key writes the same _gprsPassword field as the "pass" case, under the same
                // modem-0 guard.
                case "passgprs":
                    if (pr._arrModem.Count != 0 && pr._arrModem[0] != null)
                        ((ModemGSM)pr._arrModem[0])._gprsPassword = text;
                    break;
            }
        }
    }
}
