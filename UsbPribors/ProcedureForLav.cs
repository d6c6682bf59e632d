/*
 * Prepares data for writing a device configuration: a four-byte header that also sets the device's
 * program identifier, and identifier and password values for its IP or GSM modems. When
 * synchronisation is off, the modem values are drawn at random and redrawn until no МОДЕМ row
 * already holds them. When it is on, the values stored for that device and modem number are loaded
 * instead. Modems are removed through three QueryDB deletes run in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using writeLogFileDll;
using System.Data.OleDb;

namespace UsbPribors
{
    /// <summary>
    /// Класс процедур для работы с Лавиной
    /// </summary>
    public static class ProcedureForLav
    {
        /// <summary>
        /// Формирует массив байт для пол_ов единичной структуры ПРИБОРА
        /// </summary>
        /// <param name="pribor">Прибор</param>
        /// <returns>Массив байт</returns>
        public static byte[] arrByteInPriborRaldadorIdProgAnd4Byte(Pribor pribor)
        {
            // Header layout: byte 0 is the configuration state, byte 1 the configuration code, and
            // bytes 2 and 3 the two low bytes of the permit code.
            byte[] b_R = new byte[4];
            //Автосинхронизация
            //Чтение параметров из таблицы ПЦН
            System.Data.DataView dvPCN = Func.SelectDb(DBConnectionManager.connIntegr, "select AutoSyn from PCNDB");
            // Only bit 0 of AutoSyn is tested. When PCNDB returns a row with that bit clear, _syn
            // keeps its current value; it is set to false only when no row comes back.
            if (dvPCN != null && dvPCN.Count > 0)
            {
                byte Params;
               
                // The cast unboxes, so the stored AutoSyn value must be a byte; any other stored
                // type throws InvalidCastException.
                Params = (byte)dvPCN[0][0];
                if ((Params & 0x01) > 0)//автоматична синхронизация
                {
                    pribor._syn = true;
                }
            }
            else
            {
                pribor._syn = false;
            }
            //выбор конфигурационной команды
            b_R[0] = (byte)pribor._configState;
            b_R[1] = (byte)pribor._configCode;
            //код приора
            byte[] bI = new byte[4];
            byte[] _b = new byte[2];
            bI = BitConverter.GetBytes(pribor._permitCode);
            // BitConverter uses the platform byte order, little-endian on common hardware, so the
            // first two bytes are the low half of _permitCode and the high half is dropped.
            Array.Copy(bI, 0, _b, 0, 2);
            b_R[2] = _b[0];
            b_R[3] = _b[1];
            // The four header bytes are read back as one int: state 1, code 2 and permit code
            // 0x1234 give bytes 01 02 34 12 and, little-endian, _idProg 0x12340201.
            pribor._idProg = BitConverter.ToInt32(b_R, 0);
            writeLogFile.write("_configState - " + pribor._configState, true);
            writeLogFile.write("_configCode - " + pribor._configCode, true);
            writeLogFile.write("_idProg - " + pribor._idProg, true);
            return b_R;
        }

        /// <summary>
        /// Случайное число в диапазоне [minValue, maxValue) из криптографического генератора
        /// </summary>
        private static int nextSecure(int minValue, int maxValue)
        {
            byte[] buf = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buf);
            }
            // The remainder of a random uint by the interval width is added to minValue, so bounds
            // 20128 and 32767 give 12639 values from 20128 to 32766. Equal bounds make range zero,
            // and the remainder throws DivideByZeroException.
            uint range = (uint)(maxValue - minValue);
            return (int)(minValue + BitConverter.ToUInt32(buf, 0) % range);
        }

        /// <summary>
        /// Генерирует идентификаторы для IP модема, если включена автосинхронизация 
        /// извлекает из базы "списанные" идентификаторы
        /// </summary>
        /// <param name="modem"></param>
        public static void generateIdentifIP(Modem modem,bool _syn, int _idPribor)
        {
            
            // Without synchronisation new values are drawn in [1000032677, 2000032677), which
            // stays below int.MaxValue: the identifier comes from System.Random and the password
            // from nextSecure.
            if (!_syn)
            {
                bool regenerat = true;

                Random r_num = new Random();
                int i = 1000032677;
                while (regenerat)
                {
                    i = r_num.Next(1000032677, 2000032677);
                    // Only the ИДЕНТИФИКАТОР filter is set, so any row means some modem of any
                    // device already uses the value and the draw repeats. Each try is one query,
                    // and a null view also ends the loop.
                    System.Data.DataView dv_ident = QueryDB.GetModemOptional(-1, -1, i, -1);
                    if (dv_ident != null && dv_ident.Count > 0)
                    {
                        regenerat = true;

                    }
                    else
                    {
                        regenerat = false;
                    }
                }
                ((ModemIP)modem)._identifKomm = i;
                // -------------------------
                // ---- _identParol
                regenerat = true;

               
                int p = 1000032677;
                while (regenerat)
                {
                    // The password is checked the same way against ПАРОЛЬ alone, independently of
                    // the identifier.
                    p = nextSecure(1000032677, 2000032677);

                    System.Data.DataView dv_pass = QueryDB.GetModemOptional(-1, -1, -1, p);
                    if (dv_pass != null && dv_pass.Count > 0)
                    {
                        regenerat = true;

                    }
                    else
                    {
                        regenerat = false;
                    }
                }
                ((ModemIP)modem)._identParol = p;
            }
            else
            {
                // With synchronisation the pair comes from the first row for this device and modem
                // number, and both fields become 0 when no row matches. The casts to ModemIP throw
                // InvalidCastException for other modem types.
                System.Data.DataView dv = QueryDB.GetModemOptional(_idPribor, modem._numModem, -1, -1);
                if (dv != null && dv.Count > 0)
                {
                    ((ModemIP)modem)._identifKomm = Convert.ToInt32(dv[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemIP)modem)._identParol = Convert.ToInt32(dv[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemIP)modem)._identifKomm = 0;
                    ((ModemIP)modem)._identParol = 0;
                }
            }
        }
        /// <summary>
        /// Генерирует идентификаторы для GSM модема, если включена автосинхронизация 
        /// извлекает из базы "списанные" идентификаторы
        /// </summary>
        /// <param name="modem"></param>
        public static void generateIdentifGSM(Modem modem, bool syn, int _idPribor)
        {
            // Same procedure as generateIdentifIP, but both values come from [20128, 32767) and
            // the modem must be a ModemGSMLav.
            if (!syn)
            {
                //генерирование идентификатора и пароля модема
                // проверить пароль и идентификатор на уникальность
                bool regenerat = true;

                Random r_num = new Random();
                int i = 128;
                while (regenerat)
                {
                    // Random.Next excludes its upper bound, so 32767 is never drawn, matching the
                    // range nextSecure gives the password.
                    i = r_num.Next(20128, 32767);
                    System.Data.DataView dv_ident = QueryDB.GetModemOptional(-1, -1, i, -1);
                    if (dv_ident != null && dv_ident.Count > 0)
                    {
                        regenerat = true;

                    }
                    else
                    {
                        regenerat = false;
                    }
                }
                ((ModemGSMLav)modem)._identifKomm = i;
                // -------------------------
                // ---- _identParol
                regenerat = true;

                
                int p = 128;
                while (regenerat)
                {
                    p = nextSecure(20128, 32767);

                    System.Data.DataView dv_pass = QueryDB.GetModemOptional(-1, -1, -1, p);
                    if (dv_pass != null && dv_pass.Count > 0)
                    {
                        regenerat = true;

                    }
                    else
                    {
                        regenerat = false;
                    }
                }
                ((ModemGSMLav)modem)._identParol = p;
            }
            else
            {
                System.Data.DataView dv = QueryDB.GetModemOptional(_idPribor, modem._numModem, -1, -1);
                if (dv != null && dv.Count > 0)
                {
                    ((ModemGSMLav)modem)._identifKomm = Convert.ToInt32(dv[0]["ИДЕНТИФИКАТОР"]);
                    ((ModemGSMLav)modem)._identParol = Convert.ToInt32(dv[0]["ПАРОЛЬ"]);
                }
                else
                {
                    ((ModemGSMLav)modem)._identifKomm = 0;
                    ((ModemGSMLav)modem)._identParol = 0;
                }
            }

        }

        
        /// <summary>
        /// Удаление модема
        /// </summary>
        /// <param name="_listKommm">Список модемов</param>
        /// <param name="_idPribor">Код прибора</param>
        public static void isModemToDel(List<NN> _listKommm, int _idPribor)
        {
            // Modem numbers follow list positions starting at 1, and numComSet advances for every
            // entry, so the third entry always means modem 3 whether or not earlier entries were
            // deleted.
            int numComSet = 1;
            foreach (NN nn in _listKommm)
            {
                // отметить на удаление
                if (nn.name == "no")
                {
                    // DelChenalModem and DelChenal find their rows through a subquery on МОДЕМ by
                    // device code and modem number, so they must run before DelModem removes that
                    // row. Links are removed before the channels they refer to.
                    QueryDB.DelChenalModem(_idPribor, numComSet);
                    QueryDB.DelChenal(_idPribor, numComSet);
                    QueryDB.DelModem(_idPribor, numComSet);
                }
                numComSet++;
            }

           
        }
        /// <summary>
        /// Удаление модема
        /// </summary>
        /// <param name="numModem">Номер модема</param>
        /// <param name="_idPribor">Код прибора</param>
        public static void isModemToDel(int numModem, int _idPribor)
        {       
            // The same three deletes, in the same order, for one given modem number.
            QueryDB.DelChenalModem(_idPribor, numModem);
            QueryDB.DelChenal(_idPribor, numModem);
            QueryDB.DelModem(_idPribor, numModem);
        }

    }

}
