/*
 * Sits between CommObj and CommGSM and adds no fields. It loads the Communicator columns plus
 * Priority from qCommTel and replaces the identificator check with CheckCommTelIdentificator. The
 * device check comes from CommObj, and the class and number checks come from Communicator. CommGSM
 * replaces this identificator check with its own.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommTel:CommObj
    {
        public CommTel() {}
        /// <summary>
        /// Only this query fills the fields, because the loading constructors above are not
        /// chained. When no row matches, every field keeps its default.
        /// </summary>
        public CommTel(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommTel] where ID =" + id);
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

                if (!(row["Priority"] == DBNull.Value)) this.Priority = (byte)row["Priority"];
            }
        }

        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                // For example, ID 6 and value 1001 give Select
                // [dbo].[CheckCommTelIdentificator](6, 1001). A result of zero or less leaves
                // Identificator unchanged.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommTelIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }
    }
}
