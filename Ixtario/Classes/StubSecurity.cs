using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Охранный шлейф
	/// </summary>
	public sealed class StubSecurity : Stub
	{		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Гранит-24"
		/// </summary>
		public enum Tactics_DeviceGranit24
		{
			/// <summary>
			/// Открыть дверь
			/// </summary>
			OpenDoor = 175,
			
			/// <summary>
			/// Закрыть дверь
			/// </summary>
			CloseDoor = 176
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Кварц-В"
		/// </summary>
		public enum Tactics_DeviceKvarz
		{
			/// <summary>
			/// Закрыть дверь
			/// </summary>
			CloseDoor = 129
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Курс"
		/// </summary>
		public enum Tactics_DeviceKurs
		{
			/// <summary>
			/// Открыть дверь
			/// </summary>
			OpenDoor = 122,
			
			/// <summary>
			/// Закрыть дверь
			/// </summary>
			CloseDoor = 123
		}
		
		
		/// <summary>
		/// Перечисление тактики работы шлейфа для устройства "Карат-24"
		/// </summary>
		public enum Tactics_DeviceKarat24
		{
			/// <summary>
			/// Открыть дверь
			/// </summary>
			OpenDoor = 124,
			
			/// <summary>
			/// Закрыть дверь
			/// </summary>
			CloseDoor = 125
		}
		
		
		/// <summary>
		/// Перечисление задержки включения для устройства "Курс"
		/// </summary>
		public enum Delay_DeviceKurs
		{
			/// <summary>
			/// Нет
			/// </summary>
			No = 147,
			
			/// <summary>
			/// Да
			/// </summary>
			Yes = 148
		}
		
		
		/// <summary>
		/// Перечисление задержки включения для устройства "Карат-24"
		/// </summary>
		public enum Delay_DeviceKarat
		{
			/// <summary>
			/// 3 секунды
			/// </summary>
			Sec3 = 143,
			
			/// <summary>
			/// 30 секунд
			/// </summary>
			Sec30 = 144,
			
			/// <summary>
			/// 1 минута
			/// </summary>
			Sec60 = 145,
			
			/// <summary>
			/// 1.5 минуты
			/// </summary>
			Sec90 = 146
		}
		
		
		/// <summary>
		/// Перечисление тревоги на постоянку для устройства "Курс"
		/// </summary>
		public enum StillAlarm_DeviceKurs
		{
			/// <summary>
			/// Нет
			/// </summary>
			No = 149,
			
			/// <summary>
			/// Да
			/// </summary>
			Yes = 150
		}
		
		
		/// <summary>
		/// Перечисление тревоги на постоянку для устройства "Карат-24"
		/// </summary>
		public enum StillAlarm_DeviceKarat
		{
			/// <summary>
			/// Нет
			/// </summary>
			No = 151,
			
			/// <summary>
			/// Да
			/// </summary>
			Yes = 152
		}
		
		
		/// <summary>
		/// Перечисление задержки сирены для устройства "Курс"
		/// </summary>
		public enum SirenDelay_DeviceKurs
		{
			/// <summary>
			/// Нет
			/// </summary>
			No = 153,
			
			/// <summary>
			/// Да
			/// </summary>
			Yes = 154
		}
		
		
		/// <summary>
		/// Перечисление задержки сирены для устройства "Карат-24"
		/// </summary>
		public enum SirenDelay_DeviceKarat
		{
			/// <summary>
			/// Нет
			/// </summary>
			No = 155,
			
			/// <summary>
			/// Да
			/// </summary>
			Yes = 156
		}
		
		
		
		/// <summary>
		/// Задержка сирены
		/// </summary>
		public Int32 SirenDelay;
		
		/// <summary>
		/// Тревога на постоянку
		/// </summary>
		public Int32 StillAlarm;
		
		/// <summary>
		/// Задержка включения
		/// </summary>
		public Int32 Delay;

		
		
		/// <summary>
		/// Конструктор,используемый при создании нового модуля
		/// </summary>
		public StubSecurity () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании шлейфа
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public StubSecurity (Int32 id, SqlServerDatabase connectdb) : base()
		{
			// Only the parameterless base constructor runs, so this class loads every column
			// itself.
			db = connectdb;

			// The row is read from the qStubSecurity view. Its columns must match the names and
			// casts below.
			DataTable tab = db.SelectTableQuery("Select * from [qStubSecurity] where ID ="+id);
			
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
				if (row["Tactics"] != DBNull.Value) Tactics = (Int32)row["Tactics"];
				if (row["Regime"] != DBNull.Value) Regime = (Byte)row["Regime"];
				if (row["Aria"] != DBNull.Value) Aria = (Int32)row["Aria"];
				// SirenDelay, StillAlarm and Delay hold per-device codes from the nested enums,
				// stored as Int32.
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (Int32)row["SirenDelay"];
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (Int32)row["StillAlarm"];
				if (row["Delay"] != DBNull.Value) Delay = (Int32)row["Delay"];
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
		/// Получить или установить значение SirenDelay в строке таблицы
		/// </summary>
		public Int32 _SirenDelay
		{
		    // Returns the loaded value. Assignments go to the SirenDelay field only.
		    get { return SirenDelay; }
		    set { SirenDelay = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение StillAlarm в строке таблицы
		/// </summary>
		public Int32 _StillAlarm
		{
		    // Returns the loaded value. Assignments go to the StillAlarm field only.
		    get { return StillAlarm; }
		    set { StillAlarm = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Delay в строке таблицы
		/// </summary>
		public Int32 _Delay
		{
		    // Returns the loaded value. Assignments go to the Delay field only.
		    get { return Delay; }
		    set { Delay = value; }
		}

		
		/// <summary>
		/// Запись в базу
		/// </summary>
		public override Int32 WriteToDatabase ()
		{
			Int32 result = 0;
			
			String procedure = "StubSecurity";
			// All values are numeric, so none are quoted. The order follows the Stub fields, then
			// the three security fields.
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
				", @Aria = " + Aria +
				", @SirenDelay = " + SirenDelay +
				", @StillAlarm = " + StillAlarm +
				", @Delay = " + Delay;
			
			// ID 0 marks an unsaved record: InsertStubSecurity is called, otherwise
			// UpdateStubSecurity.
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
