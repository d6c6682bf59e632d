/*
 * Loads, validates and saves a device read through the qDeviceKvarz query, building on
 * DeviceKarat. The loading constructor copies the shared device columns plus eight further
 * settings, from TestInterval through SecuritySession. The _IDClass property passes every class
 * change through a database check function before accepting it. WriteToDatabase sends all these
 * fields, the eight extras included, to InsertDeviceKvarz or UpdateDeviceKvarz depending on
 * whether ID is 0. The property setter and WriteToDatabase both rely on the db handle the loading
 * constructor stores.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// DeviceKvarz.cs (по файлу) Device.cs (по базе Raldador) - устройство
    /// Класс устройства: DeviceKvarz - Кварц
    /// </summary>
    public sealed class DeviceKvarz : DeviceKarat
    {
        /// <summary>
        /// конструктор класса устройства - DeviceKvarz
        /// </summary>
        public DeviceKvarz()
        {
        }
        /// <summary>
        /// конструктор класса устройства - DeviceKvarz
        /// </summary>
        /// <param name="id">ID - идентификатор устройства</param>
        /// <param name="connectdb">ADO-объект доступа к базе</param>
        public DeviceKvarz(int id, SqlServerDatabase connectdb)
        {
            // There is no base(...) initializer, so DeviceKarat's parameterless constructor runs
            // first and this body alone issues the qDeviceKvarz query.
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qDeviceKvarz] where ID =" + id);
            // An ID with no row leaves all fields at defaults, ID 0 included. If more than one row
            // came back, the last row's values and DataRow would be kept.
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
                // Every cast is an unboxing, so each column must hold exactly the field's type or
                // an InvalidCastException is thrown. Null columns are simply skipped.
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
                // The extra settings follow the same rule. TestInterval needs a short,
                // FireSirenStopping, FailOutput and FailAuding need a byte, and the rest need an
                // int.
                if (row["TestInterval"] != DBNull.Value) this.TestInterval = ((short)row["TestInterval"]);
                if (row["ProgramSession"] != DBNull.Value) this.ProgramSession = ((int)row["ProgramSession"]);
                if (row["FireSirenStopping"] != DBNull.Value) this.FireSirenStopping = ((byte)row["FireSirenStopping"]);
                if (row["FailOutput"] != DBNull.Value) this.FailOutput = ((byte)row["FailOutput"]);
                if (row["FailAuding"] != DBNull.Value) this.FailAuding = ((byte)row["FailAuding"]);
                if (row["AutoReonset"] != DBNull.Value) this.AutoReonset = ((int)row["AutoReonset"]);
                if (row["AttentionOutput"] != DBNull.Value) this.AttentionOutput = ((int)row["AttentionOutput"]);
                if (row["SecuritySession"] != DBNull.Value) this.SecuritySession = ((int)row["SecuritySession"]);
            }
        }

        /// <summary>
        /// Класс устройства: _IDClass - ID подкласса устройства
        /// </summary>
        public override int _IDClass
        {
            get
            {
                // Reading returns the stored field with no database call; only assignment is
                // checked.
                return IDClass;
            }
            set
            {
                // The check function gets the device's own ID and the proposed class; ID 5 with
                // value 3 runs Select [dbo].[CheckDeviceKvarzIDClass](5, 3).
                string str = ID + ", " + value;
                int Result = db.ExecuteProcedure("Select [dbo].[CheckDeviceKvarzIDClass](" + str + ")");
                // Only a positive result changes IDClass. Zero or a negative result leaves it
                // unchanged without an exception, so a caller must read _IDClass back to learn
                // whether the change took. An accepted change stays in memory until
                // WriteToDatabase runs.
                if (Result > 0) this.IDClass = value;
            }
        }

        /// <summary>
        /// Класс устройства: WriteToDatabase - запись класса устройства в базу
        /// </summary>
        /// <returns>Возвращает записанный класс устройства</returns>
        public override int WriteToDatabase()
        {
            int Result = 0;
            string procname = "DeviceKvarz";
            // Besides the shared fields, the eight Kvarz settings are appended as plain numbers.
            // Dates are quoted in "s" form (yyyy-MM-ddTHH:mm:ss). DeviceDescription becomes NULL
            // when null, and otherwise an N'...' literal with apostrophes doubled, so Bay's
            // becomes N'Bay''s'.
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
                ", @EventAuding = " + this.EventAuding +
                ", @TestInterval = " + this.TestInterval +
                ", @ProgramSession = " + this.ProgramSession +
                ", @FireSirenStopping = " + this.FireSirenStopping +
                ", @FailOutput = " + this.FailOutput +
                ", @FailAuding = " + this.FailAuding +
                ", @AutoReonset = " + this.AutoReonset +
                ", @AttentionOutput = " + this.AttentionOutput +
                ", @SecuritySession = " + this.SecuritySession;
            // ID 0 means the device has not been stored yet, giving InsertDeviceKvarz. Any other
            // ID, for example 12, gives UpdateDeviceKvarz with @ID = 12.
            if (this.ID == 0)
            {
                procname = "Insert" + procname;
            }
            else
            {
                procname = "Update" + procname;
            }
            // The procedure's return value is caught in @id and selected, and ExecuteProcedure's
            // result is returned as is. this.ID is not updated, so after an insert the caller must
            // keep the returned value for later saves to update.
            Result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procname + "] " + procparam + "; Select @id");
            return Result;
        }

    }
}
