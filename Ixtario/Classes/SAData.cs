/*
 * Maps single rows of SQL Server views to entity objects and saves them back through stored
 * procedures. Each loading constructor queries its own q-prefixed view by ID, copies every
 * non-NULL column into a field and keeps the DataRow. Underscore-prefixed properties read from
 * that kept row, and their checked setters ask a scalar database function before changing the
 * field. WriteToDatabase builds one Execute batch and picks the Insert or Update procedure by
 * whether ID is zero. SqlText turns strings into SQL literals for these batches, and the Parent
 * properties build related entities on first read with the same connection. The expected order is
 * to load or fill fields, change them through the setters, then call WriteToDatabase.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Runtime;
using Ixtario;
using Ixtario.Classes;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Экранирование строковых значений для текста SQL
    /// </summary>
    internal static class SqlText
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. A null value gives an empty string, so after escaping null and empty
        /// can no longer be told apart.
        /// </summary>
        public static string Escape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        public static string Quote(string value)
        {
            return value == null ? "NULL" : "N'" + Escape(value) + "'";
        }
    }
    /// <summary>
    /// Точка доступа
    /// </summary>
    public sealed class AccessPoint : Part
    {
        /// <summary>
        /// Does no database access and leaves every field at its default. ID stays 0, which
        /// WriteToDatabase treats as a record still to be inserted.
        /// </summary>
        public AccessPoint() { }
        /// <summary>
        /// Loads the point with this ID from the qAccessPoint view. The connection is kept in db
        /// because the checked setters and WriteToDatabase use it later. The id is an int, so its
        /// digits are placed directly into the query text.
        /// </summary>
        public AccessPoint(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qAccessPoint] where ID =" + id);
            // Each returned row is copied in turn, so if the view returned several rows the last
            // one wins. If it returns none, the fields keep their defaults and row is not assigned
            // here.
            foreach (DataRow _row in data.Rows)
            {
                // The underscore getters below read from this kept DataRow and not from the
                // fields, so it has to be stored.
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                // A column is copied only when it is not DBNull; otherwise the field keeps its
                // default. These casts unbox, so the column's SQL type must map to exactly int,
                // string, byte, DateTime or short, or an InvalidCastException is thrown.
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Condition"] != DBNull.Value) Condition = (int)(row["Condition"]);
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)(row["ConditionTime"]);
                if (row["Number"] != DBNull.Value) Number = (short)(row["Number"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
            }
        }
        /// <summary>
        /// The getter returns Number as it was loaded into row, not the Number field. After a
        /// successful set it still shows the loaded value until the object is read again, and it
        /// throws on a NULL Number column.
        /// </summary>
        public override short _Number
        {
            get { return (short)(row["Number"]); }
            // Calls the scalar function CheckAccessPointNumber with ID and the new value, for
            // example "Select [dbo].[CheckAccessPointNumber](12, 3)". Number is assigned only when
            // the result is positive; zero or a negative result drops the value without any error.
            // Nothing reaches the database until WriteToDatabase.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckAccessPointNumber](" + param + ")"); if (res > 0) Number = value; }
        }
        /// <summary>
        /// Saves the point through a stored procedure and returns the integer that the procedure
        /// returns.
        /// </summary>
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "AccessPoint";
            // The parameters are named, so their order does not matter to the procedure. Dates use
            // the invariant "s" pattern yyyy-MM-ddTHH:mm:ss inside single quotes, which SQL Server
            // parses the same under any language setting. Caption is not among the parameters.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition + ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @Number = " + Number + ", @IDDevice = " + IDDevice;
            // An ID of 0 means the record is not stored yet, so InsertAccessPoint is chosen. Any
            // other ID selects UpdateAccessPoint.
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // For a new point the batch reads "Declare @id int; Execute @id =
            // [dbo].[InsertAccessPoint] @ID = 0, …; Select @id", and the selected return value
            // comes back as id. ID itself is not updated here, so calling again on the same object
            // still chooses the insert procedure unless the caller stores the result.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Колодка
    /// </summary>
    public sealed class PartStub : Part
    {
        //integer not null
        public int IDObject;
        /// <summary>
        /// Holds the parent returned by _Parent_Object. It stays null until that property is first
        /// read.
        /// </summary>
        private Object Parent_Object = null;
        public PartStub() { }
        /// <summary>
        /// Loads the same base columns as AccessPoint, this time from qPartStub, plus IDObject,
        /// which links the stub to its parent Object.
        /// </summary>
        public PartStub(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qPartStub] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Condition"] != DBNull.Value) Condition = (int)(row["Condition"]);
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)(row["ConditionTime"]);
                if (row["Number"] != DBNull.Value) Number = (short)(row["Number"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
                if (row["IDObject"] != DBNull.Value) IDObject = (int)(row["IDObject"]);
            }
        }
        /// <summary>
        /// Follows the AccessPoint pattern. The getter reads the loaded row, and the setter applies
        /// the value only if CheckPartStubNumber returns a positive result.
        /// </summary>
        public override short _Number
        {
            get { return (short)(row["Number"]); }
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPartStubNumber](" + param + ")"); if (res > 0) Number = value; }
        }
        /// <summary>
        /// Overrides the base IDDevice accessor in the same way. The value is checked by
        /// CheckPartStubIDDevice(ID, value), and the getter throws if the loaded IDDevice is NULL.
        /// </summary>
        public override int _IDDevice
        {
            get { return (int)(row["IDDevice"]); }
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPartStubIDDevice](" + param + ")"); if (res > 0) IDDevice = value; }
        }
        public int _IDObject
        {
            get { return (int)(row["IDObject"]); }
            // The new IDObject is accepted only when CheckPartStubIDObject returns more than zero.
            // The cached parent is not reset, so _Parent_Object keeps returning the Object built
            // earlier.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPartStubIDObject](" + param + ")"); if (res > 0) IDObject = value; }
        }
        public Object _Parent_Object
        {
            // On first read, builds an Object from the current IDObject with the same connection,
            // which runs its own query, and reuses that instance afterwards. With IDObject still
            // 0, the lookup is made for ID 0.
            get { if (Parent_Object == null) Parent_Object = new Object(IDObject, db); return Parent_Object; }
            // The setter discards the value. The link can only change through IDObject or
            // _IDObject.
            set { }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "PartStub";
            // Same parameter list as AccessPoint plus @IDObject; Caption again is not sent.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition + ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @Number = " + Number + ", @IDDevice = " + IDDevice + ", @IDObject = " + IDObject;
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertPartStub when ID is 0, otherwise UpdatePartStub, and returns the
            // procedure's return value through @id.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Реакция
    /// </summary>
    public sealed class ReactionAria : Part
    {
        public ReactionAria() { }
        /// <summary>
        /// Loads a reaction from qReactionAria with the same columns and rules as AccessPoint.
        /// </summary>
        public ReactionAria(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qReactionAria] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Condition"] != DBNull.Value) Condition = (int)(row["Condition"]);
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)(row["ConditionTime"]);
                if (row["Number"] != DBNull.Value) Number = (short)(row["Number"]);
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)(row["IDDevice"]);
            }
        }
        public override short _Number
        {
            get { return (short)(row["Number"]); }
            // The new number is kept only if CheckReactionAriaNumber(ID, value) returns a positive
            // result.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckReactionAriaNumber](" + param + ")"); if (res > 0) Number = value; }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "ReactionAria";
            // Sends the base fields plus Number and IDDevice. Caption is not passed, and default
            // dates go out as 0001-01-01T00:00:00.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition + ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @Number = " + Number + ", @IDDevice = " + IDDevice;
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Chooses InsertReactionAria or UpdateReactionAria by ID and returns the value
            // selected from @id.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Датчик
    /// </summary>
    public class Sensor : MonitoredEntity
    {
        //integer not null
        public int IDLine;
        /// <summary>
        /// Cache for the Stub returned by _Parent_Stub, built on first read.
        /// </summary>
        private Stub Parent_Stub = null;
        /// <summary>
        /// Sensor is not sealed, and Thermometer derives from it. This class declares no
        /// WriteToDatabase of its own.
        /// </summary>
        public Sensor() { }
        /// <summary>
        /// Loads from qSensor. The columns are the base set plus IDLine; there are no Number or
        /// IDDevice columns here.
        /// </summary>
        public Sensor(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qSensor] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Condition"] != DBNull.Value) Condition = (int)(row["Condition"]);
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)(row["ConditionTime"]);
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }
        public int _IDLine
        {
            // Returns IDLine from the loaded row, so a NULL IDLine column makes this getter throw.
            get { return (int)(row["IDLine"]); }
            // The new line is taken only when CheckSensorIDLine(ID, value) returns a positive
            // result.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckSensorIDLine](" + param + ")"); if (res > 0) IDLine = value; }
        }
        public Stub _Parent_Stub
        {
            // Builds the parent Stub from IDLine on first read and returns that same instance
            // afterwards, even if IDLine changes later.
            get { if (Parent_Stub == null) Parent_Stub = new Stub(IDLine, db); return Parent_Stub; }
            set { }
        }
    }
    /// <summary>
    /// Термометр
    /// </summary>
    public sealed class Thermometer : Sensor
    {
        public Thermometer() { }
        /// <summary>
        /// Sensor's parameterless constructor runs first implicitly and its body is empty, so only
        /// the qThermometer query runs when a thermometer is built.
        /// </summary>
        public Thermometer(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qThermometer] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Condition"] != DBNull.Value) Condition = (int)(row["Condition"]);
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)(row["ConditionTime"]);
                if (row["IDLine"] != DBNull.Value) IDLine = (int)(row["IDLine"]);
            }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Thermometer";
            // Unlike the other writers, this one passes Caption through SqlText.Quote, so a null
            // caption reaches the procedure as NULL rather than as an empty string.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @Caption = " + SqlText.Quote(Caption) + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Condition = " + Condition + ", @ConditionTime = '" + ConditionTime.ToString("s") + "'" + ", @IDLine = " + IDLine;
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertThermometer for ID 0, otherwise UpdateThermometer, and returns the
            // procedure's result.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Персона
    /// </summary>
    public class Persona : Entity
    {
        public string Login;
        public int IDDepartment;
        public int IDPost;
        public string Lastname;
        public string Name;
        public string Patronymic;
        public string Password;
        /// <summary>
        /// The two caches below back _Parent_Department and _Parent_Post. Each is filled on first
        /// read.
        /// </summary>
        private Department Parent_Department = null;
        private Post Parent_Post = null;
        public Persona() { }
        /// <summary>
        /// Loads a person from qPersona. Login, names and Password are read as strings;
        /// IDDepartment and IDPost must be int columns for the unboxing casts.
        /// </summary>
        public Persona(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qPersona] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
        public string _Login
        {
            get { return (string)(row["Login"]); }
            // The login is escaped and wrapped in plain quotes without the N prefix, so Login it's
            // sends "Select [dbo].[CheckPersonaLogin](7, 'it''s')". A null value reaches the check
            // as ''. The field changes only on a positive result.
            set { string param = ID + ", " + "'" + SqlText.Escape(value) + "'"; int res = db.ExecuteProcedure("Select [dbo].[CheckPersonaLogin](" + param + ")"); if (res > 0) Login = value; }
        }
        public int _IDDepartment
        {
            get { return (int)(row["IDDepartment"]); }
            // The department is accepted only if CheckPersonaIDDepartment(ID, value) returns more
            // than zero.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPersonaIDDepartment](" + param + ")"); if (res > 0) IDDepartment = value; }
        }
        public Department _Parent_Department
        {
            // Constructs the Department for IDDepartment once, using this object's connection, and
            // caches it. The empty setter ignores assignments.
            get { if (Parent_Department == null) Parent_Department = new Department(IDDepartment, db); return Parent_Department; }
            set { }
        }
        public int _IDPost
        {
            get { return (int)(row["IDPost"]); }
            // Follows the same rule as _IDDepartment, using CheckPersonaIDPost.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPersonaIDPost](" + param + ")"); if (res > 0) IDPost = value; }
        }
        public Post _Parent_Post
        {
            // Lazily loads the Post for IDPost and caches it. Changing IDPost later does not
            // replace the cached Post.
            get { if (Parent_Post == null) Parent_Post = new Post(IDPost, db); return Parent_Post; }
            set { }
        }
        /// <summary>
        /// This setter and those of _Name, _Patronymic and _Password assign the field with no
        /// database check. Their getters still return the loaded row's value, which throws when
        /// that column was NULL.
        /// </summary>
        public string _Lastname
        {
            get { return (string)(row["Lastname"]); }
            set { Lastname = value; }
        }
        public string _Name
        {
            get { return (string)(row["Name"]); }
            set { Name = value; }
        }
        public string _Patronymic
        {
            get { return (string)(row["Patronymic"]); }
            set { Patronymic = value; }
        }
        public string _Password
        {
            get { return (string)(row["Password"]); }
            set { Password = value; }
        }
    }
    /// <summary>
    /// Клиент
    /// </summary>
    public class Client : Persona
    {
        public Client() { }
        /// <summary>
        /// Persona's parameterless constructor body is empty, so only the qClient query runs. The
        /// column set is the same as Persona's.
        /// </summary>
        public Client(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qClient] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Client";
            // Every text field goes through SqlText.Quote, so a null Login or Password is sent as
            // NULL. Caption is not included.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Login = " + SqlText.Quote(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost + ", @Lastname = " + SqlText.Quote(Lastname) + ", @Name = " + SqlText.Quote(Name) + ", @Patronymic = " + SqlText.Quote(Patronymic) + ", @Password = " + SqlText.Quote(Password);
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertClient or UpdateClient depending on ID and returns the value selected
            // from @id.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Пользователь
    /// </summary>
    public class User : Persona
    {
        public User() { }
        /// <summary>
        /// Loads from qUser with the Persona column set. User declares no WriteToDatabase of its
        /// own, while its three subclasses below do.
        /// </summary>
        public User(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qUser] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
    }
    /// <summary>
    /// Администратор
    /// </summary>
    public class Administrator : User
    {
        public Administrator() { }
        /// <summary>
        /// Fills an Administrator from qAdministrator. The implicit User() and Persona()
        /// constructors have empty bodies and run no query.
        /// </summary>
        public Administrator(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qAdministrator] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Administrator";
            // Same parameter list as Client, sent to the Administrator procedures.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Login = " + SqlText.Quote(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost + ", @Lastname = " + SqlText.Quote(Lastname) + ", @Name = " + SqlText.Quote(Name) + ", @Patronymic = " + SqlText.Quote(Patronymic) + ", @Password = " + SqlText.Quote(Password);
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertAdministrator for an unsaved object (ID 0), otherwise
            // UpdateAdministrator.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Инженер
    /// </summary>
    public class Engineer : User
    {
        public Engineer() { }
        /// <summary>
        /// Fills an Engineer from qEngineer with the same Persona columns.
        /// </summary>
        public Engineer(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qEngineer] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Engineer";
            // Same parameter list as Client. Text values become N'…' literals or NULL.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Login = " + SqlText.Quote(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost + ", @Lastname = " + SqlText.Quote(Lastname) + ", @Name = " + SqlText.Quote(Name) + ", @Patronymic = " + SqlText.Quote(Patronymic) + ", @Password = " + SqlText.Quote(Password);
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Calls InsertEngineer or UpdateEngineer and returns their return value.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Оператор
    /// </summary>
    public class Operator : User
    {
        public Operator() { }
        /// <summary>
        /// Fills an Operator from qOperator with the same Persona columns.
        /// </summary>
        public Operator(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qOperator] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["Login"] != DBNull.Value) Login = (string)(row["Login"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["IDPost"] != DBNull.Value) IDPost = (int)(row["IDPost"]);
                if (row["Lastname"] != DBNull.Value) Lastname = (string)(row["Lastname"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
                if (row["Patronymic"] != DBNull.Value) Patronymic = (string)(row["Patronymic"]);
                if (row["Password"] != DBNull.Value) Password = (string)(row["Password"]);
            }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Operator";
            // Same parameter list as Client, for the Operator procedures.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @Login = " + SqlText.Quote(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost + ", @Lastname = " + SqlText.Quote(Lastname) + ", @Name = " + SqlText.Quote(Name) + ", @Patronymic = " + SqlText.Quote(Patronymic) + ", @Password = " + SqlText.Quote(Password);
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertOperator or UpdateOperator; the returned id is not copied into ID.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
    /// <summary>
    /// Должность
    /// </summary>
    public class Post : Entity
    {
        //integer not null
        public int IDDepartment;
        public string Name;
        /// <summary>
        /// Cache for the Department returned by _Parent_Department, filled on first read.
        /// </summary>
        private Department Parent_Department = null;
        public Post() { }
        /// <summary>
        /// Loads a post from qPost, with IDDepartment and Name on top of the base columns.
        /// </summary>
        public Post(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qPost] where ID =" + id);
            foreach (DataRow _row in data.Rows)
            {
                row = _row;
                if (row["ID"] != DBNull.Value) ID = (int)(row["ID"]); // idenity
                if (row["IDClass"] != DBNull.Value) IDClass = (int)(row["IDClass"]);
                if (row["Caption"] != DBNull.Value) Caption = (string)(row["Caption"]);
                if (row["State"] != DBNull.Value) State = (byte)(row["State"]);
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)(row["ChangeDate"]);
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)(row["CreateDate"]);
                if (row["IDDepartment"] != DBNull.Value) IDDepartment = (int)(row["IDDepartment"]);
                if (row["Name"] != DBNull.Value) Name = (string)(row["Name"]);
            }
        }
        public int _IDDepartment
        {
            get { return (int)(row["IDDepartment"]); }
            // The new department is accepted only when CheckPostIDDepartment(ID, value) returns a
            // positive result.
            set { string param = ID + ", " + value; int res = db.ExecuteProcedure("Select [dbo].[CheckPostIDDepartment](" + param + ")"); if (res > 0) IDDepartment = value; }
        }
        public Department _Parent_Department
        {
            // Builds the Department from IDDepartment on first access and keeps it. Assigning to
            // this property has no effect.
            get { if (Parent_Department == null) Parent_Department = new Department(IDDepartment, db); return Parent_Department; }
            set { }
        }
        /// <summary>
        /// Name has no database check. The setter writes the field, while the getter reads the
        /// loaded row.
        /// </summary>
        public string _Name
        {
            get { return (string)(row["Name"]); }
            set { Name = value; }
        }
        public override int WriteToDatabase()
        {
            int id = 0;
            string proc = "Post";
            // Sends the base fields, IDDepartment, and Name quoted through SqlText.Quote; Caption
            // is not passed.
            string param = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = '" + ChangeDate.ToString("s") + "'" + ", @CreateDate = '" + CreateDate.ToString("s") + "'" + ", @IDDepartment = " + IDDepartment + ", @Name = " + SqlText.Quote(Name);
            if (ID == 0)
            {
                proc = "Insert" + proc;
            }
            else
            {
                proc = "Update" + proc;
            }
            // Runs InsertPost when ID is 0, otherwise UpdatePost, and returns what the procedure
            // returned.
            id = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + proc + "] " + param + "; Select @id");
            return id;
        }
    }
}
