/*
 * Adds a Priority byte to the Communicator record and loads it, together with the common columns,
 * from qCommObj. It replaces the inherited device check with CheckCommObjIDDevice. CommTel and
 * CommIP build on this class. CommTel and its subclass CommGSM keep this device check, while
 * CommIP replaces it.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommObj:Communicator
    {
        /// <summary>
        /// The constructors unbox this column as byte. Priority_Enum names two of its possible
        /// values.
        /// </summary>
        public byte Priority;

        public CommObj() {}
        /// <summary>
        /// This constructor does not chain to the Communicator loader, so only this query fills the
        /// fields. When no row matches, they keep their defaults.
        /// </summary>
        public CommObj(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommObj] where ID =" + id);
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

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                // For example, ID 3 and value 15 give Select [dbo].[CheckCommObjIDDevice](3, 15).
                // IDDevice changes only when the result is positive.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommObjIDDevice](" + args + ")");
                if (l > 0) this.IDDevice = value;
            }
        }

        /// <summary>
        /// Unlike the device check, this setter stores any byte without asking the database.
        /// </summary>
        public byte _Priority
        {
            get { return Priority; }
            set { Priority = value; }
        }

        /// <summary>
        /// The enum is int-based while Priority is a byte, so comparisons need a cast. For example,
        /// (byte)Priority_Enum.Master equals 142, and both values fit within 0 to 255.
        /// </summary>
        public enum Priority_Enum
        {
            Secondary = 141,
            Master = 142
        }
    }
}
