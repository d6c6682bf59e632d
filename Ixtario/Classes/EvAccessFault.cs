/*
 * Reads a fault-type access event by ID from the qEvAccessFault view and saves it via
 * InsertEvAccessFault or UpdateEvAccessFault. Construction fills the inherited fields from the
 * single query row, skipping nulls. WriteToDatabase sends those fields back as named parameters
 * and returns whatever the procedure's return value yields through ExecuteProcedure.
 */
using System;
using System.Linq;
using System.Data;

namespace Ixtario.Classes
{
    public class EvAccessFault : EventAccess
    {
        public EvAccessFault() { }

        public EvAccessFault(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qEvAccessFault] where ID =" + id);
            // An empty result leaves every field at its default. Several rows leave the values of
            // the last one.
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                // A DBNull column is skipped rather than assigned, so the field keeps its previous
                // value. In a fresh object that is 0, null or DateTime.MinValue.
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"]; 
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string proc = "EvAccessFault";
            // A null Caption is sent as a bare NULL, and quotes inside it are doubled by SqlText.
            // EventTime is sent as a quoted yyyy-MM-ddTHH:mm:ss string.
            string prm = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @Caption = " + SqlText(Caption) +
                ", @State = " + State +
                ", @EventTime = " + SqlTime(EventTime) +
                ", @IDConcentrator = " + IDConcentrator +
                ", @IDConCom = " + IDConCom +
                ", @IDConChannel = " + IDConChannel +
                ", @IDDevice = " + IDDevice +
                ", @IDCommunicator = " + IDCommunicator +
                ", @IDChannel = " + IDChannel +
                ", @IDObject = " + IDObject +
                 ", @IDPart = " + IDPart 
                ;
            // ID 0 chooses InsertEvAccessFault, and ID 15 would choose UpdateEvAccessFault.
            if (ID == 0) { proc = "Insert" + proc; } else { proc = "Update" + proc; }
            // The procedure's return status is captured in @id and selected as the result.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + prm + "; Select @id");
            return result;
        }
    }
}
