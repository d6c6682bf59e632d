using System;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  /// <summary>
  /// This is an event from a device. It adds the device, communicator, channel and guarded object
  /// ids to the concentrator ids from EvCon.
  /// </summary>
  public class EvDev : EvCon
  {    
    public int IDDevice;
    public int IDCommunicator;
    /// <summary>
    /// This is separate from IDConChannel. It is the channel on the device side.
    /// </summary>
    public int IDChannel;
    public int IDObject;

    private Device Parent_Device = null;
    private CommObj Parent_CommObj = null;
    /// <summary>
    /// This field hides EvCon's private Parent_Channel. Each class caches its own channel.
    /// </summary>
    private Channel Parent_Channel = null;
    private Object Parent_Object = null;
  
    public EvDev()
    {
    }

    /// <summary>
    /// The implicit base call is the parameterless EvCon constructor, so only qEvDev is queried.
    /// This constructor must also read the four concentrator columns itself.
    /// </summary>
    public EvDev(int id, SqlServerDatabase connectdb)
     
    {
      db = connectdb;
      DataTable table = db.SelectTableQuery("Select * from [qEvDev] where ID =" + id);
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
        // If no row matches, all twelve ids stay 0 and row stays null, so the underscore-prefixed
        // getters cannot be used.
        if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
      }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDDevice
    {
      // Reads the loaded row and throws if no row exists or the column is DBNull. The IDDevice
      // field does not have either limit.
      get { return IDDevice;
      }
      set {
        string fpar = ID + ", " + value ;
        // The field changes only on a positive result from the check function, and the row keeps
        // its loaded value.
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDDevice]" + "(" + fpar + ")");
        if (rvalue > 0) IDDevice = value;
      }
    }

    public Device _Parent_Device
    {
      get 
      {
        // Loaded on first access and cached. Later changes to IDDevice do not reload it, and
        // assignments to the property are ignored.
        if (Parent_Device == null) Parent_Device = new Device(IDDevice, db);
        return Parent_Device ; }
      set { }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDCommunicator
    {
      get { return IDCommunicator;
      }
      set {
        string fpar = ID + ", " + value ;        
        // The check function receives the current event ID and the proposed communicator id. A
        // result of zero or less leaves the field unchanged.
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDCommunicator]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDCommunicator = value ;
      }
    }

    public CommObj _Parent_CommObj
    {
      get 
      {
        // The communicator is built as a CommObj from IDCommunicator and cached after the first
        // read.
        if (Parent_CommObj == null) Parent_CommObj = new CommObj(IDCommunicator, db);
        return Parent_CommObj ; }
      set { }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDChannel
    {
      get { return IDChannel;
      }
      set {
        string fpar = ID + ", " + value ;        
        // The field changes only if the check function returns a positive number.
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDChannel]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDChannel = value ;
      }
    }

    /// <summary>
    /// This hides EvCon._Parent_Channel. Through an EvDev reference it uses IDChannel, while
    /// through an EvCon reference the concentrator channel is still used.
    /// </summary>
    public Channel _Parent_Channel
    {
      get 
      {
        if (Parent_Channel == null) Parent_Channel = new Channel(IDChannel, db);
        return Parent_Channel ; }
      set { }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _IDObject
    {
      get { return IDObject;
      }
      set {
        string fpar = ID + ", " + value ;        
        // A positive result from the check function is required before the field changes. The row
        // is not touched.
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDObject]" + "(" + fpar + ")") ;
        if (rvalue > 0) IDObject = value ;
      }
    }

    public Object _Parent_Object
    {
      get 
      {
        // Object here is the Ixtario guarded object class inside this namespace, not
        // System.Object. It is loaded once from IDObject.
        if (Parent_Object == null) Parent_Object = new Object(IDObject, db);
        return Parent_Object ; }
      set { }
    }
  }
}
