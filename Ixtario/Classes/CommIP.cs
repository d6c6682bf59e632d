/*
 * Represents an IP communicator in the CommObj branch. Beside the inherited Priority, it holds a
 * link to a Cryptokey record and three test settings. The constructor fills everything from
 * qCommIP. Device, identificator and cryptokey identifier go through IP-specific SQL checks before
 * being stored, while the test settings are set without checks. _Parent_Cryptokey loads the linked
 * Cryptokey on first read and caches it. WriteToDatabase sends all fields to InsertCommIP or
 * UpdateCommIP, depending on whether ID is 0.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public sealed class CommIP:CommObj
    {
        /// <summary>
        /// This is the identifier that _Parent_Cryptokey passes to the Cryptokey constructor when
        /// it first builds the cached object.
        /// </summary>
        public int IDCryptokey;
        public byte TestInterval;
        public byte TestRepeat;
        public byte Sensitivity;


        /// <summary>
        /// Cache for _Parent_Cryptokey. It stays null until the first read of that property.
        /// </summary>
        private Cryptokey Parent_Cryptokey = null;


        public CommIP() {}
        /// <summary>
        /// Only this query runs, because the CommObj loader is not chained. It adds the cryptokey
        /// identifier and the three test bytes to the common columns. When no row matches, every
        /// field keeps its default.
        /// </summary>
        public CommIP(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommIP] where ID =" + id);
            foreach (System.Data.DataRow row1 in dbt.Rows)
            {
                this.row = row1;

                if (!(row["ID"] == DBNull.Value)) this.ID = (int)row["ID"];
                if (!(row["IDClass"] == DBNull.Value)) this.IDClass = (int)row["IDClass"];
                if (!(row["Caption"] == DBNull.Value)) this.Caption = (string)row["Caption"];
                if (!(row["State"] == DBNull.Value)) this.State = (byte)row["State"];
                if (!(row["ChangeDate"] == DBNull.Value)) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (!(row["CreateDate"] == DBNull.Value)) this.CreateDate = (DateTime)row["CreateDate"];
                if (!(row["Condition"] == DBNull.Value)) this.Condition = (int)row["Condition"];
                if (!(row["ConditionTime"] == DBNull.Value)) this.ConditionTime = (DateTime)row["ConditionTime"];
                if (!(row["Number"] == DBNull.Value)) this.Number = (short)row["Number"];
                if (!(row["IDDevice"] == DBNull.Value)) this.IDDevice = (int)row["IDDevice"];
                if (!(row["Address"] == DBNull.Value)) this.Address = (int)row["Address"];

                if (!(row["Identificator"] == DBNull.Value)) this.Identificator = (int)row["Identificator"];

                if (!(row["Priority"] == DBNull.Value)) this.Priority = (byte)row["Priority"];

                if (!(row["IDCryptokey"] == DBNull.Value)) this.IDCryptokey = (int)row["IDCryptokey"];
                if (!(row["TestInterval"] == DBNull.Value)) this.TestInterval = (byte)row["TestInterval"];
                if (!(row["TestRepeat"] == DBNull.Value)) this.TestRepeat = (byte)row["TestRepeat"];
                if (!(row["Sensitivity"] == DBNull.Value)) this.Sensitivity = (byte)row["Sensitivity"];
            }
        }

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                // This check replaces the one in CommObj. For example, ID 9 and value 2 give
                // Select [dbo].[CheckCommIPIDDevice](9, 2).
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommIPIDDevice](" + args + ")");
                if (l > 0) this.IDDevice = value;
            }
        }

        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                // This replaces the inherited Communicator check. A result of zero or less drops
                // the value without any error.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommIPIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }

        public int _IDCryptokey
        {
            get { return IDCryptokey; }
            set
            {
                // For example, ID 9 and value 4 give Select [dbo].[CheckCommIPIDCryptokey](9, 4).
                // IDCryptokey changes only on a positive result.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommIPIDCryptokey](" + args + ")");
                if (l > 0) this.IDCryptokey = value;
            }
        }

        public Cryptokey _Parent_Cryptokey
        {
            get
            {
                // The Cryptokey is built once from the IDCryptokey current at the first read.
                // Later reads return that same object whatever IDCryptokey holds by then.
                if (Parent_Cryptokey == null) Parent_Cryptokey = new Cryptokey(IDCryptokey, db);
                return Parent_Cryptokey;
            }
            // The setter ignores its value, so assigning this property changes nothing.
            set { }
        }

        /// <summary>
        /// The three test settings are plain bytes from 0 to 255. Their setters store any value
        /// without consulting the database.
        /// </summary>
        public byte _TestInterval
        {
            get { return TestInterval; }
            set { TestInterval = value; }
        }
        public byte _TestRepeat
        {
            get { return TestRepeat; }
            set { TestRepeat = value; }
        }
        public byte _Sensitivity
        {
            get { return Sensitivity; }
            set { Sensitivity = value; }
        }

        /// <summary>
        /// Builds the full argument list, picks the procedure name by ID, and returns the stored
        /// procedure's return value.
        /// </summary>
        public override int WriteToDatabase()
        {
            int ret = 0;
            string StoreProcedure = "CommIP";
            // Dates are quoted in the culture-independent "s" pattern. IDCryptokey and the byte
            // settings are appended as decimal digits.
            string args =
                "@ID = " + ID +
                ", @IDClass = " + IDClass +
                ", @State = " + State +
                ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" +
                ", @CreateDate = '" + CreateDate.ToString("s") + "'" +
                ", @Condition = " + Condition +
                ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" +
                ", @Number = " + Number +
                ", @IDDevice = " + IDDevice +
                ", @Identificator = " + Identificator +
                ", @Priority = " + Priority +
                ", @IDCryptokey = " + IDCryptokey +
                ", @TestInterval = " + TestInterval +
                ", @TestRepeat = " + TestRepeat +
                ", @Sensitivity = " + Sensitivity;


            // An ID of 0 gives InsertCommIP, and any other ID gives UpdateCommIP.
            if (ID == 0)
            {
                StoreProcedure = "Insert" + StoreProcedure;
            }
            else
            {
                StoreProcedure = "Update" + StoreProcedure;
            }

            // The return value is captured in @id and selected by the batch. This method does not
            // copy it into ID.
            ret = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreProcedure + "] " + args + "; Select @id");

            return ret;
        }
    }
}
