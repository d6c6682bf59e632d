/*
 * Builds the option lists and the editor kind that a settings grid uses for one device parameter.
 * getParamm takes a parameter key and clears the device's shared _arrNV list. It refills that list
 * with label/value entries, passes the device's current stored setting as each entry's third
 * argument, records the editor kind in _typeControl, and returns that same list. Some keys read
 * their options from the integration database, and two keys call getArrPhone, which appends to the
 * same list. parammPhone works differently: it builds and returns a fresh list for one phone slot
 * of a modem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UsbPribors
{
    /// <summary>
    /// Holds no state of its own. Every result is written into fields of the Pribor passed in,
    /// chiefly _arrNV and _typeControl, so the next call for the same device replaces what an
    /// earlier call produced.
    /// </summary>
    public static class GetParammSettings
    {
         /// <summary>
         /// Maps nameParamm to the options for that parameter. Each entry comes from NVFabric with
         /// a label, the value to store and, as the third argument, the device's current setting;
         /// the nummObj case compares value with select to find the current one. For per-item keys,
         /// indexArr picks the input line, key, partition, modem or user record. An unknown key
         /// reaches the default branch, which leaves the list empty and _typeControl unchanged.
         /// </summary>
         public static List<NV> getParamm(Pribor pr, int indexSwitch, int indexArr, string nameParamm)
        {
            // Clearing first lets every case, and getArrPhone, simply append without tracking what
            // was there before.
            pr._arrNV.Clear();
            // Keys that only set _typeControl (TextBox, IpTextBox, Button, TextBoxEditor or an
            // empty string) leave the list empty, so the caller gets an editor kind with no
            // options.
            switch (nameParamm)
            {
                case "pcn1mode":
                    // Each relay-output mode stores its position, 0 to 3. Value 3 is the one the
                    // pcnPTV case checks when it decides which outputs to offer.
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, pr._pcn1mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, pr._pcn1mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут, если тревога", 2, pr._pcn1mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, pr._pcn1mode));
                    pr._typeControl = "ComboBox";
                    break;
                case "pcn2mode":
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, pr._pcn2mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, pr._pcn2mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут, если тревога", 2, pr._pcn2mode));
                    pr._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, pr._pcn2mode));
                    pr._typeControl = "ComboBox";
                    break;
                case "pcn3":
                    // pcn3 and ok also store 0 to 3, with 3 labelled as remote control, but they
                    // use their own labels for 0 to 2.
                    pr._arrNV.Add(NVFabric.CreateInt("Всегда разомкнут", 0, pr._pcn3));
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут при пожаре", 1, pr._pcn3));
                    pr._arrNV.Add(NVFabric.CreateInt("Замкнут при взятии", 2, pr._pcn3));
                    pr._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, pr._pcn3));
                    pr._typeControl = "ComboBox";
                    break;
                case "ok":
                    pr._arrNV.Add(NVFabric.CreateInt("Всегда выключен", 0, pr._ok));
                    pr._arrNV.Add(NVFabric.CreateInt("При пуске", 1, pr._ok));
                    pr._arrNV.Add(NVFabric.CreateInt("При взятии", 2, pr._ok));
                    pr._arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, pr._ok));
                    pr._typeControl = "ComboBox";
                    break;
                case "modeUdp":
                    // modeUdp and tm store 1 for "allow" and 0 for "forbid". noContr below is
                    // inverted and stores 0 for "allow", so a stored number cannot be read as an
                    // on/off flag without knowing which key it belongs to.
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить", 1, pr._modeUdp));
                    pr._arrNV.Add(NVFabric.CreateInt("Запретить", 0, pr._modeUdp));
                    pr._typeControl = "ComboBox";
                    break;
                case "tm":
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить", 1, pr._tm));
                    pr._arrNV.Add(NVFabric.CreateInt("Запретить", 0, pr._tm));
                    pr._typeControl = "ComboBox";
                    break;
                case "noContr":
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить", 0, pr._noContr));
                    pr._arrNV.Add(NVFabric.CreateInt("Запретить", 1, pr._noContr));
                    pr._typeControl = "ComboBox";
                    break;
                case "startFire2":
                    pr._arrNV.Add(NVFabric.CreateInt("по Пожар1", 0, pr._startFire2));
                    pr._arrNV.Add(NVFabric.CreateInt("по Пожар2", 1, pr._startFire2));
                    pr._typeControl = "ComboBox";
                    break;
                case "fault_fix":
                    // fault_fix and the yes/no keys that follow store 1 for yes and 0 for no.
                    pr._arrNV.Add(NVFabric.CreateInt("Фиксировать", 1, pr._fault_fix));
                    pr._arrNV.Add(NVFabric.CreateInt("Не фиксировать", 0, pr._fault_fix));
                    pr._typeControl = "ComboBox";
                    break;
                case "numFaultPcn":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._numFaultPcn));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._numFaultPcn));
                    pr._typeControl = "ComboBox";
                    break;
                case "fault220":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._fault220));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._fault220));
                    pr._typeControl = "ComboBox";
                    break;
                case "faultSir":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._faultSir));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._faultSir));
                    pr._typeControl = "ComboBox";
                    break;
                case "zv":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._zv));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._zv));
                    pr._typeControl = "ComboBox";
                    break;
                case "fireZv":
                    // fireZv is inverted compared with the neighbouring yes/no keys: 0 means yes
                    // and 1 means no.
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 0, pr._fireZv));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 1, pr._fireZv));
                    pr._typeControl = "ComboBox";
                    break;
                case "autoSet":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._autoSet));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._autoSet));
                    pr._typeControl = "ComboBox";
                    break;
                case "fireNoGet":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._fireNoGet));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._fireNoGet));
                    pr._typeControl = "ComboBox";
                    break;
                case "IWork":
                    // Values run without gaps from 1 to 240. 1 is "Нет", the loop below adds 2 to
                    // 239, and "Сутки" is 240.
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 1, pr._IWork));
                    // The loop counts i from 12 to 1434 in steps of 6, so each label shows the
                    // stored value times 6 rather than the value itself. For example, i = 12 gives
                    // label "12" with value 2, and i = 1434 gives label "1434" with value 239; the
                    // loop adds 238 entries.
                    for (int i = 0x000c; i <= 0x059A; i += 6)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i / 6, pr._IWork));
                    }
                    pr._arrNV.Add(NVFabric.CreateInt("Сутки", 240, pr._IWork));
                    pr._typeControl = "ComboBox";
                    break;
                case "IWorkDisarmed":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._IWorkDisarmed));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._IWorkDisarmed));
                    pr._typeControl = "ComboBox";
                    break;
                case "MainNumKomm":
                    pr._arrNV.Add(NVFabric.CreateInt("1", 0, pr._MainNumKomm));
                    pr._arrNV.Add(NVFabric.CreateInt("2", 1, pr._MainNumKomm));
                    pr._typeControl = "ComboBox";
                    break;
                case "TimeToReserve":
                    // Labels count 1 to 8, while the stored value is the label times 30, so
                    // choosing "3" stores 90.
                    for (int i = 1; i <= 8; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i * 30, pr._TimeToReserve));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "TimeToMain":
                    // Offers the same value set as TimeToReserve, 30 to 240 in steps of 30, but
                    // labels it in hours and minutes.
                    pr._arrNV.Add(NVFabric.CreateInt("30 минут", 30, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("1час", 60, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("1час 30 минут", 90, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("2часа", 120, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("2часа 30 минут", 150, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("3часа", 180, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("3часа 30 минут", 210, pr._TimeToMain));
                    pr._arrNV.Add(NVFabric.CreateInt("4часа", 240, pr._TimeToMain));
                    pr._typeControl = "ComboBox";
                    break;
                case "modePcn":
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._modeRele));
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._modeRele));
                    pr._typeControl = "ComboBox";
                    break;
                case "nummObj":
                    pr._arrNV.Add(NVFabric.CreateInt("Не указан", 0, pr._nummObj));
                    // Object numbers come from the integration database. Only objects with a
                    // non-zero enterprise code that are not flagged deleted are listed. Each row
                    // is labelled with НОМЕР_ОБЪЕКТА but stores КОД_ОБЪЕКТА, so the stored setting
                    // is the object code, not the number shown.
                    System.Data.DataView dank = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ОБЪЕКТА, НОМЕР_ОБЪЕКТА from ОБЪЕКТ where КОД_ПРЕДПРИЯТИЯ <> 0 and УДАЛЕН = false");
                    foreach (System.Data.DataRowView dr in dank)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(dr["НОМЕР_ОБЪЕКТА"].ToString(), Convert.ToInt32(dr["КОД_ОБЪЕКТА"]), pr._nummObj));
                    }
                    // Scans every entry, including "Не указан", for the current setting. If none
                    // matches, the current value is appended with its own number as the label, so
                    // a device holding a code missing from the query still shows and keeps it.
                    // Example: _nummObj 57 with no such code in the query adds an entry labelled
                    // "57". A _nummObj of 0 matches "Не указан", so nothing is added.
                    bool exist = false;
                    for (int i = 0; i < pr._arrNV.Count; i++)
                    {
                        if (pr._arrNV[i].value == pr._arrNV[i].select)
                        {
                            exist = true;
                        }
                    }
                    if (!exist)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(pr._nummObj.ToString(), pr._nummObj, pr._nummObj));
                    }

                    pr._typeControl = "ComboBox";
                    break;
                case "stateObj":
                    // Only the stored states 4 and 1 are offered, both tied to _statePribor; any
                    // other stored state matches neither entry.
                    pr._arrNV.Add(NVFabric.CreateInt("Снят с обслуживания", 4, pr._statePribor)); //Снят с обслуживания
                    pr._arrNV.Add(NVFabric.CreateInt("Поставить на обслуживание", 1, pr._statePribor));//На обслуживании
                    pr._typeControl = "ComboBox";
                    break;
                case "sendTestMess":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._IWorkDisarmed));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._IWorkDisarmed));
                    pr._typeControl = "ComboBox";
                    break;
                case "IDExternal":
                    pr._typeControl = "TextBox";
                    break;
                case "postsnatZoneTime":
                    pr._typeControl = "Button";
                    break;
                case "pcnFault":
                    // pcnFault, smsPostSnat and ZvukFault store 49 for yes and 48 for no, not 1
                    // and 0. opovechFault below stores 48, 49 and 51 in the same style.
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 49, pr._Ex_pcnFault));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 48, pr._Ex_pcnFault));
                    pr._typeControl = "ComboBox";
                    break;
                case "periodTestMess":
                    // Builds 256 entries: 0 means do not send, then 1 to 255, where the number in
                    // each label equals the stored value. periodAutopost, zadergPost,
                    // zadergOpovech and periodTestRaldador follow the same 0 to 255 pattern with
                    // their own labels.
                    pr._arrNV.Add(NVFabric.CreateInt("Не отправлять", 0, pr._Ex_periodTestMessage));
                    for (int i = 1; i <= 255; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString() + " д.", i, pr._Ex_periodTestMessage));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "smsPostSnat":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 49, pr._Ex_postSnatMessage));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 48, pr._Ex_postSnatMessage));
                    pr._typeControl = "ComboBox";
                    break;
                case "periodAutopost":
                    pr._arrNV.Add(NVFabric.CreateInt("Не перепоставлять", 0, pr._Ex_periodAutoPost));
                    for (int i = 1; i <= 255; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString() + " сек", i, pr._Ex_periodAutoPost));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "opovechFault":
                    pr._arrNV.Add(NVFabric.CreateInt("SMS", 48, pr._Ex_messageFault));
                    pr._arrNV.Add(NVFabric.CreateInt("SMS + Звонок", 49, pr._Ex_messageFault));
                    pr._arrNV.Add(NVFabric.CreateInt("Звонок", 51, pr._Ex_messageFault));
                    pr._typeControl = "ComboBox";
                    break;
                case "zadergPost":
                    pr._arrNV.Add(NVFabric.CreateInt("Отключена", 0, pr._Ex_zadPostOhr));
                    for (int i = 1; i <= 255; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString() + " сек", i, pr._Ex_zadPostOhr));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "zadergOpovech":
                    pr._arrNV.Add(NVFabric.CreateInt("Отключена", 0, pr._Ex_zadMessageFault));
                    for (int i = 1; i <= 255; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString() + " сек", i, pr._Ex_zadMessageFault));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "ParammZvukOpovech":
                    // Only a single option, value 0, is offered for this parameter.
                    pr._arrNV.Add(NVFabric.CreateInt("Звонок", 0, pr._Ex_zvukMessage));
                    pr._typeControl = "ComboBox";
                    break;
                case "ZvukFault":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 49, pr._Ex_zvukFault));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 48, pr._Ex_zvukFault));
                    pr._typeControl = "ComboBox";
                    break;
                case "pass":
                    pr._typeControl = "TextBox";
                    break;
                case "language":
                    // Always reads modem 0, whatever indexArr is, and the cast requires that modem
                    // to be a ModemGSM, or it throws.
                    pr._arrNV.Add(NVFabric.CreateInt("Русский", 0, ((ModemGSM)pr._arrModem[0])._language));
                    pr._arrNV.Add(NVFabric.CreateInt("Английский", 1, ((ModemGSM)pr._arrModem[0])._language));
                    pr._typeControl = "ComboBox";
                    break;
                case "termo":
                    // Stored values are offset by 55 from the displayed temperature: 180 shows
                    // "125 °C", 55 shows "0 °C" and 1 shows "-54 °C". termo lists them from
                    // hottest to coldest, while termoTop and termoBottom list them from coldest to
                    // hottest.
                    for (int i = 180; i >= 1; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i - 55).ToString() + " °C", i, pr._Ex_termo));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "termoTop":
                    for (int i = 1; i <= 180; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i - 55).ToString() + " °C", i, pr._termoTop));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "termoBottom":
                    for (int i = 1; i <= 180; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i - 55).ToString() + " °C", i, pr._termoBottom));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "unknownKey":
                    pr._arrNV.Add(NVFabric.CreateInt("Никогда не отправлять", 2, pr._unknownKey));
                    pr._arrNV.Add(NVFabric.CreateInt("Все типы идентификаторов", 0, pr._unknownKey));
                    pr._typeControl = "ComboBox";
                    break;
                case "externalOut":
                    // Values 0 to 3: 0 means none, and 1 to 3 carry the zone number they show.
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._Ex_externalOut));
                    pr._arrNV.Add(NVFabric.CreateInt("Зона 1", 1, pr._Ex_externalOut));
                    pr._arrNV.Add(NVFabric.CreateInt("Зона 2", 2, pr._Ex_externalOut));
                    pr._arrNV.Add(NVFabric.CreateInt("Зона 3", 3, pr._Ex_externalOut));
                    pr._typeControl = "ComboBox";
                    break;
                case "modeRele":
                    // Relay control modes are stored as 0 to 3 in the order listed.
                    pr._arrNV.Add(NVFabric.CreateInt("Ручное управление",0, pr._Ex_modeRele));
                    pr._arrNV.Add(NVFabric.CreateInt("ПЦН", 1, pr._Ex_modeRele));
                    pr._arrNV.Add(NVFabric.CreateInt("Термостат",2, pr._Ex_modeRele));
                    pr._arrNV.Add(NVFabric.CreateInt("По времени",3, pr._Ex_modeRele));
                    pr._typeControl = "ComboBox";
                    break;
                case "topTemperatura":
                    // The upper limit lists values from 180 down to the current lower limit, and
                    // bottomTemperatura lists from the current upper limit down to 1, so the two
                    // limits can never cross. Both use the same +55 offset as termo. If the stored
                    // lower limit were above 180, this list would be empty.
                    for (int i = 180; i >= pr._Ex_bottomTemperatura; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i - 55).ToString() + " °C", i, pr._Ex_topTemperatura));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "bottomTemperatura":
                    for (int i = pr._Ex_topTemperatura; i >= 1; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i - 55).ToString() + " °C", i, pr._Ex_bottomTemperatura));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "timeVklRele":
                    // Relay on/off times are edited in a TextBoxEditor and get no option list.
                    pr._typeControl = "TextBoxEditor";
                    break;
                case "timeViklRele":
                    pr._typeControl = "TextBoxEditor";
                    break;
                case "captureZone":
                    pr._typeControl = "";
                    break;
                case "typeZone":
                    // Zone type reads the input line at indexArr. The access-point type is offered
                    // only for the first line, so any other line stored with that type matches no
                    // entry.
                    pr._arrNV.Add(NVFabric.CreateZone("Пожарная", typeZonePribor.FireZone, pr._arrLineIN[indexArr]._typeLine));
                    pr._arrNV.Add(NVFabric.CreateZone("Охранная", typeZonePribor.SecuryZone, pr._arrLineIN[indexArr]._typeLine));
                    if (indexArr == 0)
                    {
                        pr._arrNV.Add(NVFabric.CreateZone("Точка доступа", typeZonePribor.PointAccess, pr._arrLineIN[indexArr]._typeLine));
                    }
                    pr._arrNV.Add(NVFabric.CreateZone("Не используется", typeZonePribor.NoUseZone, pr._arrLineIN[indexArr]._typeLine));
                    pr._typeControl = "ComboBox";
                    break;
                case "nameZone":
                    pr._typeControl = "TextBox";
                    break;
                case "part":
                    // Partitions are numbered from 1 to _countZone and stored as that number; a
                    // _countZone of zero or less gives an empty list.
                    for (int i = 1; i <= pr._countZone; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("Раздел №" + i, i, pr._arrLineIN[indexArr]._partition));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "note":
                    pr._arrNV.Add(NVFabric.CreateInt("Выключена", 0, pr._arrLineIN[indexArr]._notm));
                    pr._arrNV.Add(NVFabric.CreateInt("Включена", 1, pr._arrLineIN[indexArr]._notm));
                    pr._typeControl = "ComboBox";
                    break;
                case "pcnPTV":
                    // Output 1 (value 0) and output 2 (value 1) are offered only when that
                    // output's mode is not 3. Example: with _pcn1mode 3, _pcn2mode 0 and
                    // _numPcnFault 0, only "2" is added; it does not match the stored 0, so "Не
                    // используется" is appended.
                    if (pr._pcn1mode != 3)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("1", 0, pr._arrLineIN[indexArr]._numPcnFault));
                    }
                    if (pr._pcn2mode != 3)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("2", 1, pr._arrLineIN[indexArr]._numPcnFault));
                    }
                    // The fallback is added only when exactly one output is offered and it is not
                    // the current one. When both outputs are offered, nothing is added even if
                    // neither matches.
                    if (pr._arrNV.Count == 1 && pr._arrNV[0].value != pr._arrNV[0].select)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("Не используется", 0, 0));
                    }
                    // When both outputs are in mode 3, the list holds only "Не используется", and
                    // its select is passed as 0 rather than the line's stored value.
                    if (pr._pcn1mode == 3 && pr._pcn2mode == 3)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("Не используется", 0, 0));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "mode":
                    // The options depend on the line's zone type, so typeZone decides what appears
                    // here. Fire zones edit _delSet and security zones edit _mode. Any other type
                    // leaves the list empty, though the editor is still a ComboBox.
                    switch (pr._arrLineIN[indexArr]._typeLine)
                    {
                        case typeZonePribor.FireZone:
                            // With _typeRRPribor set, a fire zone gets a single option with value
                            // 0 instead of the two-option set.
                            if (pr._typeRRPribor)
                            {
                                pr._arrNV.Add(NVFabric.CreateInt("1 ИП", 0, pr._arrLineIN[indexArr]._delSet));
                            }
                            else
                            {
                                pr._arrNV.Add(NVFabric.CreateInt("1/2 ИП", 0, pr._arrLineIN[indexArr]._delSet));
                                pr._arrNV.Add(NVFabric.CreateInt("Разведка", 1, pr._arrLineIN[indexArr]._delSet));
                            }
                            break;
                        case typeZonePribor.SecuryZone:
                            pr._arrNV.Add(NVFabric.CreateInt("Открытая дверь", 2, pr._arrLineIN[indexArr]._mode));
                            pr._arrNV.Add(NVFabric.CreateInt("Закрытая дверь", 3, pr._arrLineIN[indexArr]._mode));
                            break;
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "dopMode":
                    // The delay choices appear only for non-fire lines whose _mode is 3, the value
                    // the mode case labels as a closed door; otherwise the list is empty. They
                    // write _delSet, the same field the fire-zone mode options use.
                    if (pr._arrLineIN[indexArr]._typeLine != typeZonePribor.FireZone)
                    {
                        if (pr._arrLineIN[indexArr]._mode == 3)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt("3 сек", 0, pr._arrLineIN[indexArr]._delSet));
                            pr._arrNV.Add(NVFabric.CreateInt("32 сек", 1, pr._arrLineIN[indexArr]._delSet));
                            pr._arrNV.Add(NVFabric.CreateInt("64 сек", 2, pr._arrLineIN[indexArr]._delSet));
                            pr._arrNV.Add(NVFabric.CreateInt("96 сек", 3, pr._arrLineIN[indexArr]._delSet));
                        }
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "tihTr":
                    pr._arrNV.Add(NVFabric.CreateInt("Выключена", 0, pr._arrLineIN[indexArr]._silent));
                    pr._arrNV.Add(NVFabric.CreateInt("Включена", 1, pr._arrLineIN[indexArr]._silent));
                    pr._typeControl = "ComboBox";
                    break;
                case "zadSirVh":
                    pr._arrNV.Add(NVFabric.CreateInt("Выключена", 0, pr._arrLineIN[indexArr]._delSir));
                    pr._arrNV.Add(NVFabric.CreateInt("Включена", 1, pr._arrLineIN[indexArr]._delSir));
                    pr._typeControl = "ComboBox";
                    break;
                case "zadIzvSir":
                    pr._arrNV.Add(NVFabric.CreateInt("Выключена", 0, pr._arrLineIN[indexArr]._delSirZv));
                    pr._arrNV.Add(NVFabric.CreateInt("Включена", 1, pr._arrLineIN[indexArr]._delSirZv));
                    pr._typeControl = "ComboBox";
                    break;
                case "callNarad":
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._arrLineIN[indexArr]._callNarad));
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._arrLineIN[indexArr]._callNarad));
                    pr._typeControl = "ComboBox";
                    break;
                case "areaRoom":
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._arrLineIN[indexArr]._areaRoom));
                    // Builds 10,001 entries: "Нет" stores 0, areas 1 to 9999 store themselves, and
                    // "> 10000" also stores 0. A stored 0 therefore matches both the first and the
                    // last entry.
                    for (int i = 1; i <= 9999; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, pr._arrLineIN[indexArr]._areaRoom));
                    }
                    pr._arrNV.Add(NVFabric.CreateInt("> 10000", 0, pr._arrLineIN[indexArr]._areaRoom));
                    pr._typeControl = "ComboBox";
                    break;
                case "zone":
                    // Labels are 1-based and values 0-based, so label "1" stores 0. The select
                    // argument is always 0, so the first zone is the one marked whatever value is
                    // stored.
                    for (int i = 0; i < pr._countZone; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt((i + 1).ToString(), i, 0));
                    }
                    pr._typeControl = "ComboBox";
                    break;

                case "sett":
                    // sett and del add a single fixed entry with value and select both 0, and
                    // leave the editor kind empty.
                    pr._arrNV.Add(NVFabric.CreateInt("Настройки РУ", 0, 0));
                    pr._typeControl = "";
                    break;
                case "del":
                    pr._arrNV.Add(NVFabric.CreateInt("Удалить РУ", 0, 0));
                    pr._typeControl = "";
                    break;
                case "tma":
                    // The stored key kinds are not consecutive: 1 and 4 are always offered, and
                    // the Raldador-mode kinds add 126, 2, 1002 and 1126.
                    pr._arrNV.Add(NVFabric.CreateInt("Ключ охраны", 1, pr._arrKey[indexArr]._tma));
                    pr._arrNV.Add(NVFabric.CreateInt("Ключ доступа", 4, pr._arrKey[indexArr]._tma));
                    // The extra key kinds exist only in the Raldador database mode. A key stored
                    // with one of them in the other mode has no matching option.
                    if (MetaDataProgramm.isDBRaldador)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("Ключ контроля наряда", 126, pr._arrKey[indexArr]._tma));
                        pr._arrNV.Add(NVFabric.CreateInt("Ключ тревоги", 2, pr._arrKey[indexArr]._tma));
                        pr._arrNV.Add(NVFabric.CreateInt("Ключ тревоги с наруш. зоны", 1002, pr._arrKey[indexArr]._tma));
                        pr._arrNV.Add(NVFabric.CreateInt("Ключ тревоги без наруш. зоны", 1126, pr._arrKey[indexArr]._tma));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "tml":
                    // Key partitions use the same 1 to _countZone numbering as the part case, read
                    // from the key at indexArr.
                    for (int i = 1; i <= pr._countZone; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("Раздел " + i, i, pr._arrKey[indexArr]._partition));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "def":
                    pr._typeControl = "TextBox";
                    break;
                case "modeRemovePart":
                    // Here indexArr indexes _arrPartition. Values 0 to 3 store the remote-control
                    // permission for that partition in the order listed.
                    pr._arrNV.Add(NVFabric.CreateInt("Запретить удаленное управление разделом", 0, pr._arrPartition[indexArr]._modeRemotePart));
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить постановку раздела", 1, pr._arrPartition[indexArr]._modeRemotePart));
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить снятие раздела", 2, pr._arrPartition[indexArr]._modeRemotePart));
                    pr._arrNV.Add(NVFabric.CreateInt("Разрешить постановку и снятие раздела", 3, pr._arrPartition[indexArr]._modeRemotePart));
                    pr._typeControl = "ComboBox";
                    break;
                case "typeKey1":
                    // Unlike the other key cases, indexArr is matched against each key's
                    // _identifInt instead of being used as a position. A key with that identifier
                    // must therefore exist whenever _arrTypeKey is not empty. Each device type
                    // becomes one option, and the current value is element 0 of that key's
                    // _button1. typeKey2 and typeKey3 do the same with elements 1 and 2.
                    foreach (TypeDevice kk in pr._arrTypeKey)
                    {
                        Key kId = pr._arrKey.Find(delegate(Key kkk) { if (kkk._identifInt == indexArr) return true; return false; });
                        pr._arrNV.Add(NVFabric.CreateInt(kk._nameDevice, kk._typeDevice, kId._button1[0]));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "typeKey2":
                    foreach (TypeDevice kk in pr._arrTypeKey)
                    {
                        Key kId = pr._arrKey.Find(delegate(Key kkk) { if (kkk._identifInt == indexArr) return true; return false; });
                        pr._arrNV.Add(NVFabric.CreateInt(kk._nameDevice, kk._typeDevice, kId._button1[1]));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "typeKey3":
                    foreach (TypeDevice kk in pr._arrTypeKey)
                    {
                        Key kId = pr._arrKey.Find(delegate(Key kkk) { if (kkk._identifInt == indexArr) return true; return false; });
                        pr._arrNV.Add(NVFabric.CreateInt(kk._nameDevice, kk._typeDevice, kId._button1[2]));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "nameObj":
                    pr._typeControl = "TextBox";
                    break;
                case "nummObjAuto":
                    // Most modem cases from here on cast the modem at indexArr to ModemGSM,
                    // ModemGSMLav or ModemIP, so that modem must be of the class the case expects
                    // or the cast throws. This one stores 0 for "not set" and then 1 to 99.
                    pr._arrNV.Add(NVFabric.CreateInt("Не задано", 0, ((ModemGSM)pr._arrModem[indexArr])._numObj));
                    for (int i = 1; i <= 99; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSM)pr._arrModem[indexArr])._numObj));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "DialNummGTS":
                    pr._arrNV.Add(NVFabric.CreateInt("Импульсный", 0, ((ModemGSM)pr._arrModem[indexArr])._dialNummGTS));
                    pr._arrNV.Add(NVFabric.CreateInt("Тональный", 1, ((ModemGSM)pr._arrModem[indexArr])._dialNummGTS));
                    pr._typeControl = "ComboBox";
                    break;
                case "WaitAnswer":
                    // 0 stores "wait for an answer"; entries 1 to 9 store the number of seconds
                    // shown.
                    pr._arrNV.Add(NVFabric.CreateInt("Ожидание ответа", 0, ((ModemGSM)pr._arrModem[indexArr])._WaitAnswer));
                    for (int tt = 1; tt <= 9; tt++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(tt + " сек", tt, ((ModemGSM)pr._arrModem[indexArr])._WaitAnswer));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "countSIMGSM":
                    pr._arrNV.Add(NVFabric.CreateInt("1", 1, ((ModemGSM)pr._arrModem[indexArr])._countSIM));
                    pr._arrNV.Add(NVFabric.CreateInt("2", 2, ((ModemGSM)pr._arrModem[indexArr])._countSIM));
                    pr._typeControl = "ComboBox";
                    break;
                case "QueryPass":
                    pr._arrNV.Add(NVFabric.CreateInt("Никогда", 0, ((ModemGSM)pr._arrModem[indexArr])._QueryPass));
                    pr._arrNV.Add(NVFabric.CreateInt("Только при звонках на ГТС линию", 1, ((ModemGSM)pr._arrModem[indexArr])._QueryPass));
                    pr._typeControl = "ComboBox";
                    break;
                case "TimeToLive":
                    int cntRes = 1;
                    // The loop variable ii only counts 156 passes, 0 to 775 in steps of 5. cntRes
                    // runs from 1 to 156 and is the stored value, with each step worth 5 minutes.
                    // Example: cntRes 13 gives 65 minutes, h = 1, label "1 ч 5 мин". cntRes 156
                    // gives "13 ч 0 мин", and values below 12 show minutes only.
                    for (int ii = 0; ii <= 775; ii += 5)
                    {
                        int h = (cntRes * 5) / 60;
                        string res = ((h == 0) ? "" : h + " ч ") + (cntRes * 5 - h * 60) + " мин";
                        pr._arrNV.Add(NVFabric.CreateInt(res, cntRes, ((ModemGSM)pr._arrModem[indexArr])._TimeToLive));
                        cntRes++;
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "Mikr":
                    // Offers 3 to 15, each stored as itself.
                    for (int i = 3; i <= 15; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSM)pr._arrModem[indexArr])._Mikr));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "ZaprosGTS":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, ((ModemGSM)pr._arrModem[indexArr])._ZaprosGTS));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, ((ModemGSM)pr._arrModem[indexArr])._ZaprosGTS));
                    pr._typeControl = "ComboBox";
                    break;
                case "ZoneDisableGTS":
                    pr._typeControl = "Button";
                    break;
                case "ZoneRemoutControl":
                    // This is a Button, yet it still gets one entry whose value and select are
                    // both -1.
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", -1, -1));

                    pr._typeControl = "Button";
                    break;
                case "countSIMGSMLav":
                    // When the modem already has two SIMs, option "1" is left out, so this list
                    // can raise the count to 2 but cannot lower it back. countSIM below does the
                    // same on the same field.
                    if (((ModemGSMLav)pr._arrModem[indexArr])._countSIM != 2)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("1", 1, ((ModemGSMLav)pr._arrModem[indexArr])._countSIM));
                    }
                    pr._arrNV.Add(NVFabric.CreateInt("2", 2, ((ModemGSMLav)pr._arrModem[indexArr])._countSIM));
                    pr._typeControl = "ComboBox";

                    break;
                case "countSIM":
                    if (((ModemGSMLav)pr._arrModem[indexArr])._countSIM != 2)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt("1", 1, ((ModemGSMLav)pr._arrModem[indexArr])._countSIM));
                    }
                    pr._arrNV.Add(NVFabric.CreateInt("2", 2, ((ModemGSMLav)pr._arrModem[indexArr])._countSIM));
                    pr._typeControl = "ComboBox";
                    break;
                case "nummPhone1":
                case "nummPhone2":
                    pr._typeControl = "TextBox";
                    break;
                case "isGPRS":
                    // Stores 0, 1 or 3; value 2 is not offered.
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, ((ModemGSMLav)pr._arrModem[indexArr])._isGPRS));
                    pr._arrNV.Add(NVFabric.CreateInt("Sim1", 1, ((ModemGSMLav)pr._arrModem[indexArr])._isGPRS));
                    pr._arrNV.Add(NVFabric.CreateInt("Sim1 и Sim2", 3, ((ModemGSMLav)pr._arrModem[indexArr])._isGPRS));
                    pr._typeControl = "ComboBox";
                    break;
                case "timeCheckSim":
                    // Builds 211 entries from 40 to 250. The runtime type is tested on every pass:
                    // ModemGSMLav is checked first and reads _timeSwitchSIM, otherwise ModemGSM
                    // reads _TimeSwitchSIM. A modem of neither type leaves the list empty.
                    for (int ii = 40; ii <= 250; ii++)
                    {
                        if (pr._arrModem[indexArr] is ModemGSMLav)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(ii.ToString(), ii, ((ModemGSMLav)(pr._arrModem[indexArr]))._timeSwitchSIM));
                        }
                        else if (pr._arrModem[indexArr] is ModemGSM)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(ii.ToString(), ii, ((ModemGSM)(pr._arrModem[indexArr]))._TimeSwitchSIM));
                        }
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "phonePCN":
                    pr._typeControl = "";
                    break;
                case "GPRSSIM1":
                    pr._typeControl = "";
                    break;
                case "GPRSSIM2":
                    pr._typeControl = "";
                    break;
                case "periodTestGSM":
                    // Builds 10 entries, 15 to 60 in steps of 5, each stored as itself.
                    for (int i = 15; i <= 60; i += 5)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSMLav)pr._arrModem[indexArr])._intervalTestMessage));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "periodRepeat":
                    // Builds 6 entries, 20 to 120 in steps of 20.
                    for (int i = 20; i <= 120; i += 20)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSMLav)pr._arrModem[indexArr])._periodRepeatMessage));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "UDPLocal":
                    // Offers ten ports, 49301 to 49310; UDPRemote offers the same range for the
                    // remote port field.
                    for (int i = 49301; i <= 49310; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSMLav)pr._arrModem[indexArr])._UDPPortLocal));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "UDPRemote":
                    for (int i = 49301; i <= 49310; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSMLav)pr._arrModem[indexArr])._UDPPortRemout));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "nummKriptKeyGSM":
                    // Key numbers come from the Page table, and the Num column supplies both the
                    // label and the stored value. nummKriptKeyIP below does the same for an IP
                    // modem.
                    System.Data.DataView dankNummKeyGSM = Func.SelectDb(DBConnectionManager.connIntegr, "select Num, Val from Page");
                    foreach (System.Data.DataRowView dr in dankNummKeyGSM)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(dr["Num"].ToString(), Convert.ToInt32(dr["Num"]), ((ModemGSMLav)pr._arrModem[indexArr])._nummKeyCrypt));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "lan":
                    pr._typeControl = "IpTextBox";
                    break;
                case "mask":
                    pr._typeControl = "IpTextBox";
                    break;
                case "gateWay":
                    pr._typeControl = "IpTextBox";
                    break;
                case "udp":
                    // 1235 is always offered. Outside the Raldador database mode, the current port
                    // is added when it differs, so a custom port stays selectable. In Raldador mode
                    // the fixed range 49301..49310 is offered instead.
                    pr._arrNV.Add(NVFabric.CreateInt("1235", 1235, ((ModemIP)pr._arrModem[indexArr])._UDPPort));
                    if (!MetaDataProgramm.isDBRaldador)
                    {
                        if (((ModemIP)pr._arrModem[indexArr])._UDPPort != 1235)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(((ModemIP)pr._arrModem[indexArr])._UDPPort.ToString(), ((ModemIP)pr._arrModem[indexArr])._UDPPort, ((ModemIP)pr._arrModem[indexArr])._UDPPort));
                        }
                    }
                    else
                    {
                        for (int i = 49301; i <= 49310; i++)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemIP)pr._arrModem[indexArr])._UDPPort));
                        }
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "periodTestIP":
                    // Builds 56 entries, 5 to 60; missedTestMess below offers 2 to 10.
                    for (int i = 5; i <= 60; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemIP)pr._arrModem[indexArr])._intervalTestMessage));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "missedTestMess":
                    for (int i = 2; i <= 10; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemIP)pr._arrModem[indexArr])._countRepeatMessage));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "wan":
                    pr._typeControl = "IpTextBox";
                    break;
                case "nummKriptKeyIP":
                    System.Data.DataView dankNummKeyIP = Func.SelectDb(DBConnectionManager.connIntegr, "select Num, Val from Page");
                    foreach (System.Data.DataRowView dr in dankNummKeyIP)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(dr["Num"].ToString(), Convert.ToInt32(dr["Num"]), ((ModemIP)pr._arrModem[indexArr])._nummKeyCrypt));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "ipPCN":
                    // Lists channels of type 3 on modems whose type code is above 100. Each is
                    // labelled by ТЕЛЕФОН, stores КОД_КАНАЛА and is compared against the modem's
                    // _idDestination. getArrPhone runs the same query for its GPRS list.
                    System.Data.DataView dankKeyGSM = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА = 3");
                    foreach (System.Data.DataRowView dr in dankKeyGSM)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(dr["ТЕЛЕФОН"].ToString(), Convert.ToInt32(dr["КОД_КАНАЛА"]), ((ModemIP)pr._arrModem[indexArr])._idDestination));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "state":
                    System.Data.DataView dankkod_def = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА from ГОРОД where Default = true");
                    int defgor =0;
                    if (dankkod_def != null && dankkod_def.Count > 0)
                    {
                        defgor = Convert.ToInt32(dankkod_def[0][0]);
                    }
                    // Every city is listed by name and stores КОД_ГОРОДА, compared against _city.
                    // _city is read from the modem entry without a cast.
                    System.Data.DataView goroda = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ГОРОДА, НАИМЕНОВАНИЕ from ГОРОД");
                    foreach (System.Data.DataRowView dr in goroda)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(dr["НАИМЕНОВАНИЕ"].ToString(), Convert.ToInt32(dr["КОД_ГОРОДА"]), pr._arrModem[indexArr]._city));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "NummBalans1":
                case "NummBalans2":
                    pr._typeControl = "TextBox";
                    break;
                case "MarkBalans1":
                   // Builds 91 entries, 0 to 90; MarkBalans2 repeats this for the second limit
                   // field.
                   for (int i = 0; i <= 90; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSM)pr._arrModem[indexArr])._LastLimitBalans1));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "MarkBalans2":
                    for (int i = 0; i <= 90; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, ((ModemGSM)pr._arrModem[indexArr])._LastLimitBalans2));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "TopTemperature1":
                    // Unlike termo, these limits are stored as plain degrees. The upper list runs
                    // from 125 down to the current lower limit, and the lower list from the
                    // current upper limit down to -50, so the two cannot cross. TopTemperature2
                    // and BottomTemperature2 repeat this for the second pair of fields.
                    for (int i = 125; i >= ((ModemGSM)pr._arrModem[indexArr])._BottomTemperature1; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i + " °C", i, ((ModemGSM)pr._arrModem[indexArr])._TopTemperature1));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "BottomTemperature1":
                    for (int i = ((ModemGSM)pr._arrModem[indexArr])._TopTemperature1; i >= -50; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i + " °C", i, ((ModemGSM)pr._arrModem[indexArr])._BottomTemperature1));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "TopTemperature2":
                    for (int i = 125; i >= ((ModemGSM)pr._arrModem[indexArr])._BottomTemperature2; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i + " °C", i, ((ModemGSM)pr._arrModem[indexArr])._TopTemperature2));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "BottomTemperature2":
                    for (int i = ((ModemGSM)pr._arrModem[indexArr])._TopTemperature2; i >= -50; i--)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i + " °C", i, ((ModemGSM)pr._arrModem[indexArr])._BottomTemperature2));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "KontrAfterFailure":
                    // Builds 251 entries from 5 to 255, each stored as itself and labelled in
                    // hours and minutes: 5 gives "5 мин", 60 gives "1 ч 0 мин" and 255 gives "4 ч
                    // 15 мин".
                    for (int i = 5; i <= 255; i++)
                    {
                        int h = i / 60;
                        string res = ((h == 0) ? "" : h + " ч ") + (i - h * 60) + " мин";
                        pr._arrNV.Add(NVFabric.CreateInt(res, i, ((ModemGSM)pr._arrModem[indexArr])._KontrAfterFailure));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "Del":
                    pr._typeControl = "";
                    break;
                case "numUser":
                    pr._typeControl = "";
                    break;
                // The choice list comes from the database only in the Raldador database mode. In the
                // other mode the number is typed in as text.
                case "Numm":
                    if (MetaDataProgramm.isDBRaldador)
                    {
                        // Lists channels of type 2 that have a non-zero back channel, on modems of
                        // type 108, or of type 104 on a device whose КОД_ТП is 109. The rows are
                        // ordered by ОБРАТНЫЙ_КАНАЛ, descending.
                        System.Data.DataView dankNumm = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT КАНАЛ.КОД_КАНАЛА AS idCanal, КАНАЛ.ТЕЛЕФОН AS phone, МОДЕМ.ОБРАТНЫЙ_КАНАЛ as obrcanal FROM (ПРИБОР INNER JOIN МОДЕМ ON ПРИБОР.КОД_ПРИБОРА=МОДЕМ.КОД_ПРИБОРА) INNER JOIN КАНАЛ ON МОДЕМ.КОД_МОДЕМА=КАНАЛ.КОД_МОДЕМА WHERE (КОД_ТИПА_КАНАЛА=2) And ( МОДЕМ.ОБРАТНЫЙ_КАНАЛ <> 0) and (КОД_ТИПА_МОДЕМА=108 Or (КОД_ТИПА_МОДЕМА=104 And ПРИБОР.КОД_ТП=109)) order by МОДЕМ.ОБРАТНЫЙ_КАНАЛ desc;");
                        foreach (System.Data.DataRowView dr in dankNumm)
                        {
                            // Rows with an empty phone are skipped. Each shown number gets a
                            // leading "8", stores the channel code and is matched against the
                            // user's _idNumm.
                            if (dr["phone"].ToString() != "")
                                pr._arrNV.Add(NVFabric.CreateInt("8" + dr["phone"].ToString(), Convert.ToInt32(dr["idCanal"].ToString()), pr._arrUsers[indexArr]._idNumm));
                        }

                        // The first user gets a plain ComboBox, and every later user gets
                        // ComboBoxText.
                        if (indexArr == 0)
                        {
                            pr._typeControl = "ComboBox";
                        }
                        else
                        {
                            pr._typeControl = "ComboBoxText";
                        }
                    }
                    else
                    {
                        pr._typeControl = "TextBox";
                    }
                    break;
                case "Kanal":
                    // Offers only GSM, stored as 255 and matched against the user's _Canal.
                    pr._arrNV.Add(NVFabric.CreateInt("GSM", 255, pr._arrUsers[indexArr]._Canal));
                    pr._typeControl = "ComboBox";

                    break;
                case "TimeDialing":
                    int cnt = 0;
                    // i runs from 15 to 180 in steps of 15, giving 12 entries stored as i / 15, so
                    // 1 to 12. cnt counts whole minutes and rises only when i is a multiple of 60;
                    // this works because the loop passes every minute boundary. Examples: 15 gives
                    // "15 cек", 60 gives "1 мин ", 75 gives "1 мин 15 cек" and 180 gives "3 мин ".
                    for (int i = 15; i < 190; i += 15)
                    {
                        string TimeD = "";
                        if (i % 60 == 0)
                        {
                            cnt++;
                            TimeD = cnt + " мин ";
                        }
                        else
                        {
                            TimeD = ((cnt != 0) ? cnt + " мин " : "") + (i - cnt * 60) + " cек";
                        }
                        pr._arrNV.Add(NVFabric.CreateInt(TimeD, i / 15, pr._arrUsers[indexArr]._TimeDialing));
                    }

                    pr._typeControl = "ComboBox";

                    break;
                case "PosOpoveh":
                    pr._arrNV.Add(NVFabric.CreateInt("Голос -> SMS", 0, pr._arrUsers[indexArr]._SettingSMS));
                    pr._arrNV.Add(NVFabric.CreateInt("SMS -> Голос", 1, pr._arrUsers[indexArr]._SettingSMS));
                    pr._typeControl = "ComboBox";
                    break;
                case "Key":
                    pr._arrNV.Add(NVFabric.CreateInt("Не привязан", -1, pr._arrUsers[indexArr]._IdKey));
                    // "Не привязан" stores -1. Each key is listed by its number with _tmk as the
                    // label, or a placeholder when _tma is -1, and stores _nummKey - 1, so key 3
                    // stores 2.
                    foreach (Key kk in pr._arrKey)
                    {
                        if (kk._tma != -1)
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(kk._nummKey + ") " + kk._tmk, kk._nummKey - 1, pr._arrUsers[indexArr]._IdKey)); // номер ключа - как в прибор
                        }
                        else
                        {
                            pr._arrNV.Add(NVFabric.CreateInt(kk._nummKey + ") " + "(Нет идентификатора)", kk._nummKey - 1, pr._arrUsers[indexArr]._IdKey)); // номер ключа - как в прибор
                        }
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "PostSnat":
                    // PostSnat stores 1 for yes and 0 for no in the user's _NotSendTM.
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._arrUsers[indexArr]._NotSendTM));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._arrUsers[indexArr]._NotSendTM));

                    pr._typeControl = "ComboBox";
                    break;
                case "Pass":
                    pr._typeControl = "TextBox";
                    break;
                case "NoGSM":
                    pr._arrNV.Add(NVFabric.CreateInt("Да", 1, pr._arrUsers[indexArr]._FailtGSM));
                    pr._arrNV.Add(NVFabric.CreateInt("Нет", 0, pr._arrUsers[indexArr]._FailtGSM));
                    pr._typeControl = "ComboBox";
                    break;
                case "genNumm":
                    pr._typeControl = "TextBox";
                    break;
                case "resNumm1":
                    pr._typeControl = "TextBox";
                    break;
                case "resNumm2":
                    pr._typeControl = "TextBox";
                    break;
                case "resNumm3":
                    pr._typeControl = "TextBox";
                    break;
                case "resNumm4":
                    pr._typeControl = "TextBox";
                    break;
                case "resNumm5":
                    pr._typeControl = "TextBox";
                    break;
                case "balansNumm":
                    pr._typeControl = "TextBox";
                    break;
                case "apn":
                    pr._typeControl = "TextBox";
                    break;
                case "user":
                    pr._typeControl = "TextBox";
                    break;
                case "passPowerPro":
                    pr._typeControl = "TextBox";
                    break;
                case "ip":
                    // getArrPhone appends to _arrNV and relies on the Clear at the top of this
                    // method; 2 selects the GPRS channel list.
                    getArrPhone(pr, 2);
                    pr._typeControl = "ComboBox";
                    break;
                case "port":
                    // Converts the _gprsPort of modem 0 to a number. If the cast or the conversion
                    // throws, the selection falls back to 0, which matches none of the offered
                    // ports. The ports offered are 1235 plus 49301 to 49312, two more than the UDP
                    // cases offer.
                    int idxPort = 0;
                    try
                    {
                        idxPort = Convert.ToInt32(((ModemGSM)pr._arrModem[0])._gprsPort);
                    }
                    catch
                    {
                        idxPort = 0;
                    }
                    pr._arrNV.Add(NVFabric.CreateInt("1235", 1235, idxPort));
                    for (int i = 49301; i <= 49312; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString(), i, idxPort));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                case "nummSim":
                    pr._typeControl = "TextBox";
                    break;
                case "nummPhoneSMSPcn":
                    // 255 selects the SMS channel list, whose labels carry a leading "+" and the
                    // default prefix.
                    getArrPhone(pr, 255);
                    pr._typeControl = "ComboBox";
                    break;
                case "periodTestRaldador":
                    pr._arrNV.Add(NVFabric.CreateInt("Не отправлять", 0, pr._Ex_periodTestMessageRaldador));
                    for (int i = 1; i <= 255; i++)
                    {
                        pr._arrNV.Add(NVFabric.CreateInt(i.ToString() + " сек", i, pr._Ex_periodTestMessageRaldador));
                    }
                    pr._typeControl = "ComboBox";
                    break;
                default:
                    break;
            }

            // The returned reference is pr._arrNV itself. A caller that keeps it will see it
            // cleared and refilled by the next getParamm call for the same device.
            return pr._arrNV;
        }

         /// <summary>
         /// Builds a new list for one phone slot of a Raldador GSM modem and leaves pr._arrNV
         /// untouched. nameParamm must hold the modem index as a number, indexSwitch selects the
         /// phone slot, and indexArr selects which column is being edited. Any indexArr other than
         /// 0 or 1 returns an empty list and keeps the previous _typeControl.
         /// </summary>
         public static List<NV> parammPhone(Pribor pr, int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {
            // A new list is built here, so unlike getParamm this leaves _arrNV, and any list
            // already returned from it, untouched.
            List<NV> arr = new List<NV>();
            switch ((indexArr))
            {
                // Column 0 picks the transport: GSM stores 255 and GPRS stores 2, matched against
                // the slot's _idCanal. nameParamm is parsed as the modem index on each access, and
                // a non-numeric string makes Convert.ToInt32 throw.
                case 0://GSM или GPRS
                    arr.Add(NVFabric.CreateInt("GSM", 255, ((ModemGSMLav)pr._arrModem[Convert.ToInt32(nameParamm)])._arrPhone[indexSwitch]._idCanal));
                    arr.Add(NVFabric.CreateInt("GPRS", 2, ((ModemGSMLav)pr._arrModem[Convert.ToInt32(nameParamm)])._arrPhone[indexSwitch]._idCanal));
                    pr._typeControl = "ComboBox";
                    break;
                case 1://Выбор канала
                    // Column 1 lists channels whose type equals the slot's _idCanalDB, on modems
                    // with type code above 100, matched against _idKodCanal. The type number is
                    // concatenated into the SQL text.
                    System.Data.DataView danks = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + ((ModemGSMLav)pr._arrModem[Convert.ToInt32(nameParamm)])._arrPhone[indexSwitch]._idCanalDB);
                    for (int i = 0; i < danks.Count; i++)
                    {
                        arr.Add(NVFabric.CreateInt(danks[i]["ТЕЛЕФОН"].ToString(), Convert.ToInt32(danks[i]["КОД_КАНАЛА"].ToString()), ((ModemGSMLav)pr._arrModem[Convert.ToInt32(nameParamm)])._arrPhone[indexSwitch]._idKodCanal));
                    }
                    pr._typeControl = "ComboBox";
                    break;
            }

            return arr;
        }

         /// <summary>
         /// Appends channel options for modem 0 to pr._arrNV without clearing it. canal 2 builds
         /// the GPRS destination list and canal 255 the SMS list. The current choice is found by
         /// the stored phone or IP text, not by a stored channel code.
         /// </summary>
         static void getArrPhone(Pribor pr, int canal)
         {
             // selPhone stays 0 when the stored text is found in no channel, so the selection
             // passed to every entry is then 0.
             int selPhone = 0; string nummPhone = "";


             switch (canal)
             {
                 case 2://gprs ip получателя
                     // Both branches read modem 0 and need it to be a ModemGSM.
                     nummPhone = ((ModemGSM)pr._arrModem[0])._gprsIp;
                     break;
                 case 255://SMS
                     nummPhone = ((ModemGSM)pr._arrModem[0])._nummPhoneSMSPcn;
                     break;
             }


             // Null becomes an empty string and single quotes are doubled before the text is
             // placed in the SQL literal. Only the first matching row sets selPhone.
             System.Data.DataView phoneInBase = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.ТЕЛЕФОН ='" + (nummPhone ?? "").Replace("'", "''") + "'");
             if (phoneInBase != null && phoneInBase.Count > 0)
             {
                 selPhone = Convert.ToInt32(phoneInBase[0]["КОД_КАНАЛА"]);
             }

             int idKanal = 0;
             System.Data.DataView danks = new System.Data.DataView();
             switch ((canal))
             {
                 case 2://GPRS
                     idKanal = 3;
                     // The GPRS list is channel type 3 on any modem with type code above 100, the
                     // same set the ipPCN case lists.
                     danks = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА > 100 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + idKanal);
                     break;
                 case 255://Sms
                     idKanal = 2;
                     // The SMS list is channel type 2 only on modems whose type code is exactly
                     // 104.
                     danks = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, ТЕЛЕФОН from КАНАЛ inner join МОДЕМ ON КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where МОДЕМ.КОД_ТИПА_МОДЕМА = 104 and КАНАЛ.КОД_ТИПА_КАНАЛА =" + idKanal);
                     break;
             }
             for (int i = 0; i < danks.Count; i++)
             {
                 // Each channel stores its КОД_КАНАЛА. For SMS, the label is "+" followed by
                 // Func.getDBStateDefault() and the phone; GPRS labels show the phone alone.
                 pr._arrNV.Add(NVFabric.CreateInt((canal == 255 ? "+" + Func.getDBStateDefault() : "") + danks[i]["ТЕЛЕФОН"].ToString(), Convert.ToInt32(danks[i]["КОД_КАНАЛА"].ToString()), selPhone));
             }
         }


    }
}
