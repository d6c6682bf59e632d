/*
 * Reads one record of the qEvChannelFault view and writes it back through InsertEvChannelFault or
 * UpdateEvChannelFault. It derives from EvCon rather than EvDev, so only the eight Event and EvCon
 * fields are loaded and sent; IDDevice, IDCommunicator, IDChannel and IDObject take no part.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  public class EvChannelFault : EvCon
  {
    public EvChannelFault()
    {
    }

    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public EvChannelFault(int id, SqlServerDatabase connectdb)

    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvChannelFault] where ID =" + id);
      // With no matching row every field stays at its default and row stays null; with several,
      // the last row's values win.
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
      }

    }

    
    /// <summary>
    /// Store Events to Database if ID value is 0 create new, else update having 
    /// </summary>
    /// <returns></returns>
    public override int WriteToDatabase()
    {
      int result = 0;
      string func = "EvChannelFault";
      // Eight named parameters, matching the eight loaded fields, are sent; a null Caption becomes
      // the SQL literal NULL.
      string par = "@ID = " + ID +
                    ", @IDClass = " + IDClass +
                    ", @Caption = " + SqlString(Caption) +
                    ", @State = " + State +
                    ", @EventTime = " + SqlDate(EventTime) +
                    ", @IDConcentrator = " + IDConcentrator +
                    ", @IDConCom = " + IDConCom +
                    ", @IDConChannel = " + IDConChannel;

      if (ID == 0) { func = "Insert" + func; } else { func = "Update" + func; }

      // The returned value is the procedure's return code carried through @id; ID is not updated.
      result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + func + "] " + par + "; Select @id");
      return result;
    }
  }
}
