/*
 * Represents a task force control event: the constructor copies one row of the qEvTaskforceControl
 * view into the inherited event fields and routing IDs from concentrator to object.
 * WriteToDatabase passes the same values to InsertEvTaskforceControl or UpdateEvTaskforceControl
 * and returns the procedure's return code. Saving relies on the db handle the loading constructor
 * stores. An instance from the parameterless constructor must have db set before WriteToDatabase
 * is called.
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
    public class EvTaskforceControl : EvDev
    {
        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvTaskforceControl()
        {

        }  

        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvTaskforceControl(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is placed directly into the query text. When nothing matches, every field
            // stays at its default and ID 0 later routes the save to the insert procedure.
            DataTable dtEvTaskforceControl = db.SelectTableQuery("Select * from [qEvTaskforceControl] where ID =" + id);
            // When several rows match, the final row's values remain. A NULL column is skipped,
            // and a type mismatch in any cast throws InvalidCastException. The IDConComm column
            // fills IDConCom.
            foreach (DataRow drEvTaskforceControl in dtEvTaskforceControl.Rows)
            {
                row = drEvTaskforceControl;
                //ID
                if (drEvTaskforceControl["ID"] != DBNull.Value)
                    ID = (Int32)drEvTaskforceControl["ID"];

                //IDClass
                if (drEvTaskforceControl["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvTaskforceControl["IDClass"];

                //Caption
                if (drEvTaskforceControl["Caption"] != DBNull.Value)
                    Caption = (String)drEvTaskforceControl["Caption"];

                //State
                if (drEvTaskforceControl["State"] != DBNull.Value)
                    State = (Byte)drEvTaskforceControl["State"];

                //EventTime
                if (drEvTaskforceControl["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvTaskforceControl["EventTime"];

                //IDConcentrator
                if (drEvTaskforceControl["IDConcentrator"] != DBNull.Value)
                    IDConcentrator = (Int32)drEvTaskforceControl["IDConcentrator"];

                //IDConCom
                if (drEvTaskforceControl["IDConComm"] != DBNull.Value)
                    IDConCom = (Int32)drEvTaskforceControl["IDConComm"];

                //IDConChannel
                if (drEvTaskforceControl["IDConChannel"] != DBNull.Value)
                    IDConChannel = (Int32)drEvTaskforceControl["IDConChannel"];

                //IDDevice
                if (drEvTaskforceControl["IDDevice"] != DBNull.Value)
                    IDDevice = (Int32)drEvTaskforceControl["IDDevice"];

                //IDCommunicator
                if (drEvTaskforceControl["IDCommunicator"] != DBNull.Value)
                    IDCommunicator = (Int32)drEvTaskforceControl["IDCommunicator"];

                //IDChannel
                if (drEvTaskforceControl["IDChannel"] != DBNull.Value)
                    IDChannel = (Int32)drEvTaskforceControl["IDChannel"];

                //IDObject
                if (drEvTaskforceControl["IDObject"] != DBNull.Value)
                    IDObject = (Int32)drEvTaskforceControl["IDObject"];
                
            }
        }

        /// <summary>
        /// Запись события в базу данных
        /// </summary> 
        public override Int32 WriteToDatabase()
        {
            Int32 outputValue = 0;

            string storedProcName = "EvTaskforceControl";
            // Caption becomes N'...' with null as empty text and every quote doubled, so a'b is
            // sent as N'a''b'. EventTime uses a fixed invariant pattern with seconds as the
            // smallest unit.
            string pars = "@ID = " + ID + ", " +
                "@IDClass = " + IDClass + ", " +
                "@Caption = N'" + (Caption ?? "").Replace("'", "''") + "', " +
                "@State = " + State + ", " +
                "@EventTime = '" + EventTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "', " +
                "@IDConcentrator = " + IDConcentrator + ", " +
                "@IDConCom = " + IDConCom + ", " +
                "@IDConChannel = " + IDConChannel + ", " +
                "@IDDevice = " + IDDevice + ", " +
                "@IDCommunicator = " + IDCommunicator + ", " +
                "@IDChannel = " + IDChannel + ", " +
                "@IDObject = " + IDObject;

            // A zero ID means insert; a nonzero ID means update.
            if (base.ID == 0)
            {
                storedProcName = "Insert" + storedProcName;
            }
            else
            {
                storedProcName = "Update" + storedProcName;
            }

            // @id receives the procedure's return code, and selecting it lets ExecuteProcedure
            // hand it back as the result. ID is left as it was.
            outputValue = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["
                + storedProcName + "] " + pars + "; Select @id");

            return outputValue;
        }
    }
}
