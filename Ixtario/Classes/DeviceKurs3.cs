/*
 * Provides database load and save for the model-3 DeviceKurs variant. The loading constructor
 * reads qDeviceKurs3 by ID into the fields shared with DeviceKurs, skipping null columns.
 * WriteToDatabase builds a named argument list from those fields and calls InsertDeviceKurs3 or
 * UpdateDeviceKurs3 depending on whether ID is 0. It returns the procedure's return value. The
 * class is not sealed and can be extended further.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// DeviceKurs3.cs (по файлу) Device.cs (по базе Raldador) - устройство
    /// Класс устройства: DeviceKurs3 - Курс (модель 3)
    /// </summary>
    public class DeviceKurs3 : DeviceKurs
    {
        /// <summary>
        /// конструктор класса устройства - DeviceKurs3
        /// </summary>
        public DeviceKurs3()
        {
        }
        /// <summary>
        /// конструктор класса устройства - DeviceKurs3
        /// </summary>
        /// <param name="id">ID - идентификатор устройства</param>
        /// <param name="connectdb">ADO-объект доступа к базе</param>
        public DeviceKurs3(int id, SqlServerDatabase connectdb)
        {
            // The db handle stored here is also what WriteToDatabase uses. The parent's loading
            // constructor is not called, only its empty one.
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qDeviceKurs3] where ID =" + id);
            // An empty result leaves defaults in place. With more than one row, the last row's
            // values and DataRow are the ones kept.
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                // Unboxing casts throw InvalidCastException if the column type differs from the
                // field type, for example a tinyint State is needed for the byte cast.
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value) this.Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) this.ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value) this.Number = (short)row["Number"];
                if (row["IDDevice"] != DBNull.Value) this.IDDevice = (int)row["IDDevice"];
                if (row["Address"] != DBNull.Value) this.Address = (int)row["Address"];
                if (row["DeviceNumber"] != DBNull.Value) this.DeviceNumber = (short)row["DeviceNumber"];
                if (row["CommCount"] != DBNull.Value) this.CommCount = (int)row["CommCount"];
                if (row["DeviceDescription"] != DBNull.Value) this.DeviceDescription = ((string)row["DeviceDescription"]);
                if (row["SerialNumber"] != DBNull.Value) this.SerialNumber = ((int)row["SerialNumber"]);
                if (row["ProductionDate"] != DBNull.Value) this.ProductionDate = (((DateTime)row["ProductionDate"]));
                if (row["EventAuding"] != DBNull.Value) this.EventAuding = ((byte)row["EventAuding"]);
            }
        }

        /// <summary>
        /// Класс устройства: WriteToDatabase - запись класса устройства в базу
        /// </summary>
        /// <returns>Возвращает записанный класс устройства</returns>
        public override int WriteToDatabase()
        {
            int Result = 0;
            string procname = "DeviceKurs3";
            // The "s" date format gives an unambiguous yyyy-MM-ddTHH:mm:ss string for SQL Server.
            // The conditional on DeviceDescription sends NULL for null and otherwise a Unicode
            // literal whose apostrophes are doubled so the quoting stays balanced.
            string procparam =
                "@ID = " + this.ID +
                ", @IDClass = " + this.IDClass +
                ", @State = " + this.State +
                ", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + this.CreateDate.ToString("s") + "'" +
                ", @Condition = " + this.Condition +
                ", @ConditionTime = '" + this.ConditionTime.ToString("s") + "'" +
                ", @Number = " + this.Number +
                ", @IDDevice = " + this.IDDevice +
                ", @Address = " + this.Address +
                ", @DeviceNumber = " + this.DeviceNumber +
                ", @CommCount = " + this.CommCount +
                ", @DeviceDescription = " + (this.DeviceDescription == null ? "NULL" : "N'" + this.DeviceDescription.Replace("'", "''") + "'") +
                ", @SerialNumber = " + this.SerialNumber +
                ", @ProductionDate = '" + this.ProductionDate.ToString("s") + "'" +
                ", @EventAuding = " + this.EventAuding;
            // ID 0 selects InsertDeviceKurs3; any other ID, including a negative one, selects
            // UpdateDeviceKurs3.
            if (this.ID == 0)
            {
                procname = "Insert" + procname;
            }
            else
            {
                procname = "Update" + procname;
            }
            // The procedure's return value is captured in @id and selected, and ExecuteProcedure's
            // result is returned as is. this.ID keeps its old value, so a caller must store the
            // result if it wants later saves to update.
            Result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procname + "] " + procparam + "; Select @id");
            return Result;
        }
    }
}
