/*
 * Holds a holiday either as a numbered, unchecked entry or as a DateTime, and prints the date
 * form.
 */
using System;

namespace UsbPribors
{
    public class HolidayItem
    {
        public int _numm { get; set; }
        public bool _isCheck { get; set; }
        public System.DateTime _dt { get; set; }

        public HolidayItem(int x)
        {
            _numm = x;
            _isCheck = false;
        }
        public HolidayItem(System.DateTime dt)
        {
            _dt = dt;
        }

        public override string ToString()
        {
            // Prints without zero padding; after the int constructor _dt is DateTime's default, so
            // this gives 1/1/1.
            return _dt.Day + "/" + _dt.Month + "/" + _dt.Year;
        }

    }
}
