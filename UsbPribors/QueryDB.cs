using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace UsbPribors
{
    /// <summary>
    /// Класс запросов в БД
    /// </summary>
    public static class QueryDB
    {
        /// <summary>
        /// Выполняется запрос в БД и возвращается список модемов для конкретного прибора
        /// </summary>
        /// <returns>Список данных</returns>
        public static DataView GetModem(string where)
        {
            DataView dv_receive = Func.SelectDb(DBConnectionManager.connIntegr, "select КОД_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ from МОДЕМ " + where);
            return dv_receive;
        }

        /// <summary>
        /// Выполняется запрос в БД и возвращается список модемов
        /// </summary>
        /// <param name="_idPribor">Код прибора</param>
        /// <param name="nummModem">Номер модема</param>
        /// <param name="identif">Идентификатор</param>
        /// <param name="pass">Пароль</param>
        /// <returns>Список данных</returns>
        public static DataView GetModemOptional(int _idPribor = -1, int nummModem = -1, int identif = -1, int pass = -1)
        {
            // Every argument left at -1 is skipped. If all four are -1, no where clause is added
            // and all modems are listed.
            string sqlWhere = "";
            if (_idPribor != -1)
            {
                // The separator is "and " with no leading space. This relies on each previous
                // fragment ending in a number followed directly by "and", for example "КОД_ПРИБОРА
                // = 5and ...".
                sqlWhere = sqlWhere + (sqlWhere != "" ? "and " : "") + "КОД_ПРИБОРА = " + _idPribor;
            }
            if (nummModem != -1)
            {
                sqlWhere = sqlWhere + (sqlWhere != "" ? "and " : "") + "НОМЕР_МОДЕМА = " + nummModem;
            }
            if (identif != -1)
            {
                sqlWhere = sqlWhere + (sqlWhere != "" ? "and " : "") + "ИДЕНТИФИКАТОР = " + identif;
            }
            if (pass != -1)
            {
                sqlWhere = sqlWhere + (sqlWhere != "" ? "and " : "") + "ПАРОЛЬ = " + pass;
            }

            // The values are concatenated as integers, so the text of the filter depends only on
            // these numbers.
            DataView dv_receive = GetModem(sqlWhere != "" ? "where " + sqlWhere : "");
            return dv_receive;
        }

        public static void DelChenalModem(int _idPribor, int numModem)
        {
            // This removes links whose source channel belongs to the modem that has the given
            // device and modem number.
            Func.InsertDb(DBConnectionManager.connIntegr, "delete "
                        + "from КАНАЛЫ_МОДЕМА "
                        + " where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ "
                        + " inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where "
                        + " КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + numModem + ")");
        }

        public static void DelChenal(int _idPribor, int numModem)
        {
            Func.InsertDb(DBConnectionManager.connIntegr, "delete from КАНАЛ "
                          + " where КОД_МОДЕМА in (select КОД_МОДЕМА from МОДЕМ where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА = " + numModem + ")");
        }


        public static void DelModem(int _idPribor, int numModem)
        {
            Func.InsertDb(DBConnectionManager.connIntegr, "delete from МОДЕМ "
                        + " where КОД_ПРИБОРА = " + _idPribor + " and НОМЕР_МОДЕМА =" + numModem);
        }

    }
}
