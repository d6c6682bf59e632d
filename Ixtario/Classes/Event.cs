using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
  /// <summary>
  /// Represent Event
  /// </summary>
  public class Event
  {
    /// <summary>
    /// Zero means the event has not been stored yet; WriteToDatabase in the derived classes then
    /// calls the Insert procedure instead of Update.
    /// </summary>
    public int ID;
    public int IDClass;
    public string Caption;
    public byte State;
    public DateTime EventTime;
    public SqlServerDatabase db = null;
    /// <summary>
    /// This is the row last read from the view. The underscore-prefixed getters read from it, not
    /// from the fields, so it stays null when nothing was loaded.
    /// </summary>
    public DataRow row = null;
    /// <summary>
    /// Store State 
    /// </summary>
    public enum State_Enum
    {
      /// <summary>
      /// All three values fit in a byte, so they can be stored in the byte State field by casting.
      /// </summary>
      New = 157,
      Processing = 158,
      Closed = 159
    }
    /// <summary>
    /// Default value 
    /// </summary>
    public Event()
    {
    }
    /// <summary>
    /// Constructor wich selected object from Database by ID value
    /// </summary>
    /// <param name="id">ID value</param>
    /// <param name="connectdb"></param>
    public Event(int id, SqlServerDatabase connectdb)
    {
      db = connectdb;
      // If the view returns no row, every field keeps its default and row stays null. If it
      // returns several, the last one wins.
      DataTable table = db.SelectTableQuery("Select * from [qEvent] where ID =" + id);
      foreach (DataRow drow in table.Rows)
      {
        row = drow;
        if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
        if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
        if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
        if (row["State"] != DBNull.Value) State = (byte)row["State"];
        if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
      }
    }

    /// <summary>
    /// Set and get value ID from bd and check value base update function 
    /// </summary>
    public int _ID
    {
      // Reads the loaded row, so this getter needs a successful load. It does not reflect later
      // changes to the ID field.
      get { return ID; }
      set
      {
        string fpar = ID + ", " + value;
        // The check function gets the current ID and the proposed value. The field changes only
        // when it returns a positive number, and row is never updated.
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEventID]" + "(" + fpar + ")");
        if (rvalue > 0)
          ID = value;
      }
    }
    /// <summary>
    /// Set and get value IDClass from bd and check value base update function 
    /// </summary>
    public int _IDClass
    {
      get { return IDClass; }
      set
      {
        string fpar = ID + ", " + value;
        int rvalue = db.ExecuteProcedure("Select [dbo].[CheckEventIDClass]" + "(" + fpar + ")");
        if (rvalue > 0)
          IDClass = value;
      }
    }
    /// <summary>
    /// Get value Caption from bd 
    /// </summary>
    public string _Caption
    {
      get { return (string)row["Caption"]; }
    }
    /// <summary>
    /// Get value State from bd and set local value 
    /// </summary>
    public byte _State
    {
      get { return State; }
      // Only the field changes. The getter still returns the value from the loaded row until the
      // event is reloaded.
      set { State = value; }
    }
    /// <summary>
    /// Get value EventTime from bd and set local value 
    /// </summary>
    public DateTime _EventTime
    {
      get { return EventTime; }
      set { EventTime = value; }
    }

    /// <summary>
    /// Default procedure for store Events to Database, in this case return -1
    /// </summary>
    /// <returns></returns>
    public virtual int WriteToDatabase()
    {
      // The base class has no procedure of its own, so -1 tells the caller that nothing was
      // written.
      return -1;
    }

    /// <summary>
    /// Quote string value for use as procedure parameter
    /// </summary>
    protected static string SqlString(string value)
    {
      // A null caption becomes SQL NULL, not an empty string.
      if (value == null) return "NULL";
      // Doubling single quotes keeps the literal closed. For example, O'Brien becomes N'O''Brien'.
      // The N prefix keeps non-ASCII characters intact.
      return "N'" + value.Replace("'", "''") + "'";
    }

    /// <summary>
    /// Quote date value for use as procedure parameter
    /// </summary>
    protected static string SqlDate(DateTime value)
    {
      // Invariant culture and the ISO-like pattern make the literal independent of the machine's
      // regional settings, and keep milliseconds.
      return "'" + value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
    }

  }
}
