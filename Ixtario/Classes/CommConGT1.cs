/*
 * Represents the GT1 variant of the Granit family. It reads its row from qCommConGT1 and saves
 * through InsertCommConGT1 or UpdateCommConGT1. It replaces the inherited class check with one
 * specific to GT1. Because the class is not sealed, CommConGT2 inherits that replacement. Device
 * and identificator checks still come from CommCon.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommConGT1:CommConGranit
    {
        public CommConGT1() {}

        /// <summary>
        /// Only this query runs, because the base constructors that load data are not chained. It
        /// reads the same columns as CommConGranit, TestInterval included. When no row matches, all
        /// fields keep their defaults.
        /// </summary>
        public CommConGT1(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommConGT1] where ID =" + id);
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

        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                // This overrides the CommCon check. For example, ID 5 and value 3 give Select
                // [dbo].[CheckCommConGT1IDClass](5, 3). A result of zero or less drops the value
                // without any error.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConGT1IDClass](" + args + ")");
                if (l > 0) this.IDClass = value;
            }
        }

        /// <summary>
        /// The argument list matches the GSM variant field for field. Only the procedure name
        /// differs.
        /// </summary>
        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommConGT1";
            // The dates use the culture-independent "s" pattern inside quotes. The byte fields
            // State and TestInterval are appended as decimal digits.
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


            // An ID of 0 gives InsertCommConGT1, and any other ID gives UpdateCommConGT1.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The batch declares @id, runs the procedure with its return value stored in @id, and
            // selects it, so the method returns that value.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
