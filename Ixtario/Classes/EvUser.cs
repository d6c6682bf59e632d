/*
 * Represents a user event that carries only the base event fields. The constructor keeps the given
 * database handle in db and fills ID, IDClass, Caption, State and EventTime from the matching
 * qEvUser row.
 */
using Ixtario.DataBase;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ixtario.Classes
{    
    public class EvUser : Event
    {
        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvUser()
        {

        }      
      
        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvUser(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // A missing row leaves all five fields at their defaults. With several rows the last
            // one wins, and a NULL column keeps that field's default.
            DataTable dtEvUser = db.SelectTableQuery("Select * from [qEvUser] where ID =" + id);
            foreach (DataRow drEvUser in dtEvUser.Rows)
            {
                row = drEvUser;                
                //ID
                if (drEvUser["ID"] != DBNull.Value)
                    ID = (Int32)drEvUser["ID"];

                //IDClass
                if (drEvUser["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvUser["IDClass"];

                //Caption
                if (drEvUser["Caption"] != DBNull.Value)
                    Caption = (String)drEvUser["Caption"];

                //State
                if (drEvUser["State"] != DBNull.Value)
                    State = (Byte)drEvUser["State"];

                //EventTime
                if (drEvUser["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvUser["EventTime"];                                      
            }

        }
    }
}
