/*
 * Decodes one raw journal (event log) record read from a Pribor device into display fields: a date
 * string, a Russian event name, and the names and numbers of the related line, partition, device
 * type and key. The constructor stores the raw codes, joins the date parts and then calls
 * getEvent. getEvent switches on the event code and fills the descriptive properties. It reads the
 * device's line, partition and device-type lists from the Pribor passed in, helper methods on
 * Func, and the static MetaDataProgramm.isReadConf flag. The partition of a line is resolved only
 * when that flag is true.
 */
using System;
using System.Collections.Generic;

using System.Data;

using System.Collections;
using System.Text;
namespace UsbPribors
{
            /// <summary>
            /// Marked [Serializable] so records can be serialized together with their auto-property
            /// values. Every value is public get/set and is written by the constructor or by
            /// getEvent.
            /// </summary>
            [Serializable()]
            public  class JournalItem
            {
                /// <summary>
                /// Record number as given to the constructor; getEvent never reads it.
                /// </summary>
                public int _number { get; set; }
                /// <summary>
                /// Event code that getEvent switches on. Codes with no case leave every decoded
                /// property unset, so strings stay null and numbers stay 0.
                /// </summary>
                public int _eventKey { get; set; }
                /// <summary>
                /// Raw event argument as given. Depending on the event code, getEvent reads it as a
                /// line number, a partition number, a packed value whose byte 1 is a device type,
                /// or a flag.
                /// </summary>
                public int _numm { get; set; }
                /// <summary>
                /// Raw attribute as given. Some events store it as the key number; others read its
                /// byte 1 as a state code or as a signed temperature.
                /// </summary>
                public int _attr { get; set; }
                /// <summary>
                /// Stored as passed. The switch in getEvent uses _eventKey, not this value.
                /// </summary>
                public int _typeEvent { get; set; }
                /// <summary>
                /// Built once in the constructor, as "dd/mm/20yy  hh:mm:ss" with two spaces between
                /// date and time.
                /// </summary>
                public string _dateTime { get; set; }
                /// <summary>
                /// Russian event name set by the matching case of getEvent.
                /// </summary>
                public string _textEvent { get; set; }
                /// <summary>
                /// Extra state text. It is a Func lookup, a signed temperature such as " (-10)", an
                /// output label, or "".
                /// </summary>
                public string _textStateEvent { get; set; }
                /// <summary>
                /// Number of the line the event refers to, or -1 when the event has no line.
                /// </summary>
                public int _nummRR { get; set; }
                /// <summary>
                /// Partition number, taken from the line's _partition or from num. It is -1 when
                /// unknown or not applicable.
                /// </summary>
                public int _nummPart { get; set; }
                /// <summary>
                /// Key number taken from attr for key-related events, otherwise -1.
                /// </summary>
                public int _nummKey { get; set; }
         

                /// <summary>
                /// Device type name from Func.getNameDevice. Cases 1 and 2 never assign it.
                /// </summary>
                public string _nameTypeRR { get; set; }
                /// <summary>
                /// Text that Func.nummToNummZone builds from the line number, or "" for device-wide
                /// events.
                /// </summary>
                public string _nameRR { get; set; }
                /// <summary>
                /// Partition name, taken from the matching Partition's _def or from
                /// Func.nummToNummPart. It is "" when no name is found.
                /// </summary>
                public string _namePart { get; set; }
            

