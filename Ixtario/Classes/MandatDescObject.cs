/*
 * Loads a row from the qMandatDescObject view: the Mandat fields plus the IDDesc inherited from
 * MandatDesc and its own IDObject. It persists them through InsertMandatDescObject or
 * UpdateMandatDescObject. _IDObject accepts a new object only after a database check approves it.
 * _Parent_Object creates the linked Object once and caches it. WriteToDatabase sends the ids as
 * plain numbers and returns the id from the procedure.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class MandatDescObject : MandatDesc
    {
        public int IDObject;
	
        /// <summary>
        /// Holds the linked Object after the first read of _Parent_Object; it stays null before
        /// that.
        /// </summary>
        private Object Parent_Object = null;
	
        public MandatDescObject() : base()
        {
            
        }
        /// <summary>
        /// Создает объект MandatDescObject.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public MandatDescObject(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The parameterless MandatDesc constructor has run and loaded nothing, so every
            // column, including IDDesc, is copied here. If no row matches, ID and both links stay
            // 0.
            DataTable dt = db.SelectTableQuery("Select * from [qMandatDescObject] where ID =" + id);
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
                if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
				
            }
        }
	
	
        public int _IDObject
        {
            get { return IDObject; }
            set
            {
                // For row 6 and object 14 this runs Select
                // [dbo].[CheckMandatDescObjectIDObject](6, 14). A result of 0 or below leaves
                // IDObject unchanged and raises no error.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckMandatDescObjectIDObject](" + s + ")");

                if (res > 0) IDObject = value;
            }
        }
	
        public Object _Parent_Object
        {
            get
            {
                // The Object is created from IDObject on first access only. A later successful
                // _IDObject change does not replace the cached instance.
                if (Parent_Object == null) Parent_Object = new Object(this.IDObject, this.db);
                return Parent_Object;
            }
            // The setter ignores its value, so the link can only be changed through _IDObject.
            set { }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "MandatDescObject";
            // Both links are sent as plain numbers and the dates in quoted "s" form.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @IDDesc = " + this.IDDesc
              + @", @IDObject = " + this.IDObject;
    
		
            // ID 0 selects InsertMandatDescObject; any other ID selects UpdateMandatDescObject.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // The batch stores the procedure's RETURN value in @id and selects it, and that value
            // is returned. ID on this instance is not reassigned, so a second call on an object
            // with ID 0 picks Insert again.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }
	
    }
}
