/*
 * Represents an indicator with an extra regime value, loaded from the qPCN view. The id
 * constructor fills the line fields, IDModule and Regime from one row. Reassigning the parent
 * module is approved by CheckPCNIDModule. Regime is stored as given. WriteToDatabase sends the
 * fields, including Regime, to InsertPCN or UpdatePCN.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public sealed class PCN : Indicator
    {
        /// <summary>
        /// Names three explicit integer values. Regime is an int field, so a cast is needed to
        /// compare it with them.
        /// </summary>
        public enum Regime_DeviceKarat : int
        {
            Normal = 192,
            NotAlarm = 193,
            IsAlarm = 194
        }
        public int Regime;
        public PCN() : base() { }
        /// <summary>
        /// Repeats the Indicator column mapping and adds Regime. Only qPCN is queried.
        /// </summary>
        public PCN(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qPCN] where ID ="+id);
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
                if (row["Regime"] != System.DBNull.Value)
                    Regime = (int)row["Regime"];          
            }
        }
        public override int _IDModule
        {
            get { return IDModule; }
            // Sends "ID, value", for example "7, 3", to CheckPCNIDModule. A zero or negative
            // result keeps the old IDModule.
            set { 
                string s = ID+", "+value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckPCNIDModule](" + s + ")");
                if (r>0) IDModule = value;   
            }
        }
        public int _Regime
        {
            get { return Regime; }
            // No check here; any int can be set and is written as is.
            set
            {
                Regime = value;              
            }
        }
        public override int WriteToDatabase()
        {
            int rt = 0;
            string proc = "PCN";
            // Carries Number, IDModule and Regime after the shared fields. Dates use the sortable
            // "s" pattern in quotes.
            string s = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", " + "@CreateDate = '" + CreateDate.ToString("s") + "'" + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", " + "@Number = " + Number + ", " + "@IDModule = " + IDModule + ", " + "@Regime = " + Regime;
            // A new PCN with ID 0 goes to InsertPCN; any stored one goes to UpdatePCN.
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            rt = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + s + "; Select @id");
            return rt;
        }
    }
}
