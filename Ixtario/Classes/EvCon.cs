/*
 * Adds IDConcentrator, IDConCom and IDConChannel to Event and loads them with the base fields from
 * the qEvCon view. Each id is reachable as a plain field, which loaders write directly, and as an
 * underscore property whose setter accepts a value only when a database check function returns
 * more than 0. The _Parent_ properties build the related object from the current id on first read
 * and then return that same cached instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  /// <summary>
  /// Does not override WriteToDatabase, so saving a plain EvCon returns Event's -1.
  /// </summary>
  public class EvCon : Event
  {
    public int IDConcentrator;
    public int IDConCom;
    public int IDConChannel;
    
    private Concentrator Parent_Concentrator = null;
    private CommCon Parent_CommCon = null;
    private Channel Parent_Channel = null;
    
    public EvCon()
    {
    }

    public EvCon(int id, SqlServerDatabase connectdb)
      
    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvCon] where ID =" + id );
      foreach (DataRow drow in table.Rows) {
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
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int  _IDConcentrator
    {
      get { return IDConcentrator;
      }
      set {
        // ID is sent before the proposed value, e.g. ID 12 and value 7 run Select
        // [dbo].[CheckEvConIDConcentrator](12, 7); a result of 0 or less leaves the field as it
        // was without any error.
        string fpar = ID + ", " + value ;        
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConcentrator]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDConcentrator = value ;
      }
    }

    public Concentrator _Parent_Concentrator
    {
      get 
      {
        // The cache is not reset when IDConcentrator changes, so this keeps returning the object
        // built for the id seen on first read.
        if (Parent_Concentrator == null) Parent_Concentrator = new Concentrator(IDConcentrator, db);
        return Parent_Concentrator ; }
      set { }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDConCom
    {
      get { return IDConCom;
      }
      set {
        string fpar = ID + ", " + value ;        
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConCom]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDConCom = value ;
      }
    }

    public CommCon _Parent_CommCon
    {
      get 
      {
        if (Parent_CommCon == null) Parent_CommCon = new CommCon(IDConCom, db);
        return Parent_CommCon ; }
      set { }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDConChannel
    {
      get { return IDConChannel;
      }
      set {
        string fpar = ID + ", " + value ;        
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConChannel]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDConChannel = value ;
      }
    }

    /// <summary>
    /// EvDev declares its own _Parent_Channel built from IDChannel, hiding this one on EvDev
    /// references.
    /// </summary>
    public Channel _Parent_Channel
    {
      get 
      {
        if (Parent_Channel == null) Parent_Channel = new Channel(IDConChannel, db);
        return Parent_Channel ; }
      set { }
    }
  }
}
