/*
 * Represents an IP communicator directly under CommCon. It reads its row from qCommConIP and saves
 * through InsertCommConIP or UpdateCommConIP. It replaces the inherited device and identificator
 * checks with IP-specific SQL functions, while IDClass still goes through the CommCon check. The
 * class is sealed and adds no fields, so its save sends only the columns that all CommCon records
 * share.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class CommConIP:CommCon
    {
        public CommConIP() {}
        /// <summary>
        /// This constructor reads the CommCon columns, TestInterval excluded, from qCommConIP. When
        /// no row matches, all fields keep their defaults.
        /// </summary>
        public CommConIP(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommConIP] where ID =" + id);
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

            }
        }

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                // For example, ID 8 and value 21 give Select [dbo].[CheckCommConIPIDDevice](8,
                // 21). The field changes only on a positive result.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConIPIDDevice](" + args + ")");
                if (l > 0) this.IDDevice = value;
            }
        }

        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                // This override takes the place of the CommCon identificator check. Assignments
                // that fail the check leave Identificator unchanged without any error.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConIPIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }

        /// <summary>
        /// Builds the argument list from the common fields, picks the procedure name from ID, and
        /// returns the procedure's return value.
        /// </summary>
        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommConIP";
            // The three dates go in quotes in the culture-independent "s" pattern. All other
            // values are appended as plain decimal numbers.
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
                ", @Identificator = " + Identificator;


            // An ID of 0 gives InsertCommConIP, and any other ID gives UpdateCommConIP.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The batch runs the procedure, captures its return value in @id, and selects it, so
            // ExecuteProcedure receives that value. ID itself is left untouched.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
