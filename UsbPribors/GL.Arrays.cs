/*
 * Builds the lookup lists the GL class works with: holiday slots, a modem picked from the first
 * communication entry, dialing rules and phones, an empty journal, and fixed tables of device
 * types and event types. Key, RR, user and schedule lists are left to the base class. Most methods
 * assign a new list, so a repeated call discards what the earlier call built. createArrModem reads
 * _listKomm and _structModuleModem, so both must be filled before it runs.
 */
namespace UsbPribors
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO.Ports;
    using System.Windows.Forms;

    public partial class GL : PriborAuto
    {
        public override void createArrHoliday()
        {
            _arrHoliday = new List<HolidayItem>();
            // Creates 32 holiday entries numbered 1 through 32, so the list position is always one
            // less than the entry's number.
            for (int i = 1; i <= 32; i++)
            {
                _arrHoliday.Add(new HolidayItem(i));
            }
        }

        public override void createArrKey(int countKey1)
        {
            base.createArrKey(countKey);
        }

        public override void createArrRR(int countRR1)
        {
            base.createArrRR(countRR);
        }

        public override void createArrModem()
        {
            _arrModem = new List<Modem>();
            // Only the name of the first communication entry is checked: "GE" gives a ModemV6Lav,
            // "GT" gives a ModemGSM, and any other name leaves the list empty. An empty _listKomm
            // makes the index throw.
            if (_listKomm[0].name == "GE")
                _arrModem.Add(new ModemV6Lav(1) as Modem);
            else if (_listKomm[0].name == "GT")
                _arrModem.Add(new ModemGSM(1) as Modem);

            // The count test keeps an empty list from being indexed, and the cast test limits the
            // masks to the ModemV6Lav case, so a ModemGSM gets no mask setup.
            if ((_arrModem.Count != 0) && (_arrModem[0] as ModemV6Lav != null))
            {
                // BitArray reads the byte with bit 0 as its lowest bit. Channels 0 and 1 take bits
                // 2 and 3, and channels 2 and 3 take bits 0 and 1. For example, _structModuleModem
                // = 5 (bits 0 and 2 set) gives channel masks 1, 0, 1, 0. All eight interface masks
                // are then set to 1 no matter what the byte holds.
                BitArray moduleArray = new BitArray(new Byte[] { _structModuleModem });
                (_arrModem[0] as ModemV6Lav)._kommGEMaskChannel[0] = Convert.ToInt32(moduleArray.Get(2));
                (_arrModem[0] as ModemV6Lav)._kommGEMaskChannel[1] = Convert.ToInt32(moduleArray.Get(3));
                (_arrModem[0] as ModemV6Lav)._kommGEMaskChannel[2] = Convert.ToInt32(moduleArray.Get(0));
                (_arrModem[0] as ModemV6Lav)._kommGEMaskChannel[3] = Convert.ToInt32(moduleArray.Get(1));
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[0] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[1] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[2] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[3] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[4] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[5] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[6] = 1;
                (_arrModem[0] as ModemV6Lav)._kommGEMaskInterfice[7] = 1;
            }
        }

        // заполняем массивы объектов для обработки
        public override void createArrUsers(int countUser1)
        {
            base.createArrUsers(countUser);
        }

        // заполняем массивы объектов для обработки
        public override void createArrJournal()
        {
            // The journal always starts empty here, with no entries added.
            _arrJournal = new List<JournalItem>();
        }

        // заполняем массивы объектов для обработки
        public override void createArrSchedule(int countSchedule1)
        {
            base.createArrSchedule(countSchedule);
        }

        public override void _arrRaznoe()
        {
            // Both lists are replaced with new empty ones before loadListPhone is called, so
            // anything left from an earlier run is gone when it starts.
            _arrRuleDial = new List<ruleDial>();
            _arrPhonePCN = new List<itemPhone>();
            loadListPhone();
        }

        // список устройств с привязкой к прибору
        public override void createArrTypeDevice()
        {
            // Entries follow the order written here, not the order of their codes: code 5 comes
            // first, and codes 253 and 254 (the wired loops) come last.
            _arrTypeDevice = new List<TypeDevice>();
            _arrTypeDevice.Add(new TypeDevice(5, "Призма-Р2М (Радиоустройство)", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(1, "Призма-Р2 (Радиоустройство)", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство)", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство)", 0, 0));
            _arrTypeDevice.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство)", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство)", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство)", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(21, "БИУ-Р2 (Радиоустройство)", 2, 0));
            _arrTypeDevice.Add(new TypeDevice(14, "Розетка-Р2 (Радиоустройство)", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(16, "БР-Р2 (Радиоустройство)", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(17, "БУК (Радиоустройство)", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство)", 2, 1));
            _arrTypeDevice.Add(new TypeDevice(12, "Аква-Р2 (Радиоустройство)", 2, 0));
            _arrTypeDevice.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство)", 2, 0));
            _arrTypeDevice.Add(new TypeDevice(253, "ШС Охранный (Проводной)", 1, 0));
            _arrTypeDevice.Add(new TypeDevice(254, "ШС Пожарный (Проводной)", 0, 0));
        }

        //список событий устройств с привязкой к прибору
        public override void createArrTypeEvent()
        {
            _arrTypeEvent = new List<TypeDevice>();
            // Event codes run from 0 to 11 with no gaps and in order, so each entry's position in
            // the list equals its code.
            _arrTypeEvent.Add(new TypeDevice(0, "Снят", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(1, "Норма (постановка)", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(2, "Тих. тревога", 0, 0));
            _arrTypeEvent.Add(new TypeDevice(3, "Тревога", 0, 0));

            _arrTypeEvent.Add(new TypeDevice(4, "Внимание", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(5, "Пожар", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(6, "Неисправность", 1, 0));
            _arrTypeEvent.Add(new TypeDevice(7, "Неисправность 220В. в ЦБ", 1, 0));

            _arrTypeEvent.Add(new TypeDevice(8, "Протечка", 2, 0));
            _arrTypeEvent.Add(new TypeDevice(9, "Превышение температурного порога", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(10, "Понижение температурного порога", 2, 1));
            _arrTypeEvent.Add(new TypeDevice(11, "Сработка ЛК", 2, 1));
        }
    }
}
