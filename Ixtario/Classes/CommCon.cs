/*
 * Loads one CommCon record from the database into fields inherited from Communicator, and guards
 * three identifiers with database checks. The constructor fills the fields from a query by ID.
 * Afterwards, assigning through _IDClass, _IDDevice or _Identificator sends the current ID and the
 * new value to a scalar SQL function. The value is kept only when that function returns a positive
 * number. Subclasses inherit these checked setters unless they override them.
 */
using System;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class CommCon:Communicator
    {
        public CommCon() {}

        /// <summary>
        /// This constructor does not chain to the Communicator loading constructor, so the
        /// parameterless base constructors run and this query alone fills the fields. The id is
        /// appended straight into the query text. When no row matches, every field keeps its
        /// default value.
        /// </summary>
        public CommCon(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            System.Data.DataTable dbt = db.SelectTableQuery("Select * from [qCommCon] where ID =" + id);
            foreach (System.Data.DataRow row1 in dbt.Rows)
            {
                // If several rows came back, each one overwrites the fields in turn, so the last
                // row's values and row reference remain.
                this.row = row1;

                // Each cast unboxes the column value, so it throws if the column's type does not
                // map to exactly that CLR type. For example, a smallint Number column must unbox
                // as short.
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
            }
        }

        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                // For example, ID 12 and value 7 produce the call Select
                // [dbo].[CheckCommConIDClass](12, 7). An object that has not been loaded still has
                // ID 0, and that 0 is what gets passed.
                string args = ID + ", " + value.ToString();
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConIDClass](" + args + ")");
                // A result of zero or less leaves the field unchanged and raises no error, so
                // callers must read the property back to learn whether the assignment took.
                if (l > 0) this.IDClass = value;
            }
        }

        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string args = ID + ", " + value.ToString();
                // This works like the IDClass check but calls CheckCommConIDDevice. CommConIP
                // replaces it with its own function.
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConIDDevice](" + args + ")");
                if (l > 0) this.IDDevice = value;
            }
        }

        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                string args = ID + ", " + value.ToString();
                // This works like the IDClass check but calls CheckCommConIdentificator. It
                // overrides the virtual setter in Communicator.
                int l = db.ExecuteProcedure("Select [dbo].[CheckCommConIdentificator](" + args + ")");
                if (l > 0) this.Identificator = value;
            }
        }

    }
}
