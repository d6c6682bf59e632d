using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Ixtario.Classes
{
	#region Раздел
	#region Раздел (Part)
	#region Класс
	/// <summary>
	/// Класс Раздел
	/// </summary>
	public class Part : MonitoredEntity
	{
		#region Переменные
		/// <summary>
		/// Номер
		/// </summary>
		public short Number;
		/// <summary>
		/// Идентификатор устройства
		/// </summary>
		public int IDDevice;
		#endregion
		#region Родительские объекты
		/// <summary>
		/// Родительский объект DeviceObject
		/// </summary>
		private DeviceObject Parent_DeviceObject = null;
		#endregion
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Раздел
		/// </summary>
		public Part()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		///  Создание объекта Раздел из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public Part(int id, DataBase.SqlServerDatabase connectdb)
		{
			db = connectdb;
			// Loads one partition by primary key. With no row, the fields stay at their defaults
			// and row stays unassigned.
			System.Data.DataTable dtComm = db.SelectTableQuery(@"Select * from [qPart] where ID =" + id);
			foreach (System.Data.DataRow rowComm in dtComm.Rows)
			{
				// The loaded row is kept; it stays unassigned if no record was loaded.
				row = rowComm;
				if (!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if (!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if (!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if (!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if (!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if (!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if (!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if (!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				if (!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if (!(row["IDDevice"] == DBNull.Value)) IDDevice = (int)row["IDDevice"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит Number
		/// </summary>
		[Category("Раздел")]
		[DisplayName("Номер")]
		[Description("Номер")]
		public virtual short _Number
		{
			get { return Number; }
			set
			{
				string xml = ID + @", " + value;
				// The partition number is checked with (ID, number) and accepted only on a
				// positive result.
				int answer = db.ExecuteProcedure("Select [dbo].[CheckPartNumber](" + xml + ")");
				if (answer > 0) Number = value;
			}
		}

		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Раздел")]
		[DisplayName("Шлейф")]
		[Description("Идентификатор объекта управления")]
		[TypeConverter(typeof(TypeConverterExtenderProvider))]
		[EditorAttribute(typeof(DeviceObjectEditor), typeof(UITypeEditor))]
		public virtual int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				string xml = ID + @", " + value;
				// The device is accepted only on a positive check result. On rejection IDDevice
				// keeps its old value.
				int answer = db.ExecuteProcedure("Select [dbo].[CheckPartIDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}
		
		/// <summary>
		/// Реквизит Parent_DeviceObject
		/// </summary>
		[Category("Раздел")]
		[DisplayName("Шлейф")]
		[Description("Объект Объект управления")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public DeviceObject _Parent_DeviceObject
		{
			get
			{
				// The DeviceObject is built once from IDDevice and cached. It does not follow
				// later changes to IDDevice.
				if (Parent_DeviceObject == null)
					Parent_DeviceObject = new DeviceObject(IDDevice, db);
				return Parent_DeviceObject;
			}
			// Assignments are discarded. The grid uses this property only to expand the device's
			// properties.
			set { }
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
}
