/*
 * Builds the byte command packets that the GL device exchanges and adds each one to the shared
 * write queue MetaDataProgramm.wp through AddPocketWrite. Most packets share one frame: byte 0
 * holds the total length, bytes 1 and 2 are 0xff and 0x3F, byte 5 holds the command code, optional
 * data follows, and the last byte holds Func.calcCheckSumm, which is always computed after every
 * other byte is set. Range reads are handed to jointPocketsRead, while device add/remove/reset,
 * clock and journal packets are built here field by field. The helpers at the end pick the
 * selected entry out of _arrNV and use it to report empty general-settings fields.
 */
using System;
using System.Collections.Generic;


namespace UsbPribors
{
    public partial class GL : PriborAuto  
    {
        /// <summary>
        /// Maps a screen or action name to the read packets it needs and queues them; an unknown
        /// name, "Journal" or "getLeftBorderJournal" queues nothing.
        /// </summary>
        public override void fillQueueReadEntity(string viewAction)
        {
            byte[] queryStringBytes;           
            int indexTempLeftEventJournal;
            byte[] indexBytes=null;
            switch (viewAction)
            {

                // Single read of the general settings: a standard read frame with command byte
                // 0xfd instead of a range.
                case "genParamm": queryStringBytes = createArrByteForPocketsRead();
                    queryStringBytes[5] = 0xfd; ; queryStringBytes[queryStringBytes.Length - 1] =Func.calcCheckSumm(queryStringBytes); MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;
                case "LineParamm": jointPocketsRead(193, 202); break;
                case "backupRR": jointPocketsRead(2000, 2063); break;
                case "KeyParamm": jointPocketsRead(65, 144); break;
                case "Device": jointPocketsRead(145, 184); break;
                case "KommGSMParamm1": jointPocketsRead(1, 54); break;
                    // Queues one packet per index from 28 to 54 inclusive, so 27 packets, each
                    // carrying its index in byte 5 and its own checksum.
                    case "KommGSMParamm2": 
                                for (int i = 28; i <= 54; i++)
                                {
                                    queryStringBytes = createArrByteForPocketsRead();
                                    queryStringBytes[5] = (byte)i;
                                    queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
                                }
                        break;

                case "NameZone": jointPocketsRead(1025, 1064); break;
                case "NameRazdel": jointPocketsRead(1065, 1104); break;
                case "NameKey": jointPocketsRead(1105, 1184); break;
                case "Schedule": jointPocketsRead(1185, 1230); break;
                case "nameSchedule": jointPocketsRead(1004, 1023); break;
                case "ScheduleDay": jointPocketsRead(1251, 1256); break;

                case "stateGenParamm": queryStringBytes = createArrByteForPocketsRead();
                    queryStringBytes[5] = 0xd1;
                    queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;
                case "stateLineParamm": jointPocketsRead(210, 214); break;
                case "stateKommGSMParamm":
                    // The packet range depends on the hardware version: a "more" result from
                    // compareVers against 49 and 50 selects 250–251, and any other result selects
                    // 231–232.
                    if (Func.compareVers(MetaDataProgramm.versHW1 ,MetaDataProgramm.versHW2,49,50) == "more")
                               jointPocketsRead(250, 251); 
                                else   
                                    jointPocketsRead(231, 232); 
                    break;
                case "stateLineRR": jointPocketsRead(218, 240); break;

                // The reset packet for the device being trained is queued before the 0x37 request,
                // so it reaches the queue first.
                case "trainingDevice": fillQueueWriteEntityResetDev(_waitNumberDevice); //сбрасываем процессоры устройств
                    queryStringBytes = createArrByteForPocketsRead();
                    queryStringBytes[5] = 0x37;
                    queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);                   
                    break;
                // Hand-built 7-byte frame with no data bytes; command 0x2F. The addKey and findKey
                // cases below differ only in the command byte (0x2D, 0x2e).
                case "clearBuffKey": queryStringBytes = new byte[7]; queryStringBytes[0] = 7; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x2F; queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;
                case "addKey": queryStringBytes = new byte[7]; queryStringBytes[0] = 7; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x2D; queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;
                case "findKey": queryStringBytes = new byte[7]; queryStringBytes[0] = 7; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x2e; queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;

                case "Journal": break;

                // Journal index request with a fixed index of 7000 written into bytes 6–9 by
                // BitConverter; on a little-endian machine that is 0x58, 0x1B, 0, 0.
                case "JournalIndex": indexTempLeftEventJournal = 7000; queryStringBytes = new byte[11]; queryStringBytes[0] = 11; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x15;
                    indexBytes = new byte[4]; indexBytes = BitConverter.GetBytes(indexTempLeftEventJournal); Array.Copy(indexBytes, 0, queryStringBytes, 6, indexBytes.Length);
                    queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes); MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;

                    // 8-byte frame with command 0x26 and a single data byte of 0.
                    case "LastPocketsJournal":   queryStringBytes = new byte[8]; queryStringBytes[0] = 8; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x26; queryStringBytes[6] = 0x00;  queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;

