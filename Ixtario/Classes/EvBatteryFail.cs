/*
 * Reads one event row of the qEvBatteryFail view into the twelve fields inherited through EvDev
 * and EvCon from Event, and writes those fields back through InsertEvBatteryFail or
 * UpdateEvBatteryFail, chosen by whether ID is still 0. Objects made with the parameterless
 * constructor have db null, and WriteToDatabase then throws NullReferenceException until db is
 * assigned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvBatteryFail : EvDev
  {
    public EvBatteryFail()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvBatteryFail(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvBatteryFail] where ID =" + id);
      // Every returned row overwrites the fields in turn, so the last one wins; with no row the
      // fields keep their defaults, ID stays 0 and row stays null.
      foreach (DataRow drow in table.Rows)
      {
        row = drow;
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
        if (row["State"] != DBNull.Value) State = (byte)row["State"];
        if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
        if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
        if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
        if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
        if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
        if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)row["IDCommunicator"];
        if (row["IDChannel"] != DBNull.Value) IDChannel = (int)row["IDChannel"];
        if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
      }

    }


    /// <summary>
    /// Store Events to Database if ID value is 0 create new, else update having 
    /// </summary>
    /// <returns></returns>
    public override int WriteToDatabase()
    {
      int result = 0;
      string func = "EvBatteryFail";
      // Caption passes through SqlString, so null becomes NULL and Box 'A' becomes N'Box ''A''',
      // while EventTime becomes an invariant-culture yyyy-MM-ddTHH:mm:ss.fff literal.
      string par = "@ID = " + ID +
                    ", @IDClass = " + IDClass +
                    ", @Caption = " + SqlString(Caption) +
                    ", @State = " + State +
                    ", @EventTime = " + SqlDate(EventTime) +
                    ", @IDConcentrator = " + IDConcentrator +
                    ", @IDConCom = " + IDConCom +
                    ", @IDConChannel = " + IDConChannel +
                    ", @IDDevice = " + IDDevice +
                    ", @IDCommunicator = " + IDCommunicator +
                    ", @IDChannel = " + IDChannel +
                    ", @IDObject = " + IDObject;

      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      // The batch keeps the procedure's return value in @id and selects it; that result is
      // returned but not stored into ID.
      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
