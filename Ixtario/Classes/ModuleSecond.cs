/*
 * Maps expansion-module records to objects for a property grid. ModuleSecond copies the shared
 * Periphery columns of one qModuleSecond row into fields, and its IDClass and IDDevice setters
 * keep a value only when a server Check function answers above 0. ModuleBR4 and ModuleBS4 extend
 * it and load from their own views. Each replaces the IDDevice check with its own function and
 * writes through its own Insert or Update procedure, chosen by whether ID is 0. Their _IDClass
 * setter is inherited and still calls CheckModuleSecondIDClass.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace Ixtario.Classes
{
	#region Модуль расширения 2
	#region Модуль расширения 2 (ModuleSecond)
	#region Класс
	/// <summary>
	/// Класс Модуль расширения 2
	/// </summary>
	public class ModuleSecond : Periphery
	{
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Модуль расширения 2
		/// </summary>
		public ModuleSecond()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Модуль расширения 2 из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public ModuleSecond(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The connection is stored first because the check setters use it later.
			db = connectdb;
			// With id 3 the query is Select * from [qModuleSecond] where ID =3. No matching row
			// leaves all fields at their defaults, ID at 0.
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qModuleSecond] where ID =" + id);
			// If several rows came back, the last one's values would win.
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				// A column is copied only when it is not DBNull. The casts unbox, so the column
				// types must match exactly, for example smallint for Number.
				if(!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if(!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if(!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if(!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if(!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if(!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if(!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if(!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				if(!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if(!(row["IDDevice"] == DBNull.Value)) IDDevice = (int)row["IDDevice"];
				if(!(row["Address"] == DBNull.Value)) Address = (int)row["Address"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит IDClass
		/// </summary>
		[Category("Модуль расширения 2")]
		[DisplayName("Тип оборудования")]
		[Description("Тип оборудования (классификатор)")]
		public override int _IDClass
		{
			get { return IDClass; }
			set
			{
				// The current ID and the proposed value become the function arguments: ID 3 and
				// value 8 give Select [dbo].[CheckModuleSecondIDClass](3, 8). The value is kept
				// only on an answer above 0; otherwise the edit is dropped silently.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckModuleSecondIDClass](" + xml + ")");
				if (answer > 0) IDClass = value;
			}
		}

		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Модуль расширения 2")]
		[DisplayName("Принадлежит устройству")]
		[Description("Принадлежит устройству (компьютеру, контроллеру и т.д.)")]
		public override int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// Same pattern with CheckModuleSecondIDDevice; both subclasses override this
				// property with their own check.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckModuleSecondIDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}
		#endregion
	}
	#endregion
	#endregion
	#region Модуль расширения 2 (BR4) (ModuleBR4)
	#region Класс
	/// <summary>
	/// Класс Модуль расширения 2 (BR4)
	/// </summary>
	public sealed class ModuleBR4 : ModuleSecond
	{
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Модуль расширения 2 (BR4)
		/// </summary>
		public ModuleBR4()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Модуль расширения 2 (BR4) из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public ModuleBR4(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The empty ModuleSecond constructor runs first; the fields are then filled from the
			// qModuleBR4 view in the same way.
			db = connectdb;
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qModuleBR4] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				// Same null skipping and exact-type unboxing as the ModuleSecond constructor.
				if(!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if(!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if(!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if(!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if(!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if(!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if(!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if(!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				if(!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if(!(row["IDDevice"] == DBNull.Value)) IDDevice = (int)row["IDDevice"];
				if(!(row["Address"] == DBNull.Value)) Address = (int)row["Address"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Модуль расширения 2 (BR4)")]
		[DisplayName("Принадлежит устройству")]
		[Description("Принадлежит устройству (компьютеру, контроллеру и т.д.)")]
		public override int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// Uses CheckModuleBR4IDDevice in place of the ModuleSecond check; the value is
				// kept only on an answer above 0.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckModuleBR4IDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта ModuleBR4 в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			int answer = 0;
			string procedureName = @"ModuleBR4";
			// Dates are quoted in the sortable yyyy-MM-ddTHH:mm:ss form and numbers are written
			// bare. Caption and Address are loaded but not listed here.
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDDevice = " + IDDevice;
			// ID 0 selects InsertModuleBR4; any other ID selects UpdateModuleBR4.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			// The procedure's return value is caught in @id and selected; the method returns it
			// without storing it in ID.
			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#region Модуль расширения 2 (BS4) (ModuleBS4)
	#region Класс
	/// <summary>
	/// Класс Модуль расширения 2 (BS4)
	/// </summary>
	public sealed class ModuleBS4 : ModuleSecond
	{
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Модуль расширения 2 (BS4)
		/// </summary>
		public ModuleBS4()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Модуль расширения 2 (BS4) из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public ModuleBS4(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The empty ModuleSecond constructor runs first; the fields are then filled from the
			// qModuleBS4 view.
			db = connectdb;
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qModuleBS4] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				if(!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if(!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if(!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if(!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if(!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if(!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if(!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if(!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				if(!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if(!(row["IDDevice"] == DBNull.Value)) IDDevice = (int)row["IDDevice"];
				if(!(row["Address"] == DBNull.Value)) Address = (int)row["Address"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Модуль расширения 2 (BS4)")]
		[DisplayName("Принадлежит устройству")]
		[Description("Принадлежит устройству (компьютеру, контроллеру и т.д.)")]
		public override int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// Uses CheckModuleBS4IDDevice; the value is kept only on an answer above 0.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckModuleBS4IDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта ModuleBS4 в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			int answer = 0;
			string procedureName = @"ModuleBS4";
			// Same parameter list as ModuleBR4.
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDDevice = " + IDDevice;
			// ID 0 selects InsertModuleBS4; any other ID selects UpdateModuleBS4.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			// The procedure's return value is caught in @id, selected and returned.
			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
}
