// Заглушка System.Data.OleDb (провайдер Microsoft Jet 4.0) поверх SQLite (Mono.Data.Sqlite):
// в Mono нет OleDb. Только члены, которые вызывает код. "Data Source=" называет файл SQLite,
// пароль Jet и прочие части строки подключения не нужны и пропускаются. Текст запросов Jet
// переписывается в SQLite (JetSql), параметры связываются по порядку, как в OleDb.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Imitates the few System.Data.OleDb members the program calls, on top of a SQLite file. A
    /// connection opens the file named by Data Source and fails if that file is absent. Each
    /// command rewrites its Jet text through JetSql, binds its parameters by position and turns
    /// SqliteException into OleDbException. Reads fill a DataTable whose 64-bit integer columns
    /// become Int32. OleDbType has only three members here, unlike the real enumeration.
    /// </summary>
    public enum OleDbType { Integer, VarBinary, VarWChar }

    /// <summary>
    /// Ошибка базы данных (синтаксис, неизвестное поле, нет файла)
    /// </summary>
    public sealed class OleDbException : System.Data.Common.DbException
    {
        internal OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetRight));
            SqliteFunction.RegisterFunction(typeof(JetFormat));
            SqliteFunction.RegisterFunction(typeof(JetIsNull));
            SqliteFunction.RegisterFunction(typeof(JetDateDiff));
        }

        public OleDbConnection(string connectionString)
        {
            // как Jet: файла нет - ошибка при открытии, новый файл не создаётся
            sqlite = new SqliteConnection("Data Source=" + DataFile(connectionString) + ";FailIfMissing=True");
        }

        /// <summary>
        /// Файл базы из части "Data Source=" строки подключения Jet
        /// </summary>
        internal static string DataFile(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
            return "";
        }

        public ConnectionState State { get { return sqlite.State; } }

        public void Open() { OleDbCommand.Jet(() => { sqlite.Open(); return 0; }); }

        public void Close() { sqlite.Close(); }

        public OleDbCommand CreateCommand() { return new OleDbCommand(null, this); }

        public void Dispose() { sqlite.Dispose(); }
    }

    public sealed class OleDbParameter
    {
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }

        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType type) { ParameterName = name; OleDbType = type; }
    }

    /// <summary>
    /// Параметры команды; как в OleDb, имена не важны, важен порядок
    /// </summary>
    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = new OleDbParameter(name, value);
            Add(p);
            return p;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

        public int ExecuteNonQuery()
        {
            return Jet(() => { using (SqliteCommand c = ToSqlite()) return c.ExecuteNonQuery(); });
        }

        /// <summary>
        /// Первое поле первой строки; null, если строк нет
        /// </summary>
        public object ExecuteScalar()
        {
            DataTable dt = new DataTable();
            Fill(dt);
            return dt.Rows.Count > 0 && dt.Columns.Count > 0 ? dt.Rows[0][0] : null;
        }

        public void Dispose() { }

        /// <summary>
        /// Читает результат в таблицу с типами Jet: целые - Int32 (Long), даты - DateTime
        /// </summary>
        internal int Fill(DataTable dt)
        {
            return Jet(() =>
            {
                using (SqliteCommand c = ToSqlite())
                using (SqliteDataReader r = c.ExecuteReader())
                {
                    // имена полей; повтор имени получает номер, как в DataAdapter
                    string[] names = new string[r.FieldCount];
                    for (int i = 0; i < names.Length; i++)
                    {
                        string name = String.IsNullOrEmpty(r.GetName(i)) ? "Expr" + (1000 + i) : r.GetName(i), n = name;
                        for (int k = 1; Array.IndexOf(names, n) >= 0; k++) n = name + k;
                        names[i] = n;
                    }
                    int rows = 0;
                    for (; r.Read(); rows++)
                    {
                        object[] v = new object[names.Length];
                        for (int i = 0; i < names.Length; i++)
                        {
                            v[i] = r.IsDBNull(i) ? DBNull.Value
                                : r.GetFieldType(i) == typeof(DateTime) ? JetDate(r.GetString(i))
                                : r.GetValue(i);
                        }
                        if (rows == 0) Columns(dt, names, r, v);
                        DataRow row = dt.NewRow();
                        for (int i = 0; i < names.Length; i++) row[names[i]] = v[i];
                        dt.Rows.Add(row);
                    }
                    if (rows == 0) Columns(dt, names, r, null);
                    return rows;
                }
            });
        }

        /// <summary>
        /// Поля результата по порядку; тип - по первой строке, Long Jet - Int32
        /// </summary>
        static void Columns(DataTable dt, string[] names, SqliteDataReader r, object[] first)
        {
            for (int i = 0; i < names.Length; i++)
            {
                Type t = first != null && !(first[i] is DBNull) ? first[i].GetType() : r.GetFieldType(i);
                if (!dt.Columns.Contains(names[i])) dt.Columns.Add(names[i], t == typeof(long) ? typeof(int) : t);
            }
        }

        /// <summary>
        /// Дата, записанная SQLite (ISO) или кодом (в формате текущей культуры)
        /// </summary>
        internal static object JetDate(string s)
        {
            DateTime d;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ||
                DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return s;
        }

        SqliteCommand ToSqlite()
        {
            int count;
            SqliteCommand c = new SqliteCommand(JetSql.ToSqlite(CommandText ?? "", out count), Connection.sqlite);
            if (count > Parameters.Count)
                throw new OleDbException("No value given for one or more required parameters.", null);
            for (int i = 0; i < count; i++)
                c.Parameters.Add(new SqliteParameter("@p" + i, Parameters[i].Value ?? DBNull.Value));
            return c;
        }

        internal static T Jet<T>(Func<T> action)
        {
            try { return action(); }
            catch (SqliteException e) { throw new OleDbException(e.Message, e); }
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }
        public OleDbCommand UpdateCommand { get; set; }
        public OleDbCommand DeleteCommand { get; set; }

        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectText, OleDbConnection connection) { SelectCommand = new OleDbCommand(selectText, connection); }

        /// <summary>
        /// Unlike DbDataAdapter.Fill, which opens a closed connection for the read and closes it
        /// afterwards, this stub never opens the connection. SelectCommand.Connection must already
        /// be open before either Fill overload is called.
        /// </summary>
        public int Fill(DataTable dataTable) { return SelectCommand.Fill(dataTable); }

        public int Fill(DataSet dataSet)
        {
            DataTable dt = new DataTable("Table");
            int n = SelectCommand.Fill(dt);
            dataSet.Tables.Add(dt);
            return n;
        }

        public void Dispose() { }
    }
}
