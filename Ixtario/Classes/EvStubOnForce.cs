/*
 * Represents a stub-on-force event: the constructor copies one row of the qEvStubOnForce view into
 * the inherited event and routing fields, from concentrator through line. WriteToDatabase sends
 * the same fields to InsertEvStubOnForce or UpdateEvStubOnForce and returns the procedure's return
 * code. WriteToDatabase uses the db handle kept by the loading constructor. An object made with
 * the parameterless constructor therefore needs db assigned before saving.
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
    public class EvStubOnForce : EvStub
    {
        /// <summary>
        /// Конструктор
        /// </summary> 
        public EvStubOnForce()
        {

        }               

        /// <summary>
        /// Конструктор
        /// </summary>   
        public EvStubOnForce(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // The id is concatenated into the query text. When no row matches, all fields keep
            // their defaults, ID stays 0, and WriteToDatabase will take the insert branch.
            DataTable dtEvStubOnForce = db.SelectTableQuery("Select * from [qEvStubOnForce] where ID =" + id);
            // With several rows the last one wins. NULL columns leave fields at their defaults,
            // and the direct unboxing casts throw InvalidCastException on a column type mismatch.
            // The source column is named IDConComm, while the field and the procedure parameter
            // are IDConCom.
            foreach (DataRow drEvStubOnForce in dtEvStubOnForce.Rows)
            {
                row = drEvStubOnForce;
                //ID
                if (drEvStubOnForce["ID"] != DBNull.Value)
                    ID = (Int32)drEvStubOnForce["ID"];

                //IDClass
                if (drEvStubOnForce["IDClass"] != DBNull.Value)
                    IDClass = (Int32)drEvStubOnForce["IDClass"];

                //Caption
                if (drEvStubOnForce["Caption"] != DBNull.Value)
                    Caption = (String)drEvStubOnForce["Caption"];

                //State
                if (drEvStubOnForce["State"] != DBNull.Value)
                    State = (Byte)drEvStubOnForce["State"];

                //EventTime
                if (drEvStubOnForce["EventTime"] != DBNull.Value)
                    EventTime = (DateTime)drEvStubOnForce["EventTime"];

                //IDConcentrator
                if (drEvStubOnForce["IDConcentrator"] != DBNull.Value)
                    IDConcentrator = (Int32)drEvStubOnForce["IDConcentrator"];

                //IDConCom
                if (drEvStubOnForce["IDConComm"] != DBNull.Value)
                    IDConCom = (Int32)drEvStubOnForce["IDConComm"];

                //IDConChannel
                if (drEvStubOnForce["IDConChannel"] != DBNull.Value)
                    IDConChannel = (Int32)drEvStubOnForce["IDConChannel"];

                //IDDevice
                if (drEvStubOnForce["IDDevice"] != DBNull.Value)
                    IDDevice = (Int32)drEvStubOnForce["IDDevice"];

                //IDCommunicator
                if (drEvStubOnForce["IDCommunicator"] != DBNull.Value)
                    IDCommunicator = (Int32)drEvStubOnForce["IDCommunicator"];

                //IDChannel
                if (drEvStubOnForce["IDChannel"] != DBNull.Value)
                    IDChannel = (Int32)drEvStubOnForce["IDChannel"];

                //IDObject
                if (drEvStubOnForce["IDObject"] != DBNull.Value)
                    IDObject = (Int32)drEvStubOnForce["IDObject"];

                //IDPart
                if (drEvStubOnForce["IDPart"] != DBNull.Value)
                    IDPart = (Int32)drEvStubOnForce["IDPart"];

                //IDLine
                if (drEvStubOnForce["IDLine"] != DBNull.Value)
                    IDLine = (Int32)drEvStubOnForce["IDLine"];

            }
        }

        /// <summary>
        /// Запись события в базу данных
        /// </summary> 
        public override Int32 WriteToDatabase()
        {
            Int32 outputValue = 0;

            string storedProcName = "EvStubOnForce";
            // Caption is sent as an N'...' literal, with null turned into an empty string and each
            // quote doubled. EventTime uses a fixed invariant pattern to whole seconds, so
            // 14:05:09.750 is sent as 14:05:09.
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

            // ID 0 selects InsertEvStubOnForce; any other ID selects UpdateEvStubOnForce.
            if (base.ID == 0)
            {
                storedProcName = "Insert" + storedProcName;
            }
            else
            {
                storedProcName = "Update" + storedProcName;
            }

            // The procedure's return code is captured in @id and selected, and ExecuteProcedure's
            // value is returned. ID on this object is left unchanged.
            outputValue = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["
                + storedProcName + "] " + pars + "; Select @id");

            return outputValue;
        }
    }
}
