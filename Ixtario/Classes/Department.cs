/*
 * Loads a named department record from the qDepartment view and saves it by calling
 * InsertDepartment when ID is 0, or UpdateDepartment otherwise. Name is the only field added to
 * the shared Entity columns, and its setter writes the field directly with no database check.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	/// <summary>
	/// Creates Department class.
	/// </summary>
	public class Department : Entity
	{
		public string Name;

		public Department():base()
		{
		}

		public Department(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			// With no matching row the loop never runs, so defaults remain and row stays null;
			// with several rows, the last one wins.
			DataTable dt = db.SelectTableQuery("Select * from [qDepartment] where ID =" + id);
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
        #endregion

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "Department";

            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Name = '" + (Name ?? "").Replace("'", "''") + "'";

            // A zero ID marks an object never saved, so the Insert procedure is chosen; any other
            // value, even a negative one, selects Update.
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
