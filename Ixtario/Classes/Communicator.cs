/*
 * Base of every communicator kind here. It extends Periphery with an Identificator and loads the
 * shared columns from qCommunicator. Changes to class and number go through scalar SQL check
 * functions, Condition is stored without any check, and _Identificator is a virtual checked setter
 * that subclasses may swap for their own function. Every subclass repeats the same pattern: a
 * constructor reads one row from its own query, and each checked setter stores a value only when
 * its check returns a positive number.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Communicator:Periphery
    {
        /// <summary>
        /// The constructors unbox this field from an int column. Changes made through
        /// _Identificator are checked against the database first.
        /// </summary>
        public int Identificator;


        public Communicator() {}
        /// <summary>
        /// The id goes straight into the query text. When no row matches, all fields keep their
        /// defaults, and with several matches the last row wins.
        /// </summary>
        public Communicator(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommunicator] where ID =" + id);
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

        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                string args = ID + ", " + value.ToString();
                // For example, ID 2 and value 10 give Select [dbo].[CheckCommunicatorIDClass](2,
                // 10). CommCon and CommConGT1 override this with their own functions.
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorIDClass](" + args + ")");
                if (l > 0) this.IDClass = value;
            }
        }

        public override int _Condition
        {
            // Condition is set without a check, so any int is stored, including numbers that
            // Condition_Enum does not name.
            get { return Condition; }
            set { Condition = value; }
        }

        public override short _Number
        {
            get { return Number; }
            set
            {
                string args = ID + ", " + value.ToString();
                // The new value is a short, so it lies between -32768 and 32767 before it reaches
                // the check. The field changes only on a positive result.
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorNumber](" + args + ")");
                if (l > 0) this.Number = value;
            }
        }

        public virtual int _Identificator
        {
            get { return Identificator; }
            set
            {
                string args = ID + ", " + value.ToString();
                // This is the default identificator check. CommCon, CommConIP, CommTel, CommGSM
                // and CommIP each replace it with their own function.
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }

        /// <summary>
        /// These codes are meant for the int Condition field. Only 184, 185 and 186 are named here.
        /// </summary>
        public enum Condition_Enum
        {
            NoData = 184,
            Norm = 185,
            Fail = 186

        }
    }
}
