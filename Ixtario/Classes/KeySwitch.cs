/*
 * Loads a row from the qKeySwitch view into the fields inherited from KeyOperation and Entity, and
 * writes it back through stored procedures. Changing the device or the part first asks a database
 * check function, which receives the switch's ID and the proposed value. The part check also
 * receives the currently stored device, so the two setters depend on call order. WriteToDatabase
 * inserts when ID is 0, updates otherwise, and returns the id selected by the batch.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class KeySwitch : KeyOperation
    {
        public KeySwitch() : base()
        {
            
        }
        /// <summary>
        /// Создает объект KeySwitch.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public KeySwitch(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;

		
            // The parameterless KeyOperation constructor has run first, so every column is copied
            // here. If no row matches, ID stays 0.
            DataTable dt = db.SelectTableQuery("Select * from [qKeySwitch] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                // Number is cast to int here, unlike Line's smallint Number, so this view's column
                // must unbox as Int32. Otherwise the cast throws.
                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
                if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"];
				
            }
        }
	
	
        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                // For ID 4 and device 9 this runs Select [dbo].[CheckKeySwitchIDDevice](4, 9).
                // Only a positive result replaces IDDevice; otherwise the old device silently
                // stays.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckKeySwitchIDDevice](" + s + ")");

                if (res > 0) IDDevice = value;
            }
        }
	
        public override int _IDPart
        {
            get { return IDPart; }
            set
            {
                // The stored IDDevice is sent as the third argument. A new device must therefore
                // be accepted through _IDDevice before _IDPart is set, or the part is checked
                // against the old device. For ID 4, part 2 and device 9 the call is
                // CheckKeySwitchIDPart(4, 2, 9).
                string s = ID + ", " + value + ", " + IDDevice;
                int res = db.ExecuteProcedure("Select [dbo].[CheckKeySwitchIDPart](" + s + ")");

                if (res > 0) IDPart = value;
            }
        }
	
	
        /// <summary>
        /// Записывает свойства объекта в БД.
        /// </summary>
        /// <returns>ID объекта в БД.</returns>
        public override int WriteToDatabase()
        {
            int id = 0; //возврат id 
            string proc = "KeySwitch";
            // All values except the dates go in unquoted. The dates use the culture-independent
            // "s" format inside single quotes.
            string paraprocedur =
    
                @"@ID = " + this.ID
              + @", @IDClass = " + this.IDClass
              + @", @State = " + this.State
              + @", @ChangeDate = '" + this.ChangeDate.ToString("s") + "'"
              + @", @CreateDate = '" + this.CreateDate.ToString("s") + "'"
              + @", @Number = " + this.Number
              + @", @IDIdentificator = " + this.IDIdentificator
              + @", @IDDevice = " + this.IDDevice
              + @", @IDPart = " + this.IDPart;
    
		
            // ID 0 selects InsertKeySwitch; any other ID selects UpdateKeySwitch.
            if (ID == 0)//если объект новый то делаем Insert
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
    
            // The procedure's RETURN value is captured into @id and selected back as the result.
            // this.ID itself is not changed.
            id = db.ExecuteProcedure(
                @"Declare @id int; Execute @id = [dbo].[" + proc + "] " + paraprocedur + "; Select @id");
            return id;
        }
	
    }
}
