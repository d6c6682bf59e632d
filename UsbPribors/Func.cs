using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using VIBlend.Utilities;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;

namespace UsbPribors
{
    /// <summary>
    /// Класс для вспомогательных (общих) функций
    /// </summary>
    public static partial class Func
    {
        #region Методы

        #region Методы вспомогательные

        /// <summary>
        /// Возвращает строковый эквивалент типа зоны 
        /// </summary>
        /// <param name="tzp"></param>
        /// <returns></returns>
        public static string getStringTypeZoneEnum(typeZonePribor tzp)
        {
            string s = "";
            switch (tzp)
            {
                case typeZonePribor.AllZone:
                    s = "";
                break;

                case typeZonePribor.FireZone:
                    s = "Пожарная";
                break;

                case typeZonePribor.NoUseZone:
                    s = "Не используется";
                break;

                case typeZonePribor.SecuryZone:
                    s = "Охранная";
                break;

                case typeZonePribor.TemperatureZone:
                    s = "Технологическая";
                break;
            }

            return s;
        }

        /// <summary>
        /// возвращает директорию с базойданных
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string getDirDB(string connStr)
        {
            String strDir = "";
            // Everything after the last backslash is dropped and a trailing backslash is kept.
            // "C:\a\b.sar" becomes "C:\a\". A string without a backslash gives "".
            String[] strArr = connStr.Split('\\');
            for (int i = 0; i < strArr.Length - 1; i++)
                strDir += strArr[i].ToString() + "\\";

            return strDir; 
        }

        /// <summary>
        /// возвращает признак, что в выборке есть строки
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        public static bool isNullCount(DataView dv)
        {
            if ((dv == null) || (dv.Count == 0))
                return false;
            else return true;
        }

        /// <summary>
        /// Конвертация из строки ошибки конфигурирования полученной из прибора в строку сообщения
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string cropExtraSimbol(string text)
        {
            // Zero characters and every 'я' are removed before trimming, so a real 'я' in the text
            // is lost as well.
            return text.Replace("\0", "").Replace("я", "").Trim();
        }

        /// <summary>
        /// Построение строки подключения к БД Интегритет.Сар
        /// </summary>
        /// <param name="dirDB"></param>
        /// <returns></returns>
        public static string GetConnectionString(string dirDB)
        {
            string str
                = @"Provider=Microsoft.JET.OLEDB.4.0; User ID=admin;Data source=" +
                    dirDB +
                    @";Jet OLEDB:Database Password="+@"'<DB_PASSWORD>'";
            return str;
        }

        /// <summary>
        /// возвращает признак, что выбранная БД принадл. проге Лавина, а выбрана она в Лавине.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static bool getIsDBRaldador(string connectionString, string applicationRun)
        {
            try
            {
                // If the connection string has no "\Integrity.sar", IndexOf returns -1 and Remove
                // throws. That exception is caught, so it counts as a different database (true).
                string dir = connectionString.Remove(connectionString.IndexOf(@"\Integrity.sar"));
                // The comparison is exact and case-sensitive. The folder must match applicationRun
                // character for character, with no trailing backslash.
                if (dir == applicationRun)
                    return false;
                else
                    return true;
            }
            catch
            {
                return true;
            }
        }

        #endregion

        #region Методы по работе с БД Интегритет.Сар

        /// <summary>
        /// Выполнение запроса выборки для интегритет.сар
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataView SelectDb(OleDbConnection conn, string query)
        {
            DataView dv = new DataView();
            DataTable dt = new DataTable();
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand selectCommand = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter(selectCommand);
                    da.Fill(dt);
                }
            }
            catch (System.Data.OleDb.OleDbException)
            {
            }

