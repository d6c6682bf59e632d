/*
 * Represents a concentrator that also carries a COM port number, read from the qConGranitL1 view.
 * The id constructor fills the Device, Module and base fields plus ComPort from one row. The
 * _IDClass setter asks a database function before accepting a new class. WriteToDatabase sends all
 * these fields, including ComPort, to InsertConGranitL1 or UpdateConGranitL1. Changes made through
 * the properties stay in memory until WriteToDatabase is called.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public class ConGranitL1 : Concentrator
    {
        /// <summary>
        /// A byte, so the port value must lie between 0 and 255. It is written to the database as a
        /// plain number.
        /// </summary>
        public byte ComPort;
        public ConGranitL1() : base() { }
        /// <summary>
        /// Repeats the full column mapping instead of reusing the Concentrator constructor, because
        /// it calls only base(). Without this, ComPort and the shared fields would stay unset for
        /// this view.
        /// </summary>
        public ConGranitL1(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qConGranitL1] where ID ="+id);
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
                if (row["DeviceNumber"] != System.DBNull.Value)
                    DeviceNumber = (short)row["DeviceNumber"];
                if (row["CommCount"] != System.DBNull.Value)
                    CommCount = (int)row["CommCount"];          
                if (row["DeviceDescription"] != System.DBNull.Value)
                    DeviceDescription = (string)row["DeviceDescription"];          
                if (row["SerialNumber"] != System.DBNull.Value)
                    SerialNumber = (int)row["SerialNumber"];          
                if (row["ProductionDate"] != System.DBNull.Value)
                    ProductionDate = (DateTime)row["ProductionDate"];
                // The column must hold a value that unboxes to byte, such as a SQL tinyint. A
                // wider integer type would throw InvalidCastException.
                if (row["ComPort"] != System.DBNull.Value)
                    ComPort = (byte)row["ComPort"];          
            }
        }
        /// <summary>
        /// Replaces Concentrator's class check with CheckConGranitL1IDClass. The function is called
        /// with "ID, value", for example "12, 5". A result of zero or less leaves IDClass unchanged
        /// without any error.
        /// </summary>
        public override int _IDClass
        {
            get { return IDClass; }
            set { 
                string s = ID+", "+value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckConGranitL1IDClass](" + s + ")");
                if (r>0) IDClass = value;   
            }
        }
        /// <summary>
        /// Unlike _IDClass, this property writes the field directly with no database check. It is
        /// also the only place here where ComPort can change after loading.
        /// </summary>
        public byte _ComPort
        {
            get { return ComPort; }
            set
            {
                ComPort = value;              
            }
        }
        public override int WriteToDatabase()
        {
            int rt = 0;
            string proc = "ConGranitL1";
            // Same parameter list as the other concentrators, plus @ComPort at the end. Quoting
            // and date formatting follow the same rules as in ConComputer.
            string s = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", " + "@CreateDate = '" + CreateDate.ToString("s") + "'" + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", " + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", " + "@ProductionDate = '" + ProductionDate.ToString("s") + "'" + ", " + "@ComPort = " + ComPort;
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // The procedure's return value is captured into @id and selected, and that result is
            // handed back to the caller.
            rt = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + s + "; Select @id");
            return rt;
        }
    }
}
