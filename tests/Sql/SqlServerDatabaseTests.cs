/*
 * Runs each SqlServerDatabase wrapper against the server database. The first test follows one
 * GuardSession row through insert, several kinds of read, update and delete. The second feeds
 * invalid statements and checks each wrapper's failure result: an empty table, -1, 0, false or an
 * exception. It then checks that the same connection still answers.
 */
using System;
using System.Data;
using Xunit;
using Ixtario.DataBase;

namespace Tests
{
    // Обёртки SqlServerDatabase над заглушкой SqlClient (PostgreSQL)
    public class SqlServerDatabaseTests
    {
        [Fact]
        public void WrappersSelectInsertUpdateDelete()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            // The table and key column names are passed along, and the new key comes back as the
            // result.
            int id = db.ExecuteInsertCommand("INSERT INTO GuardSession (IDLine,StartSession) VALUES (77,'2024-12-25T10:11:12');", "GuardSession", "ID");
            Assert.True(id > 0);

            // The bracketed table name is accepted the same way as the plain one used elsewhere.
            DataTable t = db.SelectTableQuery("SELECT * FROM [GuardSession] WHERE ID=" + id);
            Assert.Equal(77, t.Rows[0]["IDLine"]);
            Assert.Equal(new DateTime(2024, 12, 25, 10, 11, 12), t.Rows[0]["StartSession"]);
            Assert.Equal(DBNull.Value, t.Rows[0]["EndSession"]);
            // The {0} placeholder is filled with id before the query runs.
            Assert.Equal(77, db.SelectScalarValue("SELECT IDLine FROM GuardSession WHERE ID={0}", id));
            Assert.Equal(1, db.SelectScalarValue("SELECT COUNT(*) FROM GuardSession WHERE ID=" + id));
            int a, b;
            // The two out integers receive the first row's two columns in order, and the result is
            // true when a row was found.
            Assert.True(db.SelectScalarValues("SELECT ID, IDLine FROM GuardSession WHERE ID=" + id, out a, out b));
            Assert.Equal(new[] { id, 77 }, new[] { a, b });
            Assert.Equal("Relay", db.SelectStringValue("SELECT TOP 1 ClassName FROM mClass WHERE IDClass >= 1300 ORDER BY IDClass"));
            // ExecuteProcedure returns the scalar produced by the Select.
            Assert.Equal(1, db.ExecuteProcedure("Select [dbo].[CheckObjectNumber](0, 5)"));

            Assert.Equal(1, db.ExecuteUpdateCommand("UPDATE GuardSession SET EndSession='2024-12-26T00:00:00' WHERE ID=" + id));
            Assert.Equal(1, db.ExecuteDeleteCommand("DELETE FROM GuardSession WHERE ID=" + id));
            Assert.Empty(db.SelectTableQuery("SELECT * FROM GuardSession WHERE ID=" + id).Rows);
        }

        [Fact]
        public void BadStatementGoesDownTheErrorPath()
        {
            SqlServerDatabase db = EntityModelTests.Db();
            // Unlike the earlier reads, these failures come back as values instead of exceptions.
            Assert.Equal(0, db.SelectTableQuery("SELECT * FROM NoSuchTable").Columns.Count);
            Assert.Equal(-1, db.SelectScalarValue("SELECT NoSuchColumn FROM GuardSession"));
            Assert.Equal(-1, db.ExecuteInsertCommand("INSERT INTO GuardSession (NoSuchColumn) VALUES (1)", "GuardSession", "ID"));
            Assert.Equal(0, db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[InsertRelay] @NoSuchParameter = 1; Select @id"));
            Assert.False(db.ExecuteDdlQuery("CREATE TABLE GuardSession (ID int)"));
            // ExecuteUpdateCommand is the one wrapper here that lets the error out.
            Assert.ThrowsAny<Exception>(() => db.ExecuteUpdateCommand("UPDATE NoSuchTable SET A=1"));
            // After the failed statements, the same object still runs queries.
            Assert.Equal(1, db.SelectScalarValue("SELECT COUNT(*) FROM mClass WHERE IDClass=1000"));
            // The constructor itself throws when the password is wrong.
            Assert.ThrowsAny<Exception>(() => new SqlServerDatabase("127.0.0.1", "Ixtario", false, "sa", "wrong"));
        }
    }
}
