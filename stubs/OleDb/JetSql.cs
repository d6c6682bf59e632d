// Часть заглушки System.Data.OleDb (см. OleDb.cs): переписывает в SQLite те формы Jet SQL,
// которые посылает код и которых SQLite не понимает, и даёт функции Jet, которых нет в SQLite.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // даты в строках, как их пишет код ('01.02.2024 10:11:12'); Jet сам приводит их к дате
        static readonly Regex dateText = new Regex(@"^\d{1,2}[./]\d{1,2}[./]\d{4}( \d{1,2}:\d{2}(:\d{2})?( ?[AP]M)?)?$");

        /// <summary>
        /// Текст Jet -> текст SQLite; маркеры параметров (? и @имя) становятся @p0, @p1, ...
        /// </summary>
        public static string ToSqlite(string sql, out int count)
        {
            List<string> kept = new List<string>();   // строки, даты и [имена] не переписываются
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", I);   // ключ последней вставки соединения
            StringBuilder t = new StringBuilder();
            count = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[' || c == '#')
                {
                    char end = c == '[' ? ']' : c;
                    StringBuilder s = new StringBuilder();
                    int j = i + 1;
                    for (; j < sql.Length; j++)
                    {
                        if (sql[j] != end) s.Append(sql[j]);
                        else if (end != ']' && j + 1 < sql.Length && sql[j + 1] == end) s.Append(sql[++j]);
                        else break;
                    }
                    string v = s.ToString();
                    DateTime d;
                    if (c == '#' && DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ||
                        c == '\'' && dateText.IsMatch(v) && DateTime.TryParse(v, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                        v = d.ToString("yyyy-MM-dd HH:mm:ss");
                    kept.Add(c == '[' ? "[" + v + "]" : "'" + v.Replace("'", "''") + "'");
                    t.Append('\u0001').Append(kept.Count - 1).Append('\u0002');
                    i = j;
                }
                else if (c == '?' || c == '@' && i + 1 < sql.Length && Char.IsLetter(sql[i + 1]))
                {
                    while (c == '@' && i + 1 < sql.Length && Char.IsLetterOrDigit(sql[i + 1])) i++;
                    t.Append("@p").Append(count++);
                }
                else t.Append(c);
            }

            string q = t.ToString().Replace("&", "||");
            q = Regex.Replace(q, @"\bdelete\s+\*\s+from\b", "delete from", I);
            q = Regex.Replace(q, @"\bNow\b(\s*\(\s*\))?", "datetime('now','localtime')", I);
            q = Regex.Replace(q, @"\b(Right|Format|IsNull|DateDiff)\s*\(", "Jet$1(", I);
            q = Regex.Replace(q, @"\bLen\s*\(", "length(", I);
            // имена полей Jet, которые в SQLite - ключевые слова
            q = Regex.Replace(q, @"(?<!\w)(Default|Index|Unique)(?!\w)", "[$1]", I);
            // select top n ... -> select ... limit n
            Match m = Regex.Match(q, @"^(\s*select\s+(distinct\s+)?)top\s+(\d+)\s+(.*?)[\s;]*$", I);
            // LIMIT n stops at exactly n rows, whereas Jet's TOP n with ORDER BY also returns the
            // rows that tie with the last one.
            if (m.Success) q = m.Groups[1].Value + m.Groups[4].Value + " limit " + m.Groups[3].Value;
            // update T join ... set ... where ... -> update T set ... where rowid in (select ...)
            m = Regex.Match(q, @"^\s*update\s+(\S+)\s+((left|inner)\s+join\s.*?)\s+set\s+(.*?)\s+where\s+(.*)$", I);
            if (m.Success)
                q = "update " + m.Groups[1].Value + " set " + m.Groups[4].Value + " where rowid in (select " + m.Groups[1].Value +
                    ".rowid from " + m.Groups[1].Value + " " + m.Groups[2].Value + " where " + m.Groups[5].Value + ")";
            return Regex.Replace(q, "\u0001(\\d+)\u0002", x => kept[int.Parse(x.Groups[1].Value)]);
        }
    }

    /// <summary>
    /// Right(строка, n)
    /// </summary>
    [SqliteFunction(Name = "JetRight", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class JetRight : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) return DBNull.Value;
            string s = Convert.ToString(args[0], CultureInfo.InvariantCulture);
            int n = Convert.ToInt32(args[1]);
            return n >= s.Length ? s : s.Substring(s.Length - n);
        }
    }

    /// <summary>
    /// Format(число, "0000")
    /// </summary>
    [SqliteFunction(Name = "JetFormat", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class JetFormat : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull) return DBNull.Value;
            return Convert.ToDouble(args[0], CultureInfo.InvariantCulture).ToString(Convert.ToString(args[1]));
        }
    }

    /// <summary>
    /// IsNull(выражение) - истина, если NULL
    /// </summary>
    [SqliteFunction(Name = "JetIsNull", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetIsNull : SqliteFunction
    {
        /// <summary>
        /// A NULL argument gives 1 here, while Jet's IsNull returns True, which Jet represents as
        /// -1.
        /// </summary>
        public override object Invoke(object[] args) { return args[0] is DBNull ? 1 : 0; }
    }

    /// <summary>
    /// DateDiff('d', дата1, дата2) - число переходов через полночь
    /// </summary>
    [SqliteFunction(Name = "JetDateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal sealed class JetDateDiff : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] is DBNull || args[2] is DBNull) return DBNull.Value;
            // Only the 'd' interval is handled and any other throws NotSupportedException, unlike
            // Jet's DateDiff, which also accepts intervals such as "yyyy", "m" or "h".
            if (Convert.ToString(args[0]) != "d") throw new NotSupportedException("DateDiff: " + args[0]);
            object a = OleDbCommand.JetDate(Convert.ToString(args[1])), b = OleDbCommand.JetDate(Convert.ToString(args[2]));
            return (long)(((DateTime)b).Date - ((DateTime)a).Date).TotalDays;
        }
    }
}
