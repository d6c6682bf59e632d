using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Входной шлейф в устройстве
	/// </summary>
	public class LineInput : Line
	{		
		
		
		/// <summary>
		/// Конструктор,используемый при создании нового модуля
		/// </summary>
		public LineInput () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании шлейфа
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public LineInput (Int32 id, SqlServerDatabase connectdb) : base()
		{
			db = connectdb;

			// The row is read from the qLineInput view. Its columns must match the names and casts
			// below.
			DataTable tab = db.SelectTableQuery("Select * from [qLineInput] where ID ="+id);
			
			// If no row matches, nothing is assigned and this.row is not set here. If several rows
			// match, the last one wins.
			foreach (DataRow row in tab.Rows)
			{
				this.row = row;

				// A NULL column leaves the field at its default. Each cast must match the column
				// type exactly, for example Int16 for Number.
				if (row["ID"] != DBNull.Value) ID = (Int32)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (Int32)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (String)row["Caption"];
				if (row["State"] != DBNull.Value) State = (Byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (Int32)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (Int16)row["Number"];
				if (row["IDModule"] != DBNull.Value) IDModule = (Int32)row["IDModule"];
			}
		}

		
		/// <summary>
		/// Изменить значение IDClass в строке таблицы
		/// </summary>
		public override Int32 _IDClass
		{
		    get { return IDClass; }
		    set
            {
                String param = ID + ", " + value;
                // The check receives the line ID and the candidate class ID. A result of zero or
                // less drops the change silently.
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckLineInputIDClass](" + param + ")");
                if (result > 0)
                    IDClass = value;
            }
		}
		
		
		/// <summary>
		/// Изменить значение Number в строке таблицы
		/// </summary>
		public override Int16 _Number
		{
		    // Returns the loaded number, not a value accepted by the setter since.
		    get { return Number; }
		    set
            {
                String param = ID + ", " + value;
                // The line's own ID is passed along with the candidate number, so the function can
                // compare the number with other lines.
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckLineInputNumber](" + param + ")");
                if (result > 0)
                    Number = value;
            }
		}

		
	}
}
