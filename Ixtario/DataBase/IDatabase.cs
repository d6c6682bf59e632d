/*
 * Declares database access whose methods take SQL text. The delete, insert and update commands
 * return an int, and the other methods read scalars, a string or a DataTable.
 */
using System;

namespace Ixtario.DataBase
{
    public interface IDatabase
    {
        int ExecuteDeleteCommand(String SqlQuery);

        int ExecuteInsertCommand(String SqlQuery, String SourceTable, String SourcePK);

        int ExecuteUpdateCommand(String SqlQuery);

        int SelectScalarValue(String SqlQuery, params object[] Parameters);

        bool SelectScalarValues(String SqlQuery, out Int32 res1, out Int32 res2);

        string SelectStringValue(String SqlQuery);

        System.Data.DataTable SelectTableQuery(String SqlQuery);
    }
}
