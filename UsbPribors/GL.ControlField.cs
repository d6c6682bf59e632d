/*
 * Builds the choices and the editor kind for one cell of a settings grid. The grid name picks a
 * section and the parameter name picks a field. indexArr picks the row in that section's per-row
 * arrays (_arrLineIN, _arrRR, _arrKey, _arrModem, _arrUsers or the current schedule's list).
 * indexSwitch is read only by the schedule grid, where it selects the column. The results go into
 * the shared fields _arrNV and _typeControl, which the caller reads after the call returns. _arrNV
 * is emptied on every call, but _typeControl is only assigned by the branches that set it.
 */
using System;
using System.Windows.Forms;
using VIBlend.WinForms.DataGridView;
using VIBlend.WinForms.Controls;

using dllWorkPort;
using dllWorkHDD;
using System.Collections.Generic;

using writeLogFileDll;

using System.IO.Ports;

namespace UsbPribors
{
    public partial class GL : PriborAuto
    {
        #region Управление полями

        /// <summary>
        /// Each NV entry pairs a display caption with a stored integer. The third CreateInt
        /// argument is always the field's current value. Return is void; callers must read _arrNV
        /// and _typeControl afterwards.
        /// </summary>
        public override void controlField(int indexSwitch, int indexArr, string nameGrid, string nameParamm)
        {
            // Emptied first so entries from an earlier cell never mix into this one; text, button
            // and empty-type branches return with the list still empty.
            _arrNV.Clear();


            // String switches are case-sensitive, so "DGVGenParamm" (automation settings) and
            // "dgvGenParamm" (modem settings) are separate sections.
            switch (nameGrid)
            {
                #region Настройка автоматики
                // Device-wide automation fields: these cases read class fields only and ignore
                // indexArr.
                case "DGVGenParamm":
                    switch (nameParamm)
                    {
                        // Output modes are stored as 0–3 in list order; the same four-option list
                        // is repeated for pcn2mode and pcn3 with their own fields.
                        case "pcn1mode":
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, _pcn1mode));
                            _arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, _pcn1mode));
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если тревога", 2, _pcn1mode));
                            _arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn1mode));
                            _typeControl = "ComboBox";
                            break;
                        case "pcn2mode":
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, _pcn2mode));
                            _arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, _pcn2mode));
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если тревога", 2, _pcn2mode));
                            _arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn2mode));
                            _typeControl = "ComboBox";
                            break;
                        case "pcn3":
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если все в норме", 0, _pcn3));
                            _arrNV.Add(NVFabric.CreateInt("Разомкнут если тревога", 1, _pcn3));
                            _arrNV.Add(NVFabric.CreateInt("Замкнут, если тревога", 2, _pcn3));
                            _arrNV.Add(NVFabric.CreateInt("Удаленное управление", 3, _pcn3));
                            _typeControl = "ComboBox";
                            break;
                        // Here "Yes" is stored as 0 and "No" as 1, the reverse of the yes/no pairs
                        // below, so the mapping must stay as written.
                        case "fireZv":
                            _arrNV.Add(NVFabric.CreateInt("Да (3 минуты)", 0, _fireZv));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 1, _fireZv));
                            _typeControl = "ComboBox";
                            break;
                        // In these yes/no fields "Yes" is 1 and "No" is 0; only the display order
                        // differs from tihTrSRU.
                        case "autoSet":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _autoSet));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _autoSet));
                            _typeControl = "ComboBox";
                            break;
                        case "fireNoGet":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _fireNoGet));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _fireNoGet));
                            _typeControl = "ComboBox";
                            break;
                        case "zv":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _zv));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _zv));
                            _typeControl = "ComboBox";
                            break;
                        case "numFaultPcn":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _numFaultPcn));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _numFaultPcn));
                            _typeControl = "ComboBox";
                            break;
                        case "fault220":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _fault220));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _fault220));
                            _typeControl = "ComboBox";
                            break;
                        case "tihTrSRU":
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _tihTrSRU));
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _tihTrSRU));
                            _typeControl = "ComboBox";
                            break;
                        // An unknown parameter leaves _arrNV empty and keeps whatever _typeControl
                        // the previous call set.
                        default:
                            break;
                    }
                    break;
                #endregion

                #region Настройка зон/разделов
                // Zone rows: indexArr indexes _arrLineIN and _arrRR in parallel, so both arrays
                // must hold that row.
                case "DGVSHParamm":
                    switch (nameParamm)
                    {
                        case "typeZone":
                            // The zone type enum is cast to int so it can be compared with the
                            // stored values 0 (fire) and 1 (security).
                            _arrNV.Add(NVFabric.CreateInt("Пожарная", 0, (int)_arrLineIN[indexArr]._typeLine));
                            _arrNV.Add(NVFabric.CreateInt("Охранная", 1, (int)_arrLineIN[indexArr]._typeLine));
                            _typeControl = "ComboBox";
                            break;
                        // Free-text field: no entries are added.
                        case "nameZone":
                            _typeControl = "TextBox";
                            break;
                        case "part":
                            // Offers partitions 1.._countZone with value equal to the number; a
                            // _countZone of 0 or less yields an empty combo box.
                            for (int i = 1; i <= _countZone; ++i)
                                _arrNV.Add(NVFabric.CreateInt("Раздел №" + i, i, _arrLineIN[indexArr]._partition));
                            _typeControl = "ComboBox";
                            break;
                        case "note":
                            // For UKRSR devices this branch writes _notm = 1 into the zone data,
                            // so merely opening the cell changes the stored value. Only the "On"
                            // entry is then offered.
                            if (_arrRR[indexArr]._typeDevice != (int)_typeDevice.UKRSR)
                                _arrNV.Add(NVFabric.CreateInt("Выключена", 0, _arrLineIN[indexArr]._notm));
                            else
                                _arrLineIN[indexArr]._notm = 1;
                            _arrNV.Add(NVFabric.CreateInt("Включена", 1, _arrLineIN[indexArr]._notm));
                            _typeControl = "ComboBox";
                            break;
                        case "pcnPTV":
                            // When outputs 2 and 3 both have the Empty mode, a single placeholder
                            // with value 0 and current value 0 is offered, ignoring the stored
                            // _numPcnFault.
                            if (_pcn2mode == (int)ModeVRU.Empty && _pcn3 == (int)ModeVRU.Empty)
                                _arrNV.Add(NVFabric.CreateInt("Не используется", 0, 0));
                            else
                            {
                                // Value 0 maps to output 2 and value 1 to output 3. An unused
                                // output still keeps its slot, with its caption replaced, so the
                                // indices never shift.
                                _arrNV.Add(NVFabric.CreateInt(_pcn2mode == (int)ModeVRU.Empty ? "Не используется" : "2", 0, _arrLineIN[indexArr]._numPcnFault));
                                _arrNV.Add(NVFabric.CreateInt(_pcn3 == (int)ModeVRU.Empty ? "Не используется" : "3", 1, _arrLineIN[indexArr]._numPcnFault));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "pcnNeispr":
                            // Same rules as pcnPTV, applied to the _numPcnNeispr field.
                            if (_pcn2mode == (int)ModeVRU.Empty && _pcn3 == (int)ModeVRU.Empty)
                                _arrNV.Add(NVFabric.CreateInt("Не используется", 0, 0));
                            else
                            {
                                _arrNV.Add(NVFabric.CreateInt(_pcn2mode == (int)ModeVRU.Empty ? "Не используется" : "2", 0, _arrLineIN[indexArr]._numPcnNeispr));
                                _arrNV.Add(NVFabric.CreateInt(_pcn3 == (int)ModeVRU.Empty ? "Не используется" : "3", 1, _arrLineIN[indexArr]._numPcnNeispr));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "mode":
                            // The choices depend on the zone type. Fire zones store the choice in
                            // _delSet as 0 or 1. Security zones store it in _mode as 2 or 3.
                            if (_arrLineIN[indexArr]._typeLine == typeZonePribor.FireZone)
                            {
                                _arrNV.Add(NVFabric.CreateInt("1 ИП", 0, _arrLineIN[indexArr]._delSet));
                                // UKRSR devices get only the first fire-zone option, value 0.
                                if (_arrRR[indexArr]._typeDevice != (int)_typeDevice.UKRSR)
                                    _arrNV.Add(NVFabric.CreateInt("Разведка", 1, _arrLineIN[indexArr]._delSet));
                            }
                            else
                            {
                                // Any other zone type gets no options except AllZone on a RosSF or
                                // RosSF_2 device. A zone outside those cases still gets a
                                // ComboBox, but it has no items.
                                if (_arrLineIN[indexArr]._typeLine == typeZonePribor.SecuryZone)
                                {
                                    _arrNV.Add(NVFabric.CreateInt("Открытая дверь", 2, _arrLineIN[indexArr]._mode));
                                    _arrNV.Add(NVFabric.CreateInt("Закрытая дверь", 3, _arrLineIN[indexArr]._mode));
                                }
                                else if (_arrLineIN[indexArr]._typeLine == typeZonePribor.AllZone)
                                {
                                    if (_arrRR[indexArr]._typeDevice == (int)_typeDevice.RosSF || _arrRR[indexArr]._typeDevice == (int)_typeDevice.RosSF_2)
                                    {
                                        _arrNV.Add(NVFabric.CreateInt("Память сработки", 0, _arrLineIN[indexArr]._delSet));
                                        _arrNV.Add(NVFabric.CreateInt("Автовозврат из сработки", 1, _arrLineIN[indexArr]._delSet));
                                    }
                                }
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "dopMode":
                            // Delay options exist only for non-fire zones whose _mode is Timer.
                            // They are stored in _delSet as indices 0–3 (3, 32, 64, 96 s), not in
                            // seconds.
                            if (_arrLineIN[indexArr]._typeLine != typeZonePribor.FireZone && _arrLineIN[indexArr]._mode == (int)typeMode.Timer)
                            {
                                _arrNV.Add(NVFabric.CreateInt("3 сек.", 0, _arrLineIN[indexArr]._delSet));
                                _arrNV.Add(NVFabric.CreateInt("32 сек.", 1, _arrLineIN[indexArr]._delSet));
                                _arrNV.Add(NVFabric.CreateInt("64 сек.", 2, _arrLineIN[indexArr]._delSet));
                                _arrNV.Add(NVFabric.CreateInt("96 сек.", 3, _arrLineIN[indexArr]._delSet));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "tihTr":
                            _arrNV.Add(NVFabric.CreateInt("Выключена", 0, _arrLineIN[indexArr]._silent));
                            _arrNV.Add(NVFabric.CreateInt("Включена", 1, _arrLineIN[indexArr]._silent));
                            _typeControl = "ComboBox";
                            break;
                        case "zadSirVh":
                            _arrNV.Add(NVFabric.CreateInt("Выключена", 0, _arrLineIN[indexArr]._delSir));
                            _arrNV.Add(NVFabric.CreateInt("Включена", 1, _arrLineIN[indexArr]._delSir));
                            _typeControl = "ComboBox";
                            break;
                        case "zadIzvSir":
                            _arrNV.Add(NVFabric.CreateInt("Выключена", 0, _arrLineIN[indexArr]._delSirZv));
                            _arrNV.Add(NVFabric.CreateInt("Включена", 1, _arrLineIN[indexArr]._delSirZv));
                            _typeControl = "ComboBox";
                            break;
                        // No editor type and no entries for this parameter.
                        case "settRU":
                            _typeControl = "";
                            break;
                        case "callNarad":
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _arrLineIN[indexArr]._callNarad));
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _arrLineIN[indexArr]._callNarad));
                            _typeControl = "ComboBox";
                            break;
                        case "areaRoom":
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _arrLineIN[indexArr]._areaRoom));
                            // Builds 10001 entries: 0 ("No"), every area from 1 to 9999, and 10000
                            // standing for anything above.
                            for (int i = 1; i <= 9999; ++i)
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), i, _arrLineIN[indexArr]._areaRoom));
                            _arrNV.Add(NVFabric.CreateInt("> 10000", 10000, _arrLineIN[indexArr]._areaRoom));
                            _typeControl = "ComboBox";
                            break;
                    }
                    break;
                #endregion

                #region Настройка ключей
                // Key rows: indexArr indexes _arrKey.
                case "DGVKey":
                    switch (nameParamm)
                    {
                        case "tma":
                            // The key role limits what it can switch to. A key with role 1 or 2
                            // may toggle between guard (1) and alarm (2). A key with role 4 keeps
                            // its single option. Any other role yields an empty list.
                            if (_arrKey[indexArr]._tma == 1 || _arrKey[indexArr]._tma == 2)
                            {
                                _arrNV.Add(NVFabric.CreateInt("Ключ охраны", 1, _arrKey[indexArr]._tma));
                                _arrNV.Add(NVFabric.CreateInt("Ключ тревоги", 2, _arrKey[indexArr]._tma));
                            }
                            else if (_arrKey[indexArr]._tma == 4)
                            {
                                _arrNV.Add(NVFabric.CreateInt("Ключ РУ", 4, _arrKey[indexArr]._tma));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "tml":
                            // Same partition list as the zone "part" field, with a shorter
                            // caption, compared against the key's partition.
                            for (int i = 1; i <= _countZone; ++i)
                                _arrNV.Add(NVFabric.CreateInt("Раздел " + i, i, _arrKey[indexArr]._partition));
                            _typeControl = "ComboBox";
                            break;
                        case "def":
                            _typeControl = "TextBox";
                            break;
                    }
                    break;
                #endregion

                #region Общая настройка (Настройка модема)
                case "dgvGenParamm":
                    switch (nameParamm)
                    {
                        case "SerNumm":
                            _typeControl = "";
                            break;
                        case "countSIM":
                            // Both type checks run in turn, adding options for whichever type the
                            // modem at indexArr is. A modem of neither type gets an empty list.
                            if (_arrModem[indexArr] is ModemGSM)
                            {
                                _arrNV.Add(NVFabric.CreateInt("1", 1, (_arrModem[indexArr] as ModemGSM)._countSIM));
                                _arrNV.Add(NVFabric.CreateInt("2", 2, (_arrModem[indexArr] as ModemGSM)._countSIM));
                            }

                            if (_arrModem[indexArr] is ModemV6Lav)
                            {
                                _arrNV.Add(NVFabric.CreateInt("1", 1, (_arrModem[indexArr] as ModemV6Lav)._countSIM));
                                _arrNV.Add(NVFabric.CreateInt("2", 2, (_arrModem[indexArr] as ModemV6Lav)._countSIM));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "TimeToLive":
                            // The loop runs 156 times (i = 0, 5, …, 775) and i itself is not used.
                            // i1 runs 1..156 and is the stored value, standing for i1 × 5 minutes.
                            Int32 i1 = 1;
                            for (Int32 i = 0; i <= 775; i += 5)
                            {
                                // Worked case: i1 = 13 gives 65 min, so hours = 1 and minutes = 5.
                                // The caption is "1 ч.5мин.", with no space before the minutes.
                                // The final entry, i1 = 156, is 13 h 0 min.
                                Int32 hours = i1 * 5 / 60;
                                Int32 minutes = i1 * 5 - hours * 60;

                                String hoursText = hours == 0 ? "" : hours + " ч.";
                                String caption = hoursText + minutes + "мин.";

                                // Entries are added only for a ModemGSM. Other modem types still
                                // go through the loop and get an empty ComboBox.
                                if (_arrModem[indexArr] is ModemGSM)
                                {
                                    _arrNV.Add(NVFabric.CreateInt(caption, i1, (_arrModem[indexArr] as ModemGSM)._TimeToLive));
                                }
                                i1++;
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "Mikr":
                            // Offers levels 0–15. The "as ModemGSM" cast makes this and the
                            // following modem fields require a ModemGSM at indexArr; for any other
                            // type the cast yields null and the field access throws.
                            for (Int32 i = 0; i <= 15; ++i)
                            {
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), i, (_arrModem[indexArr] as ModemGSM)._Mikr));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "PartRemoutControl":
                            // Button editor with no entries.
                            _typeControl = "Button";
                            break;
                        case "dialNummGTS":
                            // Stored as 0 internal, 1 external, 2 auto.
                            _arrNV.Add(NVFabric.CreateInt("Внутренняя", 0, (_arrModem[indexArr] as ModemGSM)._dialNummGTS));
                            _arrNV.Add(NVFabric.CreateInt("Внешняя", 1, (_arrModem[indexArr] as ModemGSM)._dialNummGTS));
                            _arrNV.Add(NVFabric.CreateInt("Авто", 2, (_arrModem[indexArr] as ModemGSM)._dialNummGTS));
                            _typeControl = "ComboBox";
                            break;
                    }
                    break;
                #endregion

                #region Настройка балансов
                // Balance settings use the same modem row. The two number fields are plain text;
                // the thresholds are lists.
                case "dgvBalansParamm":
                    switch (nameParamm)
                    {
                        case "NummBalans1":
                        case "NummBalans2":
                            _typeControl = "TextBox";
                            break;
                        case "MarkBalans1":
                            // Thresholds 0–90 make 91 entries; the current value comes from the
                            // matching _LastLimitBalans field.
                            for (int i = 0; i <= 90; ++i)
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), i, (_arrModem[indexArr] as ModemGSM)._LastLimitBalans1));
                            _typeControl = "ComboBox";
                            break;
                        case "MarkBalans2":
                            for (int i = 0; i <= 90; ++i)
                                _arrNV.Add(NVFabric.CreateInt(i.ToString(), i, (_arrModem[indexArr] as ModemGSM)._LastLimitBalans2));
                            _typeControl = "ComboBox";
                            break;
                    }
                    break;
                #endregion

                #region Настройка слежения за температурой
                case "dgvTemperatureParamm":
                    switch (nameParamm)
                    {
                        case "TopTemperature1":
                            // The upper limit counts down from 125 to the current lower limit
                            // inclusive, so it can never be set below it. For example, a lower
                            // limit of 20 gives the 106 values 125..20.
                            for (int i = 125; i >= (_arrModem[indexArr] as ModemGSM)._BottomTemperature1; --i)
                                _arrNV.Add(NVFabric.CreateInt(i + " °C", i, (_arrModem[indexArr] as ModemGSM)._TopTemperature1));
                            break;
                        case "BottomTemperature1":
                            // The lower limit counts down from the current upper limit to −50.
                            // This mirrors the upper bound, so the pair stays ordered whichever is
                            // edited first.
                            for (int i = (_arrModem[indexArr] as ModemGSM)._TopTemperature1; i >= -50; --i)
                                _arrNV.Add(NVFabric.CreateInt(i + " °C", i, (_arrModem[indexArr] as ModemGSM)._BottomTemperature1));
                            break;
                        case "TopTemperature2":
                            for (int i = 125; i >= (_arrModem[indexArr] as ModemGSM)._BottomTemperature2; --i)
                                _arrNV.Add(NVFabric.CreateInt(i + " °C", i, (_arrModem[indexArr] as ModemGSM)._TopTemperature2));
                            break;
                        case "BottomTemperature2":
                            for (int i = (_arrModem[indexArr] as ModemGSM)._TopTemperature2; i >= -50; --i)
                                _arrNV.Add(NVFabric.CreateInt(i + " °C", i, (_arrModem[indexArr] as ModemGSM)._BottomTemperature2));
                            break;
                        case "KontrAfterFailure":
                            int v;
                            int n;
                            // Values are minutes 5..255, with captions split into hours and
                            // minutes. For example, i = 75 gives v = 1 and n = 15, so "1 ч. 15
                            // мин."; i = 5 gives "5 мин.".
                            for (int i = 5; i <= 255; ++i)
                            {
                                v = (i / 60);
                                String s = v == 0 ? "" : v + " ч. ";
                                n = i - v * 60;
                                String c = s + n + " мин.";
                                _arrNV.Add(NVFabric.CreateInt(c, i, (_arrModem[indexArr] as ModemGSM)._KontrAfterFailure));
                            }
                            break;
                    }
                    // Placed after the inner switch, so every temperature-grid parameter,
                    // including an unknown one, ends up as ComboBox.
                    _typeControl = "ComboBox";
                    break;
                #endregion

                #region Настройка параметров TM
                // User (TM) rows: indexArr indexes _arrUsers; "Del" and "Zone" get an empty editor
                // type.
                case "dgvUsers":
                    switch (nameParamm)
                    {
                        case "Del":
                            _typeControl = "";
                            break;
                        case "Numm":
                            _typeControl = "TextBox";
                            break;
                        case "TimeDialing":
                            int minCountTM = 0;
                            // i steps 15, 30, …, 180, giving 12 entries. minCountTM goes up each
                            // time i reaches a whole minute, so i = 60 gives "1 мин. " and i = 75
                            // gives "1 мин. 15 cек.".
                            for (int i = 15; i < 190; i += 15)
                            {
                                String val = "";

                                if (i % 60 == 0)
                                {
                                    minCountTM++;
                                    val = minCountTM + " мин. ";
                                }
                                else
                                {
                                    String minutesText = minCountTM != 0 ? minCountTM + " мин. " : "";
                                    int seconds = i - minCountTM * 60;
                                    val = minutesText + seconds + " cек.";
                                }

                                // The stored value is the step count i / 15 (1..12), not the
                                // number of seconds.
                                _arrNV.Add(NVFabric.CreateInt(val, i / 15, _arrUsers[indexArr]._TimeDialing));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "Zone":
                            _typeControl = "";
                            break;
                        case "PosOpoveh":
                            // Stored as 0 for voice before SMS and 1 for SMS before voice.
                            _arrNV.Add(NVFabric.CreateInt("Голос -> SMS", 0, _arrUsers[indexArr]._SettingSMS));
                            _arrNV.Add(NVFabric.CreateInt("SMS -> Голос", 1, _arrUsers[indexArr]._SettingSMS));
                            _typeControl = "ComboBox";
                            break;

                        case "Key":
                            // −1 means no key is bound. Real keys are stored zero-based as
                            // _nummKey − 1, while the caption shows the one-based number.
                            _arrNV.Add(NVFabric.CreateInt("Не привязан", -1, _arrUsers[indexArr]._IdKey));
                            foreach (Key k in _arrKey)
                            {
                                // A key with _tma of −1 is shown as having no identifier.
                                // Otherwise the caption uses _def when it is not empty, falling
                                // back to _tmk.
                                if (k._tma != -1)
                                    _arrNV.Add(NVFabric.CreateInt(k._nummKey + ") " + (k._def != "" ? k._def : k._tmk), k._nummKey - 1, _arrUsers[indexArr]._IdKey));
                                else
                                    _arrNV.Add(NVFabric.CreateInt(k._nummKey + ") (Нет идентификатора)", k._nummKey - 1, _arrUsers[indexArr]._IdKey));
                            }
                            _typeControl = "ComboBox";
                            break;
                        case "PostSnat":
                            // For PostSnat, NoGSM and RemoteControl the "Yes/Allow" choice is
                            // stored as 1 and the "No/Deny" choice as 0.
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _arrUsers[indexArr]._NotSendTM));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _arrUsers[indexArr]._NotSendTM));
                            _typeControl = "ComboBox";
                            break;
                        case "Pass":
                            _typeControl = "TextBox";
                            break;
                        case "RemoteControl":
                            _arrNV.Add(NVFabric.CreateInt("Разрешить", 1, _arrUsers[indexArr]._Canal));
                            _arrNV.Add(NVFabric.CreateInt("Запретить", 0, _arrUsers[indexArr]._Canal));
                            _typeControl = "ComboBox";
                            break;
                        case "NoGSM":
                            _arrNV.Add(NVFabric.CreateInt("Да", 1, _arrUsers[indexArr]._FailtGSM));
                            _arrNV.Add(NVFabric.CreateInt("Нет", 0, _arrUsers[indexArr]._FailtGSM));
                            _typeControl = "ComboBox";
                            break;
                    }
                    break;
                #endregion  

                #region Расписание времени постановок/снятого
                // Schedule rows of schedule _nummSchedule. Each row covers a day range, and the
                // rows must stay in order across the week.
                case "DGVDateTimeSchedule":
                    {
                        List<NV> _arr17 = new List<NV>();

                        // Reference list of days with values 1 (Monday) to 7 (Sunday). Its third
                        // argument is a fixed 0, because these entries are only filtered and then
                        // re-created.
                        _arr17.Add(NVFabric.CreateInt("Понедельник", 1, 0));
                        _arr17.Add(NVFabric.CreateInt("Вторник", 2, 0));
                        _arr17.Add(NVFabric.CreateInt("Среда", 3, 0));
                        _arr17.Add(NVFabric.CreateInt("Четверг", 4, 0));
                        _arr17.Add(NVFabric.CreateInt("Пятница", 5, 0));
                        _arr17.Add(NVFabric.CreateInt("Суббота", 6, 0));
                        _arr17.Add(NVFabric.CreateInt("Воскресенье", 7, 0));

                        List<NV> _arr18 = new List<NV>();

                        // indexSwitch is the column: 0 is the start day, 2 is the end day, and 1
                        // and 3 are text fields.
                        switch (indexSwitch)
                        {
                            case 0:
                                List<NV> loc1 = new List<NV>();
                                // The start day may range from just after the previous row's end
                                // day up to this row's own end day. For example, a previous end of
                                // 3 and an own end of 5 offer Thursday and Friday. Row 0 has no
                                // lower bound; the nv.value >= 0 test always holds for days 1–7.
                                if (indexArr == 0)
                                    loc1 = _arr17.FindAll(nv => (nv.value >= 0) && (nv.value <= _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekEnd));
                                else if (indexArr == _arrSchedule[_nummSchedule]._list.Count - 1)
                                    loc1 = _arr17.FindAll(nv => (nv.value > _arrSchedule[_nummSchedule]._list[indexArr - 1]._dayWeekEnd) && (nv.value <= _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekEnd));
                                else
                                    loc1 = _arr17.FindAll(nv => (nv.value <= _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekEnd) && (nv.value > _arrSchedule[_nummSchedule]._list[indexArr - 1]._dayWeekEnd));
                                // The filtered days are re-created with this row's current start
                                // day as the current value.
                                _arr18 = loc1;

                                foreach (var nv in _arr18)
                                    _arrNV.Add(NVFabric.CreateInt(nv.name, nv.value, _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekStart));
                                _typeControl = "ComboBox";
                                break;

                            case 1:
                                _typeControl = "TextBox";
                                break;

                            case 2:
                                // The end day may range from this row's start day up to, but not
                                // including, the next row's start day. The last row may run to
                                // Sunday. An indexArr past the end of the list leaves _arr18
                                // empty.
                                if (indexArr == _arrSchedule[_nummSchedule]._list.Count - 1)
                                    _arr18 = _arr17.FindAll(nv => (nv.value >= _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekStart));
                                else if (_arrSchedule[_nummSchedule]._list.Count - 1 > indexArr)
                                    _arr18 = _arr17.FindAll(nv => (nv.value >= _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekStart && nv.value < _arrSchedule[_nummSchedule]._list[indexArr + 1]._dayWeekStart));

                                // Re-created with this row's current end day as the current value;
                                // the list may be empty if the bounds leave no day.
                                foreach (var nv in _arr18)
                                    _arrNV.Add(NVFabric.CreateInt(nv.name, nv.value, _arrSchedule[_nummSchedule]._list[indexArr]._dayWeekEnd));
                                _typeControl = "ComboBox";
                                break;

                            case 3:
                                _typeControl = "TextBox";
                                break;
                        }
                    }
                    // The schedule branch sets _typeControl only for columns 0–3; any other
                    // indexSwitch leaves both outputs as they were after the clear.
                    break;
                #endregion
            }
        }
        #endregion
    }
}
