using System;
using System.Data;

namespace Ixtario.Classes
{
    /// <summary>
    /// Base access-right record holding only the common entity fields, loaded from qMandat.
    /// </summary>
    public class Mandat : Entity
    {
	
        public Mandat() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Mandat.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Mandat(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // An ID with no row, including 0, leaves every field at its default and row unset.
            DataTable dt = db.SelectTableQuery("Select * from [qMandat] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                // State must come back as tinyint for the byte unboxing cast.
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				
            }
        }
	
	
    }
}
