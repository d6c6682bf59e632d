/*
 * Wraps one schedule's 64-byte record and converts its day and time table to and from a list of
 * DateTimeItem spans. Bytes 1–16 hold eight 16-bit start values and bytes 17–32 hold the matching
 * end values. Slot 0 also carries the holiday start and end, and slots 1–7 carry day spans.
 * getDTItem decodes the record into _list, and AddItem and DelItem edit that list. fillArrByte
 * must run before _b is used, because getDTItem, which getStringForDgv also calls, rebuilds _list
 * from _b and drops unsaved edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using dllWorkPort;

namespace UsbPribors
{
    [Serializable]
    public class ScheduleItem
    {
        int numm;
        byte[] b;
        byte[] bSchDay;
        string nameSchedule;

        public byte[] _b { get { return b; } set { b = value; } }
        public byte[] _bSchDay { get { return bSchDay; } set { bSchDay = value; } }

        public byte[] _dtHolidayStart { get; set; } //время и день старта действия Праздника
        public byte[] _dtHolidayEnd { get; set; } //время и день окончания действия Праздника

        public int _numm { get { return numm; } set { numm = value; } }
        public string _nameSchedule { get { return nameSchedule; } set { nameSchedule = value; } }

        //включен или нет расписание
        public int _stateSchedule { get { return Func.getIntFromByte(b[0], 0, 3); } set { b[0] = Func.getByteFromInt(b[0], value, 0, 2); } }

        /// <summary>
        /// Bytes 49 and 50; the setters cast to byte and keep only the low 8 bits, so 300 is stored
        /// as 44.
        /// </summary>
        public int _nummWizard { get { return b[49]; } set { b[49] = (byte)value; } }
        public int _typeWizard { get { return b[50]; } set { b[50] = (byte)value; } }

        public List<DateTimeItem> _list { get; set; }
        public List<int> _bEditDevice { get; set; }

        public ScheduleItem(int numm)
        {
            this.numm = numm;
            b = new byte[64];
            bSchDay =  new byte[8];
            _dtHolidayStart = new byte[2];
            _dtHolidayEnd = new byte[2];
            _bEditDevice = new List<int>();
            // Runs after the buffers are allocated because it reads _b; with an all-zero record
            // every end value is 0, so _list starts empty.
            getDTItem();

        }

        /// <summary>
        /// Заполнение массива объектов List<DateTimeItem> _list по массиву байт для
        /// ежедневного расписания
        /// </summary>
        public void getDTItem()
        {
            // If _b is null or shorter than 33 bytes, a copy throws and the empty catch leaves
            // _list empty.
            try
            {
                _list = new List<DateTimeItem>();
                byte[] b1 = new byte[16];
                byte[] b2 = new byte[16];

                // b1 gets bytes 1–16 (start values) and b2 gets bytes 17–32 (end values), two
                // bytes per slot.
                Array.Copy(_b, 1, b1, 0, 16);
                Array.Copy(_b, 17, b2, 0, 16);

                int ps = 0;
                int pe = 0;
                int ts = 0;
                int te = 0;
                // isEvent is true while no span is open; an end value of 1440 opens or continues a
                // span instead of closing it.
                bool isEvent = true;
                for (int i = 0; i < 16; i += 2)
                {
                    // BitConverter uses the machine's byte order, the same order fillArrByte
                    // writes with BitConverter.GetBytes.
                    int d1 = BitConverter.ToInt16(b1, i);

                    int d2 = BitConverter.ToInt16(b2, i);
                    // Values above 1440 are clamped, so they are read as the continuation marker.
                    if (d1 > 1440) d1 = 1440;
                    if (d2 > 1440) d2 = 1440;


                    // An end value of 0 marks an unused slot and is skipped, even in the middle of
                    // an open span.
                    if ((d2 != 0))
                    {
                        if (d2 == 1440)
                        {
                            if (isEvent)
                            {
                                ps = i / 2;
                                ts = d1;
                                isEvent = false;
                            }
                        }
                        else
                        {
                            if (isEvent)
                            {
                                ts = d1;
                                ps = i / 2;
                            }
                            // Closing a span records this slot as the end day. Spans starting at
                            // slot 0 are dropped, and a span still open after slot 7 is never
                            // added. Example: slot 2 holding (480, 1440) and slot 3 holding (0,
                            // 1020) give DateTimeItem(2, 3, 480, 1020, 3).
                            te = d2; pe = i / 2; isEvent = true; if (ps != 0) _list.Add(new DateTimeItem(ps, pe, ts, te, i / 2));
                        }


                    }






                }

                // Slot 0's start and end values are copied out as the holiday start and end.
                Array.Copy(_b, 1, _dtHolidayStart, 0, 2);
                Array.Copy(_b, 17, _dtHolidayEnd, 0, 2);
            }
            catch { }

        }

        /// <summary>
        /// Заполнение массива дней и расписания по спику List<DateTimeItem> _list
        /// Для расписания ЕжеДневного
        /// </summary>
        public void fillArrByte()
        {
            // Clears bytes 1–32 first, so slots of removed spans do not keep old values.
            Array.Copy(new byte[32], 0, _b, 1, 32);
            foreach (DateTimeItem dt in _list)
            {
                // A one-day span writes its start and end values into the same slot.
                if (dt._dayWeekStart == dt._dayWeekEnd)
                {
                    byte[] bb1 = new byte[2];
                    // Convert.ToInt16 throws OverflowException for times above 32767.
                    bb1 = BitConverter.GetBytes(Convert.ToInt16(dt._timeStart));
                    Array.Copy(bb1, 0, _b, 1 + (dt._dayWeekStart) * 2, bb1.Length);
                    byte[] bb2 = new byte[2];
                    bb2 = BitConverter.GetBytes(Convert.ToInt16(dt._timeEnd));

                    Array.Copy(bb2, 0, _b, 17 + (dt._dayWeekEnd) * 2, bb2.Length);
                }
                else if (dt._dayWeekStart != dt._dayWeekEnd)
                {
                    byte[] bb1 = new byte[2];
                    bb1 = BitConverter.GetBytes(Convert.ToInt16(dt._timeStart));
                    Array.Copy(bb1, 0, _b, 1 + (dt._dayWeekStart) * 2, bb1.Length);

                    byte[] mss = new byte[2];
                    // GetBytes on an int returns four bytes; only the first two are copied, which
                    // on a little-endian machine are the low 16 bits of 1440.
                    mss = BitConverter.GetBytes(1440);


                    // Each slot from the start day up to, but not including, the end day gets the
                    // 1440 marker, so getDTItem reads the span back whole. Example: days 2–4 put
                    // 1440 at bytes 21 and 23 and the end time at byte 25.
                    for (int i = dt._dayWeekStart; i < dt._dayWeekEnd; i++)
                    {
                        Array.Copy(mss, 0, _b, 17 + (i) * 2, 2);
                    }
                    byte[] bb2 = new byte[2];
                    bb2 = BitConverter.GetBytes(Convert.ToInt16(dt._timeEnd));
                    Array.Copy(bb2, 0, _b, 17 + (dt._dayWeekEnd) * 2, bb2.Length);

                }

            }

            // Holiday values are written into slot 0 last, overwriting anything a span wrote
            // there.
            Array.Copy(_dtHolidayStart, 0, _b, 1, _dtHolidayStart.Length);
            Array.Copy(_dtHolidayEnd, 0, _b, 17, _dtHolidayEnd.Length);
        }

        public void AddItem()
        {
            // When the last span ends before day 7, a one-day span on the next day with times 1 to
            // 1439 is appended; a last span ending on day 3 gives day 4. When it ends at day 7 or
            // later, nothing is added.
            if (_list.Count != 0)
            {
                if (_list[_list.Count - 1]._dayWeekEnd < 7)
                    _list.Add(new DateTimeItem(_list[_list.Count - 1]._dayWeekEnd + 1, _list[_list.Count - 1]._dayWeekEnd + 1, 1, 1439, _list.Count));
            }
            else
            {
                // An empty list starts at day 1, and the new index equals the list count.
                _list.Add(new DateTimeItem(1, 1, 1, 1439, _list.Count));
            }
        }
        /// <summary>
        /// Удаление дня по индексу
        /// itemIndex - номер элемента в списке
        /// </summary>
        /// <param name="itemIndex"></param>
        public void DelItem(int itemIndex)
        {
            // Throws ArgumentOutOfRangeException for a bad index; the remaining items keep their
            // old _index values.
            _list.RemoveAt(itemIndex);
        }

        public string getStringForDgv()
        {
            string def = "Отключен";
            // Bits 0 and 1 of the BitArray are the two lowest bits of b[0].
            BitArray bitArr = new BitArray(b);
            bool bEnabled = bitArr.Get(0);
            bool bVisable = bitArr.Get(1);

            // Only bit 0 clear with bit 1 set gives "Включен"; the other three combinations keep
            // "Отключен".
            if (!bEnabled)
                if (bVisable)
                    def = "Включен";

            if (bEnabled == true && bVisable == false)
                def = "Отключен";
            // Rebuilds _list from _b as a side effect, discarding edits not yet written by
            // fillArrByte.
            getDTItem();
            return " (" + def + ")";
        }

        /// <summary>
        /// Функция для отображения имени в гриде с расписаниями
        /// Переводит массив байт  в строку
        /// </summary>
        /// <param name="b">имя расписания в байтах</param>
        public void getNameScheduleString(byte[] b)
        {

            nameSchedule = convertByteToNameSchedule(b);
        }

        public byte[] getNameScheduleByte()
        {
            return convertNameToByteSchedule(nameSchedule);
        }


        /// <summary>
        /// Метод конвертирует массив байт имени в строку
        /// </summary>
        public string convertByteToNameSchedule(byte[] b)
        {
            string def = "";

            bool entered = false;
            byte[] arr = new byte[16];
            byte[] barr = Func.fillArrayByte(arr, 255);
            byte[] b1 = new byte[16];
            byte[] bf1 = b1;
            // Input equal to the 16-byte array from Func.fillArrayByte(arr, 255) is taken as no
            // name and gives "".
            if (!Func.comparArr(b, barr))
                for (int i = 0; i < b.Length; i++)
                {
                    // Bytes are copied up to the first zero, and bf1 is cut to that length. With
                    // no zero in the first 16 bytes, all 16 are kept, and a longer input then
                    // throws IndexOutOfRangeException.
                    if (b[i] != 0)
                    {
                        b1[i] = b[i];
                        entered = true;
                    }
                    else
                    {
                        bf1 = new byte[i];
                        Array.Copy(b1, 0, bf1, 0, i);
                        break;
                    }
                }

            // entered stays false when the first byte is zero, so that case also returns "".
            if (entered)
                def = Func.AsciiArrayToString(bf1);
            else
                def = "";
            return def;
        }

        /// <summary>
        /// Метод конвертирует строку в массив байт имени в 
        /// </summary>
        public byte[] convertNameToByteSchedule(string name)
        {
            // Unused bytes stay zero and give the terminator convertByteToNameSchedule stops at; a
            // 16-byte name gets no terminator, and a longer one makes Array.Copy throw
            // ArgumentException.
            byte[] b = new byte[16];
            byte[] ch = Func.ToAsciiArray(name);
            Array.Copy(ch, 0, b, 0, ch.Length);
            return b;
        }
        


    }
}
