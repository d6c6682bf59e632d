using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Ethernetный канал связи
	/// </summary>
	public sealed class ChannelEthernet : Channel
	{		
		/// <summary>
		/// LAN
		/// </summary>
		public String LAN;
		
		/// <summary>
		/// Порт
		/// </summary>
		public Int32 Port;
		
		/// <summary>
		/// Шлюз
		/// </summary>
		public String Gateway;

		/// <summary>
		/// Маска
		/// </summary>
		public String Mask;		
		
		
		/// <summary>
		/// Конструктор,используемый при создании нового канала
		/// </summary>
		public ChannelEthernet () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании канала
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public ChannelEthernet (Int32 id, SqlServerDatabase connectdb) : base()
		{
			// The connection is stored before the query because the property setters and
			// WriteToDatabase use db later.
			db = connectdb;

			// The row is read from the qChannelEthernet view, not the base table. Its columns must
			// match the names and casts below.
			DataTable tab = db.SelectTableQuery("Select * from [qChannelEthernet] where ID ="+id);
			
			// If no row matches, nothing is assigned: the fields keep their defaults and this.row
			// is not set here. If several rows match, the last one wins.
			foreach (DataRow row in tab.Rows)
			{
				// The underscore getters read this row, so they return the values as loaded, not
				// values assigned to the fields since.
				this.row = row;

				// A NULL column leaves the field at its default. Each cast must match the column
				// type exactly, for example Byte for State and Int16 for Number.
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
				if (row["LAN"] != DBNull.Value) LAN = (String)row["LAN"];
				if (row["Port"] != DBNull.Value) Port = (Int32)row["Port"];
				if (row["Gateway"] != DBNull.Value) Gateway = (String)row["Gateway"];
				if (row["Mask"] != DBNull.Value) Mask = (String)row["Mask"];
			}
		}

		
		/// <summary>
		/// Изменить значение IDModule в строке таблицы
		/// </summary>
		public override int _IDModule
		{
		    // Returns the loaded value. A new value accepted by the setter goes to the IDModule
		    // field only, so this getter does not show it.
		    get { return IDModule; }
		    set
            {
                // The check function receives the channel ID and the candidate module ID, for
                // example "5, 12".
                String param = ID + ", " + value;
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckChannelEthernetIDModule](" + param + ")");
                // A result of zero or less drops the change silently, and IDModule keeps its old
                // value.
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
		/// Получить или установить значение LAN в строке таблицы
		/// </summary>
		public String _LAN
		{
		    get { return LAN; }
		    set { LAN = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Port в строке таблицы
		/// </summary>
		public Int32 _Port
		{
		    get { return Port; }
		    set { Port = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Gateway в строке таблицы
		/// </summary>
		public String _Gateway
		{
		    get { return Gateway; }
		    set { Gateway = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Mask в строке таблицы
		/// </summary>
		public String _Mask
		{
		    get { return Mask; }
		    set { Mask = value; }
		}

		
		/// <summary>
		/// Строковое значение в кавычках для запроса
		/// </summary>
		private static String QuoteString (String value)
		{
			// A null value becomes the bare SQL NULL keyword, not a quoted empty string.
			if (value == null) return "NULL";
			// The N prefix makes this a Unicode literal. Doubling single quotes keeps the literal
			// closed: a'b becomes N'a''b'.
			return "N'" + value.Replace("'", "''") + "'";
		}

		
		/// <summary>
		/// Запись в базу
		/// </summary>
		public override Int32 WriteToDatabase ()
		{
			// Zero is returned only if the assignment below is skipped, which never happens; the
			// real result comes from the procedure.
			Int32 result = 0;
			
			String procedure = "ChannelEthernet";
			// Numbers are written unquoted. Strings go through QuoteString so they can hold quotes
			// and null.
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
				", @Address = " + QuoteString(Address) +
				", @LAN = " + QuoteString(LAN) +
				", @Port = " + Port +
				", @Gateway = " + QuoteString(Gateway) +
				", @Mask = " + QuoteString(Mask);
			
			// ID 0 marks a record not yet saved, so the same parameter list goes to the Insert or
			// the Update procedure.
			if (ID == 0)
			{
				procedure = "Insert" + procedure;
			}
			else
			{
				procedure = "Update" + procedure;
			}
			// The batch captures the procedure's return value into @id and selects it, so the
			// caller gets that value back.
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + param + "; Select @id");
			
			return result;
		}

		
	}
}
