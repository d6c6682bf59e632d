/*
 * Maps one DeviceGranit4 record between the [qDeviceGranit4] view and a sealed DeviceFire subclass
 * that adds a single EnableButton byte. The id constructor reads the common device columns plus
 * EnableButton and keeps db for later use. WriteToDatabase turns the same fields back into literal
 * parameters of InsertDeviceGranit4 or UpdateDeviceGranit4, depending on whether ID is zero.
 */
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Sealed класс, описывающий объект базы данных Device.
    /// </summary>
    public sealed class DeviceGranit4 : DeviceFire
    {
        public byte EnableButton;

        /// <summary>
        /// Конструктор класса.
        /// Создает экземпляр класса Device со значениями по умолчанию.
        /// </summary>
        public DeviceGranit4() 
        {

        } 

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device, используя параметры, полученные из таблицы базы данных [qDeviceGranit4],
        /// по первичному ключу (ID).
        /// </summary>
        /// <param name="id"> Идентификационный номер объекта в базе данных. </param>
        /// <param name="connectdb"> Объект для работы с БД. </param>
        public DeviceGranit4(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is joined into the query text, e.g. id 9 gives "...where ID =9". When no row
            // matches, the loop is skipped and all fields keep their defaults.
            DataTable tb = db.SelectTableQuery("Select * from [qDeviceGranit4] where ID =" + id);
            // If several rows came back, each would overwrite the fields, and row would end up as
            // the last one.
            foreach (DataRow r in tb.Rows)
            {
                row = r;
                // Unboxing casts need the exact column type (int, Int16, Byte, DateTime, string),
                // otherwise InvalidCastException. DBNull values are skipped and leave defaults.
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
                // EnableButton must be a Byte column for this cast.
                if (row["EnableButton"] != System.DBNull.Value) EnableButton  = (byte)row["EnableButton"];
            }
        }

        #region свойства

        /// <summary>
        /// Plain wrapper over the public field with no checks, so setting either one changes the
        /// same value.
        /// </summary>
        public byte _EnableButton
        {
            get
            {
                return EnableButton;
            }
            set
            {
                EnableButton = value;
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
            string expression = "DeviceGranit4";
            // Dates are written with the "s" pattern yyyy-MM-ddTHH:mm:ss in quotes.
            // DeviceDescription becomes N'...' with null turned into empty text and quotes
            // doubled, e.g. a'b becomes N'a''b'. Caption is not among the parameters.
            string parameters = "@ID = " + ID + 
            ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + 
            ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition + 
            ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @Number = " + Number + 
            ", @IDDevice = " + IDDevice + ", @Address = " + Address + 
            ", @DeviceNumber = " + DeviceNumber + ", @CommCount = " + CommCount + 
            ", @DeviceDescription = N'" + (DeviceDescription ?? "").Replace("'", "''") + "', @SerialNumber = " + SerialNumber + 
            ", @ProductionDate = '" + ProductionDate.ToString("s") + "'" + ", @EventAuding = " + EventAuding + 
            ", @TestInterval = " + TestInterval + ", @ProgramSession = " + ProgramSession + ", @EnableButton = " + EnableButton;

            // ID 0 selects InsertDeviceGranit4; any stored ID, e.g. 15, selects
            // UpdateDeviceGranit4.
            if (ID == 0)
            {
                expression = "Insert" + expression;
            }
            else
            {
                expression = "Update" + expression;
            }

            // Returns whatever ExecuteProcedure yields for the final "Select @id", the procedure's
            // return value; ID itself is not updated here.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + expression + "] " + parameters + "; Select @id");

            return id;
        }
        #endregion


    }
}
