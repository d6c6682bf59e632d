/*
 * Defines twelve event classes derived from EvDev, each tying one kind of device event to a
 * database view it reads and to a pair of stored procedures it writes through. Each class has two
 * constructors. The parameterless one builds an event in memory. The other takes a record ID and a
 * SqlServerDatabase, queries the view named q plus the class name, and copies the non-null columns
 * onto the inherited fields. WriteToDatabase turns those same fields into a T-SQL batch that calls
 * Insert plus the class name when ID is zero, or Update plus the class name otherwise, and returns
 * the integer the procedure gives back. Only the loading constructor assigns db, which
 * WriteToDatabase sends its batch through.
 */
using System;
using System.Data;
using System.Linq;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    ///<summary>Взлом корпуса </summary>
    public class EvBoxOpened : EvDev
    {
        /// <summary>
        /// Assigns no fields and no connection of its own, so whatever EvDev's parameterless
        /// constructor leaves in ID and db decides whether WriteToDatabase inserts and which
        /// connection it uses.
        /// </summary>
        public EvBoxOpened()
            : base()
        {
        }

        /// <summary>
        /// Loads one stored event by its key. With no explicit base call, EvDev's parameterless
        /// constructor runs first, and the fields it sets are then overwritten from the query
        /// result below.
        /// </summary>
        public EvBoxOpened(int id, SqlServerDatabase connectdb)
        {
            // The connection is stored on the object because WriteToDatabase later sends its batch
            // through this same db.
            db = connectdb;
            // The id is an int, so the appended filter is always a bare number, for example ID
            // =42. An id with no matching record yields an empty table rather than an error here.
            DataTable tb = db.SelectTableQuery("Select * from [qEvBoxOpened] where ID =" + id);
            // With zero rows the body never runs and the object keeps its constructor defaults,
            // row included. With several rows each pass overwrites the fields and the last row
            // wins.
            foreach (DataRow r in tb.Rows)
            {
                // Keeps the whole DataRow, including any columns of the view that are not copied
                // into the typed fields below.
                this.row = r;
                // Each column is copied only when it is not DBNull, so a null leaves the field at
                // its earlier value instead of failing the cast. The casts unbox, so the stored
                // type must match exactly: a bigint ID would throw InvalidCastException.
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                // Unboxing to byte matches a tinyint column. A smallint or int column would make
                // this cast throw even for a small value such as 2.
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                // The view's column is spelled IDConComm while the field is IDConCom. Renaming
                // either side means changing this pair in every class of the file.
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        /// <summary>
        /// Saves the event through a stored procedure chosen from ID and returns that procedure's
        /// integer result. The result is not copied back into ID here, so unless the caller stores
        /// it, a second call on the same object takes the insert branch again.
        /// </summary>
        public override int WriteToDatabase()
        {
            int res = 0;

            // Holds only the base name. The branch below prefixes it, so the call resolves to
            // [dbo].[InsertEvBoxOpened] or [dbo].[UpdateEvBoxOpened].
            string action = "EvBoxOpened";

            // Builds named arguments as literal T-SQL text. A null Caption becomes an empty
            // string, and each single quote is doubled so it stays inside the N'...' literal: Box
            // 'A' becomes N'Box ''A'''. EventTime uses the sortable format s, yyyy-MM-ddTHH:mm:ss,
            // which drops fractional seconds. State and the integer keys are written unquoted as
            // numbers.
            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            // Zero marks an event not yet stored. Any other value, negative ones included, is sent
            // to the update procedure as an existing key.
            if (ID == 0)
            {
                action = "Insert"+action;


            }
            else
            {
                action = "Update"+action;
            }

            // The batch declares @id, stores the procedure's RETURN value in it and selects it.
            // res is whatever ExecuteProcedure returns for this batch.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            // Passes the result through unchanged. The object's own ID is left as it was before
            // the call.
            return res;
        }
    }
    /// <summary>
    /// Follows the same read and write pattern, bound to view qEvDevBadProgramming and to
    /// procedures InsertEvDevBadProgramming and UpdateEvDevBadProgramming. Its field mapping is
    /// identical to every other class in the file.
    /// </summary>
    public class EvDevBadProgramming : EvDev
    {
        public EvDevBadProgramming()
            : base()
        {
        }

        /// <summary>
        /// Fills the object from qEvDevBadProgramming. An id with no match leaves every field as
        /// the base constructor set it.
        /// </summary>
        public EvDevBadProgramming(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Only the view name differs from the other classes' queries, so a new column must be
            // added to this view and to the copy steps below together.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevBadProgramming] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                // The same IDConComm-to-IDConCom spelling difference applies in this view.
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];
            }
        }

        /// <summary>
        /// Runs InsertEvDevBadProgramming when ID is 0 and UpdateEvDevBadProgramming otherwise,
        /// returning the procedure's return code without storing it.
        /// </summary>
        public override int WriteToDatabase()
        {
            int res = 0;

            string action = "EvDevBadProgramming";

            // Caption is sent as N'' when null, and an apostrophe in it is doubled, so it's
            // arrives as it''s in the batch text.
            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            // Both procedures must accept all twelve named parameters listed above, because the
            // same argument text is sent for insert and update.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    /// <summary>
    /// Same pattern, bound to view qEvDevFault and to procedures InsertEvDevFault and
    /// UpdateEvDevFault.
    /// </summary>
    public class EvDevFault : EvDev
    {
        public EvDevFault()
            : base()
        {
        }

        public EvDevFault(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevFault. Because the filter is on ID, the view is expected to return
            // at most one row per key, and the loop keeps the last one if not.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevFault] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                // EventTime is unboxed as DateTime, so the view column must be a date and time
                // type. A null leaves the earlier value in place.
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Becomes InsertEvDevFault for ID 0, or UpdateEvDevFault for a stored event such as ID
            // 15.
            string action = "EvDevFault";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            // The same ID decides the procedure on every call, so an event loaded by the id
            // constructor with a non-zero key always updates.
            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Восстановление(нормальное состояние)  </summary>
    public class EvDevNorm : EvDev
    {
        public EvDevNorm()
            : base()
        {
        }

        public EvDevNorm(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevNorm. The db stored just before is needed later for
            // WriteToDatabase.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevNorm] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                // State comes from a tinyint column. A value of 3 is later written back as @State
                // = 3.
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevNorm or UpdateEvDevNorm under dbo.
            string action = "EvDevNorm";

            // With State 3 and Caption null, this text contains @Caption = N'', @State = 3 between
            // the IDClass and EventTime arguments.
            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Потеря связи с прибором </summary>
    public class EvDevOffLine : EvDev
    {
        public EvDevOffLine()
            : base()
        {
        }

        public EvDevOffLine(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevOffLine. Column names in the view must match the string keys below
            // exactly, or the DataRow indexer throws.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevOffLine] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevOffLine or UpdateEvDevOffLine.
            string action = "EvDevOffLine";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            // If the procedure has no RETURN statement, SQL Server returns 0 from it, so that is
            // the value selected into @id.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }

    ///<summary>Появление связи с прибором </summary>
    public class EvDevOnLine : EvDev
    {
        public EvDevOnLine()
            : base()
        {
        }

        public EvDevOnLine(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevOnLine with the same null-skipping copy as the other classes.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevOnLine] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevOnLine or UpdateEvDevOnLine.
            string action = "EvDevOnLine";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            // A freshly built EvDevOnLine with ID 0 inserts. One loaded through the id constructor
            // keeps its stored ID and updates.
            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Прибор запрограммирован </summary>
    public class EvDevProgrammed : EvDev
    {
        public EvDevProgrammed()
            : base()
        {
        }

        public EvDevProgrammed(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevProgrammed. A row whose IDObject is null keeps the base value for
            // that field.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevProgrammed] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevProgrammed or UpdateEvDevProgrammed.
            string action = "EvDevProgrammed";

            // EventTime is formatted without a time zone marker, so the database receives the
            // local or UTC value exactly as the field holds it.
            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Программирование прибора </summary>
    public class EvDevProgramming : EvDev
    {
        public EvDevProgramming()
            : base()
        {
        }

        public EvDevProgramming(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevProgramming, which is a different view from qEvDevProgrammed above
            // despite the similar name.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevProgramming] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevProgramming or UpdateEvDevProgramming.
            string action = "EvDevProgramming";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            // A failure inside the procedure surfaces through ExecuteProcedure. This method adds
            // no handling of its own.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Программный сброс конкретного прибора </summary>
    public class EvDevReset : EvDev
    {
        public EvDevReset()
            : base()
        {
        }

        public EvDevReset(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevReset. Each column cast here unboxes to the exact type the view
            // returns.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevReset] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];
            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevReset or UpdateEvDevReset, separate from the stub reset
            // procedures further down.
            string action = "EvDevReset";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Старт прибора </summary>
    public class EvDevStart : EvDev
    {
        public EvDevStart()
            : base()
        {
        }

        public EvDevStart(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevStart. An empty result leaves the event as its base constructor
            // built it, while db is still set.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevStart] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevStart or UpdateEvDevStart.
            string action = "EvDevStart";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    ///<summary>Аппаратный сброс конкретного прибора </summary>
    public class EvDevStubReset : EvDev
    {
        public EvDevStubReset()
            : base()
        {
        }

        public EvDevStubReset(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevStubReset, a separate view from qEvDevReset.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevStubReset] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];

            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevStubReset or UpdateEvDevStubReset.
            string action = "EvDevStubReset";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }
    /// <summary>
    /// Same pattern, bound to view qEvDevUnprogrammed and to procedures InsertEvDevUnprogrammed and
    /// UpdateEvDevUnprogrammed.
    /// </summary>
    public class EvDevUnprogrammed : EvDev
    {
        public EvDevUnprogrammed()
            : base()
        {
        }

        public EvDevUnprogrammed(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Reads from qEvDevUnprogrammed. The copy steps below are the same twelve fields as in
            // every other class.
            DataTable tb = db.SelectTableQuery("Select * from [qEvDevUnprogrammed] where ID =" + id);
            foreach (DataRow r in tb.Rows)
            {
                this.row = r;
                if (r["ID"] != DBNull.Value)
                    this.ID = (int)r["ID"];
                if (r["IDClass"] != DBNull.Value)
                    this.IDClass = (int)r["IDClass"];
                if (r["Caption"] != DBNull.Value)
                    this.Caption = (string)r["Caption"];
                if (r["State"] != DBNull.Value)
                    this.State = (byte)r["State"];
                if (r["EventTime"] != DBNull.Value)
                    this.EventTime = (DateTime)r["EventTime"];
                if (r["IDConcentrator"] != DBNull.Value)
                    this.IDConcentrator = (int)r["IDConcentrator"];
                if (r["IDConComm"] != DBNull.Value)
                    this.IDConCom = (int)r["IDConComm"];
                if (r["IDConChannel"] != DBNull.Value)
                    this.IDConChannel = (int)r["IDConChannel"];
                if (r["IDDevice"] != DBNull.Value)
                    this.IDDevice = (int)r["IDDevice"];
                if (r["IDCommunicator"] != DBNull.Value)
                    this.IDCommunicator = (int)r["IDCommunicator"];
                if (r["IDChannel"] != DBNull.Value)
                    this.IDChannel = (int)r["IDChannel"];
                if (r["IDObject"] != DBNull.Value)
                    this.IDObject = (int)r["IDObject"];


            }
        }

        public override int WriteToDatabase()
        {
            int res = 0;

            // Expands to InsertEvDevUnprogrammed or UpdateEvDevUnprogrammed.
            string action = "EvDevUnprogrammed";

            string par = @"@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = N'" + (Caption ?? "").Replace("'", "''") + "', @State = " + State + ", @EventTime = '" + EventTime.ToString("s") + "'" + ", @IDConcentrator = " + IDConcentrator + ", @IDConCom = " + IDConCom + ", @IDConChannel = " + IDConChannel
                + ", @IDDevice = " + IDDevice + ", @IDCommunicator = " + IDCommunicator + ", @IDChannel = " + IDChannel + ", @IDObject = " + IDObject;

            if (ID == 0)
            {
                action = "Insert" + action;


            }
            else
            {
                action = "Update" + action;
            }

            // The returned number is the procedure's return code. For an insert it is the caller's
            // only way to learn the new key, since ID here stays 0.
            res = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + action + "] " + par + "; Select @id");

            return res;
        }
    }

}
