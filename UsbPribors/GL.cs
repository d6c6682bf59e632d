/*
 * Defines a device class on PriborAuto whose main constructor sets a USB firmware interface, state
 * 1, the zone count and both ids, creates an empty queue, NV list and holiday list, and fills
 * three zone label strings, while fields hold fixed counts for keys, RR, users, schedules and
 * pock.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Timer = System.Threading.Timer;
using System.Collections;
using System.Windows.Forms;
using System.Data.Common;

namespace UsbPribors
{
    [Serializable]
    public partial class GL : PriborAuto
    {

        #region конструктор
        //конструктор
        public   GL(int identifPribor, int _countZone,  int idPribor):base(idPribor, identifPribor)
        {
          
            _typeInterfise = typeInterficeProgramming.Usb;//тип интерфейса прошивки
            _statePribor = 1;
            _queueTemp = new Queue();
            // The this. prefix is needed because the parameter has the same name as the field, and
            // without it the parameter would be assigned to itself.
            this._countZone = _countZone;//кол-во зон на приборе
            _idPribor = idPribor;
            _identifPribor = identifPribor;
            _arrNV = new List<NV>();
            _arrHoliday = new List<HolidayItem>();
            _textZoneRR = new string[3];
            _textZoneRR[0] = "РУ";
            _textZoneRR[1] = "Радиоустройство";
            _textZoneRR[2] = "Радиоустройства";
            
           
        }

        /// <summary>
        /// Assigns none of the fields that the other constructor sets.
        /// </summary>
        public GL()
        {
        }
        #endregion

        #region поля
        string oldModem = string.Empty;//строка авторизации модема, не меняем кнопку "изменить" если сверху вниз писать в модем
        #endregion

        #region константы
        int countKey = 80;
        int countRR = 40;
        int countUser = 16;
        int countSchedule = 10;
        int maxCountPock = 7;
        #endregion

       }
}
