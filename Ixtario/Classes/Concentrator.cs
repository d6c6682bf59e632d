/*
 * Loads a generic concentrator from the qConcentrator view and tightens two Device properties with
 * concentrator-specific database checks. Both setters send the current ID and the proposed value
 * to a scalar SQL function. They assign the field only when the function returns a positive
 * number. Subclasses such as ConGranitL1 may replace the class check, while _DeviceNumber is
 * inherited as written here.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public class Concentrator : Device
    {
        public Concentrator() : base() { }
        /// <summary>
        /// Takes each non-null column of the matching row into the inherited fields. When the ID is
        /// absent from the view, the object keeps its default field values.
        /// </summary>
        public Concentrator(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qConcentrator] where ID ="+id);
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
        //Свойства
        public override int _IDClass
        {
            get { return IDClass; }
            // The check string is "ID, value", so a record with ID 0 is checked as "0, value".
            // Whether that is accepted depends on the SQL function.
            set { 
                string s = ID+", "+value;
                // ExecuteProcedure's integer result is treated as a yes/no answer: any value above
                // zero accepts the new class.
                int r = db.ExecuteProcedure("Select [dbo].[CheckConcentratorIDClass](" + s + ")");
                if (r>0) IDClass = value;   
            }
        }
        public override short _DeviceNumber
        {
            get { return DeviceNumber; }
            // Overrides Device's check with CheckConcentratorDeviceNumber. A rejected number is
            // dropped silently, so callers should read _DeviceNumber back if they need to know the
            // outcome.
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckConcentratorDeviceNumber](" + s + ")");
                if (r > 0) DeviceNumber = value;   
            }
        }
    }
}
