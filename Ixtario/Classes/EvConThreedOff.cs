/*
 * Holds one record of the qEvConThreedOff view with Event's base fields and EvCon's three ids, and
 * saves it through InsertEvConThreedOff or UpdateEvConThreedOff. The parameterless constructor
 * leaves db null, so such an object needs db assigned before WriteToDatabase.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvConThreedOff : EvCon
  {
    public EvConThreedOff()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvConThreedOff(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvConThreedOff] where ID =" + id);
      foreach (DataRow drow in table.Rows)
      {
        // row is what Event._Caption reads, so it must be set for that property to work.
        row = drow;
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
        if (row["State"] != DBNull.Value) State = (byte)row["State"];
        if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
        if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
        // The column is IDConComm, the field IDConCom.
        if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
        if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
      }

    }


    /// <summary>
    /// Store Events to Database if ID value is 0 create new, else update having 
    /// </summary>
    /// <returns></returns>
    public override int WriteToDatabase()
    {
      int result = 0;
      string func = "EvConThreedOff";
      // For example, ID 5, IDClass 2 and State 157 give @ID = 5, @IDClass = 2, ..., @State = 157,
      // and the Update procedure is picked below.
      string par = "@ID = " + ID +
                    ", @IDClass = " + IDClass +
                    ", @Caption = " + SqlString(Caption) +
                    ", @State = " + State +
                    ", @EventTime = " + SqlDate(EventTime) +
                    ", @IDConcentrator = " + IDConcentrator +
                    ", @IDConCom = " + IDConCom +
                    ", @IDConChannel = " + IDConChannel;

      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      // The batch's result is the procedure's return value held in @id.
      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
