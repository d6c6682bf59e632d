/*
 * Represents a guarded-object record. The loading constructor copies one qObject row into fields,
 * the underscore properties expose them to a property grid, and WriteToDatabase sends them to
 * InsertObject or UpdateObject, chosen by whether ID is 0. Edits to Number and IDLocation are kept
 * only when a server Check function answers above 0, while Condition, Acronym, ObjectName and
 * Place are stored directly. The Location object is built from IDLocation on first read and
 * cached. _IDParent and _Address read the loaded row rather than the fields.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace Ixtario.Classes
{
	#region Объект охраны
	#region Объект охраны (Object)
	#region Класс
	/// <summary>
	/// Класс Объект охраны
	/// </summary>
	public class Object : MonitoredEntity
	{
		#region Перечисления
		/// <summary>
		/// Перечисление Состояние
		/// </summary>
		public enum Condition_Enum
		{
			/// <summary>
			/// Снято
			/// </summary>
			Off = 162,
			/// <summary>
			/// Снято частично
			/// </summary>
			Partially = 163,
			/// <summary>
			/// Поставлено
			/// </summary>
			On = 164,
			/// <summary>
			/// Тревога
			/// </summary>
			Alarm = 165
		}
		#endregion
		#region Переменные
		/// <summary>
		/// Номер
		/// </summary>
		public short Number;
		/// <summary>
		/// Идентификатор места установки
		/// </summary>
		public int IDLocation;
		/// <summary>
		/// Родительский объект
		/// </summary>
		public int IDParent;
		/// <summary>
		/// Адрес
		/// </summary>
		public string Address;
		/// <summary>
		/// Аббревиатура
		/// </summary>
		public string Acronym;
		/// <summary>
		/// Название объекта
		/// </summary>
		public string ObjectName;
		/// <summary>
		/// Место
		/// </summary>
		public string Place;
		#endregion
		#region Родительские объекты
		/// <summary>
		/// Родительский объект Location
		/// </summary>
		private Location Parent_Location = null;
		#endregion
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Объект охраны
		/// </summary>
		public Object()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		///  Создание объекта Объект охраны из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public Object(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The connection is stored first because the checks, the lazy Location getter and
			// WriteToDatabase use it.
			db = connectdb;
			// No matching row leaves all fields at their defaults, ID at 0, and the row field
			// unassigned. If several rows came back, the last one's values would win.
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qObject] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				// A column is copied only when it is not DBNull. The unboxing casts need exact
				// types, for example smallint for Number.
				if (!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if (!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if (!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if (!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if (!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if (!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if (!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if (!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				if (!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if (!(row["IDLocation"] == DBNull.Value)) IDLocation = (int)row["IDLocation"];
				if (!(row["IDParent"] == DBNull.Value)) IDParent = (int)row["IDParent"];
				if (!(row["Address"] == DBNull.Value)) Address = (string)row["Address"];
				if (!(row["Acronym"] == DBNull.Value)) Acronym = (string)row["Acronym"];
				if (!(row["ObjectName"] == DBNull.Value)) ObjectName = (string)row["ObjectName"];
				if (!(row["Place"] == DBNull.Value)) Place = (string)row["Place"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит Condition
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Состояние")]
		[Description("Состояние")]
		public override int _Condition
		{
			// Stored directly with no server check; nothing here limits it to the Condition_Enum
			// values.
			get { return Condition; }
			set { Condition = value; }
		}

		/// <summary>
		/// Реквизит Number
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Номер")]
		[Description("Номер")]
		public short _Number
		{
			get { return Number; }
			set
			{
				// ID 9 and value 4 give Select [dbo].[CheckObjectNumber](9, 4). The new number is
				// kept only on an answer above 0.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckObjectNumber](" + xml + ")");
				if (answer > 0) Number = value;
			}
		}

		/// <summary>
		/// Реквизит IDLocation
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Место установки")]
		[Description("Идентификатор места установки")]
		[TypeConverter(typeof(TypeConverterExtenderProvider))]
		[EditorAttribute(typeof(LocationEditor), typeof(UITypeEditor))]
		public int _IDLocation
		{
			get { return IDLocation; }
			set
			{
				// Checked by CheckObjectIDLocation. Accepting a value does not clear the cached
				// Parent_Location.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckObjectIDLocation](" + xml + ")");
				if (answer > 0) IDLocation = value;
			}
		}
		
		/// <summary>
		/// Реквизит Parent_Location
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Место установки")]
		[Description("Объект Место установки")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Location _Parent_Location
		{
			get
			{
				// Built once from the IDLocation value current at first read, then reused.
				if (Parent_Location == null)
					Parent_Location = new Location(IDLocation, db);
				return Parent_Location;
			}
			set { }
		}
		
		/// <summary>
		/// Реквизит IDParent
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Родительский объект")]
		[Description("Родительский объект")]
		public int _IDParent
		{
			// Reads the kept row instead of the IDParent field, and the setter discards values, so
			// the grid always shows the loaded value.
			get { return (int)row["IDParent"]; }
			set { }
		}

		/// <summary>
		/// Реквизит Address
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Адрес")]
		[Description("Адрес")]
		public string _Address
		{
			// Read-only and taken from the kept row. Changes to the Address field do not appear
			// here, although WriteToDatabase sends the field.
			get { return (string)row["Address"]; }
		}
		
		/// <summary>
		/// Реквизит Acronym
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Аббревиатура")]
		[Description("Аббревиатура")]
		public string _Acronym
		{
			get { return Acronym; }
			set { Acronym = value; }
		}
		
		/// <summary>
		/// Реквизит ObjectName
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Название")]
		[Description("Название объекта")]
		public string _ObjectName
		{
			get { return ObjectName; }
			set { ObjectName = value; }
		}
		
		/// <summary>
		/// Реквизит Place
		/// </summary>
		[Category("Объект охраны")]
		[DisplayName("Место")]
		[Description("Место")]
		public string _Place
		{
			get { return Place; }
			set { Place = value; }
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта Object в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			int answer = 0;
			string procedureName = @"Object";
			// Strings turn null into empty and double each single quote; dates use the sortable
			// format. Caption is not sent.
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDLocation = " + IDLocation 
			+@", @IDParent = " + IDParent 
			+@", @Address = '" + (Address ?? "").Replace("'", "''") + @"'" 
			+@", @Acronym = '" + (Acronym ?? "").Replace("'", "''") + @"'" 
			+@", @ObjectName = '" + (ObjectName ?? "").Replace("'", "''") + @"'" 
			+@", @Place = '" + (Place ?? "").Replace("'", "''") + @"'";
			// ID 0 selects InsertObject; any other ID selects UpdateObject.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			// The procedure's return value is selected through @id and returned; ID itself is left
			// unchanged.
			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
}
