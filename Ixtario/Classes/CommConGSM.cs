/*
 * Represents the GSM variant of the Granit family. It reads its row, including TestInterval, from
 * qCommConGSM and saves itself through a stored procedure chosen by whether it already has an ID.
 * The checked setters for class, device and identificator come from CommCon, and the plain
 * TestInterval setter comes from CommConGranit. Callers load or construct an object, change its
 * fields, then call WriteToDatabase, which returns the procedure's return value.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class CommConGSM:CommConGranit
    {
        public CommConGSM() {}
        /// <summary>
        /// This constructor does not chain to the CommConGranit loader, so only this query fills
        /// the fields, TestInterval included. When no row matches, all fields keep their defaults.
        /// </summary>
        public CommConGSM(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommConGSM] where ID =" + id);
            foreach (System.Data.DataRow row1 in dbt.Rows)
            {
                this.row = row1;

                if (!(row["ID"] == DBNull.Value)) this.ID = (int)row["ID"];
                if (!(row["IDClass"] == DBNull.Value)) this.IDClass = (int)row["IDClass"];
                if (!(row["Caption"] == DBNull.Value)) this.Caption = (string)row["Caption"];
                if (!(row["State"] == DBNull.Value)) this.State = (byte)row["State"];
                if (!(row["ChangeDate"] == DBNull.Value)) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (!(row["CreateDate"] == DBNull.Value)) this.CreateDate = (DateTime)row["CreateDate"];
                if (!(row["Condition"] == DBNull.Value)) this.Condition = (int)row["Condition"];
                if (!(row["ConditionTime"] == DBNull.Value)) this.ConditionTime = (DateTime)row["ConditionTime"];
                if (!(row["Number"] == DBNull.Value)) this.Number = (short)row["Number"];
                if (!(row["IDDevice"] == DBNull.Value)) this.IDDevice = (int)row["IDDevice"];
                if (!(row["Address"] == DBNull.Value)) this.Address = (int)row["Address"];

                if (!(row["Identificator"] == DBNull.Value)) this.Identificator = (int)row["Identificator"];

                if (!(row["TestInterval"] == DBNull.Value)) this.TestInterval = (byte)row["TestInterval"];
            }
        }

        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommConGSM";
            // Dates are written with the "s" pattern, yyyy-MM-ddTHH:mm:ss, which does not depend
            // on the current culture, and they are wrapped in quotes. Numbers and the State byte
            // are appended as plain digits.
            string args =
                "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +
                ", @Condition = " + Condition +
                ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" +
                ", @Number = " + Number +
                ", @IDDevice = " + IDDevice +
                ", @Address = " + Address +
                ", @Identificator = " + Identificator +
                ", @TestInterval = " + TestInterval;


            // An ID of 0 gives InsertCommConGSM, and any other ID gives UpdateCommConGSM.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The result is whatever ExecuteProcedure yields for the final Select @id. It is not
            // copied into ID, so calling this method again on the same object still chooses the
            // procedure by the ID it had before.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
