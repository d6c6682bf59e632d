/*
 * Follows the same loading and saving pattern as the other EvDev event types, bound to the
 * qEvBatteryOff view and the InsertEvBatteryOff and UpdateEvBatteryOff procedures. The id
 * constructor fills all twelve inherited fields; WriteToDatabase sends them back as named
 * parameters and returns the value the batch selects.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvBatteryOff : EvDev
  {
    public EvBatteryOff()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvBatteryOff(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvBatteryOff] where ID =" + id);
      foreach (DataRow drow in table.Rows)
      {
        // row is kept because Event._Caption reads the caption from it instead of the field, so
        // that property throws NullReferenceException when no row was found.
        row = drow;
        // A null column is skipped and the field keeps its default; a non-null value must be boxed
        // as exactly the cast type, or the unboxing cast throws InvalidCastException.
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
        if (row["State"] != DBNull.Value) State = (byte)row["State"];
        if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
        if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
        // The view column IDConComm feeds the field IDConCom, which is also the procedure
        // parameter name.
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
      string func = "EvBatteryOff";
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

      // ID 0 means not yet stored, giving InsertEvBatteryOff; any other ID, negative included,
      // gives UpdateEvBatteryOff.
      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
