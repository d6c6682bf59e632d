/*
 * Object holds one monitored item and stores it in an Access database through AccessDatabase.
 * WriteObject finds or inserts the item's [Object] row and rewrites its fields. It then stores
 * Data and Html with a parameterised update and adds any Command rows not yet stored. WriteEvent
 * appends a row to [Event] instead, and WriteLink joins an item already written to its parent in
 * [Link]. The lookups read IDServer and IDObject from the instance fields, so WriteObject has to
 * run before WriteLink, and most database errors are printed to the console rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Ixtario.DataBase;

namespace Ixtario.Monitoring
{
    [Serializable]
    public class Object
    {
        public int          IDObject = 0;
        public int          IDInstance = 0;
        public int          IDServer = 0;
        public int          IDClass = 0;
        public int          IDCategory = 0;
        public int          Status = 0;
        public string       Caption = "";
        /// <summary>
        /// Written into SQL text through string concatenation, so it takes the current culture's
        /// default date format inside quotes.
        /// </summary>
        public DateTime     StatusTime;
        public string       Html;
        public byte[]       Data = null;
        /// <summary>
        /// Starts empty in the constructor; WriteObject stores each entry against this item's
        /// IDObject.
        /// </summary>
        public List<Command>    Commands;

        public Object(int _idinstance, int _idclass, string _caption, DateTime _statustime, int _status = 0, string _html = "", byte[] _data = null)
        {
            IDInstance = _idinstance;
            IDClass = _idclass;
            Caption = _caption;
            Status = _status;
            StatusTime = _statustime;
            Html = _html;
            Data = _data;
            Commands = new List<Command>();
        }

        [Serializable]
        public class Command
        {
            public int IDCommand = 0;
            public string CommandName = "";
            public Command(int _id, string _commandname)
            {
                IDCommand = _id;
                CommandName = _commandname;
            }
        }
        public void WriteObject(AccessDatabase ldb, int idserver)
        {            
            // IDServer must be set first, because GetCategoryID and GetObjectID read the field
            // rather than taking the server as an argument.
            IDServer = idserver;
            IDCategory = GetCategoryID(ldb, IDClass);
            // This lookup matches server, instance and class; the code treats -1 as no matching
            // row.
            IDObject = GetObjectID(ldb, IDInstance, IDClass);


            if (IDObject == -1)
            {
                try
                {
                    // The second search leaves out the class, so a row for the same instance
                    // stored under another class is reused, and the update below then gives it the
                    // current class.
                    using (DataTable dt = ldb.SelectTableQuery("SELECT IDObject FROM [Object] WHERE " + "IDServer=" + idserver + " AND IDInstance=" + IDInstance + ";"))
                    {
                        if (dt.Rows.Count == 0)
                        {
                            // Caption is escaped for quotes; the value assigned to IDObject is the
                            // result of the insert call for column IDObject.
                            IDObject = ldb.ExecuteInsertCommand("Insert into [Object] (IDServer, IDInstance, IDClass, IDCategory, Status, StatusTime, Caption) " + " values(" + idserver + "," + IDInstance + "," + IDClass + "," + IDCategory + "," + Status + ",'" + StatusTime + "','" + EscapeSql(Caption) + "')", "[Object]", "IDObject");
                        }
                        else
                            IDObject = Convert.ToInt32(dt.Rows[0]["IDObject"]);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в WriteObject:" + ex.Message);
                }
            }
            // найденная строка (и по второму поиску) получает класс, категорию, статус и подпись
            if (IDObject != -1)
            {
                try
                {
                    ldb.ExecuteUpdateCommand("Update [Object] set IDServer=" + idserver + ", IDInstance=" + IDInstance + ", IDClass=" + IDClass + ", IDCategory=" + IDCategory + ", Status=" + Status + ", StatusTime='" + StatusTime + "', Caption='" + EscapeSql(Caption) + "' where IDObject=" + IDObject);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в WriteObject:" + ex.Message);
                }
            }


            // This update runs after both branches above, using whatever IDObject they left.
            OleDbCommand com_upd = ldb.DBConnection.CreateCommand();
            com_upd.CommandText = "Update [Object] set Data = @Data, Html = @Html where IDObject=" + IDObject;
            OleDbParameter param1 = new OleDbParameter();
            // A null byte array is replaced by DBNull.Value so that the column is set to NULL.
            param1.Value = (object)Data ?? DBNull.Value;
            param1.ParameterName = "@Data";
            // OleDb binds parameters by position, so @Data must be added before @Html to match
            // their order in the command text.
            com_upd.Parameters.Add(param1);
            OleDbParameter param2 = new OleDbParameter();
            param2.Value = Html;
            param2.ParameterName = "@Html";
            com_upd.Parameters.Add(param2);

            try
            {
                com_upd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в WriteObject:" + ex.Message);
            }

            
            // Commands already stored for this item are skipped, so a repeated call does not
            // add the same commands once more.
            foreach (Command x in Commands)
            {
                try
                {
                    // Values are bound as parameters here, so a command already stored for this
                    // IDObject and IDCommand yields a row and is not inserted again.
                    using (DataTable dc = ldb.SelectTableQuery("SELECT IDCommand FROM Command WHERE IDObject=@IDObject AND IDCommand=@IDCommand;", new OleDbParameter("@IDObject", IDObject), new OleDbParameter("@IDCommand", x.IDCommand)))
                    {
                        if (dc.Rows.Count == 0)
                            ldb.ExecuteInsertCommand("Insert into Command(IDObject, IDCommand, CommandName) " + " values(" + IDObject + "," + x.IDCommand + ",'" + EscapeSql(x.CommandName) + "')", "[Command]", "IDCommand");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в WriteObject:" + ex.Message);
                }
            }
        }

        
        public int WriteEvent(AccessDatabase ldb, int idserver)
        {            
            IDServer = idserver;
            IDCategory = GetCategoryID(ldb, IDClass);
            // This value is overwritten by the insert below, so after the call IDObject holds the
            // new event's key, not the object's.
            IDObject = GetObjectID(ldb, IDInstance, IDClass);

            try
            {
                // Now is evaluated by the database, so EventTime is the time of writing while
                // StatusTime keeps the item's own time.
                IDObject = ldb.ExecuteInsertCommand("Insert into [Event] (IDServer, IDInstance, IDClass, IDCategory, Status, StatusTime, Caption, EventTime) " + " values(" + idserver + "," + IDInstance + "," + IDClass + "," + IDCategory + "," + Status + ",'" + StatusTime + "','" + EscapeSql(Caption) + "', Now)", "[Event]", "IDEvent");
            }
            catch(Exception ex)
            {
                Console.WriteLine("Ошибка в WriteEvent:" + ex.Message);
                // Returning 0 tells the caller that no event row was written, and the Data/Html
                // update is skipped.
                return 0;
            }

            OleDbCommand com_upd = ldb.DBConnection.CreateCommand();
            com_upd.CommandText = "Update [Event] set Data = @Data, Html=@Html where IDEvent=" + IDObject;
            OleDbParameter param1 = new OleDbParameter();
            param1.Value = (object)Data ?? DBNull.Value;
            param1.ParameterName = "@Data";
            com_upd.Parameters.Add(param1);
            OleDbParameter param2 = new OleDbParameter();
            param2.Value = Html;
            param2.ParameterName = "@Html";
            com_upd.Parameters.Add(param2);

            try
            {
                com_upd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в WriteEvent:" + ex.Message);
            }

            return IDObject;
        }
               
        public bool WriteLink(AccessDatabase ldb, Object parent)
        {
            
            // The parent is searched with this object's IDServer, so it must be stored on the same
            // server; a result of 0 or less, including -1, means it was not found.
            int IDParentObject = GetObjectID(ldb, parent.IDInstance, parent.IDClass);
            if (IDParentObject <= 0)
                return false;
            try
            {
                // IDChild is this object's IDObject, which is only set once WriteObject has run.
                ldb.ExecuteInsertCommand("Insert into [Link](IDChild, IDParent, IDRelation) " + " values(" + IDObject + "," + IDParentObject + "," + GetRelationID(ldb, IDParentObject) + ")", "[Link]", "IDChild");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в WriteLink:" + ex.Message);
                return false;
            }
            return true;
        }

        int GetCategoryID(AccessDatabase ldb, int idclass)
        {
            // The filter uses the IDServer field, not an argument, and returns the class's
            // category for that server.
            return ldb.SelectScalarValue("Select Class.IDCategory from Category left join Class on Category.IDCategory=Class.IDCategory where IDServer=" + IDServer + " and IDClass=" + idclass);
        }
        public string GetCategoryName(AccessDatabase ldb, int idserver)
        {
            // Unlike GetCategoryID, this takes the server from its argument, so it works before
            // IDServer is set.
            return ldb.SelectStringValue("Select Category.CategoryName from Category left join Class on Category.IDCategory=Class.IDCategory where IDServer=" + idserver + " and IDClass=" + IDClass);
        }
        int GetObjectID(AccessDatabase ldb, int idinstance, int idclass)
        {
            return ldb.SelectScalarValue("Select IDObject from [Object] where IDServer=" + IDServer + " and IDInstance=" + idinstance + " and IDClass=" + idclass);
        } 
        /// <summary>
        /// Returns the relation whose child category is this object's category and whose parent
        /// category is the category of the parent row.
        /// </summary>
        int GetRelationID(AccessDatabase ldb, int parentobjectid)
        {
            // The parent's category is read from its own Object row.
            return ldb.SelectScalarValue(" Select IDRelation from ([Object]  left join Category on Category.IDCategory=[Object].IDCategory)  left join Relation on Category.IDCategory=Relation.IDChild " +
               " where [Object].IDObject = " + IDObject + " and Relation.IDParent in(Select IDCategory from [Object] where IDObject=" + parentobjectid + ")");
        }
        static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s; null stays null, and concatenation
            // then writes it as ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