                /// <summary>
                /// The date and time parts arrive as separate strings and are joined without any
                /// parsing or range checks. The Pribor must already hold its line, partition and
                /// device-type lists, because getEvent looks things up in them.
                /// </summary>
                public JournalItem(int typeEvent, int number, int eventKey, int numm, int attr,
                    string sec, string min, string hour,
                    string day, string mounth, string year, Pribor pribor)
                {
                    // The year is prefixed with "20", so a two-digit year is expected. Example:
                    // day "05", mounth "03", year "21", hour "14", min "07", sec "09" gives
                    // "05/03/2021  14:07:09".
                    _dateTime = day + "/" + mounth + "/" + "20" + year + "  " + hour + ":"
                        + min + ":" + sec;

                    _number = number;
                    _eventKey = eventKey;
                    _numm = numm;
                    _attr = attr;
                    _typeEvent = typeEvent;

               
                    // Must run after the raw fields are set. Its return value is ignored; what
                    // counts is the properties it writes.
                    getEvent(eventKey, numm, attr, pribor);

                }
                /// <summary>
                /// Each case writes the decoded properties for one event code. Calling it again
                /// overwrites only the properties that the new case assigns. The "byte 1" of num or
                /// attr below is BitConverter.GetBytes(...)[1], which on a little-endian machine is
                /// bits 8–15. Example: num = 0x0C05 gives bytes {0x05, 0x0C, 0, 0}, so byte 1 is
                /// 12.
                /// </summary>
                public string getEvent(int ev, int num, int attr, Pribor pribor)
            {
                // Nothing below assigns evText, so the method returns this empty string and the
                // decoded text is read from _textEvent instead.
                string evText = "";
              
                Partition partition = null;
                LinesIN line = null; ;
                // Line-based cases repeat one pattern: find the LinesIN whose _nummLine matches,
                // set the line name and number, default the partition to -1 and "", and then
                // resolve the partition only if the line exists and configuration has been read.
                switch (ev)
                {
                    // Event 1: attr == 0 means num is a line number; otherwise num is a partition
                    // number and attr is the key that did it.
                    case 1:
                        _textEvent = "Постановка на охрану";
                        // Only this branch needs the line, so the lookup happens inside it.
                        if (attr == 0)
                        {
                            line = pribor._arrLineIN.Find(l => l._nummLine == num);
                           
                            _nameRR = Func.nummToNummZone(num, pribor);
                            _nummRR = num;
                            _namePart = "";
                            _nummPart = -1;
                            // If the line is found but no Partition has that number, _nummPart
                            // keeps the line's partition number while _namePart stays "".
                            if (( line != null) && ( MetaDataProgramm.isReadConf ==true))
                            {
                                _nummPart = line._partition;
                                partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                if (partition != null)
                                    _namePart = partition._def;
                            }
                            _nummKey = -1;
                            _textStateEvent = "";
                                
                        }
                        else
                        {
                            // Partition-level arming: there is no line, and the partition name
                            // comes from Func.nummToNummPart.
                            _nameRR = "";
                            _nummRR = -1;
                            _namePart = Func.nummToNummPart(num, pribor);
                            _nummPart = num;
                            _nummKey = attr;
                            _textStateEvent = "";
                        }
                        break;
                    // Event 2 splits on attr exactly as event 1 does. The line lookup runs before
                    // the branch, so it also happens when num is a partition number, but only the
                    // attr == 0 branch uses the result.
                    case 2:
                        line = pribor._arrLineIN.Find(l => l._nummLine == num);
                        _textEvent = "Снятие с охраны";
                        if (attr == 0)
                        {
                            _nameRR = Func.nummToNummZone(num, pribor);
                            _nummRR = num;
                            _namePart = "";
                            _nummPart = -1;
                            if ((line != null) && (MetaDataProgramm.isReadConf == true))
                            {
                                _nummPart = line._partition;
                                partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                if (partition != null)
                                    _namePart = partition._def;
                            }
                            _nummKey = -1;
                            _textStateEvent = "";
                        }
                        else
                        {
                            _nameRR = "";
                            _nummRR = -1;
                            _namePart = Func.nummToNummPart(num, pribor);
                            _nummPart = num;
                            _nummKey = attr;
                            _textStateEvent = "";
                        }
                        break;
                    // Event 3: num is packed. Func.NummToZonaAdress(num)[0] yields the line
                    // number, and byte 1 of num is the device type.
                    case 3:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Тревога";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                        // Byte 1 of num selects the device type name within pribor._arrTypeDevice.
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        // State text is derived from the device type (byte 1 of num) and the state
                        // code in byte 1 of attr.
                        _textStateEvent = Func.getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Event 4 decodes like event 3, but its state text comes from
                    // getStateDeviceFault instead of getStateDevice.
                    case 4:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Неисправность";
                    
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = Func.getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Event 6 uses the same decoding and fault-state lookup as event 4; only the
                    // event name differs.
                    case 6:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Восстановление исправности";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = Func.getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Event 7 has the same name and the same decoding as event 4, so both codes
                    // produce identical records apart from _eventKey.
                    case 7:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Неисправность";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = Func.getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Event 14 treats num as a plain line number rather than a packed value. attr
                    // selects a pass by button (0) or by key (non-zero).
                    case 14:
                        // passKeyBtn
                        if (attr == 0)
                        {
                            line = pribor._arrLineIN.Find(l => l._nummLine == num);
                            _textEvent = "Проход по кнопке";
                            _nameRR = Func.nummToNummZone(num,pribor);
                            // Here the whole num, not its byte 1, is passed as the device type.
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice,num);
                            _nummRR = num;
                            _namePart = "";
                            _nummPart = -1;
                            if ((line != null) && (MetaDataProgramm.isReadConf == true))
                            {
                                _nummPart = line._partition;
                                partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                if (partition != null)
                                    _namePart = partition._def;
                            }
                            _nummKey = -1;
                            _textStateEvent ="";
                        }
                        else
                        {
                            // Pass by key: attr becomes the key number, and no partition lookup is
                            // done, so the partition stays -1 and "".
                            _textEvent = "Проход ключом";
                            _nameRR = Func.nummToNummZone(num, pribor);
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, num);
                            _nummRR = num;
                            _namePart = "";
                            _nummPart = -1;
                    
                            _nummKey = attr;
                            _textStateEvent = "";
                        }
                        break;
                    // Event 19 has no state text; _textStateEvent is cleared.
                    case 19:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Восстановление из тревоги";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                        // Device type comes from byte 1 of num here, while the zone still comes
                        // from NummToZonaAdress.
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = "";
                        break;
                    // Events 20 and 22 concern the whole device, so every reference field is reset
                    // to "" or -1.
                    case 20:
                        _textEvent = "Конфигурирование прибора";
                        _nameRR = "";
                        _nameTypeRR = "";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = "";
                        break;
                    case 22:
                        _textEvent = "Старт прибора";
                        _nameRR = "";
                        _nameTypeRR = "";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = "";
                        break;
                    // Event 23 depends on byte 1 of num, the device type: 12 is a water leak and
                    // 13 is a critical temperature. For any other value this case assigns nothing,
                    // so the properties keep their previous values.
                    case 23:
                        // Водоповружение
                        // if(num=12)
                        // критическая температура
                        //if num 13(16str)
                        if (BitConverter.GetBytes(num)[1] == 12)
                        {
                            line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                            _textEvent = "Протечка воды";
                            _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                            _nummRR = Func.NummToZonaAdress(num)[0];
                            _namePart = "";
                            _nummPart = -1;
                            if ((line != null) && (MetaDataProgramm.isReadConf == true))
                            {
                                _nummPart = line._partition;
                                partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                if (partition != null)
                                    _namePart = partition._def;
                            }
                            _nummKey = -1;
                            _textStateEvent = "";
                        }
                        else
                        {
                            if (BitConverter.GetBytes(num)[1] == 13)
                            {
                                line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                                _textEvent = "Критическая температура";
                                _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                                _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                                _nummRR = Func.NummToZonaAdress(num)[0];
                                _namePart = "";
                                _nummPart = -1;
                                if ((line != null) && (MetaDataProgramm.isReadConf == true))
                                {
                                    _nummPart = line._partition;
                                    partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                    if (partition != null)
                                        _namePart = partition._def;
                                }
                                _nummKey = -1;
                                // Byte 1 of attr is cast to sbyte so readings below zero come out
                                // negative. Example: byte 0xF6 gives " (-10)", and 0x19 gives "
                                // (25)".
                                _textStateEvent = " ("+((sbyte)(BitConverter.GetBytes(attr)[1])).ToString() + ")";
                            }
                        }
                        break;
                    case 24:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Внимание";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = Func.getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Events 26 and 27 are device-level faults. num holds the fault code, which
                    // Func.failurePribor turns into the state text.
                    case 26:
                        _textEvent = "Неисправность прибора";
                        _nameRR ="";
                        _nameTypeRR ="";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = Func.failurePribor(num);
                        break;
                    case 27:
                        _textEvent = "Восстановление прибора из неисправности";
                        _nameRR = "";
                        _nameTypeRR ="";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = Func.failurePribor(num);
                        break;
                    // Event 33 is decoded exactly like event 3, with the state from
                    // getStateDevice.
                    case 33:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Пожар";
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0],pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = Func.getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                        break;
                    // Event 51 keeps only the key number from attr; all location fields are
                    // cleared.
                    case 51:
                        _textEvent = "Контроль наряда";
                        _nameRR ="";
                        _nameTypeRR ="";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = attr;
                        _textStateEvent ="";
                        break;
                    // Event 55 carries no location, key or state.
                    case 55:
                        _textEvent = "Сброс тревоги";
                        _nameRR = "";
                        _nameTypeRR ="";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = ""  ;
                        break;
                    // Events 72 and 73 read bit 7 of num's lowest byte as a flag. When it is
                    // clear, bits 0–2 name an output label. When it is set, the remaining seven
                    // bits are a line number.
                    case 72:
                        // 72 0x48 Включен выход по команде
                        _textEvent = "Включен выход по команде";
                  
