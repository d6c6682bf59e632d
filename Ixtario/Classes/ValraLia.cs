/*
 * Maps rows of SQL Server views onto a hierarchy of device objects and writes some of them back
 * through stored procedures. Each loading constructor selects one row by ID from a view named
 * after its class and copies every non-null column into the object's fields, keeping the row
 * itself. WriteToDatabase on the sealed classes builds one T-SQL batch that calls an Insert or an
 * Update procedure, chosen by whether ID is zero. SqlLiteral renders the text and date values
 * inside that batch. Loading, writing and DeviceObject's checked setters all go through the
 * connection held in db, which the loading constructors assign before they query.
 */
using System;
using System.Data;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	/// <summary>
	/// Turns C# values into T-SQL literal text for the command strings that the WriteToDatabase
	/// methods below assemble by concatenation.
	/// </summary>
	internal static class SqlLiteral
	{
		/// <summary>
		/// Null becomes the bare keyword NULL, so the procedure receives a SQL null rather than an
		/// empty string. Any other value is wrapped as a Unicode N'...' literal, for example it's
		/// becomes N'it''s'.
		/// </summary>
		public static string Text(string value)
		{
			if (value == null) return "NULL";
			// Doubling each single quote stops an embedded quote from ending the literal early.
			// The N prefix makes SQL Server treat the text as nvarchar, so characters outside the
			// server code page are kept.
			return "N'" + value.Replace("'", "''") + "'";
		}

		/// <summary>
		/// Produces a quoted literal with a T between the date and the time part, a form SQL Server
		/// reads the same way whatever the session's language and date settings are. Fractional
		/// seconds are dropped, so a value written and read back matches only to the second. A
		/// DateTime cannot be null, so an unset field is sent as its default value.
		/// </summary>
		public static string Date(DateTime value)
		{
			// Invariant culture fixes the calendar, digits and separators, so the text does not
			// change with the thread's current culture.
			return "'" + value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
		}
	}

	/// <summary>
	/// Loads from the qConGranitL2 view and saves through InsertConGranitL2 or UpdateConGranitL2.
	/// Of the classes here, only this one reads and writes ComPort, and it does not have the
	/// EventAuding field.
	/// </summary>
	public sealed class ConGranitL2 : ConGranitL1
	{
		/// <summary>
		/// Leaves the declared fields at their defaults, so ID is 0 and a later WriteToDatabase
		/// takes the Insert path. This constructor does not assign db, and WriteToDatabase needs
		/// it.
		/// </summary>
		public ConGranitL2() : base()
		{
		}

		/// <summary>
		/// Loads one record by ID through the connection that is passed in. Because id is an int,
		/// the WHERE clause receives only its decimal digits and an optional minus sign.
		/// </summary>
		public ConGranitL2(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 42 produces Select * from [qConGranitL2] where ID =42.
			DataTable dtsp = db.SelectTableQuery("Select * from [qConGranitL2] where ID =" + id);
			// If no row matches, every field keeps its default, ID stays 0, and this constructor
			// leaves row unassigned. If several rows matched, each would overwrite the last, so
			// the final row wins.
			foreach (DataRow rowsp in dtsp.Rows) {
				// The whole row stays reachable through the inherited row field after the
				// constructor returns.
				row = rowsp;
				// Each column is checked for DBNull so that a SQL NULL leaves the field's default
				// in place. The casts unbox, so the column must arrive as exactly that CLR type.
				// ID must be int, State must be tinyint (byte) and Number must be smallint
				// (short). A different type throws InvalidCastException, and a column the view
				// lacks throws ArgumentException from the DataRow indexer.
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				// ComPort is a byte, so the view must deliver a tinyint here.
				if (row["ComPort"] != DBNull.Value) ComPort = (byte)row["ComPort"];
			}
		}

		/// <summary>
		/// Sends all 16 values in a single batch and returns the int that ExecuteProcedure yields
		/// for it.
		/// </summary>
		public override int WriteToDatabase()
		{
			int tmp1 = 0;
			// This is the procedure's base name, which gets an Insert or Update prefix further
			// down.
			string Spname = "ConGranitL2";
			// Numbers go in as their ToString digits, and dates and the description go through
			// SqlLiteral. Example: ID 7 and State 2 give @ID = 7, @IDClass = ..., @State = 2, with
			// each pair separated by a comma.
			string parameters = "@ID = " + this.ID + ", " +
                                "@IDClass = " + this.IDClass + ", " +
                                "@State = " + this.State + ", " +
                                "@ChangeDate = " + SqlLiteral.Date(this.ChangeDate) + ", " +
                                "@CreateDate = " + SqlLiteral.Date(this.CreateDate) + ", " +
                                "@Condition = " + this.Condition + ", " +
                                "@ConditionTime = " + SqlLiteral.Date(this.ConditionTime) + ", " +
                                "@Number = " + this.Number + ", " +
                                "@IDDevice = " + this.IDDevice + ", " +
                                "@Address = " + this.Address + ", " +
                                "@DeviceNumber = " + this.DeviceNumber + ", " +
                                "@CommCount = " + this.CommCount + ", " +
                                "@DeviceDescription = " + SqlLiteral.Text(this.DeviceDescription) + ", " +
                                "@SerialNumber = " + this.SerialNumber + ", " +
                                "@ProductionDate = " + SqlLiteral.Date(this.ProductionDate) + ", " +
                                "@ComPort = " + this.ComPort;
			// An ID of 0 means the object has no stored record and selects InsertConGranitL2. Any
			// other value, negative ones included, selects UpdateConGranitL2.
			if(this.ID == 0) {
				Spname = "Insert" + Spname;
			}
			else {
				Spname = "Update" + Spname;
			}
			// The batch declares @id, stores the procedure's return status in it through Execute
			// @id =, and ends by selecting it. For ID 0 the text begins Declare @id int; Execute
			// @id = [dbo].[InsertConGranitL2] @ID = 0.
			tmp1 = db.ExecuteProcedure("Declare @id int; " + 
			                           "Execute @id = [dbo].[" + Spname + "] " + 
			                           parameters + "; " + 
			                           "Select @id");
			
			// The result is only returned and is never copied into ID. After an insert the object
			// still has ID 0 unless the caller assigns the result, so a second call would take the
			// Insert path again.
			return tmp1;
		}
	}
	
	/// <summary>
	/// Adds EventAuding to the inherited device fields and loads from the qDeviceObject view. It
	/// overrides two property setters so that a new IDClass or DeviceNumber is accepted only after
	/// a database function approves it.
	/// </summary>
	public class DeviceObject : Device
    {
        public byte EventAuding;

        public DeviceObject()
            : base()
        {
        }

        /// <summary>
        /// Uses the same loading pattern as ConGranitL2, but against qDeviceObject, reading
        /// EventAuding in place of ComPort. A missing row leaves every field at its default.
        /// </summary>
        public DeviceObject(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 5 produces Select * from [qDeviceObject] where ID =5.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceObject] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				// EventAuding must come back as tinyint for the byte unboxing to succeed.
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
			}
		}

		/// <summary>
		/// The getter returns the field directly. The setter calls the scalar function
		/// CheckDeviceObjectIDClass with this object's ID and the proposed value, and stores the
		/// value only when the result is greater than zero. A result of zero or less drops the
		/// value silently without an exception, so the caller has to read the property back to
		/// learn whether the change took effect.
		/// </summary>
		public override int _IDClass
		{
			get { return IDClass; }
			set { 
				// Example: ID 12 and value 3 give the argument list 12, 3, so the query is Select
				// [dbo].[CheckDeviceObjectIDClass](12, 3).
				string pars = this.ID + ", " + value;
				// db must hold a connection when the setter runs.
				int res = db.ExecuteProcedure("Select [dbo].[CheckDeviceObjectIDClass](" + pars + ")");
				// Assigning the field directly, rather than through the property, is what stops
				// the setter from calling itself.
				if(res > 0) IDClass = value;
			}
		}
		
		/// <summary>
		/// Follows the same approval pattern, using CheckDeviceObjectDeviceNumber. The short value
		/// is passed as its decimal digits, and a result of zero or less keeps the old
		/// DeviceNumber.
		/// </summary>
		public override short _DeviceNumber
		{
			get { return DeviceNumber; }
			set { 
				string pars = this.ID + ", " + value;
				// Example: ID 12 and value 4 give Select [dbo].[CheckDeviceObjectDeviceNumber](12,
				// 4).
				int res = db.ExecuteProcedure("Select [dbo].[CheckDeviceObjectDeviceNumber](" + pars + ")");
				if(res > 0) DeviceNumber = value;
			}
		}
		
		/// <summary>
		/// Unlike the two overridden setters above, this one stores any byte without asking the
		/// database.
		/// </summary>
		public byte _EventAuding
		{
			get { return EventAuding; }
			set { 
				EventAuding = value; 
			}
		}
		
        public enum EventAuding_Enum : int
        {
            No = 114,
            Yes = 115
        }
    }
	
	/// <summary>
	/// Extends DeviceObject with TestInterval and ProgramSession and loads them from the
	/// qDeviceFire view.
	/// </summary>
	public class DeviceFire : DeviceObject
    {
        public int ProgramSession;
        public short TestInterval;

        public DeviceFire()
            : base()
        {
        }

        /// <summary>
        /// Calling base() runs DeviceObject's parameterless constructor, not its loading one, so
        /// this constructor reads the ancestor columns itself before adding its own two.
        /// </summary>
        public DeviceFire(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 9 produces Select * from [qDeviceFire] where ID =9.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceFire] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				// The view must return TestInterval as smallint and ProgramSession as int, or the
				// unboxing casts throw.
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
			}
		}
		
		/// <summary>
		/// Both properties of this class write straight to their fields with no range check beyond
		/// the field type.
		/// </summary>
		public short _TestInterval
		{
			get { return TestInterval; }
			set { 
				TestInterval = value; 
			}
		}
		
		public int _ProgramSession
		{
			get { return ProgramSession; }
			set { 
				ProgramSession = value; 
			}
		}
	}
	
	/// <summary>
	/// Extends DeviceFire with five byte settings, each loaded from the qDeviceGranit view. The
	/// sealed Granit classes that follow reuse these same fields but read from their own views and
	/// write through their own procedures.
	/// </summary>
	public class DeviceGranit : DeviceFire
    {
        public byte DoubleSensor;
        public byte OnDelay;
        public byte OnOffNotice;
        public byte SirenDelay;
        public byte StillAlarm;

        public DeviceGranit()
            : base()
        {
        }

        /// <summary>
        /// Repeats the column reads of every ancestor against qDeviceGranit, because base() does
        /// not load anything.
        /// </summary>
        public DeviceGranit(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceGranit] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
				// The five settings read here must each arrive as tinyint. A NULL in any of them
				// leaves that field at 0.
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (byte)row["StillAlarm"];
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (byte)row["SirenDelay"];
				if (row["OnOffNotice"] != DBNull.Value) OnOffNotice = (byte)row["OnOffNotice"];
				if (row["OnDelay"] != DBNull.Value) OnDelay = (byte)row["OnDelay"];
				if (row["DoubleSensor"] != DBNull.Value) DoubleSensor = (byte)row["DoubleSensor"];
			}
		}

		/// <summary>
		/// These five properties are plain pass-throughs, so any value from 0 to 255 is accepted
		/// without a database check.
		/// </summary>
		public byte _StillAlarm
		{
			get { return StillAlarm; }
			set { 
				StillAlarm = value; 
			}
		}
		
		public byte _SirenDelay
		{
			get { return SirenDelay; }
			set { 
				SirenDelay = value; 
			}
		}
		
		public byte _OnOffNotice
		{
			get { return OnOffNotice; }
			set { 
				OnOffNotice = value; 
			}
		}
		
		public byte _OnDelay
		{
			get { return OnDelay; }
			set { 
				OnDelay = value; 
			}
		}
		
		public byte _DoubleSensor
		{
			get { return DoubleSensor; }
			set { 
				DoubleSensor = value; 
			}
		}
    }
	
	/// <summary>
	/// Uses the same fields as DeviceGranit but loads them from qDeviceGranit3 and saves them
	/// through InsertDeviceGranit3 or UpdateDeviceGranit3.
	/// </summary>
	public sealed class DeviceGranit3 : DeviceGranit
	{
		public DeviceGranit3() : base()
		{
		}

		public DeviceGranit3(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 3 produces Select * from [qDeviceGranit3] where ID =3. With no matching
			// row the object keeps ID 0.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceGranit3] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (byte)row["StillAlarm"];
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (byte)row["SirenDelay"];
				if (row["OnOffNotice"] != DBNull.Value) OnOffNotice = (byte)row["OnOffNotice"];
				if (row["OnDelay"] != DBNull.Value) OnDelay = (byte)row["OnDelay"];
				if (row["DoubleSensor"] != DBNull.Value) DoubleSensor = (byte)row["DoubleSensor"];
			}
		}
		
		/// <summary>
		/// Sends 23 values. These are the 15 shared device fields, EventAuding, the two fields from
		/// DeviceFire and the five Granit settings, and Caption is not among them.
		/// </summary>
		public override int WriteToDatabase()
		{
			int tmp1 = 0;
			string Spname = "DeviceGranit3";
			// Byte and short fields concatenate as plain decimal digits, so OnDelay 5 appears as
			// @OnDelay = 5. Only DeviceDescription is quoted, through SqlLiteral.Text.
			string parameters = "@ID = " + this.ID + ", " +
                                "@IDClass = " + this.IDClass + ", " +
                                "@State = " + this.State + ", " +
                                "@ChangeDate = " + SqlLiteral.Date(this.ChangeDate) + ", " +
                                "@CreateDate = " + SqlLiteral.Date(this.CreateDate) + ", " +
                                "@Condition = " + this.Condition + ", " +
                                "@ConditionTime = " + SqlLiteral.Date(this.ConditionTime) + ", " +
                                "@Number = " + this.Number + ", " +
                                "@IDDevice = " + this.IDDevice + ", " +
                                "@Address = " + this.Address + ", " +
                                "@DeviceNumber = " + this.DeviceNumber + ", " +
                                "@CommCount = " + this.CommCount + ", " +
                                "@DeviceDescription = " + SqlLiteral.Text(this.DeviceDescription) + ", " +
                                "@SerialNumber = " + this.SerialNumber + ", " +
                                "@ProductionDate = " + SqlLiteral.Date(this.ProductionDate) + ", " +
                                "@EventAuding = " + this.EventAuding + ", " +
                                "@TestInterval = " + this.TestInterval + ", " +
                                "@ProgramSession = " + this.ProgramSession + ", " +
                                "@StillAlarm = " + this.StillAlarm + ", " +
                                "@SirenDelay = " + this.SirenDelay + ", " +
                                "@OnOffNotice = " + this.OnOffNotice + ", " +
                                "@OnDelay = " + this.OnDelay + ", " +
                                "@DoubleSensor = " + this.DoubleSensor;
			// Example: ID 0 selects InsertDeviceGranit3, and ID 15 selects UpdateDeviceGranit3.
			if(this.ID == 0) {
				Spname = "Insert" + Spname;
			}
			else {
				Spname = "Update" + Spname;
			}
			// The procedure's return status passes through @id and the final Select. The batch is
			// the only thing handed to ExecuteProcedure.
			tmp1 = db.ExecuteProcedure("Declare @id int; " + 
			                           "Execute @id = [dbo].[" + Spname + "] " + 
			                           parameters + "; " + 
			                           "Select @id");
			
			// ID is left unchanged here even after an insert.
			return tmp1;
		}
	}

	/// <summary>
	/// Loads from qDeviceGranit5 and writes through InsertDeviceGranit5 or UpdateDeviceGranit5. Its
	/// columns and parameters are the same as DeviceGranit3's.
	/// </summary>
	public sealed class DeviceGranit5 : DeviceGranit
	{
		public DeviceGranit5() : base()
		{
		}

		public DeviceGranit5(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 21 produces Select * from [qDeviceGranit5] where ID =21.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceGranit5] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (byte)row["StillAlarm"];
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (byte)row["SirenDelay"];
				if (row["OnOffNotice"] != DBNull.Value) OnOffNotice = (byte)row["OnOffNotice"];
				if (row["OnDelay"] != DBNull.Value) OnDelay = (byte)row["OnDelay"];
				if (row["DoubleSensor"] != DBNull.Value) DoubleSensor = (byte)row["DoubleSensor"];
			}
		}
		
		/// <summary>
		/// Builds the same 23-parameter list as the other Granit writers. Only the procedure name
		/// differs.
		/// </summary>
		public override int WriteToDatabase()
		{
			int tmp1 = 0;
			string Spname = "DeviceGranit5";
			string parameters = "@ID = " + this.ID + ", " +
                                "@IDClass = " + this.IDClass + ", " +
                                "@State = " + this.State + ", " +
                                "@ChangeDate = " + SqlLiteral.Date(this.ChangeDate) + ", " +
                                "@CreateDate = " + SqlLiteral.Date(this.CreateDate) + ", " +
                                "@Condition = " + this.Condition + ", " +
                                "@ConditionTime = " + SqlLiteral.Date(this.ConditionTime) + ", " +
                                "@Number = " + this.Number + ", " +
                                "@IDDevice = " + this.IDDevice + ", " +
                                "@Address = " + this.Address + ", " +
                                "@DeviceNumber = " + this.DeviceNumber + ", " +
                                "@CommCount = " + this.CommCount + ", " +
                                "@DeviceDescription = " + SqlLiteral.Text(this.DeviceDescription) + ", " +
                                "@SerialNumber = " + this.SerialNumber + ", " +
                                "@ProductionDate = " + SqlLiteral.Date(this.ProductionDate) + ", " +
                                "@EventAuding = " + this.EventAuding + ", " +
                                "@TestInterval = " + this.TestInterval + ", " +
                                "@ProgramSession = " + this.ProgramSession + ", " +
                                "@StillAlarm = " + this.StillAlarm + ", " +
                                "@SirenDelay = " + this.SirenDelay + ", " +
                                "@OnOffNotice = " + this.OnOffNotice + ", " +
                                "@OnDelay = " + this.OnDelay + ", " +
                                "@DoubleSensor = " + this.DoubleSensor;
			// The choice depends only on whether ID is zero. Nothing checks whether the record
			// actually exists in the database.
			if(this.ID == 0) {
				Spname = "Insert" + Spname;
			}
			else {
				Spname = "Update" + Spname;
			}
			// For ID 21 the batch runs Execute @id = [dbo].[UpdateDeviceGranit5] @ID = 21 and then
			// Select @id.
			tmp1 = db.ExecuteProcedure("Declare @id int; " + 
			                           "Execute @id = [dbo].[" + Spname + "] " + 
			                           parameters + "; " + 
			                           "Select @id");
			
			return tmp1;
		}
	}
	
	/// <summary>
	/// Loads from qDeviceGranit8 and writes through InsertDeviceGranit8 or UpdateDeviceGranit8,
	/// with the same fields as the other Granit classes.
	/// </summary>
	public sealed class DeviceGranit8 : DeviceGranit
	{
		public DeviceGranit8() : base()
		{
		}

		public DeviceGranit8(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Every column the loop reads must exist in the qDeviceGranit8 view, or the DataRow
			// indexer throws ArgumentException.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceGranit8] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (byte)row["StillAlarm"];
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (byte)row["SirenDelay"];
				if (row["OnOffNotice"] != DBNull.Value) OnOffNotice = (byte)row["OnOffNotice"];
				if (row["OnDelay"] != DBNull.Value) OnDelay = (byte)row["OnDelay"];
				if (row["DoubleSensor"] != DBNull.Value) DoubleSensor = (byte)row["DoubleSensor"];
			}
		}
		
		/// <summary>
		/// Parameter order and names match those of the other Granit writers. A procedure with
		/// named parameters also accepts them in any order.
		/// </summary>
		public override int WriteToDatabase()
		{
			int tmp1 = 0;
			string Spname = "DeviceGranit8";
			string parameters = "@ID = " + this.ID + ", " +
                                "@IDClass = " + this.IDClass + ", " +
                                "@State = " + this.State + ", " +
                                "@ChangeDate = " + SqlLiteral.Date(this.ChangeDate) + ", " +
                                "@CreateDate = " + SqlLiteral.Date(this.CreateDate) + ", " +
                                "@Condition = " + this.Condition + ", " +
                                "@ConditionTime = " + SqlLiteral.Date(this.ConditionTime) + ", " +
                                "@Number = " + this.Number + ", " +
                                "@IDDevice = " + this.IDDevice + ", " +
                                "@Address = " + this.Address + ", " +
                                "@DeviceNumber = " + this.DeviceNumber + ", " +
                                "@CommCount = " + this.CommCount + ", " +
                                "@DeviceDescription = " + SqlLiteral.Text(this.DeviceDescription) + ", " +
                                "@SerialNumber = " + this.SerialNumber + ", " +
                                "@ProductionDate = " + SqlLiteral.Date(this.ProductionDate) + ", " +
                                "@EventAuding = " + this.EventAuding + ", " +
                                "@TestInterval = " + this.TestInterval + ", " +
                                "@ProgramSession = " + this.ProgramSession + ", " +
                                "@StillAlarm = " + this.StillAlarm + ", " +
                                "@SirenDelay = " + this.SirenDelay + ", " +
                                "@OnOffNotice = " + this.OnOffNotice + ", " +
                                "@OnDelay = " + this.OnDelay + ", " +
                                "@DoubleSensor = " + this.DoubleSensor;
			// Example: ID 0 selects InsertDeviceGranit8, and ID 4 selects UpdateDeviceGranit8.
			if(this.ID == 0) {
				Spname = "Insert" + Spname;
			}
			else {
				Spname = "Update" + Spname;
			}
			// The dates inside the batch are the quoted, culture-independent literals that
			// SqlLiteral.Date produces.
			tmp1 = db.ExecuteProcedure("Declare @id int; " + 
			                           "Execute @id = [dbo].[" + Spname + "] " + 
			                           parameters + "; " + 
			                           "Select @id");
			
			return tmp1;
		}
	}
	
	/// <summary>
	/// Loads from qDeviceGranit8Old and writes through InsertDeviceGranit8Old or
	/// UpdateDeviceGranit8Old. Only the view and procedure names set it apart from DeviceGranit8.
	/// </summary>
	public sealed class DeviceGranit8Old : DeviceGranit
	{
		public DeviceGranit8Old() : base()
		{
		}

		public DeviceGranit8Old(int id, SqlServerDatabase connectdb) : base ()
		{
			db = connectdb;
			// Example: id 8 produces Select * from [qDeviceGranit8Old] where ID =8.
			DataTable dtsp = db.SelectTableQuery("Select * from [qDeviceGranit8Old] where ID =" + id);
			foreach (DataRow rowsp in dtsp.Rows) {
				row = rowsp;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
				if (row["State"] != DBNull.Value) State = (byte)row["State"];
				if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
				if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
				if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
				if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
				if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["Address"] != DBNull.Value) Address = (int)row["Address"];
				if (row["DeviceNumber"] != DBNull.Value) DeviceNumber = (short)row["DeviceNumber"];
				if (row["CommCount"] != DBNull.Value) CommCount = (int)row["CommCount"];
				if (row["DeviceDescription"] != DBNull.Value) DeviceDescription = (string)row["DeviceDescription"];
				if (row["SerialNumber"] != DBNull.Value) SerialNumber = (int)row["SerialNumber"];
				if (row["ProductionDate"] != DBNull.Value) ProductionDate = (DateTime)row["ProductionDate"];
				if (row["EventAuding"] != DBNull.Value) EventAuding = (byte)row["EventAuding"];
				if (row["TestInterval"] != DBNull.Value) TestInterval = (short)row["TestInterval"];
				if (row["ProgramSession"] != DBNull.Value) ProgramSession = (int)row["ProgramSession"];
				if (row["StillAlarm"] != DBNull.Value) StillAlarm = (byte)row["StillAlarm"];
				if (row["SirenDelay"] != DBNull.Value) SirenDelay = (byte)row["SirenDelay"];
				if (row["OnOffNotice"] != DBNull.Value) OnOffNotice = (byte)row["OnOffNotice"];
				if (row["OnDelay"] != DBNull.Value) OnDelay = (byte)row["OnDelay"];
				if (row["DoubleSensor"] != DBNull.Value) DoubleSensor = (byte)row["DoubleSensor"];
			}
		}
		
		/// <summary>
		/// Returns the int that ExecuteProcedure gives for the batch. It has the same
		/// insert-or-update rule as the other writers.
		/// </summary>
		public override int WriteToDatabase()
		{
			int tmp1 = 0;
			string Spname = "DeviceGranit8Old";
			// A null DeviceDescription is sent as NULL, not as an empty string.
			string parameters = "@ID = " + this.ID + ", " +
                                "@IDClass = " + this.IDClass + ", " +
                                "@State = " + this.State + ", " +
                                "@ChangeDate = " + SqlLiteral.Date(this.ChangeDate) + ", " +
                                "@CreateDate = " + SqlLiteral.Date(this.CreateDate) + ", " +
                                "@Condition = " + this.Condition + ", " +
                                "@ConditionTime = " + SqlLiteral.Date(this.ConditionTime) + ", " +
                                "@Number = " + this.Number + ", " +
                                "@IDDevice = " + this.IDDevice + ", " +
                                "@Address = " + this.Address + ", " +
                                "@DeviceNumber = " + this.DeviceNumber + ", " +
                                "@CommCount = " + this.CommCount + ", " +
                                "@DeviceDescription = " + SqlLiteral.Text(this.DeviceDescription) + ", " +
                                "@SerialNumber = " + this.SerialNumber + ", " +
                                "@ProductionDate = " + SqlLiteral.Date(this.ProductionDate) + ", " +
                                "@EventAuding = " + this.EventAuding + ", " +
                                "@TestInterval = " + this.TestInterval + ", " +
                                "@ProgramSession = " + this.ProgramSession + ", " +
                                "@StillAlarm = " + this.StillAlarm + ", " +
                                "@SirenDelay = " + this.SirenDelay + ", " +
                                "@OnOffNotice = " + this.OnOffNotice + ", " +
                                "@OnDelay = " + this.OnDelay + ", " +
                                "@DoubleSensor = " + this.DoubleSensor;
			// ID 0 selects InsertDeviceGranit8Old, and any other ID selects
			// UpdateDeviceGranit8Old.
			if(this.ID == 0) {
				Spname = "Insert" + Spname;
			}
			else {
				Spname = "Update" + Spname;
			}
			// The final Select @id is what makes the procedure's return status the batch's result.
			tmp1 = db.ExecuteProcedure("Declare @id int; " + 
			                           "Execute @id = [dbo].[" + Spname + "] " + 
			                           parameters + "; " + 
			                           "Select @id");
			
			return tmp1;
		}
	}
}
