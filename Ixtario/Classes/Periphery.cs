/*
 * Loads a peripheral entry through the qPeriphery query, extends Module, and checks changes to its
 * number and owning device against the database. The loading constructor copies only the columns
 * from ID through Address. The _Number and _IDDevice setters each call a check function with the
 * entry's ID and the proposed value. They store the value only when that function returns a
 * positive number.
 */
using System;
using System.Data;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Periphery.cs (по файлу) Device.cs (по базе Raldador) - устройство
    /// Класс устройства: Periphery - периферия
    /// </summary>
    public class Periphery : Module
    {
        /// <summary>
        /// конструктор класса устройства - Periphery
        /// </summary>
        public Periphery()
        {
        }
        /// <summary>
        /// конструктор класса устройства - Periphery
        /// </summary>
        /// <param name="id">ID - идентификатор устройства</param>
        /// <param name="connectdb">ADO-объект доступа к базе</param>
        public Periphery(int id, SqlServerDatabase connectdb)
        {
            // The db handle kept here is what both property setters use for their checks. Only
            // Module's parameterless constructor runs before this body.
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qPeriphery] where ID =" + id);
            // With no matching row the loop is skipped and every field keeps its default. Null
            // columns are skipped, and each cast needs the exact stored type.
            foreach (DataRow row in dt.Rows)
            {
                this.row = row;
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
            }
        }

        /// <summary>
        /// Класс устройства: _Number - номер в устройстве
        /// </summary>
        public override short _Number
        {
            get
            {
                // The getter reads the field directly; no check happens on reads.
                return Number;
            }
            set
            {
                // For ID 8 and value 2 this runs Select [dbo].[CheckPeripheryNumber](8, 2). Zero
                // or less keeps the old Number without any error.
                string str = ID + ", " + value;
                int Result = db.ExecuteProcedure("Select [dbo].[CheckPeripheryNumber](" + str + ")");
                if (Result > 0) this.Number = value;
            }
        }

        /// <summary>
        /// Класс устройства: _IDDevice - ID устройства
        /// </summary>
        public override int _IDDevice
        {
            get
            {
                return IDDevice;
            }
            set
            {
                // The device check follows the same pattern. A non-positive result leaves IDDevice
                // unchanged silently, so a caller should read _IDDevice back to confirm.
                string str = ID + ", " + value;
                int Result = db.ExecuteProcedure("Select [dbo].[CheckPeripheryIDDevice](" + str + ")");
                if (Result > 0) this.IDDevice = value;
            }
        }
    }
}
