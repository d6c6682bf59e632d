// Заглушка COM-библиотеки Microsoft Jet and Replication Objects (JRO, CLSID DE88C160-FF2C-11D1-BB6F-00C04FAE22DA):
// только вызываемый член JetEngine.CompactDatabase (AccessDatabase.CompactDatabase).
// Пока только компилируется; сжатие базы заглушки OleDb (SQLite) появится вместе с ней.
using System;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            throw new NotImplementedException("JRO.JetEngine.CompactDatabase");
        }
    }
}
