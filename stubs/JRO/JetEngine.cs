// Заглушка COM-библиотеки Microsoft Jet and Replication Objects (JRO, CLSID DE88C160-FF2C-11D1-BB6F-00C04FAE22DA):
// только вызываемый член JetEngine.CompactDatabase (AccessDatabase.CompactDatabase).
// Сжимает базу заглушки OleDb (SQLite): VACUUM INTO пишет сжатую копию в файл назначения.
using System.Data.OleDb;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            using (OleDbConnection conn = new OleDbConnection(SourceConnection))
            {
                conn.Open();
                OleDbCommand command = conn.CreateCommand();
                command.CommandText = "VACUUM INTO ?";
                command.Parameters.Add(new OleDbParameter("?", OleDbConnection.DataFile(Destconnection)));
                command.ExecuteNonQuery();
            }
        }
    }
}
