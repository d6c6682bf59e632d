/*
 * Wraps two database back ends behind IDatabase: AccessDatabase works with a Jet file through
 * OleDb, and SqlServerDatabase works with SQL Server through SqlClient. Each instance opens one
 * connection in its constructor and keeps it in the public DBConnection field, and every query
 * method runs its command on that shared connection. Most query helpers catch errors, print them
 * to the console and return a sentinel such as -1, 0, "", false, null or a table object. The
 * update and delete paths, and the Access insert path, let exceptions reach the caller. The two
 * classes differ in detail: a failed Access table query gives null and Access can log timings,
 * while SQL Server always returns a table and reopens closed connections in some methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;

namespace Ixtario.DataBase
{
    public class AccessDatabase : IDatabase
    {
        /// <summary>
        /// Stays null when the constructor is given an empty path, and SelectRealValue checks for
        /// that case and throws ArgumentNullException.
        /// </summary>
        public OleDbConnection DBConnection;
        /// <summary>
        /// While this is false, WriteLog returns at once, so timing entries are written only after
        /// a caller sets it to true.
        /// </summary>
        public Boolean WriteLogOn = false;
        
        /// <summary>
        /// Подключиться к Access базе
        /// </summary>
        /// <param name="path">Путь к Access базе без кавычек</param>
        /// <param name="password">Пароль без кавычек (если null, то без пароля)</param>
        /// <param name="dbtype">для Mirror-а лр как 0</param>
        public AccessDatabase(String path, string password=null,int dbtype=0)
        {
            // An empty path skips opening and leaves DBConnection null, while a null path throws
            // NullReferenceException here.
            if (path.Length > 0)
            {
                // The password clause is added only when password is not null. For example, path
                // d.mdb with password abc gives Provider=...;Data Source=d.mdb;Jet OLEDB:Database
                // Password='abc'.
                string DataSoure = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";"+(password!=null?"Jet OLEDB:Database Password='"+password+"'":"");

                DBConnection = new OleDbConnection(DataSoure);

                // The query methods of this class never close the connection, so every later call
                // reuses the connection opened here.
                DBConnection.Open();
            }
        }


        /// <summary>
        /// Compacts the Jet file at path into newpath with JRO, then copies the result back over
        /// path. It returns true when both steps finish and false when any step throws. The same
        /// password goes into both connection strings, so the compacted copy keeps it.
        /// </summary>
        public static bool CompactDatabase(String path, String newpath, String password)
        {
            try
            {
                // JRO's CompactDatabase will not write over an existing file, so earlier output at
                // newpath is removed first. File.Delete does nothing when the file is absent.
                System.IO.File.Delete(newpath);

                // Create JRO
                string srcConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Password='" + password + "'";
                string destConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + newpath + ";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Password='" + password + "'";

                JRO.JetEngine jro = new JRO.JetEngine();

                // Invoke the CompactDatabase method.
                jro.CompactDatabase(srcConnStr, destConnStr);


                // Manage files.
                File.Copy(newpath, path, true);

                // The compacted copy at newpath is left in place after it has been copied over the
                // source.
                return true;
            }
            catch { return false; }
        }



        /// <summary>
        /// Только для AccessDatabase-ы - 
        /// Сменить пароль базы, положенной в папку path. На Mirror базах.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="password">Нынешний пароль базы</param>
        private void ChangeDatabasePassword(string path, string password)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();

            Char[] charArray = encoding.GetChars(new Byte[] { 10, 11, 12 });

            StringBuilder builder = new StringBuilder();
            builder = builder.Append(charArray);


            // Opens the file in Mode=Share Exclusive with the current password, because Jet
            // changes a database password only over an exclusive connection. This replaces the
            // instance's DBConnection field, and the method closes that connection again at its
            // end.
            DBConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + "; User ID=admin; Jet OLEDB:Database Password='" + password + "'; Mode=Share Exclusive;");


            // Jet's form is ALTER DATABASE PASSWORD new old. Here the new value is the empty
            // bracket and the old one is the current password.
            using (OleDbCommand comm = new OleDbCommand("ALTER DATABASE PASSWORD [] [" + password + "]", DBConnection))
            {
                DBConnection.Open();
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (OleDbException ex)
                {
                    // A failed statement is printed and not rethrown, so the method returns
                    // normally either way.
                    Console.WriteLine(ex.Message + ' ' + ex.HelpLink, ex.ErrorCode.ToString());
                }
                DBConnection.Close();
            }

        }

        /// <summary>
        /// Writes one entry holding the start time and the current time, so the logger can derive
        /// the duration. For example, BeginTime 10:00:00.000 and a call ending at 10:00:00.250
        /// store two values 250 ms apart.
        /// </summary>
        private void WriteLog(String MethodName, DateTime BeginTime)
        {
            if (!WriteLogOn) return;

            List<DateTime> pars = new List<DateTime>();

          

            pars.Add(BeginTime);
            pars.Add(DateTime.Now);

            Logging.Log.Instance.Write("DataBase", MethodName, "", pars);
        }

        /// <summary>
        /// Fills a DataTable through an adapter on the shared connection. An OleDbException gives
        /// null instead of a table, other exceptions propagate, and the finally block logs the
        /// timing in both cases.
        /// </summary>
        public DataTable SelectTableQuery(string SqlQuery)
        {
            DateTime start = DateTime.Now;
               
                try
                {
                    using (OleDbDataAdapter da = new OleDbDataAdapter(SqlQuery, DBConnection))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        return dt;
                    }
                }
                catch (OleDbException) { return null; }
                finally { this.WriteLog("SelectTableQuery", start); }
        }

        /// <summary>
        /// OleDb binds parameters by position, not by name, so queryParameters must follow the
        /// order of the ? markers in query.
        /// </summary>
        public DataTable SelectTableQuery(string query, params OleDbParameter[] queryParameters)
        {
            DateTime start = DateTime.Now;

            try
            {
                using (OleDbCommand command = new OleDbCommand(query, DBConnection))
                {
                    command.Parameters.AddRange(queryParameters);

                    using (OleDbDataAdapter da = new OleDbDataAdapter(command))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        return dt;
                    }
                }
            }
            catch (OleDbException) 
            { 
                return null; 
            }
            finally 
            {
                this.WriteLog("SelectTableQuery", start); 
            }
        }

        /// <summary>
        /// Выбрать 2 int-овых числовых значения.
        /// </summary>
        /// <param name="SqlQuery"></param>
        /// <param name="res1"></param>
        /// <param name="res2"></param>
        /// <returns></returns>
        public bool SelectScalarValues(string SqlQuery, out int res1, out int res2)
        {
            DateTime start = DateTime.Now;

            // Uses the first overload, so a query error arrives here as null.
            DataTable dt = SelectTableQuery(SqlQuery);

            res1 = 0;
            res2 = 0;

            // Exactly one row is required; zero or several rows give false with both outputs left
            // at 0.
            if (dt == null || dt.Rows.Count != 1) return false;

            foreach (DataRow r in dt.Rows)
            {
                try 
                {
                    // Unboxing demands an Int32 column, so a DBNull, Int16 or Double value throws
                    // InvalidCastException and yields false. If the second cast fails, res1 keeps
                    // the value already read.
                    res1 = (int)r[0];
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в SelectScalarValues:" + ex.Message);
                    return false;
                }

                try 
                {
                    res2 = (int)r[1];
                }
                catch(Exception ex1)
                {
                    Console.WriteLine("Ошибка в SelectScalarValues:" + ex1.Message);
                    return false;
                }
            }

            this.WriteLog("SelectTableQuery", start);
            return true;
        }

        public int SelectScalarValue(string SqlQuery)
        {
            DateTime start = DateTime.Now;

            // -1 is the error result, and it also comes back when the query itself yields -1.
            int res = -1;

            using (OleDbCommand sc = new OleDbCommand(SqlQuery, DBConnection))
            {
                try
                {
                    try
                    {
                        // With no row, ExecuteScalar returns null and unboxing null throws, so an
                        // empty result also ends in -1.
                        res = (int)sc.ExecuteScalar();
                    }
                    catch (Exception sr)
                    {
                        Console.WriteLine("Ошибка в SelectScalarValue:" + sr.Message);
                        res = -1;
                    }
                }
               finally { this.WriteLog("SelectScalarValue", start); }
                return res;
            }

        }

        public T SelectRealValue<T>(string SqlQuery, T notFoundValue, T queryErrorValue)
        {
            // Throws for a null query, or for an instance built with an empty path, before any
            // command is created. No timing entry is logged by this method.
            if (SqlQuery == null || DBConnection == null) throw new ArgumentNullException();

            using (OleDbCommand sc = new OleDbCommand(SqlQuery, DBConnection))
            {
                try
                {
                    // The cast sorts the outcomes. DBNull or a value of another type throws
                    // InvalidCastException, and a missing row gives null, which throws
                    // NullReferenceException for a value type T; both cases return notFoundValue.
                    // For a reference type T, a missing row simply returns null. Other failures,
                    // such as an OleDbException from bad SQL, reach the last catch. For example,
                    // SelectRealValue<double>(q, 0, -1) gives 0 for an empty result and -1 for a
                    // syntax error.
                    return (T)sc.ExecuteScalar();
                }
                catch (InvalidCastException)
                {
                    return notFoundValue;
                }
                catch (NullReferenceException)
                {
                    return notFoundValue;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в SelectRealScalarValue:" + ex.Message);

                    return queryErrorValue;
                }
            }
        }

        public bool SelectBoolean(string SqlQuery)
        {
            DateTime start = DateTime.Now;

            using (OleDbCommand sc = new OleDbCommand(SqlQuery, DBConnection))
            {
                bool res;
                try
                {
                    // Convert.ToBoolean maps null (no row) to false and any non-zero number to
                    // true. DBNull, or a string other than True/False, throws and is turned into
                    // false, so false also covers failure.
                    try { res = Convert.ToBoolean(sc.ExecuteScalar()); }
                    catch (Exception sr) 
                    { 
                        Console.WriteLine("Ошибка в SelectBoolean:" + sr.Message); 
                        res = false; 
                    }
                }
                finally { this.WriteLog("SelectBoolean", start); }
                return res;
            }
        }

        public int SelectScalarValue(string SqlQuery, params object[] Parameters)
        {
            DateTime start = DateTime.Now;

            string da = "";

            // Values are spliced into the SQL text by String.Format, so ("Select Count(*) from T
            // where ID={0}", 7) becomes ...where ID=7. With no values the query is used as is, so
            // literal braces do not break Format.
            if (Parameters.Length > 0) da = String.Format(SqlQuery, Parameters); else da = SqlQuery;
            // This entry is written before the call and the delegated overload writes its own, so
            // each call logs two entries when logging is on.
            this.WriteLog("SelectScalarValue", start);
            return SelectScalarValue(da);
        }

        public String SelectStringValue(string SqlQuery)
        {
            DateTime start = DateTime.Now;

            string res = "";

            using (OleDbCommand sc = new OleDbCommand(SqlQuery, DBConnection))
            {
                try
                {
                    try
                    {
                        // A missing row returns null without throwing, because casting null to
                        // string succeeds. DBNull or a non-string column throws and gives "".
                        res = (string)sc.ExecuteScalar();
                    }
                    catch (Exception sr) 
                    { 
                        Console.WriteLine("Ошибка в SelectStringValue:" + sr.Message); 
                        res = ""; 
                    }
                }
                finally { this.WriteLog("SelectStringValue", start); }
                return res;
            }
        }

        public int ExecuteInsertCommand(string SqlQuery, string SourceTable, string SourcePK)
        {
            DateTime start = DateTime.Now;

            int res = 0;

            using (OleDbCommand comm = new OleDbCommand(SqlQuery, DBConnection))
            {
                // Errors from the insert itself are not caught and reach the caller, and a
                // statement that affects no rows returns 0.
                if (comm.ExecuteNonQuery() > 0)
                {
                    // ключ строки, добавленной этим соединением, а не наибольший в таблице
                    res = SelectScalarValue("Select @@IDENTITY");
                }

                this.WriteLog("ExecuteInsertCommand", start);

                // If the identity query fails, SelectScalarValue makes the result -1.
                return res;
            }
        }

        public int ExecuteUpdateCommand(string SqlQuery)
        {
            DateTime start = DateTime.Now;

            using (OleDbCommand comm = new OleDbCommand(SqlQuery, DBConnection))
            {
                // Returns the number of affected rows. Exceptions propagate, and when one is
                // thrown no log entry is written.
                int res = comm.ExecuteNonQuery();

                this.WriteLog("ExecuteUpdateCommand", start);

                return res;
            }
        }

        public int ExecuteDeleteCommand(string SqlQuery)
        {
            DateTime start = DateTime.Now;

            using (OleDbCommand comm = new OleDbCommand(SqlQuery, DBConnection))
            {
                // Same contract as ExecuteUpdateCommand: the affected row count is returned and
                // exceptions are not caught.
                int res = comm.ExecuteNonQuery();

                this.WriteLog("ExecuteDeleteCommand", start);

                return res;
            }
        }

        public bool ExecuteDdlQuery(string DdlQuery)
        {
            DateTime start = DateTime.Now;

            using (OleDbCommand comm = new OleDbCommand(DdlQuery, DBConnection))
            {
                // Returns false for any failure and true otherwise, and the finally block logs the
                // timing on both paths.
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (Exception ex1)
                {
                    Console.WriteLine("Ошибка в ExecuteDdlQuery:"+ex1.Message);
                    return false;
                }
                finally { this.WriteLog("ExecuteDdlQuery", start); }
            }

            return true;
        }




    }

    public class SqlServerDatabase : IDatabase
    {
       /// <summary>
       /// Created and opened by OpenConnection, which throws out of the constructor on a failed
       /// open, so a constructed instance always starts with an open connection.
       /// </summary>
       public SqlConnection DBConnection;

        /// <summary>
        /// Подключение к базе данных SQL Server (проверка подлинности Windows)
        /// </summary>
        /// <param name="servername">Имя сервера, на котором располагается база данных</param>
      
        public SqlServerDatabase(String servername="(local)")
        {
            // Uses Windows authentication with no Initial Catalog, so the login's default database
            // is used until ConnectToDatabase switches it. Connect Timeout is 10 seconds.
            OpenConnection("Data Source="+servername+";Persist Security Info=True;Integrated Security=True;Connect Timeout=10;Encrypt=False");
        }

        
        public SqlServerDatabase(string server, string dbname, bool integratedsecurity, string user, string password, int timeout=10,bool persisit=true,bool encrypt=false)
        {
            string conString = "Data Source="+server+"; ";

            // An empty dbname leaves out Initial Catalog, as the one-argument constructor does.
            if (dbname.Length > 0) conString += "Initial Catalog = "+dbname+"; ";

            // With integratedsecurity true, user and password are ignored.
            if (!integratedsecurity) conString += "Integrated security=false; User ID=" + user + "; Password=" + password+";"; else conString += "Integrated security=true;";

            // Booleans format as True/False, which the connection string parser accepts. For
            // example, server srv, dbname Shop, integrated security and the defaults give: Data
            // Source=srv; Initial Catalog = Shop; Integrated security=true;Connect Timeout=10;
            // Encrypt=False; Persist Security Info=True;
            conString += "Connect Timeout="+timeout+"; Encrypt=" + encrypt+"; Persist Security Info="+persisit+";";

            // The bool result is discarded, so a failure shows up only as the exception that
            // OpenConnection rethrows.
            OpenConnection(conString);
        }



        private bool OpenConnection(string connectionString)
        {
            this.DBConnection = new SqlConnection(connectionString);

            try
            {
              
                this.DBConnection.Open();

                return true;
            }
            // сервер недоступен или вход не удался: ошибка - вызывающему, объекта с мёртвым соединением нет
            catch (Exception ex)
            { Console.WriteLine("Ошибка в SqlServerDatabase:" + ex.Message); throw; }
        }

        /// <summary>
        /// переключение между базами данных после успешного соединения
        /// </summary>
        /// <param name="dbname">Имя базы данных</param>
        public bool ConnectToDatabase(String dbname)
        {
            try
            {
                // ChangeDatabase needs an open connection. On failure the connection stays on its
                // current database and false is returned.
                this.DBConnection.ChangeDatabase(dbname);

                return true;
            }
            catch(Exception ex){Console.WriteLine("Ошибка в ConnectToDatabase:" + ex.Message); return false;}
        }

        /// <summary>
        /// Выборка таблицы из базы данных
        /// </summary>
        /// <param name="SqlQuery">Sql-запрос на выборку (SELECT ...)</param>
        /// <returns></returns>
        public DataTable SelectTableQuery(string SqlQuery)
        {
            // Only the Closed state triggers a reopen, and an exception from Open here lies
            // outside the try and reaches the caller.
            if (DBConnection.State == ConnectionState.Closed) DBConnection.Open();
            DataTable DataTable = new DataTable();

            // Errors are printed and the table is still returned, so this overload never returns
            // null, unlike the Access one.
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(SqlQuery, this.DBConnection);

                da.Fill(DataTable);
            }
            catch (Exception ex) { Console.WriteLine("Ошибка в SelectTableQuery:" + ex.Message); }

            return DataTable;
        }

        /// <summary>
        /// Выборка таблицы из базы данных с параметрами запроса
        /// </summary>
        /// <param name="SqlQuery">Sql-запрос на выборку (SELECT ...) с параметрами @Имя</param>
        /// <param name="queryParameters">Значения параметров</param>
        /// <returns></returns>
        public DataTable SelectTableQuery(string SqlQuery, params SqlParameter[] queryParameters)
        {
            if (DBConnection.State == ConnectionState.Closed) DBConnection.Open();
            DataTable DataTable = new DataTable();

            try
            {
                // SqlClient matches parameters by name, so each SqlParameter name must match an
                // @Name marker in SqlQuery.
                using (SqlCommand command = new SqlCommand(SqlQuery, this.DBConnection))
                {
                    command.Parameters.AddRange(queryParameters);

                    SqlDataAdapter da = new SqlDataAdapter(command);

                    da.Fill(DataTable);
                }
            }
            catch (Exception ex) { Console.WriteLine("Ошибка в SelectTableQuery:" + ex.Message); }

            return DataTable;
        }

        public bool SelectScalarValues(string SqlQuery, out int res1, out int res2)
        {
            DataTable dt = SelectTableQuery(SqlQuery);

            res1 = 0;
            res2 = 0;

            // No null check is needed, because SelectTableQuery returns a table even after an
            // error.
            if (dt.Rows.Count != 1) return false;

            foreach (DataRow r in dt.Rows)
            {
                try
                {
                    // As in the Access version, each value must be a SQL int (Int32). A bigint,
                    // smallint or NULL value makes the cast fail and return false.
                    res1 = (int)r[0];
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в SelectScalarValues:" + ex.Message);
                    return false;
                }

                try
                {
                    res2 = (int)r[1];
                }
                catch (Exception ex1)
                {
                    Console.WriteLine("Ошибка в SelectScalarValues:" + ex1.Message);
                    return false;
                }
            }
            return true;
        }

        public int SelectScalarValue(string SqlQuery)
        {
            int res = -1;

            // Unlike SelectTableQuery, this method does not reopen a closed connection; that
            // failure is caught and becomes -1.
            SqlCommand sc = new SqlCommand(SqlQuery, DBConnection);

            try
            {
                // No row, NULL or a non-int result all end in -1, and so does a genuine -1 value.
                res = (int)sc.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в SelectScalarValue:" + ex.Message);
                res = -1;
            }
            return res;
        }

        /// <summary>
        /// Скалярная функция-запрос с параметрами - можно использовать обычную string-у - format+параметры
        /// </summary>
        /// <param name="SqlQuery">Запрос типа {0} {1} {2}</param>
        /// <param name="Parameters">Любое кол-во параметров (или вообще нет)</param>
        /// <returns></returns>
        public int SelectScalarValue(string SqlQuery, params object[] Parameters)
        {
            string sqry= "";

            // Splices values the same way as the Access overload: they go into the SQL text
            // through String.Format, and the text is used unchanged when no values are given.
            if (Parameters.Length > 0) sqry=String.Format(SqlQuery, Parameters); else sqry=SqlQuery;
           return SelectScalarValue(
                                       sqry
                                   );
        }

        public String SelectStringValue(string SqlQuery)
        {
            string res = "";

            SqlCommand sc = new SqlCommand(SqlQuery, DBConnection);

            try
            {
                // No row yields null rather than "", because the cast of null succeeds. DBNull or
                // a non-string value gives "".
                res = (string)sc.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка в SelectStringValue:" + ex.Message);
                res = "";
            }
            return res;
        }

        /// <summary>
        /// Insert-выражения
        /// </summary>
        /// <param name="SqlQuery">Sql-выражение для Insert-а</param>
        /// <param name="SourceTable">таблица добавленной строки</param>
        /// <param name="SourcePK">имя первичного ключа добавленной таблицы; ключ - @@IDENTITY соединения</param>
        /// <returns></returns>
        public int ExecuteInsertCommand(string SqlQuery, string SourceTable, string SourcePK)
        {
            int res = 0;

            SqlCommand comm = new SqlCommand(SqlQuery, DBConnection);

            // Returns 0 when no row was inserted and -1 when the insert or the identity query
            // throws.
            try
            { 
                // @@IDENTITY has type numeric in SQL Server, so the query casts it to int; without
                // the cast, the (int) unboxing in SelectScalarValue would fail and give -1.
                if (comm.ExecuteNonQuery() > 0)
                {
                    // ключ строки, добавленной этим соединением, а не наибольший в таблице
                    res = SelectScalarValue("Select Cast(@@IDENTITY as int)");
                }
            }
            catch { return -1; }
            comm.Dispose();

            return res;
        }
        /// <summary>
        /// Update-выражения
        /// </summary>
        /// <param name="SqlQuery">Sql-выражение для Update</param>
        /// <returns></returns>
        public int ExecuteUpdateCommand(string SqlQuery)
        {
            // Reopens only from the Closed state, like SelectTableQuery. Errors from Open or from
            // the statement reach the caller.
            if (DBConnection.State == ConnectionState.Closed) DBConnection.Open();
            SqlCommand comm = new SqlCommand(SqlQuery, DBConnection);

            int res = comm.ExecuteNonQuery();
            comm.Dispose();

            return res;
        }

        /// <summary>
        /// Delete-выражения
        /// </summary>
        /// <param name="SqlQuery">Sql-выражение для Delete</param>
        /// <returns></returns>
        public int ExecuteDeleteCommand(string SqlQuery)
        {
            // There is no reopen and no catch, so a closed connection or a failing statement
            // throws to the caller; otherwise the affected row count is returned.
            SqlCommand comm = new SqlCommand(SqlQuery, DBConnection);

            int res = comm.ExecuteNonQuery();

            return res;
        }
        /// <summary>
        /// Не объявленный в кодировках метод DataDefinitionLanguage
        /// </summary>
        /// <param name="DdlQuery">Текст выражения с командами языка DDL</param>
        /// <returns></returns>
        public bool ExecuteDdlQuery(string DdlQuery)
        {
            SqlCommand comm = new SqlCommand(DdlQuery, DBConnection);

            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On failure the method prints the message with at most the first 100 characters
                // of the statement, line breaks flattened to spaces. For example, a 250-character
                // script shows characters 0 to 99.
                string trq = (DdlQuery.Length >= 100) ? DdlQuery.Substring(0, 100) : DdlQuery;

                Console.WriteLine(ex.Message + "\r\n" + trq.Replace("\r\n", " ") + "\r\n");

                return false;
            }

            return true;
        }

        public Int32 ExecuteProcedure(string CommandText)

        {
            int res = 0;

            // ExecuteScalar returns the first column of the first row, so CommandText should end
            // by selecting one int, as the batch from Context.DatabaseCommand.GetCommandText does
            // with Select @res. A null result, a non-int value or any error gives 0, which can
            // also be a real result.
            SqlCommand comm = new SqlCommand(CommandText, DBConnection);

            try
            {
                res=(Int32)comm.ExecuteScalar();
                return res;
            }
            catch(Exception ex)
            {
                Console.WriteLine("Ошибка в ExecuteProcedure:" + ex.Message);
                return 0;
            }
        }
    }
}
