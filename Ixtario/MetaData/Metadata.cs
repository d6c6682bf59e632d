/*
 * Reads and writes the metadata of a class model kept in an Access database, reached through the
 * shared mdb field: classes linked by IDParent, their members, member contents, bounds, enum
 * items, domains, fields, tables, datatypes and indexes. The static helpers walk the IDParent
 * links to build descendant and ancestor id lists, caption paths and levels. SetClassesLevel and
 * SetClassAttributes store these on mClass rows, and later queries splice the stored lists into IN
 * clauses. Most nested record classes read one row by id in their constructor, pull related
 * records through static FindInstance pools keyed by id, and write back through Save methods,
 * which insert when the id is 0 and update otherwise; the overloads taking a SqlServerDatabase
 * mostly insert a copy into that database. Reference turns a member's bounds and dependence rows
 * into SQL text for lookup, check, join and initial-value queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Ixtario.DataBase;			
namespace Ixtario.MetaData
{
// Метаданные
public static partial class Metadata
	{
		/// <summary>
		/// Shared wrapper for the metadata database. Every helper query, every record constructor
		/// and every Save overload without a database argument goes through it, so it must be
		/// assigned before any member of Metadata or its nested classes is used.
		/// </summary>
		public static AccessDatabase mdb;
		//Расположение ссылочного свойства ======================================================================= 
         public static PropertyLocation FindReferenceLocation(int idmember, int idclass)
         {
             // The class that declares the given member; its descendants are accepted as reference
             // targets below.
             int refclass=mdb.SelectScalarValue("Select IDClass from [mMember] where IDMember="+idmember);
             // Finds a reference member (MemberType 2) declared on the class or any of its
             // ancestors whose content points at the referenced class or any of its descendants.
             int idmem = mdb.SelectScalarValue(" Select Distinct [mMember].IDMember from [mMember] left join [mContent] on [mMember].IDMember=[mContent].IDMember "
                 + " where [mMember].MemberType=2  and [mMember].IDClass in("+idclass+", "+mdb.SelectStringValue("Select ParentList from mClass where IDClass="+idclass)+") "
                 + " and [mContent].ReferClass in ("+refclass+", "+mdb.SelectStringValue("Select ChildrenList from mClass where IDClass="+refclass)+")");
             // If no matching member is found, the scalar result is passed through as it comes
             // back, so PropertyLocation receives whatever the query returns for an empty result.
             return new PropertyLocation(mdb, idmem);
         }
		
// Записать sql-строку =============================================================================================
         public static void WriteSqlString(int idc, int idm, int qt, int ql, string sql)
         {
             // Single quotes in the expression are doubled so the text stays inside its SQL
             // literal; an existing row for the same class, member, type and number is
             // replaced.
             using (OleDbCommand del = new OleDbCommand("Delete from [mExpression] where IDClass=@IDClass and IDMember=@IDMember and ExpressionType=@ExpressionType and ExpressionNumber=@ExpressionNumber", mdb.DBConnection))
             {
                 // OleDb binds these values by position, not by name, so the four AddWithValue
                 // calls must stay in the same order as the markers in the delete text.
                 del.Parameters.AddWithValue("@IDClass", idc);
                 del.Parameters.AddWithValue("@IDMember", idm);
                 del.Parameters.AddWithValue("@ExpressionType", qt);
                 del.Parameters.AddWithValue("@ExpressionNumber", ql);
                 // The old row is removed first so that the insert below leaves one expression per
                 // class, member, type and number. If the delete finds nothing, the insert still
                 // runs and simply adds the row.
                 del.ExecuteNonQuery();
             }
             // Unlike the delete, the insert is built as text. Only the expression needs quoting,
             // because the four ids are integers and format as plain digits, with a leading minus
             // if negative.
             mdb.ExecuteInsertCommand ( "Insert into [mExpression] (IDClass, IDMember, ExpressionType, ExpressionNumber, Expression) values ("
+ idc+", "+idm+", "+qt+", "+ql+",'"+sql.Replace("'", "''")+"')", "mExpression", "ID");
         }

// Экранирует кавычки в строковом значении SQL =====================================================================
         private static string EscapeSql(string value)
         {
             // A null value becomes an empty string, so callers can always wrap the result in
             // quotes.
             if (value == null) return "";
             // Used by the save methods and by ValueExpression. For example O'Neil becomes
             // O''Neil, which reads back as the original text inside a quoted SQL literal.
             return value.Replace("'", "''");
         }
		                  
      //находим и зникаем замену старого значения на новое - для сложых свойств =============================================================================
      private static string ReplacePropertyMark (int IDMember, string val, string sql)
        {
           // The mark is "?0" followed by the member id padded to seven digits, so member 42 is
           // found as "?00000042".
           string find="?0"+string.Format("{0:D7}", IDMember);
           // Every occurrence of the mark is substituted, including one at position zero.
           if (sql.IndexOf(find)>=0) sql=sql.Replace(find, val);
               // When the mark is absent the text comes back unchanged. Ids wider than seven
               // digits keep all their digits, so member 12345678 is searched as ?012345678.
               return sql;
        }

     // Преобразует значение ячейки (для записи в СУБД)------------------------------------------------ 
        public static string ValueExpression(int DataFormat, string value = "", string DefaultValue="")
          {
          // The literal word null, in any case, is passed through untouched for every format.
          if (value.ToLower()=="null") return value;
            // Precondition: value must not be null, since ToLower runs on it first. Examples:
            // format 3 with O'Neil gives 'O''Neil'; format 4 with an empty value and default NOW
            // gives now; format 2 with an empty value and default 5 gives 5.
            switch (DataFormat)
              {
                  // Format 0 always writes Null, whatever value was given.
                  case 0: value = "Null"; break;
                  // Format 1 is written unquoted; an empty value takes the default unquoted, and
                  // with no default it stays empty.
                  case 1: 
                            // An empty value with an empty default leaves the result empty, so the
                            // caller gets an empty string rather than Null.
                            if (value.Length == 0)
                                { if (DefaultValue.Length > 0) value = DefaultValue; }
                            break;
                  // Format 2 quotes a given value, but an empty value takes the default without
                  // quotes.
                  case 2:   if (value.Length == 0)
                              {
                                // The default is used as written, with no quotes and no escaping,
                                // so it must already be valid SQL such as Null or a number.
                                if (DefaultValue.Length > 0) value = DefaultValue; 
                              }
                            else
                                value = "'" + EscapeSql(value) + "'"; break;
                  // Format 3 quotes both the value and the default; with neither, the result is an
                  // empty string.
                  case 3:  if (value.Length == 0)
                            {
                                // Example: an empty value with the default It's gives 'It''s'.
                                if (DefaultValue.Length > 0) value = "'" + EscapeSql(DefaultValue) + "'";
                            }
                            else value = "'" + EscapeSql(value) + "'"; break;
                  // Format 4 keeps the keyword now unquoted for the value or the default; anything
                  // else is quoted.
                  case 4: 
                        if (value.Length == 0)
                            {
                            if (DefaultValue.Length > 0) 
                                {
                                // The test for now ignores case, but the output is always the
                                // lower-case word now without quotes, so it enters the statement
                                // as a bare keyword rather than as text.
                                if (DefaultValue.ToLower()=="now")
                                    { value = "now";}
                                 else
                                    { value = "'" + EscapeSql(DefaultValue) + "'";}
                                }
                            }
                        else
                            {
                            // Same rule as for the default: NOW or Now typed as the value also
                            // become the bare keyword now.
                            if (value.ToLower() == "now")
                                {value = "now";}
                             else
                                {value = "'" + EscapeSql(value) + "'";}
                            }
                        break;
              }
            // Formats outside 0 to 4 return the value unchanged.
            return value;
         }
      
     //Является потомком ==============================================================================================
        public static bool IsChild(AccessDatabase metadb, int ParentClass,int ChildClass)
        {
             // The parent counts as its own descendant, so IsChild(x, x) is true.
             string Dia = ParentClass.ToString() + ", " + metadb.SelectStringValue("Select ChildrenList from [mClass] where IDClass="+ParentClass);

            // ChildrenList is stored as "0" when a class has no children, so the IN list stays
            // valid SQL.
            if (metadb.SelectScalarValue("Select count(*) from [mClass] where IDClass = "+ChildClass+" and IDClass in ("+Dia + ")") > 0)
               {return true;}else{return false;}
        }

     //Нормализовать строку id классов ========================================================================================
        public static string NormalizeClassIdString(string classidlist, bool withoutabstract=true)
        {
            string sql="";
            // With withoutabstract, only rows whose ClassType is above 1 survive. Otherwise every
            // listed id that exists in mClass is kept, whatever its type.
            if (withoutabstract)
              { sql = "Select * from mClass where ClassType>1 and IDClass in(" + classidlist + ") order by IDClass"; }
            else
              {sql = "Select * from mClass where IDClass in(" + classidlist + ") order by IDClass"; }
             
            // The input string is reused to build the result.
            classidlist="";
            // The list is spliced into IN as given, so it must be a comma-separated list of
            // integers. Ids with no mClass row disappear, and each row comes back once however
            // often its id was listed.
            DataTable dt = mdb.SelectTableQuery(sql);
            foreach (DataRow row in dt.Rows)
		    {
			    if (classidlist.Length > 0) classidlist +=",";
			    // Rows arrive sorted by IDClass, so the result is ascending and free of repeats.
			    // For example, input 7, 3, 7, 5 with every class of type 2 gives 3,5,7.
			    classidlist += row[ "IDClass" ];
		    }
            // An empty result becomes "0" so the list can still be placed inside IN (...).
            if (classidlist.Length == 0) classidlist += "0";
            return classidlist;
        }


   //Диапазоны id потомков =============================================================================================  
        public static string GetChildrenDiapason(int idclass, bool withoutabstract = true, bool withoutparent = false)
         {
         // ChildrenList is the stored, normalized list written by SetClassAttributes, and it holds
         // 0 for a class without children, so the IN lists below stay valid.
         string cdia = mdb.SelectStringValue("Select ChildrenList from mClass where IDClass=" + idclass);
         // By default the class itself is put in front. For class 10 with ChildrenList 11,12 the
         // working list becomes 10, 11, 12.
         if (!withoutparent) cdia = idclass.ToString() + ", " + cdia;
         // The same filter goes into both aggregate queries and, through withoutabstract, into
         // NormalizeClassIdString, so the bounds and the final list agree on which classes count.
         string x = withoutabstract ? " ClassType>1 and " : "";
         int min = mdb.SelectScalarValue("Select Min(IDClass) from mClass where " + x + " IDClass in(" + cdia + ")");
         int max = mdb.SelectScalarValue("Select Max(IDClass) from mClass where " + x + " IDClass in(" + cdia + ")");
         // If no class qualifies, both aggregates give the same value and the fragment becomes an
         // equality on it. Otherwise the classes themselves are listed: their ids need not be
         // contiguous, and another class may lie between min and max.
         if (min == max) return " = " + min.ToString();
         // Example: with 10, 11 and 12 all of type 2, min is 10 and max is 12, so the fragment is
         // in (10,11,12). If only 11 qualified, min and max would both be 11 and the fragment
         // would be = 11. The fragment starts with its operator, so callers place it straight
         // after a type column.
         return " in (" + NormalizeClassIdString(cdia, withoutabstract) + ")";
         }

     //Устанавливает атрибут уровня класса ================================================================================
       public static void SetClassesLevel(int idclass=0,int ClassLevel=0)
        {
            // With the defaults, the children of IDParent 0 are the roots and get level 0.
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass);
            // Depth-first from the given parent: each child gets ClassLevel, then its members are
            // renumbered, then its own children are visited with ClassLevel+1. Roots get 0, their
            // children 1 and grandchildren 2. The IDParent links must form a tree, since a loop
            // would make the recursion endless.
            foreach (DataRow row in dt.Rows)
                {
                    mdb.ExecuteUpdateCommand("Update [mClass] set ClassLevel=" + ClassLevel.ToString() + " where IDClass=" + ((int)row["IDClass"]).ToString());
                    // Member renumbering is tied to this walk, so every class reached from the
                    // starting parent has its MemberIndex values rewritten on each call, not only
                    // the class that changed.
                    SetPropertiesIndex((int)row["IDClass"]);
                    SetClassesLevel((int)row["IDClass"], ClassLevel+1);
                }
        }
     //Устанавливает порядок свойств в классе =================================================================================================
       public static void SetPropertiesIndex(int idclass)
        {
            // Renumbers members from 1 in their current MemberIndex order, closing gaps and
            // duplicates; for example 3, 7, 7 become 1, 2, 3.
            int i=0;
            // Rows that share a MemberIndex come back in whatever order the database gives, since
            // the sort has no second key. Two members with the same index may therefore end up in
            // either order.
            DataTable dt = mdb.SelectTableQuery("Select * from [mMember] where IDClass=" + idclass+" order by MemberIndex");
            foreach (DataRow row in dt.Rows)
                
                {i++;
                    // One update per member. The table was read in full above, so the rewritten
                    // numbers cannot change the order being walked.
                    mdb.ExecuteUpdateCommand("Update [mMember] set MemberIndex=" + i.ToString() + " where IDMember=" + ((int)row["IDMember"]).ToString());
                
                }
        }

    //Устанавливает поля класса, задаваемые из кода ====================================================================================
        public static void SetClassAttributes(int idc=0)
         {
             string sql = "";
                 // With idc 0, every class whose ClassType is above 0 is refreshed in ClassLevel
                 // order. With any other idc, only that class is refreshed, whatever its type.
                 if (idc ==0)
                    { sql = "Select * from [mClass] where ClassType>0 order by ClassLevel"; }
                 else
                    {sql = "Select * from [mClass] where IDClass="+idc; }

                 DataTable dt = mdb.SelectTableQuery(sql);
                 string cl, pl, cp;
                 foreach (DataRow row in dt.Rows)
                 {
                     // The seed 0 keeps the raw list non-empty, and NormalizeClassIdString then
                     // drops it. Class 10 with descendants 11 (whose child is 13) and 12 yields
                     // raw 0,11,13,12 and stored 11,12,13.
                     cl = NormalizeClassIdString(GetChildrenList((int)row["IDClass"], "0"), false);
                     // The ancestor walk runs to the root, because stop id 0 never matches. Class
                     // 13 under 11 under 10 gives raw 0,11,10 and stored 10,11.
                     pl = NormalizeClassIdString(GetParentList((int)row["IDClass"], "0",0), false);
                     // The path is built from captions by GetClassPath, for example A->B->C for
                     // the chain 10, 11, 13. The stored lists and path are only as current as the
                     // last call to this method.
                     cp = GetClassPath((int)row["IDClass"],"");
                     // The id lists come from NormalizeClassIdString and contain only digits and
                     // commas, so only the path needs its quotes doubled.
                     mdb.ExecuteUpdateCommand("Update [mClass] set ChildrenList='" +cl+"', ParentList='"+pl+"',ClassPath='"+EscapeSql(cp)+"' where IDClass=" + ((int)row["IDClass"]).ToString());
                 }
        }

    //Получить спиcок идентифкаторов всех классов-потомков от параметра =============================================================================================
        public static string GetChildrenList(int idclass, string ChildrenList)
        {
            // Preorder walk: each child is appended, then its whole subtree, before the next
            // sibling. With 10 having children 11 (whose child is 13) and 12, GetChildrenList(10,
            // "") returns 11,13,12.
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass);
            foreach (DataRow row in dt.Rows)
                {
                  // The separator is added only when the list already has text, so both an empty
                  // seed and a seed of 0 work.
                  if (ChildrenList.Length > 0) ChildrenList += ",";
                  ChildrenList += row["IDClass"];
                  // The growing string is passed down and handed back. A child without children
                  // returns it unchanged, because by then it already holds at least that child.
                  ChildrenList = GetChildrenList((int)row["IDClass"], ChildrenList);
                }
            // A class without descendants gives "0", which NormalizeClassIdString later removes
            // since no class has id 0.
            if (ChildrenList.Length == 0) ChildrenList = "0";
             return ChildrenList;
        }
 
    //Получить спиcок идентифкаторов всех классов-предков от параметра =============================================================================================
        public static string GetParentList(int idclass, string ParentList, int idparent = 0)
        {
            // Walks upward, nearest ancestor first: for class 13 under 11 under 10, where 10 is a
            // root, the result is 11,10.
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            foreach (DataRow row in dt.Rows)
            {
                // The root test comes before the append, so 0 is never added as a parent, and a
                // stop id of 0 means the walk goes all the way to the root.
                if ((int)row["IDParent"] == 0)
                    {
                        break; 
                    }
                 if (ParentList.Length > 0) ParentList += ",";
                 ParentList += row["IDParent"];
                 // The stop ancestor is included in the list before the walk ends.
                 if ((int)row["IDParent"] == idparent)
                    { 
                        break;
                    }
                ParentList = GetParentList((int)row["IDParent"],ParentList, idparent);
            }
            // Example: GetParentList(13, "", 11) gives 11 and stops there. An unknown class, or a
            // root with an empty seed, gives 0.
            if (ParentList.Length == 0) ParentList = "0";
        return ParentList;
        }
    
    //Определить общего предка =============================================================================================
         public static int GetCommonParent(int idclass, int idclass2)
          {          
             // A result of 0 means no shared ancestor was found. At the top the walk reaches
             // IDParent 0, whose query returns no row, so the loop body never runs.
             int newid=0;
             DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
				 foreach (DataRow row in dt.Rows)
					 {
                     string cl="";
					 // The full descendant list is rebuilt at each step. A deep tree therefore
					 // costs one query per class below every ancestor visited.
					 cl = GetChildrenList((int)row["IDClass"], cl);
                     // Only strict descendants are checked, so a class that is itself an ancestor
                     // of idclass2 is not returned for itself; the search continues to its parent.
                     if (mdb.SelectScalarValue("Select count(*) from [mClass] where IDClass="+idclass2+" and IDClass in("+cl+")")>0)
                              {newid=(int)row["IDClass"]; break;}
                      else
                            { newid=GetCommonParent((int)row["IDParent"], idclass2);}

					 }
             // Example: for siblings 11 and 12 under 10, class 11 has no descendant 12, so the
             // walk moves to 10. There the descendants 11,13,12 include 12, giving 10. For 10 and
             // 13 the answer is 10 at once.
             return newid;
          }
 
       // Получить пути класса ==========================================================================================
        public static string GetClassPath(int idclass, string ClassPath, int idclass2 = 0) 
        {
             // Captions are put in front while walking up, so the finished path reads from the top
             // class down, joined by ->.
             DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
             foreach (DataRow row in dt.Rows)
             {
                 if (ClassPath.Length > 0) 
                     ClassPath = "->" + ClassPath;
                 
                 // Example: 13 (caption C) under 11 (caption B) under 10 (caption A, a root) gives
                 // C, then B->C, then A->B->C.
                 ClassPath = row["ClassCaption"] + ClassPath;
                 
                 if ((int)row["IDParent"] == 0) 
                        {break;}
                 
                 // The stop test comes after the caption is added, so idclass2 itself appears in
                 // the path.
                 if ((int)row["IDClass"] == idclass2)
                     {break;}
                 
                 ClassPath = GetClassPath((int)row["IDParent"], ClassPath, idclass2);
             }
                 
             // An unknown idclass returns the seed unchanged, which is an empty string when called
             // from SetClassAttributes.
             return ClassPath;
       }

   // Заменяет имя внешнего свойства на выражение ==========================================================================================
       private static string ReplaceOuterProperty(string objsql, int idclass = 0)
       {
           string val = "";

           return val;
       }


  //Выбрать наиболее подходящий класс ============================================================================
       public static int GetAppropriateClass(int idclass, string SqlQuery)
        {
            // Returns 0 when no class on the path qualifies, because the walk ends at IDParent 0,
            // which has no row.
            int newid = 0;
            DataTable dt = mdb.SelectTableQuery("Select * from [mClass] where IDClass=" + idclass);
            string sql;
				 foreach (DataRow row in dt.Rows)
					 {
                     // Every ReplacedClassID in the query text is replaced by the current class
                     // id. The query must therefore return a single number that is positive when
                     // that class fits.
                     sql = SqlQuery.Replace("ReplacedClassID", row["IDClass"].ToString());
					 if (mdb.SelectScalarValue(sql)> 0) //выполняем запрос
                              {
                              newid=(int)row["IDClass"]; //получили нужный класс
                              break;
                              }
                      else
                            { newid=GetAppropriateClass((int)row["IDParent"], SqlQuery); }
					 }
             // Example: starting at 13 under 11 under 10, the query is tried for 13, then 11, then
             // 10, and the first positive result decides.
             return newid;
        }
 
   // Получить значение по умолчанию ==========================================================================================
       public static string GetDefaultValue(int DataFormat, string DefaultValue = "", bool AsSql = false)
          {
          // The literal word null is passed back as given, in any case.
          if (DefaultValue.ToLower()=="null") return DefaultValue; 
            // Unlike ValueExpression, nothing is escaped here. An empty default for formats 2 and
            // 4 gives Null, not an empty result.
            switch (DataFormat)
              {
                  case 0: DefaultValue = "Null";
                          break;
                  case 1: 
                          // Numeric defaults fall back to 0 when empty.
                          if (DefaultValue.Length == 0) DefaultValue="0";
                          break;
                  // Example: format 2 with abc gives 'abc' as SQL and abc for display. With no
                  // default it gives Null in both forms.
                  case 2: if (DefaultValue.Length == 0)
                              {DefaultValue="Null";}
                            else
                              {DefaultValue="'"+DefaultValue+"'";}
                              break;
                  case 3:  if (DefaultValue.Length==0)
                            {
                                // Format 3 gives an empty SQL string rather than Null when no
                                // default is set.
                                DefaultValue="''";
                            }
                            else DefaultValue = "'" + DefaultValue + "'"; break;
                  case 4: 
                        if (DefaultValue.Length == 0)
                            {
                                DefaultValue="Null";
                            }
                        else
                            {
                            // A now default becomes GetDate() rather than the bare now produced by
                            // ValueExpression, so the two helpers give different text for the same
                            // input.
                            if (DefaultValue.ToLower()!="now")
                                { DefaultValue = "'" + DefaultValue + "'";}
                              else
                                {DefaultValue="GetDate()";}
                            }
                        break;
              }
                // Without AsSql, quotes are stripped to give a display value; for example 'abc'
                // becomes abc.
                if (!AsSql) DefaultValue=DefaultValue.Replace("'","").Trim();
                // Every single quote is removed for display, including inner ones, so a default of
                // It's shows as Its.
                return DefaultValue;
         }
      // Выражение значения свойства ==========================================================================================
       public static string FieldExpression(string field, string DefStr)
          {
             string v = field;
             // A null or "null" default leaves the field bare; otherwise it is wrapped, for
             // example IsNull([T].[F],0).
             if (DefStr == null) return v;
             if (DefStr.ToLower() == "null") return v;
                // The default goes in unquoted and unchanged, so it must already be an SQL
                // expression, such as the one GetDefaultValue returns with AsSql set.
                v = "IsNull("+field+","+DefStr+")";
		    return v;
	      }
     // User crypt key (placeholder, the real 128-byte key is supplied separately)
        public static byte [] DefEncrKey = new byte[128];
    //основные классы для работы
       public class ClassData
	       {
        // внутренние данные
               public int IDClass;
               /// <summary>
               /// 0 marks a root, and every hierarchy walk in Metadata stops there.
               /// </summary>
               public int IDParent;
               /// <summary>
               /// Zero means the class has no table, and MyTable is then left null.
               /// </summary>
               public int IDTable;
               /// <summary>
               /// The shared helpers drop types of 1 or below when withoutabstract is set, and
               /// SetClassAttributes refreshes only types above 0.
               /// </summary>
               public int ClassType;
               public string ClassName;
               public string ClassCaption;
               public string ClassDescription;
               /// <summary>
               /// Static, so one value is shared by every ClassData object, not held per class.
               /// </summary>
               public static string ClassQuery;
               /// <summary>
               /// Depth written by SetClassesLevel: 0 for roots, and one more for each step down.
               /// </summary>
               public int ClassLevel;
               /// <summary>
               /// Caption chain such as A-&gt;B-&gt;C, as stored by SetClassAttributes.
               /// </summary>
               public string ClassPath;
               /// <summary>
               /// Stored ancestor ids, or 0 when there are none. It is readonly, so only the
               /// constructor sets it, and several queries splice it into IN lists next to IDClass.
               /// </summary>
               public readonly string ParentList;
               /// <summary>
               /// Stored descendant ids in ascending order, or 0 when there are none. Like
               /// ParentList, it is set only by the constructor.
               /// </summary>
               public readonly string ChildrenList;
               /// <summary>
               /// True only when the row's IDEntity equals its own IDClass; GetEntityID then
               /// returns the class itself.
               /// </summary>
               public bool IsSuperclass;
               /// <summary>
               /// Shared pool of loaded classes; FindInstance returns the pooled object so each id
               /// is read once per run.
               /// </summary>
               public static List<ClassData> Instances = new List<ClassData>();
               public ClassData ParentClass;
               /// <summary>
               /// Pooled table object, loaded only when IDTable is positive.
               /// </summary>
               public TableData MyTable;
               public RequiredClassFields ReqFields = null;// (обязательные поля класса)
               public List<ContentData> MemContents = null;// (конструктор целиком - все свойства, которые есть в классах)

               //Считать класс из базы и заполнить поля ========================================================================================
                public ClassData(int ID, bool compilationregime = false)
                    { 
                    // Defaults come first, so an id with no row gives an object with IDClass 0 and
                    // empty strings.
                    this.IDClass=0;
                    this.IDParent=0;
                    this.IDTable=0;
                    this.ClassType=0;
                    this.ClassName="";
                    this.ClassCaption="";
                    this.ClassDescription="";
                    this.ClassLevel=0;
                    this.ParentList ="";
                    this.ChildrenList ="";
                    this.ClassPath="";
                    DataTable dt=mdb.SelectTableQuery("Select * from [mClass] where IDClass="+ID);
                    foreach (DataRow row in dt.Rows)
		                {
			            this.IDClass = (int)row["IDClass"];
			            this.IDParent = (int)row["IDParent"];
			            this.IDTable = (int)row["IDTable"];
			            this.ClassType = (int)row["ClassType"];
			            // Name, caption and description are cast directly, so those columns must
			            // not hold null.
			            this.ClassName = (string)row["ClassName"];
			            this.ClassCaption = (string)row["ClassCaption"];
			            this.ClassDescription = (string)row["ClassDescription"];
			            this.ClassLevel = (int)row["ClassLevel"];
			            // Null list and path columns are left as empty strings.
			            if (!(row["ChildrenList"] == DBNull.Value)) this.ChildrenList =(string)row["ChildrenList"];
			            if (!(row["ParentList"] == DBNull.Value)) this.ParentList =(string)row["ParentList"];
                        if (!(row["ClassPath"] == DBNull.Value)) this.ClassPath = (string)row["ClassPath"];
                        // A class is a superclass when its IDEntity points to itself.
                        if ((int)row["IDEntity"] == (int)row["IDClass"]) IsSuperclass=true;
                        }
                     if (IDTable > 0) MyTable = TableData.FindInstance(IDTable); 
                     // Runs even when the class was not found, with IDClass 0.
                     ReqFields = new RequiredClassFields(mdb, this.IDClass, ParentList);
                    }

                //Создать конструктор целиком (по всем классам) ===========================================================================================
                    public void CreateMemContentsList()
                    {

                        // A new list is built on each call, replacing any earlier one.
                        MemContents = new List<ContentData>();
                        // ParentList is at least "0" after SetClassAttributes, which keeps the IN
                        // list valid.
                        DataTable dtm = mdb.SelectTableQuery(" Select [mMember].* from [mMember] left join [mClass] as PrClass on [mMember].IDClass=PrClass.IDClass "
                                                              + " where [mMember].MemberType<>5 and [mMember].IDClass in(" + IDClass + "," + ParentList + ") order by PrClass.ClassLevel, [mMember].MemberRole, [mMember].MemberType, [mMember].MemberIndex, [mMember].IDMember,  [mMember].Reference asc");
                        // Members come in the order of the query: declaring class level first,
                        // then role, type, index and id. Members of type 5 are left out.
                        foreach (DataRow row in dtm.Rows)
                        {
                            // Among content rows for this member on the class and its ancestors,
                            // the one from the deepest class wins. A content defined on a subclass
                            // therefore overrides an ancestor's.
                            int cid = mdb.SelectScalarValue(" Select Top 1 [mContent].IDContent  from [mContent] left join [mClass] as OvClass on [mContent].IDClass=OvClass.IDClass "
                                                              + " where [mContent].IDClass in(" + IDClass + "," + ParentList + ") and [mContent].IDMember = " + (int)row["IDMember"] + " order by OvClass.ClassLevel desc");
                            // The object made for -1 keeps IDContent 0, so the pool never matches
                            // -1 again. Each member without content gets its own object, which
                            // makes the assignment below affect only that member.
                            MemContents.Add(ContentData.FindInstance(cid));
                            // When no content exists the returned content object has no member, so
                            // the member is attached directly.
                            if (cid == -1) MemContents[MemContents.Count - 1].MyMember = MemberData.FindInstance((int)row["IDMember"]);
                        }
                    }

                 //Запись класса в базу ================================================================================================
                    public int SaveClass()
                        {
                             string sql;
                            // IDClass 0 marks an unsaved class; any other value updates the
                            // existing row.
                            if (this.IDClass == 0)
                                {
                                // The id is reserved as max plus one; two saves running at once
                                // could pick the same id.
                                IDClass = mdb.SelectScalarValue("Select Max(IDClass)+1 from [mClass]");
                                // ClassLevel, ChildrenList, ParentList and ClassPath are not
                                // written here. SetClassesLevel fills the level, and the lists and
                                // path are left to SetClassAttributes.
                                sql = "Insert into [mClass] (IDClass, IDParent, [IDEntity], IDTable, ClassType, ClassName, ClassCaption, ClassDescription) "+ 
                                "  values (" + this.IDClass + "," + this.IDParent + "," + GetEntityID()+ "," + this.IDTable + ", " + this.ClassType + ",'" + EscapeSql(this.ClassName) + "','" + EscapeSql(this.ClassCaption) + "','" + EscapeSql(this.ClassDescription) +"')";
                                // The value returned by ExecuteInsertCommand becomes IDClass and
                                // is what the method returns.
                                IDClass = mdb.ExecuteInsertCommand( sql, "[mClass]", "IDClass" );
				                // Every save renumbers levels and member indexes across all
				                // classes.
				                SetClassesLevel(0, 0);
                                return IDClass;
                                }
                            else
                                {
                                   sql = "Update [mClass] set IDParent=" + this.IDParent + ", [IDEntity]=" + GetEntityID() + ", IDTable=" + this.IDTable + ", ClassType=" + this.ClassType
                                     +", ClassName='" + EscapeSql(this.ClassName) + "', ClassCaption='" + EscapeSql(this.ClassCaption) + "', ClassDescription='" + EscapeSql(this.ClassDescription) + "' "
                                    +" where IDClass=" + this.IDClass;
                                        // Returns 0 when no row matched the id, and in that case
                                        // skips the level refresh.
                                        if (mdb.ExecuteUpdateCommand(sql) > 0)
                                        {
				                            SetClassesLevel(0, 0);
                                            return IDClass;}
                                       else
                                        {return 0;}
                                }
                         }

                 //Запись класса в базу SqlServer================================================================================================
                    public int SaveClass(SqlServerDatabase db)
                        {
                            // Copies the row into the other database with its own IDClass and the
                            // stored level, lists and path. GetEntityID still reads the ancestors
                            // from mdb, so the source database must hold this class.
                            string sql = "Insert into [mClass] (IDClass, IDParent, [IDEntity], IDTable, ClassType, ClassName, ClassCaption, ClassDescription, ClassLevel, ChildrenList, ParentList, ClassPath) " +
                            "  values (" + this.IDClass + "," + this.IDParent + "," + GetEntityID() + "," + this.IDTable + ", " + this.ClassType + ",'" + EscapeSql(this.ClassName) + "','" + EscapeSql(this.ClassCaption) + "','" + EscapeSql(this.ClassDescription) +"'," + this.ClassLevel + ",'"+this.ChildrenList+"','"+this.ParentList+"','"+EscapeSql(this.ClassPath)+"')";
                            // The id returned by the target database replaces IDClass on this
                            // object.
                            IDClass = db.ExecuteInsertCommand(sql, "[mClass]", "IDClass");
                            return IDClass;
                        }
                    //Найти класс суперкласса (entita) текущего класса ==========================================================
                    public int GetEntityID()
                        {
                            if (IsSuperclass) return IDClass;
                            // Ordering by ClassLevel descending puts the deepest ancestor first,
                            // so the result is the nearest listed ancestor rather than the root.
                            int newid=mdb.SelectScalarValue("Select IDClass from [mClass] where IDClass in ("+Metadata.GetParentList(IDClass,"", 0)+") order by ClassLevel desc");
                            // Values of 0 or below become 0, so callers get 0 when no ancestor is
                            // found.
                            if (newid>0) 
                                 return newid;
                             else
                            return 0;
                        }

                    //Найти экземпляр из создаваемого пула ==================================================================
                        public static ClassData FindInstance(int id, ClassData parent = null, bool fulldata = false)
                        {
                            // Linear search of the shared pool. A hit returns the object as first
                            // loaded, without rereading its row, so later database changes are not
                            // seen through the pool.
                            foreach (ClassData obj in Instances)
                            {
                                if (obj.IDClass == id)
                                    return obj;
                            }
                            // A missing id gives an object with IDClass 0, which this search never
                            // matches for that id, so each such call adds another object to the
                            // pool.
                            Instances.Add(new ClassData(id, fulldata));
                            return Instances[Instances.Count - 1];
                        }
                   // Запрос SQL, порождающий класс
                   public string _SqlQuery 
                     { 
                     // Expressions for the class itself are stored with IDMember 0.
                     get {return mdb.SelectStringValue("Select Expression from [mExpression] where ExpressionType="+Metadata.ExpressionTypes.SqlQuery.GetHashCode()+" and IDClass="+IDClass+" and IDMember=0");} 
                     // A blank value is ignored, so an expression cannot be cleared through this
                     // setter.
                     set { if (value.ToString().Trim().Length == 0) return; 
                          // Stored under member 0 with expression number 0. WriteSqlString
                          // replaces any earlier row, so the class keeps one query of this type.
                          Metadata.WriteSqlString(IDClass,0, Metadata.ExpressionTypes.SqlQuery.GetHashCode(),0, value.ToString().Trim());
                        }
                      }
                    // Функция порождения класса
                       public string GetSqlQuery()
                       {
                           // Same lookup as the _SqlQuery getter. The stored text is already
                           // trimmed by the setter.
                           return mdb.SelectStringValue("Select Expression from [mExpression] where ExpressionType=" + Metadata.ExpressionTypes.SqlQuery.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=0");
                       }
                      // Запрос создания экземпляра класса
                   public string _SqlNew
                   {
                       // Here Trim runs in the database query, while the setter trims before
                       // saving.
                       get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType=" + Metadata.ExpressionTypes.SqlNew.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=0"); }
                       set
                       {
                           if (value.ToString().Trim().Length == 0) return; 
                           Metadata.WriteSqlString(IDClass, 0, Metadata.ExpressionTypes.SqlNew.GetHashCode(), 0, value.ToString().Trim());
                       }
                   }
                  // Индексированное представление
                   public string _SqlIndexedView
                   {
                       // Same pattern as _SqlNew, under the indexed-view expression type.
                       get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType=" + Metadata.ExpressionTypes.SqlIndexedView.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=0"); }
                       set
                       {
                           if (value.ToString().Trim().Length == 0) return; 
                           Metadata.WriteSqlString(IDClass, 0, Metadata.ExpressionTypes.SqlIndexedView.GetHashCode(), 0, value.ToString().Trim());
                       }
                   }

                  // Класс, с которым данный класс связан наследованием
                   public ClassData _ParentClass
                   {
                     // The setter does nothing; the parent is always derived from IDParent.
                     get { return FindInstance(IDParent);}
                     set{}
                   }
	   }


    // свойство Члены класса ======================================================================================================
       public class MemberData
	   {

        // внутренние данные
               public int IDMember;
               public int IDClass;
               public int IDDomain;
               public int IDField;
               public int IsVirtual;
               public string MemberName;
               public string MemberCaption;
               public string MemberDescription;
               public string ServerFormat;
               public string AccessFormat;
               public int MemberType;
               public int MemberRole;
               public int MemberLevel;
               public int MemberIndex;
               public int IsHidden;
               public int UpdateTime;
               public int Reference;
               public int Relation;
               public ClassData MyClass;
               public DomainData MyDomain;
               public FieldData MyField;
               public ClassData ReferenceClass = null;
               public static List<MemberData> Instances = new List<MemberData>();
        //Считать тип члена класса из базы и заполнить поля
                 public MemberData(int ID)
                    { 
                IDMember =0;
                IDClass = 0;
                IDDomain = 0;
                IDField = 0;
                IsVirtual = 0;
                MemberName = "";
                MemberCaption = "";
                MemberDescription = "";
                ServerFormat = "";
                AccessFormat = "";
                // These enum defaults stay in place when no row is found for the id.
                MemberType  =(int)Metadata.MemberType.Data;
                MemberRole = (int)Metadata.MemberRole.Class;
                MemberLevel =0;
                MemberIndex =0;
                IsHidden =0;
                UpdateTime =0;
                Reference =0;
                Relation = 0;
                // At most one row is expected; with none, every field keeps its default and no
                // related object is loaded.
                DataTable dt=mdb.SelectTableQuery("Select * from [mMember] where IDMember=" + ID);
                foreach (DataRow row in dt.Rows)
		            {
		            IDMember =(int)row["IDMember"];
                    IDClass = (int)row["IDClass"];
                    IDDomain = (int)row["IDDomain"];
                    IDField = (int)row["IDField"];
                    IsVirtual  = (int)row["IsVirtual"];
                    // Name, caption and description are cast without a null check, unlike the two
                    // format columns below.
                    MemberName = (string)row["MemberName"];
                    MemberCaption = (string)row["MemberCaption"];
                    MemberDescription=(string)row["MemberDescription"];
                    MemberType = (int)row["MemberType"];
                    MemberRole = (int)row["MemberRole"];
                    MemberLevel = (int)row["MemberLevel"];
                    MemberIndex = (int)row["MemberIndex"];
                    IsHidden = (int)row["IsHidden"];
                    UpdateTime = (int)row["UpdateTime"];
                    Reference = (int)row["Reference"];
                    // Relation is read from its own column.
                    Relation = (int)row["Relation"];
		            if (!(row["ServerFormat"] == DBNull.Value)) ServerFormat=(string)row["ServerFormat"];
		            if (!(row["AccessFormat"] == DBNull.Value)) AccessFormat=(string)row["AccessFormat"];
                    }
                // Loading the class can load its members in turn; the pools stop repeated reads of
                // the same id.
                if (IDClass > 0) MyClass = ClassData.FindInstance(IDClass);
                if (IDDomain > 0) MyDomain = DomainData.FindInstance(IDDomain);
                if (IDField > 0) MyField = FieldData.FindInstance(IDField);
                // Reference holds the id of the referenced class. When it is positive, that class
                // is loaded through the ClassData pool.
                if (Reference > 0) ReferenceClass = ClassData.FindInstance(this.Reference);
                }
 
    //Запись свойства в базу ======================================================================
        public int SaveMember()
         {
             string sql;
            if (this.IDMember == 0)
                {
                // New ids are reserved as max plus one before the insert.
                IDMember = mdb.SelectScalarValue("Select Max(IDMember)+1 from [mMember]");
                // MemberLevel, MemberIndex, Reference and Relation are in neither the insert nor
                // the update here, so those columns keep their database values. Only the
                // SqlServerDatabase overload writes them.
                sql = "Insert into [mMember] (IDMember, IDClass, IDDomain, IDField, " +
			    " IsVirtual, MemberName, MemberCaption, MemberDescription, MemberType, MemberRole, IsHidden, UpdateTime,ServerFormat, AccessFormat) "+ 
                "  values (" + this.IDMember + "," + this.IDClass + "," + this.IDDomain + "," + this.IDField + ", " + this.IsVirtual + ",'" + EscapeSql(this.MemberName) + "','" + EscapeSql(this.MemberCaption) + "','" + EscapeSql(this.MemberDescription) 
            + "'," + this.MemberType + "," + this.MemberRole + "," + this.IsHidden + "," + this.UpdateTime + ",'"+this.ServerFormat.Replace("'", "''")+"','"+this.AccessFormat.Replace("'", "''") + "')";
                IDMember = mdb.ExecuteInsertCommand( sql, "[mMember]", "IDMember" );
                return IDMember;
                }
            else
                {
                   sql = "Update [mMember] set IDClass=" + this.IDClass + ", IDDomain=" + this.IDDomain + ", IDField=" + this.IDField + ", IsVirtual=" + this.IsVirtual + ", MemberName='" + EscapeSql(this.MemberName) + "', MemberCaption='" + EscapeSql(this.MemberCaption) + "', MemberDescription='" + EscapeSql(this.MemberDescription) +"'"+ 
                        ", MemberType="+this.MemberType+", MemberRole="+this.MemberRole+", IsHidden="+this.IsHidden+", UpdateTime="+this.UpdateTime+", ServerFormat='"+this.ServerFormat.Replace("'","''")+"', AccessFormat='"+this.AccessFormat.Replace("'","''") +"' where IDMember=" + this.IDMember;
                        // Returns 0 when no row matched IDMember.
                        if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDMember;}
                       else
                        {return 0;}
                }
         }
        //Запись свойства в SqlServer базу ======================================================================
            public int SaveMember(SqlServerDatabase db)
            {
                // Copies every column, including the id and the four columns the other overload
                // leaves out.
                string sql = "Insert into [mMember] (IDMember, IDClass, IDDomain, IDField, " +
                            " IsVirtual, MemberName, MemberCaption, MemberDescription, MemberType, MemberRole, MemberLevel, MemberIndex, IsHidden, UpdateTime, Reference, Relation, ServerFormat, AccessFormat) " +
                            "  values (" + this.IDMember + "," + this.IDClass + "," + this.IDDomain + "," + this.IDField + ", " + this.IsVirtual + ",'" + EscapeSql(this.MemberName) + "','" + EscapeSql(this.MemberCaption) + "','" + EscapeSql(this.MemberDescription)
            + "'," + this.MemberType + "," + this.MemberRole + "," + this.MemberLevel + "," + this.MemberIndex + "," + this.IsHidden + "," + this.UpdateTime + "," + this.Reference + "," + this.Relation + ",'" + this.ServerFormat.Replace("'", "''") + "','" + this.AccessFormat.Replace("'", "''") + "')";
                IDMember = db.ExecuteInsertCommand(sql, "[mMember]", "IDMember");
                return IDMember;
            }
        //Найти экземпляр из создаваемого пула
            public static MemberData FindInstance(int id)
            {
                // Same pooling rule as ClassData.FindInstance: loaded objects are reused, and a
                // missing id adds a blank one on each call.
                foreach (MemberData obj in Instances)
                {
                    if (obj.IDMember == id)
                        return obj;
                }
                Instances.Add(new MemberData(id));
                return Instances[Instances.Count - 1];
            }
	       
          // Свойсто, которое dependence указывает на копирование
            public string _OwnerName
		        { get { string val =
                    mdb.SelectStringValue("SELECT TOP 1 mMember.MemberName FROM mMember RIGHT JOIN mDependence ON mMember.IDMember = mDependence.IDKey WHERE mDependence.IDMember="+IDMember+" ORDER BY mDependence.Index desc;"); 
                    // A null result becomes an empty string, so callers can test Length. The
                    // member chosen is the one on the dependence row with the highest Index.
                    if (val==null) return ""; 
                    return val;
                    }
		          set{}
		          }
	             // Свойсто, которое dependence указывает на копирование
            public string _DependenceName
		        { get { string val = 
                    mdb.SelectStringValue("SELECT TOP 1 mMember.MemberName FROM mMember RIGHT JOIN mDependence ON mMember.IDMember = mDependence.IDKey WHERE Index<0 and mDependence.IDMember="+IDMember+" ORDER BY mDependence.Index asc;");
                    // Only rows with a negative Index count, the lowest first. Reference tests the
                    // length of this value to decide whether to build a dependence chain.
                    if (val==null) return ""; 
                    return val;
                   }
		                 set{}
		             }
                 // Выдает имя в соответствии с языком программирования
            public string _ValidMemberCaption
                {
                    // Example: the caption Unit price/kg becomes Unit_price_kg_. A trailing
                    // underscore is always added, and characters other than those listed are kept.
                    get {return MemberCaption
                    .Replace(" ", "_")
                    .Replace("/", "_").Replace("\\", "_").Replace("|","_").Replace("-","_").Replace("+", "_")
                    .Replace("*", "_").Replace(",", "_").Replace(";", "_")+"_";}
                    set { }
                }

  }
    
     // Содержимое класса ==================================================================================
     public class ContentData
	        {

        // внутренние данные
            public int IDContent;
            public int IDMember;
            public int IDClass;
            public int Initialization;
            public int Interface;
            public int Notation;
            public MemberData MyMember; //свойство
            public ClassData MyClass; // класс, в котором хранится свойство
            /// <summary>
            /// Stored default text, Null when no row is found. SaveContent doubles its quotes when
            /// writing it back.
            /// </summary>
            public string Default;
            public Reference MyReference = null;
            public string Definition;
            public static List<ContentData> Instances = new List<ContentData>(); // пул экземпляров
           

        //Считать содержимое класса из базы и заполнить поля =========================================================
                public ContentData(int ID)
                    { 
                    // Defaults come first. An id with no row leaves IDContent 0 and MyMember
                    // unset, which CreateMemContentsList fills in for that case.
                    IDContent=0;
                    IDMember=0;
                    IDClass=0;
                    Initialization=0;
                    // Fields keep these defaults when the id is not found, for example -1 from
                    // CreateMemContentsList.
                    Interface=(int)Metadata.ControlTypes.Height;
                    Notation=0;
                    Default = "Null";
                    Definition = "";
                // At most one row is expected for the id.
                DataTable dt=mdb.SelectTableQuery("Select * from [mContent] where IDContent="+ID);
                foreach (DataRow row in dt.Rows)
		            {
                    this.IDContent = (int)row["IDContent"];
                    this.IDMember = (int)row["IDMember"];
                    this.IDClass = (int)row["IDClass"];
                    this.Initialization = (int)row["Initialization"];
			        this.Interface = (int)row["Interface"];
			        this.Notation = (int)row["Notation"];
			        // The default column is cast to a string directly, so a null value in it fails
			        // the cast.
			        this.Default = (string)row["Default"];
			        // Definition may be null in the table and then stays empty, unlike Default
			        // above.
			        if (row["Definition"] != DBNull.Value) this.Definition = (string)row["Definition"];
		            }
		        if (IDClass > 0) MyClass = ClassData.FindInstance(IDClass);
                // The member loads through its pool and may in turn load its class, domain and
                // field.
                if (IDMember > 0) MyMember = MemberData.FindInstance(IDMember);
                }

        //Запись содержимого в базу ======================================================================
        public int SaveContent()
         {
             string sql;
            // On insert the database assigns IDContent, unlike classes and members, whose ids are
            // reserved as max plus one.
            if (this.IDContent == 0)
                {
                sql = "Insert into [mContent] (IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) "+ 
                " values (" + this.IDMember + "," + this.IDClass +   ","+this.Initialization +"," + this.Interface + "," + this.Notation + ",'"+this.Default.Replace("'","''")+"','"+this.Definition.Replace("'","''")+"')";
                // The id from ExecuteInsertCommand is stored back on the object and returned.
                IDContent = mdb.ExecuteInsertCommand( sql, "[mContent]", "IDContent" );
               return IDContent;
                }
            else
                {
                   sql = "Update [mContent] set IDMember=" + this.IDMember + ",  IDClass=" + this.IDClass + ", Initialization="+this.Initialization+",  Interface=" + this.Interface + ", Notation=" + this.Notation + ", [Default]='" + this.Default.Replace("'","''") + "', [Definition]='" + this.Definition.Replace("'","''") + "' where IDContent=" + this.IDContent;
                        // Returns 0 when no row matched IDContent.
                        if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDContent;}
                       else
                        {return 0;}
                }
         }
          //Запись содержимого в базу ======================================================================
        public int SaveContent(SqlServerDatabase db)
        {
            // Copies the row into the other database with its own IDContent, so ids stay the same
            // across both stores.
            string sql = "Insert into [mContent] (IDContent, IDMember, IDClass, Initialization, Interface, Notation, [Default], Definition) " +
               " values (" + this.IDContent + "," + this.IDMember + "," + this.IDClass + "," + this.Initialization + "," + this.Interface + "," + this.Notation + ",'" + this.Default.Replace("'", "''") + "','" + this.Definition.Replace("'", "''") + "')";
            IDContent = db.ExecuteInsertCommand(sql, "[mContent]", "IDContent");
            return IDContent;
        }
        //Найти экземпляр из создаваемого пула
            public static ContentData FindInstance(int id)
            {
                // Same pooling rule as the other FindInstance methods.
                foreach (ContentData obj in Instances)
                {
                    if (obj.IDContent == id)
                        return obj;
                }
                Instances.Add(new ContentData(id));
                return Instances[Instances.Count - 1];
            }

       // Вычисляет функцию инициликации
            public string _InitFunction
                        { get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType="+ExpressionTypes.InitFunction.GetHashCode()+" and IDClass="+IDClass+" and IDMember="+IDMember); }
                          set{
                             // A blank value is ignored, so an expression cannot be cleared
                             // through this setter.
                             if (value.ToString().Trim().Length == 0) return;
                                 // The expression is keyed by this content's class and member,
                                 // with expression number 0.
                                 Metadata.WriteSqlString(IDClass, IDMember, Metadata.ExpressionTypes.InitFunction.GetHashCode(), 0,  value.ToString().Trim());
                                }
                        }
       // Вычисляет функцию контроля
            public string _CheckFunction
            { get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType=" + ExpressionTypes.CheckFunction.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=" + IDMember); }
              set
              {
                  if (value.ToString().Trim().Length == 0) return;
                  Metadata.WriteSqlString(IDClass, IDMember, Metadata.ExpressionTypes.CheckFunction.GetHashCode(), 0, value.ToString().Trim());
              }
                        }
       // Вычисляет SQL-выражение
            public string _SqlQuery
            {
                // Keyed by class and member, so each content has its own query, separate from the
                // class-level one stored under member 0.
                get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType=" + Metadata.ExpressionTypes.SqlQuery.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=" + IDMember); }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    Metadata.WriteSqlString(IDClass, IDMember, Metadata.ExpressionTypes.SqlQuery.GetHashCode(), 0, value.ToString().Trim());
                }
            }
         // Вычисляет SQL-условие наследования этого свойства
            public string _SqlRestriction
            {
                // Same key scheme as _SqlQuery, under the restriction expression type.
                get { return mdb.SelectStringValue("Select Trim(Expression) from [mExpression] where ExpressionType=" + Metadata.ExpressionTypes.SqlRestriction.GetHashCode() + " and IDClass=" + IDClass + " and IDMember=" + IDMember); }
                set
                {
                    if (value.ToString().Trim().Length == 0) return;
                    Metadata.WriteSqlString(IDClass, IDMember, Metadata.ExpressionTypes.SqlRestriction.GetHashCode(), 0, value.ToString().Trim());
                }
            }
          
         // Имя физического поля ===============================================
            public string _FieldName
            { get { if (MyMember.MyField != null)
                        return MyMember.MyField.FieldName;
                    else
                        return null;
                }
                set { }
            }
		    // Sql-выражение имени поля ============================
			public string _FieldExpression
               { get { if (MyMember.MyField != null)
                    return "[" + MyMember.MyField.MyTable.TableName + "].[" + MyMember.MyField.FieldName + "]";
                    else
                        return null;
                } 
                 set{}
               }
		    // Имя таблицы, содержащей физическое поле ======== 
		    public string _TableName
               { get { if (MyMember.MyField !=null)
				             return MyMember.MyField.MyTable.TableName;
				           else
				               return null;
                      }
		        set{}
		       }
        // Имя свойства
        public string _MemberName { get { return MyMember.MemberName; } set { } }
        // Заголовок свойства
        public string _MemberCaption { get { return MyMember.MemberCaption; } set { } }
        // Описание свойства
        public string _MemberDescription { get { return MyMember.MemberDescription; } set { } }
		// Тип свойства
        public int _MemberType { get { return MyMember.MemberType; } set { } }
		// Роль свойства
        public int _MemberRole { get { return MyMember.MemberRole; } set { } }
		// Формат данных
        public int _DataFormat { get { return MyMember.MyDomain.DataFormat; } set { } }
		// Минимум-максимум у перечислимого типа или формат значения
        public DataTable _Bounds { get { return mdb.SelectTableQuery("Select Minimum, Maximum, Increment from mBound where IDContent = " + IDContent); } set { } }
		
		// Является элементом индекса
        public bool IsIndexItem()
			{
            // Looks only at indexes declared on this exact class, unlike IsUniqueIndex, which also
            // checks ancestors. Any index item naming this member counts.
            if (mdb.SelectScalarValue(" Select Count(*) from [mIndexItem] left join [mIndex] on [mIndex].IDIndex=[mIndexItem].IDIndex "
			                        +" where [mIndex].IDClass ="+ IDClass +" and [mIndexItem].IDMember=" +IDMember)>0) return true; 
			        else return false;
			}
 		// Является уникальным элементом индекса
        public bool IsUniqueIndex()
            {
            // Checks indexes owned by the member on this class or any ancestor.
            if (mdb.SelectScalarValue(" Select Count(*) from [mIndex] where [mIndex].Unique>0 and [mIndex].IDClass in ("+IDClass.ToString()+", "+MyClass.ParentList+") and [mIndex].IDMember=" +IDMember) > 0) return true; 
                // Requires MyClass to be loaded, since its ParentList goes into the IN list.
                return false;
            }
         // Получить владельца уникального индекса
         public MemberData GetUniqueIndexOwner()
            {
                // Looks for a member of type Tdata that is an item of a unique index owned by this
                // content's member.
                int idvladelec = mdb.SelectScalarValue(" Select mMember.IDMember from ([mIndexItem] inner join [mIndex] on [mIndex].IDIndex=[mIndexItem].IDIndex) left join [mMember] on [mMember].IDMember=[mIndexItem].IDMember " 
                        + " where [mMember].MemberType="+MemberType.Tdata.GetHashCode()+" and [mIndex].Unique>0 and [mIndexItem].IDIndex in (Select IDIndex from [mIndex] where IDMember="+IDMember+")");
                // Zero or a negative result means there is no owner and gives null.
                if (idvladelec <= 0) return null;
                MemberData m = MemberData.FindInstance(idvladelec);
                return m;
            }
        } 

    // задает справочное свойство (ссылку на класс). Справочное свойство принимает значения экземпляров этого класса
    // задается выборкой из экземпляра заданного класса, можно добавлять условия чтобы сузить диапазон выбираемых значений
	public class Reference
	   {
		// SQL-запрос на выборку значений свойсва
		public string SqlQuery ="";
        //SQL-запрос присоединения таблицы 
        public string SqlJoin ="";
		// SQL-запрос выборки значения свойства (key, caption)
		public string SqlShort = ""; 
		// SQL-запрос на выборку имени свойсва
		public string SqlCheck = "";
		// SQL-запрос функции инициализации 
		public string SqlInit = "";
		// Вложенные запросы
		public List<string> InQuery = new List<string>();
		//Список экземпляров классов, в котором можно искать
		private string boundlist = "0";
		/// <summary>
		/// In the first constructor, the dependence chain added to the lookup, check and init
		/// queries; in the second, the OR list of per-bound tests.
		/// </summary>
		private string restriction = "";

		//Создает запрос на выборку выражения перечисления свойства, если перечисление сложное 
                public Reference(ClassData RefClass, ContentData Content)
		            {
                // Comma list of allowed class ids gathered from restricting bounds. It stays empty
                // when no bound restricts the target.
                string list = "";
                // One row per content of this member on the content's class or its ancestors,
                // shallowest class first.
                DataTable dt = mdb.SelectTableQuery(" Select [mContent].IDContent, [mMember].Reference, [mMember].Relation, [mContent].IDClass, MemberName "+
					               " from ([mContent] left join [mMember] on [mMember].IDMember=[mContent].IDMember) "+ 
					               " left join [mClass] on [mMember].Reference=[mClass].IDClass "+
					               " where [mContent].IDMember=" +Content.IDMember+ " and [mContent].IDClass in(" + Content.MyClass.IDClass + ", " + Content.MyClass.ParentList + ") "+
					               " order by mClass.ClassLevel ");
				foreach (DataRow row in dt.Rows)
					{
                       // The cl column is the restricted class id followed by its ChildrenList,
                       // ready for an IN list.
                       DataTable bb = mdb.SelectTableQuery(" Select [mBound].Maximum, [mBound].Minimum, [mBound].Restriction, [mClass].IDClass & ', ' & [mClass].ChildrenList as cl "+
						 " from [mBound] left join [mClass] on [mBound].Restriction=[mClass].IDClass "+
						 " where [mBound].IDContent=" +row["IDContent"]+" order by mClass.ClassLevel ");
						 foreach (DataRow row1 in bb.Rows)
						 {
							 // Only bounds with a positive Restriction narrow the targets; the
							 // others are passed over here.
							 if ((int)row1["Restriction"] > 0)
								 { if (list.Length > 0) list += ", "; 
								   list += row1["cl"].ToString();
                                   // When Maximum exceeds Minimum, targets already used Maximum
                                   // times by objects of this class are excluded, which caps how
                                   // often each may be referenced.
                                   if ((int)row1["Maximum"] > (int)row1["Minimum"])
                                       {
                                           // Subquery for the referenced keys already stored
                                           // exactly Maximum times by objects of this content's
                                           // class and its type-2 descendants. It joins the
                                           // member's table to the content class's table on the
                                           // primary key, and to the referenced class's table on
                                           // the stored value, then groups by that value.
                                           InQuery.Add(" \r\n\t\t Select [" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName +
									       "] from ([" + Content.MyMember.MyField.MyTable.TableName +
									       "]  \r\n\t\t left join [" + Content.MyClass.ReqFields.Table +
									       "] as ChildEntity on " + Content.MyMember.MyField.MyTable.PKExpression + "=ChildEntity.[" +
									      Content.MyClass.ReqFields.PkeyField + "])  \r\n\t\t left join [" + RefClass.ReqFields.Table + "] as ParentEntity "+
									       " on [" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName + "]=ParentEntity.[" + RefClass.ReqFields.PkeyField + "]  "+
									       "\r\n\t\t where ChildEntity.[" +	Content.MyClass.ReqFields.TypeField + "] in (" + Metadata.NormalizeClassIdString(row["IDClass"].ToString()+", "+mdb.SelectStringValue("Select ChildrenList from mClass where IDClass="+(int)row["IDClass"]),true)+
									       ") \r\n\t\t and ParentEntity.[" + RefClass.ReqFields.TypeField + "] in(" + row1["cl"].ToString() + 
									       ") \r\n\t\t group by [" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName +
                                           "] having count([" + Content.MyMember.MyField.MyTable.TableName + "].[" + Content.MyMember.MyField.FieldName + "])="+(int)row1["Maximum"]);
                                        // Each such bound adds one NOT IN clause, joined with and,
                                        // to SqlQuery, which later follows SqlShort and SqlCheck.
                                        SqlQuery +=  " \r\n\t and "+ RefClass.ReqFields.Key + " not in(" +InQuery[InQuery.Count-1] + ")";
                                    }
								 }
						 }
					}
				// Without restricting bounds every descendant of the referenced class is allowed,
				// expressed as a range.
				if (list.Length == 0)
					 {
					 list = Metadata.GetChildrenDiapason(Content.MyMember.Reference);
					 }
				else
					 {
					 // Ids from several bounds are merged, filtered to type-2 classes and sorted,
					 // so 11, 13, 12 becomes in (11,12,13).
					 list = "in (" + Metadata.NormalizeClassIdString(list,true) + ")";
					 }
				// A dependence chain nests subqueries: each step replaces the ?? mark with the
				// next level, and the last step ends in a parameter.
				if (Content.MyMember._DependenceName.Length>0)
					 {
					 // The chain starts as " and Key ??", hanging off the referenced class's key,
					 // and each dependence row rewrites the ?? mark.
					 string refrr=RefClass.ReqFields.Key;
					 restriction = " and " + refrr + " ??";
					 int k=0;
						    // Dependence rows are walked in ascending Index, so the negative steps
						    // come before the rest.
						    dt = mdb.SelectTableQuery("Select [mDependence].*, [mMember].MemberName from [mDependence] left join [mMember] on [mDependence].IDKey=[mMember].IDMember where [mDependence].IDMember=" +Content.IDMember+ " order by Index asc");
                            // Example with two rows: a negative step on class X with member A
                            // gives " and Key in (Select PkeyField from [qX] where A ??)"; a last
                            // non-negative step with member B then turns ?? into = @B.
                            foreach (DataRow row in dt.Rows)
						    {k++;
							ClassData depcl = ClassData.FindInstance((int)row["IDClass"]);
                                if ((int)row["Index"] < 0)
                                  {
                                     if ((int)row["IDKey"] > 0)
                                         {
						                  // A negative step with a key adds a filter on that
						                  // member and leaves a new ?? inside it. Without a key,
						                  // the step closes the chain with a plain key list.
						                  restriction = restriction.Replace("??", "in (Select "+depcl.ReqFields.PkeyField+" from [q"+depcl.ClassName+"] where "+row["MemberName"].ToString()+" ??)");
                                         }
                                     else
                                         {
						                  restriction = restriction.Replace("??", "in (Select "+depcl.ReqFields.PkeyField+" from [q"+depcl.ClassName+"])");
                                         }
                                         }
                                         else
						                 {
						                // Only the last row closes the chain with = @MemberName;
						                // earlier rows leave a new ?? for the next one.
						                if (k<dt.Rows.Count)
						                  restriction = restriction.Replace("??", "in (Select "+row["MemberName"].ToString()+" from [q"+depcl.ClassName+"] where "+depcl.ReqFields.PkeyField+" ??)");
						                 else
						                  restriction= restriction.Replace("??", " = @"+row["MemberName"].ToString());
						                 }
					}
			        }

                // The lookup query returns key and caption of allowed targets.
                SqlShort = "Select " + RefClass.ReqFields.Key + ", " + RefClass.ReqFields.Caption + " from [" + RefClass.ReqFields.Table + "] where (" + RefClass.ReqFields.Type + " " + list + ")";
			    // The join alias joins member name and table name so several references to the
			    // same table can share one query.
			    SqlJoin =  "left join [" + RefClass.ReqFields.Table + "] as " + Content.MyMember.MemberName + RefClass.ReqFields.Table + " on " +
				Content.MyMember.MemberName + RefClass.ReqFields.Table + ".[" + RefClass.ReqFields.PkeyField + "]=" + Content._FieldExpression;
			    // Counts rows of the referenced table whose key equals the supplied @MemberName
			    // value within the allowed types. A positive count means the value lies in the
			    // allowed set.
			    SqlCheck = "Select Count(*) from [" + RefClass.ReqFields.Table + "] where " + RefClass.ReqFields.Key + " = @" + Content.MyMember.MemberName + " and (" + RefClass.ReqFields.Type + " " + list + ")";
			    // Picks the smallest allowed key with the dependence chain applied, but without
			    // the NOT IN limits gathered in SqlQuery.
			    SqlInit = "Select Min(" + RefClass.ReqFields.Key + ") from [" + RefClass.ReqFields.Table + "] where (" + RefClass.ReqFields.Type + " " + list + ")" + restriction;
			    // Check and lookup receive the same extra limits, so a value that passes the check
			    // is also offered in the lookup.
			    SqlCheck = SqlCheck + SqlQuery + restriction;
                // Only here does SqlQuery gain its SELECT part; until now it held just the and NOT
                // IN clauses.
                SqlQuery = SqlShort + SqlQuery + restriction;
		    }

		//Создает запрос на выборку выражения перечисления свойства, если перечисление простое
                public Reference(ContentData Content)
			    { 
                // Reads the bounds of this member on this exact class only, with no ancestor
                // lookup, unlike the constructor above.
                DataTable dt=mdb.SelectTableQuery(" Select [mContent].IDContent, [mBound].IDBound , [mBound].Restriction "+
					 " from [mContent] left join [mBound] on [mBound].IDContent=[mContent].IDContent "+
					 " where [mContent].IDMember=" + Content.MyMember.IDMember+ " and [mContent].IDClass=" +Content.IDClass);
                foreach (DataRow row in dt.Rows)
			        {
                        // The left join gives rows without a bound, and those are skipped.
                        if (row["Restriction"]==DBNull.Value)
                            {
                            continue;
                            }
                          else
                            {
					           // A Restriction of 0 is skipped just like a missing bound.
					           if ((int)row["Restriction"] == 0) 
							     { continue; }
					           if (restriction.Length > 0) restriction +=" or "; 
					           // @RestrictionList stays in the text as a marker for the caller to
					           // supply.
					           restriction = restriction + "([mEnum].[IDBound]=" + row["IDBound"] + " and [mBound].Restriction in (@RestrictionList))";
					           // The list starts with "0", so it stays valid SQL when nothing is
					           // added.
					           boundlist += ","+row["IDBound"];
                            }
			        }
				// Example: restricted bounds 5 and 8 give boundlist 0,5,8 and two OR terms, one
				// per bound.
				if (restriction.Length==0)
					 {
					 // With no restriction, every enum item of this content is listed.
					 SqlQuery ="Select [IDEnum], [EnumCaption] from [mEnum] where [IDContent] in("+Content.IDContent+")";
					 }
				else
					 {
					 // Items of restricted bounds are left out of the general part and come back
					 // only through their own restriction test.
					 SqlQuery = "Select [IDEnum], [EnumCaption] from [mEnum] left join [mBound] on [mEnum].IDBound=[mBound].IDBound "+
					 " where ([mEnum].IDContent in(" + Content.IDContent + ") and [mEnum].IDBound not in(" + boundlist + ") and [mBound].Restriction not in (@RestrictionList)) or " + restriction;
					 }
			    // The alias is the member name followed by mEnum, so each enumeration member gets
			    // its own join of mEnum.
			    SqlJoin = "left join [mEnum] as " + Content.MyMember.MemberName + "mEnum on " +
				Content.MyMember.MemberName + "mEnum.[IDEnum]=" + Content._FieldExpression;
				// For enumerations the short query and the full query are the same text.
				SqlShort = SqlQuery;
				}
	   }

     // Ограничения на свойство ==================================================================================
     public class BoundData
	        {
               public int IDBound;
               public int IDContent;
               public int Minimum;
               public int Maximum;
               public int Increment;
               /// <summary>
               /// For references, a class id joined to mClass that narrows the targets; 0 means no
               /// restriction.
               /// </summary>
               public int Restriction;
               public string Default;
               public ContentData MyContent;

        // Инициализация ====================================================================================
                public BoundData(int ID)
                 { 
                // Defaults come first, so an id with no row gives a range of 0 to 1 with step 1
                // and no content.
                IDBound=0;
                IDContent=0;
                Minimum=0;
                // Defaults describe a range of 0 to 1 with step 1.
                Maximum=1;
                Increment=1;
                Restriction=0;
                Default ="";
                // At most one row is expected; Default may be null in the table and then stays
                // empty.
                DataTable dt=mdb.SelectTableQuery("Select * from [mBound] where IDBound="+ID);
                foreach (DataRow row in dt.Rows)
		            {
                   IDBound  = (int)row["IDBound"];
                   IDContent  = (int)row["IDContent"];
                   Minimum  = (int)row["Minimum"];
                   Maximum  = (int)row["Maximum"];
                   Increment = (int)row["Increment"];
                   Restriction = (int)row["Restriction"];
		           if (!(row["Default"] == DBNull.Value)) Default =(string)row["Default"];
		            }
                   // The content loads through its pool, which can in turn load its member and
                   // class.
                   if ((IDContent>0)) MyContent = ContentData.FindInstance(IDContent);
                }
            //Запись ограничения в базу ===========================================================================
            public int SaveBound()
             {
                 string sql;
                if (this.IDBound == 0)
                    {
		            // On insert the database assigns IDBound.
		            sql = "Insert into [mBound] (IDContent, Minimum, Maximum, Increment, Restriction,[Default]) " + 
                        " values (" + this.IDContent + "," + this.Minimum + "," +this.Maximum + "," + this.Increment + "," + this.Restriction +"," +"'"+EscapeSql(this.Default)+"')";
                    IDBound = mdb.ExecuteInsertCommand( sql, "[mBound]", "IDBound" );
                    return IDBound;
                    }
                else
                    {
                       sql = "Update [mBound] set IDContent=" + this.IDContent + ", Minimum=" + this.Minimum + ", Maximum=" + this.Maximum +  ", Increment=" + this.Increment + ", Restriction=" + this.Restriction + ", [Default]='"+EscapeSql(this.Default)+"' where IDBound=" + this.IDBound;
                            // Returns 0 when no row matched IDBound.
                            if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDBound;}
                           else
                            {return 0;}
                }
             }

            //Запись ограничения в базу SqlServer===========================================================================
            public int SaveBound(SqlServerDatabase db)
            {
                // Copies the row with its own IDBound into the other database.
                string sql = "Insert into [mBound] (IDBound, IDContent, Minimum, Maximum, Increment, Restriction,[Default]) " +
            " values (" + this.IDBound + "," + this.IDContent + ","+ this.Minimum + "," + this.Maximum + "," + this.Increment + "," + this.Restriction + "," + "'" + EscapeSql(this.Default) + "')";
                IDBound = db.ExecuteInsertCommand(sql, "[mBound]", "IDBound");
                return IDBound;
            }
                    //Найти экземпляр из создаваемого пула
                        public static BoundData FindInstance(int id)
                        {
                            // Same pooling rule as the other FindInstance methods.
                            foreach (BoundData obj in Instances)
                            {
                                if (obj.IDBound == id)
                                    return obj;
                            }
                            Instances.Add(new BoundData(id));
                            return Instances[Instances.Count - 1];
                        }
                /// <summary>
                /// Pool of bounds loaded by id.
                /// </summary>
                public static List<BoundData> Instances = new List<BoundData>();
    }
      //Член перечислимого типа (простой) =======================================================================
	   public class EnumData
	        {

        // внутренние данные
               public int IDEnum=0;
               public int IDContent=0;
               public int IDBound=0;
               public string EnumName="";
               public string EnumCaption="";
               public string EnumDescription="";
               public int Status=0;
        //Считать перечислимый элемент из базы и заполнить поля
                public EnumData(int ID)
                 { 
                // The field initializers give 0 and empty strings when no row is found. The string
                // columns are cast without null checks.
                DataTable dt=mdb.SelectTableQuery("Select * from [mEnum] where IDEnum="+ID);
                foreach (DataRow row in dt.Rows)
		            {
		           this.IDEnum = (int)row["IDEnum"];
                   this.IDContent = (int)row["IDContent"];
                   this.IDBound = (int)row["IDBound"];
                   this.Status = (int)row["Status"];
                    this.EnumName = (string)row["EnumName"];
                    this.EnumCaption = (string)row["EnumCaption"];
                    this.EnumDescription = (string)row["EnumDescription"];
		            }
                }

            //Запись перечислимого элемента в базу
              public int SaveEnum()
               {
                   string sql;
                  if (this.IDEnum == 0)
                      {
		                // On insert the database assigns IDEnum.
		                sql = "Insert into [mEnum] (IDContent, IDBound, Status, EnumName, EnumCaption, EnumDescription) " + 
                              " values (" + this.IDContent + "," + this.IDBound + "," + this.Status + ",'"+ EscapeSql(this.EnumName) + "','" +EscapeSql(this.EnumCaption) + "','" +EscapeSql(this.EnumDescription) + "')";
                      IDEnum = mdb.ExecuteInsertCommand( sql, "[mEnum]", "IDEnum" );
                     return IDEnum;
                      }
                  else
                      {
                         sql = "Update [mEnum] set IDContent=" + this.IDContent + ", IDBound=" + this.IDBound+ ", Status=" + this.Status+", EnumName='" + EscapeSql(this.EnumName) + "', EnumCaption='" +  EscapeSql(this.EnumCaption) + "', EnumDescription='" +EscapeSql(this.EnumDescription) + "' where IDEnum=" + this.IDEnum;
                              // Returns 0 when no row matched IDEnum.
                              if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDEnum;}
                             else
                              {return 0;}
                      }
               }
            //Запись перечислимого элемента в базу SqlServer
            public int SaveEnum(SqlServerDatabase db)
            {
                // Copies the row with its own IDEnum into the other database.
                string sql = "Insert into [mEnum] (IDEnum, IDContent, IDBound, Status, EnumName, EnumCaption, EnumDescription) " +
                              " values (" + this.IDEnum + "," + this.IDContent + "," + this.IDBound + "," + this.Status + ",'" + EscapeSql(this.EnumName) + "','" + EscapeSql(this.EnumCaption) + "','" + EscapeSql(this.EnumDescription) + "')";
                IDEnum = db.ExecuteInsertCommand(sql, "[mEnum]", "IDEnum");
                return IDEnum;
            }
            //Найти экземпляр из создаваемого пула
            public static EnumData FindInstance(int id)
            {
                // Same pooling rule as the other FindInstance methods.
                foreach (EnumData obj in Instances)
                {
                    if (obj.IDEnum == id)
                        return obj;
                }
                Instances.Add(new EnumData(id));
                return Instances[Instances.Count - 1];
            }
            public static List<EnumData> Instances = new List<EnumData>();
	    }
	//Домены =================================================================
       public class DomainData
	        {
               public int IDDomain;
               /// <summary>
               /// Kept private so that changes go through the IDDomaintype property, which reloads
               /// the inherited values.
               /// </summary>
               private int pIDDomaintype;
               private int pIDDatatype;
               public int Quantity;
               public int ValueSize;
               public int Function;
               /// <summary>
               /// Taken from mDomaintype by GetParentProperties, not from the domain row itself.
               /// </summary>
               public int DataFormat;
               public int Uniqueness;
               /// <summary>
               /// Copied from mDatatype by GetParentProperties.
               /// </summary>
               public int DatatypeSize;
               public string DomainName;
               public string DomainDescription;
               public string Definition;
               public DatatypeData MyDatatype = null;
               
               //Считать из базы и заполнить поля ==========================================================================================
                public DomainData(int ID)
                 { 
                // The id is set before the read, so a blank domain still carries the requested id.
                IDDomain = ID;
                pIDDomaintype = 0;
                pIDDatatype = 0;
                Quantity = 1;
                ValueSize  = 0;
                Function = 0;
                DataFormat = 0;
                // Default uniqueness from the enum, kept if the domain type row is missing.
                Uniqueness = (int)Metadata.UniqenessTypes.ForAll;
                DatatypeSize = 0;
                DomainName = "";
                DomainDescription = "";
                Definition = "";
                // Id 0 gives a blank domain without reading the database.
                if (ID == 0) return;
                DataTable dt=mdb.SelectTableQuery("Select * from [mDomain] where IDDomain="+ID);
                foreach (DataRow row in dt.Rows)
		            {
                   IDDomain  = (int)row["IDDomain"];
                   pIDDatatype  = (int)row["IDDatatype"];
                   pIDDomaintype  = (int)row["IDDomaintype"];
                   Quantity  = (int)row["Quantity"];
                   ValueSize  = (int)row["ValueSize"];
                       DomainName=(string)row["DomainName"];
                       DomainDescription=(string)row["DomainDescription"];
                       // Definition is cast without a null check.
                       Definition=(string)row["Definition"];
                    // Inherited values are reloaded for each row read.
                    GetParentProperties();
		            }
                    // Also runs when no domain row was found, and then loads datatype 0 through
                    // the pool.
                    MyDatatype = DatatypeData.FindInstance(pIDDatatype);
                }
        //Получить данные от предков===============================================================================================
				public void GetParentProperties ()
					{
					// Function, DataFormat and Uniqueness come from the domain type. An unknown
					// type leaves the current values in place.
					DataTable dt=mdb.SelectTableQuery("Select * from [mDomaintype] where IDDomaintype="+pIDDomaintype);
					foreach (DataRow row in dt.Rows)
					  {
                       Function=(int)row["Function"];
                       DataFormat=(int)row["DataFormat"];
                       Uniqueness = (int)row["Uniqueness"];
					   }
					   dt=mdb.SelectTableQuery("Select * from [mDatatype] where IDDatatype="+pIDDatatype);
					   foreach (DataRow row in dt.Rows)
					   {DatatypeSize=(int)row["DatatypeSize"];}
					}
        // Свойства ==========================================================================================
                public int IDDomaintype
                {
      		        get {return pIDDomaintype;}
      		        // Changing either id refreshes the inherited values at once.
      		        set {pIDDomaintype=value; GetParentProperties();}
	            }
                public int IDDatatype
                {
      		        get {return pIDDatatype;}
      		        // MyDatatype is not reloaded here, so after IDDatatype changes it still points
      		        // at the type loaded by the constructor.
      		        set {pIDDatatype=value; GetParentProperties();}
	            }
            //Запись в базу ===========================================================================================
            public int SaveDomain()
             {
                 string sql;
                if (this.IDDomain == 0)
                    {
                       // New domains take the lowest free id starting at 1, reusing gaps, unlike
                       // other records, which use max plus one.
                       IDDomain = 1;
                       // Example: with ids 1, 2 and 4 taken, the loop tries 1 and 2 and stops at
                       // 3. One query runs for each id tried.
                       while (mdb.SelectScalarValue( "Select Count(IDDomain) from [mDomain] where IDDomain=" +IDDomain) != 0)
                        {
                              IDDomain++;
                          } 
                    // Function, DataFormat, Uniqueness and DatatypeSize are not stored here; they
                    // are read back from the domain type and the datatype.
                    sql = "Insert into [mDomain] (IDDomain, IDDomainType, IDDatatype, Quantity, ValueSize, DomainName, DomainDescription, Definition) " +
                    " values (" + this.IDDomain + "," + this.pIDDomaintype + "," + this.pIDDatatype + ","  + this.Quantity + ","  + this.ValueSize + ",'"+ EscapeSql(this.DomainName) + "','" 
                    + EscapeSql(this.DomainDescription) + "','"  + EscapeSql(this.Definition) + "')";
                    // The value from ExecuteInsertCommand replaces the id found above.
                    IDDomain = mdb.ExecuteInsertCommand( sql, "[mDomain]", "IDDomain" );
                    return IDDomain;
                    }
                else
                    {
                       sql = "Update [mDomain] set IDDomainType=" + this.pIDDomaintype + ", IDDatatype=" + this.pIDDatatype + ", Quantity=" + this.Quantity +", ValueSize=" + this.ValueSize + ", DomainName='" + EscapeSql(this.DomainName) + "', DomainDescription='"
                             + EscapeSql(this.DomainDescription) +  "', Definition='"  + EscapeSql(this.Definition) + "' where IDDomain=" + this.IDDomain;
                            // Returns 0 when no row matched IDDomain.
                            if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDDomain;}
                           else
                            {return 0;}
                      }
             }
             //Запись в базу SqlServer===========================================================================================
            public int SaveDomain(SqlServerDatabase db)
            {
                // Copies the row with its own IDDomain into the other database.
                string sql = "Insert into [mDomain] (IDDomain, IDDomainType, IDDatatype, Quantity, ValueSize, DomainName, DomainDescription, Definition) " +
                    " values (" + this.IDDomain + "," + this.pIDDomaintype + "," + this.pIDDatatype + "," + this.Quantity + "," + this.ValueSize + ",'" + EscapeSql(this.DomainName) + "','"
                    + EscapeSql(this.DomainDescription) + "','" + EscapeSql(this.Definition) + "')";
                IDDomain = db.ExecuteInsertCommand(sql, "[mDomain]", "IDDomain");
                return IDDomain;
            }
            //Найти экземпляр из создаваемого пула
            public static DomainData FindInstance(int id)
            {
                // Same pooling rule as the other FindInstance methods.
                foreach (DomainData obj in Instances)
                {
                    if (obj.IDDomain == id)
                        return obj;
                }
                Instances.Add(new DomainData(id));
                return Instances[Instances.Count - 1];
            }
            public static List<DomainData> Instances = new List<DomainData>();
	       }
		//Поле метаданных =========================================================================
		public class FieldData
	       {
               public int IDField=0;
               public int IDTable=0;
               public int IDDomain=0;
               public int IDParent=0;
               /// <summary>
               /// 0 marks the key field, which TableData looks up by FieldType 0.
               /// </summary>
               public int FieldType=0;
               public string FieldName="";
               public string FieldDescription="";
               public TableData MyTable;
               public DomainData MyDomain;
               public FieldData ParentField;
               public static List<FieldData> Instances = new List<FieldData>();

		//Чтение поля из базы ==============================================================
									  
		public FieldData (int ID)
			{
		    // The field initializers give 0 and empty strings when no row is found.
		    DataTable dt=mdb.SelectTableQuery("Select * from [mField] where IDField="+ID);
			foreach (DataRow row in dt.Rows)
				{
				this.IDField = (int)row["IDField"];
				this.IDTable = (int)row["IDTable"];
				this.IDDomain = (int)row["IDDomain"];
				this.IDParent = (int)row["IDParent"];
				this.FieldType = (int)row["FieldType"];
				this.FieldName = (string)row["FieldName"];
				if (!(row["FieldDescription"] == DBNull.Value)) FieldDescription = (string)row["FieldDescription"];
				}
             if (IDTable > 0) MyTable = TableData.FindInstance(IDTable);
             // Table and domain load through their pools only when their ids are positive.
             if (IDDomain > 0) MyDomain = DomainData.FindInstance(IDDomain);
             // The parent field loads through the pool, so a chain of parents loads recursively.
             if (IDParent != 0) ParentField = FindInstance(IDParent);
			}
        //Запись в базу ======================================================================
        public int SaveField()
         {
             string sql;
            if (this.IDField == 0)
                {
                // New ids are reserved as max plus one before the insert.
                IDField = mdb.SelectScalarValue("Select Max(IDField)+1 from [mField]");
                sql = "Insert into [mField] (IDField, IDTable, IDDomain, IDParent, FieldType, FieldName, FieldDescription) "+
			       " values (" + this.IDField + "," + this.IDTable + "," + this.IDDomain + "," + this.IDParent + ","+ this.FieldType + ",'" + EscapeSql(this.FieldName) + "','" + EscapeSql(this.FieldDescription) + "')";
                IDField = mdb.ExecuteInsertCommand( sql, "[mField]", "IDField" );
                return IDField;
                }
            else
                {
                   sql = "Update [mField] set IDTable=" + this.IDTable + ", IDDomain=" + this.IDDomain + ", IDParent=" + this.IDParent + ", FieldType=" + this.FieldType +
			            ", FieldName='" + EscapeSql(this.FieldName) + "', FieldDescription='" + EscapeSql(this.FieldDescription) + "'"+
                        " where IDField=" + this.IDField;
                        // Returns 0 when no row matched IDField.
                        if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDField;}
                       else
                        {return 0;}
                 }
         }
        //Запись в базу SqlServer======================================================================
        public int SaveField(SqlServerDatabase db)
        {
            // Copies the row with its own IDField into the other database.
            string sql = "Insert into [mField] (IDField, IDTable, IDDomain, IDParent, FieldType, FieldName, FieldDescription) " +
                       " values (" + this.IDField + "," + this.IDTable + "," + this.IDDomain + "," + this.IDParent + "," + this.FieldType + ",'" + EscapeSql(this.FieldName) + "','" + EscapeSql(this.FieldDescription) + "')";
            IDField = db.ExecuteInsertCommand(sql, "[mField]", "IDField");
            return IDField;
        }
        //Найти экземпляр из создаваемого пула
                            
				public static FieldData FindInstance(int id)
					{
					// Same pooling rule as the other FindInstance methods.
					foreach (FieldData obj in Instances)
					   {
					   if (obj.IDField == id)
						   return obj;
					   }
						   Instances.Add(new FieldData(id));
						   return Instances[Instances.Count - 1];
					} 
			
		}

		//Таблица метаданных ======================================================================
        public class TableData
	       {
               public int IDTable;
               public int IDParent;
               public string TableName;
               public string TableDescription;
               public static List<TableData> Instances = new List<TableData>();

        //Чтение таблицы ==============================================================
                public TableData (int ID)
				{
                    // Blank values first, so both id 0 and an unknown id give an empty table.
                    IDTable=0;IDParent=0;TableName="";TableDescription="";
                    // Id 0 gives a blank table without reading the database.
                    if (ID==0) return;
                    // Only id, name and description are read from the row.
                    DataTable dt=mdb.SelectTableQuery("Select * from [mTable] where IDTable="+ID);
                    foreach (DataRow row in dt.Rows)
		                    {
                           IDTable = (int)row["IDTable"];
                           TableName = (string)row["TableName"];
                           TableDescription = (string)row["TableDescription"];
		                    }
                }
		// Ключевое поле =================
			public int PKID
					 {
					    // A query runs on each read. The key is the field of this table with
					    // FieldType 0.
					    get{return mdb.SelectScalarValue("Select IDField from [mField] where FieldType=0 and IDTable="+IDTable);}
					    set{}
					 }
			public string PKField
					 {
					    // Same lookup as PKID, giving the name instead of the id.
					    get{return mdb.SelectStringValue("Select FieldName from [mField] where FieldType=0 and IDTable="+IDTable);}
					    set{}
					 }
			/// <summary>
			/// Gives the key column as [Table].[Field], as used in reference joins.
			/// </summary>
			public string PKExpression
			         {
					     get {
					           // Example: table T with key field F gives [T].[F].
					           return "[" + TableName + "].[" + mdb.SelectStringValue("Select FieldName from [mField] where FieldType=0 and IDTable="+IDTable) + "]"; 
								    }
					     set {}
					 }
          //Запись в базу ======================================================================
        public int SaveTable()
         {
             string sql;
             if (this.IDTable == 0)
                {
                // New tables get the next id as max plus one.
                IDTable = mdb.SelectScalarValue("Select Max(IDTable)+1 from [mTable]");
                sql = "Insert into [mTable] (IDTable, TableName, TableDescription) "+
			       " values (" + this.IDTable + ",'" + EscapeSql(this.TableName) + "','" + EscapeSql(this.TableDescription) + "')";
                // The value from ExecuteInsertCommand replaces the reserved id.
                IDTable = mdb.ExecuteInsertCommand( sql, "[mTable]", "IDTable" );
                return IDTable;
                }
            else
                {
                   sql = "Update [mTable] set TableName='" + EscapeSql(this.TableName) + "', TableDescription='" + EscapeSql(this.TableDescription) + "'"+
					    " where IDTable=" + this.IDTable;
                        // Returns 0 when no row matched IDTable.
                        if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDTable;}
                       else
                        {return 0;}
                }
         }
        //Запись в базу SqlServer======================================================================
        public int SaveTable(SqlServerDatabase db)
        {
            // Copies the row with its own IDTable into the other database.
            string sql = "Insert into [mTable] (IDTable, TableName, TableDescription) " +
                       " values (" + this.IDTable + ",'" + EscapeSql(this.TableName) + "','" + EscapeSql(this.TableDescription) + "')";
            IDTable = db.ExecuteInsertCommand(sql, "[mTable]", "IDTable");
            return IDTable;
        }
        //Найти экземпляр из создаваемого пула
            public static TableData FindInstance(int id)
            {
                // Same pooling rule as the other FindInstance methods.
                foreach (TableData obj in Instances)
                {
                    if (obj.IDTable == id)
                        return obj;
                }
                Instances.Add(new TableData(id));
                return Instances[Instances.Count - 1];
            }
            
			}
        //Тип данных
        public class DatatypeData
					{
                        public int IDDatatype;
                        public int DataFormat;
                        public int DatatypeSize;
                        public string DatatypeName;
                        public string Description;
                        public string Sinonym;
                        public string SinonymAccess;
                        public static List<DatatypeData> Instances = new List<DatatypeData>();
			        //Чтение типа данных ==============================================================
				    public DatatypeData (int ID)
					    {
                        // No defaults are set, so an id with no row leaves zeros and null strings.
                        DataTable dt=mdb.SelectTableQuery("Select * from [mDatatype] where IDDatatype="+ID);
                        foreach (DataRow row in dt.Rows)
				            {
		                    this.IDDatatype = (int)row["IDDatatype"];
		                    this.DataFormat = (int)row["DataFormat"];
		                    this.DatatypeSize = (int)row["DatatypeSize"];
                            this.DatatypeName = (string)row["DatatypeName"];
		                    this.Description = (string)row["Description"];
                            this.Sinonym = (string)row["Sinonym"];
                            this.SinonymAccess = (string)row["SinonymAccess"];
				            }
			            }
			        //Запись в базу SqlServer======================================================================
                    public int SaveDatatype(SqlServerDatabase db)
                    {
                        // Copies the row with its own IDDatatype into the other database; there is
                        // no overload that writes to mdb.
                        string sql = "Insert into [mDatatype] (IDDatatype, DataFormat, DatatypeSize, DatatypeName, Description, Sinonym, SinonymAccess) " +
                                   " values (" + this.IDDatatype + "," + this.DataFormat + "," + this.DatatypeSize + ",'" + EscapeSql(this.DatatypeName) + "','" + EscapeSql(this.Description) + "','" + EscapeSql(this.Sinonym) + "','" + EscapeSql(this.SinonymAccess) + "')";
                        IDDatatype = db.ExecuteInsertCommand(sql, "[mDatatype]", "IDDatatype");
                        return IDDatatype;
                    }
                    //Найти экземпляр из создаваемого пула
                        public static DatatypeData FindInstance(int id)
                        {
                            // Same pooling rule as the other FindInstance methods.
                            foreach (DatatypeData obj in Instances)
                            {
                                if (obj.IDDatatype == id)
                                    return obj;
                            }
                            Instances.Add(new DatatypeData(id));
                            return Instances[Instances.Count - 1];
                        }
    }
		
    //Индекс =====================================================================================
          public class IndexData
	           {
               public int IDIndex;
               public int IDClass;
               public int IDMember;
        		public int Unique;
        		public string IndexName;
               public List<Indexitem> Items;
               public static List<IndexData> Instances = new List<IndexData>();
                   
          //Чтение индекса ===============================================================================================
                public IndexData (int ID)
				    {
                    // Items is created first, so it is an empty list even when no index row is
                    // found.
                    Items = new List<Indexitem>();
                    DataTable dt=mdb.SelectTableQuery("Select * from [mIndex] where IDIndex="+ID);
                    foreach (DataRow row in dt.Rows)
		                {
		                this.IDIndex = (int)row["IDIndex"];
                        this.IDClass = (int)row["IDClass"];
                        this.IDMember = (int)row["IDMember"];
                        this.Unique = (int)row["Unique"];
                        this.IndexName=(string)row["IndexName"];
                        // Items are read sorted by ItemNumber, so the list follows that numbering.
                        DataTable bb = mdb.SelectTableQuery("Select * from [mIndexitem] where IDIndex="+ID+" order by ItemNumber");
                        foreach (DataRow row1 in bb.Rows)
						    {
                            Items.Add(new Indexitem((int)row1["IDMember"], (int)row1["ItemNumber"], (int)row1["Sorting"]));
						    }
			            }
                    }
				//Запись в базу ============================================================================================
				public int SaveIndex()
					{
					string sql;
					if (this.IDIndex == 0)
						{
						// Unique is written in brackets in the insert; the new id comes back from
						// the database.
						sql = "Insert into [mIndex] (IDClass, IDMember, [Unique], IndexName) "+ 
						" values (" + this.IDClass + "," + this.IDMember +   ","+this.Unique +"," +"'" + EscapeSql(this.IndexName)+"')";
						 // Only the index row is written; Items are not saved here.
						 IDIndex = mdb.ExecuteInsertCommand( sql, "[mIndex]", "IDIndex" );
						 }
					else
						{
						   sql = "Update [mIndex] set IDClass=" + this.IDClass + ", IDMember=" + this.IDMember +  ", [Unique]=" + this.Unique +  ", IndexName='" + EscapeSql(this.IndexName) + "'"+
							" where IDIndex=" + this.IDIndex;
							if (mdb.ExecuteUpdateCommand(sql) > 0) {return IDIndex;}
							else {return 0;}
						}
					// Reached only after an insert, because the update branch returns from inside.
					return IDIndex; 
					}
		        //Запись в базу SqlServer ============================================================================================
                public int SaveIndex(SqlServerDatabase db)
                {
                    string sql;
                    if (this.IDIndex == 0)
                    {
                        // Unlike the other SqlServerDatabase saves, IDIndex is left out of the
                        // insert, so the target database assigns the id.
                        sql = "Insert into [mIndex] (IDClass, IDMember, [Unique], IndexName) " +
                        " values (" + this.IDClass + "," + this.IDMember + "," + this.Unique + "," + "'" + EscapeSql(this.IndexName) + "')";
                        IDIndex = db.ExecuteInsertCommand(sql, "[mIndex]", "IDIndex");
                    }
                    else
                    {
                        // Updates also go to db, so an index that already has an id is updated
                        // there rather than copied.
                        sql = "Update [mIndex] set IDClass=" + this.IDClass + ", IDMember=" + this.IDMember + ", [Unique]=" + this.Unique + ", IndexName='" + EscapeSql(this.IndexName) + "'" +
                         " where IDIndex=" + this.IDIndex;
                        if (db.ExecuteUpdateCommand(sql) > 0) { return IDIndex; }
                        else { return 0; }
                    }
                    return IDIndex;
                }
				//Найти экземпляр из создаваемого пула
						public static IndexData FindInstance(int id)
							{
							// Same pooling rule as the other FindInstance methods.
							foreach (IndexData obj in Instances)
								{
								if (obj.IDIndex == id)
									return obj;
								}
							Instances.Add(new IndexData(id));
							return Instances[Instances.Count - 1];
							} 
				//Пункт индекса  ==============================================================================================
				public class Indexitem
					  {
                      public int IDMember;
                      public int ItemNumber;
                      public int Sorting;
					  //Создание
								 public Indexitem(int idm, int num, int sort)
										{
                                        // Plain holder filled from one mIndexitem row by the
                                        // IndexData constructor.
                                        IDMember=idm; ItemNumber=num; Sorting=sort;
										}
					   }
				}
    }
}
