/*
 * Carries the settings of one kind of schedule: display and internal names, a name and a default,
 * a number, a schedule count, boolean flags for date, date-time, holiday, event and two Ru
 * options, and four integer state or delay values. The constructor sets every property once, and
 * each property can be reassigned afterwards.
 */
namespace UsbPribors
{
    public class TypeSchedule
    {
        public string _displayValue { get; set; }
        public string _nameValue { get; set; }
        public string _name { get; set; }
        public string _def { get; set; }
        public int _numm { get; set; }
        public int _countSchedule { get; set; }
        public bool _isDatetime { get; set; }
        public bool _isDate { get; set; }
        public bool _holiday { get; set; }
        public bool _isEvent { get; set; }
        public bool _isRu { get; set; }
        public bool _isRuControl { get; set; }
        public int _vostVIshSost { get; set; }
        public int _ishSost { get; set; }
        public int _delayControl { get; set; }
        public int _timeDelayVost { get; set; }
        /// <summary>
        /// The boolean arguments run isDate, isDatetime, holiday, isEvent, isRu, isRuControl, with
        /// isDate ahead of isDatetime unlike the property order, so a swapped call mixes the two
        /// flags without error.
        /// </summary>
        public TypeSchedule(string displayValue, string nameValue,
            string name, string def,
            int numm, int countSchedule,
            bool isDate,bool isDatetime,bool holiday, bool isEvent, bool isRu, bool isRuControl,
            int vostVIshSost, int ishSost, int delayControl, int timeDelayVost)
        {
            _displayValue = displayValue;
            _nameValue = nameValue;
            _numm = numm;
            _countSchedule = countSchedule;
            _isDate = isDate;
            _isDatetime = isDatetime;
            _holiday = holiday;
            _isEvent = isEvent;
            _isRu = isRu;
            _isRuControl = isRuControl;
            _vostVIshSost = vostVIshSost;
            _ishSost = ishSost;
            _delayControl = delayControl;
            _timeDelayVost = timeDelayVost;
            _name = name;
            _def = def;
        }
    }
}
