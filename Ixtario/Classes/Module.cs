/*
 * Adds a module number, parent device ID and address to MonitoredEntity, loaded from the qModule
 * view. Device and its subclasses build on these fields. The _Number setter needs approval from a
 * SQL function. _IDDevice and _Address read the loaded DataRow rather than the fields.
 */
using System;
using System.Data;
using Ixtario.DataBase;


namespace Ixtario.Classes
{
    public class Module:MonitoredEntity
    {

        /// <summary>
        /// A short, so the Number column must unbox as short (SQL smallint).
        /// </summary>
        public short Number;
        public int IDDevice;
        public int Address;
        public Module() : base() { }
        /// <summary>
        /// Copies each non-null column. Fields keep their defaults when no row matches.
        /// </summary>
        public Module(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qModule] where ID ="+id);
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
                if (row["IDDevice"] != System.DBNull.Value)
                    IDDevice = (int)row["IDDevice"];          
                if (row["Address"] != System.DBNull.Value)
                    Address = (int)row["Address"];          
            }
        }
        public virtual short _Number
        {
            get { return Number; }
            // Sends "ID, value" to CheckModuleNumber and keeps the number only on a positive
            // result. Device and LineOutput replace this with their own functions.
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckModuleNumber](" + s + ")");
                if (r > 0) Number = value;   
            }
        }
        public virtual int _IDDevice
        {
            // Reads the DataRow, so the field IDDevice and this property can differ. A DBNull in
            // the row throws InvalidCastException when unboxed.
            get { return (int)row["IDDevice"]; }
            // The empty setter ignores any assignment.
            set { }
        }
        public virtual int _Address
        {
            // Read-only and taken from the loaded row, so it does not reflect later changes to the
            // Address field.
            get { return (int)row["Address"]; }
        }
    }
}
