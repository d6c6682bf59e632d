/*
 * Maps records of four kinds of communication module to editable objects and writes them back to
 * the database. Each class has a loading constructor that reads one record by ID from its own view
 * (qCommGT1, qCommGT2, qCommGT3, qCommMAD) into its fields. Its WriteToDatabase override sends
 * those fields to an Insert or Update stored procedure, chosen by whether ID is 0. The underscore
 * properties carry property-grid attributes, and some send each edit to a server-side Check
 * function, keeping the value only on a positive answer. CommGT2 and CommGT3 extend CommGT1, so
 * they share its fields and any check property they do not override. The checks, the lazy
 * Cryptokey getter and the writes all use the db connection that the loading constructor stores.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace Ixtario.Classes
{
	#region Коммуникационный модуль
	#region Коммуникационный модуль GT1 (CommGT1)
	#region Класс
	/// <summary>
	/// Класс Коммуникационный модуль GT1
	/// </summary>
	public class CommGT1 : CommTel
	{
		#region Переменные
		/// <summary>
		/// Идентификатор типа криптоключа
		/// </summary>
		public int IDCryptokey;
		/// <summary>
		/// Режим набора
		/// </summary>
		public byte DialingRegime;
		/// <summary>
		/// Время ожидания гудков
		/// </summary>
		public byte WaitTime;
		/// <summary>
		/// Время переключения
		/// </summary>
		public byte SwitchTime;
		/// <summary>
		/// Префикс
		/// </summary>
		public string Prefix;
		#endregion
		#region Родительские объекты
		/// <summary>
		/// Родительский объект Cryptokey
		/// </summary>
		private Cryptokey Parent_Cryptokey = null;
		#endregion
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Коммуникационный модуль GT1
		/// </summary>
		public CommGT1()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Коммуникационный модуль GT1 из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public CommGT1(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The connection is stored first because the check setters, the lazy _Parent_Cryptokey
			// getter and WriteToDatabase all use it later.
			db = connectdb;
			// With id 42 the query text is Select * from [qCommGT1] where ID =42. If no row
			// matches, every field keeps its default, ID included, and a later WriteToDatabase
			// then takes the Insert path because ID is 0.
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qCommGT1] where ID =" + id);
			// If the query ever returned several rows, each would overwrite the fields in turn and
			// the last one would win.
			foreach (DataRow rowComm in dtComm.Rows)
			{
				// The raw row is kept in the inherited row field alongside the copied values.
				row = rowComm;
				// A column is copied only when it is not DBNull, so a null leaves the field at its
				// default. The casts unbox, so each column must hold exactly the CLR type named;
				// reading a tinyint column as int, for example, throws InvalidCastException.
				if (!(row["ID"] == DBNull.Value)) ID = (int)row["ID"];
				if (!(row["IDClass"] == DBNull.Value)) IDClass = (int)row["IDClass"];
				if (!(row["Caption"] == DBNull.Value)) Caption = (string)row["Caption"];
				if (!(row["State"] == DBNull.Value)) State = (byte)row["State"];
				if (!(row["ChangeDate"] == DBNull.Value)) ChangeDate = (DateTime)row["ChangeDate"];
				if (!(row["CreateDate"] == DBNull.Value)) CreateDate = (DateTime)row["CreateDate"];
				if (!(row["Condition"] == DBNull.Value)) Condition = (int)row["Condition"];
				if (!(row["ConditionTime"] == DBNull.Value)) ConditionTime = (DateTime)row["ConditionTime"];
				// Number is unboxed as short, so the column must come back as smallint.
				if (!(row["Number"] == DBNull.Value)) Number = (short)row["Number"];
				if (!(row["IDDevice"] == DBNull.Value)) IDDevice = (int)row["IDDevice"];
				if (!(row["Address"] == DBNull.Value)) Address = (int)row["Address"];
				if (!(row["Identificator"] == DBNull.Value)) Identificator = (int)row["Identificator"];
				if (!(row["Priority"] == DBNull.Value)) Priority = (byte)row["Priority"];
				// From here on the columns fill the fields declared in CommGT1; the ones above
				// fill inherited members.
				if (!(row["IDCryptokey"] == DBNull.Value)) IDCryptokey = (int)row["IDCryptokey"];
				if (!(row["DialingRegime"] == DBNull.Value)) DialingRegime = (byte)row["DialingRegime"];
				if (!(row["WaitTime"] == DBNull.Value)) WaitTime = (byte)row["WaitTime"];
				if (!(row["SwitchTime"] == DBNull.Value)) SwitchTime = (byte)row["SwitchTime"];
				if (!(row["Prefix"] == DBNull.Value)) Prefix = (string)row["Prefix"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит IDClass
		/// </summary>
		[Category("Коммуникационный модуль")]
		[DisplayName("Тип оборудования")]
		[Description("Тип оборудования (классификатор)")]
		public override int _IDClass
		{
			get { return IDClass; }
			set
			{
				// The server decides whether the edit is allowed. The current ID and the proposed
				// value form the argument list: ID 12 and value 5 give Select
				// [dbo].[CheckCommGT1IDClass](12, 5). The value is kept only when the answer is
				// above 0; zero or a negative answer drops it without any error.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDClass](" + xml + ")");
				if (answer > 0) IDClass = value;
			}
		}

		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Коммуникационный модуль")]
		[DisplayName("Принадлежит устройству")]
		[Description("Принадлежит устройству (компьютеру, контроллеру и т.д.)")]
		public override int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// Same pattern as _IDClass, but with CheckCommGT1IDDevice. CommGT2 inherits this
				// check unchanged, while CommGT3 overrides it with its own function.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}

		/// <summary>
		/// Перечисление DialingRegime
		/// </summary>
		public enum DialingRegime_Enum
		{
			/// <summary>
			/// Impulse
			/// </summary>
			Impulse = 139,
			/// <summary>
			/// Tonal
			/// </summary>
			Tonal = 140
		}
		/// <summary>
		/// Реквизит IDCryptokey
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Ключ шифрования")]
		[Description("Ключ шифрования")]
		[TypeConverter(typeof(TypeConverterExtenderProvider))]
		[EditorAttribute(typeof(CryptokeyEditor), typeof(UITypeEditor))]
		public int _IDCryptokey
		{
			get { return IDCryptokey; }
			set
			{
				// Checked with CheckCommGT1IDCryptokey. Accepting a new value does not clear
				// Parent_Cryptokey, so an already built _Parent_Cryptokey keeps the key it loaded
				// first.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckCommGT1IDCryptokey](" + xml + ")");
				if (answer > 0) IDCryptokey = value;
			}
		}

		/// <summary>
		/// Реквизит Parent_Cryptokey
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Ключ шифрования")]
		[Description("Объект Ключ шифрования")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Cryptokey _Parent_Cryptokey
		{
			get
			{
				// The Cryptokey is built on first read from the IDCryptokey value current at that
				// moment, then reused on every later read.
				if (Parent_Cryptokey == null)
					Parent_Cryptokey = new Cryptokey(IDCryptokey, db);
				return Parent_Cryptokey;
			}
			// The assigned value is discarded, so the grid can expand the object but cannot
			// replace it.
			set { }
		}

		/// <summary>
		/// Реквизит DialingRegime
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Режим набора")]
		[Description("Режим набора")]
		public byte _DialingRegime
		{
			get { return DialingRegime; }
			// Stored as given, with no server check; nothing here restricts the byte to the
			// DialingRegime_Enum values.
			set { DialingRegime = value; }
		}
		
		/// <summary>
		/// Реквизит WaitTime
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Время ожидания")]
		[Description("Время ожидания гудков")]
		public byte _WaitTime
		{
			get { return WaitTime; }
			// Stored without a server check; any byte from 0 to 255 is accepted.
			set { WaitTime = value; }
		}
		
		/// <summary>
		/// Реквизит SwitchTime
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Время переключения")]
		[Description("Время переключения")]
		public byte _SwitchTime
		{
			get { return SwitchTime; }
			// Stored without a server check, like WaitTime.
			set { SwitchTime = value; }
		}
		
		/// <summary>
		/// Реквизит Prefix
		/// </summary>
		[Category("Коммуникационный модуль GT1")]
		[DisplayName("Префикс")]
		[Description("Префикс")]
		public string _Prefix
		{
			get { return Prefix; }
			// Null is accepted here; WriteToDatabase sends a null Prefix as an empty string.
			set { Prefix = value; }
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта Коммуникационный модуль GT1 в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			// The method returns the scalar selected by the batch and does not copy it into ID. A
			// caller that inserts has to store the result in ID itself if the next save should
			// take the Update path.
			int answer = 0;
			string procedureName = @"CommGT1";
			// Builds named-parameter text for the procedure. Dates go in quotes in the sortable
			// yyyy-MM-ddTHH:mm:ss form, numbers are written bare, and Prefix has null turned into
			// an empty string and each single quote doubled, so it's becomes 'it''s'. Caption and
			// Address are not in this list.
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDDevice = " + IDDevice 
			+@", @Identificator = " + Identificator 
			+@", @Priority = " + Priority 
			+@", @IDCryptokey = " + IDCryptokey 
			+@", @DialingRegime = " + DialingRegime 
			+@", @WaitTime = " + WaitTime 
			+@", @SwitchTime = " + SwitchTime 
			+@", @Prefix = '" + (Prefix ?? "").Replace("'", "''") + @"'";
			// ID 0 marks a record not yet stored and selects InsertCommGT1; any other ID selects
			// UpdateCommGT1.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			// The batch declares @id, stores the procedure's return value in it and selects it,
			// for example Declare @id int; Execute @id = [dbo].[UpdateCommGT1] @ID = 7, ...;
			// Select @id.
			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#region Коммуникационный модуль GT2 (CommGT2)
	#region Класс
	/// <summary>
	/// Класс Коммуникационный модуль GT2
	/// </summary>
	public class CommGT2 : CommGT1
	{
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Коммуникационный модуль GT2
		/// </summary>
		public CommGT2()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Коммуникационный модуль GT2 из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public CommGT2(int id, DataBase.SqlServerDatabase connectdb)
		{
			// CommGT1's empty constructor runs first, so all fields start at their defaults. They
			// are then filled from the qCommGT2 view in the same way, including the GT1 fields
			// this class inherits.
			db = connectdb;
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qCommGT2] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				// Same null skipping and exact-type unboxing as in CommGT1; a type mismatch in any
				// column throws.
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
				if(!(row["Identificator"] == DBNull.Value)) Identificator = (int)row["Identificator"];
				if(!(row["Priority"] == DBNull.Value)) Priority = (byte)row["Priority"];
				if(!(row["IDCryptokey"] == DBNull.Value)) IDCryptokey = (int)row["IDCryptokey"];
				if(!(row["DialingRegime"] == DBNull.Value)) DialingRegime = (byte)row["DialingRegime"];
				if(!(row["WaitTime"] == DBNull.Value)) WaitTime = (byte)row["WaitTime"];
				if(!(row["SwitchTime"] == DBNull.Value)) SwitchTime = (byte)row["SwitchTime"];
				if(!(row["Prefix"] == DBNull.Value)) Prefix = (string)row["Prefix"];
			}
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта CommGT2 в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			// Sends the same parameter set as CommGT1, but to InsertCommGT2 or UpdateCommGT2.
			// _IDClass and _IDDevice are not overridden in this class, so edits to them are still
			// checked by the CheckCommGT1 functions.
			int answer = 0;
			string procedureName = @"CommGT2";
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDDevice = " + IDDevice 
			+@", @Identificator = " + Identificator 
			+@", @Priority = " + Priority 
			+@", @IDCryptokey = " + IDCryptokey 
			+@", @DialingRegime = " + DialingRegime 
			+@", @WaitTime = " + WaitTime 
			+@", @SwitchTime = " + SwitchTime 
			+@", @Prefix = '" + (Prefix ?? "").Replace("'", "''") + @"'";
			// ID 0 selects InsertCommGT2; any other ID selects UpdateCommGT2.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#region Коммуникационный модуль GT3 (CommGT3)
	#region Класс
	/// <summary>
	/// Класс Коммуникационный модуль GT3
	/// </summary>
	public sealed class CommGT3 : CommGT2
	{
		#region Переменные
		/// <summary>
		/// Интервал тестирования
		/// </summary>
		public byte TestGPRS;
		/// <summary>
		/// Количество попыток
		/// </summary>
		public byte RepeatInterval;
		#endregion
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Коммуникационный модуль GT3
		/// </summary>
		public CommGT3()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Коммуникационный модуль GT3 из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public CommGT3(int id, DataBase.SqlServerDatabase connectdb)
		{
			// The constructor chain runs the empty CommGT2 and CommGT1 constructors first; all
			// data comes from the qCommGT3 view.
			db = connectdb;
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qCommGT3] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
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
				if (!(row["Address"] == DBNull.Value)) Address = (int)row["Address"];
				if (!(row["Identificator"] == DBNull.Value)) Identificator = (int)row["Identificator"];
				if (!(row["Priority"] == DBNull.Value)) Priority = (byte)row["Priority"];
				if (!(row["IDCryptokey"] == DBNull.Value)) IDCryptokey = (int)row["IDCryptokey"];
				if (!(row["DialingRegime"] == DBNull.Value)) DialingRegime = (byte)row["DialingRegime"];
				if (!(row["WaitTime"] == DBNull.Value)) WaitTime = (byte)row["WaitTime"];
				if (!(row["SwitchTime"] == DBNull.Value)) SwitchTime = (byte)row["SwitchTime"];
				if (!(row["Prefix"] == DBNull.Value)) Prefix = (string)row["Prefix"];
				// The TestInterval column fills the TestGPRS field, and WriteToDatabase sends that
				// field back as @TestGPRS.
				if (!(row["TestInterval"] == DBNull.Value)) TestGPRS = (byte)row["TestInterval"];
				// RepeatInterval is unboxed as byte, so the column must be tinyint like the other
				// byte columns.
				if (!(row["RepeatInterval"] == DBNull.Value)) RepeatInterval = (byte)row["RepeatInterval"];
			}
		}
		#endregion
		#region Реквизиты
		/// <summary>
		/// Реквизит IDDevice
		/// </summary>
		[Category("Коммуникационный модуль GT3")]
		[DisplayName("Принадлежит устройству")]
		[Description("Принадлежит устройству (компьютеру, контроллеру и т.д.)")]
		public override int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// This override replaces the inherited device check with CheckCommGT3IDDevice.
				// _IDClass is still inherited, so class edits go through CheckCommGT1IDClass.
				string xml = ID + @", " + value;
				int answer = db.ExecuteProcedure("Select [dbo].[CheckCommGT3IDDevice](" + xml + ")");
				if (answer > 0) IDDevice = value;
			}
		}

		/// <summary>
		/// Реквизит TestGPRS
		/// </summary>
		[Category("Коммуникационный модуль GT3")]
		[DisplayName("Тестовый интервал")]
		[Description("Интервал тестирования")]
		public byte _TestGPRS
		{
			get { return TestGPRS; }
			// Stored without a server check.
			set { TestGPRS = value; }
		}
		
		/// <summary>
		/// Реквизит RepeatInterval
		/// </summary>
		[Category("Коммуникационный модуль GT3")]
		[DisplayName("Интервал попыток")]
		[Description("Количество попыток")]
		public byte _RepeatInterval
		{
			get { return RepeatInterval; }
			// Stored without a server check.
			set { RepeatInterval = value; }
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта CommGT3 в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			int answer = 0;
			string procedureName = @"CommGT3";
			// Same list as CommGT1, with @TestGPRS and @RepeatInterval added at the end.
			string xml =
			@"@ID = " + ID
			+ @", @IDClass = " + IDClass
			+ @", @State = " + State
			+ @", @ChangeDate = '" + ChangeDate.ToString("s") + "'"
			+ @", @CreateDate = '" + CreateDate.ToString("s") + "'"
			+ @", @Condition = " + Condition
			+ @", @ConditionTime = '" + ConditionTime.ToString("s") + "'"
			+ @", @Number = " + Number
			+ @", @IDDevice = " + IDDevice
			+ @", @Identificator = " + Identificator
			+ @", @Priority = " + Priority
			+ @", @IDCryptokey = " + IDCryptokey
			+ @", @DialingRegime = " + DialingRegime
			+ @", @WaitTime = " + WaitTime
			+ @", @SwitchTime = " + SwitchTime
			+ @", @Prefix = '" + (Prefix ?? "").Replace("'", "''") + @"'"
			+ @", @TestGPRS = " + TestGPRS
			+ @", @RepeatInterval = " + RepeatInterval;
			// ID 0 selects InsertCommGT3; any other ID selects UpdateCommGT3.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#region Коммуникационный модуль MAD (CommMAD)
	#region Класс
	/// <summary>
	/// Класс Коммуникационный модуль MAD
	/// </summary>
	public sealed class CommMAD : CommTel
	{
		#region Конструктор
		/// <summary>
		/// Создание нового объекта Коммуникационный модуль MAD
		/// </summary>
		public CommMAD()
		{
		}
		#endregion
		#region Конструктор с параметрами
		/// <summary>
		/// Создание объекта Коммуникационный модуль MAD из записи базы данных
		/// </summary>
		/// <param name="id">идентификторпозиции в базе данных</param>
		/// <param name="connectdb">соединения с базой данных</param>
		public CommMAD(int id, DataBase.SqlServerDatabase connectdb)
		{
			// CommMAD derives straight from CommTel, so it has none of the GT1 fields and reads
			// only the shared columns from the qCommMAD view.
			db = connectdb;
			DataTable dtComm = db.SelectTableQuery(@"Select * from [qCommMAD] where ID =" + id);
			foreach (DataRow rowComm in dtComm.Rows)
			{
				row = rowComm;
				// Each column is copied only when it is not DBNull, and each unbox must match the
				// column type exactly.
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
				if(!(row["Identificator"] == DBNull.Value)) Identificator = (int)row["Identificator"];
				if(!(row["Priority"] == DBNull.Value)) Priority = (byte)row["Priority"];
			}
		}
		#endregion
		#region Запись базы данных
		/// <summary>
		/// Запись объекта CommMAD в базу данных
		/// </summary>
		/// <returns>идентификатор созданной записи</returns>
		public override int WriteToDatabase()
		{
			int answer = 0;
			string procedureName = @"CommMAD";
			// Sends only the shared fields; Caption and Address are loaded but not listed here.
			string xml = 
			@"@ID = " + ID 
			+@", @IDClass = " + IDClass
			+@", @State = " + State 
			+@", @ChangeDate = '" + ChangeDate.ToString("s") + "'" 
			+@", @CreateDate = '" + CreateDate.ToString("s") + "'" 
			+@", @Condition = " + Condition 
			+@", @ConditionTime = '" + ConditionTime.ToString("s") + "'" 
			+@", @Number = " + Number 
			+@", @IDDevice = " + IDDevice 
			+@", @Identificator = " + Identificator 
			+@", @Priority = " + Priority;
			// ID 0 selects InsertCommMAD; any other ID selects UpdateCommMAD.
			if (ID == 0)
				procedureName = @"Insert" + procedureName;
			else
				procedureName = @"Update" + procedureName;

			// The answer is the procedure's return value, selected through @id as in the other
			// classes.
			answer = db.ExecuteProcedure(@"Declare @id int; Execute @id = [dbo].[" + procedureName + @"] " + xml + @"; Select @id");
			return answer;
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion
}
