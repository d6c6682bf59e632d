using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Зона
	/// </summary>
	public class Stub : LineInput
	{		
		
		/// <summary>
		/// Перечисление состояний шлейфа
		/// </summary>
		public enum Condition_Enum
		{
			/// <summary>
			/// Снят
			/// </summary>
			Off = 171,
			
			/// <summary>
			/// Взят
			/// </summary>
			On = 172,
			
			/// <summary>
			/// Внимание
			/// </summary>
			Attention = 173,
			
			/// <summary>
			/// Тревога
			/// </summary>
			Alarm = 174
		}
		
		
		/// <summary>
		/// ID Раздела, в котором находится шлейф
		/// </summary>
		public Int32 IDPart;
		
		/// <summary>
		/// This holds the Part built on first access through _Parent_Part.
		/// </summary>
		private Part Parent_Part = null;
		
		/// <summary>
		/// ID Выхода, который контролируется шлейфом
		/// </summary>
		public Int32 IDOutput;
		
		/// <summary>
		/// This holds the PCN built on first access through _Parent_PCN.
		/// </summary>
		private PCN Parent_PCN = null;
		
		/// <summary>
		/// Тактика работы шлейфа
		/// </summary>
		public Int32 Tactics;
		
		/// <summary>
		/// Режим работы шлейфа
		/// </summary>
		public Byte Regime;
		
		/// <summary>
		/// ID Зоны, в которой находится шлейф
		/// </summary>
		public Int32 Aria;

		
		
		/// <summary>
		/// Конструктор,используемый при создании нового модуля
		/// </summary>
		public Stub () : base()
		{	
		}

		
		/// <summary>
		/// Конструктор,используемый при редактировании шлейфа
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="connectdb">База данных, к которой осуществляется подключение</param>
		public Stub (Int32 id, SqlServerDatabase connectdb) : base()
		{
			// The connection is stored before the query because the setters and the lazy parent
			// properties use db.
			db = connectdb;

			// The row is read from the qStub view. Its columns must match the names and casts
			// below.
			DataTable tab = db.SelectTableQuery("Select * from [qStub] where ID ="+id);
			
			// If no row matches, nothing is assigned and this.row is not set here. If several rows
			// match, the last one wins.
			foreach (DataRow row in tab.Rows)
			{
				this.row = row;

				// A NULL column leaves the field at its default. Each cast must match the column
				// type exactly, for example Byte for Regime.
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
                // This uses the Stub check function rather than the LineInput one. A result of
                // zero or less drops the change.
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckStubIDClass](" + param + ")");
                if (result > 0)
                    IDClass = value;
            }
		}
		
		
		/// <summary>
		/// Получить или установить значение Condition в строке таблицы
		/// </summary>
        public override Int32 _Condition
		{
            get
            {
                return Condition;
            }
            set
            {
                // Unlike the link setters, this assigns without any database check.
                Condition = value;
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
                String param = ID + ", " + value;
                // A result of zero or less leaves IDModule unchanged, with no error.
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckStubIDModule](" + param + ")");
                if (result > 0)
                    IDModule = value;
            }
		}
		
		
		/// <summary>
		/// Изменить значение IDPart в строке таблицы
		/// </summary>
		public Int32 _IDPart
		{
		    get { return IDPart; }
		    set
            {
                // The current IDModule field goes to the check as well. Change the module first if
                // both the module and the part change.
                String param = ID + ", " + value + ", " + IDModule;
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckStubIDPart](" + param + ")");
                // A rejected part leaves IDPart unchanged, with no error.
                if (result > 0)
                    IDPart = value;
            }
		}
		
		/// <summary>
		/// Получить родительский Раздел
		/// </summary>
		public Part _Parent_Part
		{
			get
			{
				// The Part is loaded once and cached. A later change to IDPart does not replace
				// the cached object.
				if (Parent_Part == null) Parent_Part = new Part(IDPart, db);
				return Parent_Part;
			}
			// The setter is empty, so assignments to this property are ignored.
			set {}
		}
		
		/// <summary>
		/// Изменить значение IDOutput в строке таблицы
		/// </summary>
		public Int32 _IDOutput
		{
		    get { return IDOutput; }
		    set
            {
                // As with IDPart, the current IDModule is passed, so the module must be set first.
                String param = ID + ", " + value + ", " + IDModule;
                Int32 result = db.ExecuteProcedure("Select " + "[dbo].[CheckStubIDOutput](" + param + ")");
                if (result > 0)
                    IDOutput = value;
            }
		}
		
		/// <summary>
		/// Получить родительский Выход
		/// </summary>
		public PCN _Parent_PCN
		{
			get
			{
				// The PCN is loaded once from IDOutput and cached. It is not refreshed when
				// IDOutput changes.
				if (Parent_PCN == null) Parent_PCN = new PCN(IDOutput, db);
				return Parent_PCN;
			}
			// Assignments to this property are ignored.
			set {}
		}
		
		/// <summary>
		/// Получить или установить значение Tactics в строке таблицы
		/// </summary>
		public virtual Int32 _Tactics
		{
		    // This is virtual so subclasses can override it. Returns the loaded value, not the
		    // field.
		    get { return Tactics; }
		    set { Tactics = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Regime в строке таблицы
		/// </summary>
		public Byte _Regime
		{
		    get { return Regime; }
		    set { Regime = value; }
		}
		
		
		/// <summary>
		/// Получить или установить значение Aria в строке таблицы
		/// </summary>
		public Int32 _Aria
		{
		    get { return Aria; }
		    set { Aria = value; }
		}

		
	}
}