                        _nameTypeRR ="";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = "";
                        string zext = "";
                        // BitArray numbers the bits of byte 0 as 0–7 starting from the least
                        // significant, so Get(7) is that byte's top bit (0x80).
                        BitArray b = new BitArray(BitConverter.GetBytes(num));
                        if (!(b.Get(7)))
                        {
                            // The bits are checked in the order 0, 1, 2, so only the first set bit
                            // chooses the label. If none is set, the suffix is "". This branch
                            // does not assign _nameRR.
                            if (b.Get(0)) zext = " (ПЦН 3)";
                            else if (b.Get(1)) zext = " (ПЦН 1)";
                            else if (b.Get(2)) zext = " (ПЦН 2)";
                            _textStateEvent =zext;
                        }
                        else
                        {
                            b.Set(7, false);
                            // The BitArray holds 32 bits, so CopyTo needs a destination of 4
                            // bytes. Only byte 0 is read back.
                            byte[] bo = new byte[4];
                            b.CopyTo(bo,0);
                            
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                            // Byte 1 of the original num, not of the modified copy, is passed as
                            // the device type; clearing bit 7 does not change that byte.
                            _nameRR = Func.nummToNummZone(Convert.ToSByte(bo[0]), pribor);
                            _nummRR = Convert.ToSByte(bo[0]);
                            _textStateEvent = "";
                        }
                        break;
                    // Event 73 mirrors event 72 bit for bit, with only the event name changed.
                    case 73:
                        _textEvent = "Выключен выход по команде";
                   
