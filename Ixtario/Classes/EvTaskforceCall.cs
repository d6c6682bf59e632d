/*
 * Represents a task force call event: the constructor loads one row of the qEvTaskforceCall view
 * into the inherited event and routing fields, from concentrator to object. WriteToDatabase sends
 * those same fields to InsertEvTaskforceCall or UpdateEvTaskforceCall and returns the procedure's
 * return code. The db handle kept by the constructor is what the save uses. An object from the
 * parameterless constructor needs db assigned first.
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
    public class EvTaskforceCall : EvDev
    {
        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvTaskforceCall()
        {

        }      

        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvTaskforceCall(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is concatenated into the query. No matching row leaves ID at 0 with all other
            // fields at their defaults, so a later save inserts.
            DataTable dtEvTaskforceCall = db.SelectTableQuery("Select * from [qEvTaskforceCall] where ID =" + id);
            // The last of several rows wins, NULL columns keep defaults, and a column whose type
            // differs from the cast throws InvalidCastException. Column IDConComm supplies
            // IDConCom.
            foreach (DataRow drEvTaskforceCall in dtEvTaskforceCall.Rows)
            {
                row = drEvTaskforceCall;
                //ID
                if (drEvTaskforceCall["ID"] != DBNull.Value)
                    ID = (Int32)drEvTaskforceCall["ID"];

                //IDClass
                if (drEvTaskforceCall["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvTaskforceCall["IDClass"];

                //Caption
                if (drEvTaskforceCall["Caption"] != DBNull.Value)
                    Caption = (String)drEvTaskforceCall["Caption"];

                //State
                if (drEvTaskforceCall["State"] != DBNull.Value)
                    State = (Byte)drEvTaskforceCall["State"];

                //EventTime
                if (drEvTaskforceCall["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvTaskforceCall["EventTime"];

                //IDConcentrator
                if (drEvTaskforceCall["IDConcentrator"] != DBNull.Value)
                    IDConcentrator = (Int32)drEvTaskforceCall["IDConcentrator"];

                //IDConCom
                if (drEvTaskforceCall["IDConComm"] != DBNull.Value)
                    IDConCom = (Int32)drEvTaskforceCall["IDConComm"];

                //IDConChannel
                if (drEvTaskforceCall["IDConChannel"] != DBNull.Value)
                    IDConChannel = (Int32)drEvTaskforceCall["IDConChannel"];

                //IDDevice
                if (drEvTaskforceCall["IDDevice"] != DBNull.Value)
                    IDDevice = (Int32)drEvTaskforceCall["IDDevice"];

                //IDCommunicator
                if (drEvTaskforceCall["IDCommunicator"] != DBNull.Value)
                    IDCommunicator = (Int32)drEvTaskforceCall["IDCommunicator"];

                //IDChannel
                if (drEvTaskforceCall["IDChannel"] != DBNull.Value)
                    IDChannel = (Int32)drEvTaskforceCall["IDChannel"];

                //IDObject
                if (drEvTaskforceCall["IDObject"] != DBNull.Value)
                    IDObject = (Int32)drEvTaskforceCall["IDObject"];
                
            }
        }

        /// <summary>
        /// Запись события в базу данных
        /// </summary> 
        public override Int32 WriteToDatabase()
        {
            Int32 outputValue = 0;

            string storedProcName = "EvTaskforceCall";
            // Caption is quoted as N'...' with null made empty and each quote doubled. EventTime
            // is formatted with the invariant culture to whole seconds, so 08:00:00.999 is sent as
            // 08:00:00.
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

            // ID 0 leads to InsertEvTaskforceCall; any other value leads to UpdateEvTaskforceCall.
            if (base.ID == 0)
            {
                storedProcName = "Insert" + storedProcName;
            }
            else
            {
                storedProcName = "Update" + storedProcName;
            }

            // The procedure's return code is selected through @id and returned. This method does
            // not assign it to ID.
            outputValue = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["
                + storedProcName + "] " + pars + "; Select @id");

            return outputValue;
        }
    }
}