            // Errors and a null connection both give an empty view, so "no rows" and "failed" look
            // the same to callers.
            return new DataView(dt);
        }

        /// <summary>
        /// Выполнение запроса выборки для интегритет.сар
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        /// <param name="notFound"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static T SelectDbInt<T>(OleDbConnection conn, string query, T notFound, T error)
        {
            DataView dv = new DataView();
            DataTable dt = new DataTable();
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand selectCommand = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter(selectCommand);
                    da.Fill(dt);
                }
                else
                    return error;
                
                dv = new DataView(dt);
               
                // The cast unboxes the exact stored type. If the column type differs from T (for
                // example an Int32 read as long), InvalidCastException is thrown and notFound is
                // returned.
                if (dv.Count != 0 && dv[0][0] != DBNull.Value)
                    return (T)dv[0][0];
                else
                    return notFound;
            }
            catch (System.InvalidCastException)
            {
                return notFound;
            }
            catch (NullReferenceException)
            {
                return notFound;
            }
            catch (System.Exception)
            {
                // Any other failure, including open or query errors, returns error. A null
                // connection also returns error, so callers can tell error from notFound.
                return error;
            }
        }

       /// <summary>
       /// Выполнение запроса выборки для интегритет.сар
       /// </summary>
       /// <param name="conn"></param>
       /// <param name="query"></param>
       /// <param name="fack"></param>
       /// <returns></returns>
        public static int SelectDbInt(OleDbConnection conn, string query, out int fack)
        {
            int n = 0;
            DataView dv = new DataView();
            DataTable dt = new DataTable();
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand selectCommand = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter(selectCommand);
                    da.Fill(dt);
                }
                dv = new DataView(dt);
                if (dv != null && dv.Count != 0)
                {
                    // fack: 0 means a value was read, 2 means no rows, 1 means an OLE DB error.
                    // Other exceptions, such as a non-numeric value, are not caught here.
                    n = (Convert.ToInt32(dv[0][0].ToString()));
                    fack = 0;
                }
                else
                    fack = 2;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                fack = 1;
            }

            return n;
        }

        /// <summary>
        /// Выполнение запроса выборки для интегритет.сар
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        /// <param name="fack"></param>
        /// <returns></returns>
        public static string SelectDbString(OleDbConnection conn, string query, out int fack)
        {
            string n = "";
            DataView dv = new DataView();
            DataTable dt = new DataTable();
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand selectCommand = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter(selectCommand);
                    da.Fill(dt);
                }
                dv = new DataView(dt);
                if (dv != null && dv.Count != 0)
                {
                    // The fack codes are the same as in SelectDbInt. A DBNull value comes back as
                    // "".
                    n = (dv[0][0].ToString());
                    fack = 0;
                }
                else
                    fack = 2;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                fack = 1;
            }

            return n;
        }

        /// <summary>
        /// Апдейт записи интегритет.сар
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        public static void UpdateDb(OleDbConnection conn, string query)
        {
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand com = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter();
                    da.UpdateCommand = com;
                    // All exceptions are swallowed. Callers get no signal that nothing was
                    // changed.
                    da.UpdateCommand.ExecuteNonQuery();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Удаление записи в БД интегритет.сар
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        public static void DeleteDb(OleDbConnection conn, string query)
        {
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();

                    OleDbCommand com = new OleDbCommand(query, conn);
                    OleDbDataAdapter da = new OleDbDataAdapter();
                    da.DeleteCommand = com;
                    da.DeleteCommand.ExecuteNonQuery();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Вставка записи в интегритет.сар
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static bool InsertDb(OleDbConnection conn, string query)
        {
            bool n = false;
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    command.ExecuteNonQuery();
                    // true only means the command ran without throwing. It does not mean a row was
                    // affected.
                    n = true;
                }
            }
            catch
            {
            }
            return n;
        }

        /// <summary>
        /// Вставка записи в интегритет.сар
        /// возвращается код вставленной записи
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        /// <param name="nameTable"></param>
        /// <param name="nameFieldPK"></param>
        /// <returns></returns>
        public static int InsertDb(OleDbConnection conn, string query, string nameTable, string nameFieldPK)
        {
            int retCode = -1;
            try
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Open) conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    command.ExecuteNonQuery();
                    
                    // The new key is the one this connection's insert received, not the current
                    // maximum of the key column, which may be another writer's row.
                    DataView dv = SelectDb(conn, "select @@IDENTITY");
                    retCode = Convert.ToInt32(dv[0][0]);
                }

                return retCode;
            }
            catch
            {
                return -1;
            }
        }

        #endregion

        #region Методы по работе с логом в файл

        /// <summary>
        /// подготовка записи лога к записи в файл, передается строка
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="str"></param>
        public static void writeLogToFile(StreamWriter sw, string str)
        {
            sw.WriteLine(str);
            sw.Flush();
        }

        /// <summary>
        /// подготовка записи лога к записи в файл, передается массив байт
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="bt"></param>
        public static void writeLogToFile(StreamWriter sw, byte[] bt)
        {
            for (int i = 0; i < bt.Length; i++)
                sw.Write(bt[i].ToString("X2") + " ");

            sw.WriteLine("");
            sw.Flush();
        }

        #endregion

        #region Работа с БД Лавины (канал = типКанала + номерКанала + кодМодема

        /// <summary>
        /// Возвращает код канала по его типу, номеру и коду модема
        /// если нет - создает его
        /// </summary>
        /// <param name="type">тип канала</param>
        /// <param name="numm">номер канала</param>
        /// <param name="kod_modema">код модема</param>
        /// <returns>код канала</returns>
        public static int GetChannelID(int type, int numm, int kod_modema)
        {
            string query = "Select КОД_КАНАЛА from КАНАЛ where КОД_ТИПА_КАНАЛА=" + type + " and НОМЕР=" + numm + " and КОД_МОДЕМА=" + kod_modema;
            // 0 means no such channel and -1 means a query error. Only 0 leads to inserting a new
            // row.
            int kod_kanala = Func.SelectDbInt<int>(DBConnectionManager.connIntegr, query, 0, -1);

            if (kod_kanala > 0) return kod_kanala;

            if (kod_kanala == 0)
            {
                Func.InsertDb(DBConnectionManager.connIntegr, "Insert into КАНАЛ (КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, НОМЕР) values (" + kod_modema + ", " + type + ", " + numm + ")");
                // The new channel is identified by the highest КОД_КАНАЛА. The notFound and error
                // values are both -1, so any failure reaches the throw below.
                kod_kanala = Func.SelectDbInt<int>(DBConnectionManager.connIntegr, "Select Max(КОД_КАНАЛА) from КАНАЛ", -1, -1);
            }

            // This throws on a query error and on a failed insert alike.
            if (kod_kanala <= 0) throw new ArgumentException("Ошибка записи канала. Канал с типом "
                                                            + type + ", номер " + numm
                                                            + ", код модема " + kod_modema + "  не записан.");

            return kod_kanala;
        }

        #endregion

        #region Методы по работе с данными (бинарными, бит, сравнение, форматирование представление)
        
        /// <summary>
        /// сравнение версий
        /// </summary>
        /// <param name="currentVers1"></param>
        /// <param name="currentVers2"></param>
        /// <param name="comparVers1"></param>
        /// <param name="comparVers2"></param>
        /// <returns></returns>
        public static string compareVers(int currentVers1, int currentVers2, int comparVers1, int comparVers2)
        {
            string s = "";
            // Major parts are compared first and minor parts only when the majors are equal. For
            // example, (2,1) against (1,9) gives "more".
            if (currentVers1 == comparVers1)
            {
                if (currentVers2 > comparVers2)
                    s = "more";
                else if (currentVers2 < comparVers2)
                    s = "less";
                else if (currentVers2 == comparVers2)
                    s = "equal";
            }
            else
            {
                if (currentVers1 > comparVers1)
                    s = "more";
                else if (currentVers1 < comparVers1)
                    s = "less";
            }

            return s;
        }

        /// <summary>
        /// конвертация hex в int
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static int convertHexToInt(string hex)
        {
            int i = 0;
            try
            {
                // Invalid or empty input yields 0, the same as the string "0".
                i = Convert.ToInt32(hex, 16);
            }
            catch { }
            return i;
        }

        /// <summary>
        /// конвертация int в hex
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string convertIntToHex(int value)
        {
            string str = "";
            try
            {
                // This is at least two uppercase digits: 5 becomes "05" and 300 becomes "12C".
                str = value.ToString("X2");
            }
            catch { }
            return str;
        }

        /// <summary>
        /// конвертация idсо строки прошивки в записи Лавина
        ///  XXXXXX >>> XX0000
        /// </summary>
        /// <param name="identif"></param>
        /// <returns></returns>
        public static string convertIdentif(string identif)
        {
            string str = "";

            // Pairs of characters are reversed in order: "A1B2C3" becomes "C3B2A1". The length
            // must be even, or Substring throws on the last step.
            for (int i = identif.Length; i >= 1; i -= 2)
                str += identif.Substring(i - 2, 2);

            return str;
        }

        /// <summary>
        /// Конвертация типа таблицы состояния из Эллипсиса в Лавину
        /// </summary>
        /// <param name="ell"></param>
        /// <returns></returns>
        public static int getTypeTableOfEll(int ell)
        {
            int retCode = -1;
            switch (ell)
            {
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                case 7:
                case 36:
                    retCode = 28;
                    break;

                case 34:
                    retCode = 2;
                    break;

                case 29:
                    retCode = 4;
                    break;

                case 33:
                    retCode = 3;
                    break;

                case 3:
                case 35:
                default:
                    retCode = -1;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Конвертация типа прибора из ПК в Лавину
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int convertTypeDeviceRaldadorOfConf(int index)
        {
            int retCode = 1;
            switch (index)
            {
                case 1:
                    retCode = 7;
                    break;

                case 39:
                    retCode = 1;
                    break;

                case 2:
                    break;

                case 3:
                    retCode = 6;
                    break;

                case 4:
                    retCode = 2;
                    break;

                case 34:
                    retCode = 34;
                    break;

                case 33:
                    retCode = 33;
                    break;

                case 35:
                    break;

                case 36:
                    retCode = 4;
                    break;

                case 37:
                    break;

                case 29:
                    retCode = 29;
                    break;

                case 38:
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Конвертация типа прибора из Лавины в ПК
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int convertTypeDeviceConfOfRaldador(int index)
        {
            int retCode = 1;
            switch (index)
            {
                case 2:
                    retCode = 4;
                    break;

                case 1:
                case 5:
                    retCode = 39;
                    break;

                case 4:
                    retCode = 36;
                    break;

                case 6:
                    retCode = 3;
                    break;

                case 7:
                    retCode = 1;
                    break;

                case 34:
                    retCode = 34;
                    break;

                case 33:
                    retCode = 33;
                    break;

                case 29:
                    retCode = 29;
                    break;

                case 3:
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Реверсирование символов INT(перестановка нижнего и верхнего байта)
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int reverseIntValue(int val)
        {
            byte[] bt = new byte[4];
            bt = BitConverter.GetBytes(val);
            // All four bytes are reversed, not just two: 0x11223344 becomes 0x44332211.
            Array.Reverse(bt);

            return BitConverter.ToInt32(bt, 0);
        }

        /// <summary>
        /// Возвращает номер зоны по её номеру
        /// </summary>
        /// <param name="numm">номер зоны</param>
        /// <param name="pribor">конфигурация прибора</param>
        /// <returns></returns>
        public static string nummToNummZone(int numm, Pribor pribor)
        {
            string strNumZone = "не прочитано";

            // Until a configuration has been read, the text is always "не прочитано".
            if (MetaDataProgramm.isReadConf)
            {
                List<RR> rr = pribor._arrRR.FindAll(r => r._nummLine == numm);
                if (rr != null && rr.Count != 0)
                {
                    // The zone name is taken from the first input line with the same line number
                    // as the first matching RR.
                    List<LinesIN> line = pribor._arrLineIN.FindAll(l => l._nummLine == rr[0]._nummLine);
                    if (line != null && line.Count != 0)
                        strNumZone = line[0]._nameZone;
                }
            }

            return strNumZone;
        }

        /// <summary>
        /// Возвращает номер раздела по её номеру
        /// </summary>
        /// <param name="numm">номер зоны</param>
        /// <param name="pribor">конфигурация прибора</param>
        /// <returns></returns>
        public static string nummToNummPart(int numm, Pribor pribor)
        {
            string strNumZone = "не прочитано";

            if (MetaDataProgramm.isReadConf)
            {
                List<Partition> part = pribor._arrPartition.FindAll(p => p._nummPart == numm);
                if (part != null && part.Count != 0)
                    strNumZone = part[0]._def;
            }

            return strNumZone;
        }

        /// <summary>
        /// Возвращает событие в записи
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="num"></param>
        /// <param name="attr"></param>
        /// <param name="pribor"></param>
        /// <returns></returns>
        public static string getEvent(int ev, int num, int attr, List<TypeDevice> arrTypeDev, Pribor pribor)
        {
            // Event codes not listed return "". Callers should treat an empty string as an unknown
            // event.
            string str = "";

            switch (ev)
            {
                case 1:
                    // attr 0 means the zone was armed without a key. Otherwise attr is the key
                    // number.
                    if (attr == 0)
                        str = "Поставлено на охрану РУ №" + num;
                    else
                        str = "Поставлен на охрану раздел №" + num + nummToNummPart(num, pribor) + " ключом №" + attr;
                    break;
                case 2:
                    if (attr == 0)
                        str = "Снято с охраны РУ №" + num;
                    else
                        str = "Снят с охраны раздел №" + num + nummToNummPart(num, pribor) + " ключом №" + attr;
                    break;
                case 3:
                    // In num the low byte is the zone number and the high byte is the device type.
                    // The high byte of attr holds the device-state bits. BitConverter returns
                    // little-endian bytes on the x86 platform this runs on.
                    str = "Тревога по РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 4:
                    str = "Неисправность в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 6:
                    str = "Восстановление исправности в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                            getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                            getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 7:
                    str = "Неисправность в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                getStateDeviceFault(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 14:
                    if (attr == 0)
                        str = "Проход. РУ №" + num + " по кнопке";
                    else
                        str = "Проход. РУ №" + num + " ключом №" + attr;
                    break;
                case 19:
                    str = "Восстановление РУ №" + NummToZonaAdress(num)[0].ToString() + " из тревоги";
                    break;
                case 20:
                    str = "Конфигурирование прибора";
                    break;
                case 22:
                    str = "Старт прибора";
                    break;
                case 23:
                    // Only device types 12 and 13 produce text for event 23. Any other type leaves
                    // the string empty.
                    if (BitConverter.GetBytes(num)[1] == 12)
                        str = "Протечка воды РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                        getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    else if (BitConverter.GetBytes(num)[1] == 13)
                        str = "Критическая температура РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) + "(" + (sbyte)BitConverter.GetBytes(attr)[1] + ")";
                    break;
                case 24:
                    str = "Пожар1 в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 26:
                    str = "Неисправность прибора " + failurePribor(num);
                    break;
                case 27:
                    str = "Восстановление прибора из неисправности " + failurePribor(num);
                    break;
                case 33:
                    str = "Пожар в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) +
                                                getStateDevice(BitConverter.GetBytes(num)[1], BitConverter.GetBytes(attr)[1]);
                    break;
                case 51:
                    str = "Контроль наряда ключ №" + attr;
                    break;
                case 55:
                    str = "Сброс тревоги";
                    break;
                case 72:
                    string ret = "";
                    BitArray ba = new BitArray(BitConverter.GetBytes(num));
                    // If bit 7 of the low byte is clear, the low bits name a ПЦН and the lowest
                    // set bit wins. If it is set, the low byte with bit 7 cleared is a zone number
                    // (0..127), so the SByte conversion cannot overflow.
                    if (!ba.Get(7))
                    {
                        if (ba.Get(0))
                            ret = " (ПЦН 3)";
                        else if (ba.Get(1))
                            ret = " (ПЦН 1)";
                        else if (ba.Get(2))
                            ret = " (ПЦН 2)";
                    }
                    else
                    {
                        ba.Set(7, false);
                        byte[] n = new byte[4];
                        ba.CopyTo(n, 0);
                        ret = "" +
                              " РУ №" + Convert.ToSByte(n[0]) + " " +
                              getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    }

                    str = "Включен выход по команде" + ret;                    
                    break;
                case 73:
                    string ret2 = "";
                    BitArray ba2 = new BitArray(BitConverter.GetBytes(num));
                    // This is the same decoding as event 72: bit 7 selects a zone number over a
                    // ПЦН.
                    if (!ba2.Get(7))
                    {
                        if (ba2.Get(0))
                            ret2 = " (ПЦН 3)";
                        else if (ba2.Get(1))
                            ret2 = " (ПЦН 1)";
                        else if (ba2.Get(2))
                            ret2 = " (ПЦН 2)";
                    }
                    else
                    {
                        ba2.Set(7, false);
                        byte[] n = new byte[4];
                        ba2.CopyTo(n, 0);
                        ret2 = "" +
                              " РУ №" + Convert.ToSByte(n[0]) + " " +
                              getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    }

                    str = "Выключен выход по команде" + ret2;                    
                    break;
                case 74:
                    str = "Сработка ЛК в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    break;
                case 75:
                    str = "Норма ЛК в РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    break;
                case 76:
                    // Event 76 is handled like 23: types 12 and 13 only. Other types give "".
                    if (BitConverter.GetBytes(num)[1] == 12)
                        str = "Норма РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]);
                    else if (BitConverter.GetBytes(num)[1] == 13)
                        str = "Температура норма РУ №" + NummToZonaAdress(num)[0].ToString() +
                                                        getNameDevice(arrTypeDev, BitConverter.GetBytes(num)[1]) + "(" + (sbyte)BitConverter.GetBytes(attr)[1] + ")";
                    break;
                case 228:
                    // num 0 means the alarm came from a key with no zone attached.
                    if (num != 0)
                        str = "Тревожная кнопка от РУ №" + num + " ключом №" + attr;
                    else
                        str = "Тревога ключом тревоги №" + attr;
                    break;
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// Состояние приборов в неисправности
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string failurePribor(int num)
        {
            Byte[] b = BitConverter.GetBytes(num);

            string ret = "";

            // Every check overwrites ret, so only the last set bit is reported. For example, with
            // both bit 0 and bit 2 of b[0] set, only the text for bit 2 remains.
            int iBit = getIntFromByte(b[0], 0, 1);
            if (iBit == 1)
                ret = "(Сеть 220В. отсутствует)";
            iBit = getIntFromByte(b[0], 1, 1);
            if (iBit == 1)
                ret = "(Резервное питание отсутствует)";
            iBit = getIntFromByte(b[0], 2, 1);
            if (iBit == 1)
                ret = "(Неисправность выхода питание панели индикации)";
            iBit = getIntFromByte(b[0], 3, 1);
            if (iBit == 1)
                ret = "(Неисправность питания выход2 (12В.))";
            iBit = getIntFromByte(b[0], 4, 1);
            if (iBit == 1)
                ret = "(Неисправность связи на линии RS-485)";
            iBit = getIntFromByte(b[0], 5, 1);
            if (iBit == 1)
                ret = "(Неисправность связи по радиоканалу)";

            iBit = getIntFromByte(b[1], 0, 1);
            if (iBit == 1)
                ret = "(Неисправность входа охранного)";
            iBit = getIntFromByte(b[1], 1, 1);
            if (iBit == 1)
                ret = "(Неисправность коммуникаторов)";
            iBit = getIntFromByte(b[1], 2, 1);
            if (iBit == 1)
                ret = "(Корпус открыт)";
            // Bit 3 of b[1] and bits 6..7 of both bytes are not decoded.
            iBit = getIntFromByte(b[1], 4, 1);
            if (iBit == 1)
                ret = "(Неисправность СЛ ОК1(лампа))";
            iBit = getIntFromByte(b[1], 5, 1);
            if (iBit == 1)
                ret = "(Неисправность СЛ ОК2(сирена))";

            return ret;
        }

        /// <summary>
        /// Получает имя устройства по его типу
        /// </summary>
        /// <param name="arrTypeDev">список типов устройств</param>
        /// <param name="type">тип устройства</param>
        /// <returns></returns>
        public static string getNameDevice(List<TypeDevice> arrTypeDev, int type)
        {
            string strName = "";

            TypeDevice td = arrTypeDev.Find(delegate(TypeDevice tdTemp)
            {
                if (tdTemp._typeDevice == type)
                    return true;
                else return false;
            });
            if (td != null)
                strName = td._nameDevice;

            return strName;
        }

        /// <summary>
        /// Состояние приборов в не неисправности
        /// </summary>
        /// <param name="typeDevice"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static string getStateDevice(int typeDevice, byte state)
        {
            string str = " (";

            // Bit 7 set always means loss of link, whatever the device type.
            str += getIntFromByte(state, 7, 1) == 0 ? "" : "Нет связи; ";

            switch (typeDevice)
            {
                case 1: // РУ-2УВ
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                case 16: //  ProxyKey
                case 21: //  Кронштейн
                    // In this method a set battery bit means the battery is good, so a text
                    // appears when the bit is 0. getStateDeviceFault reads the same bit the other
                    // way round.
                    str += getIntFromByte(state, 0, 1) == 1 ? "" : "Батарея 1 - Разряжена; ";
                    str += getIntFromByte(state, 1, 1) == 1 ? "" : "Батарея 2 - Разряжена; ";
                    break;
                case 5: //  PICOprotect ключника Б
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 12: //  СМК 603
                case 13: //  СМК 606
                case 14: //  Обнаружить
                    str += getIntFromByte(state, 0, 1) == 1 ? "" : "Батарея - Разряжена; ";
                    break;
            }

            switch (typeDevice)
            {
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 12: //  СМК 603
                case 13: //  СМК 606
                case 14: //   Обнаружить
                case 16: //   Обнаружить 
                case 21: //   Обнаружить короткий
                    str += getIntFromByte(state, 2, 1) == 1 ? "Неисправность; " : "";
                    break;
            }

            switch (typeDevice)
            {
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 16: //   Обнаружить 
                case 21: //   Обнаружить короткий
                    str += getIntFromByte(state, 5, 1) == 1 ? "Корпус открыт; " : "";
                    break;
                case 5: //  PICOprotect ключника Б
                    // For type 5 the case-open flag is bit 3. The other types use bit 5.
                    str += getIntFromByte(state, 3, 1) == 1 ? "Корпус открыт; " : "";
                    break;
            }

            switch (typeDevice)
            {
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                    str += getIntFromByte(state, 6, 1) == 1 ? "Пожар2" : "";
                    break;
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                    str += getIntFromByte(state, 6, 1) == 1 ? "Тревога" : "";
                    break;
            }

            //Дополнительное состояние
            switch (typeDevice)
            {
                case 16: //   Обнаружить
                    str += getIntFromByte(state, 3, 1) == 1 ? "Нет внешнего питания; " : "";
                    break;
                case 14: //  Обнаружить
                    str += getIntFromByte(state, 3, 1) == 1 ? "Нет сети; " : "";
                    break;
            }
            
            // The result always starts with " (" and ends with ")", so a device with no flags
            // gives " ()".
            str += ")";

            return str;
        }

        /// <summary>
        /// Состояние приборов в не неисправности (только неисправности)
        /// Метод для выборки
        /// </summary>.
        /// <param name="typeDevice"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static string getStateDeviceFault(int typeDevice, byte state)
        {
            string str = " (";

            str += getIntFromByte(state, 7, 1) == 0 ? "" : "Нет связи; ";

            switch (typeDevice)
            {
                case 1: // РУ-2УВ
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                case 16: //  ProxyKey
                case 21: //  Кронштейн
                    // Here a set bit means discharged, which is the opposite of getStateDevice.
                    // That is why the two methods are not interchangeable.
                    str += getIntFromByte(state, 0, 1) == 1 ? "Батарея 1  - Разряжена; " : "";
                    str += getIntFromByte(state, 1, 1) == 1 ? "Батарея 2 - Разряжена; " : "";
                    break;
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 12: //  СМК 603
                case 13: //  СМК 606
                    str += getIntFromByte(state, 0, 1) == 1 ? "Батарея - Разряжена; " : "";
                    break;
                // Types 5 and 14 report bit 0 as a power fault, not as a battery.
                case 5: //  PICOprotect
                case 14: //  Обнаружить
                    str += getIntFromByte(state, 0, 1) == 1 ? "Питание - Неисправно; " : "";
                    break;
            }

            switch (typeDevice)
            {
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 14: //   Обнаружить
                case 16: //   Обнаружить 
                case 21: //   Обнаружить короткий
                    str += getIntFromByte(state, 2, 1) == 1 ? "Неисправность; " : "";
                    break;
                case 12: //  СМК 603
                case 13: //  СМК 606
                    str += getIntFromByte(state, 2, 1) == 1 ? "Неисправность датчика; " : "";
                    break;
            }

            switch (typeDevice)
            {
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                case 16: //   Обнаружить 
                case 21: //   Обнаружить короткий
                    str += getIntFromByte(state, 5, 1) == 1 ? "Корпус открыт; " : "";
                    break;
                case 5: //  PICOprotect ключника Б
                    str += getIntFromByte(state, 3, 1) == 1 ? "Корпус открыт; " : "";
                    break;
            }

            switch (typeDevice)
            {
                case 2: //  РУ-3УВ
                case 4: //  РУ-2арУВ
                    str += getIntFromByte(state, 6, 1) == 1 ? "Пожар2" : "";
                    break;
                case 6: //  \"ИЗУМРУД\"
                case 7: //   СТРАЖ
                case 8: //  СТРАЖ-1, СТРАЖ-2
                    str += getIntFromByte(state, 6, 1) == 1 ? "Тревога" : "";
                    break;
            }
            
            //Дополнительное состояние
            switch (typeDevice)
            {
                case 16: //   Обнаружить
                    str += getIntFromByte(state, 3, 1) == 1 ? "Нет внешнего питания; " : "";
                    break;
                case 14: //  Обнаружить
                    str += getIntFromByte(state, 3, 1) == 1 ? "Нет сети; " : "";
                    break;
            }

            str += ")";

            return str;
        }

        /// <summary>
        /// Возврат тип события по событию из журнала
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public static int getEventType(int ev)
        {
            // Events not listed, and 5, 21, 23, 25, return -1.
            int n = -1;

            switch (ev)
            {                
                case 1:
                case 2:
                    n = 3; //Постановка Снятие
                    break;
                case 3:
                    n = 1;
                    break;
                case 4:
                    n = 2;
                    break;                
                case 6:
                    n = 0;
                    break;
                case 7:
                    n = 2;
                    break;
                case 19:
                    n = 0;
                    break;
                case 20:
                    n = 0;
                    break;
                case 22:
                    n = 0;
                    break;
                case 24:
                    n = 1;
                    break;
                case 26:
                    n = 2;
                    break;
                case 27:
                    n = 0;
                    break;                
                case 33:
                    n = 1;
                    break;
                case 51:
                    n = 1;
                    break;                
                case 55:
                    n = 0;
                    break;
                case 72:
                    n = 0;
                    break;
                case 73:
                    n = 0;
                    break;                
                case 228:
                    n = 1;
                    break;
                case 5:
                case 21:
                case 23:
                case 25:
                    n = -1;
                    break;
                default:
                    n = -1;
                    break;
            }

            return n;
        }

        /// <summary>
        /// Возвращает строку по ИД настройки
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sett"></param>
        public static void getSettingDeviceString(int type, int sett, List<arrFieldObj> arr)
        {
        }

        /// <summary>
        /// Конвертация адреса зоны в число
        /// </summary>
        /// <param name="numm"></param>
        /// <returns></returns>
        public static byte[] NummToZonaAdress(int numm)
        {
            // The cast keeps only the low 16 bits. Element [0] is the low byte, which the event
            // texts use as the zone number.
            return BitConverter.GetBytes((short)numm);
        }

        /// <summary>
        /// Конвертация типа прибора в тип устройства для определения в каком устройстве расположена зона
        /// </summary>
        /// <param name="typeDevice"></param>
        /// <returns></returns>
        public static int TypeZoneToDevice(int typeDevice)
        {
            int n = -1;

            switch (typeDevice)
            {
                case 2:
                case 3:
                case 4:
                    n = 0;
                    break;

                case 6:
                case 7:
                case 8:
                    n = 1;
                    break;
                case 1:
                case 5:
                    n = 2;
                    break;
            }

            return n;
        }

        /// <summary>
        /// Конвертация типа интерфейсов услуг, отображаемые внутрении счетчиками устройства
        /// в стринг
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string getNameInterfice(int type)
        {
            string str = "";
            switch (type)
            {
                case 0:
                    str = "csd sim1";
                    break;
                case 1:
                    str = "csd sim2";
                    break;
                case 2:
                    str = "gprs sim1";
                    break;
                case 3:
                    str = "gprs sim2";
                    break;
                case 4:
                    str = "wi-fi";
                    break;
                case 5:
                    str = "ethernet";
                    break;
                case 6:
                    str = "sms sim1";
                    break;
                case 7:
                    str = "sms sim2";
                    break;
            }

            return str;
        }

        /// <summary>
        /// Создать пустую таблицу для управлением реледом
        /// </summary>
        /// <returns></returns>
        public static DataTable fillTableRelay()
        {
            DataTable dt = new DataTable();
            DataColumn dc;

            dc = new DataColumn("IdElement", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("IdClassOfElement", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("IdExamle", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("IdClassOfExamle", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("Status", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("ToolTipText", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("DescriptionTextRtf", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("EditStatus", typeof(int));
            dt.Columns.Add(dc);

            return dt;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Получает картинку из БД
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="query"></param>
        public static Image getImgOfDb(OleDbConnection conn, string query)
        {
            Bitmap bmp1 = new Bitmap(32, 32);
            IntPtr hBmp1 = bmp1.GetHbitmap();
            Image img1 = Image.FromHbitmap(hBmp1);
            DeleteObject(hBmp1);
            bmp1.Dispose();

            DataSet ds = new DataSet();
            DataView dv;
            OleDbDataAdapter adp = new OleDbDataAdapter();
            adp.SelectCommand = new OleDbCommand();
            adp.SelectCommand.CommandText = query;
            adp.SelectCommand.Connection = conn;

            adp.Fill(ds);

            // Nothing is caught here. A query error or a non-binary first column throws to the
            // caller. With no rows, an empty 32x32 image is returned.
            dv = new DataView(ds.Tables[0]);

            if (dv.Count != 0)
            {
                // The stream is not closed. GDI+ needs the stream to remain open for as long as an
                // image loaded from it is in use.
                MemoryStream ms = new MemoryStream((byte[])dv[0][0]);
                img1.Dispose();
                img1 = Image.FromStream(ms);
            }

            return img1;          
        }
        
        /// <summary>
        /// Конвертация ASCII массива байт в строку
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        public static string AsciiArrayToString(byte[] ascii)
        {
            string str = "";
            for (int i = 0; i < ascii.Length; i++)
            {
                int j = 0;

                // Bytes 177..255 are shifted up by 0x350 into the Cyrillic block of Unicode; for
                // example 0xC0 (192) + 0x350 = 0x410, which is 'А'. Lower bytes pass through
                // unchanged. A byte never exceeds 255, so the upper bound of the test is never
                // what stops it.
                if (ascii[i] >= 177 && ascii[i] <= 257)
                    j = ascii[i] + 0x350;
                else
                    j = ascii[i];

                str += Char.ConvertFromUtf32(j);
            }

            return str;
        }

        /// <summary>
        /// Конвертация ASCII массива байт в строку исключая символы 255 и 0
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        public static string AsciiArrayToStringNo255And0(byte[] ascii)
        {
            string str = "";
            for (int i = 0; i < ascii.Length; i++)
            {
                // The first 0 or 255 ends the text. Nothing after it is decoded, even if printable
                // bytes follow.
                if (ascii[i] == 0 || ascii[i] == 255)
                    break;

                int j = 0;
                
                // Same mapping as in AsciiArrayToString: 192 + 0x350 = 0x410 ('А'). It is applied
                // only to bytes before the first 0 or 255.
                if (ascii[i] >= 177 && ascii[i] <= 257)
                    j = ascii[i] + 0x350;
                else
                    j = ascii[i]; 
                
                str += Char.ConvertFromUtf32(j);
            }

            return str;
        }

        /// <summary>
        /// Конвертация строки в ASCII массив байт
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] ToAsciiArray(string str)
        {
            if (str == null)
                str = "";

            // Создание ASCII-кодировки
            ASCIIEncoding encAscii = new ASCIIEncoding();

            // Конвертация
            byte[] asciiChars = encAscii.GetBytes(str); 
            
            //Замена заглавной буквой е на латинскую E
            str = str.Replace("Ё", "Е");

            //Замена строчной буквой е на латинскую e
            str = str.Replace("ё", "е");

            for (int i = 0; i < str.Length; i++)
            {
                int j = Char.ConvertToUtf32(str, i);
                
                // This is the reverse of the 0x350 shift: 'А' (0x410) becomes 0xC0. The Ё/ё
                // replacement above runs first, so those letters go out as Е/е. Each character
                // writes to the same index it has in the string, which works because the buffer
                // came from encoding a string of the same length.
                if (j >= 1025 && j <= 1105)
                {
                    asciiChars[i] = (byte)(Char.ConvertToUtf32(str, i) - 0x350);
                }
                else
                {
                    asciiChars[i] = (byte)(Char.ConvertToUtf32(str, i));
                }
            }

            return asciiChars;
        }
        
        /// <summary>
        /// Возвращает массив с типом зоны по её конфигурации
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static byte[] getMaskZone(List<LinesIN> lines)
        {
            byte[] mask = new byte[5];

            foreach (LinesIN line in lines)
            {
                // The byte index is (line number - 1) / 8 and the bit is (line number - 1) % 8. Five
                // bytes hold 40 bits, and a line number above 40 throws
                // IndexOutOfRangeException.
                mask[(line._nummLine - 1) / 8]
                    = getByteFromInt(mask[(line._nummLine - 1) / 8], 1, (line._nummLine - 1) % 8, 1);
            }

            return mask;
        }

        /// <summary>
        /// Отсечение 16битного числа(иногда на конце содержится одно число, которое явно не относится к этим данным-сепоратор)
        /// оставляет середину числа, точнее отсекает сепаратор
        /// </summary>
        /// <param name="b"></param>
        /// <param name="sep"></param>
        /// <returns></returns>
        public static byte[] seporatorArrByte(byte[] b, int sep)
        {
            byte[] ba = new byte[b.Length];

            int localIndex = 0;
            int start = -1;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] != sep)
                {
                    if (start < 0) start = i;
                    localIndex = i + 1;
                }
            }
            if (start < 0) start = localIndex;
            Array.Copy(b, start, ba, 0, localIndex - start);

            // The result holds the bytes from the first to the last byte that differs from sep.
            // It is empty when every byte equals sep.
            Array.Resize(ref ba, localIndex - start);

            return ba;
        }

        /// <summary>
        /// Конвертация строки вида "1010001" в массив байтов вида {1,0,1,0,0,0,1}
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] getArrByteFromString(string str)
        {
            byte[] b = new byte[str.Length];

            for (int i = 0; i < str.Length; i++)
            {
                // Every character must be a decimal digit, or int.Parse throws. "1010" becomes {1,
                // 0, 1, 0}.
                b[i] = (byte)int.Parse(str[i].ToString());
            }

            return b;
        }

        /// <summary>
        /// Возвращает количество элементов в массиве, с значением по номеру
        /// </summary>
        /// <param name="b"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int countIndexArr(int[] b, int value)
        {
            int count = 0;
            foreach (int i in b)
            {
                if (i == value)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Конвертация температуры в число
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static byte convertTemperatureInByte(int t)
        {
            // Negative temperatures use two's complement: -10 becomes 246.
            return (byte)t;
        }

        /// <summary>
        /// конвертация 8битного числа в температуру
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int convertByteInTemperature(byte b)
        {
            // This is the inverse of convertTemperatureInByte: 246 becomes -10.
            sbyte a = (sbyte)b;
            return a;
        }

        /// <summary>
        /// заполняет массив определеным числом
        /// </summary>
        /// <param name="b">массив байт</param>
        /// <param name="value">заполняемое число</param>
        /// <returns></returns>
        public static byte[] fillArrayByte(byte[] b, int value)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // byte от 0 до 255.
                b[i] = (byte)value;
            }

            return b;
        }

        /// <summary>
        /// Сравнивает два массива(b1==b2) true
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        public static bool comparArr(byte[] b1, byte[] b2)
        {
            bool retb = true;
            int i = 0;
            // Arrays of different length are never equal. This method and the next throw when
            // either array is null.
            if (b1.Length == b2.Length)
            {
                foreach (byte b in b1)
                {
                    if (b != b2[i])
                        retb = false;
                    i++;
                }
            }
            else
                retb = false;
            return retb;
        }

        /// <summary>
        /// Сравнивает два массива(b1==b2) true
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        public static bool comparArrInt(int[] b1, int[] b2)
        {
            bool retb = true;
            int i = 0;
            if (b1.Length == b2.Length)
            {
                foreach (int b in b1)
                {
                    if (b != b2[i])
                        retb = false;
                    i++;
                }
            }
            else
                retb = false;
            return retb;
        }

        /// <summary>
        /// получает контрольную сумму для записи
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public static byte calcCheckSumm(byte[] bt)
        {
            int checkSum = 0;
            for (int i = 0; i < bt.Length - 1; i++)
            {
                checkSum += bt[i];
            }

            // The last byte of the array is the checksum slot and is left out of the sum. Example:
            // data 0x10, 0x20 followed by the slot gives a sum of 0x30, so the result is 255 - 48
            // = 207.
            return (byte)(255 - (checkSum & 0xFF));
        }

        /// <summary>
        /// получает контрольную сумму для записи FW
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public static int calcCheckSummFW(byte[] bt)
        {
            int checkSum = 0;
            for (int i = 0; i < bt.Length; i++)
            {
                checkSum += bt[i];
            }

            // Every byte is summed here. When the low byte of the sum is 0 the result is 256, not
            // 0, so callers must mask it with 0xFF (as validKCStringFW does).
            return 256 - (checkSum & 0xFF);
        }

        /// <summary>
        /// конвертация инта в байт
        /// </summary>
        /// <param name="b"></param>
        /// <param name="value"></param>
        /// <param name="pos"></param>
        /// <param name="countBit"></param>
        /// <returns></returns>
        public static byte getByteFromInt(int b, int value, int pos, int countBit)
        {
            // Subtraction binds tighter than <<, so this is ((1<<countBit)-1)<<pos. Example:
            // countBit 1, pos 3 gives 1<<3 = 8, and ~8 clears only bit 3. Value must fit in
            // countBit bits, or it spills into the neighbouring bits.
            int mask = ~((1 << countBit) - 1 << pos);
            b = b & mask;
            b |= value << pos;

            return (byte)b;
        }

        /// <summary>
        /// записывает в каждый бит определенное кол-во бит
        /// </summary>
        /// <param name="b"></param>
        /// <param name="numm"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static byte getByteFromInt(int b, int numm, int pos)
        {
            if (numm < 0) numm = 0;
            b = b;
            // This adds instead of OR-ing. Bits that are already set carry into higher bits (1 +
            // (1<<0) = 2), so the target bits are expected to be zero. Negative counts are clamped
            // to 0 first.
            b += numm << pos;

            return (byte)b;
        }

        /// <summary>
        /// возвращает инт из байт
        /// </summary>
        /// <param name="b"></param>
        /// <param name="shiftCountBit"></param>
        /// <returns></returns>
        public static int getIntFromByte(int b, int shiftCountBit, int mask)
        {
            // Mask is applied after the shift, so mask 1 reads a single bit. Example: b =
            // 0b1000_0100, shift 2 gives 1.
            int retInt = ((b >> shiftCountBit) & mask);

            return retInt;
        }

        /// <summary>
        /// Преобразует данные, считанные из памяти, в строку:
        /// </summary>
        /// <param name="data">Массив байт для преобразования.</param>
        /// <returns>
        /// Строка в кодировке ASCII.
        /// </returns>
        public static string getStringFromArrByte(byte[] data)
        {
            Encoding asciiEncoding = Encoding.ASCII;
            return asciiEncoding.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Возвращает строку с телефоном, он содержится в байтах который без потерь можно представить в виде символов
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string getStringFromArrBytesPhone(byte[] b)
        {
            string phone = "";
            foreach (byte bb in b)
            {
                // 0xFB means '+', 0xEE means 'w' and 0xFF is padding that adds nothing. Any other
                // byte is appended as its decimal value, so digits are expected as 0..9.
                if (bb == 0xFB)
                    phone += "+";
                else if (bb == 0xEE)
                    phone += "w";
                else if (bb == 0xFF)
                    phone = phone ?? "";
                else
                    phone += bb.ToString();
            }

            return phone;
        }

        /// <summary>
        /// Формирует пакет для записи строки из 16 байт
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="nummStr"></param>
        /// <returns></returns>
        public static byte[] getPocketToWrite(byte[] bb, int nummStr)
        {
            // The layout is fixed: a 5-byte header, 16 data bytes and the checksum, 23 bytes in
            // total. The size in ba[0] must match the array length.
            byte[] ba = new byte[23];
            ba[0] = (byte)(23);                                 //размер пакета
            ba[1] = (byte)(0xFF);                               //код пакета
            ba[2] = (byte)(44);                                 //КПП
            ba[3] = (byte)(0);                                  //сч посылки
            ba[4] = (byte)(0);                                  //сч буфера
            // Row nummStr takes the 16 bytes starting at nummStr*16. For example, row 2 copies
            // bb[32..47] into ba[5..20]. bb must reach at least (nummStr+1)*16 bytes.
            int index = nummStr * 16;
            for (int i = 0; i < 16; i++)
            {
                ba[(i + 5)] = bb[index];                        //байты данных
                index++;
            }
            // Byte 22 is the slot that calcCheckSumm skips, so the checksum covers bytes 0..21.
            ba[22] = calcCheckSumm(ba);                   //контр сумм
            return ba;
        }

        /// <summary>
        /// Функция создает строку, где записаны зоны, которые у нас указаны в маске
        /// </summary>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static string ArrStringZonePobitno(byte[] mask)
        {
            string str = "";
            for (int i = 0; i < 40; i++)
            {
                // One byte per zone, not one bit. The mask must hold at least 40 bytes.
                if (mask[i] == 1)
                {
                    if (str != "") str += ", " + (i + 1).ToString();
                    else str += (i + 1).ToString();
                }

            }
            return str;
        }

        /// <summary>
        /// Функция создает строку, где записаны зоны, которые у нас указаны в маске
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="countZone"></param>
        /// <returns></returns>
        public static string ArrStringZone(string text, byte[] mask, int countZone)
        {
            string str = "";
            for (int i = 0; i < countZone; i ++)
            {
                // Zone i is bit i % 8 of mask[i / 8]. Zone 10 (i = 9) is bit 1 of mask[1]. The
                // mask needs at least (countZone + 7) / 8 bytes.
                int t = i / 8;
                int k = mask[t];

                int q = getIntFromByte(k, i - t * 8, 1);
                if (q == 1)
                {
                    str += text + " " + (i + 1).ToString() + ", ";
                }
            }
            return str;
        }

        /// <summary>
        /// Функция создает строку, где записаны зоны, которые у нас указаны в маске
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static string ArrStringZone(string text, byte[] mask, List<RR> lines)
        {
            string str = "";
            for (int i = 0; i < lines.Count; i++)
            {
                int t = i / 8;
                int k = mask[t];

                int q = getIntFromByte(k, i - t * 8, 1);
                // A bit only counts when the matching RR has a device, meaning _typeDevice is not
                // -1.
                if (q == 1 && lines[i]._typeDevice != -1)
                {
                    str += text + " " + (i + 1).ToString() + ", ";
                }
            }
            return str;
        }

        /// <summary>
        /// Функция создает строку, где записаны зоны, которые у нас указаны в маске
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="countZone"></param>
        /// <returns></returns>
        public static string ArrStringZoneCobalt(byte[] mask, int countZone)
        {
            string str = "";
            string text = "";
            for (int i = 0; i < countZone; i++)
            {
                // Only positions 0..4 have names. For i of 5 or more, the text from position 4 is
                // reused.
                switch (i)
                {
                    case 0:
                    case 1:
                    case 2:
                        text = "Зона №" + (i + 1).ToString() + ", ";
                        break;
                    case 3:
                        text = "Полюс-GL, ";
                        break;
                    case 4:
                        text = "Дип-А, " ;
                        break;
                }
                int t = i / 8;
                int k = mask[t];

                int q = getIntFromByte(k, i - t * 8, 1);
                if (q == 1)
                {
                    str += text ;
                }
            }
            return str;
        }

        /// <summary>
        /// Функция создает строку, где записаны ПЦН, которые у нас указаны в маске
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="countPCN"></param>
        /// <returns></returns>
        public static string ArrStringPCN(byte mask, int countPCN)
        {
            string str = "";
            for (int i = 0; i < countPCN; i++)
            {
                // Bit i of the single mask byte is ПЦН i + 1, so countPCN should not exceed 8.
                int q = getIntFromByte(mask, i, 1);
                if (q == 1)
                {
                    if (str != "") str += "ПЦН " + (i + 1).ToString() + ", ";
                    else str += "ПЦН " + (i + 1).ToString() + ", ";
                }
            }
            return str;
        }

        /// <summary>
        /// Разбирает строку из IP адреса. Между октетами символ разделителя
        /// после такой конвертации, ip можно записать в память как есть.
        /// </summary>
        /// <param name="ip">Строка с ip-адресом.</param>
        /// <param name="sepLiteral">Символ разделителя октетов.</param>
        /// <returns>
        /// Массив из 4 октетов ip-адреса.
        /// </returns>
        public static byte[] convertIPStrintToArrByte(string ip, char sepLiteral = '.')
        {
            string[] octets;

            byte[] ipV4 = new byte[4];

            octets = ip.Split(new char[] { sepLiteral }, 4);
            if (octets.Length == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (octets[i].Trim() != "")
                    {
                        ipV4[i] = (Byte)int.Parse(octets[i].Replace(" ", ""));
                    }
                }
            }
            return ipV4;
        }

        /// <summary>
        /// преобразование IP адреса из массива байт в строку
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static string convertIPArrByteToStrint(byte[] ip)
        {
            string strIp = "";

            // At least 4 bytes are required, and bytes after the fourth are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i != 0) strIp += ".";
                strIp += ip[i].ToString();
            }
            return strIp;
        }

        /// <summary>
        /// конвертация idЛавина из конфигуратора в канал прибора
        /// </summary>
        /// <param name="canal"></param>
        /// <returns></returns>
        public static int convertIdCanalRaldadorToConf(int canal)
        {
            int retCode = -1;
            switch (canal)
            {
                // Raldador channel ids 1..3 map to panel values. Any other id gives -1.
                case 1:
                    retCode = 0;
                    break;
                case 2:
                    retCode = 0xFF;
                    break;
                case 3:
                    retCode = 2;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Проверяет загружаемый файл Прошивки, на правильность выборки msg.txt
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool validKCStringFW(string str)
        {
            bool b = false;

            byte KpPerd = byte.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // The checksum is the two hex characters just before the last two. The final four
            // characters are excluded from the checked data. Example: "0A0BF5xx" checks the bytes
            // 0A, 0B against F5.
            int KpPer = byte.Parse(str.Substring(str.Length - 4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Записание набора байтов
            byte[] m = new byte[(str.Length - 4) / 2];// Пакет без КС
            for (int i = 0; i < str.Length - 4; i += 2)
            {
                m[i / 2] = byte.Parse(str.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            // The mask turns a result of 256 from calcCheckSummFW into 0, so it can be compared
            // with a single byte.
            if (KpPer == (Func.calcCheckSummFW(m) & 0xFF))
            {
                b = true;
            }
            return b;
        }

        /// <summary>
        /// Конвертация строки sernum hex, 4-х байтное значение
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] getSernumHex(string hex)
        {
            string strTemp = hex;
            int countTrueChar = hex.Length / 2;
            // An odd number of digits gets one leading zero, then the value is padded to 8 digits.
            // "ABC" becomes "00000ABC", which gives {00, 00, 0A, BC} with the high byte first.
            // With more than 8 digits, only the first 8 characters are read.
            if (hex.Length - countTrueChar * 2 != 0)
            {
                countTrueChar++;
                strTemp = "0" + strTemp;
            }

            for (int i = 0; i < (4 - countTrueChar); i++)
            {
                strTemp = "00" + strTemp;
            }

            byte[] b = new byte[4];
            
            for (int i = 3; i >= 0; i--)
            {
                string str = strTemp.Substring(i * 2, 2);
                b[i] = (byte)(int.Parse(str, System.Globalization.NumberStyles.HexNumber));
            }

            return b;
        }

        /// <summary>
        /// формирует правильный стиль текста грида
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public static GridCellStyle getFontTextGrid(vDataGridView dgv)
        {

            // The shared theme style object is returned with its font changed. It is not a copy
            // made for this grid.
            GridCellStyle gcs = GridTheme.GetDefaultTheme(dgv.VIBlendTheme).GridCellStyle;

            if (gcs != null)
                gcs.Font = new System.Drawing.Font("Arial", (float)(9.75), System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(204)));

            return gcs;
        }

        /// <summary>
        /// формирует правильный шрифт текста
        /// </summary>
        /// <returns></returns>
        public static Font getFontText()
        {
            return new System.Drawing.Font("Arial", (float)(9.75), System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        }

        /// <summary>
        /// Формирутет дни недели по номеру дня
        /// </summary>
        /// <param name="numm"></param>
        /// <returns></returns>
        public static string getStringWeekDay(int numm)
        {
            string strNameDay = "";
            switch (numm)
            {
                case 0:
                    strNameDay = "Праздник";
                    break;
                case 1:
                    strNameDay = "Понедельник";
                    break;
                case 2:
                    strNameDay = "Вторник";
                    break;
                case 3:
                    strNameDay = "Среда";
                    break;
                case 4:
                    strNameDay = "Четверг";
                    break;
                case 5:
                    strNameDay = "Пятница";
                    break;
                case 6:
                    strNameDay = "Суббота";
                    break;
                case 7:
                    strNameDay = "Воскресенье";
                    break;
            }

            return strNameDay;
        }

        /// <summary>
        /// Возвращает время по кол-ву минут в дне
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static DateTime getDTDateTime(int x)
        {
            DateTime time = new DateTime(2013, 5, 5, 10, 10, 10);
            try
            {
                int hour = 0;
                int min = 0;
                if (x < 60)
                    min = x;
                else if (x >= 60)
                {
                    hour = x / 60;
                    min = x - hour * 60;
                }
                // Hours of 24 or more (x ≥ 1440) make DateTime throw. The catch then returns the
                // 10:10:10 fallback. Only the time of day is meant to be used.
                time = new DateTime(2013, 5, 5, hour, min, 0);
            }
            catch { }
            return time;
        }

        /// <summary>
        /// Возвращает время от секунд
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static DateTime getDTDateTimeSec(int x)
        {
            DateTime time = new DateTime(2013, 5, 5, 10, 10, 10);
            try
            {
                int hour = 0;
                int min = 0;
                int sec = 0;
                // Example: 3725 s gives 1 h, 2 min, 5 s. 86400 s or more falls back to 10:10:10.
                hour = x / (60 * 60);
                min = (x - hour * (60 * 60)) / 60;
                sec = x - (hour * (60 * 60) + min * 60);
                time = new DateTime(2013, 5, 5, hour, min, sec);
            }
            catch { }
            return time;
        }

        /// <summary>
        /// конвертировать секунды в строки мин/сек
        /// </summary>
        /// <param name="xSec"></param>
        /// <returns></returns>
        public static string getStringDateTimeMinSec(int xSec)
        {
            int hour = 0;
            int min = 0;
            if (xSec < 60)
                min = xSec;
            else if (xSec > 60)
            {
                // Here "hour" holds minutes and "min" holds seconds. 125 gives "2 мин 5 сек".
                hour = xSec / 60;
                min = xSec - hour * 60;
            }
            // On exact minutes the seconds are 0 and omitted: 120 gives "2 мин". An input of 0
            // gives "".
            if (xSec % 60 == 0)
            {
                hour = xSec / 60;
            }
            return (hour == 0 ? "" : hour + " мин ") + (min == 0 ? "" : min + " сек");
        }

        /// <summary>
        /// Возвращает строку со временем по кол-ву минут в дне
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string getStringDateTime(int x)
        {
            int hour = 0;
            int min = 0;
            if (x < 60)
                min = x;
            else if (x >= 60)
            {
                hour = x / 60;
                min = x - hour * 60;
            }
            // Parts are not zero-padded: 65 gives "1:5".
            return hour + ":" + min;
        }

        /// <summary>
        /// конвертирование сек в форе 
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string getStringDateTimeSec(int x)
        {
            int hour = 0;
            int min = 0;
            int sec = 0;
            hour = x / (60 * 60);
            min = (x - hour * (60 * 60)) / 60;
            sec = x - (hour * (60 * 60) + min * 60);
            // Parts are not zero-padded: 3725 gives "1:2:5".
            return hour + ":" + min + ":" + sec;
        }

        /// <summary>
        /// Заполнение Комбо бокса данными по времени, с шого по какой, и с каким шагом
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        /// <param name="afterText"></param>
        /// <param name="nullText"></param>
        /// <param name="selectIndex"></param>
        /// <returns></returns>
        public static ComboBox fillComboBox(ComboBox cb, int start, int end, int step,
                                             string afterText, string nullText, int selectIndex)
        {
            cb.Items.Clear();
            int indexInArr = 0;
            // step must be positive, or the loop never ends when start ≤ end.
            for (int i = start; i <= end; i += step)
            {
                ListItem li = new ListItem();
                // The value 0 is shown as nullText, and every other value as the number plus
                // afterText.
                if (i == 0)
                {
                    li.Text = nullText;
                    li.Value = i;

                    cb.Items.Add(li);

                    // An item is selected only if selectIndex equals one of the generated values.
                    // It is matched as a value, not as a list position.
                    if (i == selectIndex)
                        cb.SelectedIndex = indexInArr;

                    indexInArr++;
                }
                else
                {
                    li.Text = i.ToString() + afterText;
                    li.Value = i;

                    cb.Items.Add(li);

                    if (i == selectIndex)
                        cb.SelectedIndex = indexInArr;

                    indexInArr++;
                }

            }

            // If selectIndex matched no value, the first item is selected.
            if (cb.Items.Count != 0 && (cb.SelectedIndex == -1))
                cb.SelectedIndex = 0;

            return cb;
        }

        /// <summary>
        /// Заполнение Комбо бокса данными по времени, с шого по какой, и с каким шагом
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        /// <param name="nullText"></param>
        /// <param name="selectIndex"></param>
        /// <returns></returns>
        public static ComboBox fillComboBoxMinSec(ComboBox cb, int start, int end, 
                                                int step, string nullText, int selectIndex)
        {
            cb.Items.Clear();
            int indexInArr = 0;
            for (int i = start; i <= end; i += step)
            {
                ListItem li = new ListItem();

                if (i == 0)
                {
                    li.Text = nullText;
                    li.Value = i;

                    cb.Items.Add(li);

                    if (i == selectIndex)
                        cb.SelectedIndex = indexInArr;

                    indexInArr++;
                }
                else
                {
                    // Non-zero values are shown as minutes and seconds, for example 90 as "1 мин
                    // 30 сек".
                    li.Text = getStringDateTimeMinSec(i);
                    li.Value = i;

                    cb.Items.Add(li);

                    if (i == selectIndex)
                        cb.SelectedIndex = indexInArr;

                    indexInArr++;
                }

            }

            // If selectIndex matched no value, the first item is selected.
            if (cb.Items.Count != 0 && (cb.SelectedIndex == -1))
                cb.SelectedIndex = 0;

            return cb;
        }

        #region Работа с 16бит строками и полями строкового типа

        /// <summary>
        /// конвертация строки в массив байтов в 16бит строке
        /// </summary>
        /// <param name="b"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static string getTextVarLen(byte[] b, ref int pos)
        {
            if (pos >= b.Length)
                return "";

            string str = "";
            int byteEnd = 0;

            // The length byte counts the text plus its terminating zero. So count 3 means two
            // characters and a 0, and pos advances by count + 1 = 4.
            int count = b[pos];
            // A length that would run past the buffer yields "" and leaves pos unchanged. Callers
            // cannot tell this apart from an empty field, except that pos did not move.
            if (pos + count >= b.Length)
                return "";

            // {1, 0} is the encoding of an empty string and consumes two bytes. It matches what
            // WriteTextToArrayA writes for "".
            if (b[pos] == 1 && b[pos + 1] == 0)
            {
                pos = pos + 2;
                return "";
            }

            byteEnd = pos + 1;
            for (; byteEnd < (pos + count); byteEnd++)
            {
                // Each byte becomes a char directly, without the 0x350 Cyrillic shift used
                // elsewhere.
                str += (Char)b[byteEnd];
            }

            pos = pos + count + 1;
            return str;
        }

        /// <summary>
        /// конвертация текста в 16бит строку
        /// возвращается длина 16битной строки
        /// </summary>
        /// <param name="b"></param>
        /// <param name="txt"></param>
        /// <param name="pos"></param>
        public static int WriteTextToArrayA(byte[] b, string txt, int pos)
        {
            int countByte = 0;
            if (txt.Length == 0)
            {
                b[pos] = 0x01;
                b[pos + 1] = 0x00;
                countByte = pos + 2;
            }
            else
            {
                txt = txt.Replace("\0", "");
                // The length byte is the text length + 1 for the trailing zero. "AB" is written as
                // 3, 'A', 'B', 0. Text longer than 254 characters does not fit in the byte.
                b[pos] = (byte)(txt.Length + 1);
                for (int i = 0; i < txt.Length; i++)
                    b[pos + i + 1] = (byte)Convert.ToInt32(txt[i]);
                b[pos + txt.Length + 1] = 0x00;
                // This returns the position after the field, not its length. For "AB" at pos 10 it
                // returns 14. The caller must size b to hold pos + txt.Length + 2 bytes.
                countByte = pos + txt.Length + 2;
            }

            return countByte;
        }

        #endregion

        #region Работа с IP адреснами

        /// <summary>
        /// Проверка на IP адреса
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static bool IsIPAddress(string phone)
        {
            bool b = false;
            try
            {
                // Anything IPAddress.Parse accepts counts, including IPv6 and short forms such as
                // "1".
                IPAddress ipa = IPAddress.Parse(phone);
                b = true;
            }
            catch {}
            return b;
        }

        /// <summary>
        /// Конвертация текстоковых полей в байты, пропущены текстовые поля
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="ipa"></param>
        /// <returns></returns>
        public static bool IPStringSeparate(string phone, out byte[] ipa)
        {
            // Each part must be a number from 0 to 255, or Convert.ToByte throws. The part count
            // is not checked, so the result is not always 4 bytes.
            ipa = phone.Split('.').Select(x => Convert.ToByte(x)).ToArray();

            return true;
        }
        #endregion

        /// <summary>
        /// Функция возвращает код зоны телефона по его ID
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static int getKodStatePhone(int phone)
        {
            DataView dv = SelectDb(DBConnectionManager.connIntegr,
                "select КОД_ГОРОДА FROM МОДЕМ left join КАНАЛ on МОДЕМ.КОД_МОДЕМА = КАНАЛ.КОД_МОДЕМА where КОД_КАНАЛА = " + phone);
            // -1 means the channel or its modem was not found.
            if (isNullCount(dv))
                return Convert.ToInt32(dv[0]["КОД_ГОРОДА"]);
            else return -1;
        }

        /// <summary>
        /// Возвращает, есть ли в строке запрещенные символы(regular expression)
        /// </summary>
        /// <param name="text"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static bool banString(string text, string pattern)
        {
            return Regex.IsMatch(text, pattern);
        }

        /// <summary>
        /// Конвертация IDEN для записи в БД
        /// </summary>
        /// <param name="identif"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ConvertIdentifForDB(string identif, int type)
        {
            string sErr = "";

            // Only 7-character identifiers of a type other than 3 are rewritten: X characters are
            // dropped and "XX" is prefixed, so "X123456" becomes "XX123456".
            if ((identif.Length == 7) && type != 3)
            {
                sErr = "XX" + identif.Replace("X", "");
            }
            else
                sErr = identif;

            return sErr;
        }

        /// <summary>
        /// Функция возвращает префикс страны города по умолчанию из базы данных
        /// </summary>
        /// <returns></returns>
        public static int getDBStateDefault()
        {
            int n = 0;
            if (DBConnectionManager.connIntegr != null)
            {
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr,
                    "select КОД_ГОРОДА, НАИМЕНОВАНИЕ, КОД, ДЛИНА_ГТС, ДЛИНА_GSM, ПРЕФИКС_МЕЖГОРОДА, ПРЕФИКС_СТРАНЫ from ГОРОД where Default = true");
                if (dv != null && dv.Count != 0)
                {
                    // The country prefix comes from the city row marked Default. If there is no
                    // such row, or no connection, the result is 0.
                    n = Convert.ToInt32(dv[0]["ПРЕФИКС_СТРАНЫ"]);
                }
            }

            return n;
        }
        #region Тест-методы

        /// <summary>
        /// метод-заглушка для слияния переменных и записи блокам прибора
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int summ(int a, int b)
        {
            return a + b;
        }

        /// <summary>
        /// метод-заглушка для вещественной проверки, всегда истена
        /// </summary>
        /// <returns></returns>
        public static bool isTruee()
        {
            return true;
        }
        #endregion Закончено
        #endregion


        #endregion
    }
}
