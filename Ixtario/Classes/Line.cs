/*
 * Loads a row from the qLine view into the fields inherited from MonitoredEntity, plus a short
 * Number and the IDModule it belongs to. Number and IDModule can only change if a database check
 * function returns a positive result for this line's ID and the proposed value. Both setters are
 * virtual so that subclasses can use their own checks. _Parent_Module builds the owning Module
 * from IDModule on first access and caches it.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class Line : MonitoredEntity
    {
	
        public short Number;
        public int IDModule;
	
        /// <summary>
        /// Stays null until _Parent_Module first reads it. After that it holds the Module built
        /// from the IDModule of that moment.
        /// </summary>
        private Module Parent_Module = null;
	
        public Line() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Line.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Line(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The loading is done here because the parameterless MonitoredEntity constructor runs
            // first. No matching row leaves ID at 0.
            DataTable dt = db.SelectTableQuery("Select * from [qLine] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
                // The (short) unboxing requires a smallint column. An int column would throw
                // InvalidCastException.
                if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value) IDModule = (int)row["IDModule"];
				
            }
        }
	
	
        public virtual short _Number
        {
            get { return Number; }
            set
            {
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckLineNumber](" + s + ")");

                if (res > 0) Number = value;
            }
        }
	
        public virtual int _IDModule
        {
            get { return IDModule; }
            set
            {
                string s = ID + ", " + value;
                // The proposed module is accepted only on a positive check. _Parent_Module is not
                // reset here.
                int res = db.ExecuteProcedure("Select [dbo].[CheckLineIDModule](" + s + ")");

                if (res > 0) IDModule = value;
            }
        }
	
        public Module _Parent_Module
        {
            get
            {
                // The Module is created once, from IDModule and the shared connection. Later reads
                // return the cached instance even if IDModule has changed since.
                if (Parent_Module == null) Parent_Module = new Module(this.IDModule, this.db);
                return Parent_Module;
            }
            // The setter discards its value, so the parent can only be reached through IDModule.
            set { }
        }
	
	
    }
}
