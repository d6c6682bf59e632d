using AHash;
using Ixtario.DataBase;
using Ixtario.Classes;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Управляющий модуль
    /// </summary>
    public class ControlModule : Task
    {

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="connection">SQL-соединение</param>
        public ControlModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
        }
    }
}
