/*
 * Holds a numbered block of binary data loaded from the qCryptokey view and saved through
 * InsertCryptokey or UpdateCryptokey. Number changes only after the database function
 * CheckCryptokeyNumber accepts the new value, while Data can be set freely. WriteToDatabase sends
 * both as literals.
 */
using System;
using Ixtario.DataBase;
using System.Data;

namespace Ixtario.Classes
{
	/// <summary>
	/// Creates Cryptokey class.
	/// </summary>
	public class Cryptokey : Entity
	{
		public byte Number;
		public byte[] Data;

		public Cryptokey():base()
		{
		}

		public Cryptokey(int id, SqlServerDatabase connectdb):base()
		{
			db = connectdb;
			DataTable dt = db.SelectTableQuery("Select * from [qCryptokey] where ID =" + id);
			foreach (DataRow r in dt.Rows)
			{
				row = r;
				if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
				if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
				if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];

                if (row["Number"] != DBNull.Value) Number = (byte)row["Number"];
				if (row["Data"] != DBNull.Value) Data = (byte[])row["Data"];
			}
		}

		#region PROPERTIES

		public byte _Number
		{
			get
			{
				return Number;
			}
			set
			{
				// Sends the current ID and the proposed value, so ID 7 with value 3 runs
				// CheckCryptokeyNumber(7, 3); a result of zero or less leaves Number unchanged,
				// with no error.
				string exec = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckCryptokeyNumber](" + exec + ")");
				if(result > 0) Number = value;
			}
		}

		public byte[] _Data
		{
			get
			{
				// Reads the loaded row rather than the Data field, so it needs a loaded row and
				// does not show values given to the setter; WriteToDatabase sends the field.
				return (byte[])row["Data"];
			}
			set
			{
				Data = value;
			}
		}
        #endregion

        public override int WriteToDatabase()
        {
            int result = 0;
            string msh = "Cryptokey";

            // BitConverter gives 0A-FF for the bytes 0x0A and 0xFF; removing the dashes yields the
            // binary literal 0x0AFF, and null data is sent as a bare 0x.
            string info = "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +

                ", @Number = " + Number +
                ", @Data = 0x" + BitConverter.ToString(Data ?? new byte[0]).Replace("-", "");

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
