/*
 * Base record shared by the stored classes: an ID, a class ID, a caption, a state byte and two
 * timestamps, plus the database handle and the DataRow they were read from. Subclasses load their
 * own view in their constructors and override WriteToDatabase; the base version writes nothing and
 * returns -1. The setters for ID and IDClass ask a database check function before assigning, so db
 * must be set first.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	public class Entity
	{
		public int ID, IDClass;
		public string Caption;
        public byte State;
		public DateTime ChangeDate, CreateDate;

		public Entity()
		{
		}

		public Entity(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			DataTable dt = db.SelectTableQuery("Select * from [qEntity] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
            }
		}

        public virtual int WriteToDatabase()
        {
            int result = -1;
            return result;
        }

		#region PROPERTIES

		public int _ID
		{
			get
			{
				return ID;
			}
			set
			{
				// The function receives the old ID, then the new one; only a positive answer
				// changes the field, and any other answer is ignored silently.
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckEntityID](" + exec + ")");
				if(result > 0) ID = value;
			}
		}

		public virtual int _IDClass
		{
			get
			{
				return IDClass;
			}
			set
			{
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckEntityIDClass](" + exec + ")");
				if(result > 0) IDClass = value;
			}
		}

		public virtual string _Caption
		{
			get
			{
				// The Caption, ChangeDate and CreateDate getters read the stored row, not the
				// fields, so they need a loaded row and do not see later changes to the fields.
				return (string)row["Caption"];
			}
		}

        public virtual byte _State
        {
            get
            {
                return State;
            }
            set
            {
                State = value;
            }
        }

        public DateTime _ChangeDate
		{
			get
			{
				return (DateTime)row["ChangeDate"];
			}
		}

		public DateTime _CreateDate
		{
			get
			{
				return (DateTime)row["CreateDate"];
			}
		}
		#endregion

		#region COMMON
		public SqlServerDatabase db = null;
		public DataRow row = null;

		#endregion
	}
}
