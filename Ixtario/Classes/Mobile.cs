/*
 * Represents a tracked mobile unit with a sender type, IMEI and a longitude/latitude pair, read
 * from the qMobile view. The id constructor copies the non-null columns into fields. The
 * properties set those fields with no database checks. WriteToDatabase builds the parameter list
 * and runs InsertMobile or UpdateMobile depending on whether ID is 0.
 */
using System;
using System.Data;
using Ixtario.DataBase;


namespace Ixtario.Classes
{
    public class Mobile : MonitoredEntity
    {
        /// <summary>
        /// Gives a name to one explicit integer value. SenderType itself is a plain int, so a cast
        /// is needed to compare them.
        /// </summary>
        public enum SenderType_Enum : int
        {
            GlobalSat = 187
        }
        public int SenderType;
        public string IMEI;
        public float Longitude;
        public float Latitude;
        public Mobile() : base() { }
        /// <summary>
        /// Calls base(), so only the qMobile query runs. A missing row leaves IMEI null and the
        /// coordinates at 0.
        /// </summary>
        public Mobile(int id, SqlServerDatabase connectdb)
            : base()
        {
              db=connectdb;
            DataTable tb = db.SelectTableQuery("Select * from [qMobile] where ID ="+id);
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
                if (row["SenderType"] != System.DBNull.Value)
                    SenderType = (int)row["SenderType"];          
                if (row["IMEI"] != System.DBNull.Value)
                    IMEI = (string)row["IMEI"];          
                // The cast unboxes to System.Single, which a SQL real column supplies. A double
                // from a SQL float column would throw InvalidCastException.
                if (row["Longitude"] != System.DBNull.Value)
                    Longitude = (float)row["Longitude"];          
                if (row["Latitude"] != System.DBNull.Value)
                    Latitude = (float)row["Latitude"];          
            }
        }
        public int _SenderType
        {
            get { return SenderType; }
            set
            {
                SenderType = value;              
            }
        }
        /// <summary>
        /// Accepts any string, including null; WriteToDatabase sends null as NULL.
        /// </summary>
        public string _IMEI
        {
            get { return IMEI; }
            set
            {
                IMEI = value;              
            }
        }
        /// <summary>
        /// Stored as given; no range is enforced on either coordinate.
        /// </summary>
        public float _Longitude
        {
            get { return Longitude; }
            set
            {
                Longitude = value;              
            }
        }
        public float _Latitude
        {
            get { return Latitude; }
            set
            {
                Latitude = value;              
            }
        }
        public override int WriteToDatabase()
        {
            int rt = 0;
            string proc = "Mobile";
            // A non-null IMEI is wrapped as N'...' with its single quotes doubled. The coordinates
            // are appended with default float-to-string conversion, which follows the current
            // culture's number format.
            string s = "@ID = " + ID + ", " + "@IDClass = " + IDClass + ", " + "@State = " + State + ", " + "@ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", " + "@CreateDate = '" + CreateDate.ToString("s") + "'" + ", " + "@Condition = " + Condition + ", " + "@ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", " + "@SenderType = " + SenderType + ", " + "@IMEI = " + (IMEI == null ? "NULL" : "N'" + IMEI.Replace("'", "''") + "'") + ", " + "@Longitude = " + Longitude + ", " + "@Latitude = " + Latitude;
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // The selected @id carries the procedure's return value, and that value is returned to
            // the caller.
            rt = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + s + "; Select @id");
            return rt;
        }
    }
}
