/*
 * Base type for access events. It adds the IDPart link, a lazily loaded parent AccessPoint and the
 * SqlText and SqlTime literal builders that the derived WriteToDatabase methods use. Its own
 * constructor loads from the general qEventAccess view in the same way the derived constructors
 * load from their specific views. db must be set before _IDPart is assigned or _Parent_AccessPoint
 * is read, since both query through it.
 */
using System;
using System.Linq;
using System.Data;

namespace Ixtario.Classes
{
    public class EventAccess: EvDev
    {
        /// <summary>
        /// Public field, so direct writes skip the database check that the _IDPart setter applies.
        /// </summary>
        public int IDPart;

        /// <summary>
        /// Cache for _Parent_AccessPoint. It stays null until the first read.
        /// </summary>
        AccessPoint Parent_AccessPoint = null;

        public EventAccess() { }

        public EventAccess(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable dt = db.SelectTableQuery("Select * from [qEventAccess] where ID =" + id);
            // Zero rows leave ID at 0, and with several rows the last one wins.
            foreach (DataRow r in dt.Rows)
            {
                row = r; 
                if (row["ID"] != DBNull.Value)                  ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value)             IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value)             Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value)               State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value)           EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value)      IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value)           IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value)        IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value)            IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value)      IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value)           IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value)            IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value)              IDPart = (int)row["IDPart"];                     
            }
        }

        public int _IDPart 
        { 
            get { return IDPart; } 
            // For ID 5 and value 12 this runs Select [dbo].[CheckEventAccessIDPart](5, 12). IDPart
            // changes only when the result is above 0, otherwise the assignment is silently
            // dropped.
            set { 
                string prm = this.ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckEventAccessIDPart]("+prm+")");
                if(res>0) this.IDPart = value;                
            } 
        }


        public AccessPoint _Parent_AccessPoint
        {
            get
            {
                // Built once from IDPart on first read. Later changes to IDPart do not replace the
                // cached instance.
                if (Parent_AccessPoint == null) Parent_AccessPoint = new AccessPoint(IDPart, db);
                return Parent_AccessPoint;
            }
            // Assignments are discarded, and the getter is the only source of the value.
            set { }
        }

        /// <summary>
        /// Turns a string into a T-SQL Unicode literal. For example, it's becomes N'it''s', and
        /// null becomes the bare keyword NULL.
        /// </summary>
        protected static string SqlText(string value)
        {
            if (value == null) return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }

        protected static string SqlTime(object value)
        {
            // The T is not a format specifier, so it is copied literally into the output. A null
            // value formats as empty text, giving ''.
            return "'" + String.Format("{0:yyyy-MM-ddTHH:mm:ss}", value) + "'";
        }


    } //Class
} //NS
