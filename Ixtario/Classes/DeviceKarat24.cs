/*
 * Maps DeviceKarat24 records between the [qDeviceKarat24] view and the fields of DeviceKarat, and
 * saves them through InsertDeviceKarat24 or UpdateDeviceKarat24. It also overrides _IDClass so a
 * class change is applied only after a database function approves the pair of ID and new class.
 * Both the override and the save need db, which the id constructor sets. DeviceKarat31 and
 * DeviceKarat32 inherit the class check unchanged.
 */
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Not sealed: DeviceKarat31 derives from this class and inherits its _IDClass check.
    /// </summary>
    public class DeviceKarat24 : DeviceKarat
    {
        #region конструкторы и поля

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device со значениями по умолчанию.
        /// </summary>
        public DeviceKarat24()
        {

        }

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device, используя параметры, полученные из таблицы базы данных [qDeviceKarat24],
        /// по первичному ключу (ID).
        /// </summary>
        /// <param name="id"> Идентификационный номер объекта в базе данных. </param>
        /// <param name="connectdb"> Объект для работы с БД. </param>
        public DeviceKarat24(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id goes into the query text, e.g. id 12 gives "...where ID =12". With no
            // matching row the loop is skipped and defaults remain.
            DataTable tb = db.SelectTableQuery("Select * from [qDeviceKarat24] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                row = r;
                // Unboxing needs the exact column type for each field, otherwise
                // InvalidCastException. A DBNull value leaves the field unchanged.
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

                // These columns belong to DeviceKarat, which is run only through its parameterless
                // constructor, so they are read here again.
                if (row["FireSirenStopping"] != System.DBNull.Value) FireSirenStopping = (byte)row["FireSirenStopping"];
                if (row["FailOutput"] != System.DBNull.Value) FailOutput = (byte)row["FailOutput"];
                if (row["FailAuding"] != System.DBNull.Value) FailAuding = (byte)row["FailAuding"];
                if (row["AutoReonset"] != System.DBNull.Value) AutoReonset = (int)row["AutoReonset"];
                if (row["AttentionOutput"] != System.DBNull.Value) AttentionOutput = (int)row["AttentionOutput"];
                if (row["SecuritySession"] != System.DBNull.Value) SecuritySession = (int)row["SecuritySession"];

            }
        }

        #endregion


        #region свойства

        /// <summary>
        /// Reading returns the field directly, while writing goes through the database check below.
        /// </summary>
        public override int _IDClass
        {
            get
            {
                return IDClass;
            }
            set
            {
                // The current ID and the requested class form the function's arguments, e.g. ID 7
                // and value 3 give "...CheckDeviceKarat24IDClass(7, 3)".
                string expression = ID + ", " + value;
                int ok = db.ExecuteProcedure("Select [dbo].[CheckDeviceKarat24IDClass](" + expression + ")");

                // Only a result above zero changes IDClass. Zero or a negative result keeps the
                // old class without any signal, so callers should read _IDClass back to see
                // whether the change took effect.
                if (ok > 0) IDClass = value;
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
            string expression = "DeviceKarat24";
            // Dates use the "s" pattern yyyy-MM-ddTHH:mm:ss in quotes, and DeviceDescription
            // becomes N'...' with null as empty text and quotes doubled. Caption is not sent.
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

            // ID 0 gives InsertDeviceKarat24; any other value gives UpdateDeviceKarat24.
            if (ID == 0)
            {
                expression = "Insert" + expression;
            }
            else
            {
                expression = "Update" + expression;
            }

            // Returns what ExecuteProcedure yields for the final "Select @id", which holds the
            // procedure's return value; the object's ID is left as it was.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + expression + "] " + parameters + "; Select @id");

            return id;
        }
        #endregion
    }
}
