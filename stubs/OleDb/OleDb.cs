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
    public enum OleDbType { VarBinary, VarWChar }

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
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file = part.Substring(eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
            // как Jet: файла нет - ошибка при открытии, новый файл не создаётся
            sqlite = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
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
                    string[] names = new string[r.FieldCount];
                    int n = 0;
                    while (r.Read())
                    {
                        DataRow row = null;
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            object v = r.IsDBNull(i) ? DBNull.Value
                                : r.GetFieldType(i) == typeof(DateTime) ? JetDate(r.GetString(i))
                                : r.GetValue(i);
                            if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) v = (int)(long)v;
                            if (names[i] == null) names[i] = Column(dt, r.GetName(i), v is DBNull ? JetType(r.GetFieldType(i)) : v.GetType());
                            if (row == null) row = dt.NewRow();
                            row[names[i]] = v;
                        }
                        if (row != null) dt.Rows.Add(row);
                        n++;
                    }
                    for (int i = 0; i < r.FieldCount; i++)
                        if (names[i] == null) Column(dt, r.GetName(i), JetType(r.GetFieldType(i)));
                    return n;
                }
            });
        }

        static Type JetType(Type t) { return t == typeof(long) ? typeof(int) : t; }

        static string Column(DataTable dt, string name, Type type)
        {
            if (String.IsNullOrEmpty(name)) name = "Expr" + dt.Columns.Count;
            if (!dt.Columns.Contains(name)) dt.Columns.Add(name, type);
            return name;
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
