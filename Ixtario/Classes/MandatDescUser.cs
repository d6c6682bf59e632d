/*
 * Loads a row from the qMandatDescUser view: the Mandat fields, the inherited IDDesc and an IDUser
 * link. It writes them back through InsertMandatDescUser or UpdateMandatDescUser. The user link
 * can change only when a database check function returns a positive result. _Parent_User creates
 * the linked User once from IDUser and then reuses it. WriteToDatabase returns the id from the
 * procedure's RETURN value.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class MandatDescUser : MandatDesc
    {
        public int IDUser;
	
        /// <summary>
        /// Stays null until _Parent_User is first read, then caches that User.
        /// </summary>
        private User Parent_User = null;
	
        public MandatDescUser() : base()
        {
            
        }
        /// <summary>
        /// Создает объект MandatDescUser.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public MandatDescUser(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // Because the implicit base call is MandatDesc's parameterless constructor, the
            // columns are copied here, IDDesc included. No matching row leaves all ids at 0.
            DataTable dt = db.SelectTableQuery("Select * from [qMandatDescUser] where ID =" + id);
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
                if (row["IDUser"] != DBNull.Value) IDUser = (int)row["IDUser"];
				
            }
        }
	
	
        public int _IDUser
        {
            get { return IDUser; }
            set
            {
                // For row 2 and user 30 this runs Select [dbo].[CheckMandatDescUserIDUser](2, 30).
                // Only a positive result assigns IDUser; otherwise the previous user silently
                // stays.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckMandatDescUserIDUser](" + s + ")");

                if (res > 0) IDUser = value;
            }
        }
	
        public User _Parent_User
        {
            get
            {
                // The User is built from the IDUser of the first access and the shared connection.
                // Later reads return that same instance, even after IDUser changes.
                if (Parent_User == null) Parent_User = new User(this.IDUser, this.db);
                return Parent_User;
            }
            // The value is discarded; to relink the user, set _IDUser.
            set { }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "MandatDescUser";
            // The ids are plain numbers and the dates are quoted in the "s" pattern
            // yyyy-MM-ddTHH:mm:ss.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @IDDesc = " + this.IDDesc
              + @", @IDUser = " + this.IDUser;
    
		
            // ID 0 calls InsertMandatDescUser; any other ID calls UpdateMandatDescUser.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // Returns the value selected from @id, which receives the procedure's RETURN value.
            // The caller must store it, because ID here is not updated.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }
	
    }
}