                        _nameTypeRR = "";
                        _nummRR = -1;
                        _namePart = "";
                        _nummPart = -1;
                        _nummKey = -1;
                        _textStateEvent = "";
                        string zext3 = "";
                        BitArray b3 = new BitArray(BitConverter.GetBytes(num));
                        if (!(b3.Get(7)))
                        {
                            if (b3.Get(0)) zext3 = " (ПЦН 3)";
                            else if (b3.Get(1)) zext3 = " (ПЦН 1)";
                            else if (b3.Get(2)) zext3 = " (ПЦН 2)";
                            _textStateEvent = zext3;
                        }
                        else
                        {
                            b3.Set(7, false);
                            byte[] bo2 = new byte[4];
                            b3.CopyTo(bo2, 0);

                         
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                            _nameRR = Func.nummToNummZone(Convert.ToSByte(bo2[0]), pribor);
          
                            _nummRR = Convert.ToSByte(bo2[0]);
                            _textStateEvent = "";
                        }
                        break;
                    // Events 74 and 75 use the packed line decoding of event 3 and have no state
                    // text.
                    case 74:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Сработка ЛК в РУ";
                   
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = "";
                        break;
                    case 75:
                        line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                        _textEvent = "Норма ЛК в РУ";
                    
                        _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                        _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                        _nummRR = Func.NummToZonaAdress(num)[0];
                        _namePart = "";
                        _nummPart = -1;
                        if ((line != null) && (MetaDataProgramm.isReadConf == true))
                        {
                            _nummPart = line._partition;
                            partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                            if (partition != null)
                                _namePart = partition._def;
                        }
                        _nummKey = -1;
                        _textStateEvent = "";
                        break;
                    // Event 76 is the recovery counterpart of event 23. Byte 1 of num equal to 12
                    // gives a normal state, and 13 gives a normal temperature with the signed
                    // reading. Other values assign nothing.
                    case 76:
                        // норма протечки
                        // if num =12
                        // норма температуры
                        if (BitConverter.GetBytes(num)[1] == 12)
                        {
                            line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                            _textEvent = "Норма";
                        
                            _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                            _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                            _nummRR = Func.NummToZonaAdress(num)[0];
                            _namePart = "";
                            _nummPart = -1;
                            if ((line != null) && (MetaDataProgramm.isReadConf == true))
                            {
                                _nummPart = line._partition;
                                partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                if (partition != null)
                                    _namePart = partition._def;
                            }
                            _nummKey = -1;
                            _textStateEvent = "";
                        }
                        else
                        {
                            if (BitConverter.GetBytes(num)[1] == 13)
                            {
                                line = pribor._arrLineIN.Find(l => l._nummLine == Func.NummToZonaAdress(num)[0]);
                                _textEvent = "Температура норма";
                             
                                _nameRR = Func.nummToNummZone(Func.NummToZonaAdress(num)[0], pribor);
                                _nameTypeRR = Func.getNameDevice(pribor._arrTypeDevice, BitConverter.GetBytes(num)[1]);
                                _nummRR = Func.NummToZonaAdress(num)[0];
                                _namePart = "";
                                _nummPart = -1;
                                if ((line != null) && (MetaDataProgramm.isReadConf == true))
                                {
                                    _nummPart = line._partition;
                                    partition = pribor._arrPartition.Find(p => p._nummPart == line._partition);
                                    if (partition != null)
                                        _namePart = partition._def;
                                }
                                _nummKey = -1;
                                // The same signed-byte reading as event 23. Example: byte 1 of
                                // attr equal to 0x05 gives " (5)".
                                _textStateEvent = " (" + ((sbyte)(BitConverter.GetBytes(attr)[1])).ToString() + ")";
                            }
                        }
                        break;
                    // Event 228 uses num only as a flag: non-zero means the alarm button, zero
                    // means the alarm key. In both branches attr is stored as the key number.
                    case 228:
                        // тревожная кнопка или ключ тревоги нужно num
                        if (num != 0)
                        {
                            _textEvent = "Тревожная кнопка";
                            _nameRR = "";
                            _nameTypeRR ="";
                            _nummRR = -1;
                            _namePart = "";
                            _nummPart =-1;
                            _nummKey = attr;
                            _textStateEvent = "";
                        }
                        else
                        {   _textEvent = "Тревога ключом тревоги";
                            _nameRR = "";
                            _nameTypeRR = "";
                            _nummRR = -1;
                            _namePart = "";
                            _nummPart = -1;
                            _nummKey = attr;
                            _textStateEvent = "";
                        }
                        break;
                    // Unknown codes fall through here without touching any property.
                    default: break;
                }
                // Always the empty string set at the start of the method.
                return evText;
            }

            }
}
