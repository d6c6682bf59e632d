/*
 * Round-trips one record of the qEvConCommOn view: the id constructor copies its eight Event and
 * EvCon columns into fields, and WriteToDatabase sends those fields to InsertEvConCommOn or
 * UpdateEvConCommOn. Only the fields matter for saving; row is kept for Event._Caption.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvConCommOn : EvCon
  {
    public EvConCommOn()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvConCommOn(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvConCommOn] where ID =" + id);
      foreach (DataRow drow in table.Rows)
      {
        row = drow;
        // A DBNull column is skipped, so the field keeps its zero default instead of throwing on
        // the cast.
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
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
      string func = "EvConCommOn";
      // SqlDate writes EventTime with milliseconds in the invariant culture, so the literal does
      // not depend on the machine's date settings.
      string par = "@ID = " + ID +
                    ", @IDClass = " + IDClass +
                    ", @Caption = " + SqlString(Caption) +
                    ", @State = " + State +
                    ", @EventTime = " + SqlDate(EventTime) +
                    ", @IDConcentrator = " + IDConcentrator +
                    ", @IDConCom = " + IDConCom +
                    ", @IDConChannel = " + IDConChannel;

      // Insert is chosen only for ID 0; the returned value is not copied into ID, so calling again
      // on the same unsaved object inserts again.
      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
