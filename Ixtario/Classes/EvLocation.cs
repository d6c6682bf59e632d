/*
 * Represents a location event: the loading constructor copies one row of the qEvLocation view into
 * the inherited event fields plus a mobile ID and a longitude/latitude pair. WriteToDatabase saves
 * the event through an Insert or Update stored procedure, chosen by whether ID is zero. The db
 * handle set by that constructor is reused by the _IDMobile setter, the _Parent_Mobile lookup and
 * WriteToDatabase. An instance built with the parameterless constructor therefore needs db
 * assigned before any of those are used.
 */
using Ixtario.DataBase;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Ixtario.Classes
{    
    public class EvLocation : Event
    {
        public Int32 IDMobile;
        public float Longitude;
        public float Latitude;      
      
        /// <summary>
        /// Cache for _Parent_Mobile; stays null until that getter first runs.
        /// </summary>
        Mobile Parent_Mobile = null;

        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvLocation()
        {

        }

        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvLocation(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // If no row matches, every field keeps its default, so ID stays 0 and a later
            // WriteToDatabase inserts rather than updates.
            DataTable dtEvLocation = db.SelectTableQuery("Select * from [qEvLocation] where ID =" + id);
            // With several rows the last one's values win. A NULL column leaves its field at the
            // default, and the casts unbox directly, so Longitude or Latitude stored as anything
            // other than SQL real throws InvalidCastException.
            foreach (DataRow drEvLocation in dtEvLocation.Rows)
            {
                row = drEvLocation;
                //ID
                if (drEvLocation["ID"] != DBNull.Value)
                    ID = (Int32)drEvLocation["ID"];

                //IDClass
                if (drEvLocation["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvLocation["IDClass"];

                //Caption
                if (drEvLocation["Caption"] != DBNull.Value)
                    Caption = (String)drEvLocation["Caption"];

                //State
                if (drEvLocation["State"] != DBNull.Value)
                    State = (Byte)drEvLocation["State"];

                //EventTime
                if (drEvLocation["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvLocation["EventTime"];
                
                //IDMobile
                if (drEvLocation["IDMobile"] != DBNull.Value)
                    IDMobile = (Int32)drEvLocation["IDMobile"];
                
                //Longitude
                if (drEvLocation["Longitude"] != DBNull.Value)
                    Longitude = (float)drEvLocation["Longitude"];
                
                //Latitude
                if (drEvLocation["Latitude"] != DBNull.Value)
                    Latitude = (float)drEvLocation["Latitude"];                               
            }

        }        
         
        // Динамические свойства   
       
        /// <summary>
        /// Возвращает Mobile
        /// </summary>
        public Int32 _IDMobile
        {
            get { return IDMobile; }
            set
            {
                // Sends the event ID and the proposed mobile ID to the scalar function
                // CheckEvLocationIDMobile. The field changes only when the result is above zero; a
                // rejected value is dropped without error.
                string pars = ID + ", " + value;
                    
                Int32 result = db.ExecuteProcedure("Select [dbo].[CheckEvLocationIDMobile](" + pars + ")");
                        
                if (result > 0)                
                    IDMobile = value;                            
                
            }
        }

        /// <summary>
        /// Ссылка на Mobile
        /// </summary>
        public Mobile _Parent_Mobile
        {
            // Builds the Mobile from IDMobile and db on first read and returns that same instance
            // afterwards.
            get { if (Parent_Mobile == null) Parent_Mobile = new Mobile(IDMobile, db); return Parent_Mobile; }
            set
            {

            }
        }       
        
        /// <summary>
        /// Долгота
        /// </summary>
        public float _Longitude
        {
            get { return Longitude; }
            set { Longitude = value; }
        }

        /// <summary>
        /// Широта
        /// </summary>
        public float _Latitude
        {
            get { return Latitude; }
            set { Latitude = value; }
        }
        
        /// <summary>
        /// Запись события в базу данных
        /// </summary> 
        public override Int32 WriteToDatabase()
        {
            Int32 outputValue=0;

            string storedProcName = "EvLocation";
            // A null Caption becomes empty and each quote is doubled inside N'...', so O'Neil is
            // sent as N'O''Neil'. The invariant culture keeps the decimal point, so 37.5 is not
            // written as 37,5 under a Russian locale. EventTime drops fractional seconds.
            string pars = "@ID = " + ID + ", " +
                "@IDClass = " + IDClass + ", " +
                "@Caption = N'" + (Caption ?? "").Replace("'", "''") + "', " +
                "@State = " + State + ", " +
                "@EventTime = '" + EventTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "', " +
                "@IDMobile = " + IDMobile + ", " +
                "@Longitude = " + Longitude.ToString(CultureInfo.InvariantCulture) + ", " +
                "@Latitude = " + Latitude.ToString(CultureInfo.InvariantCulture);
                

            // A zero ID selects InsertEvLocation; any other value selects UpdateEvLocation.
            if (base.ID == 0)
            {
                storedProcName = "Insert" + storedProcName;
            }
            else
            {
                storedProcName = "Update" + storedProcName;
            }

            // The batch stores the procedure's return code in @id and selects it. That number is
            // returned, but this method does not copy it into ID.
            outputValue = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["
                + storedProcName + "] " + pars + "; Select @id");

            return outputValue;
        }
    }
}
