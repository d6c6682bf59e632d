/*
 * Models the place where work on data happens in a metadata-driven class hierarchy, and reads that
 * metadata from an Access database. Context records an abstract class, an instantiated class and
 * object, and a member, linked to a parent Context. Its nested DatabaseCommand turns member values
 * into a batch that calls an Insert, Update or Delete procedure and returns the result through a
 * final Select @res. ClassHyerarchy loads a class and all its descendants from mClass.
 * RequiredClassFields and PropertyLocation query mMember, mClass, mField and mTable to find which
 * table and fields hold a class's role fields or a single member, and expose them as
 * [Table].[Field] expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ixtario.DataBase;
using ClassData = Ixtario.MetaData.Metadata.ClassData;
using Ixtario.Tasks;
using Ixtario.Logging;

namespace Ixtario.MetaData
{
    // Класс, описывающий текущую локацию работы с данными
    public class Context
    {
        
        // перечень специально отрицательных идентификаторов (принадлежноc классам приложения)
        public int AbsClsID = 0;
        // Caption абстрактного класса
        public string AbsClsCap = "";
        // Name абстрактного класса
        public string AbsClsName = "";
        // идентификатор инстанцированного класса (-1 - не указан: NullValue)
        public int InsClsID = 0;
        // Caption инстанцированного класса
        public string InsClsCap = "";        
        // идентификатор инстанцированного объекта (-1 - не указан: NullValue)
        public int InsID = 0;
        // Caption инстанцированного объекта
        public string InsCap = "";
        // идентификатор члена класса
        public int MbrID = 0;
        // Name члена класса
        public string MbrName = "";
        // Query
        public string Sql = "";

        /// <summary>
        /// Defaults to Update. Only the new-record constructor sets Create, and the copy
        /// constructor takes the mode from its argument.
        /// </summary>
        public EditMode Mode = EditMode.Update;

        // родительский объект, в котором в данный момент лежит текущий объект локации осуществления работы с данными
        public Context Parent = null;
        /// <summary>
        /// Старый эталон родительского объекта (Памятка об оригинальном родителе)
        /// </summary>
        public Context ParentOld = null;

        /// <summary>
        /// No constructor here sets this field, and the copy constructor does not copy it.
        /// </summary>
        public DatabaseCommand cmd = null;

        public Context() { }
       
        /// <summary>
        /// Copies identifiers, captions, Sql and Parent, but not ParentOld or cmd. The mode comes
        /// from the argument, so copying a Create context without passing a mode gives Update.
        /// </summary>
        public Context(Context example,EditMode mode=EditMode.Update)
        {
            
                AbsClsID = example.AbsClsID;
                AbsClsCap = example.AbsClsCap;
                AbsClsName = example.AbsClsName;
                InsClsID = example.InsClsID;
                InsClsCap = example.InsClsCap;
                InsID = example.InsID;
                InsCap = example.InsCap;
                MbrID = example.MbrID;
                MbrName = example.MbrName;
                Sql = example.Sql;
                Mode = mode;
                Parent = example.Parent;
            
            
        }

        /// <summary>
        /// Конструктор абстрактного класса
        /// </summary>
        public Context(Context parent, int absclsid, string absclscap, string absclsname, int mbrid, string mbrname, string sql)
        {
            // The instantiated class and object stay at the default 0, and Mode stays Update.
            Parent = parent;
            AbsClsID = absclsid;
            AbsClsCap = absclscap;
            AbsClsName = absclsname;
            MbrID = mbrid;
            MbrName = mbrname;
            Sql = sql;
        }
        /// <summary>
        /// Конструктор инстанцированного класса по объекту верхнего уровня и новому классу нижнего уровня
        /// </summary>
        public Context(Context parent, int insclsid, string insclscap, int insid, string inscap)
        {
            Parent = parent;
            InsClsID = insclsid;
            InsClsCap = insclscap;
            InsID = insid;
            InsCap = inscap;
            // The abstract class and member are inherited from the parent, but Sql is not; with a
            // null parent they keep their defaults.
            if (parent != null)
            {
                AbsClsID = parent.AbsClsID;
                AbsClsCap = parent.AbsClsCap;
                AbsClsName = parent.AbsClsName;
                MbrID = parent.MbrID;
                MbrName = parent.MbrName;
            }
        }
        /// <summary>
        /// Конструктор Context для инстанцированного объекта (ссылка на член класса)
        /// </summary>
        public Context(Context instance, int mbrid, string mbrname)
        {
            // Parent and Sql are not carried over, so the new context has no parent, and a null
            // instance throws NullReferenceException.
            AbsClsID = instance.AbsClsID;
            AbsClsCap = instance.AbsClsCap;
            AbsClsName = instance.AbsClsName;
            InsClsID = instance.InsClsID;
            InsClsCap = instance.InsClsCap;
            InsID = instance.InsID;
            InsCap = instance.InsCap;
            MbrID = mbrid;
            MbrName = mbrname;
        }
        /// <summary>
        /// Контекст для создания новой записи
        /// </summary>
        public Context(int absclsid, string absclscap, string absclsname, int insclsid, string insclscap, int mbrid, string mbrname)
        {
            AbsClsID = absclsid;
            AbsClsCap = absclscap;
            AbsClsName = absclsname;
            InsClsID = insclsid;
            InsClsCap = insclscap;
            MbrID = mbrid;
            MbrName = mbrname;
            // InsID stays 0, because the object does not exist yet.
            Mode = EditMode.Create;
        }

        /// <summary>
        /// Builds a comma-separated key from AbsClsID, InsID (0 for a group node) and the parent's
        /// InsID (0 without a parent). For example, AbsClsID 5, InsID 12 and parent InsID 3 give
        /// "5, 12, 3", or "5, 0, 3" with GroupNode true.
        /// </summary>
        public string GetNodeName(bool GroupNode=false)
        {
            string res = "";
            res = AbsClsID.ToString() + ", ";

            if (!GroupNode)
            {
                res += InsID + ", ";
            }
            else
            {
                res += "0, "; 
            }
            


            if (Parent == null)
            {
                res += "0";
                return res;
            }
            else
            {
                res += Parent.InsID.ToString();
                return res;
            }
        }

        /// <summary>
        /// The values 1 to 3 match the mode cases in DatabaseCommand.GetCommandText, so (int)Mode
        /// can be passed to it.
        /// </summary>
        public enum EditMode : int { Create = 1, Update = 2, Delete = 3 };
       
        /// <summary>
        /// Holds one name/value slot per member of a class and renders the slots as arguments to a
        /// procedure named after the class.
        /// </summary>
        public class DatabaseCommand
        {
            Parametr[] parametrs;
            public int Result = -1;
            string classname = "";

            public DatabaseCommand(ClassData cd)
            {
                classname = cd.ClassName;
                // Creates one slot per entry of cd.MemContents, in that order, named by the member
                // name; every value starts as "".
                parametrs = new Parametr[cd.MemContents.Count];

                for (int i = 0; i < cd.MemContents.Count; i++)
                {
                    parametrs[i] = new Parametr(cd.MemContents[i].MyMember.MemberName);
                }
                
            }
            /// <summary>
            /// Matches names after trimming both sides and sets only the first match, and an
            /// unknown name is ignored. The value goes into the SQL text unchanged, so strings must
            /// arrive already quoted.
            /// </summary>
            public void NewValue(string MemberName, string value)
            {
                for (int i = 0; i < parametrs.Count(); i++)
                {
                    if (parametrs[i].Name.Trim() == MemberName.Trim())
                    {
                        parametrs[i].Value = value;
                        return;
                    }
                }
            }
            public string GetCommandText(int mode)
            {
                string comm = "";
                string pval = "";

                // Modes 1, 2 and 3 pick the Insert, Update or Delete procedure for the class, and
                // any other mode leaves the Execute part out.
                switch (mode)
                {
                    case 1: comm = "Declare @res int; Execute @res =[dbo].[Insert" + classname + "]"; break;
                    case 2: comm = "Declare @res int; Execute @res =[dbo].[Update" + classname + "]"; break;
                    case 3: comm = "Declare @res int; Execute @res =[dbo].[Delete" + classname + "]"; break;
                }

                for (int i = 0; i < parametrs.Count(); i++)
                {
                    // Slots with blank values are skipped, so the procedure's own defaults apply
                    // to them.
                    if (parametrs[i].Value.Trim().Length > 0)
                    {
                        if (pval.Length > 0) pval += ", ";
                        pval += "@"+parametrs[i].Name + " = " + parametrs[i].Value;
                    }
                }

                // For example, class Client, mode 2, Name="'Alpha'", Age="" and ID="7" give:
                // Declare @res int; Execute @res =[dbo].[UpdateClient] @Name = 'Alpha', @ID = 7;
                // Select @res
                return comm+" "+pval+"; Select @res";
            }

            private class Parametr
            {
                public string Name = "";
                public string Value = "";

                public Parametr(string name)
                {
                    Name = name;
                }

            }

        }

    }

   
    /// <summary>
    /// Holds a class and all its descendants in one flat list in depth-first order, and each entry
    /// has its member list created.
    /// </summary>
    public class ClassHyerarchy
    {
        public int RootClass;
        public int ViewLevel;

        public List<ClassData> Classes;

        public ClassHyerarchy(int idclass, int level,AccessDatabase db)
        {
            RootClass = idclass;
            ViewLevel = level;
            Classes = new List<ClassData>();

            // The root is added first through ClassData.FindInstance, and then ClassChildren walks
            // downward from it.
            Classes.Add(ClassData.FindInstance(RootClass, null, false));
            Classes[Classes.Count - 1].CreateMemContentsList();
            //добавим детей
            ClassChildren(idclass, Classes[Classes.Count - 1], ViewLevel,db);
        }

        void ClassChildren(int idclass, ClassData parent, int level, AccessDatabase db)
        {
            // Recursion ends at a class that no row names as its IDParent. Each child is added
            // before its own children: root 1 with children 2 and 3, where 2 has child 4, gives 1,
            // 2, 4, 3 when the query returns 2 before 3.
            DataTable childrens = db.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass);
            foreach (DataRow r in childrens.Rows)
            {
                Classes.Add(new ClassData((int)r["IDClass"],false));
                Classes[Classes.Count - 1].CreateMemContentsList();
                ClassChildren((int)r["IDClass"], Classes[Classes.Count - 1], level,db);
            }
        }
        
        //функция вернет класс из массива, полагая, что он задан
        public ClassData FindClass(int idclass)
        {
            // Linear search that returns the first loaded class with the id, or null when none
            // matches.
            foreach (ClassData cd in Classes)
            {
                if (cd.IDClass == idclass)
                {
                    return cd;
                }
            }
            return null;
        }


    }

    /// <summary>
    /// Finds the table of a class and the fields that play member roles 1 to 4 (key, type, caption
    /// and status), looking at members of the class and of its parents.
    /// </summary>
    public class RequiredClassFields
    {
        public int ClassType;
        public string Table;

        public string PkeyField;
        public string TypeField;
        public string CaptField;
        public string StatField;

        public int IDPPKey;
        public int IDPType;
        public int IDPCapt;
        public int IDPStat;


        public RequiredClassFields(AccessDatabase LDB, int idclass,string parents="")
        {
            // parents is a comma-separated id list spliced into IN(...). When it is not given, it
            // is read from the class's ParentList; for example, class 5 with ParentList "2, 1"
            // searches IN(5, 2, 1).
            if (parents.Length==0) parents = LDB.SelectStringValue("Select ParentList from [mClass] where IDClass="+idclass);

            DataTable dt = LDB.SelectTableQuery(" Select [mTable].TableName, [mField].FieldName, [mClass].ClassType, [mClass].ClassName, [mClass].ClassCaption, [mMember].MemberType, [mMember].MemberRole, [mMember].IDMember  from (([mMember]  left join [mClass] on [mMember].IDClass=[mClass].IDClass)  left join [mField] on [mField].IDField=[mMember].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable  where [mMember].MemberRole in(1,2,3,4) and [mMember].IDClass in(" + idclass + ", " + parents + ")");

            // Each row overwrites ClassType and Table, so the last row sets them, and a role found
            // on several classes keeps its last row's field. A role with no row leaves its field
            // null and its id 0.
            foreach (DataRow dr in dt.Rows)
            {
                ClassType = (int)dr["ClassType"];
                Table = dr["TableName"].ToString().Trim();
                switch ((int)dr["MemberRole"])
                {
                    case 1: PkeyField = dr["FieldName"].ToString().Trim(); IDPPKey = (int)dr["IDMember"]; break;
                    case 2: TypeField = dr["FieldName"].ToString().Trim(); IDPType = (int)dr["IDMember"]; break;
                    case 3: CaptField = dr["FieldName"].ToString().Trim(); IDPCapt = (int)dr["IDMember"]; break;
                    case 4: StatField = dr["FieldName"].ToString().Trim(); IDPStat = (int)dr["IDMember"]; break;
                }
            }

        }

        /// <summary>
        /// The setters ignore assignments. For example, Table Clients and PkeyField ID give
        /// [Clients].[ID].
        /// </summary>
        public string Key { get { return "[" + Table + "].[" + PkeyField + "]"; } set { }}
        public string Type { get { return "[" + Table + "].[" + TypeField + "]"; } set { } }
        public string Caption { get { return "[" + Table + "].[" + CaptField + "]"; } set { } }
        public string Status { get { return "[" + Table + "].[" + StatField + "]"; } set { } }
    }

    /// <summary>
    /// Resolves a member to the table and field that store it, together with that table's key
    /// field.
    /// </summary>
    public class PropertyLocation
    {
        public string Table;
        public string Field;
        public string PKeyField;
        public string MemberName;
        public int IDField = 0;
        public int IDParent = 0;
        public int IDClass = 0;
        

        public PropertyLocation(AccessDatabase LDB,int IDMember)
        {
            // TKeyField is the field of the same table with FieldType 0, and it is returned as
            // PKeyField. If no row is found, every field keeps its default.
            DataTable dt = LDB.SelectTableQuery(" Select [mTable].TableName, [mField].FieldName, [mField].IDField, [mField].IDParent, [TKeyField].FieldName as PKeyField, [mMember].MemberName, [mMember].IDClass  from (([mMember]  left join [mField] on [mMember].IDField=[mField].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable)  left join [mField] as TKeyField on ([mTable].IDTable=[TKeyField].IDTable and [TKeyField].FieldType=0)  where [mMember].IDMember="+IDMember);

            // The casts need every joined value to be present, since a DBNull from any left join
            // throws InvalidCastException. With several rows, the last one wins.
            foreach (DataRow dr in dt.Rows)
            {
                Table = (string)dr["TableName"];
                Field = (string)dr["FieldName"];
                PKeyField = (string)dr["PKeyField"];
                MemberName = (string)dr["MemberName"];
                IDField = (int)dr["IDField"];
                IDParent = (int)dr["IDParent"];
                IDClass = (int)dr["IDClass"];
            }

        }

        public PropertyLocation(AccessDatabase LDB,int idclass,int idparentfield)
        {
            // Searches the class together with the ids in its ChildrenList for the member whose
            // field has IDParent equal to idparentfield. For example, class 5 with ChildrenList
            // "7, 9" gives IN (5, 7, 9).
            string pl = idclass.ToString() + ", "+LDB.SelectStringValue("Select ChildrenList from mClass where IDClass = "+idclass);

            DataTable dt = LDB.SelectTableQuery(" Select [mTable].TableName, [mField].FieldName, [mField].IDField, [mField].IDParent, [TKeyField].FieldName as PKeyField, [mMember].MemberName  from (([mMember]  left join [mField] on [mMember].IDField=[mField].IDField)  left join [mTable] on [mTable].IDTable=[mField].IDTable)  left join [mField] as TKeyField on ([mTable].IDTable=[TKeyField].IDTable and [TKeyField].FieldType=0)  where [mMember].IDClass in ("+pl+") and [mField].IDParent="+idparentfield);

            // IDClass is not read here and stays 0, and with several matches the last row wins.
            foreach (DataRow dr in dt.Rows)
            {
                Table = (string)dr["TableName"];
                Field = (string)dr["FieldName"];
                PKeyField = (string)dr["PKeyField"];
                MemberName = (string)dr["MemberName"];
                IDField = (int)dr["IDField"];
                IDParent = (int)dr["IDParent"];
            }
        }

        /// <summary>
        /// KeyExpr and FieldExpr give values such as [Clients].[ID] and [Clients].[Name], and their
        /// setters ignore assignments.
        /// </summary>
        public string KeyExpr { get { return "[" + Table + "].[" + PKeyField + "]"; } set { } }
        public string FieldExpr { get { return "[" + Table + "].[" + Field + "]"; } set { } }

    }

}
