/*
 * Describes keys that bind a number to an identificator and a device, plus specialised keys:
 * KeyEvent replaces the device check, KeyAlarm and KeyControl inherit it and add saving,
 * KeyOperation adds a part, and KeyPass overrides both checks and adds saving. Each id constructor
 * reads only its own query view. Setters for the number and the linked IDs ask a database check
 * function named after the class and field, and assign only on a positive result. Parent
 * Identificator, DeviceObject and PartStub objects are built lazily from the stored IDs. Key,
 * KeyEvent and KeyOperation keep the base WriteToDatabase, which returns -1.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	/// <summary>
	/// Creates Key class.
	/// </summary>
	public class Key : Entity
	{
		public int Number, IDIdentificator, IDDevice;

		/// <summary>
		/// Parent caches, filled on the first read of the matching property and never cleared.
		/// </summary>
		private Identificator Parent_Identificator = null;
		private DeviceObject Parent_DeviceObject = null;

		public Key():base()
		{
		}

		public Key(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			// An id with no row in qKey leaves every field at its default and row null, and the
			// Entity getters that read row then cannot be used.
			DataTable dt = db.SelectTableQuery("Select * from [qKey] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
				if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
				// IDDevice is taken from the row directly, so loading skips the check functions
				// that the setters apply.
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
			}
		}

		#region PROPERTIES

		public int _Number
		{
			get
			{
				return Number;
			}
			set
			{
				// The check gets the key's ID and the new number, so key 12 setting 5 runs
				// CheckKeyNumber(12, 5); zero or a negative result keeps the old number.
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckKeyNumber](" + exec + ")");
				if(result > 0) Number = value;
			}
		}

		public int _IDIdentificator
		{
			get
			{
				return IDIdentificator;
			}
			set
			{
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckKeyIDIdentificator](" + exec + ")");
				if(result > 0) IDIdentificator = value;
			}
		}

		public Identificator _Parent_Identificator
		{
			get
			{
				// Uses whatever IDIdentificator held at the first read, and keeps that object even
				// if IDIdentificator changes later.
				if(Parent_Identificator == null) Parent_Identificator = new Identificator(IDIdentificator, db);
				return(Parent_Identificator);
			}
			// Writes are ignored; the parent follows only from IDIdentificator, and the cache is
			// never reset.
			set // ReadOnly
			{
				// do nothing...
			}
		}

		/// <summary>
		/// Virtual so subclasses can validate against their own check function; code holding a Key
		/// reference still gets the subclass rule when the object is a KeyEvent or a KeyPass.
		/// </summary>
		public virtual int _IDDevice
		{
			get
			{
				return IDDevice;
			}
			set
			{
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckKeyIDDevice](" + exec + ")");
				if(result > 0) IDDevice = value;
			}
		}

		public DeviceObject _Parent_DeviceObject
		{
			get
			{
				// Built as a DeviceObject from IDDevice with the shared db on first read, then
				// reused.
				if (Parent_DeviceObject == null) Parent_DeviceObject = new DeviceObject(IDDevice, db);
				return (Parent_DeviceObject);
			}
			set // ReadOnly
			{
				// do nothing...
			}
		}
        #endregion

    }

	/// <summary>
	/// Creates KeyEvent class.
	/// </summary>
	public class KeyEvent : Key
	{
		/// <summary>
		/// Leaves db null, so the check setters and parent loaders throw until db is assigned.
		/// </summary>
		public KeyEvent():base()
		{
		}

		/// <summary>
		/// Calls the empty Key constructor, so qKey is not queried and every field comes from
		/// qKeyEvent.
		/// </summary>
		public KeyEvent(int id, SqlServerDatabase connectdb):base()
		{
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qKeyEvent] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
                if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
            }
        }

		// Overriden
		public override int _IDDevice
		{
			get
			{
				return IDDevice;
			}
			// Replaces the Key rule: the device is validated by CheckKeyEventIDDevice, which
			// KeyAlarm and KeyControl also use because they do not override it.
			set
			{
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckKeyEventIDDevice](" + exec + ")");
				if(result > 0) IDDevice = value;
			}
		}
	}


	/// <summary>
	/// Creates KeyAlarm class.
	/// </summary>
	public class KeyAlarm : KeyEvent
	{
		public KeyAlarm():base()
		{
		}

        /// <summary>
        /// Loads from qKeyAlarm; the columns are the same as Key's.
        /// </summary>
        public KeyAlarm(int id, SqlServerDatabase connectdb) : base()
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qKeyAlarm] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
                if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "KeyAlarm";

            // Sends the Entity columns plus Number, IDIdentificator and IDDevice as numeric
            // literals; no check functions run here, so values set directly on the public fields
            // are written as they stand.
            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Number = " + Number +
                ", @IDIdentificator = " + IDIdentificator +
                ", @IDDevice = " + IDDevice;

            // ID 0 means the key was never saved; any other ID, even one with no row, is sent to
            // Update.
            if (ID == 0)
            {
                msh = "Insert" + msh;
            }
            else
            {
                msh = "Update" + msh;
            }

            // Returns what ExecuteProcedure gives for the batch, whose final Select yields the
            // procedure's return value held in @id; the object's ID is not updated.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + msh + "] " + info + "; Select @id");
            return result;
        }
    }


	/// <summary>
	/// Creates KeyControl class.
	/// </summary>
	public class KeyControl : KeyEvent
	{
		public KeyControl():base()
		{
		}

        /// <summary>
        /// Identical to the KeyAlarm loader apart from reading qKeyControl.
        /// </summary>
        public KeyControl(int id, SqlServerDatabase connectdb) : base()
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qKeyControl] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
                if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            // Only the procedure name differs from KeyAlarm: InsertKeyControl for ID 0,
            // UpdateKeyControl otherwise.
            string msh = "KeyControl";

            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Number = " + Number +
                ", @IDIdentificator = " + IDIdentificator +
                ", @IDDevice = " + IDDevice;

            if (ID == 0)
            {
                msh = "Insert" + msh;
            }
            else
            {
                msh = "Update" + msh;
            }

            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + msh + "] " + info + "; Select @id");
            return result;
        }
    }


	/// <summary>
	/// Creates KeyOperation class.
	/// </summary>
	public class KeyOperation : Key
	{
		/// <summary>
		/// Part link used only by operation keys and their subclasses.
		/// </summary>
		public int IDPart;

		/// <summary>
		/// Cache for the part object read through _Parent_PartStub.
		/// </summary>
		private PartStub Parent_PartStub = null;

		public KeyOperation():base()
		{
		}

		public KeyOperation(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			// Reads IDPart in addition to the Key columns, so qKeyOperation must expose an IDPart
			// column; without it the DataRow indexer throws.
			DataTable dt = db.SelectTableQuery("Select * from [qKeyOperation] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
				if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"];
			}
		}

		#region PROPERTIES

		public virtual int _IDPart
		{
			get
			{
				return IDPart;
			}
			set
			{
				// The check also receives the current IDDevice, so ID 4, part 9 and device 2 run
				// CheckKeyOperationIDPart(4, 9, 2). Set the device before the part, because the
				// part is judged against the device held at that moment.
				string exec = ID + ", " + value + ", " + IDDevice;
				int result = db.ExecuteProcedure("Select [dbo].[CheckKeyOperationIDPart](" + exec + ")");
				if (result > 0) IDPart = value;
			}
		}

		public PartStub _Parent_PartStub
		{
			get
			{
				// Built from IDPart on first read and kept; a later change to IDPart does not
				// replace it.
				if (Parent_PartStub == null) Parent_PartStub = new PartStub(IDPart, db);
				return (Parent_PartStub);
			}
			set // ReadOnly
			{
				// do nothing...
			}
		}
        #endregion

    }

	/// <summary>
	/// Creates KeyPass class.
	/// </summary>
	public class KeyPass : KeyOperation
	{
		public KeyPass():base()
		{
		}

		/// <summary>
		/// Loads every key and part column from qKeyPass without querying qKeyOperation or qKey.
		/// </summary>
		public KeyPass(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			DataTable dt = db.SelectTableQuery("Select * from [qKeyPass] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (int)row["Number"];
				if (row["IDIdentificator"] != DBNull.Value) IDIdentificator = (int)row["IDIdentificator"];
				if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
				if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"];
			}
		}

        public override int _IDDevice
        {
            get
            {
                return IDDevice;
            }
            set
            {
                // Unlike the part check, only ID and the new device go to CheckKeyPassIDDevice;
                // changing the device afterwards does not recheck an IDPart that was already
                // accepted.
                string exec = ID + ", " + value;
                int result = db.ExecuteProcedure("Select [dbo].[CheckKeyPassIDDevice](" + exec + ")");
                if (result > 0) IDDevice = value;
            }
        }

        public override int _IDPart
        {
            get
            {
                return IDPart;
            }
            set
            {
                // Validated with CheckKeyPassIDPart against the IDDevice current at this moment,
                // in place of the KeyOperation rule.
                string exec = ID + ", " + value + ", " + IDDevice;
                int result = db.ExecuteProcedure("Select [dbo].[CheckKeyPassIDPart](" + exec + ")");
                if (result > 0) IDPart = value;
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "KeyPass";

            // Adds IDPart to the KeyAlarm parameter set; the procedure is InsertKeyPass or
            // UpdateKeyPass by the same ID == 0 rule.
            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Number = " + Number +
                ", @IDIdentificator = " + IDIdentificator +
                ", @IDDevice = " + IDDevice +
                ", @IDPart = " + IDPart;

            if (ID == 0)
            {
                msh = "Insert" + msh;
            }
            else
            {
                msh = "Update" + msh;
            }

            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + msh + "] " + info + "; Select @id");
            return result;
        }
    }
}
