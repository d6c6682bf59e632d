/*
 * Loads a row from the qMap view, holding binary Data and a Name besides the Entity fields, and
 * writes it back through InsertMap or UpdateMap. Data and Name can be set freely in memory.
 * WriteToDatabase sends Caption and Name as Unicode literals, encodes the byte array as a
 * hexadecimal binary literal, and returns the id from the procedure.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class Map : Entity
    {
        /// <summary>
        /// Holds the raw bytes from the varbinary Data column, or null if the column was DBNull or
        /// the map was never loaded.
        /// </summary>
        public byte[] Data;
        public string Name;
	
	
        public Map() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Map.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Map(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // Loading is done here because the parameterless Entity constructor runs first. When
            // no row matches, ID stays 0 and Data stays null.
            DataTable dt = db.SelectTableQuery("Select * from [qMap] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                // The unboxing needs a binary column, which ADO.NET returns as byte[].
                if (row["Data"] != DBNull.Value) Data = (byte[])row["Data"];
                if (row["Name"] != DBNull.Value) Name = (string)row["Name"];
				
            }
        }
	
	
        public byte[] _Data
        {
            get { return Data; }
            set
            {
                Data = value;
            }
        }

        public string _Name
        {
            get { return Name; }
            set
            {
                Name = value;
            }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "Map";
            // Caption is included here and quoted like Name. For bytes 0x0A and 0xFF, BitConverter
            // gives "0A-FF", and removing the dashes sends @Data = 0x0AFF. A null Data is replaced
            // by an empty array, so the parameter is the bare 0x literal rather than NULL.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @Caption = " + ToSqlString(this.Caption)
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @Data = 0x" + BitConverter.ToString(this.Data ?? new byte[0]).Replace("-", "")
              + @", @Name = " + ToSqlString(this.Name);
    
		
            // ID 0 chooses InsertMap; any other ID chooses UpdateMap.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // The procedure's RETURN value is captured in @id and selected back as the method's
            // result. The object's ID is not changed by the call.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }

        /// <summary>
        /// Maps a null Caption or Name to NULL and any other text to N'...' with each quote
        /// doubled.
        /// </summary>
        private static string ToSqlString(string value)
        {
            if (value == null) return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }

    }
}
