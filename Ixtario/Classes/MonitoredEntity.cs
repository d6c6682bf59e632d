using System;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Класс "Контролируемый объект"
    /// Объект, состояние которого определяется системой мониторинга Лавина. 
    /// </summary>
    public class MonitoredEntity : Entity
    {
        /// <summary>
        /// Condition code meaning normal for a generic monitored entity. Subclasses may declare
        /// their own codes.
        /// </summary>
        public enum Condition_Enum
        {
            Norm = 161
        }
        /// <summary>
        /// Last reported condition code and the time it was set.
        /// </summary>
        public int Condition;
        public DateTime ConditionTime;

        public MonitoredEntity()
            : base()
        {

        }

        /// <summary>
        /// Создает объект MonitoredEntity.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public MonitoredEntity(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // If no row matches the ID, Condition stays 0, ConditionTime stays DateTime.MinValue
            // and row stays unset.
            DataTable dt = db.SelectTableQuery("Select * from [qMonitoredEntity] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД

                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                // Condition must be an int column and ConditionTime a date type for the unboxing
                // casts.
                if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];

            }
        }


        /// <summary>
        /// Virtual so subclasses can redefine access to the condition. The getter reads the loaded
        /// row.
        /// </summary>
        public virtual int _Condition
        {
            get { return Condition; }
            set
            {
                // Condition is stored without a database check.
                Condition = value;
            }
        }

        public DateTime _ConditionTime
        {
            get { return ConditionTime; }
            set
            {
                ConditionTime = value;
            }
        }
    }
}
