/*
 * Maps one row of the qCity view to an object with a name and a code, and saves it through the
 * InsertCity or UpdateCity stored procedure. The id constructor fills the Entity fields and its
 * own from that row, and keeps both the row and the database handle. WriteToDatabase uses that
 * handle, so an object built with the empty constructor needs db assigned before saving.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	/// <summary>
	/// Creates City class.
	/// </summary>
	public class City : Entity
	{
		public string Name, Code;

		public City():base()
		{
		}

		public City(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			// No matching row leaves every field at its default and row null; a NULL column leaves
			// that field at its default.
			DataTable dt = db.SelectTableQuery("Select * from [qCity] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Name"] != DBNull.Value) Name = (string)row["Name"];
				if (row["Code"] != DBNull.Value) Code = (string)row["Code"];
			}
		}

		#region PROPERTIES

		public string _Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}

		public string _Code
		{
			get
			{
				return Code;
			}
			set
			{
				Code = value;
			}
		}
        #endregion

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "City";

            // Null strings become empty and single quotes are doubled, so it's is sent as 'it''s';
            // dates use the sortable yyyy-MM-ddTHH:mm:ss pattern.
            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Name = '" + (Name ?? "").Replace("'", "''") + "'" +
                ", @Code = '" + (Code ?? "").Replace("'", "''") + "'";

            if (ID == 0)
            {
                msh = "Insert" + msh;
            }
            else
            {
                msh = "Update" + msh;
            }

            // The batch's last Select returns the procedure's return value, and this call leaves
            // ID unchanged.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + msh + "] " + info + "; Select @id");

            return result;
        }
    }
}
