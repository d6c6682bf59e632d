/*
 * Translates a panel's settings image between its byte layout and this object's collections, and
 * saves the result to the database. convertArrInField first rebuilds every collection with the
 * createArr methods. It then decodes fixed-offset regions of the image one record at a time
 * through the arrPriborInByte methods. convertFieldInByte writes the same regions back through the
 * arrByteInPribor methods, into the caller's buffer in place, and finishes with a checksum in the
 * last byte. createPriborDB runs the database writers in a fixed order; lineWriteDB syncs the
 * section, zone and sensor rows for each line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace UsbPribors
{
    public partial class GL : PriborAuto
    {
        /// <summary>
        /// Конвертировать массив байт прибора в структуру
        /// </summary>
        /// <param name="dataPriborSett"></param>
        public override byte[] convertArrInField(byte[] dataPriborSett)
        {
            // Resets per-conversion state before the collections are rebuilt.
            _arrByteTemp = new byte[5];           
            _waitNumberDevice = 0;
            // The collections must exist before the decoding loops below run over them. Line
            // decoding indexes _arrPartition, and RR decoding uses _arrTypeDevice and _arrLineIN,
            // so those are created first.
            createArrTypeDevice();
            getArrField();
            createArrLine();
            createArrKey(0);
            createArrPartition();

            // The RR list is rebuilt only when Func.compareVers returns "more" for the pair 50,
            // 48.
            if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 50, 48) == "more")
            {
                createArrRR(0);
            }

            createArrModem();
            createArrUsers(0);
            createArrJournal();
            createArrSchedule(0);
            createArrTypeEvent();
            createWizardSchedule();
            createArrHoliday();

            int position = 0;
            byte[] temp = new byte[4];
            // The general parameters are one 4-byte block at offset 4032, decoded bit by bit in
            // arrPriborInByteGen.
            Array.Copy(dataPriborSett, 4032, temp, 0, 4);
            arrPriborInByteGen(temp);

            position = 3072;
            foreach (LinesIN line in _arrLineIN)
            {
                temp = new byte[4];
                Array.Copy(dataPriborSett, position, temp, 0, 4);
                arrPriborInByteLine(temp, line);
                position += 4;
            }
            
            // _partition is a 1-based index into _arrPartition. A line still on partition 0 is
            // moved to partition 1, so every line ends up in a section and that section is marked
            // as used.
            foreach (LinesIN line in _arrLineIN)
            {
                if (line._partition != 0)
                {
                    _arrPartition[line._partition - 1]._isChecked = true;
                }
                else
                {
                    line._partition = 1;
                    _arrPartition[line._partition - 1]._isChecked = true;
                }
            }

            // RR records are read only when Func.compareVers returns "more" for 49, 50. Each
            // record is 16 bytes from 2304. arrPriborInByteRR picks its target by the line number
            // stored in the record.
            if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 49, 50) == "more")
            {
                position = 2304;
                foreach (RR rr in _arrRR)
                {
                    temp = new byte[16];
                    Array.Copy(dataPriborSett, position, temp, 0, 16);
                    arrPriborInByteRR(temp, rr);
                    position += 16;
                }
            }
            // Key records are 16 bytes each from 1024, the block right after the communication
            // area.
            position = 1024;
            foreach (Key key in _arrKey)
            {
                temp = new byte[16];
                Array.Copy(dataPriborSett, position, temp, 0, 16);
                arrPriborInByteKey(temp, key);
                position += 16;
            }

            // Bytes 0..1023 form the communication area. Its layout depends on the first
            // communication type: "GT" is decoded here and "GE" by the modem object. For any other
            // type the area is not interpreted.
            byte[] allKomm = new byte[1024];
            Array.Copy(dataPriborSett, 0, allKomm, 0, 1024);

            if (_listKomm[0].name == "GT")
            {
                arrPriborInByteKommGall(allKomm);
            }
            else if (_listKomm[0].name == "GE")
            {
                _arrModem[0].convertToField(this, allKomm);
            }

            // User records are 38 bytes each from offset 118, inside the communication area. They
            // are read whatever the communication type is.
            position = 118;
            foreach (Users user in _arrUsers)
            {
                temp = new byte[38];
                Array.Copy(dataPriborSett, position, temp, 0, 38);
                arrPriborInByteUser(temp, user);
                position += 38;
            }

            // Each name is a 16-byte text field. Zone names start at 16384, one per line, in the
            // same order as the line records.
            position = 16384;
            foreach (LinesIN line in _arrLineIN)
            {
                temp = new byte[16];
                Array.Copy(dataPriborSett, position, temp, 0, temp.Length);
                arrPriborInByteNameZone(temp, line);
                position += 16;
            }

            position = 17024;
            foreach (Partition part in _arrPartition)
            {
                temp = new byte[16];
                Array.Copy(dataPriborSett, position, temp, 0, temp.Length);
                arrPriborInByteNameRazdel(temp, part);
                position += 16;
            }

            position = 17664;
            foreach (Key key in this._arrKey)
            {
                temp = new byte[16];
                Array.Copy(dataPriborSett, position, temp, 0, temp.Length);
                arrPriborInByteNameKey(temp, key);
                position += 16;
            }

            // Each schedule's raw bytes are copied into sche._b and then turned into its date and
            // time fields by getDTItem. The copy takes sche._b.Length bytes, while the stride
            // between schedules is 64.
            position = 19040;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                Array.Copy(dataPriborSett, position, sche._b, 0, sche._b.Length);
                sche.getDTItem();
                position += 64;                
            }

            // Day masks use an 8-byte stride from 20000. They are copied as raw bytes with no
            // decoding here.
            position = 20000;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                Array.Copy(dataPriborSett, position, sche._bSchDay, 0, sche._bSchDay.Length);
                position += 8;
            }

            // Schedule names sit at 16048, below the zone names at 16384.
            position = 16048;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                temp = new byte[16];
                Array.Copy(dataPriborSett, position, temp, 0, temp.Length);
                sche.getNameScheduleString(temp);
                position += 16;
            }

            // The holiday table is 96 bytes from 18944 to 19039, so there are 32 triplets of day,
            // month and two-digit year. _arrHoliday needs at least 32 entries.
            int index = 0;
            for (int i = 18944; i < 19040; i += 3)
            {
                // A day of 1–31, a month of 1–12 and a year of 1–99 give a date in 2000+year. For
                // example, bytes 25, 12, 24 become 25 December 2024.
                if (dataPriborSett[i] > 0 && dataPriborSett[i] <= 31 && dataPriborSett[i + 1] > 0 && dataPriborSett[i + 1] <= 12 && dataPriborSett[i + 2] > 0 && dataPriborSett[i + 2] <= 99)
                {
                    _arrHoliday[index]._isCheck = true;
                    _arrHoliday[index]._dt = new DateTime(Convert.ToInt32("20" + (Convert.ToInt32(dataPriborSett[i + 2])).ToString("00")), dataPriborSett[i + 1], dataPriborSett[i]);
                }
                else if (dataPriborSett[i] > 0 && dataPriborSett[i] <= 31 && dataPriborSett[i + 1] > 0 && dataPriborSett[i + 1] <= 12 && dataPriborSett[i + 2] == 0)
                {
                    _arrHoliday[index]._isCheck = true;
                    _arrHoliday[index]._dt = new DateTime(DateTime.Now.Year, dataPriborSett[i + 1], dataPriborSett[i]);
                }
                
                position += 3;
                index++;
            }


            // The buffer is returned as it was received. Decoding only fills the object's fields.
            return dataPriborSett;
        }
        /// <summary>
        /// Прибор: массив байт в поля General - ОБЩИЕ ПАРАМЕТРЫ
        /// </summary>
        /// <param name="b"></param>
        public override void arrPriborInByteGen(byte[] b)
        {
            // These are the same bit positions that arrByteInPriborGen writes. Byte 0 holds the
            // two modes at positions 0 and 2, byte 1 holds eight flags at positions 0 to 7, and
            // byte 2 holds _pcn3.
            this._pcn1mode = Func.getIntFromByte(b[0], 0, 3);
            this._pcn2mode = Func.getIntFromByte(b[0], 2, 3);
            this._pcn3 = Func.getIntFromByte(b[2], 0, 3);
            this._numFaultPcn = Func.getIntFromByte(b[1], 0, 1);
            this._fault220 = Func.getIntFromByte(b[1], 1, 1);
            this._faultSir = Func.getIntFromByte(b[1], 2, 1);
            this._zv = Func.getIntFromByte(b[1], 3, 1);
            this._fireZv = Func.getIntFromByte(b[1], 4, 1);
            this._autoSet = Func.getIntFromByte(b[1], 5, 1);
            this._fireNoGet = Func.getIntFromByte(b[1], 6, 1);
            this._tihTrSRU = Func.getIntFromByte(b[1], 7, 1);
        }
        /// <summary>
        /// Прибор: массив байт в пооля линии
        /// </summary>
        /// <param name="b"></param>
        /// <param name="line"></param>
        public override void arrPriborInByteLine(byte[] b, LinesIN line)
        {
            // Byte 0 packs six fields at positions 0, 2, 3, 4, 6 and 7, in the same layout that
            // arrByteInPriborLine writes.
            line._delSet = Func.getIntFromByte(b[0], 0, 3);
            line._delSir = Func.getIntFromByte(b[0], 2, 1);
            line._silent = Func.getIntFromByte(b[0], 3, 1);
            int mode = Func.getIntFromByte(b[0], 4, 3);
            line._mode = mode;
            line._numPcnFault = Func.getIntFromByte(b[0], 6, 1);
            line._numPcnNeispr = Func.getIntFromByte(b[0], 7, 1);
            line._notm = Func.getIntFromByte(b[1], 7, 1);
            line._delSirZv = Func.getIntFromByte(b[2], 0, 1);
            // Only section numbers 1 to 40 are accepted. Any other value, 0 included, puts the
            // line into section 1, so _arrPartition must have at least 40 entries.
            if (b[3] > 0 && b[3] < 41)
            {
                line._partition = b[3];
            }
            else
            {
                line._partition = 1;
            }

            if (line._partition != 0)
            {
                _arrPartition[line._partition - 1]._isChecked = true;
            }
            
        }
        /// <summary>
        /// Прибор: массив байт в поля ПКН(ПТКН)
        /// </summary>
        /// <param name="b"></param>
        /// <param name="r"></param>
        public override void arrPriborInByteRR(byte [] b, RR r)
        {
            // Bytes 1 to 3 go into fields of the panel itself rather than of an RR. Each record
            // overwrites them, so the values from the last record read remain.
            _litera = b[1];
            _z = b[2];
            _p = b[3];

            try
            {
                // A type byte of 0 or 255 marks an empty record, and nothing is changed for it.
                if (b[7] != 255 && b[7] != 0)
                {
                    // The RR to fill is the one whose _nummLine equals the line number in byte 9.
                    RR rr = _arrRR.Find(delegate(RR rrrr)
                    {
                        if (rrrr._nummLine == b[9])
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                    if (rr != null)
                    {
                        rr._addressDevice = b[6];
                        rr._typeDevice = b[7];
                        rr._nummLine = b[9];

                        // The device type code in byte 7 is looked up in _arrTypeDevice to copy
                        // its action, name and subtype onto the RR and onto the line.
                        TypeDevice td = _arrTypeDevice.Find(delegate(TypeDevice rrr)
                        {
                            if (rrr._typeDevice == b[7])
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        });

                        rr._action = td._action;
                        rr._nameDevice = td._nameDevice;
                        rr._subType = td._subType;

                        byte[] bb = new byte[6];
                        // Bytes 10..15 are the device's own settings. A new 6-byte array is
                        // assigned, so the RR does not share it with the input buffer.
                        Array.Copy(b, 10, bb, 0, 6);
                        rr._setting = bb;

                        // The line at b[9] − 1 takes the device's subtype as its zone type and the
                        // device's name as its zone name, replacing the name decoded earlier.
                        _arrLineIN[b[9] - 1]._typeLine = (typeZonePribor)td._subType;
                        _arrLineIN[b[9] - 1]._nameZone = td._nameDevice;
                    }
                }
            }
            catch
            {

            }
            
            
        }
        /// <summary>
        /// Прибор: массив байт в поля ключ для tma = 1-индивидуалка, 2-код. табл. ,4-системная
        /// </summary>
        /// <param name="b"></param>
        /// <param name="key"></param>
        public override void arrPriborInByteKey(byte[] b, Key key)
        {
            // Byte 7 holds the key class. Only 1, 2 and 4 mark a used slot, and any other value
            // clears the key.
            int tma = b[7];

            if (tma == 1 || tma == 2 || tma == 4)
            {
                byte[] b2 = new byte[4];
                Array.Copy(b, 8, b2, 0, 4);                       
   
                string tmk = "";


                // A record that starts with 02 01 holds a short code in bytes 2..6. Its hex digits
                // are read right to left and every F digit is skipped. For example, 12 34 FF FF FF
                // gives "1234FFFFFF" and then "4321".
                if (b[1] == 0x01 && b[0] == 0x02)
                {
                    //перевернули первые 5 байт
                    string fl = BitConverter.ToString(b, 2, 5).Replace("-", String.Empty);
                    for (int i = fl.Length - 1; i >= 0; i--)
                    {
                        if (fl[i].ToString() != "F")
                        {
                            tmk += fl[i].ToString();
                        }                        
                    }
                    key._typeKey = 3; 
                }
                else
                {
                    //полность (13-ть знаков)
                    byte[] b3 = new byte[7];
                    Array.Copy(b, 0, b3, 0, 7);
                    Array.Reverse(b3);
                    tmk = BitConverter.ToString(b3, 0, 7).Replace("-", String.Empty);
                    key._typeKey = 2; 
                }

                key._tmk = tmk;
                key._tma = tma;
                key._partition = b[15];
                key._mask2 = b[14];
                //new           
                key._typeKey = Func.getIntFromByte(b[14], 5, 7);
                // The mask is copied from byte 8 on for every used class, although
                // getArrByteinPriborKey writes it back only for class 4.
                Array.Copy(b, 8, key._mask, 0, key._mask.Length);
                key._nummZone = b[13];
            }
            else
            {
                // _tma of −1 marks an empty slot, and getArrByteinPriborKey then writes 16 zero
                // bytes for it.
                key._tma = -1;
                key._def = "";
            }
        }
        /// <summary>
        /// Прибор: массив байт в поля пользователя
        /// </summary>
        /// <param name="b"></param>
        /// <param name="user"></param>
        public override void arrPriborInByteUser(byte[] b, Users user)
        {
           
            string s = "";

            byte[] NPhone = new byte[15];
            Array.Copy(b, 0, NPhone, 0, NPhone.Length);
            // A first phone byte of 0xFF or 0x00 means the slot is empty, and the user object is
            // left untouched.
            if (NPhone[0] != 0xFF && NPhone[0] != 0x00)
            {
                // Each byte is one digit written as its decimal value. The value 251 stands for
                // '+' and 255 is padding that is skipped. For example, 251, 7, 9, 255… becomes
                // "+79".
                for (int ii = 0; ii < 15; ii++)
                {
                    if (NPhone[ii] != 255)
                    {
                        if (NPhone[ii] == 251)
                        {
                            s += "+";
                        }
                        else
                        {
                            s += NPhone[ii].ToString();
                        }
                    }
                }
                user._NumberPhone = s;
                user._Canal = b[15];
                // The dialing time is stored 0-based, so a stored 0 reads back as 1.
                // arrByteInPriborUsers subtracts 1 again.
                user._TimeDialing = b[16] + 1;
                Array.Copy(b, 17, user._Event, 0, 7);
                Array.Copy(b, 24, user._IdLine, 0, 5);
                // The key index is stored 1-based, so a stored 0 gives −1.
                user._IdKey = b[29] - 1;
                
                NPhone = new byte[6];
                Array.Copy(b, 30, NPhone, 0, NPhone.Length);
                s = Func.AsciiArrayToString(NPhone);
                // The password ends at the first 'я' (0x044F) or NUL. A leading 'я' means no
                // password. _Password is reset first, so a repeated read does not append to it.
                user._Password = "";
                if (s[0] != 0x044f) //линкаем последний символ я
                {
                    foreach (char ch in s)
                    {
                        if (ch == 0x044f || ch == 0x00)
                        {
                            break;
                        }

                        user._Password += ch.ToString();
                    }

                }

                // Bytes 36 and 37 are read only for non-empty slots, like the rest of the record.
                user._NotSendTM = b[36];
                user._SettingSMS = b[37];
            }
        }
        /// <summary>
        /// Прибор: массив байт в названия зон
        /// </summary>
        /// <param name="b"></param>
        /// <param name="line"></param>
        public override void arrPriborInByteNameZone(byte[] b, LinesIN line)
        {
           
            string s = "";          
            
            // This is the inverse of arrByteInPriborNameZone, which pads or cuts names to 16
            // bytes. Any extra symbols are trimmed by Func.cropExtraSimbol.
            s = Func.AsciiArrayToString(b);
            s = Func.cropExtraSimbol(s);
            line._nameZone = s;
            
        }
        /// <summary>
        /// Прибор: массив байт в название раздела
        /// </summary>
        /// <param name="b"></param>
        /// <param name="part"></param>
        public override void arrPriborInByteNameRazdel(byte[] b, Partition part)
        {
           
            string s = "";           
            // The same 16-byte text decoding as the zone names is used, stored as the section's
            // description.
            s = Func.AsciiArrayToString(b);
            s = Func.cropExtraSimbol(s);
            part._def = s;            
            
        }
        /// <summary>
        /// Прибор: массив байт в название ключа
        /// </summary>
        /// <param name="b"></param>
        /// <param name="key"></param>
        public override void arrPriborInByteNameKey(byte[] b, Key key)
        {
            
            string s = "";
            // Key names are decoded the same way and stored in _def, which arrPriborInByteKey also
            // clears for empty slots.
            s = Func.AsciiArrayToString(b);
            s = Func.cropExtraSimbol(s);
            key._def = s;
           
            
        }
        /// <summary>
        /// Конвертировать структуру в массив байт прибора
        /// </summary>
        /// <param name="dataPriborSett"></param>
        public override byte[] convertFieldInByte(byte[] dataPriborSett)
        {
            // This writes into the caller's buffer in place, so bytes in regions this method does
            // not touch keep their previous contents.
            int position = 0;

            // General parameters go back to 4032, mirroring convertArrInField.
            Array.Copy(this.arrByteInPriborGen(), 0, dataPriborSett, 4032, 4);

            position = 3072;
            foreach (LinesIN line in _arrLineIN)
            {
                byte[] temp = this.arrByteInPriborLine(line);
                Array.Copy(temp, 0, dataPriborSett, position, 4);               
                position += 4;
            }

            // Keys are written to 1024 and up. This lies outside the communication area written
            // below.
            position = 1024;
            foreach (Key key in this._arrKey)
            {
                Array.Copy(this.getArrByteinPriborKey(key), 0, dataPriborSett, position, 16);
                position += 16;
            }

            byte[] allKomm = new byte[1024];
            
            // Users are serialized only for "GT". For "GE" the modem bytes fill the area. For any
            // other type, 1024 zero bytes are written over 0..1023.
            // пользователи - в коммуникационную часть: она ниже пишется поверх 0..1023
            if (_listKomm[0].name == "GT")
            {
                allKomm = this.arrByteInPriborKommGall(_arrModem[0]);
                position = 118;
                foreach (Users user in _arrUsers)
                {
                    Array.Copy(this.arrByteInPriborUsers(user), 0, allKomm, position, 38);
                    position += 38;
                }
            }
            else if (_listKomm[0].name == "GE")
            {
                allKomm = _arrModem[0].convertToBytes(this);
            }
            
            // This copy overwrites offsets 0..1023. The section numbers at 726 are therefore
            // written later in this method, so this copy does not erase them.
            Array.Copy(allKomm, 0, dataPriborSett, 0, allKomm.Length);

            // Name regions use the same offsets and 16-byte slots as the decoding side.
            position = 16384;
            foreach (LinesIN lin in this._arrLineIN)
            {
                Array.Copy(this.arrByteInPriborNameZone(lin), 0, dataPriborSett, position, 16);
                position += 16;
            }

            position = 17024;
            foreach (Partition par in this._arrPartition)
            {
                Array.Copy(this.arrByteInPriborNameRazdel(par), 0, dataPriborSett, position, 16);
                position += 16;
            }

            position = 17664;
            foreach (Key key in this._arrKey)
            {
                Array.Copy(this.arrByteInPriborNameKey(key), 0, dataPriborSett, position, 16);
                position += 16;
            }

            // Each of 40 bytes from 726 holds the section number of one line, in line order. This
            // requires at least 40 lines in _arrLineIN.
            position = 726;
            for (int i = 0; i < 40; i++)
            {
                dataPriborSett[position + i] = (byte)_arrLineIN[i]._partition;
            }

            // Schedule blocks, day masks and names are written back raw at the same offsets they
            // were read from.
            position = 19040;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                Array.Copy(sche._b, 0, dataPriborSett, position, sche._b.Length);
                position += 64;
            }

            position = 20000;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                Array.Copy(sche._bSchDay, 0, dataPriborSett, position, sche._bSchDay.Length);
                position += 8;
            }

            position = 16048;
            foreach (ScheduleItem sche in this._arrSchedule)
            {
                Array.Copy(sche.getNameScheduleByte(), 0, dataPriborSett, position, 16);
                position += 16;
            }

            // 32 holidays of 3 bytes fill the 96-byte table at 18944.
            byte[] bTemp = new byte[96];
            position = 0;
            foreach (HolidayItem holiday in _arrHoliday)
            {
                if (holiday._isCheck)
                {
                    bTemp[position] = (byte)holiday._dt.Day;
                    bTemp[position + 1] = (byte)holiday._dt.Month;
                    // Only the last two digits of the year are stored: 2024 becomes "24" and then
                    // the byte 24.
                    bTemp[position + 2] = Convert.ToByte(Convert.ToInt32(holiday._dt.Year.ToString().Remove(0, 2)));
                }
                else
                {
                    // FF FF FF fails the range checks in convertArrInField, so an unused slot
                    // reads back as unchecked.
                    bTemp[position] = 0xFF;
                    bTemp[position + 1] = 0xFF;
                    bTemp[position + 2] = 0xFF;
                }

                position += 3;
            }
            Array.Copy(bTemp, 0, dataPriborSett, 18944, bTemp.Length);


            // The checksum goes into the last byte and is computed after all other writes, so any
            // region written after it would not be covered.
            dataPriborSett[dataPriborSett.Length - 1] = Func.calcCheckSumm(dataPriborSett);
            return dataPriborSett;
        }

        

        /// <summary>
        /// Прибор: обработка поля ПО ключам
        /// byte[] b - массив байт поля, Key key - ключ             
        /// </summary>
        public override byte[] getArrByteinPriborKey(Key key)
        {
            int index = 0;
            byte[] allData = new byte[16];
            // An empty slot (_tma −1) returns 16 zero bytes, which read back as class 0 and so as
            // empty.
            if (key._tma != -1)
            {
                if (key._typeKey == 3)
                {
                    // The code's digits are placed at the end of a 14-digit template in reverse
                    // order. For example, "4321" gives "0201FFFFFF1234", which becomes the bytes
                    // 02 01 FF FF FF 12 34. arrPriborInByteKey reads that back as "4321". Codes of
                    // up to 10 digits keep the 02 01 prefix.
                    string fl = "0201FFFFFFFFFF";

                    fl = fl.Remove(fl.Length - key._tmk.Length);

                    for (int i = key._tmk.Length - 1; i >= 0; i--)
                    {
                        fl += key._tmk[i];
                    }
                    for (int i = 0; i < 7; i++)
                    {
                        byte b0 = (byte)int.Parse(fl.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        allData[index] = b0; index++;
                    }
                }
                else
                {
                    // A full code needs at least 14 hex digits. Its pairs are written last pair
                    // first, so "0123456789ABCD" becomes CD AB 89 67 45 23 01. A shorter code
                    // leaves bytes 0..6 at zero.
                    if (key._tmk.Length >= 14)
                    {
                        for (int i = 6; i >= 0; i--)
                        {
                            byte b0 = (byte)int.Parse(key._tmk.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                            allData[index] = b0; index++;
                        }
                    }
                }
                index = 7;
                allData[index] = (byte)key._tma; index++;

                // Only class 4 carries the mask in bytes 8 and up, the extra mask byte at 14 and
                // the zone number at 13.
                if (key._tma == 4) //узнаем системная ли карта
                {
                    Array.Copy(key._mask, 0, allData, index, key._mask.Length);
                    allData[14] = key._mask2;
                    allData[13] = (byte)key._nummZone;
                }
                // The key type is merged into byte 14 at bit position 5 after the mask byte is
                // set, so the mask does not overwrite it.
                allData[14] = Func.getByteFromInt(allData[14], key._typeKey, 5, 3);

                allData[15] = (byte)key._partition;
            }

            return allData;
        }

        /// <summary>
        /// Прибор: обработка поля линий
        /// byte[] b - массив байт поля, Lines line - линия 
        /// </summary>
        public override byte[] arrByteInPriborLine(LinesIN line)
        {
            // The bit positions match those read by arrPriborInByteLine, so a decoded line encodes
            // back to the same 4 bytes, apart from the mode rule below.
            byte[] b = new byte[4];           
            b[0] = Func.getByteFromInt(b[0], line._delSet, 0);
            b[0] = Func.getByteFromInt(b[0], line._delSir, 2);
            b[0] = Func.getByteFromInt(b[0], line._silent, 3);
            RR rf = null;

            //заполняем режим. Для МиниМакс смотрим, если не спец зона, то режим всегда 0
            rf = _arrRR.Find(delegate(RR r)
            {
                if (r._subType == 2 && r._nummLine == line._nummLine)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            // When the line carries an RR with subtype 2, the mode field is forced to 0 whatever
            // _mode holds.
            if (rf != null)
            {
                if (rf._subType == 0 || rf._subType == 2)
                {
                    b[0] = Func.getByteFromInt(b[0], 0, 4);
                }
            }
            else
            {
                b[0] = Func.getByteFromInt(b[0], line._mode, 4);
            }
            b[0] = Func.getByteFromInt(b[0], line._numPcnFault, 6);
            b[0] = Func.getByteFromInt(b[0], line._numPcnNeispr, 7);           
            b[1] = Func.getByteFromInt(b[1], line._notm, 7);
            b[2] = Func.getByteFromInt(b[2], line._delSirZv, 0);

            //раздел
            b[3] = (byte) line._partition;          
            return b;         
        }

        /// <summary>
        /// Прибор: обработка поля ОБЩИЕ ПАРАМЕТРЫ
        /// byte[] b - массив байт поля         
        /// </summary>
        public override byte[] arrByteInPriborGen()
        {            
            // Byte 3 is always written as 0.
            byte[] b = new byte[4];            
            b[0] = Func.getByteFromInt(b[0], _pcn1mode, 0);
            b[0] = Func.getByteFromInt(b[0], _pcn2mode, 2);
            b[1] = Func.getByteFromInt(b[1], _numFaultPcn, 0);
            b[1] = Func.getByteFromInt(b[1], _fault220, 1);
            b[1] = Func.getByteFromInt(b[1], _faultSir, 2);
            b[1] = Func.getByteFromInt(b[1], _zv, 3);
            b[1] = Func.getByteFromInt(b[1], _fireZv, 4);
            b[1] = Func.getByteFromInt(b[1], _autoSet, 5);
            b[1] = Func.getByteFromInt(b[1], _fireNoGet, 6);
            b[1] = Func.getByteFromInt(b[1], _tihTrSRU, 7);
            b[2] = Func.getByteFromInt(b[2], _pcn3, 0);
            b[3] = 0x00;
            return b;
        }

        /// <summary>
        /// Прибор: обработка полей пользователя
        /// byte[] b - массив байт поля, Users person - пользователь 
        /// </summary>
        public override byte[] arrByteInPriborUsers(Users user)
        {            
            byte[] b = new byte[38];
            byte[] bb;

            // The phone field starts as fifteen 0xFF bytes, so unused digits read back as padding.
            bb = Func.fillArrayByte(new byte[15], 0xFF);
            Array.Copy(bb, 0, b, 0, bb.Length);

            // An empty number, or one starting with 'я', leaves the record as 15 FF bytes followed
            // by zeros. arrPriborInByteUser reads that as an empty slot.
            if (user._NumberPhone.Length != 0)
            {
                if (user._NumberPhone[0] != 0x044f)
                {
                    for (int i = 0; i < user._NumberPhone.Length; i++)
                    {
                        if (user._NumberPhone[i] == 0x002b) //+
                        {
                            b[i] = 251;
                        }
                        else if (user._NumberPhone[i] == 0x044f) //я
                        {
                            b[i] = 255;
                        }
                        else
                        {
                            // Each character must be a single digit. byte.Parse throws for any
                            // other character.
                            b[i] = byte.Parse(user._NumberPhone[i].ToString());
                        }
                    }

                    Func.ToAsciiArray(user._Password).CopyTo(b, 30);

                    b[15] = (byte)user._Canal;
                    // The −1 here and +1 below undo the 1-based dialing time and the 0-based key
                    // index used on the object side.
                    b[16] = (byte)(user._TimeDialing - 1);
                    Array.Copy(user._Event, 0, b, 17, 7);
                    Array.Copy(user._IdLine, 0, b, 24, 5);
                    b[37] = (byte)user._SettingSMS;
                    b[29] = (byte)(user._IdKey + 1);
                    b[36] = (byte)user._NotSendTM;

                }               
            }
            
            return b;
        }

        /// <summary>
        /// Прибор: обработка поля названий линий в ASCII
        /// Lines line - линия         
        /// </summary>
        public override byte[] arrByteInPriborNameZone(LinesIN line)
        {
            // A blank zone name is replaced with "РУ " plus the line number. The line object keeps
            // that new name.
            if (line._nameZone == "")
            {
                line._nameZone = "РУ " + line._nummLine;
            }
            byte[] temp = (Func.ToAsciiArray(line._nameZone));
            // Resize pads a shorter name with zero bytes and cuts a longer one to 16 bytes.
            System.Array.Resize(ref temp, 16);
            return temp;             
        }

        /// <summary>
        /// Прибор: обработка поля названии разделов в ASCII
        /// Partition part - раздел         
        /// </summary>
        public override byte[] arrByteInPriborNameRazdel(Partition part)
        {
            byte[] temp = Func.ToAsciiArray(part._def);
            System.Array.Resize(ref temp, 16); 
            return temp;
        }

        /// <summary>
        /// Прибор: обработка поля названий кодовых слов в ASCII
        /// Key key - ключ         
        /// </summary>
        public override byte[] arrByteInPriborNameKey(Key key)
        {
           byte[] temp = Func.ToAsciiArray(key._def);
           System.Array.Resize(ref temp, 16); 
           return temp;                    
        }
        #region работа с БД
        /// <summary>
        /// Созадть настроку прибора в БД
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataSettings"></param>
        public override int createPriborDB(string name, byte[] dataSettings)
        {
            // The result is 1 on success and −1 if any step returned −1; the later steps still run
            // after a failure. It is −2 when _identifPribor is 0, and then nothing is written.
            int returnValue = 1;
            if (_identifPribor != 0)
            {
                int index = base.createPriborDB(name, dataSettings);

                if (index == -1)
                {
                    returnValue = -1;
                }

                index = base.blockWriteDB();

                if (index == -1)
                {
                    returnValue = -1;
                }

                // This calls this class's lineWriteDB, while the other steps use the base
                // implementations.
                index = this.lineWriteDB();

                if (index == -1)
                {
                    returnValue = -1;
                }

                index = base.keyWriteDB();

                if (index == -1)
                {
                    returnValue = -1;
                }

                // The result of kommGEWriteDB is not checked.
                base.kommGEWriteDB(0);
                index = base.endWriteDB();

                if (index == -1)
                {
                    returnValue = -1;
                }
              
            }
            else
            {
                returnValue = -2;
            }

            return returnValue;
        }

        /// <summary>
        /// Отправить линии в БД
        /// </summary>
        public override int lineWriteDB()
        {

            // The result stays −1 if any exception escapes the loop. Lines handled before the
            // exception remain written.
            int returnValue = -1;
           
            try
            {
                byte[] zone1;
                int temp;
              
                DataView dv;
                DataView dv2;
                int typeZone;

                int ind = 1;
                foreach (LinesIN zon in _arrLineIN)
                {
                    // The 9-byte blob stored in ДАННЫЕ keeps a value of −1 as 0 for silent, siren
                    // delay and siren-sound delay. _delSet appears at both 1 and 6, and bytes 5
                    // and 7 stay 0.
                    zone1 = new byte[9];
                    zone1[0] = (byte)zon._mode;
                    zone1[1] = (byte)zon._delSet;
                    zone1[2] = (byte)(zon._silent == -1 ? 0 : zon._silent);
                    zone1[3] = (byte)(zon._delSir == -1 ? 0 : zon._delSir);
                    zone1[4] = (byte)zon._numPcnFault;
                    zone1[6] = (byte)zon._delSet;
                    zone1[8] = (byte)(zon._delSirZv == -1 ? 0 : zon._delSirZv);

                    //find razdel
                    temp = -1;                   

                    // The section row is found by panel id and section number. An existing row is
                    // linked to the enterprise, and to the object as well when _nummObj is not −1.
                    dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + this._idPribor + " and НОМЕР_РАЗДЕЛА = " + zon._partition);

                    if (dv != null && dv.Count != 0)
                    {
                          temp = Convert.ToInt32(dv[0][0]);

                          if (this._nummObj == -1)
                          {
                              Func.InsertDb(DBConnectionManager.connIntegr, "update РАЗДЕЛ set КОД_ПРЕДПРИЯТИЯ = " + this.idPredpr + " where КОД_РАЗДЕЛА = " + temp);
                          }
                          else
                          {
                              Func.InsertDb(DBConnectionManager.connIntegr, "update РАЗДЕЛ set КОД_ОБЪЕКТА = " + this._nummObj + ", КОД_ПРЕДПРИЯТИЯ = " + this.idPredpr + " where КОД_РАЗДЕЛА = " + temp);
                          }
                    }
                    else
                    {
                          // A missing section is inserted with the default name "Раздел № N". The
                          // largest КОД_РАЗДЕЛА is then taken as the id of that new row.
                          Func.InsertDb(DBConnectionManager.connIntegr, "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ, НАИМЕНОВАНИЕ) values (" 
                                          + this._idPribor + ", " + this._idBlock + ", " + zon._partition + ", " + (this._nummObj == -1 ? 0 : this._nummObj) + ", " + this.idPredpr + ", 'Раздел № " + zon._partition + "')");

                          dv = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(КОД_РАЗДЕЛА) from РАЗДЕЛ");
                          temp = Convert.ToInt32(dv[0][0]);
                    }

                    // Zone type codes are 1 for secure, 2 for TihZone and 4 for any other line
                    // type.
                    typeZone = 4;
                    if (zon._typeLine == typeZonePribor.TihZone)
                    {
                        typeZone = 2;
                    }
                    else if (zon._typeLine == typeZonePribor.SecuryZone)
                    {
                        typeZone = 1;
                    }
                    else if (zon._typeLine == typeZonePribor.NoUseZone)
                    {
                        typeZone = 4;
                    }

                    List<RR> zonForRR = _arrRR.FindAll(delegate(RR rr)
                    {
                        if (rr._nummLine == ind && rr._typeDevice != -1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                    // A line with no RR of a set type (type not −1) on it is stored with type 4.
                    if (zonForRR.Count == 0)
                    {
                        typeZone = 4;
                    }
                    //find zone
                    OleDbCommand oda = DBConnectionManager.connIntegr.CreateCommand();
                    // The name is used as the zone label only when the database is not Raldador and
                    // the name is not blank. In every other case the zone number is used.
                    string characteristic = (MetaDataProgramm.isDBRaldador == false) ? (zon._nameZone.Trim() == "") ? ind.ToString() : zon._nameZone : ind.ToString();
                    // The zone row is keyed by panel id and zone number. ind is 1-based, matching
                    // the order of _arrLineIN.
                    dv2 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ЗОНЫ from ЗОНА  where КОД_ПРИБОРА = " + this._idPribor + " and НОМЕР_ЗОНЫ = " + ind);
                    if (dv2 != null && dv2.Count != 0)
                    {
                        if (this._nummObj == -1)
                        {
                            oda.CommandText = "update ЗОНА set КОД_РАЗДЕЛА = " + temp + ", КОД_ТЗ= " + typeZone + ", ХАРАКТЕРИСТИКА = @Name, ДАННЫЕ = @Data, КРУГЛОСУТОЧНАЯ = "
                                            + zon._notm + ", КОД_ПРЕДПРИЯТИЯ = " + this.idPredpr + " where КОД_ПРИБОРА = " + this._idPribor + " and НОМЕР_ЗОНЫ = " + ind;
                        }
                        else
                        {
                            oda.CommandText = "update ЗОНА set КОД_РАЗДЕЛА = " + temp + ", КОД_ТЗ= " + typeZone + ", ХАРАКТЕРИСТИКА = @Name, ДАННЫЕ = @Data, КРУГЛОСУТОЧНАЯ = "
                                              + zon._notm + ", КОД_ОБЪЕКТА = " + this._nummObj + ", КОД_ПРЕДПРИЯТИЯ = " + this.idPredpr + " where КОД_ПРИБОРА = " + this._idPribor + " and НОМЕР_ЗОНЫ = " + ind;
                        }
                    }
                    else
                    {
                        oda.CommandText = "insert into ЗОНА(КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ТЗ, НОМЕР_ЗОНЫ, ХАРАКТЕРИСТИКА, ДАННЫЕ, КРУГЛОСУТОЧНАЯ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ) values (" + this._idPribor + ", "
                                      + this._idBlock + ", " + temp + ","+ typeZone + ", " +  ind + ", @Name, @Data, " + zon._notm + ", "
                                      + (this._nummObj == -1 ? 0 : this._nummObj) + ", " + this.idPredpr + ")";
                    }

                    // OleDb binds parameters by position and ignores their names. @Name must
                    // therefore be added before @Data, matching the order of the placeholders in
                    // every statement above.
                    OleDbParameter prName = new OleDbParameter("@Name", OleDbType.VarWChar);
                    prName.Value = characteristic;
                    oda.Parameters.Add(prName);
                    OleDbParameter pr = new OleDbParameter("@Data", OleDbType.VarBinary);
                    pr.Value = zone1;
                    oda.Parameters.Add(pr);
                    oda.ExecuteNonQuery();

                    //find device for zone
                    DataView dv1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + this._idPribor + " and НОМЕР_ЗОНЫ = " + ind);

                    List<RR> listRRForLine = this._arrRR.FindAll(delegate(RR rr)
                    {
                        if (rr._nummLine == ind)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });

                    // An RR with type -1 removes the existing sensor row and its map element. A
                    // changed type, other than 34, replaces the row. A missing row is inserted.
                    // Sensors are looked up by НОМЕР_ДАТЧИКА together with the panel id.
                    foreach (RR rr in listRRForLine)
                    {
                        DataView dvf1 = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК where НОМЕР_ДАТЧИКА = " + rr._nummDevice + " and КОД_ПРИБОРА = " + this._idPribor);
                        if (dvf1 != null && dvf1.Count != 0 && rr._typeDevice == -1)
                        {
                            Func.InsertDb(DBConnectionManager.connIntegr, "delete ДАТЧИК where КОД_ДАТЧИКА = " + Convert.ToInt32(dvf1[0]["КОД_ДАТЧИКА"]));
                            Func.InsertDb(DBConnectionManager.connIntegr, "delete ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА = " + Convert.ToInt32(dvf1[0]["КОД_ДАТЧИКА"]));
                            continue;
                        }
                        else if (dvf1 != null && dvf1.Count != 0 && rr._typeDevice != -1)
                        {
                            // A sensor whose type changed is deleted and inserted again with the
                            // new type. Type 34 is the exception: the existing row is kept as it
                            // is.
                            if (rr._typeDevice != Convert.ToInt32(dvf1[0]["КОД_ТИПА_ДАТЧИКА"]) && rr._typeDevice != 34)
                            {
                                Func.InsertDb(DBConnectionManager.connIntegr, "delete ДАТЧИК where КОД_ДАТЧИКА = " + Convert.ToInt32(dvf1[0]["КОД_ДАТЧИКА"]));
                                Func.InsertDb(DBConnectionManager.connIntegr, "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" + rr._typeDevice + ", " + dv1[0][0].ToString() + ", " + rr._nummDevice + ", " + this._idPribor + ")");
                            }
                        }
                        else if (dvf1 == null || dvf1.Count == 0)
                        {
                           if (rr._typeDevice != -1)
                           {
                               Func.InsertDb(DBConnectionManager.connIntegr, "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" + rr._typeDevice + ", " + dv1[0][0].ToString() + ", " + rr._nummDevice + ", " + this._idPribor + ")");
                           }
                        }
                    }
                    // ind moves in step with the foreach, so it always equals the 1-based number
                    // of the current line.
                    ind++;                   
                }
                returnValue = 1;
            }
            catch
            {
                returnValue = -1;
            }
            return returnValue;            
    }
        #endregion
    }
}
