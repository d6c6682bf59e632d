/*
 * Holds three shared OleDb connections as static volatile fields; nothing here opens, assigns or
 * closes them.
 */
using System.Windows.Forms;
using System.Data.OleDb;


namespace UsbPribors
{
    public static class DBConnectionManager
    {
        static public volatile OleDbConnection connIntegr;
        static public volatile OleDbConnection connGraph;
        static public volatile OleDbConnection connArchiv;
      
    }
}
