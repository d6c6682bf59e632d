/*
 * Holds the base behaviour of a device class. It builds a table of the radio devices allowed for
 * each event key, and a one-entry menu whose state follows the global connection flag. It also
 * builds the list of write channels chosen by the global action. It packs and unpacks a 4-byte
 * service block, and a GSM communication block at fixed offsets of a byte buffer, and maps device
 * type codes to and from the database. Database helpers query ПРИБОР and ОБЪЕКТ through
 * Func.SelectDb to find a device by serial number, the next free device number and the workplace
 * code. Many queue and parsing methods are empty virtual hooks here, and createButtons must run
 * before enabledButtonMenu, which searches the list it fills.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using writeLogFileDll;
using dllWorkPort;
using dllWorkHDD;

namespace UsbPribors
{
    public partial class Pribor
    {
        /// <summary>
        /// структура добавляемых устройств
        /// </summary>
        public virtual void createStructuteRefDevEvent()
        {
            // Rebuilds the table from scratch on each call, so repeated calls do not accumulate
            // entries. Each RefDevEvent pairs a numeric key with TypeDevice entries; the keys used
            // are 0 to 6 and 8 to 11, with no entry for 7.
            _arrStructireRefDevEvent = new List<RefDevEvent>();
            List<TypeDevice> sostRelayRepiters = new List<TypeDevice>();

            // реле решает
            sostRelayRepiters.Add(new TypeDevice(1, "Призма-Р2 (Радиоустройство) (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство) (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство) (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(5, "Призма-Р2 (Радиоустройство)М (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство) (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство) (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство) (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(12, "Аква-Р2 (Радиоустройство) (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство) (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство) (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(21, "БИУ-Р2 (Радиоустройство) (Радиоустройство)", 2, 0));

            // Key 0 gets eleven entries; each TypeDevice takes a device code, a display name and
            // two small numbers passed exactly as written.
            _arrStructireRefDevEvent.Add(new RefDevEvent(0, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // ретранслятор решает
            sostRelayRepiters.Add(new TypeDevice(1, "Призма-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(5, "Призма-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(12, "Аква-Р2 (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(14, "Розетка-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(16, "БР-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(21, "БИУ-Р2 (Радиоустройство)", 2, 0));

            // Key 1 lists thirteen codes, adding 14 and 16 to the codes of key 0, with shorter
            // display names.
            _arrStructireRefDevEvent.Add(new RefDevEvent(1, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // обобщение реле, репитеров, датчиков в дочерние ЕвроСторож
            sostRelayRepiters.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство)", 2, 1));

            // Keys 2 and 3 receive lists with the same four codes 6, 7, 8 and 15.
            _arrStructireRefDevEvent.Add(new RefDevEvent(2, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // обобщение реле, репитеров, датчиков в дочерние ЕвроСторож
            sostRelayRepiters.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство)", 2, 1));

            _arrStructireRefDevEvent.Add(new RefDevEvent(3, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство)", 0, 0));

            // Keys 4 and 5 both hold only codes 2 and 4.
            _arrStructireRefDevEvent.Add(new RefDevEvent(4, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство)", 0, 0));

            _arrStructireRefDevEvent.Add(new RefDevEvent(5, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // все как реле
            sostRelayRepiters.Add(new TypeDevice(1, "Призма-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(2, "ДИП-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(4, "ИПР-Р2 (Радиоустройство)", 0, 0));
            sostRelayRepiters.Add(new TypeDevice(5, "Призма-Р2 (Радиоустройство)М", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(6, "Рапид-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(7, "Полюс-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(8, "Сонар-Р2 (Радиоустройство)", 1, 0));
            sostRelayRepiters.Add(new TypeDevice(12, "Аква-Р2 (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство)", 2, 0));
            sostRelayRepiters.Add(new TypeDevice(14, "Розетка-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(15, "Замок-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(16, "БР-Р2 (Радиоустройство)", 2, 1));
            sostRelayRepiters.Add(new TypeDevice(21, "БИУ-Р2 (Радиоустройство)", 2, 0));

            // Key 6 lists the same thirteen codes as key 1; only the name for code 5 differs,
            // ending in М.
            _arrStructireRefDevEvent.Add(new RefDevEvent(6, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(12, "Аква-Р2 (Радиоустройство)", 2, 0));

            // Keys 8 to 11 each hold a single device: code 12 for key 8, code 13 for keys 9 and
            // 10, and code 16 for key 11.
            _arrStructireRefDevEvent.Add(new RefDevEvent(8, sostRelayRepiters));

            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство)", 2, 0));

            _arrStructireRefDevEvent.Add(new RefDevEvent(9, sostRelayRepiters));


            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(13, "Термо-Р2 (Радиоустройство)", 2, 0));

            _arrStructireRefDevEvent.Add(new RefDevEvent(10, sostRelayRepiters));


            sostRelayRepiters = new List<TypeDevice>();
            // датчики
            sostRelayRepiters.Add(new TypeDevice(16, "БР-Р2 (Радиоустройство)", 2, 1));

            _arrStructireRefDevEvent.Add(new RefDevEvent(11, sostRelayRepiters));
        }


        /// <summary>
        /// общий список включаемых параметров программатора (просто по списку)
        /// </summary>
        /// <returns></returns>
        public virtual List<NV> createListPartArray()
        {
            // Returns a new empty list on every call, so this class contributes no programmer
            // parameters.
            List<NV> partSetting = new List<NV>();
            return partSetting;
        }



        // меню прибора
        public virtual void createButtons()
        {
            // Replaces any earlier menu list. enabledButtonMenu looks up the label added here by
            // its tag, so this method must run first.
            _arrButtons = new List<LinkLabel>();
            // меню не имеет подменю  / для класса Pribor_24-25 меню имеет подменю
            LinkLabel menuPribor;
            //меню Редактировать прибор
            menuPribor = new LinkLabel();
            menuPribor.Text = "";
            // The first tag part "pr" is the key enabledButtonMenu searches for; the second part
            // starts empty and is later set to a style name.
            menuPribor.Tag = new NN("pr", "");
            menuPribor.Height = 25;
            _arrButtons.Add(menuPribor);
        }

        /// <summary>
        /// наименование картинок на менюшках
        /// </summary>
        public virtual void nameImageToButton()
        {
            // Does nothing in this class; as a virtual method it leaves image naming to a derived
            // class.
            ;
        }

        /// <summary>
        /// активация/деактивация доступных меню
        /// </summary>
        public virtual List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {
            LinkLabel menuPribor;
            // Relies on createButtons having filled _arrButtons with the label tagged "pr"; the
            // lookup compares each tag's string form with that key.
            menuPribor = _arrButtons.Find(b => b.Tag.ToString() == "pr");
            // The enabled state follows only the global MetaDataProgramm.isConnect flag;
            // AutoUpdate, pocketNull and queueCount are not read in this method.
            if (MetaDataProgramm.isConnect)
            {
                menuPribor.Enabled = true;                         // если код прибора пришел доступны любые действия с прибором (кроме прибора с который не было работы)
            }
            else
            {
                menuPribor.Enabled = false;                         // если код прибора может быть или не пришел неизвестно доступны любые кроме действий с настройкой прибора и журнала
            }

            // The second tag part picks the style. It is "priborButtonCurr" when the current form
            // is FormPribor, whatever the connection state. Otherwise it is "priborButton" for an
            // enabled label and "priborButtonBlock" for a disabled one.
            if (nameForm != "FormPribor")
            {
                if (menuPribor.Enabled == true)
                    ((NN)menuPribor.Tag).name2 = "priborButton";
                else
                    ((NN)menuPribor.Tag).name2 = "priborButtonBlock";
            }
            else
            {
                ((NN)menuPribor.Tag).name2 = "priborButtonCurr";
            }

            // Returns a new empty list every time; the visible effect of this method is the change
            // to the label's Enabled flag and tag.
            return new List<LinkLabel>();
        }

        /// <summary>
        /// какие записываются данные из внешних источников
        /// </summary>
        public virtual void createListKanalsWrite()
        {
            // Channel values: USB is 0, remote creation is 1 and remote editing is 2, each created
            // with 0 as the last argument.
            _listKanals = new List<NV>();
            _listKanals.Add(NVFabric.CreateInt("USB", 0, 0));
            // Action "" offers both remote channels, "add" only creation, and "edit" only editing;
            // any other action leaves USB as the single channel.
            if (MetaDataProgramm.action == "")
            {
                _listKanals.Add(NVFabric.CreateInt("Удаленно создать новый прибор", 1, 0));
                _listKanals.Add(NVFabric.CreateInt("Удаленно редактировать прибор", 2, 0));
            }
            else if (MetaDataProgramm.action == "add")
            {
                _listKanals.Add(NVFabric.CreateInt("Удаленно создать новый прибор", 1, 0));
            }
            else if (MetaDataProgramm.action == "edit")
            {
                _listKanals.Add(NVFabric.CreateInt("Удаленно редактировать прибор", 2, 0));
            }
        }

        /// <summary>
        /// первоначальное общение с прибором или общение при входе в программу и устройство уже было подключено
        /// </summary>
        public virtual void connectPock()
        {
            // Returns at once; the base class performs no initial exchange with the device.
            return;
        }

        /// <summary> встроенная функция типа тревоги по её атрибуту
        /// </summary>
        public virtual int getTypeKeyTrevoga(int attr)
        {
            // The default of 1 is returned for any attribute not listed below; for example, 0 or 5
            // both give 1.
            int returnedType = 1;
            // Attributes 1 to 4 and 126 map to themselves. 1002 maps to 2 and 1126 to 126, so
            // those two values above 1000 fold onto basic types.
            switch (attr)
            {
                case 1:
                    returnedType = 1;
                    break;
                case 2:
                    returnedType = 2;
                    break;
                case 3:
                    returnedType = 3;
                    break;
                case 4:
                    returnedType = 4;
                    break;
                case 126:
                    returnedType = 126;  // не прописаны пользователем
                    break;
                case 1002:
                    returnedType = 2; // клонирование ключей идр
                    break;
                case 1126:
                    returnedType = 126; // не прописаны пользователем
                    break;
            }
            return returnedType;
        }


        /// <summary> заполнение очереди перед записью
        /// </summary>
        /// <param name="action">что делать</param>
        /// <param name="pocketNull">структура кодов</param>
        /// <param name="dataSettings">массив записи в прибор</param>
        /// <param name="listPart">список записы
        /// </param>
        public virtual void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
        {
            // This method and the queue-filling methods that follow, up to
            // fillQueueReadEntityLeftBorderJournal, have empty bodies in this class, so calling
            // them on a plain Pribor queues nothing.
            ;
        }


        /// <summary> заполнение очереди перед записью (без всяких привязок к прошивкам прибора, полный bypbcg в псевдоструктуру)
        /// </summary>
        public virtual void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            ;
        }

        /// <summary> заполнение очереди перед чтением (без всяких привязок к прошивкам прибора, полный bypbcg)
        /// </summary>
        public virtual void fillQueueReadEntity(string viewAction)
        {
            ;
        }

        /// <summary>
        /// очередь на добавление устройства прибором
        /// </summary>
        public virtual void fillQueueWriteEntityAddDev(int typeDevice, int nummZone, int typeBrelok)
        {
            ;
        }

        /// <summary>
        /// очередь на удаление устройства прибором
        /// </summary>
        public virtual void fillQueueWriteEntityDelDev(int nummZone)
        {
            ;
        }

        /// <summary>
        /// очередь на обнуление всех устройства прибором
        /// </summary>
        public virtual void fillQueueWriteEntityResetDev(int waitNumberDevice)
        {
            ;
        }

        /// <summary> очередь на запись времени
        /// </summary>
        public virtual void fillQueueWriteEntityWriteDateTime(int sec, int min, int hour, int day /* число месяца*/, int mount, int year /* +2000 и обрезвется */, DayOfWeek dow)
        {
            ;
        }

        /// <summary> очередь на чтение времени
        /// </summary>
        public virtual void fillQueueReadEntityDateTime()
        {
            ;
        }

        /// <summary> очередь на чтение журнала
        /// </summary>
        public virtual void fillQueueReadEntityJournal(int indexTempLeftEventJournal, int indexRightEventJournal)
        {
            ;
        }

        /// <summary> очередь на чтение граници журнала (только 24/25 но может в дальнейшем понадобитьсЯ)
        /// </summary>
        public virtual void fillQueueReadEntityLeftBorderJournal(int indexNextEventJournal)
        {
            ;
        }


        /// <summary>
        /// ошибочные места при записи
        /// </summary>

        public virtual List<errorParamm> getErrorControlField()
        {
            // A new empty list means this class reports no field errors.
            return new List<errorParamm>();
        }



        /// <summary>
        /// ошибочные места при добавлении датчиков
        /// </summary>

        public virtual void controlFieldDevice(int type, string namePar, int idDev)
        {
            // Returns without checking anything in this class.
            return;
        }

        public virtual void arrPriborInByteRR(byte[] b, RR rr)
        {
            // Empty in this class: the byte array and the RR argument are ignored.
            ;
        }

        /// <summary>
        /// перевод из полей в массив байт сервисных
        /// </summary>
        public virtual byte[] arrByteInPriborRaldador()
        {
            // Layout: byte 0 is _configState, byte 1 is _configCode, and bytes 2 and 3 are the two
            // low bytes of _permitCode.
            byte[] service = new byte[4]; // 1 байт состояние конфигурации, 2 байт конфигурация границ, 3-4 байты идентификатор прогаммного модуля
            DataView dvProg = Func.SelectDb(DBConnectionManager.connIntegr, "select AutoSyn from PCNDB"); ;

            // Bit 0 of AutoSyn in the first PCNDB row sets _syn to true. With no row, _syn becomes
            // false. When the row exists but bit 0 is clear, _syn keeps its previous value.
            if (dvProg != null && dvProg.Count != 0)
            {
                // The unboxing cast succeeds only if the column value is stored as a byte; any
                // other boxed type throws InvalidCastException.
                byte kontrAfterFail = (byte)dvProg[0][0];

                if ((kontrAfterFail & 1) > 0)
                {
                    _syn = true;
                }
            }
            else
                _syn = false;

            service[0] = (byte)_configState;
            service[1] = (byte)_configCode;

            byte[] bb = new byte[4];
            byte[] bp = new byte[2];

            // GetBytes follows the machine's byte order. On little-endian hardware the low byte
            // comes first, so permit code 0x0304 puts 04 03 into bytes 2 and 3.
            bb = BitConverter.GetBytes(_permitCode);
            Array.Copy(bb, 0, bp, 0, 2);
            service[2] = bp[0];
            service[3] = bp[1];
            // Reads the four service bytes back as one integer. With state 1, code 2 and permit
            // 0x0304 on little-endian hardware, bytes 01 02 04 03 give 0x03040201, which
            // IdProgToParse splits apart again.
            _idProg = BitConverter.ToInt32(service, 0);

            writeLogFile.write("_configState - " + _configState, true);
            writeLogFile.write("_configCode - " + _configCode, true);
            writeLogFile.write("_idProg - " + _idProg, true);
            return service;
        }

        /// <summary> перевод из полей в массив байт коммуникационной части (из массива байт прибора в поля)
        /// </summary>
        public virtual void arrPriborInByteKommGall(byte[] b)
        {
            // Reads from fixed offsets of b into the first modem, which must be a ModemGSM or the
            // cast throws. Offsets: identifier 4 to 7, single settings 48 to 54, zone bytes 55 to
            // 59 and 108 to 112, balance numbers 60 to 69 and 91 to 100, and other values at 90
            // and 101 to 107. b must hold at least 113 bytes.
            Array.Copy(b, 4, ((ModemGSM)(_arrModem[0]))._identif, 0, 4);
            ((ModemGSM)(_arrModem[0]))._dialNummGTS = b[48];
            ((ModemGSM)(_arrModem[0]))._WaitAnswer = b[49];
            ((ModemGSM)(_arrModem[0]))._countSIM = b[50];
            ((ModemGSM)(_arrModem[0]))._TimeSwitchSIM = b[51];
            ((ModemGSM)(_arrModem[0]))._QueryPass = b[52];
            ((ModemGSM)(_arrModem[0]))._Mikr = b[53];
            ((ModemGSM)(_arrModem[0]))._ZaprosGTS = b[54];

            // номера зон
            byte[] bb = new byte[5];
            // Each zone array is a separate new 5-byte copy, so later changes to b do not alter
            // the modem's arrays.
            Array.Copy(b, 55, bb, 0, bb.Length);
            ((ModemGSM)(_arrModem[0]))._ZoneDisableGTS = bb;

            bb = new byte[5];
            Array.Copy(b, 108, bb, 0, bb.Length);
            ((ModemGSM)(_arrModem[0]))._ZoneRemoutControl = bb;

            string strExtraSimvol = "";
            bb = new byte[10];
            Array.Copy(b, 60, bb, 0, bb.Length);
            // A first byte of 0xFF marks the number as unset; _NummBalans1 then keeps whatever
            // value it already had.
            if (bb[0] != 0xFF)
            {
                strExtraSimvol = Func.cropExtraSimbol(Func.AsciiArrayToString(bb));
                string strg = "";

                if (strExtraSimvol.Length != 0)
                {
                    // Characters are taken up to the first 'я'. For "0100яяя" the result is
                    // "0100"; text that is empty or starts with 'я' yields an empty string, which
                    // is stored as "AUTO".
                    if (strExtraSimvol[0] != 'я')
                    {
                        foreach (Char simv in strExtraSimvol)
                        {
                            if (simv == 'я')
                            {
                                break;
                            }
                            strg += simv.ToString();
                        }
                    }
                }
                ((ModemGSM)(_arrModem[0]))._NummBalans1 = (strg == "") ? "AUTO" : strg;
            }


            // Reuses the 10-byte buffer for the second number at offset 91, with the same 0xFF and
            // 'я' rules and the same "AUTO" fallback.
            Array.Copy(b, 91, bb, 0, bb.Length);
            if (bb[0] != 0xFF)
            {
                strExtraSimvol = Func.cropExtraSimbol(Func.AsciiArrayToString(bb));
                string strg = "";
                if (strExtraSimvol.Length != 0)
                {
                    if (strExtraSimvol[0] != 'я')
                    {
                        foreach (Char simv in strExtraSimvol)
                        {
                            if (simv == 'я')
                            {
                                break;
                            }
                            strg += simv.ToString();
                        }
                    }
                }

                ((ModemGSM)(_arrModem[0]))._NummBalans2 = (strg == "") ? "AUTO" : strg;
            }

            ((ModemGSM)(_arrModem[0]))._LastLimitBalans1 = b[106];
            ((ModemGSM)(_arrModem[0]))._LastLimitBalans2 = b[107];

            ((ModemGSM)(_arrModem[0]))._TopTemperature1 = Func.convertByteInTemperature(b[103]);
            ((ModemGSM)(_arrModem[0]))._TopTemperature2 = Func.convertByteInTemperature(b[105]);
            ((ModemGSM)(_arrModem[0]))._BottomTemperature1 = Func.convertByteInTemperature(b[102]);
            ((ModemGSM)(_arrModem[0]))._BottomTemperature2 = Func.convertByteInTemperature(b[104]);
            ((ModemGSM)(_arrModem[0]))._KontrAfterFailure = b[90];
            ((ModemGSM)(_arrModem[0]))._TimeToLive = b[101];
        }

        /// <summary> перевод из полей в массив байт коммуникационной части (из массива байт в поля)
        /// </summary>
        public virtual byte[] arrByteInPriborKommGall(Modem modem)
        {
            // Builds a fresh 1024-byte buffer using the offsets that arrPriborInByteKommGall
            // reads. Bytes not written below, including the identifier area 4 to 7, stay zero.
            byte[] b = new byte[1024];

            b[48] = (byte)((ModemGSM)modem)._dialNummGTS;
            b[49] = (byte)((ModemGSM)modem)._WaitAnswer;
            b[50] = (byte)((ModemGSM)modem)._countSIM;
            b[51] = (byte)((ModemGSM)modem)._TimeSwitchSIM;
            b[52] = (byte)((ModemGSM)modem)._QueryPass;
            b[53] = (byte)((ModemGSM)modem)._Mikr;
            b[54] = (byte)((ModemGSM)modem)._ZaprosGTS;

            // The zone arrays are copied at their actual lengths; arrays of 5 bytes fill offsets
            // 55 to 59 and 108 to 112.
            Array.Copy(((ModemGSM)modem)._ZoneDisableGTS, 0, b, 55, ((ModemGSM)modem)._ZoneDisableGTS.Length);
            Array.Copy(((ModemGSM)modem)._ZoneRemoutControl, 0, b, 108, ((ModemGSM)modem)._ZoneRemoutControl.Length);

            // "AUTO" is turned back into an empty string on the passed modem itself, so after this
            // call the modem no longer holds "AUTO".
            if (((ModemGSM)modem)._NummBalans1 == "AUTO")
            {
                ((ModemGSM)modem)._NummBalans1 = "";
            }
            if (((ModemGSM)modem)._NummBalans2 == "AUTO")
            {
                ((ModemGSM)modem)._NummBalans2 = "";
            }

            byte[] bb = Func.ToAsciiArray(((ModemGSM)modem)._NummBalans1);
            // Resize pads a short number with zero bytes or cuts a long one, so exactly 10 bytes
            // are written. A 5-character number becomes five character bytes followed by five
            // zeros.
            Array.Resize(ref bb, 10);
            // Only a non-empty number is copied to offset 60. For an empty one that area stays
            // zero and byte 0 of the buffer is set to 0xFF.
            if (((ModemGSM)modem)._NummBalans1 != "")
            {
                bb.CopyTo(b, 60);
            }
            else
            {
                b[0] = 0xFF;
            }

            byte[] aa = Func.ToAsciiArray(((ModemGSM)modem)._NummBalans2);
            Array.Resize(ref aa, 10);
            // The second number goes to offset 91 under the same rules.
            if (((ModemGSM)modem)._NummBalans2 != "")
            {
                aa.CopyTo(b, 91); // номер баланса string массив байт можно взять отдельно
            }
            else
            {
                b[0] = 0xFF;
            }

            b[106] = (byte)((ModemGSM)modem)._LastLimitBalans1;
            b[107] = (byte)((ModemGSM)modem)._LastLimitBalans2;

            // The temperatures go back to offsets 102 to 105, where they are read from, converted
            // by Func.convertTemperatureInByte.
            b[103] = Func.convertTemperatureInByte(((ModemGSM)modem)._TopTemperature1);
            b[105] = Func.convertTemperatureInByte(((ModemGSM)modem)._TopTemperature2);
            b[102] = Func.convertTemperatureInByte(((ModemGSM)modem)._BottomTemperature1);
            b[104] = Func.convertTemperatureInByte(((ModemGSM)modem)._BottomTemperature2);
            b[90] = (byte)((ModemGSM)modem)._KontrAfterFailure;
            b[101] = (byte)((ModemGSM)modem)._TimeToLive;


            return b;
        }


        /// <summary> конвертация в поля Id программного модуля
        /// </summary>
        public virtual void IdProgToParse()                             // IdProg - ключ прошивки
        {
            // Reverses the packing in arrByteInPriborRaldador. Byte 0 goes to _configState and
            // byte 1 to _configCode. Bytes 2 and 3 become the low half of a new int for
            // _permitCode, whose upper two bytes are zero. On little-endian hardware, 0x03040201
            // gives state 1, code 2 and permit 0x0304.
            byte[] bb = BitConverter.GetBytes(_idProg);
            _configState = bb[0];
            _configCode = bb[1];

            byte[] b = new byte[4];
            b[0] = bb[2];
            b[1] = bb[3];
            _permitCode = BitConverter.ToInt32(b, 0);
        }


        /// <summary>
        /// получения нового кода прибора в ДБ
        /// </summary>
        public virtual int getNewIdPriborDB()
        {
            // Returns the largest КОД_ПРИБОРА among rows not marked deleted, or 1 when the maximum
            // comes back NULL because no such row exists.
            int newId = 1;
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "Select Max(КОД_ПРИБОРА) from ПРИБОР where УДАЛЕН = false");
            // Expects the aggregate query to return a view with one row; only a NULL maximum is
            // handled separately.
            if (dv[0][0] != System.DBNull.Value)
            {
                newId = Convert.ToInt32(dv[0][0]);
            }

            return newId;
        }

        //**************************   для работы с ДБ ********************
        public  virtual int getTypePribor()
        {
            // Stores the database code string for the global device type in typePriborDB and
            // returns it as an int.
            switch (MetaDataProgramm.wp._typePribor)
            {
                case enumTypePribor._TEZ_s24_v3: // повелитель
                case enumTypePribor._TEZ_s24_v3_alternat:
                    // For the two 24-series types the code follows the zone count: 3, 5, 8 and 12
                    // zones give "24", "25", "26" and "27". A count of 4, or any other count,
                    // leaves typePriborDB unchanged.
                    switch (_countZone)
                    {
                        case 4: break;
                        case 3: typePriborDB = "24"; break;
                        case 5: typePriborDB = "25"; break;
                        case 8: typePriborDB = "26"; break;
                        case 12: typePriborDB = "27"; break;
                    }
                    break;
                case enumTypePribor._TEZ_sGSM_v1: // gsm
                    typePriborDB = "28";
                    break;
                case enumTypePribor._TEZ_s24_v1_GSM: // повелитель GSM
                    typePriborDB = "29";
                    break;
                case enumTypePribor._TEZ_s24_v4_m: // повелитель-М
                    typePriborDB = "30";
                    break;
                default: // error
                    typePriborDB = "0";
                    break;
            }

            // Convert.ToInt32 turns a null string into 0, so an unset typePriborDB yields 0, the
            // same value as the default branch.
            return Convert.ToInt32(typePriborDB);
        }

        public virtual void getStringTypePribor()
        {
            // Inverse of getTypePribor. Codes "24" to "27" restore the 24-series type with zone
            // counts 3, 5, 8 and 12. Codes "28" to "30" set only the type and leave _countZone as
            // it was. Any other code sets _null.
            switch (this.typePriborDB)
            {
                case "24": // 3
                    // A _modeDBPribor of 2 or 3 selects the alternate variant; for example, code
                    // "26" with mode 2 gives _TEZ_s24_v3_alternat and 8 zones.
                    if (this._modeDBPribor == 3 || this._modeDBPribor == 2)
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3_alternat;
                    else
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3;
                    this._countZone = 3;
                    break;
                case "25": // 5
                    if (this._modeDBPribor == 3 || this._modeDBPribor == 2)
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3_alternat;
                    else
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3;
                    this._countZone = 5;
                    break;
                case "26": // 8
                    if (this._modeDBPribor == 3 || this._modeDBPribor == 2)
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3_alternat;
                    else
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3;
                    this._countZone = 8;
                    break;
                case "27": // 12
                    if (this._modeDBPribor == 3 || this._modeDBPribor == 2)
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3_alternat;
                    else
                        MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v3;
                    this._countZone = 12;
                    break;
                case "28":
                    MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_sGSM_v1;
                    break;
                case "29":
                    MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v1_GSM;
                    break;
                case "30":
                    MetaDataProgramm.wp._typePribor = enumTypePribor._TEZ_s24_v4_m;
                    break;
                default:
                    MetaDataProgramm.wp._typePribor = enumTypePribor._null;
                    break;
            }
        }

        public virtual int isPriborDB(string identifPribor)
        {
            //определять приборы на объекте
            int idRequestPribor = -1;
            // Called for its side effect of refreshing typePriborDB; the returned code is
            // discarded.
            getTypePribor();
            // Single quotes in the serial number are doubled, and a null number is searched as an
            // empty string; only rows not marked deleted can match.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_ПРИБОРА from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + (identifPribor ?? "").Replace("'", "''") + "' and УДАЛЕН = false");
            if (dv != null && dv.Count != 0)
            {
                // When several rows match, the КОД_ПРИБОРА of the first returned row is used; when
                // none match, -1 is returned.
                idRequestPribor = Convert.ToInt32(dv[0][0]);
            }
            return idRequestPribor;
        }

        /// <summary>
        /// первый свободный номер прибора в ДБ
        /// </summary>
        public virtual int getMinFreeNummPriborDB()
        {
            int freeNumm = -1;

            // Selects the distinct numbers of non-deleted devices with КОД_ТП below 100 in
            // ascending order, so position i holds number i + 1 as long as there is no gap.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select distinct НОМЕР_ПРИБОРА from ПРИБОР where УДАЛЕН = false and КОД_ТП < 100 ORDER BY НОМЕР_ПРИБОРА"); ;
            if (dv != null && dv.Count != 0)
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    // The first position where this fails gives the gap; for numbers 1, 2, 4 the
                    // check fails at i = 2 and returns 3.
                    if (i + 1 != Convert.ToInt32(dv[i]["НОМЕР_ПРИБОРА"]))
                    {
                        freeNumm = i + 1;
                        break;
                    }
                }
            }

            // With no gap, the number after the maximum is used, so 1, 2, 3 gives 4; with no rows
            // or a NULL maximum the result is 1.
            if (freeNumm == -1)
            {
                DataView dvNumm = Func.SelectDb(DBConnectionManager.connIntegr, "select Max(НОМЕР_ПРИБОРА) from ПРИБОР where УДАЛЕН = false and КОД_ТП < 100"); ;
                if (dvNumm != null && dvNumm.Count != 0 && dvNumm[0][0] != System.DBNull.Value)
                {
                    freeNumm = Convert.ToInt32(dvNumm[0][0]) + 1;
                }
                else
                {
                    freeNumm = 1;
                }
            }

            return freeNumm;
        }

        /// <summary>
        /// код рабочего места в ДБ
        /// </summary>
        public virtual int getKodRmDB()
        {
            int kodRm = 0;
            // Returns the КОД_РМ of the object whose code is _nummObj, which is concatenated into
            // the query text, or 0 when no row is found.
            DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_РМ from ОБЪЕКТ where КОД_ОБЪЕКТА = " + _nummObj);
            if (dv != null && dv.Count != 0)
            {
                kodRm = Convert.ToInt32(dv[0][0]);
            }

            return kodRm;
        }
    }
}
