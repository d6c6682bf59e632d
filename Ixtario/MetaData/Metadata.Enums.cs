namespace Ixtario.MetaData
{
// Метаданные: перечисления, значения которых хранятся в таблицах метаданных
public static partial class Metadata
	{
    // Тип выражения в [mExpression].ExpressionType (коды - ExpressionType)
       public enum ExpressionTypes
           {
           SqlQuery = ExpressionType.SQL_select,
           SqlNew = ExpressionType.SQL_select_new,
           SqlRestriction = ExpressionType.SQL_restriction,
           SqlIndexedView = ExpressionType.SQL_indexed_view,
           CheckFunction = ExpressionType.TSQL_Function_check,
           InitFunction = ExpressionType.TSQL_Function_init
           }

    // Тип свойства в [mMember].MemberType: 2 - ссылка на класс, 5 - не входит в конструктор класса
       public enum MemberType
           {
           Data = 1,
           Tdata = 3
           }

    // Роль свойства в [mMember].MemberRole: 1-4 - ключ, тип, заголовок, состояние (RequiredClassFields)
       public enum MemberRole
           {
           Class = 0
           }

    // Элемент управления свойства в [mContent].Interface; 0-5 - элементы enumInterface
       public enum ControlTypes
           {
           Height = 6
           }

    // Уникальность значений домена в [mDomaintype].Uniqueness
       public enum UniqenessTypes
           {
           ForAll = 0
           }
	}
}
