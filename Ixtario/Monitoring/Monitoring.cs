/*
 * Keeps a local client database in step with server data through serialized transfer objects. On
 * the server side, CreateCategoryList, CreateObjectList and CreateObjectStruct read the class
 * table from mdb and the object views from sdb. They serialize the result with BinaryFormatter,
 * and CreateObjectPocket caches each object per ID in GlobalIndex along with a source edit time
 * and a per-client bitmask. On the receiving side, CategoryListReceived and ObjectListReceived
 * write the lists into ldb and raise the created, changed or deleting events. The static fields
 * ldb, mdb, sdb and GlobalIndex must be assigned before any of these methods run, because none of
 * them checks for null.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Ixtario.DataBase;
using System.Runtime.Serialization.Formatters.Binary;
using Ixtario.Logging.LogRecordClasses;
using System.Windows.Forms;

namespace Ixtario.Monitoring
{
		public static class Monitoring
		{
			/// <summary>
			/// ldb holds the local Object, Link, Category, Class and Relation tables. mdb is read
			/// for the mClass class table, and sdb for the server views such as qObject, Mandat,
			/// Device and Part.
			/// </summary>
			public static AccessDatabase ldb;
			public static AccessDatabase mdb;
			public static SqlServerDatabase sdb;

			//Глобальный индекс для хранения бинарных объектов для отправки
			public static Dictionary<int, GlobalIndexItem> GlobalIndex;
			public delegate void ObjectCreatedHandler(Object obj);
			public delegate void ObjectDeletingHandler(Object obj);
			public delegate void ObjectChangedHandler(Object obj);

			/// <summary>
			/// ObjectReceived raises these events for received objects, and CreateObjectPocket also
			/// raises ObjectCreatedEvent each time it rebuilds a cached object.
			/// </summary>
			public static event ObjectCreatedHandler ObjectCreatedEvent;
			public static event ObjectChangedHandler ObjectChangedEvent;
			public static event ObjectDeletingHandler ObjectDeletingEvent;
			public static DateTime ct { get; set; }
			//Сохранение списка категорий в локальной базе для созданного бинарного атрибута
			public static void CategoryListReceived(CategoryList catlist, int idserver)
			{
				// All categories are written before any relations, because WriteRelations finds
				// parent categories by name in ldb, so every category in the list must already
				// exist there.
				foreach (Category cat in catlist.CatList)
				{
					cat.WriteCategory(ldb, idserver);
				}
				foreach (Category cat in catlist.CatList)
				{
					cat.WriteRelations(ldb, idserver);
				}
			}
			//Добавление списка объектов в локальную базу из полученного бинарного атрибута
			public static void ObjectListReceived(ObjectList objlist, int idserver)
			{
				foreach (Object obj in objlist.ObjList)
				{
					// Every object in the list is linked to the list's single Parent, which may be
					// null.
					ObjectReceived(obj, idserver, objlist.Parent);
				}
			}
			//Добавление полученного объекта в локальную базу
			public static void ObjectReceived(Object obj, int idserver, Object parent = null)
			{
				// The code treats -1 as "no local row for this instance, class and server".
				int idobject = GetObjectID(obj.IDInstance, obj.IDClass, idserver);
				// There are three outcomes. An unknown object that is not removed is inserted and
				// announced as created. A known object marked removed is announced and then
				// deleted. Any other object that is not removed is rewritten and announced as
				// changed. An unknown object that is already marked removed matches no branch and
				// is ignored.
				if (idobject == -1 && obj.Status != (int)ObjectStatus.REMOVED)
				{
					obj.WriteObject(ldb, idserver);
					if (parent != null)
						obj.WriteLink(ldb, parent);
					if (ObjectCreatedEvent != null)
						ObjectCreatedEvent(obj);
				}
				else if (idobject > 0 && obj.Status == (int)ObjectStatus.REMOVED)
				{
					// The deleting event fires before RemoveObject, so handlers run while the
					// local rows still exist.
					if (ObjectDeletingEvent != null)
						ObjectDeletingEvent(obj);
					RemoveObject(idobject);
				}
				else if (obj.Status != (int)ObjectStatus.REMOVED)
				{
					obj.WriteObject(ldb, idserver);
					if (parent != null)
						obj.WriteLink(ldb, parent);
					if (ObjectChangedEvent != null)
						ObjectChangedEvent(obj);
				}
			}
			//Сериализация произвольного объекта в бинарные данные
			public static byte[] SerializeInstance(object obj)
			{
				// Only types marked [Serializable] can pass through here, which is why the
				// transfer classes below carry that attribute.
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream ms = new MemoryStream();
				bf.Serialize(ms, obj);
				byte[] data = ms.ToArray();
				ms.Close();
				return data;
			}
			//Десериализация бинарных данных в экземпляр объекта
			public static object DeserializeInstance(byte[] BinaryData)
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream ms = new MemoryStream(BinaryData);
				// If deserialization fails, the method returns this bare object instead of null
				// and only writes the error to the console.
				object obj = new object();
				try
				{
					obj = bf.Deserialize(ms);
				}
				catch (Exception E)
				{
					Console.WriteLine("Ошибка в DeserializeInstance:" + E.Message);
				}
				ms.Close();
				return obj;
			}
			//Загрузка списка категорий для серверного бинарного атрибута
			public static byte[] CreateCategoryList()
			{
				CategoryList catlist = new CategoryList();
				// Seven class names become categories. Object, Device and Map get PersistentCat 1,
				// Persona gets its own format with 0, and every other name gets the Standart
				// format with 0.
				DataTable tbl = mdb.SelectTableQuery("SELECT * FROM mClass WHERE ClassName IN ('Object','Device','Map','Persona','Line','Part','Event');");
				foreach (DataRow row in tbl.Rows)
				{
					int format = 0, PersistentCat = 0;
					switch (row["ClassName"].ToString())
					{
						case "Object":
							format = (int)CategoryFormat.Object;
							PersistentCat = 1; break;
						case "Device":
							format = (int)CategoryFormat.Device;
							PersistentCat = 1; break;
						case "Map":
							format = (int)CategoryFormat.Map;
							PersistentCat = 1; break;
						case "Persona":
							format = (int)CategoryFormat.Persona; break;
						default:
							format = (int)CategoryFormat.Standart; break;
					}
					Category cat = new Category(format, row["ClassCaption"].ToString(), PersistentCat);
					// ChildrenList is pasted into the IN list as it is. For example, IDClass 5
					// with ChildrenList "7, 9" gives IN (5, 7, 9), and only rows with ClassType
					// above 1 become the category's classes.
					DataTable cltbl = mdb.SelectTableQuery("SELECT * FROM mClass WHERE ClassType>1 and IDClass IN (" + row["IDClass"].ToString() + ", " + row["ChildrenList"].ToString() + ");");
					foreach (DataRow clrow in cltbl.Rows)
					{
						cat.Classes.Add(new Category.ServerClass((int)clrow["IDClass"], clrow["ClassCaption"].ToString()));
					}
					catlist.CatList.Add(cat);
				}
				return SerializeInstance(catlist);
			}
			//Загрузка списка объектов для серверного бинарного атрибута
			public static byte[] CreateObjectList(int IDDesc)
			{
				ObjectList objlist = new ObjectList("Объект", null);
				// The Mandat join with the IDdesc filter picks the objects assigned to the given
				// IDDesc.
				DataTable tbl = sdb.SelectTableQuery("SELECT qObject.* FROM Mandat LEFT JOIN qObject ON Mandat.IDObject=qObject.ID WHERE qObject.ID is not null and IDdesc=" + IDDesc);
				foreach (DataRow row in tbl.Rows)
				{
					// If ConditionTime cannot be converted, the object keeps DateTime.MinValue as
					// its condition time.
					DateTime ctime = DateTime.MinValue;

					try
					{
						ctime = Convert.ToDateTime(row["ConditionTime"]);
					}
					catch { }
					// Each row is built inside its own try, so a row with a bad or missing value
					// is logged and skipped while the rest of the list is still produced.
					try
					{
						Object obj = new Object(Convert.ToInt32(row["ID"]), Convert.ToInt32(row["IDClass"]), row["Caption"].ToString(), ctime, 0, "", null);
						obj.Status = Convert.ToInt32(row["Condition"]);
						GuardedObject grobj = new GuardedObject((int)row["ID"], Convert.ToInt32(row["Number"]), row["Number"].ToString(), 0, Convert.ToInt32(row["State"]), (int)row["Condition"], (int)row["Condition"], 0, 0, 0, false, 0);
						obj.Data = SerializeInstance(grobj);
						objlist.ObjList.Add(obj);
					}
					catch (Exception e)
					{
						Console.WriteLine("Ошибка в CreateObjectList:" + e.Message);
					}
				}
				return SerializeInstance(objlist);
			}
			//Загрузка объектной структуры для серверного бинарного атрибута
			public static byte[] CreateObjectStruct(int IDDesc)
			{
				ObjectList objlist = new ObjectList("Объект", null);
				// For each assigned object, the list receives the object's pocket, then its
				// devices, then its parts, then its stubs under the Line category, all flattened
				// into one list.
				DataTable mndtbl = sdb.SelectTableQuery("SELECT qObject.* FROM Mandat LEFT JOIN qObject ON Mandat.IDObject=qObject.ID WHERE qObject.ID is not null and IDdesc=" + IDDesc);
				foreach (DataRow objrow in mndtbl.Rows)
				{
					// Cached pockets are deserialized back into Object instances so they can be
					// embedded. As a side effect, this call refreshes GlobalIndex for every ID it
					// visits.
					GlobalIndexItem g = CreateObjectPocket((int)objrow["ID"], "Object");
					objlist.ObjList.Add((Object)DeserializeInstance(g.Data));
					DataTable tbl = sdb.SelectTableQuery("SELECT Device.ID FROM Device LEFT JOIN Part ON Device.ID=Part.IDDevice WHERE Part.IDObject = " + (int)objrow["ID"]);
					foreach (DataRow row in tbl.Rows)
					{
						GlobalIndexItem gr = CreateObjectPocket((int)row["ID"], "Device");
						if (gr != null)
							objlist.ObjList.Add((Object)DeserializeInstance(gr.Data));
					}

					tbl = sdb.SelectTableQuery("SELECT Part.ID FROM Part WHERE Part.IDObject = " + (int)objrow["ID"]);
					foreach (DataRow row in tbl.Rows)
					{
						GlobalIndexItem gr = CreateObjectPocket((int)row["ID"], "Part");
						if (gr != null)
							objlist.ObjList.Add((Object)DeserializeInstance(gr.Data));
					}

					tbl = sdb.SelectTableQuery("SELECT Stub.ID FROM Stub LEFT JOIN Part ON Stub.IDPart=Part.ID WHERE Part.IDObject = " + (int)objrow["ID"]);
					foreach (DataRow row in tbl.Rows)
					{
						GlobalIndexItem gr = CreateObjectPocket((int)row["ID"], "Line");
						if (gr != null)
							objlist.ObjList.Add((Object)DeserializeInstance(gr.Data));
					}
				}
				return SerializeInstance(objlist);
			}
			//Загрузка бинарного объекта для серверного бинарного атрибута
			public static GlobalIndexItem CreateObjectPocket(int idobject, string catname)
			{
				GlobalIndexItem glind = null;
				// catname picks the server view: "Device" reads [qDevice], joined with mClass to
				// get ClassName.
				DataTable tbl = sdb.SelectTableQuery("SELECT [q"+catname+"].*, mClass.ClassName FROM [q" + catname + "] left join [mClass] on [q" + catname + "].IDClass=[mClass].IDClass WHERE ID=" + idobject + ";");
				try
				{
					if (tbl.Rows.Count == 0)
						return null;

					// A new entry starts with EditTime MinValue, which forces the rebuild below.
					if (!GlobalIndex.ContainsKey(idobject))
					{
						glind = new GlobalIndexItem(null, DateTime.MinValue);
						GlobalIndex.Add(idobject, glind);
					}
					else
					{
						GlobalIndex.TryGetValue(idobject, out glind);
					}
					DateTime lctime = DateTime.MinValue;
					try
					{
						// A missing or non-date EditTime leaves lctime at MinValue.
						lctime = (DateTime)tbl.Rows[0]["EditTime"];
					}
					catch { }
					// The pocket is rebuilt when the source is newer or the entry has never been
					// filled. For example, a cached 10:00 with a row at 10:05 triggers a rebuild,
					// while a row at 10:00 reuses the cached Data.
					if (glind.EditTime < lctime || glind.EditTime == DateTime.MinValue)
					{
						// Clearing the mask marks the new data as not yet synchronized with any
						// client.
						glind.ClearMask();
						int idclass = 0;
						string capt = "";
						DateTime ctime = DateTime.Now;
						int stat = 0;
						// If a column is missing or fails to convert, the remaining values keep
						// their defaults: class 0, an empty caption, the current time and status
						// 0.
						try
						{
							idclass = (int)tbl.Rows[0]["IDClass"];
							capt = tbl.Rows[0]["Caption"].ToString().Trim();
							if (!(tbl.Rows[0]["ConditionTime"] is DBNull))
								ctime = (DateTime)tbl.Rows[0]["ConditionTime"];
							stat = (int)tbl.Rows[0]["Condition"];
						}
						catch { }
						Object lobj = new Object(idobject, idclass, capt, ctime, stat, "", null);
						switch (catname)
						{
							case "Object":
								// Only the Object category carries a serialized GuardedObject
								// payload. Device, Map and Persona add nothing.
								GuardedObject grobj = new GuardedObject(idobject, Convert.ToInt32(tbl.Rows[0]["Number"]), tbl.Rows[0]["Number"].ToString(), 0, Convert.ToInt32(tbl.Rows[0]["State"]), (int)tbl.Rows[0]["Condition"], (int)tbl.Rows[0]["Condition"], 0, 0, 0, false, 0);
								lobj.Data = SerializeInstance(grobj);
								break;
							case "Device":
								break;
							case "Map":
								break;
							case "Persona":
								break;
							case "Event":
								try
								{
									// Event rows get a second query on the concrete event class
									// view named by ClassName, because the class-specific columns
									// live there.
									DataTable pevt = sdb.SelectTableQuery("SELECT * FROM [q" + tbl.Rows[0]["ClassName"].ToString().Trim() + "] WHERE ID=" + idobject + ";");
									try
									{
										lobj.Caption = tbl.Rows[0]["Тип_события_"].ToString().Trim();
										Event evt = new Event("", "", (DateTime)tbl.Rows[0]["EventTime"], (DateTime)tbl.Rows[0]["EventTime"], Convert.ToInt32(tbl.Rows[0]["State"]));
										string parent = GetParentClassName((int)pevt.Rows[0]["IDClass"]);
										// The parent class decides which column names the event's
										// object. EvLine joins loop and section as "Шлейф_
										// [Раздел_]", for example "3 [1]".
										switch (parent)
										{
											case "EvCon":
												evt.Object = pevt.Rows[0]["Концентратор_"].ToString().Trim();
												break;
											case "EvDev":
												evt.Object = pevt.Rows[0]["Прибор_"].ToString().Trim();
												break;
											case "EvLine":
												evt.Object = pevt.Rows[0]["Шлейф_"].ToString().Trim() + " [" + pevt.Rows[0]["Раздел_"].ToString().Trim() + "]";
												break;
											case "EvUser":
												break;
										}
										evt.Subject = "-";
										lobj.Html = CreateHtmlPage(pevt, "Event");
										lobj.Data = SerializeInstance(evt);
									}
									finally
									{
										if (pevt != null)
											pevt.Dispose();
									}
								}
								catch (Exception e)
								{
									Console.WriteLine("Ошибка в CreateObjectPocket:" + e.Message);
								}
								break;
						}
						// If the event branch built no page, the category's generic template is
						// used with the main row.
						if (lobj.Html.Length == 0)
							lobj.Html = CreateHtmlPage(tbl, catname);
						glind.Data = SerializeInstance(lobj);
						// This event fires on every rebuild, including updates of an object that
						// already exists.
						if (ObjectCreatedEvent != null)
							ObjectCreatedEvent(lobj);
					}
					// The edit time is stored even when nothing was rebuilt. The entry is already
					// in GlobalIndex at this point, so the assignment below stores the same
					// reference again.
					glind.EditTime = lctime;
					if (!GlobalIndex.ContainsKey(idobject))
					{
						GlobalIndex.Add(idobject, glind);
					}
					else
					{
						GlobalIndex[idobject] = glind;
					}

				}
				finally
				{
					// The table is disposed in finally, which also covers the early return of
					// null.
					if (tbl != null)
						tbl.Dispose();
				}
				return glind;
			}

			public static string GetParentClassName(int idclass)
			{
				// The nested select returns the ClassName of the class listed as IDParent of the
				// given class.
				return sdb.SelectStringValue("Select ClassName from [mClass] where IDClass in (Select IDParent from [mClass] where IDClass = " + idclass + ")");
			}

			/// <summary>
			/// Создание страницы вывода информации об объекте
			/// </summary>
			/// <param name="tbl"></param>
			/// <param name="catname"></param>
			/// <returns></returns>
			public static string CreateHtmlPage(DataTable tbl, string catname)
			{
				// Templates are read from WebForms\<catname>.html under the application folder,
				// and an empty string is returned when no template file is found.
				if (!File.Exists(Application.StartupPath + @"\WebForms\" + catname + ".html"))
				{
					return "";
				}
				StreamReader streamReader = File.OpenText(Application.StartupPath + @"\WebForms\" + catname + ".html");
				string html = streamReader.ReadToEnd();
				streamReader.Close();
				// Each "@ColumnName" placeholder is replaced with that column's value from the
				// first row only.
				foreach (DataColumn column in tbl.Columns)
				{
					if (html.Contains("@" + column.ColumnName))
					{
						html = html.Replace("@" + column.ColumnName, tbl.Rows[0][column.ColumnName].ToString());
					}
				}
				return html;
			}


			//Удаление объекта и всех его дочерних объектов с множественным родителем, если они не имеют других родителей
			private static void RemoveObject(int idobject)
			{
				// After deleting the object, the query selects the children linked to it that have
				// no link to any other parent.
				ldb.ExecuteDeleteCommand("Delete * from [Object] where IDObject=" + idobject);
				DataTable tbl = ldb.SelectTableQuery(" Select [Object].IDObject, [Category].Persistent, [Relation].Identifying from (([Object]  left join [Link] on [Object].IDObject = [Link].IDChild)  left join [Relation] on [Relation].IDRelation = [Link].IDRelation)  left join [Category] on [Object].IDCategory = [Category].IDCategory" +
				" where [Link].IDParent=" + idobject + " and (Select Count(*) from [Link] where [Link].IDChild=[Object].[IDObject] and [Link].IDParent<>" + idobject + ") = 0");
				foreach (DataRow row in tbl.Rows)
				{
					// Children on an identifying relation are always removed recursively.
					if ((int)row["Identifying"] > 0)
					{
						RemoveObject((int)row["IDObject"]);
					}
					else
					{
						// Children on other relations are kept if their category is persistent or
						// if they still have another parent. Otherwise they are removed
						// recursively as well.
						if ((int)row["Persistent"] > 0)
						{
							continue;
						}
						if (ldb.SelectScalarValue("Select Count(*) from [Link] where [Link].[IDChild]=" + (int)row["IDObject"] + " and [Link].[IDParent]<>" + idobject) > 0)
						{
							continue;
						}
						RemoveObject((int)row["IDObject"]);
					}
				}
			}

			public static string GetHtml(int id, int idserver, int idclass)
			{
				string hstr = "";
				return hstr;
			}
			//Получение идентификатора локального объекта по его ИД, классу и серверу
			private static int GetObjectID(int idinstance, int idclass, int idserver)
			{
				// A local object is identified by the combination of server, server-side instance
				// ID and class.
				return ldb.SelectScalarValue("Select IDObject from [Object] where IDServer=" + idserver + " and IDInstance=" + idinstance + " and IDClass=" + idclass);
			}
		}

		//Класс, для работы с бинарными объектами для их отправки
		public class GlobalIndexItem
		{
			/// <summary>
			/// Data holds a serialized Object. EditTime is the source edit time of the last check.
			/// Each bit of Mask stands for one client index.
			/// </summary>
			public byte[] Data;
			public DateTime EditTime;
			public UInt64 Mask = 0;

			public GlobalIndexItem(byte[] data, DateTime edittime)
			{
				Data = data;
				EditTime = edittime;
			}

			public void UpdateMask(int ClientIndex)
			{
				// ClientIndex 3 gives 2^3 = 8, which sets bit 3.
				this.Mask |= (UInt64)Math.Pow(2, ClientIndex);
			}

			public void ClearMask()
			{
				this.Mask = 0x00;
			}

			public bool IsSynchronized(int ClientIndex)
			{
				// Returns true only when that client's bit was set by UpdateMask and has not been
				// cleared since.
				if ((this.Mask & (UInt64)Math.Pow(2, ClientIndex)) == 0)
				{
					return false;
				}
				return true;
			}
		}

		//Класс описывает категорию объекта (может обозначать базу данных,  тип события и т.д.)
		[Serializable]
		public class Category
		{
			public int IDCategory = 0;//Идентификатор локальной категории объекта
			public int IDServer = 0;//Идентификатор сервера по локальной базе данных
			public int IDFormat = 0;//Формат представления категории
			public string CategoryName = "";//Название категории, может быть сгенерированная системой или введенное пользователем
			/// <summary>
			/// CreateCategoryList sets 1 for Object, Device and Map. RemoveObject keeps
			/// non-identifying children whose category has Persistent above 0.
			/// </summary>
			public int Persistent = 0;//Уровень постоянства категории в клиентской базе данных
			public List<ServerClass> Classes;//Совокупность классов объектов, описывающих данную категорию
			public List<Relation> Relations;//Связи между объектами, описывающими данную категорию

			public Category(int idformat, string name, int persist)
			{
				this.IDFormat = idformat;
				this.CategoryName = name;
				this.Persistent = persist;
				this.Classes = new List<ServerClass>();
				this.Relations = new List<Relation>();
			}

			//Экранирование кавычек в строковых значениях запроса
			private static string EscapeQuotes(string value)
			{
				// A null value becomes empty, and each single quote is doubled, so O'Neil becomes
				// O''Neil.
				return value == null ? "" : value.Replace("'", "''");
			}

			//Сохранение категории в локальной базе данных
			public void WriteCategory(AccessDatabase ldb, int idserver)
			{
				// IDServer is set here and read later by WriteRelations, so WriteCategory must run
				// first.
				this.IDServer = idserver;
				try
				{
					// The returned value becomes IDCategory and is used as the parent key for the
					// class rows below and for relations. If the insert fails, the previous
					// IDCategory stays.
					this.IDCategory = ldb.ExecuteInsertCommand("Insert into Category(IDFormat, IDServer, CategoryName, Persistent) values (" + this.IDFormat + "," + this.IDServer + ",'" + EscapeQuotes(this.CategoryName) + "'," + this.Persistent + ")", "Category", "IDCategory");
				}
				catch (Exception e)
				{
					Console.WriteLine("Ошибка в WriteCategory:" + e.Message);
				}
				foreach (ServerClass Cl in this.Classes)
				{
					try
					{
						// The server's class ID is stored as the local IDClass, and each class is
						// inserted separately so one failure does not stop the others.
						ldb.ExecuteInsertCommand("Insert into Class(IDClass, IDCategory, ClassName) values (" + Cl.IDСlass + "," + this.IDCategory + ",'" + EscapeQuotes(Cl.ClassName) + "')", "Class", "IDClass");
					}
					catch (Exception e)
					{
						Console.WriteLine("Ошибка в WriteCategory:" + e.Message);
					}
				}
			}

			//Сохранение связей между объектами категории в локальной базе данных
			public void WriteRelations(AccessDatabase ldb, int idserver)
			{
				foreach (Relation rel in this.Relations)
				{
					try
					{
						// This category is stored as the child. The parent ID is looked up by name
						// within the IDServer field rather than the idserver argument.
						rel.IDRelation = ldb.ExecuteInsertCommand(
							"Insert into Relation(IDChild, IDParent, Identifying) " +
							" values (" + this.IDCategory + "," + GetCategoryID(ldb, IDServer, rel.ParentCategoryName) + ", " + rel.Identifying + ")",
							"Relation", "IDRelation");
					}
					catch (Exception e)
					{
						Console.WriteLine("Ошибка в WriteRelations:" + e.Message);
					}
				}
			}

			//Получение идентификатора локальной категории по имени
			public int GetCategoryID(AccessDatabase ldb, int idserver, string name)
			{
				return ldb.SelectScalarValue("Select IDCategory from Category where IDServer=" + idserver + " and CategoryName='" + EscapeQuotes(name) + "'");
			}

			//Добавление класса к категории объекта
			private void AddClasses(AccessDatabase mdb, string classlist)
			{
				// classlist is a comma-separated list of class IDs placed directly into the IN
				// clause.
				DataTable tbl = mdb.SelectTableQuery("Select * from mClass where IDClass in(" + classlist + ")");
				foreach (DataRow row in tbl.Rows)
				{
					this.Classes.Add(new ServerClass((int)row["IDClass"], row["ClassCaption"].ToString()));
				}
			}

			//Класс описывает серверные классы, из которых может состоять категория объектов
			[Serializable]
			public class ServerClass
			{
				public int IDСlass = 0;//Идентификатор класса
				public string ClassName = "";//Имя класса

				public ServerClass(int idclass, string name)
				{
					this.IDСlass = idclass;
					this.ClassName = name;
				}
			}

			//Класс описывает связи между объектами, представленными в категории в виде "ребенок-родитель"
			[Serializable]
			public class Relation
			{
				public int IDRelation = 0;//Идентификатор локальной связи
				public int IDParent = 0;//Идентификатор объекта-родителя
				public int IDChild = 0;//Идентификатор объекта - ребенка
				/// <summary>
				/// A value above 0 marks an identifying link, whose children RemoveObject deletes
				/// together with the parent.
				/// </summary>
				public int Identifying = 0;//Тип связи
				public string ParentCategoryName = "";//Имя объекта-родителя

				public Relation(string parentname, int identifying)
				{
					this.ParentCategoryName = parentname;
					this.Identifying = identifying;
				}
			}
		}

		//Класс-контейнер для переноса категорий
		[Serializable]
		public class CategoryList
		{
			/// <summary>
			/// The list is created empty by the constructor and filled by CreateCategoryList.
			/// </summary>
			public List<Category> CatList;

			public CategoryList()
			{
				this.CatList = new List<Category>();
			}
		}
	}
