/*
 * Loads one device record from the qDeviceKurs query into the inherited fields of a DeviceKurs
 * object, which the numbered DeviceKurs variants below extend. The parameterless constructor sets
 * nothing. The loading constructor stores the database handle, fetches the row by ID, copies each
 * non-null column onto the matching field, and keeps the row itself in the row field.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// DeviceKurs.cs (по файлу) Device.cs (по базе Raldador) - устройство
    /// Класс устройства: DeviceKurs - Курс (базовая модель)
    /// </summary>
    public class DeviceKurs : DeviceObject
    {
        /// <summary>
        /// конструктор класса устройства - DeviceKurs
        /// </summary>
        public DeviceKurs()
        {
        }
        /// <summary>
        /// конструктор класса устройства - DeviceKurs
        /// </summary>
        /// <param name="id">ID - идентификатор устройства</param>
        /// <param name="connectdb">ADO-объект доступа к базе</param>
        public DeviceKurs(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The ID is appended as text to the WHERE clause. An ID with no matching row gives an
            // empty table, so the loop never runs and every field, row included, keeps its
            // default.
            DataTable dt = db.SelectTableQuery("Select * from [qDeviceKurs] where ID =" + id);
            // Each row overwrites the same fields, so if several rows came back the last one would
            // win.
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                // Each cast unboxes the column value, so the column's SQL type must map exactly to
                // the field type (int, short, byte, DateTime, string) or an InvalidCastException
                // is thrown; null columns are skipped and the field keeps its previous value.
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
    }
}