                case "getLeftBorderJournal":   break;

                case "getPassPanel": queryStringBytes = new byte[7]; queryStringBytes[0] = 7; queryStringBytes[1] = 0xff; queryStringBytes[2] = 0x3F; queryStringBytes[5] = 0x38; queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                    MetaDataProgramm.wp.AddPocketWrite(queryStringBytes); break;

            }
        }

        /// <summary>
        /// Queues an "add device" packet (command 0x37): byte 13 holds the device type, byte 15 the
        /// zone, and bytes 16–21 the device settings, except for BUIC, which instead gets the XT1
        /// hardware type in byte 14.
        /// </summary>
        public override void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            byte[] queryStringBytes = createArrByteForPocketsWrite();
            queryStringBytes[5] = 0x37;
            queryStringBytes[6] = 0;

            queryStringBytes[13] = (byte)(typeDevice);// '  типа устр-ва

            // For any type other than BUIC, the six settings bytes come from _settDev._settDev, or
            // are zeros when _settDev is null.
            if (typeDevice == (int)Func.TypeDevices.BUIC)
            {
                queryStringBytes[14] = (byte)(Func.TypeHW.XT1);
            }
            else Array.Copy(_settDev == null? new byte[6] : _settDev._settDev, 0, queryStringBytes, 16, 6);


            // Zones 253, 254 and 255 are sent as 0; any other zone is written as its low byte.
            switch (nummZone)

            {
                case 253:
                case 254:
                case 255: queryStringBytes[15] = (byte)0; break;
                default: queryStringBytes[15] = (byte)nummZone; break;
            }

            // Runs after the zone switch and overrides it: an RK device with any key fob other
            // than KS_459R always gets zone 0.
            if (typeDevice == (int)Func.TypeDevices.RK && typeBrelok != (int)Func.TypeBrelok.KS_459R) queryStringBytes[15] = 0;
            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
        }

        /// <summary>
        /// Queues a "remove device" packet: byte 8 holds mbdRemove, bytes 9–21 are set to 0xFF, and
        /// byte 9 then holds the zone number.
        /// </summary>
        public override void fillQueueWriteEntityDelDev(int nummZone)
        {           
            byte[] queryStringBytes = createArrByteForPocketsWrite();
            queryStringBytes[5] = 0x37;
            queryStringBytes[6] = 0;
            queryStringBytes[8] = (byte)Func.TypeMessagesBetweenDevices.mbdRemove;
            byte[] fillBytes = new byte[13];
            Func.fillArrayByte(fillBytes, 0xFF);
            // The 0xFF fill must come before the zone is written, because it covers byte 9 and
            // would erase the zone.
            Array.Copy(fillBytes, 0, queryStringBytes, 9, fillBytes.Length);
            queryStringBytes[9] = (byte)(nummZone);
            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);            
        }
        
        /// <summary>
        /// Queues a "reset device" packet (command 0x37, mbdReset in byte 8) with the device number
        /// in byte 21.
        /// </summary>
        public override void fillQueueWriteEntityResetDev(int waitNumberDevicee)
        {           
            byte[] queryStringBytes = createArrByteForPocketsWrite();
            queryStringBytes[5] = 0x37;
            queryStringBytes[6] = 0;
            queryStringBytes[8] = (byte)Func.TypeMessagesBetweenDevices.mbdReset;

            // Byte 21 takes the _waitNumberDevice field, not the waitNumberDevicee argument.
            queryStringBytes[21] = (byte)_waitNumberDevice;

            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);

            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);           
        }            
       
        
        /// <summary>
        /// пакет запись установок времени
        /// </summary>
        public override void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day, int mount, int year, DayOfWeek dow)
        {
            // Fixed 14-byte frame, command 0x11: seconds, minutes, hours, day, month and a
            // two-digit year. The year is the 3rd–4th characters of its decimal text, e.g. 1234
            // gives 34; a year with fewer than four digits makes Substring throw.
            byte[] queryStringBytes = new byte[14] { 14, 0xff, 0x3F, 0, 0, 0x11, (byte)sec, (byte)min, (byte)hour, (byte)day, (byte)mount, (byte)Convert.ToInt32(year.ToString().Substring(2, 2)), 0x07, 0 };
            // Renumbers the week to start on Monday: Sunday (0 in DayOfWeek) becomes 7, and
            // Monday–Saturday keep 1–6. This replaces the placeholder 0x07 in byte 12.
            if (dow == DayOfWeek.Sunday)
                queryStringBytes[12] = 7; else queryStringBytes[12] = (byte)(int)(dow);
            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
        }

        /// <summary>
        /// пакет чтение установок времени
        /// </summary>
        public override void fillQueueReadEntityDateTime()
        {
            // Clock read request: command 0x34 with no data bytes.
            byte[] queryStringBytes = new byte[7] { 7, 0xff, 0x3F, 0, 0, 0x34, 0x00 };
            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
        }


        /// <summary>
        /// Queues one journal read per index from the left to the right bound inclusive, so 10..12
        /// gives three packets and a left bound above the right one gives none.
        /// </summary>
        public override void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {
            byte[] queryStringBytes;

            for (int i = indexTempLeftEventJournal; i <= indexRightEventJournal; i++)
            {
                // A new array is built on every pass, so each queued packet holds its own index
                // and checksum.
                queryStringBytes = new byte[11] { 11, 0xff, 0x3F, 0, 0, 0x15, 0, 0, 0, 0, 0 };
                byte[] indexBytes = new byte[4];
                indexBytes = BitConverter.GetBytes(i);
                Array.Copy(indexBytes, 0, queryStringBytes, 6, indexBytes.Length);
                queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
                MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
            }
        }

        /// <summary>
        /// пакет чтение индекса последней ячейки журнала
        /// </summary>
        public override void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            // Same 0x15 frame as the journal read, but queued once for a single index.
            byte[] queryStringBytes = new byte[11] { 11, 0xff, 0x3F, 0, 0, 0x15, 0, 0, 0, 0, 0 };//в 0x15 установка _indexESJournal равной номер последнего события из искомых
            byte[] indexBytes = new byte[4];
            indexBytes = BitConverter.GetBytes(indexNextEventJournal);
            Array.Copy(indexBytes, 0, queryStringBytes, 6, indexBytes.Length);
            queryStringBytes[queryStringBytes.Length - 1] = Func.calcCheckSumm(queryStringBytes);
            MetaDataProgramm.wp.AddPocketWrite(queryStringBytes);
        }

        /// <summary>
        /// Узнаем текстовый параметр
        /// </summary>
        public override string getTextParamm()
        {
            // Returns the name of the first entry in _arrNV whose value equals its select, or ""
            // when none matches or _arrNV is empty.
            string result = "";
            foreach (NV nv in _arrNV)
            {
                if (nv.value == nv.select)
                {
                    result = nv.name;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Like getTextParamm but returns the matching value. The result is 0 both when nothing
        /// matches and when the matching value is itself 0.
        /// </summary>
        public override int getValueParamm()
        {
            int result = 0;
            foreach (NV nv in _arrNV)
            {
                if (nv.value == nv.select)
                {
                    result = nv.value;
                    break;
                }
            }
            return result;
        }

        public override List<NV> listEvents()
        {
            // Builds a new list on each call: event codes 1–20 and 26–28, 23 entries in total,
            // each with its display name.
            List<NV> result = new List<NV>{ 
                NVFabric.CreateInt("Постановка на охрану",1,0),
                NVFabric.CreateInt("Снятие с охраны",2,0),
                NVFabric.CreateInt("Тревога",3,0),
                NVFabric.CreateInt("Тревога (тревожная кнопка)",4,0),
                NVFabric.CreateInt("Восстановление радиоустройства из тревоги",5,0),
                NVFabric.CreateInt("Неисправность радиоустройства",6,0),
                NVFabric.CreateInt("Восстановление радиоустройства из неисправности",7,0),
                NVFabric.CreateInt("Начало конфигурирования радиоустройства",8,1),
                NVFabric.CreateInt("Внимание",9,0),
                NVFabric.CreateInt("Пожар",10,0),
                NVFabric.CreateInt("Неисправность ЦБ",11,0),
                NVFabric.CreateInt("ЦБ норма",12,0),
                NVFabric.CreateInt("Включение выхода ПЦН по команде",13,0),
                NVFabric.CreateInt("Выключение выхода ПЦН по команде",14,0),
                NVFabric.CreateInt("Старт прибора",15,1),
                NVFabric.CreateInt("Критическое значение параметра (радиоустройства)",16,1),
                NVFabric.CreateInt("Параметр норма",17,1),
                NVFabric.CreateInt("Сработка ЛК",18,1),
                NVFabric.CreateInt("Норма ЛК",19,1),
                NVFabric.CreateInt("Проход",20,1),

                NVFabric.CreateInt("Критическое значение температуры (датчик коммуникатора)",26,0),
                NVFabric.CreateInt("Пропадание GSM сигнала",27,0),
                NVFabric.CreateInt("Низкий баланс SIM-карты",28,0)};
            return result;
        }
        /// <summary>
        /// For each general-settings field in _arrFieldGen, calls controlField and then
        /// getTextParamm; an empty text result adds an errorParamm for that field.
        /// </summary>
        public override List<errorParamm> getErrorControlField()
        {
            List<errorParamm> result = new List<errorParamm>() { };
            foreach (arrFieldObj objError in _arrFieldGen)
            {
                controlField(0, (int)MetaDataProgramm.TypeParammAdress.pGeneral, "DGVGenParamm", objError._nameField);
                if (getTextParamm() == "")
                {
                    // The error's first argument is the current list size, so errors are numbered
                    // 0, 1, 2… in the order they are found.
                    result.Add(new errorParamm(result.Count,"DGVGenParamm",objError._name,  objError._nameField));
                }
            }
            return result;
        }
    }
}
