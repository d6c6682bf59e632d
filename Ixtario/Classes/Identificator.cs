/*
 * Models a record that links a descriptor string to one persona and one post, with ProxomityCard
 * and TouchMemory as variants stored in their own views. Each class reads its view by ID in its
 * constructor. Only the two variants override WriteToDatabase, so saving a plain Identificator
 * falls through to the base result of -1. Changes to Descriptor, IDPersona and IDPost go through
 * database check functions, and the parent Persona and Post objects are fetched lazily from the
 * stored IDs using the same database handle.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	/// <summary>
	/// Creates Identificator class.
	/// </summary>
	public class Identificator : Entity
	{
		public string Descriptor;
		public int IDPersona, IDPost;

		/// <summary>
		/// Caches for the parent objects; each stays null until its property is first read.
		/// </summary>
		private Persona Parent_Persona = null;
		private Post Parent_Post = null;

		public Identificator():base()
		{
		}

		/// <summary>
		/// Calls the empty base constructor and loads its own view, so the Entity loader that
		/// queries qEntity never runs for this type.
		/// </summary>
		public Identificator(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			DataTable dt = db.SelectTableQuery("Select * from [qIdentificator] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Descriptor"] != DBNull.Value) Descriptor = (string)row["Descriptor"];
				if (row["IDPersona"] != DBNull.Value) IDPersona = (int)row["IDPersona"];
				if (row["IDPost"] != DBNull.Value) IDPost = (int)row["IDPost"];
			}
		}

		#region PROPERTIES

		public string _Descriptor
		{
			get
			{
				return Descriptor;
			}
			set
			{
				// The value is passed as a quoted string literal, with null sent as '' and quotes
				// doubled, while the field itself still receives the original value, including
				// null.
				string exec = ID + ", '" + (value ?? "").Replace("'", "''") + "'";
				int result = db.ExecuteProcedure("Select [dbo].[CheckIdentificatorDescriptor](" + exec + ")");
				if(result > 0) Descriptor = value;
			}
		}

		public int _IDPersona
		{
			get
			{
				return IDPersona;
			}
			set
			{
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckIdentificatorIDPersona](" + exec + ")");
				// If the check returns 0 or less, IDPersona keeps its old value and the caller
				// gets no signal; reading the getter afterwards shows whether the change was
				// taken.
				if(result > 0) IDPersona = value;
			}
		}

		public Persona _Parent_Persona
		{
			get
			{
				// Loaded once with the IDPersona current at the first read; changing IDPersona
				// afterwards does not refresh the cached object, and an IDPersona of 0 still
				// constructs a Persona.
				if(Parent_Persona == null) Parent_Persona = new Persona(IDPersona, db);
				return(Parent_Persona);
			}
			// Assignments are accepted and discarded, so the parent can only come from IDPersona.
			set // ReadOnly
			{
				// do nothing...
			}
		}

		public int _IDPost
		{
			get
			{
				return IDPost;
			}
			set
			{
				// The ID passed is the record's own, so on an unsaved object the check receives 0
				// as its first argument.
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckIdentificatorIDPost](" + exec + ")");
				if(result > 0) IDPost = value;
			}
		}

		public Post _Parent_Post
		{
			get
			{
				// Same lazy cache as the persona: built from IDPost on first read and kept
				// afterwards.
				if (Parent_Post == null) Parent_Post = new Post(IDPost, db);
				return (Parent_Post);
			}
			set // ReadOnly
			{
				// do nothing...
			}
		}
        #endregion

    }

    /// <summary>
	/// Creates ProxomityCard class.
	/// </summary>
	public class ProxomityCard : Identificator
    {
		public ProxomityCard():base()
		{
		}

		/// <summary>
		/// Loads from qProxomityCard; the columns match Identificator's, so only the source view
		/// differs.
		/// </summary>
		public ProxomityCard(int id, SqlServerDatabase connectdb):base()
		{
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qProxomityCard] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Descriptor"] != DBNull.Value) Descriptor = (string)row["Descriptor"];
                if (row["IDPersona"] != DBNull.Value) IDPersona = (int)row["IDPersona"];
                if (row["IDPost"] != DBNull.Value) IDPost = (int)row["IDPost"];
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "ProxomityCard";

            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Descriptor = '" + (Descriptor ?? "").Replace("'", "''") + "'" +
                ", @IDPersona = " + IDPersona +
                ", @IDPost = " + IDPost;

            // Selects InsertProxomityCard for unsaved objects and UpdateProxomityCard otherwise;
            // the parameters match TouchMemory's apart from the procedure name.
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
    /// Creates TouchMemory class.
    /// </summary>
    public class TouchMemory : Identificator
    { 
		public TouchMemory() : base() 
		{ 
		} 
		/// <summary>
		/// Same loading as ProxomityCard, but against qTouchMemory.
		/// </summary>
		public TouchMemory(int id, SqlServerDatabase connectdb) : base() 
		{
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qTouchMemory] where ID =" + id);
            foreach (DataRow r in dt.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Descriptor"] != DBNull.Value) Descriptor = (string)row["Descriptor"];
                if (row["IDPersona"] != DBNull.Value) IDPersona = (int)row["IDPersona"];
                if (row["IDPost"] != DBNull.Value) IDPost = (int)row["IDPost"];
            }
        }

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "TouchMemory";

            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Descriptor = '" + (Descriptor ?? "").Replace("'", "''") + "'" +
                ", @IDPersona = " + IDPersona +
                ", @IDPost = " + IDPost;

            if (ID == 0)
            {
                msh = "Insert" + msh;
            }
            else
            {
                msh = "Update" + msh;
            }

            // Runs InsertTouchMemory or UpdateTouchMemory and returns what ExecuteProcedure yields
            // for the selected @id.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + msh + "] " + info + "; Select @id");
            return result;
        }
    }
}
