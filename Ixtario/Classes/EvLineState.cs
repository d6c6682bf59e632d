/*
 * Persists a state-change event for the line named in the class summary (АЛС). The class derives
 * from EvDev, so it has no IDPart or IDLine. A row of qEvLineState is read into the inherited
 * fields by the id constructor. WriteToDatabase passes the same fields back to InsertEvLineState
 * or UpdateEvLineState, depending on whether ID is 0.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Класс "Событие изменения состояния АЛС"
    /// </summary>
    public class EvLineState : EvDev
    {
        #region Конструкторы

        public EvLineState() { }

        /// <summary>
        /// Only non-NULL columns overwrite fields. A missing row leaves everything but db at its
        /// defaults, and with duplicate ids the last row read wins.
        /// </summary>
        public EvLineState(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The view must return every column read below. A column it does not have makes the
            // indexer throw.
            DataTable table = db.SelectTableQuery("Select * from [qEvLineState] where ID =" + id);
            foreach (DataRow r in table.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                // State must be stored as tinyint, because unboxing to byte accepts nothing else.
                // The other casts need int, string and DateTime columns in the same way.
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
                // The IDConComm column fills the IDConCom field.
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
            }
        }

        #endregion

        #region Переопределённые методы

        /// <summary>
        /// Записать информацию об объекте в БД.
        /// </summary>
        /// <returns>Количество затронутых строк в таблице БД или 0 при вставке (!!!).</returns>
        public override int WriteToDatabase()
        {
            int rowCount = 0;
            string command = "EvLineState";
            // The pairs end at @IDObject since this type has no part or line. Caption turns into
            // NULL or an N'...' literal with quotes doubled. EventTime is rendered with the
            // invariant culture as yyyy-MM-ddTHH:mm:ss.fff, which cuts a time such as
            // 10:15:30.1239 to 10:15:30.123.
            string param =
                "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = " + (Caption == null ? "NULL" : "N'" + Caption.Replace("'", "''") + "'") +
                ", @State = " + State +
                ", @EventTime = '" + EventTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'" +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject;

            // A zero ID selects InsertEvLineState; any other ID selects UpdateEvLineState.
            if (ID == 0)
            {
                command = "Insert" + command;
            }
            else
            {
                command = "Update" + command;
            }
            // The procedure's return code lands in @id and is selected as the only result. That
            // result is returned through ExecuteProcedure, and the object's fields stay as they
            // were.
            rowCount = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + command + "] " + param + "; Select @id");

            return rowCount;
        }

        #endregion
    }
}
