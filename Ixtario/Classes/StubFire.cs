using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Пожарный шлейф
	/// </summary>
	public sealed class StubFire : Stub
	{		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Гранит-24"
		/// </summary>
		public enum Tactics_DeviceGranit24
		{
			/// <summary>
			/// Два датчика
			/// </summary>
			DoubleSensor = 177,
			
			/// <summary>
			/// Опрос
			/// </summary>
			Survey = 178,
			
			/// <summary>
			/// Два шлейфа
			/// </summary>
			DoubleStub = 179
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Кварц-В"
		/// </summary>
		public enum Tactics_DeviceKvarz
		{
			/// <summary>
			/// Два датчика
			/// </summary>
			DoubleSensor = 136,
			
			/// <summary>
			/// Опрос
			/// </summary>
			Survey = 137
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Курс"
		/// </summary>
		public enum Tactics_DeviceKurs
		{
			/// <summary>
			/// Два датчика
			/// </summary>
			DoubleSensor = 130,
			
			/// <summary>
			/// Опрос
			/// </summary>
			Survey = 131
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Карат-24"
		/// </summary>
		public enum Tactics_DeviceKarat24
		{
			/// <summary>
			/// Два датчика
			/// </summary>
			DoubleSensor = 133,
			
			/// <summary>
			/// Опрос
			/// </summary>
			Survey = 134,
			
			/// <summary>
			/// Два шлейфа
			/// </summary>
			DoubleStub = 135
		}

		
		
		/// <summary>
		/// Конструктор,используемый при создании нового модуля
		/// </summary>
		public StubFire () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании шлейфа
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public StubFire (Int32 id, SqlServerDatabase connectdb) : base()
		{
			// Only the parameterless base constructor runs, so this class loads every column
			// itself.
			db = connectdb;

			// The row is read from the qStubFire view. Its columns must match the names and casts
			// below.
			DataTable tab = db.SelectTableQuery("Select * from [qStubFire] where ID ="+id);
			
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
				if (row["IDPart"] != DBNull.Value) IDPart = (Int32)row["IDPart"];
				if (row["IDOutput"] != DBNull.Value) IDOutput = (Int32)row["IDOutput"];
				// The valid Tactics codes differ per device; see the nested enums.
				if (row["Tactics"] != DBNull.Value) Tactics = (Int32)row["Tactics"];
				if (row["Regime"] != DBNull.Value) Regime = (Byte)row["Regime"];
				if (row["Aria"] != DBNull.Value) Aria = (Int32)row["Aria"];
			}
		}

		
		/// <summary>
		/// Получить или установить значение Tactics в строке таблицы
		/// </summary>
		public override Int32 _Tactics
		{
		    // Returns the loaded value. The setter writes only the field, without any check.
		    get { return Tactics; }
		    set { Tactics = value; }
		}

		
		/// <summary>
		/// Запись в базу
		/// </summary>
		public override Int32 WriteToDatabase ()
		{
			Int32 result = 0;
			
			String procedure = "StubFire";
			// All values are numeric, so none are quoted. Caption is not sent.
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
				", @IDPart = " + IDPart +
				", @IDOutput = " + IDOutput +
				", @Tactics = " + Tactics +
				", @Regime = " + Regime +
				", @Aria = " + Aria;
			
			// ID 0 marks an unsaved record: InsertStubFire is called, otherwise UpdateStubFire.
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
