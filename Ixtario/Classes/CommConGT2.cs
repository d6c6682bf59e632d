/*
 * Represents the GT2 variant, the sealed leaf under CommConGT1. It reads the same columns from
 * qCommConGT2 and saves through InsertCommConGT2 or UpdateCommConGT2. Its IDClass assignments
 * still go through the GT1 check inherited from CommConGT1, while device and identificator checks
 * come from CommCon.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class CommConGT2:CommConGT1
    {
        public CommConGT2() {}

        /// <summary>
        /// The implicit base call reaches only the parameterless CommConGT1 constructor, so data
        /// comes from qCommConGT2 alone.
        /// </summary>
        public CommConGT2(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommConGT2] where ID =" + id);
            foreach (System.Data.DataRow row1 in dbt.Rows)
            {
                // With several matching rows, the last one wins. With none, the fields stay at
                // their defaults.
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

        /// <summary>
        /// This replaces the GT1 save so that GT2 objects go to their own procedures. The argument
        /// list is the same as GT1's.
        /// </summary>
        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommConGT2";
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


            // An ID of 0 gives InsertCommConGT2, and any other ID gives UpdateCommConGT2.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The result is the stored procedure's return value selected through @id. It is not
            // written back into ID.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
