/*
 * Reads and writes one copper-line channel record. A channel is either built empty or filled from
 * the qChannelGTS view by ID. A module change is accepted only after the CheckChannelGTSIDModule
 * function approves it. WriteToDatabase sends every field to InsertChannelGTS when ID is zero and
 * to UpdateChannelGTS otherwise, and returns the procedure's return code.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Медная линия связи
	/// </summary>
	public sealed class ChannelGTS : Channel
	{		
		
		
		/// <summary>
		/// Конструктор,используемый при создании нового канала
		/// </summary>
		public ChannelGTS () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании канала
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public ChannelGTS (Int32 id, SqlServerDatabase connectdb) : base()
		{
			db = connectdb;

			DataTable tab = db.SelectTableQuery("Select * from [qChannelGTS] where ID ="+id);
			
			// Zero rows leave all fields at their defaults, and if several rows match, the last
			// one overwrites the earlier ones. DBNull columns are skipped, so their fields keep
			// the defaults.
			foreach (DataRow row in tab.Rows)
			{
				this.row = row;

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
				if (row["Address"] != DBNull.Value) Address = (String)row["Address"];
			}
		}

		
		/// <summary>
		/// Изменить значение IDModule в строке таблицы
		/// </summary>
		public override Int32 _IDModule
		{
		    get { return IDModule; }
		    set
            {
                // Arguments are the current ID and the proposed module, for example "7, 3". A
                // result of zero or less leaves IDModule as it was.
                String param = ID + ", " + value;
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckChannelGTSIDModule](" + param + ")");
                if (result > 0)
                    IDModule = value;
            }
		}
		
		
		/// <summary>
		/// Получить или установить значение Address в строке таблицы
		/// </summary>
		public override String _Address
		{
		    get { return Address; }
		    set { Address = value; }
		}

		
		/// <summary>
		/// Строковое значение в кавычках для запроса
		/// </summary>
		private static String QuoteString (String value)
		{
			// Produces a T-SQL string literal: null gives NULL unquoted, and embedded quotes are
			// doubled, so A'B turns into N'A''B'. It is private, so it is visible only inside this
			// class.
			if (value == null) return "NULL";
			return "N'" + value.Replace("'", "''") + "'";
		}

		
		/// <summary>
		/// Запись в базу
		/// </summary>
		public override Int32 WriteToDatabase ()
		{
			Int32 result = 0;
			
			String procedure = "ChannelGTS";
			// Dates go in as quoted "s"-pattern text (yyyy-MM-ddTHH:mm:ss). Address is the only
			// text field and the only one passed through QuoteString.
			String param =
				"@ID = " + ID +
				", @IDClass = " + IDClass +
				", @State = " + State +
				", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
				", @CreateDate = '" + CreateDate.ToString("s") + "'" +
				", @Condition = " + Condition +
				", @ConditionTime = '" + ConditionTime.ToString("s") + "'" +
				", @Number = " + Number +
				", @IDModule = " + IDModule +
				", @Address = " + QuoteString(Address);
			
			// ID 0 means the record has not been stored yet, so the insert procedure is used.
			if (ID == 0)
			{
				procedure = "Insert" + procedure;
			}
			else
			{
				procedure = "Update" + procedure;
			}
			// The whole batch declares @id, stores the procedure's return value in it and selects
			// it. That value is returned, and the object's ID stays unchanged.
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + param + "; Select @id");
			
			return result;
		}

		
	}
}
