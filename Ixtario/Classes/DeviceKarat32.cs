/*
 * Maps DeviceKarat32 records between the [qDeviceKarat32] view and the Karat fields, and saves
 * them through InsertDeviceKarat32 or UpdateDeviceKarat32. Apart from those names it repeats
 * DeviceKarat31 field for field. The inherited _IDClass setter still asks
 * CheckDeviceKarat24IDClass before accepting a new class. The class is sealed, so no other class
 * derives from it.
 */
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class DeviceKarat32 : DeviceKarat31
    {
        #region конструкторы и поля

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device со значениями по умолчанию.
        /// </summary>
        public DeviceKarat32()
        {

        }

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device, используя параметры, полученные из таблицы базы данных [qDeviceKarat32],
        /// по первичному ключу (ID).
        /// </summary>
        /// <param name="id"> Идентификационный номер объекта в базе данных. </param>
        /// <param name="connectdb"> Объект для работы с БД. </param>
        public DeviceKarat32(int id, SqlServerDatabase connectdb)
        {
            // The parameterless constructors of DeviceKarat31, DeviceKarat24 and DeviceKarat run
            // first and set nothing here; db is assigned only at this point.
            db = connectdb;
            // The id goes into the query text, e.g. id 8 gives "...where ID =8". An empty result
            // leaves every field at its default.
            DataTable tb = db.SelectTableQuery("Select * from [qDeviceKarat32] where ID =" + id);
            // With several rows, each would overwrite the fields, and row would keep the last one.
            foreach (DataRow r in tb.Rows)
            {
                row = r;
                // Each cast unboxes, so the column type must match the field exactly, otherwise
                // InvalidCastException. DBNull leaves the field at its default.
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["DeviceNumber"] != System.DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
                if (row["CommCount"] != System.DBNull.Value) CommCount = (int)row["CommCount"];
                if (row["DeviceDescription"] != System.DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
                if (row["SerialNumber"] != System.DBNull.Value) SerialNumber = (int)row["SerialNumber"];
                if (row["ProductionDate"] != System.DBNull.Value) ProductionDate = (System.DateTime)row["ProductionDate"];
                if (row["EventAuding"] != System.DBNull.Value) EventAuding = (byte)row["EventAuding"];
                if (row["TestInterval"] != System.DBNull.Value) TestInterval = (short)row["TestInterval"];
                if (row["ProgramSession"] != System.DBNull.Value) ProgramSession = (int)row["ProgramSession"];

                // The six settings columns must exist in the view by these names, even when they
                // hold DBNull.
                if (row["FireSirenStopping"] != System.DBNull.Value) FireSirenStopping = (byte)row["FireSirenStopping"];
                if (row["FailOutput"] != System.DBNull.Value) FailOutput = (byte)row["FailOutput"];
                if (row["FailAuding"] != System.DBNull.Value) FailAuding = (byte)row["FailAuding"];
                if (row["AutoReonset"] != System.DBNull.Value) AutoReonset = (int)row["AutoReonset"];
                if (row["AttentionOutput"] != System.DBNull.Value) AttentionOutput = (int)row["AttentionOutput"];
                if (row["SecuritySession"] != System.DBNull.Value) SecuritySession = (int)row["SecuritySession"];

            }
        }

        #endregion


        #region абстрактные методы

        /// <summary>
        /// Вставка объекта базы данных.
        /// </summary>
        public override int WriteToDatabase()
        {
            int id = 0;
            string expression = "DeviceKarat32";
            // Dates go in with the "s" pattern yyyy-MM-ddTHH:mm:ss in quotes. DeviceDescription
            // becomes N'...' with null as empty text and quotes doubled, e.g. a'b becomes N'a''b'.
            // Caption is not passed.
            string parameters = "@ID = " + ID +
            ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
            ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition +
            ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @Number = " + Number +
            ", @IDDevice = " + IDDevice + ", @Address = " + Address +
            ", @DeviceNumber = " + DeviceNumber + ", @CommCount = " + CommCount +
            ", @DeviceDescription = N'" + (DeviceDescription ?? "").Replace("'", "''") + "', @SerialNumber = " + SerialNumber +
            ", @ProductionDate = '" + ProductionDate.ToString("s") + "'" + ", @EventAuding = " + EventAuding +
            ", @TestInterval = " + TestInterval + ", @ProgramSession = " + ProgramSession +
            ", @FireSirenStopping = " + FireSirenStopping + ", @FailOutput = " + FailOutput +
            ", @FailAuding = " + FailAuding + ", @AutoReonset = " + AutoReonset +
            ", @AttentionOutput = " + AttentionOutput + ", @SecuritySession = " + SecuritySession;

            // ID 0 selects InsertDeviceKarat32; any other ID selects UpdateDeviceKarat32.
            if (ID == 0)
            {
                expression = "Insert" + expression;
            }
            else
            {
                expression = "Update" + expression;
            }

            // The batch captures the procedure's return value in @id and selects it. The method
            // returns what ExecuteProcedure yields for that select and does not update ID.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + expression + "] " + parameters + "; Select @id");

            return id;
        }
        #endregion


    }
}
