/*
 * Holds one concentrator record from the qConComputer view and saves it through a stored
 * procedure. The id constructor copies the matching row's non-null columns into fields inherited
 * from Device, Module and MonitoredEntity. WriteToDatabase turns those fields into a T-SQL
 * parameter list and picks Insert or Update from ID. The connection is kept in db, so a record
 * built with the parameterless constructor needs db assigned before it can be written.
 */
using Ixtario.DataBase;
using System;
using System.Data;


namespace Ixtario.Classes
{
    public sealed class ConComputer : Concentrator
    {
        public ConComputer() : base() { }
        /// <summary>
        /// Calls base() rather than a base id constructor, so every column is read here from this
        /// view alone. If no row matches, the fields keep their defaults; if several match, the
        /// last one wins.
        /// </summary>
        public ConComputer(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qConComputer] where ID ="+id);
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
        public override int WriteToDatabase()
        {
            int rt = 0;
            string proc = "ConComputer";
            // Dates are quoted in the "s" pattern yyyy-MM-ddTHH:mm:ss. A null DeviceDescription is
            // sent as NULL; otherwise its single quotes are doubled and it gets an N prefix, so
            // a'b becomes N'a''b'.
            string s = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", " + "@CreateDate = '" + CreateDate.ToString("s") + "'" + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", " + "@Number = " + Number + ", " + "@IDDevice = " + IDDevice + ", " + "@Address = " + Address + ", " + "@DeviceNumber = " + DeviceNumber + ", " + "@CommCount = " + CommCount + ", " + "@DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") + ", " + "@SerialNumber = " + SerialNumber + ", " + "@ProductionDate = '" + ProductionDate.ToString("s") + "'";
            // ID 0 means the record is not stored yet and gives InsertConComputer; any other ID
            // gives UpdateConComputer.
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // The batch keeps the procedure's return value in @id and selects it. rt is whatever
            // ExecuteProcedure returns for that batch.
            rt = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + s + "; Select @id");
            return rt;
        }
    }
}
