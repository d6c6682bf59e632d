namespace Ixtario.MetaData
{
    /// <summary>
    /// Values are grouped by tens: plain SQL statements use 0 to 7, TSQL procedures 20 to 22, TSQL
    /// functions 30 to 32, and other kinds start at 40. The gaps leave room to add members to a
    /// group without renumbering the later groups. The numbers are explicit, so changing any
    /// existing one changes the meaning of any value already stored as an integer.
    /// </summary>
    public enum ExpressionType
    {
        /// <summary>
        /// SQL-запрос - Выборка данных
        /// </summary>
        SQL_select = 0,

        /// <summary>
        /// SQL-запрос - Обновление данных
        /// </summary>
        SQL_update = 1,

        /// <summary>
        /// SQL-запрос - Удаление данных
        /// </summary>
        SQL_delete = 2,

        /// <summary>
        /// SQL-запрос - Вставка данных
        /// </summary>
        SQL_insert = 3,

        /// <summary>
        /// SQL-запрос - Выборка новой записи
        /// </summary>
        SQL_select_new = 4,

        /// <summary>
        /// SQL-запрос - Ограничения внешнего ключа
        /// </summary>
        SQL_restriction = 5,

        /// <summary>
        /// SQL-запрос - Заранее Скомпилированная процедура по принципу "Вставка или обновление"
        /// </summary>
        SQL_for_update_procedure = 6,

        /// <summary>
        /// SQL-запрос - Создание индексированного представления с учетом ограничений
        /// </summary>
        SQL_indexed_view = 7,


        /// <summary>
        /// TSQL-процедура - Создание набора записей
        /// </summary>
        TSQL_Procedure_insert = 20,

        /// <summary>
        /// TSQL-процедура - Обновление набора записей
        /// </summary>
        TSQL_Procedure_update = 21,

        /// <summary>
        /// TSQL-процедура - Удаление набора записей
        /// </summary>
        TSQL_Procedure_delete = 22,


        /// <summary>
        /// TSQL-функция - проверка зависимостей между контейнерами или их членами
        /// </summary>
        TSQL_Function_check = 30,

        /// <summary>
        /// TSQL-функция - инициализация одной или нескольких записей в различных таблицах
        /// </summary>
        TSQL_Function_init = 31,

        /// <summary>
        /// TSQL-функция - вспомогательная функция для проверки утверждения 
        /// в хранимой функции или для получения специфической запрошенной 
        /// информации о системе в целом, или о таблицах
        /// </summary>
        TSQL_Function_system = 32,


        /// <summary>
        /// Далее - прочие типы выражений
        /// </summary>
        CSharp_ClassDefinition = 40,
    }
}
