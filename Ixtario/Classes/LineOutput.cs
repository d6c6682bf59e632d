/*
 * Loads an output line from the qLineOutput view and applies output-specific database checks to
 * its class and number. Both setters send "ID, value" to a SQL function and assign the field only
 * on a positive result. Indicator and Relay inherit from this class and reuse these checks unless
 * they override them.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public class LineOutput : Line
    {
        public LineOutput() : base() { }
        /// <summary>
        /// Reads the shared MonitoredEntity columns plus Number and IDModule. A missing row leaves
        /// all of them at their defaults.
        /// </summary>
        public LineOutput(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qLineOutput] where ID ="+id);
            foreach (DataRow dr in tb.Rows)
            {
                row=dr;
                if (row["ID"] != System.DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value)
                    Number = (short)row["Number"];
                if (row["IDModule"] != System.DBNull.Value)
                    IDModule = (int)row["IDModule"];          
            }
        }
        public override int _IDClass
        {
            get { return IDClass; }
            // CheckLineOutputIDClass decides whether the class can change. A zero or negative
            // answer keeps the old IDClass.
            set { 
                string s = ID+", "+value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckLineOutputIDClass](" + s + ")");
                if (r>0) IDClass = value;   
            }
        }
        public override short _Number
        {
            get { return Number; }
            // An accepted number is set only in memory; it reaches the database only through a
            // later write.
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckLineOutputNumber](" + s + ")");
                if (r > 0) Number = value;   
            }
        }
    }
}
