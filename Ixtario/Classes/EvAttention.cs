/*
 * Loads and saves one attention event (the class summary describes it as some time having passed).
 * The id constructor copies one row of the qEvAttention view into fields inherited through EvStub,
 * including the part and line ids. WriteToDatabase turns those same fields into a literal SQL
 * parameter list. It then runs InsertEvAttention when ID is 0, or UpdateEvAttention otherwise,
 * through the db object the constructor stored.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Класс "Событие внимания" - протекло какое-то время.
    /// </summary>
    public class EvAttention : EvStub
    {
        #region Конструкторы

        public EvAttention() { }

        /// <summary>
        /// A NULL column leaves its field at the value it already had. If no row has this id, only
        /// db is set. If several rows match, the last one read wins.
        /// </summary>
        public EvAttention(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The view must expose every column named below. The DataRow indexer throws
            // ArgumentException for a column name it does not have.
            DataTable table = db.SelectTableQuery("Select * from [qEvAttention] where ID =" + id);
            foreach (DataRow r in table.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                // These casts unbox, so each column must already hold exactly the CLR type named.
                // State must arrive as a byte (tinyint); a boxed int there throws
                // InvalidCastException.
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
                // The column is spelled IDConComm, while the field and the procedure parameter use
                // IDConCom.
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"];
                if (row["IDLine"] != DBNull.Value) IDLine = (int)row["IDLine"];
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
            string command = "EvAttention";
            // Caption becomes either the NULL keyword or an N-prefixed Unicode literal with each
            // single quote doubled, so it's is sent as N'it''s'. EventTime is formatted with the
            // invariant culture and a literal 'T' so the server parses it the same way under any
            // language setting. The fff specifier keeps three fractional digits and drops finer
            // ticks.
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
                ", @IDObject = " + IDObject +
                ", @IDPart = " + IDPart +
                ", @IDLine = " + IDLine;

            // ID 0 marks a record not yet stored. The insert procedure still receives @ID = 0.
            if (ID == 0)
            {
                command = "Insert" + command;
            }
            else
            {
                command = "Update" + command;
            }
            // The batch stores the procedure's return value in @id and selects it. The method
            // returns whatever ExecuteProcedure yields for that batch and leaves ID on this object
            // unchanged.
            rowCount = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + command + "] " + param + "; Select @id");

            return rowCount;
        }

        #endregion
    }
}
