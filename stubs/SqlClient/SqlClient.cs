// Заглушка System.Data.SqlClient (SQL Server): SqlConnection, SqlCommand, SqlParameter и
// SqlDataAdapter только с теми членами, которые вызывает Ixtario. Запросы уходят в PostgreSQL через Npgsql;
// формы T-SQL, которые посылает код, переписываются в PostgreSQL (TSql ниже). Схема базы:
// Ixtario/sql/ixtario.sql.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection
    {
        internal NpgsqlConnection Connection;

        /// <summary>
        /// Строка подключения SQL Server: Data Source, Initial Catalog, User ID, Password,
        /// Connect Timeout, Encrypt. Без Initial Catalog - база postgres (как master).
        /// </summary>
        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder sql = new DbConnectionStringBuilder { ConnectionString = connectionString };
            NpgsqlConnectionStringBuilder pg = new NpgsqlConnectionStringBuilder { Database = "postgres" };
            object v;
            if (sql.TryGetValue("Data Source", out v)) pg.Host = v.ToString().Trim() == "(local)" ? "localhost" : v.ToString().Trim();
            if (sql.TryGetValue("Initial Catalog", out v)) pg.Database = v.ToString().Trim();
            if (sql.TryGetValue("User ID", out v)) pg.Username = v.ToString().Trim();
            if (sql.TryGetValue("Password", out v)) pg.Password = v.ToString();
            if (sql.TryGetValue("Connect Timeout", out v)) pg.Timeout = int.Parse(v.ToString());
            if (sql.TryGetValue("Encrypt", out v) && !bool.Parse(v.ToString().Trim())) pg.SslMode = SslMode.Disable;
            Connection = new NpgsqlConnection(pg.ConnectionString);
        }

        public ConnectionState State { get { return Connection.State; } }

        public void Open() { Connection.Open(); }

        public void ChangeDatabase(string database) { Connection.ChangeDatabase(database); }
    }

    public sealed class SqlCommand : IDisposable
    {
        readonly string text;
        readonly SqlConnection connection;

        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            text = cmdText;
            this.connection = connection;
        }

        internal NpgsqlCommand Command()
        {
            NpgsqlCommand cmd = new NpgsqlCommand(TSql.Rewrite(text, connection.Connection), connection.Connection);
            foreach (SqlParameter p in Parameters.Items) cmd.Parameters.AddWithValue(p.Name, p.Value);
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand cmd = Command()) return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Первое значение первой строки (null, если строк нет), в типах SQL Server.
        /// </summary>
        public object ExecuteScalar()
        {
            using (NpgsqlCommand cmd = Command())
            using (NpgsqlDataReader r = cmd.ExecuteReader())
                return r.Read() ? TSql.Value(r, 0) : null;
        }

        public void Dispose() { }
    }

    public sealed class SqlParameter
    {
        internal readonly string Name;
        internal readonly object Value;

        public SqlParameter(string parameterName, object value)
        {
            Name = parameterName;
            Value = value;
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public void AddRange(SqlParameter[] values) { Items.AddRange(values); }
    }

    public sealed class SqlDataAdapter
    {
        readonly SqlCommand command;

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            command = new SqlCommand(selectCommandText, selectConnection);
        }

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            command = selectCommand;
        }

        /// <summary>
        /// Заполняет таблицу строками выборки; повторные имена столбцов получают номер (ID1), как в ADO.NET.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            using (NpgsqlCommand cmd = command.Command())
            using (NpgsqlDataReader r = cmd.ExecuteReader())
            {
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string name = r.GetName(i);
                    for (int k = 1; dataTable.Columns.Contains(name); k++) name = r.GetName(i) + k;
                    dataTable.Columns.Add(name, TSql.FieldType(r, i));
                }
                int n = 0;
                object[] values = new object[r.FieldCount];
                for (; r.Read(); n++)
                {
                    for (int i = 0; i < values.Length; i++) values[i] = TSql.Value(r, i);
                    dataTable.Rows.Add(values);
                }
                return n;
            }
        }
    }

    /// <summary>
    /// Перевод T-SQL кода в PostgreSQL. Имена SQL Server не различают регистр: каждое имя из
    /// запроса ([Имя] или Имя) заменяется именем базы в кавычках ("Имя"), [dbo]. и N перед
    /// строкой опускаются, @Имя остаётся параметром запроса, TOP n становится LIMIT n, а вызов процедуры
    /// Declare @id int; Execute @id = [dbo].[P] @A = 1, ...; Select @id - вызовом функции
    /// SELECT "P"("A" => 1, ...), которая возвращает значение процедуры. Дата '2024-25-12 10:00:00'
    /// читается год-день-месяц, как её читает русский SQL Server (DATEFORMAT dmy); двоичная константа 0x..
    /// становится bytea.
    /// </summary>
    static class TSql
    {
        static readonly Dictionary<string, Dictionary<string, string>> names = new Dictionary<string, Dictionary<string, string>>();
        static readonly Regex execute = new Regex(@"^\s*Declare\s+@(\w+)\s+int\s*;\s*Execute\s+@\1\s*=\s*((?:\[?dbo\]?\.)?\[?\w+\]?)(.*?);\s*Select\s+@\1\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex top = new Regex(@"^(\s*Select\s+)Top\s+(\d+)\s+(.*?)\s*(;?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex ydm = new Regex(@"^'(\d{4})-(\d{1,2})-(\d{1,2}) ");

        public static string Rewrite(string sql, NpgsqlConnection connection)
        {
            // @@IDENTITY - последнее значение ключа, выданное в этом сеансе
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "lastval()", RegexOptions.IgnoreCase);
            Match m = execute.Match(sql);
            bool call = m.Success;
            if (call) sql = "Select " + m.Groups[2].Value + "(" + m.Groups[3].Value + ")";
            m = top.Match(sql);
            if (m.Success) sql = m.Groups[1].Value + m.Groups[3].Value + " LIMIT " + m.Groups[2].Value + m.Groups[4].Value;

            Dictionary<string, string> known = Names(connection);
            StringBuilder pg = new StringBuilder();
            for (int i = 0; i < sql.Length; )
            {
                char c = sql[i];
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'' && !Word(sql, i - 1)))
                {
                    int start = sql.IndexOf('\'', i);
                    int end = start + 1;
                    while (end < sql.Length && (sql[end] != '\'' || (end + 1 < sql.Length && sql[end + 1] == '\''))) end += sql[end] == '\'' ? 2 : 1;
                    pg.Append(ydm.Replace(sql.Substring(start, Math.Min(end + 1, sql.Length) - start), "'$1-$3-$2 "));
                    i = end + 1;
                }
                else if (c == '0' && i + 1 < sql.Length && (sql[i + 1] == 'x' || sql[i + 1] == 'X') && !Word(sql, i - 1))
                {
                    // двоичная константа 0x0102 -> '\x0102'::bytea
                    int end = i + 2;
                    while (end < sql.Length && Uri.IsHexDigit(sql[end])) end++;
                    pg.Append("'\\x").Append(sql, i + 2, end - i - 2).Append("'::bytea");
                    i = end;
                }
                else if (c == '[' || c == '@' || (Char.IsLetter(c) || c == '_') && !Word(sql, i - 1))
                {
                    int start = c == '[' || c == '@' ? i + 1 : i;
                    int end = c == '[' ? sql.IndexOf(']', start) : start;
                    if (c != '[') while (end < sql.Length && Word(sql, end)) end++;
                    string name = sql.Substring(start, end - start);
                    i = c == '[' ? end + 1 : end;
                    string pgname;
                    if (name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i < sql.Length && sql[i] == '.') { i++; continue; }
                    int eq = i;
                    while (eq < sql.Length && sql[eq] == ' ') eq++;
                    bool argument = c == '@' && call && eq < sql.Length && sql[eq] == '=';
                    if (c == '@' && !argument) pg.Append('@').Append(name);   // параметр запроса (SqlParameter)
                    else if (known.TryGetValue(name, out pgname)) pg.Append('"').Append(pgname).Append('"');
                    else if (c == '[') pg.Append('"').Append(name).Append('"');
                    else pg.Append(name);
                    // именованный параметр процедуры: @A = 1 -> "A" => 1
                    if (argument) { pg.Append(" =>"); i = eq + 1; }
                }
                else
                {
                    pg.Append(c);
                    i++;
                }
            }
            return pg.ToString();
        }

        static bool Word(string s, int i)
        {
            return i >= 0 && i < s.Length && (Char.IsLetterOrDigit(s[i]) || s[i] == '_');
        }

        /// <summary>
        /// Имена таблиц, представлений, столбцов, функций и их параметров в базе (без зарезервированных слов), по имени без учёта регистра.
        /// </summary>
        static Dictionary<string, string> Names(NpgsqlConnection connection)
        {
            string key = connection.Host + ":" + connection.Port + "/" + connection.Database;
            lock (names)
            {
                Dictionary<string, string> known;
                if (names.TryGetValue(key, out known)) return known;
                known = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                using (NpgsqlCommand cmd = new NpgsqlCommand(
                    "SELECT n FROM (SELECT relname::text FROM pg_class WHERE relnamespace = 'public'::regnamespace" +
                    " UNION SELECT attname::text FROM pg_attribute JOIN pg_class ON pg_class.oid = attrelid WHERE relnamespace = 'public'::regnamespace AND attnum > 0" +
                    " UNION SELECT proname::text FROM pg_proc WHERE pronamespace = 'public'::regnamespace" +
                    " UNION SELECT unnest(proargnames) FROM pg_proc WHERE pronamespace = 'public'::regnamespace) AS x(n)" +
                    " WHERE lower(n) NOT IN (SELECT word FROM pg_get_keywords() WHERE catcode IN ('R', 'T'))", connection))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) known[r.GetString(0)] = r.GetString(0);
                names[key] = known;
                return known;
            }
        }

        /// <summary>
        /// Тип столбца, как его вернул бы SQL Server: tinyint (в схеме numeric(3)) - byte, а bigint
        /// (в PostgreSQL так считают count и sum) - int.
        /// </summary>
        public static Type FieldType(NpgsqlDataReader r, int i)
        {
            if (r.GetDataTypeName(i) == "numeric(3)") return typeof(byte);
            Type t = r.GetFieldType(i);
            return t == typeof(long) ? typeof(int) : t;
        }

        public static object Value(NpgsqlDataReader r, int i)
        {
            object v = r.GetValue(i);
            return v == DBNull.Value ? v : Convert.ChangeType(v, FieldType(r, i));
        }
    }
}
