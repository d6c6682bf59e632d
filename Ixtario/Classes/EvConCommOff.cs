/*
 * Loads one record of the qEvConCommOff view into the eight fields of EvCon and Event and saves
 * them through InsertEvConCommOff or UpdateEvConCommOff. The caller builds or loads the object,
 * adjusts the public fields, then calls WriteToDatabase, which reads only those fields and the
 * inherited db.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvConCommOff : EvCon
  {
    public EvConCommOff()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvConCommOff(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvConCommOff] where ID =" + id);
      // Rows are copied in order, so only the last one is kept; an empty result leaves ID at 0, so
      // a later save inserts a new record.
      foreach (DataRow drow in table.Rows)
      {
        row = drow;
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
        // State must come back boxed as byte, otherwise the unboxing cast throws.
        if (row["State"] != DBNull.Value) State = (byte)row["State"];
        if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
        if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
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
      string func = "EvConCommOff";
      string par = "@ID = " + ID +
                    ", @IDClass = " + IDClass +
                    ", @Caption = " + SqlString(Caption) +
                    ", @State = " + State +
                    ", @EventTime = " + SqlDate(EventTime) +
                    ", @IDConcentrator = " + IDConcentrator +
                    ", @IDConCom = " + IDConCom +
                    ", @IDConChannel = " + IDConChannel;

      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      // For a new object the batch text is Declare @id int; Execute @id =
      // [dbo].[InsertEvConCommOff] @ID = 0, ... ; Select @id.
      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
