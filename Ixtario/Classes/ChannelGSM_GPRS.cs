using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// GSM GPRS канал связи
	/// </summary>
	public sealed class ChannelGSM_GPRS : ChannelGSM
	{		
		/// <summary>
		/// Логин
		/// </summary>
		public String Login;
		
		/// <summary>
		/// Пароль
		/// </summary>
		public String Password;
		
		/// <summary>
		/// Подключение
		/// </summary>
		public String Connection;
		
		/// <summary>
		/// Порт
		/// </summary>
		public Int32 Port;
		
		
		/// <summary>
		/// Конструктор,используемый при создании нового канала
		/// </summary>
		public ChannelGSM_GPRS () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании канала
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public ChannelGSM_GPRS (Int32 id, SqlServerDatabase connectdb) : base()
		{
			// Only the parameterless base constructor runs, so this class loads every column
			// itself, including those of ChannelGSM.
			db = connectdb;

			// The row is read from the qChannelGSM_GPRS view. Its columns must match the names and
			// casts below.
			DataTable tab = db.SelectTableQuery("Select * from [qChannelGSM_GPRS] where ID ="+id);
			
			// If no row matches, nothing is assigned and this.row is not set here. If several rows
			// match, the last one wins.
			foreach (DataRow row in tab.Rows)
			{
				this.row = row;

				// A NULL column leaves the field at its default. Each cast must match the column
				// type exactly.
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
				if (row["Login"] != DBNull.Value) Login = (String)row["Login"];
				if (row["Password"] != DBNull.Value) Password = (String)row["Password"];
				if (row["Connection"] != DBNull.Value) Connection = (String)row["Connection"];
				// Port is declared again in this class and is not shared with any other channel
				// type.
				if (row["Port"] != DBNull.Value) Port = (Int32)row["Port"];
			}
		}

		
		/// <summary>
		/// Изменить значение IDModule в строке таблицы
		/// </summary>
		public override Int32 _IDModule
		{
		    // Returns the loaded value. The setter changes only the IDModule field.
		    get { return IDModule; }
		    set
            {
                String param = ID + ", " + value;
                // This uses the GPRS-specific check function, not the one for ChannelGSM.
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckChannelGSM_GPRSIDModule](" + param + ")");
                // A result of zero or less leaves IDModule unchanged, with no error.
                if (result > 0)
                    IDModule = value;
            }
		}
		
		
		/// <summary>
		/// Получить или установить значение Login в строке таблицы
		/// </summary>
		public String _Login
		{
		    get { return Login; }
		    set { Login = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Password в строке таблицы
		/// </summary>
		public String _Password
		{
		    // Returns the password as stored in the loaded row.
		    get { return Password; }
		    set { Password = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Connection в строке таблицы
		/// </summary>
		public String _Connection
		{
		    get { return Connection; }
		    set { Connection = value; }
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
		/// Запись в базу
		/// </summary>
		public override Int32 WriteToDatabase ()
		{
			Int32 result = 0;
			
			String procedure = "ChannelGSM_GPRS";
			// Login, Password and Connection go through the inherited QuoteString, so null becomes
			// SQL NULL.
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
				", @Login = " + QuoteString(Login) +
				", @Password = " + QuoteString(Password) +
				", @Connection = " + QuoteString(Connection) +
				", @Port = " + Port;
			
			// ID 0 marks an unsaved record: the Insert procedure is called, otherwise the Update
			// procedure.
			if (ID == 0)
			{
				procedure = "Insert" + procedure;
			}
			else
			{
				procedure = "Update" + procedure;
			}
			// The procedure's return value is selected and returned to the caller.
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procedure + "] " + param + "; Select @id");
			
			return result;
		}

		
	}
}
