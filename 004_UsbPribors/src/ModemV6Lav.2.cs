using System;
using System.Data;

namespace UsbPribors
{
    public partial class ModemV6Lav
    {
        /// <summary>
        /// Преобразование массива байтов в свойства модема второй версии протокола (с БД):
        /// разбор как в arrPriborInByteKommGE, с полями второй версии, как в arrPriborInByteKommGENoDB2
        /// (адреса Wi-Fi в байтах 36..49, порт IP-адреса сразу за ним, пароль своей точки Wi-Fi в конце)
        /// </summary>
        public virtual void arrPriborInByteKommGE2(Pribor pribor, byte[] b)
        {
            _countSIM = (int)b[9];
            _timeSwitchSIM = (int)((b[10]) & 0x7F) * ((b[10] > 0x7F) ? 60 : 1);//переключение в минутах
            _intervalTestMessage = (int)b[11];//тестовый интервал отправки сообщений - (срок проверки наличия соединения)
            _periodRepeatMessage = (int)b[12];//период повторной отправки
            _isKanals = 0;
            _intervalCheckCSDSim1 = (int)b[13]; //интервал проверки CSD канала Sim1 мс.
            _intervalCheckCSDGPRSSim2 = (int)b[14];
            _intervalQueryBalansSim1 = (int)b[15];  //интервал опроса сим карты на остаток баланса у оператора
            _intervalQueryBalansSim2 = (int)b[16];

            _isKanals = _GPRSSIM1 + 1;

            Array.Copy(b, 20, _IPAddressLAN, 0, 4);//ip адрес, маска и шлюз в LAN
            Array.Copy(b, 20, _IPAddressWAN, 0, 4);//ip адрес , маска и шлюз в WAN
            Array.Copy(b, 24, _gateway, 0, 4);
            Array.Copy(b, 28, _maskNet, 0, 4);
            byte[] convErL = new byte[4] { b[32], b[33], 0x0, 0x0 };
            _UDPPort = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _UDPPortLocal = BitConverter.ToInt32(convErL, 0);//извлечь порт LAN UDP

            _intervalMessEthWiFi = (int)b[34];
            _intervalRepeatMessEthWiFi = (int)b[35];

            Array.Copy(b, 36, _IPAddressWifi, 0, 4);//ip адрес, маска и шлюз для второго канала(для wifi)
            Array.Copy(b, 40, _gatewayWifi, 0, 4);
            Array.Copy(b, 44, _maskNetWifi, 0, 4);
            convErL = new byte[4] { b[48], b[49], 0x0, 0x0 };
            _UDPPortWifi = BitConverter.ToInt32(convErL, 0);


            int I;
            I = 50;
            string znach;
            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM1)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 0.0));
                _accessPointName1 = znach;
                _userNameSIM1 = Func.getTextVarLen(b, ref I);
                _passwordSIM1 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            znach = Func.getTextVarLen(b, ref I);//AccessPointName (SIM2)
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 1.0));
                _accessPointName2 = znach;
                _userNameSIM2 = Func.getTextVarLen(b, ref I);
                _passwordSIM2 = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 4;
            }

            _USSDQueryBalansSim1 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM1
            _USSDQueryBalansSim2 = Func.getTextVarLen(b, ref I);//USSDQueryBalansSIM2


            //пароль и имя доступа для WiFi
            znach = Func.getTextVarLen(b, ref I);
            if (znach.Length > 0)
            {
                _isKanals = _GPRSSIM1 + Convert.ToInt32(Math.Pow(2.0, 2.0));
                _accessPointNameWiFi = znach;
                _passPointNameWiFi = Func.getTextVarLen(b, ref I);
            }
            else
            {
                I = I + 2;
            }
            DataView zapros;
            zapros = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА, AlarmAtGprsLost from МОДЕМ where КОД_ПРИБОРА = " + pribor._idPribor + " and КОД_ТИПА_МОДЕМА = 6 and НОМЕР_МОДЕМА = 1");
            if (zapros != null && zapros.Count != 0)
            {
                pribor._kodModema = Convert.ToInt32(zapros[0]["КОД_МОДЕМА"]);
                _reaction = Convert.ToInt32(zapros[0]["AlarmAtGprsLost"]);
            }

            int count = 0;
            string s_ph = "";
            if (pribor._arrPhonePCN != null)
            {
                pribor._arrPhonePCN.Clear();
            }
            for (int i = 0; i < 6; i++)
            {
                s_ph = "";
                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                } // иначе если начинается с + то телефон
                else if (Convert.ToChar(b[I + 1]) == '+')//если телефон обычный
                {
                    for (count = 1; count <= b[I]; count++)
                        if (b[I + count] != 0) s_ph = s_ph + Convert.ToChar(b[I + count]);
                    s_ph = s_ph.Trim().Remove(0, s_ph.Length - 10);
                    DataView drqwe = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(drqwe))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(drqwe[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, 0, drqwe[0]["kodCity"].ToString()));
                    }
                    I = I + count;
                }
                else if (b[I] == 6) // если ip адрес тут 6 в начале
                {
                    s_ph += b[I + 1].ToString() + "." + b[I + 2].ToString() + "." + b[I + 3].ToString() + "." + b[I + 4].ToString();
                    byte[] convT = new byte[4] { b[I + 5], b[I + 6], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    DataView drqwe = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(drqwe))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(drqwe[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + 5), drqwe[0]["kodCity"].ToString()));
                    }

                    I = I + 7;
                }
                else // если тут и далее не в + то это ip без 6 вначале
                {
                    count = 0;
                    for (count = 1; count < b[I] - 2; count++)
                        s_ph = s_ph + Convert.ToChar(b[I + count]);
                    byte[] convT = new byte[4] { b[I + count + 1], b[I + count + 2], 0x0, 0x0 };
                    _UDPPortRemout = BitConverter.ToInt32(convT, 0);//извлечь порт LAN UDP
                    DataView drqwe = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_КАНАЛА, МОДЕМ.КОД_ГОРОДА as kodCity from КАНАЛ left join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where ТЕЛЕФОН = '" + s_ph.Replace("'", "''") + "'");
                    if (Func.isNullCount(drqwe))
                    {
                        pribor._arrPhonePCN.Add(new itemPhone(Convert.ToInt32(drqwe[0]["КОД_КАНАЛА"]), pribor._arrPhonePCN.Count, s_ph, s_ph, BitConverter.ToInt16(b, I + count + 1), drqwe[0]["kodCity"].ToString()));
                    }
                    I = I + count + 3;
                }
            }

            Func.UpdatеDb(DBConnectionManager.connIntegr, "Delete * from КАНАЛЫ_МОДЕМА where КОД_КАНАЛА_ИСТОЧНИКА in(Select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА=" + pribor._kodModema + ")");

            int kol_rule = b[I];
            I++;
            pribor._arrRuleDial.Clear();
            if (kol_rule > 6) //если получено неверно количество телефонов
            {
                return; //то выходим
            }
            for (int i = 0; i < kol_rule; i++)//то посчитать правила
            {

                if (b[I] == 1 && b[I + 1] == 0) // если в это поле не записан номер и нет правила для него
                {
                    I = I + 2;
                }
                else
                {
                    if (pribor._arrPhonePCN.Count > i)
                    {
                        string nameCity;
                        nameCity = "";
                        DataView zaprosCity = Func.SelectDb(DBConnectionManager.connIntegr, "select НАИМЕНОВАНИЕ from ГОРОД where КОД_ГОРОДА = " + pribor._arrPhonePCN[i]._kodCity);
                        if (zaprosCity != null && zaprosCity.Count > 0)
                        {
                            nameCity = zaprosCity[0]["НАИМЕНОВАНИЕ"].ToString();
                        }
                        int kodM = 0;
                        int kodC = 0;
                        switch (b[I + 1])
                        {
                            case 0x0://CSD для SIM1
                            case 0x2:
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 1", out kodM);
                                break;
                            case 0x1://CSD для SIM2
                            case 0x3:
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 2 and НОМЕР = 2", out kodM);
                                break;
                            case 0x4://GPRS для SIM1
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 1", out kodM);
                                break;
                            case 0x5://GPRS для SIM2
                                kodC = Func.SelectDbInt(DBConnectionManager.connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + pribor._kodModema + " and КОД_ТИПА_КАНАЛА = 3 and НОМЕР = 2", out kodM);
                                break;
                            case 0x6:  //UDP (ip-адрес)
                                break;
                        }
                        pribor._arrRuleDial.Add(new ruleDial(pribor._arrPhonePCN[i]._nummPhone, (int)b[I], (int)b[I + 1], (int)b[I + 2], pribor._arrPhonePCN[i]._kodPhone, kodC, nameCity, pribor._arrPhonePCN[i]._nummPhone));
                    }
                    I = I + 3;
                }
            }

            _nummSim1 = Func.getTextVarLen(b, ref I); //номер sim карты первой в модеме
            _nummSim2 = Func.getTextVarLen(b, ref I);
            _passOwnPointNameWiFi = Func.getTextVarLen(b, ref I);
        }
    }
}
