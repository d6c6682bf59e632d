using System;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Access right tied to a console (Desc) through IDDesc, loaded from qMandatDesc.
    /// </summary>
    public class MandatDesc : Mandat
    {
        public int IDDesc;
	
        private Desc Parent_Desc = null;
	
        public MandatDesc() : base()
        {
            
        }
        /// <summary>
        /// Создает объект MandatDesc.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public MandatDesc(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // If no row is found, IDDesc stays 0 and row stays unset.
            DataTable dt = db.SelectTableQuery("Select * from [qMandatDesc] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                if (row["IDDesc"] != DBNull.Value) IDDesc = (int)row["IDDesc"];
				
            }
        }
	
	
        public int _IDDesc
        {
            // Returns the current value, including one set later.
            get { return IDDesc; }
            set
            {
                string s = ID + ", " + value;
                // IDDesc changes only if CheckMandatDescIDDesc(ID, value) is positive. A refusal
                // is silent.
                int res = db.ExecuteProcedure("Select [dbo].[CheckMandatDescIDDesc](" + s + ")");

                if (res > 0) IDDesc = value;
            }
        }
	
        public Desc _Parent_Desc
        {
            get
            {
                // The console is built once from the current IDDesc and then cached. Later IDDesc
                // changes do not refresh it, and assignments to this property are ignored.
                if (Parent_Desc == null) Parent_Desc = new Desc(this.IDDesc, this.db);
                return Parent_Desc;
            }
            set { }
        }
	
	
    }
}
