/*
 * Adds to DeviceFire the settings shared by the Karat devices and DeviceGranit24: five coded
 * settings with matching enum value pairs, plus SecuritySession. Its id constructor loads them,
 * together with the common device columns, from the [qDeviceKarat] view. DeviceGranit24,
 * DeviceKarat24, DeviceKarat31 and DeviceKarat32 run only the parameterless constructor here and
 * read these same columns themselves. So a column added to this class must also be read and
 * written in each of those classes.
 */
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Класс, описывающий объект базы данных Device.
    /// </summary>
    public class DeviceKarat : DeviceFire
    {
        #region константы перечисления

        /// <summary>
        /// Сирена при тревоге (у прибора)
        /// </summary>
        public enum FireSirenStopping_Enum
        {
            /// <summary>
            /// The fields that hold these settings are byte or int, not enum types, so a value
            /// needs a cast, e.g. (byte)FireSirenStopping_Enum.Yes gives 119.
            /// </summary>
            Yes = 119,
            No = 118
        }

        /// <summary>
        /// Сигнал неисправности внешних устройств, контролируемых прибором
        /// </summary>
        public enum FailOutput_Enum
        {
            /// <summary>
            /// Yes and No are not ordered the same way in every enum (here No is lower, in
            /// FireSirenStopping_Enum Yes is higher), so compare against the named member, never by
            /// size.
            /// </summary>
            No = 116,
            Yes = 117
        }

        /// <summary>
        /// Звуковой сигнал неисправностей внешних устройств
        /// </summary>
        public enum FailAuding_Enum
        {
            No = 120,
            Yes = 121
        }

        /// <summary>
        /// Автовозврат в состояние дежурного режима после тревоги
        /// </summary>
        public enum AutoReonset_Enum
        {
            /// <summary>
            /// AutoReonset and AttentionOutput use these values through int fields, so
            /// (int)AutoReonset_Enum.Yes gives 189.
            /// </summary>
            No = 188,
            Yes = 189
        }

        /// <summary>
        /// Режим сигнала внимания
        /// </summary>
        public enum AttentionOutput_Enum
        {
            Yes = 191,
            No = 190

        }

        #endregion
        /// <summary>
        /// Holds the raw code as read or set, and nothing here checks it against
        /// FireSirenStopping_Enum.
        /// </summary>
        public byte FireSirenStopping;
        public byte FailOutput;
        public byte FailAuding;
        /// <summary>
        /// These two are int while the three above are byte, and every reader casts to match, so
        /// the view columns need those exact types.
        /// </summary>
        public int AutoReonset;
        public int AttentionOutput;
        /// <summary>
        /// No enum describes this value; it is copied as read and written back unchanged by
        /// subclasses.
        /// </summary>
        public int SecuritySession;

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device со значениями по умолчанию.
        /// </summary>
        public DeviceKarat() 
        {

        } 

        /// <summary>
        /// Конструктор класса. 
        /// Создает экземпляр класса Device, используя параметры, полученные из таблицы базы данных [qDeviceKarat],
        /// по первичному ключу (ID).
        /// </summary>
        /// <param name="id"> Идентификационный номер объекта в базе данных. </param>
        /// <param name="connectdb"> Объект для работы с БД. </param>
        public DeviceKarat(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id goes into the query text, e.g. id 5 gives "...where ID =5". An empty result
            // leaves all fields at their defaults.
            DataTable tb = db.SelectTableQuery("Select * from [qDeviceKarat] where ID =" + id);
            // If more than one row came back, the last one would win, both for the fields and for
            // row.
            foreach (DataRow r in tb.Rows)
            {
                row = r;
                // Unboxing casts require the column's exact type (int, Int16, Byte, DateTime,
                // string), otherwise InvalidCastException. A DBNull value leaves the field at its
                // default.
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

        #region свойства

        /// <summary>
        /// These properties only wrap the public fields with no validation, so writing the field or
        /// the property has the same effect.
        /// </summary>
        public byte _FireSirenStopping
        {
            get
            {
                return FireSirenStopping;
            }
            set
            {
                FireSirenStopping = value;
            }
        }

        public byte _FailOutput
        {
            get
            {
                return FailOutput;
            }
            set
            {
                FailOutput = value;
            }
        }

        public byte _FailAuding
        {
            get
            {
                return FailAuding;
            }
            set
            {
                FailAuding = value;
            }
        }

        public int _AutoReonset
        {
            get
            {
                return AutoReonset;
            }
            set
            {
                AutoReonset = value;
            }
        }

        public int _AttentionOutput
        {
            get
            {
                return AttentionOutput;
            }
            set
            {
                AttentionOutput = value;
            }
        }

        public int _SecuritySession
        {
            get
            {
                return SecuritySession;
            }
            set
            {
                SecuritySession = value;
            }
        }

        #endregion
    }
}
