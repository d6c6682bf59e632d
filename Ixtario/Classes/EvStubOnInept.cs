/*
 * Represents a stub-on-inept event with the same field set as a routed stub event: identity,
 * caption, state and time, then concentrator, device, communicator, channel, object, part and line
 * IDs. The constructor fills these from the qEvStubOnInept view using the db handle it keeps.
 * WriteToDatabase builds a named-parameter list from them and runs InsertEvStubOnInept or
 * UpdateEvStubOnInept. An instance from the parameterless constructor needs db set before it can
 * be saved.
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
    public class EvStubOnInept : EvStub
    {
        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvStubOnInept()
        {

        }

        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvStubOnInept(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id goes straight into the query text. An empty result leaves every field at its
            // default, including ID 0, which makes a later save an insert.
            DataTable dtEvStubOnInept = db.SelectTableQuery("Select * from [qEvStubOnInept] where ID =" + id);
            // If several rows are returned, the last row's values remain. A NULL column skips its
            // assignment. Each cast unboxes, so a column of another type throws
            // InvalidCastException. Column IDConComm feeds the field and parameter named IDConCom.
            foreach (DataRow drEvStubOnInept in dtEvStubOnInept.Rows)
            {
                row = drEvStubOnInept;
                //ID
                if (drEvStubOnInept["ID"] != DBNull.Value)
                    ID = (Int32)drEvStubOnInept["ID"];

                //IDClass
                if (drEvStubOnInept["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvStubOnInept["IDClass"];

                //Caption
                if (drEvStubOnInept["Caption"] != DBNull.Value)
                    Caption = (String)drEvStubOnInept["Caption"];

                //State
                if (drEvStubOnInept["State"] != DBNull.Value)
                    State = (Byte)drEvStubOnInept["State"];

                //EventTime
                if (drEvStubOnInept["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvStubOnInept["EventTime"];

                //IDConcentrator
                if (drEvStubOnInept["IDConcentrator"] != DBNull.Value)
                    IDConcentrator = (Int32)drEvStubOnInept["IDConcentrator"];

                //IDConCom
                if (drEvStubOnInept["IDConComm"] != DBNull.Value)
                    IDConCom = (Int32)drEvStubOnInept["IDConComm"];

                //IDConChannel
                if (drEvStubOnInept["IDConChannel"] != DBNull.Value)
                    IDConChannel = (Int32)drEvStubOnInept["IDConChannel"];

                //IDDevice
                if (drEvStubOnInept["IDDevice"] != DBNull.Value)
                    IDDevice = (Int32)drEvStubOnInept["IDDevice"];

                //IDCommunicator
                if (drEvStubOnInept["IDCommunicator"] != DBNull.Value)
                    IDCommunicator = (Int32)drEvStubOnInept["IDCommunicator"];

                //IDChannel
                if (drEvStubOnInept["IDChannel"] != DBNull.Value)
                    IDChannel = (Int32)drEvStubOnInept["IDChannel"];

                //IDObject
                if (drEvStubOnInept["IDObject"] != DBNull.Value)
                    IDObject = (Int32)drEvStubOnInept["IDObject"];

                //IDPart
                if (drEvStubOnInept["IDPart"] != DBNull.Value)
                    IDPart = (Int32)drEvStubOnInept["IDPart"];

                //IDLine
                if (drEvStubOnInept["IDLine"] != DBNull.Value)
                    IDLine = (Int32)drEvStubOnInept["IDLine"];

            }
        }

        /// <summary>
        /// Запись события в базу данных
        /// </summary> 
        public override Int32 WriteToDatabase()
        {
            Int32 outputValue = 0;

            string storedProcName = "EvStubOnInept";
            // A null Caption is written as N'', and each quote is doubled, so it's becomes it''s.
            // EventTime follows the invariant yyyy-MM-ddTHH:mm:ss pattern, dropping fractions of a
            // second.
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
                "@IDObject = " + IDObject + ", " +
                "@IDPart = " + IDPart + ", " +
                "@IDLine = " + IDLine;

            // The zero check on ID picks the insert procedure; a nonzero ID picks the update
            // procedure.
            if (base.ID == 0)
            {
                storedProcName = "Insert" + storedProcName;
            }
            else
            {
                storedProcName = "Update" + storedProcName;
            }

            // The batch returns the procedure's return code through @id, and that value is what
            // the method returns. ID itself is not updated here.
            outputValue = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["
                + storedProcName + "] " + pars + "; Select @id");

            return outputValue;
        }
    }
}
