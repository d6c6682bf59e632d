/*
 * Describes one span of a schedule: its start and end day slots, start and end times, and a record
 * index. ScheduleItem builds these spans from its byte record and writes them back.
 */
using System;

namespace UsbPribors
{
    [Serializable]
    public class DateTimeItem
    {
        

        /// <summary>
        /// Порядковый номер записи дня в расписании
        /// </summary>
        public int _index { get; set; }
        public int _dayWeekStart { get; set; }
        public int _dayWeekEnd { get; set; }
        public int _timeStart { get; set; }
        public int _timeEnd { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public byte[] _listRRIsp { get; set; }

        /// <summary>
        /// The index comes last in the argument list even though _index is declared first.
        /// </summary>
        public DateTimeItem(int dayWeekStart, int dayWeekEnd, int timeStart, int timeEnd, int index)
        {

            _dayWeekStart = dayWeekStart;
            _dayWeekEnd = dayWeekEnd;
            _timeStart = timeStart;
            _timeEnd = timeEnd;
            _index = index;
        }
    }
}
