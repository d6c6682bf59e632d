/*
 * Represents a link record that ties a communicator to a receiver, loaded from the qLink view. The
 * id constructor fills the numbers and both parent IDs. Setters for the number and the parent IDs
 * are approved by SQL check functions first. Two read-only properties lazily build the
 * Communicator and Channel objects from those IDs and reuse them. WriteToDatabase sends the fields
 * to InsertLink or UpdateLink.
 */
using System;
using System.Data;
using Ixtario.DataBase;


namespace Ixtario.Classes
{
    public class Link:MonitoredEntity
    {

        /// <summary>
        /// A byte, unlike Module's short Number, so the column must unbox as byte and values range
        /// from 0 to 255.
        /// </summary>
        public byte Number;
        public int IDCommunicator;
        public int IDReceiver;

        /// <summary>
        /// Caches for the lazily created parents. They stay null until the matching property is
        /// first read.
        /// </summary>
        private Communicator Parent_Communicator = null;
        private Channel Parent_Channel = null;
        public Link() : base() { }
        /// <summary>
        /// Loads Number, IDCommunicator and IDReceiver along with the shared fields. Null columns
        /// keep their defaults.
        /// </summary>
        public Link(int id, SqlServerDatabase connectdb)
            : base()
        {
            db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qLink] where ID ="+id);
            foreach (DataRow dr in tb.Rows)
            {
                row=dr;
                if (row["ID"] != System.DBNull.Value)
                    ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value)
                    Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value)
                    State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value)
                    Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value)
                    Number = (byte)row["Number"];
                if (row["IDCommunicator"] != System.DBNull.Value)
                    IDCommunicator = (int)row["IDCommunicator"];          
                if (row["IDReceiver"] != System.DBNull.Value)
                    IDReceiver = (int)row["IDReceiver"];          
            }
        }
        public byte _Number
        {
            get { return Number; }
            // A value is kept only when CheckLinkNumber returns above zero.
            set
            {
                string s = ID + ", " + value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckLinkNumber](" + s + ")");
                if (r > 0) Number = value;   
            }
        }
        /// <summary>
        /// Virtual so that derived link types can apply a different check.
        /// </summary>
        public virtual int _IDCommunicator
        {
            get { return IDCommunicator; }
            set { 
                string s = ID+", "+value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckLinkIDCommunicator](" + s + ")");
                if (r>0) IDCommunicator = value;   
            }
        }
        //Родительские объекты-------------------------------------------------------------------------------------
        public Communicator _Parent_Communicator
        {
            // Builds the Communicator from the IDCommunicator value at first read and returns the
            // same instance afterwards. Changing IDCommunicator later does not rebuild it.
            get
            {
                if (Parent_Communicator == null) Parent_Communicator = new Communicator(IDCommunicator, db);
                return Parent_Communicator;
            }
            // The empty setter makes assignments to this property have no effect.
            set
            { }
        }
        public int _IDReceiver
        {
            get { return IDReceiver; }
            // CheckLinkIDReceiver must approve the new receiver ID. A rejected value is ignored
            // silently.
            set { 
                string s = ID+", "+value;
                int r = db.ExecuteProcedure("Select [dbo].[CheckLinkIDReceiver](" + s + ")");
                if (r>0) IDReceiver = value;   
            }
        }
        public Channel _Parent_Channel
        {
            get
            {
                // The receiver ID is used as a Channel ID. The Channel loaded here is cached the
                // same way as the communicator.
                if (Parent_Channel == null) Parent_Channel = new Channel(IDReceiver, db);
                return Parent_Channel;
            }
            set
            { }
        }
        public override int WriteToDatabase()
        {
            int rt = 0;
            string proc = "Link";
            // Caption is not part of this list. Dates use the "s" pattern and numbers are appended
            // as plain integers.
            string s = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", " + "@CreateDate = '" + CreateDate.ToString("s") + "'" + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", " + "@Number = " + Number + ", " + "@IDCommunicator = " + IDCommunicator + ", " + "@IDReceiver = " + IDReceiver;
            // ID 0 selects InsertLink; any other ID selects UpdateLink.
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            rt = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + s + "; Select @id");
            return rt;
        }
    }
}
