/*
 * Loads a row from the qLocation view: the base Entity fields plus a city reference, a street, a
 * house and two float coordinates. It can write the same values back through InsertLocation or
 * UpdateLocation. Only the city change is checked against the database, and _Parent_City lazily
 * builds and caches the City for IDCity. The other setters assign directly. WriteToDatabase
 * renders each value as SQL text and returns the id the procedure yields.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class Location : Entity
    {
        public int IDCity;
        public string Street;
        public string House;
        public float Latitude;
        public float Longitude;
	
        /// <summary>
        /// Null until _Parent_City is first read; it then caches the City for the IDCity of that
        /// moment.
        /// </summary>
        private City Parent_City = null;
	
        public Location() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Location.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Location(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The parameterless Entity constructor has run, so the columns are copied here. An
            // empty result leaves ID at 0, which makes WriteToDatabase insert.
            DataTable dt = db.SelectTableQuery("Select * from [qLocation] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                if (row["IDCity"] != DBNull.Value) IDCity = (int)row["IDCity"];
                if (row["Street"] != DBNull.Value) Street = (string)row["Street"];
                if (row["House"] != DBNull.Value) House = (string)row["House"];
                // A C# float is System.Single, so these columns must arrive as SQL real. A
                // float(53) column yields Double and the unboxing throws.
                if (row["Latitude"] != DBNull.Value) Latitude = (float)row["Latitude"];
                if (row["Longitude"] != DBNull.Value) Longitude = (float)row["Longitude"];
				
            }
        }
	
	
        public int _IDCity
        {
            get { return IDCity; }
            set
            {
                // For location 8 and city 21 this runs Select [dbo].[CheckLocationIDCity](8, 21).
                // Only a positive result stores the city.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckLocationIDCity](" + s + ")");

                if (res > 0) IDCity = value;
            }
        }
	
        public City _Parent_City
        {
            get
            {
                // The City is built on first access and then reused. A later change of IDCity does
                // not refresh the cached parent.
                if (Parent_City == null) Parent_City = new City(this.IDCity, this.db);
                return Parent_City;
            }
            // Assignments to the parent are ignored, so the link can only change through _IDCity.
            set { }
        }
	
        /// <summary>
        /// Street, House and the coordinates have no check and change only in memory until
        /// WriteToDatabase sends them.
        /// </summary>
        public string _Street
        {
            get { return Street; }
            set
            {
                Street = value;
            }
        }
	
        public string _House
        {
            get { return House; }
            set
            {
                House = value;
            }
        }
	
        public float _Latitude
        {
            get { return Latitude; }
            set
            {
                Latitude = value;
            }
        }
	
        public float _Longitude
        {
            get { return Longitude; }
            set
            {
                Longitude = value;
            }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "Location";
            // Street and House are quoted by ToSqlString, and dates use the "s" format in quotes.
            // The coordinates are appended unquoted, with the float's default ToString.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @IDCity = " + this.IDCity
              + @", @Street = " + ToSqlString(this.Street)
              + @", @House = " + ToSqlString(this.House)
              + @", @Latitude = " + this.Latitude
              + @", @Longitude = " + this.Longitude;
    
		
            // ID 0 selects InsertLocation; for any other ID, UpdateLocation changes the row with
            // that ID.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // The procedure's RETURN value is assigned to @id and then selected, and that selected
            // value is what this method returns. The object's own ID stays as it was.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }

        /// <summary>
        /// Turns a null street or house into NULL and anything else into an N'' literal with quotes
        /// doubled. For example, 5'A becomes N'5''A'.
        /// </summary>
        private static string ToSqlString(string value)
        {
            if (value == null) return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }
	
    }
}
