using System;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Console: a monitored entity with a console name, loaded from qDesc.
    /// </summary>
    public class Desc : MonitoredEntity
    {
	
        public string DescName;
	
        public Desc() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Desc.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Desc(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // Reads the inherited monitored fields itself, because this constructor calls the
            // parameterless base constructor, which loads nothing.
            DataTable dt = db.SelectTableQuery("Select * from [qDesc] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                // With no matching row, row stays unset and _DescName fails.
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
                // DescName stays null when the column is NULL.
                if (row["DescName"] != DBNull.Value) DescName = (string)row["DescName"];
				
            }
        }
	
	
        public string _DescName
        {
            // Returns the stored name, not one set afterwards.
            get { return DescName; }
            set
            {
                DescName = value;
            }
        }
	
	
    }
}
