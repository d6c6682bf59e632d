/*
 * Adds device-level data (device number, communication count, description, serial number and
 * production date) on top of Module's number, parent device and address. The id constructor fills
 * every level from one row of the qDevice view. Number and DeviceNumber changes are vetted by SQL
 * functions. Condition, description, serial number and production date are stored as given.
 * Subclasses override the virtual properties to use their own check functions.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public class Device : Module
    {
        /// <summary>
        /// Names a few explicit integer values. Condition is kept as a plain int, so comparing it
        /// with these values requires a cast.
        /// </summary>
        public enum Condition_Enum : int
        {
            Norm = 166,
            Fault = 167,
            Offline = 170
        }
        public short DeviceNumber;
        /// <summary>
        /// Filled only by the constructors. _CommCount does not read this field; it reads the
        /// loaded row.
        /// </summary>
        public int CommCount;
        public string DeviceDescription;
        public int SerialNumber;
        public DateTime ProductionDate;
        public Device() : base() { }
        /// <summary>
        /// Each field stays at its default when its column is DBNull. For example, a null
        /// SerialNumber leaves 0 and a null ProductionDate leaves DateTime.MinValue.
        /// </summary>
        public Device(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qDevice] where ID ="+id);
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
            }
        }
        public override int _Condition
        {
            get { return Condition; }
            // Assigns without any database check, unlike _Number and _DeviceNumber.
            set
            {
                Condition = value;              
            }
        }
        public override short _Number
        {
            get { return Number; }
            // Overrides Module's check with CheckDeviceNumber. The value is kept only when the
            // function returns more than zero.
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckDeviceNumber](" + s + ")");
                if (r > 0) Number = value;   
            }
        }
        /// <summary>
        /// Virtual so that Concentrator can use its own check function in place of
        /// CheckDeviceDeviceNumber.
        /// </summary>
        public virtual short _DeviceNumber
        {
            get { return DeviceNumber; }
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckDeviceDeviceNumber](" + s + ")");
                if (r > 0) DeviceNumber = value;   
            }
        }
        public int _CommCount
        {
            // Reads the cached DataRow rather than the CommCount field, so it shows the value as
            // loaded. Unboxing a DBNull there throws InvalidCastException.
            get { return (int)row["CommCount"]; }
        }
        /// <summary>
        /// Stored as given here. WriteToDatabase implementations turn null into SQL NULL.
        /// </summary>
        public string _DeviceDescription
        {
            get { return DeviceDescription; }
            set
            {
                DeviceDescription = value;              
            }
        }
        /// <summary>
        /// No range check is made here; any int is accepted.
        /// </summary>
        public int _SerialNumber
        {
            get { return SerialNumber; }
            set
            {
                SerialNumber = value;              
            }
        }
        public DateTime _ProductionDate
        {
            get { return ProductionDate; }
            set
            {
                ProductionDate = value;              
            }
        }
    }
}
