/*
 * Loads a row from the qDescAdmin view into the fields inherited from Desc and MonitoredEntity,
 * and writes it back through stored procedures. WriteToDatabase picks InsertDescAdmin or
 * UpdateDescAdmin from the current ID. It then assembles the whole call, with named parameters, as
 * one SQL batch. ToSqlString turns DescName into a quoted Unicode literal or NULL.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class DescAdmin : Desc
    {
	
        public DescAdmin() : base()
        {
            
        }
        /// <summary>
        /// Создает объект DescAdmin.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public DescAdmin(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The column copying is repeated here because the parameterless Desc constructor runs
            // first and loads nothing. When no row matches, ID stays 0, so a later WriteToDatabase
            // inserts.
            DataTable dt = db.SelectTableQuery("Select * from [qDescAdmin] where ID =" + id);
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
            string proc = "DescAdmin";
            // Parameters are named, so their order here need not follow the procedure's
            // declaration. Dates use the "s" pattern yyyy-MM-ddTHH:mm:ss, which does not depend on
            // culture.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @Condition = " + this.Condition
              + @", @ConditionTime = '" + this.ConditionTime.ToString("s") + "'"
              + @", @DescName = " + ToSqlString(this.DescName);
    
		
            // ID 0 gives InsertDescAdmin; any other value gives UpdateDescAdmin for the row with
            // that ID.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // The procedure's RETURN value is captured in @id and selected. For ID 7 the batch
            // reads Declare @id int; Execute @id = [dbo].[UpdateDescAdmin] @ID = 7, ...; Select
            // @id. The ID field is left unchanged, so callers learn a new id only from the value
            // returned.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }

        /// <summary>
        /// Null becomes the keyword NULL. Any other string becomes an N'' literal with each single
        /// quote doubled, so it's is sent as N'it''s'.
        /// </summary>
        private static string ToSqlString(string value)
        {
            if (value == null) return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }
	
    }
}
