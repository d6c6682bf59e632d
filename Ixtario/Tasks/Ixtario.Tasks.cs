/*
 * Base for a task tied to a SQL Server database: the constructor stores the id and connection,
 * then opens the connection if it is not open. Subclasses override the start, shutdown and pause
 * hooks, which otherwise return true.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    public class Task
    {
        SqlServerDatabase bs;

        int bt;

        public Task(SqlServerDatabase connection, int idTask)
        {    
            IDTask = idTask;
            Connection = connection;

            // A null connection or a failed open is caught and printed to the console, so
            // construction still succeeds and the connection may stay closed.
            try { if (!(Connection.DBConnection.State == ConnectionState.Open))
            Connection.DBConnection.Open();
            }
            catch (Exception ex) { Console.WriteLine("Ошибка в Task:"+ex.Message); }
            
        }

        public SqlServerDatabase Connection{ get{return bs;} set{bs=value;}}
        public int IDTask { get { return bt; } set { bt = value; } }


        public virtual bool Start() { return true; }

        public virtual bool Shutdown() { return true; }

        public virtual bool Pause() { return true; }
        
    }
}
