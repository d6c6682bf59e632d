/*
 * Adds a TestInterval byte to the CommCon record and loads it, along with every inherited field,
 * from qCommConGranit. It is the base of the GT1, GT2 and GSM variants. Each of those rereads the
 * same columns from its own query and supplies its own WriteToDatabase.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommConGranit:CommCon
    {
        /// <summary>
        /// The constructors unbox this column as byte, which matches a tinyint column. It holds 0
        /// to 255.
        /// </summary>
        public byte TestInterval;


        public CommConGranit() { }
        /// <summary>
        /// Like the other loaders, this constructor takes the id into the query text and leaves
        /// fields at their defaults when no row matches.
        /// </summary>
        public CommConGranit(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommConGranit] where ID =" + id);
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

        /// <summary>
        /// Unlike the identifier properties, this setter does no database check and accepts any
        /// byte.
        /// </summary>
        public byte _TestInterval
        {
            get { return TestInterval; }
            set { TestInterval = value; }
        }
    }
}
