/*
 * Represents the GSM variant in the CommObj and CommTel branch. It reads its row, including
 * Priority, from qCommGSM and saves through InsertCommGSM or UpdateCommGSM. It replaces the
 * CommTel identificator check with its own function. The device check comes from CommObj, and the
 * class and number checks come from Communicator.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class CommGSM:CommTel
    {
        public CommGSM() {}
        /// <summary>
        /// Only this query fills the fields, because the loading constructors of CommTel and
        /// CommObj are not chained. When no row matches, every field keeps its default.
        /// </summary>
        public CommGSM(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommGSM] where ID =" + id);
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

                // Priority is unboxed as byte, matching the field declared in CommObj.
                if (!(row["Priority"] == DBNull.Value)) this.Priority = (byte)row["Priority"];
            }
        }

        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                // For example, ID 4 and value 300 give Select [dbo].[CheckCommGSMIdentificator](4,
                // 300). A result of zero or less leaves Identificator as it was.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommGSMIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }

        /// <summary>
        /// Builds the argument list from the fields, chooses the Insert or Update procedure by ID,
        /// and returns the value that the procedure returns.
        /// </summary>
        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommGSM";
            // Dates are quoted in the culture-independent "s" pattern. Priority and State are
            // bytes and are appended as decimal digits.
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
                ", @Identificator = " + Identificator +
                ", @Priority = " + Priority;


            // An ID of 0 gives InsertCommGSM, and any other ID gives UpdateCommGSM.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The procedure's return value is captured in @id and selected. It is returned as is
            // and not stored in ID.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
