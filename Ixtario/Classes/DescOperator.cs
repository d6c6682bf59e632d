/*
 * Mirrors the administrator variant for rows of the qDescOperator view: the constructor copies the
 * row into the inherited Desc fields, and WriteToDatabase stores them again. The target is
 * InsertDescOperator when ID is 0 and UpdateDescOperator otherwise. Values are spliced as text
 * into one batch that returns the procedure's result.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class DescOperator : Desc
    {
	
        public DescOperator() : base()
        {
            
        }
        /// <summary>
        /// Создает объект DescOperator.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public DescOperator(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The base constructor called here is Desc's parameterless one, so the loading is done
            // locally. A missing row leaves every field at its default.
            DataTable dt = db.SelectTableQuery("Select * from [qDescOperator] where ID =" + id);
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
                // DescName is the only column beyond MonitoredEntity's. Like the others, it is
                // copied only when not DBNull.
                if (row["DescName"] != DBNull.Value) DescName = (string)row["DescName"];
				
            }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "DescOperator";
            // Numbers go in unquoted. Each date is wrapped in quotes in the sortable "s" format,
            // and DescName passes through ToSqlString, so a null name is sent as NULL.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @Condition = " + this.Condition
              + @", @ConditionTime = '" + this.ConditionTime.ToString("s") + "'"
              + @", @DescName = " + ToSqlString(this.DescName);
    
		
            // A zero ID means insert; for ID 15 the batch calls UpdateDescOperator with @ID = 15.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // Returns whatever the batch selects, which is the procedure's RETURN value held in
            // @id. This object's ID is not assigned from it.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }

        /// <summary>
        /// Wraps text as a Unicode literal and doubles embedded single quotes. For example, a'b
        /// becomes N'a''b', and null becomes the unquoted keyword NULL.
        /// </summary>
        private static string ToSqlString(string value)
        {
            if (value == null) return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }
	
    }
}
