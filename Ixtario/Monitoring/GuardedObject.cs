/*
 * Models one monitored object kept in a local Access database, with its seven-part status, its
 * sensors and its recent movement points. The constructors, ReloadFromLocalDB and the Select
 * methods read rows from the [Object], [Sensor] and [Motion] tables into instances, and the Save
 * methods write them back with SQL text whose quotes are doubled by SqlText. OnGuard and OffGuard
 * change the guard state: each sets the action, re-evaluates sensor alarms and event processing
 * through SetMobileObjectStatus, and then calls Save. ObjectStatus packs all status parts into a
 * digit string stored in the State column, and the static Instances dictionary caches objects by
 * IDObject.
 */
using System;
using System.Data;
using System.Linq;
using Ixtario.DataBase;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

namespace Ixtario.Monitoring
{
    /// <summary>
    /// Status must exist before any st* property is used, because those properties read and write
    /// through it. The DataRow and database constructors leave it null when the row cannot be read.
    /// </summary>
    [Serializable]
    public class GuardedObject
    {
        //============================================================================================================
        public GuardedObject(int id, int num, string txt, int lvl, int exist, int act, int expr, int dev, int cnct, int thnlg, bool incl, int proces)
        {
            this.IDObject = id;
            this.Number = num;
            this.Level = lvl;
            this.isIncludes = incl;
            this.Name = txt;
            // Status is created before the st* assignments below because each of them writes into
            // it. The mask "100000" is padded to seven digits, so every part starts at numeric
            // code 0 except Exist, which gets 1.
            this.Status = new ObjectStatus("100000");
            // The raw codes are cast straight to the enums without a range check, so exist, dev,
            // cnct, thnlg and proces must already be valid enum values.
            this.stExist = (enumStatusExist)exist;
            // Action codes are offset by 161: act 163 becomes enum value 2, while 161 or below
            // leaves Action at the value the mask gave.
            if (act > 161) this.stAction = (enumStatusAction)(act - 161);
            // Only expr 165 changes Expression; any other code keeps the value from the mask.
            if (expr == 165) this.stExpression = enumStatusExpression.Alarm;
            this.stDevice = (enumStatusDevice)dev;
            this.stConnect = (enumStatusConnect)cnct;
            this.stTechnologists = (enumStatusTechnologists)thnlg;
            this.stProcessing = (enumStatusProcessing)proces;
            // Setting Location writes the point back through ToString, so Longitude and Latitude
            // become "0".
            this.Location = new PointF(0, 0);
        }

        /// <summary>
        /// Creates a minimal instance that carries only its identity and the default mask; every
        /// other field keeps its initializer.
        /// </summary>
        public GuardedObject(int id, int num)
        {
            this.IDObject = id;
            this.Number = num;
            this.Status = new ObjectStatus("100000");
            this.Location = new PointF(0, 0);
        }

        /// <summary>
        /// ReloadFromLocalDB fills the fields and swallows read errors. Sensors and Motions stay
        /// empty because no database is available here.
        /// </summary>
        public GuardedObject(DataRow row)
        {
            ReloadFromLocalDB(row);
        }

        public GuardedObject(AccessDatabase db, int idobject)
        {
            // Loads the [Object] row by key. A null or empty result returns early, which leaves
            // every field at its initializer and Status null.
            DataTable tbl = db.SelectTableQuery("Select * from [Object] where IDObject=" + idobject);
            if (tbl == null) return;
            if (tbl.Rows.Count == 0) return;
            ReloadFromLocalDB(tbl.Rows[0]);

            // The child collections are loaded with the IDObject that ReloadFromLocalDB has just
            // taken from the row.
            Sensors = Sensor.Select(db, IDObject);
            Motions = Motion.Select(db, IDObject);
        }

        /// <summary>
        /// Builds an unsaved object from server data. IDObject stays 0, so the first Save looks the
        /// object up or inserts it. IDType 1 makes that lookup use IMEI and lets OnGuard and
        /// OffGuard act on the object.
        /// </summary>
        public GuardedObject(int IDServer_, String Name_, String Type_, String Comment_, String IMEI_, int VehicleID_)
        {
            IDServer = IDServer_;
            IDType = 1;
            Name = Name_;
            ObjectType = Type_;
            Comment = Comment_;
            IMEI = IMEI_;
            IDOriginal = VehicleID_;
            // The mask "2101100" sets the numeric codes Exist 2, Action 1, Expression 0, Device 1,
            // Connect 1, Processing 0 and Technologists 0.
            Status = new ObjectStatus("2101100");
            // MinValue means no alarm time: Save writes Null for it, and SetMobileObjectStatus
            // replaces it with the time of the first alarming sensor.
            AlarmTime = DateTime.MinValue;
            Location = new PointF(0, 0);
        }
        //============================================================================================================
        [Serializable]
        public class ObjectStatus
        {
            /// <summary>
            /// StatusMask stores the seven parts as one decimal digit each, in this field order.
            /// These initializers apply only with the parameterless constructor, because the string
            /// constructor overwrites every part.
            /// </summary>
            public enumStatusExist Exist = enumStatusExist.Off;
            public enumStatusAction Action = enumStatusAction.None;
            public enumStatusExpression Expression = enumStatusExpression.Normal;
            public enumStatusDevice Device = enumStatusDevice.None;
            public enumStatusConnect Connect = enumStatusConnect.None;
            public enumStatusProcessing Processing = enumStatusProcessing.Processed;
            public enumStatusTechnologists Technologists = enumStatusTechnologists.None;

            public ObjectStatus()
            {
            }

            public ObjectStatus(string state)
            {
                StatusMask = state;
            }


            /// <summary>
            /// StatusMask is the stored form: Save writes it to the State column and
            /// ReloadFromLocalDB reads it back.
            /// </summary>
            public string StatusMask
            {
                get
                {
                    // Each part is cast to byte and printed in decimal. The mask therefore has
                    // seven characters only while every code is 0 to 9; a code of 10 or more adds
                    // characters and shifts the positions the setter reads.
                    return
                      ((byte)Exist).ToString() +
                      ((byte)Action).ToString() +
                      ((byte)Expression).ToString() +
                      ((byte)Device).ToString() +
                      ((byte)Connect).ToString() +
                      ((byte)Processing).ToString() +
                      ((byte)Technologists).ToString()
                    ;
                }

                set
                {
                    // The input is padded with zeros and cut to seven characters: "100000" becomes
                    // "1000000", "12345678" loses its last digit, and null becomes all zeros. A
                    // non-digit at any position makes byte.Parse throw FormatException.
                    string s = (value + "00000000").Substring(0, 7);
                    Exist = (enumStatusExist)byte.Parse(s.Substring(0, 1));
                    Action = (enumStatusAction)byte.Parse(s.Substring(1, 1));
                    Expression = (enumStatusExpression)byte.Parse(s.Substring(2, 1));
                    Device = (enumStatusDevice)byte.Parse(s.Substring(3, 1));
                    Connect = (enumStatusConnect)byte.Parse(s.Substring(4, 1));
                    Processing = (enumStatusProcessing)byte.Parse(s.Substring(5, 1));
                    Technologists = (enumStatusTechnologists)byte.Parse(s.Substring(6, 1));
                }
            }

            /// <summary>
            /// Each caption getter returns the display text for the current value, or an empty
            /// string for a code outside the listed cases. GetStatusColor keys on these same
            /// strings.
            /// </summary>
            public string GetExistCaption
            {
                get
                {
                    switch (Exist)
                    {
                        case enumStatusExist.Del: return "Удален";
                        case enumStatusExist.Off: return "Не обслуживается";
                        case enumStatusExist.On: return "Обслуживается";
                    }
                    return "";
                }
            }
            public string GetActionCaption
            {
                get
                {
                    switch (Action)
                    {
                        case enumStatusAction.None: return "Нет данных";
                        case enumStatusAction.Passiv: return "Снят с охраны";
                        case enumStatusAction.HalfActiv: return "Частично на охране";
                        case enumStatusAction.Activ: return "На охране";
                    }
                    return "";
                }
            }
            public string GetExpressionCaption
            {
                get
                {
                    switch (Expression)
                    {
                        case enumStatusExpression.Normal: return "Норма";
                        case enumStatusExpression.Attention: return "Внимание";
                        case enumStatusExpression.Alarm: return "Тревога";
                    }
                    return "";
                }
            }
            public string GetDeviceCaption
            {
                get
                {
                    switch (Device)
                    {
                        case enumStatusDevice.None: return "Нет данных";
                        case enumStatusDevice.Normal: return "Норма";
                        case enumStatusDevice.Alarm: return "Неисправность";
                    }
                    return "";
                }
            }
            public string GetConnectCaption
            {
                get
                {
                    switch (Connect)
                    {
                        case enumStatusConnect.None: return "Нет данных";
                        case enumStatusConnect.Normal: return "Норма";
                        case enumStatusConnect.Alarm: return "Нет связи";
                    }
                    return "";
                }
            }
            public string GetProcessingCaption
            {
                get
                {
                    switch (Processing)
                    {
                        case enumStatusProcessing.Processed: return "Обработано";
                        case enumStatusProcessing.NewAlarm: return "Новая тревога";
                        case enumStatusProcessing.Processing: return "В обработке";
                    }
                    return "";
                }
            }

            /// <summary>
            /// Maps a caption string, not an enum, to a display colour, so a caption edited in a
            /// getter must be edited here too. An unknown or empty caption gives Black.
            /// </summary>
            public static Color GetStatusColor(string StatusCaption)
            {
                switch (StatusCaption)
                {
                    case "На охране":
                    // The normal captions of Expression, Device and Connect are the same text, so
                    // all three share Green.
                    case "Норма": return Color.Green;
                    case "Частично на охране": return Color.DarkKhaki;
                    case "Снят с охраны": return Color.Gold;
                    case "Внимание": return Color.Pink;
                    case "Нет связи":
                    case "Неисправность":
                    case "Тревога": return Color.Red;
                    case "Нет данных":
                    case "Нет контроля": return Color.Silver;
                    default: return Color.Black;
                }
            }


        }


        /// <summary>
        /// The st* properties read and write this object, so replacing it changes what they return.
        /// </summary>
        public ObjectStatus Status;
        /// <summary>
        /// Start of the current alarm period. The event queries in OnGuard, OffGuard and
        /// SelectEvents count only events from this time on.
        /// </summary>
        public DateTime AlarmTime;
        /// <summary>
        /// When false, Save stores an Alarm expression as Attention.
        /// </summary>
        public bool AlarmObject;
        /// <summary>
        /// If this is null, ToolTipText fills it with a DefaultGuardedObjectDescriptor on first
        /// use.
        /// </summary>
        public IGuardedObjectDescriptor Descriptor;
        //============================================================================================================
        public int IDObject = 0;
        public int IDOriginal = 0;
        public int IDServer = 0;
        /// <summary>
        /// Zero makes Save look the object up by IDOriginal and makes OnGuard and OffGuard do
        /// nothing; any other value makes Save look it up by IMEI.
        /// </summary>
        public int IDType = 0;
        public int Number = 0;
        public string Name = "";
        public string ObjectType = "";
        public string Comment = "";
        public string Telephone = "";
        public string Address = "";
        /// <summary>
        /// Coordinates are kept as text and parsed by Location each time it is read, with either a
        /// dot or a comma accepted as the decimal separator.
        /// </summary>
        public string Latitude = "0";
        public string Longitude = "0";
        public int Index = 0;
        public int Level = 0;
        public bool isIncludes = false;
        public string IMEI = "";
        /// <summary>
        /// Keyed by sensor name, as Sensor.Select builds it; CanBeProtected and
        /// SetMobileObjectStatus look sensors up by these names.
        /// </summary>
        public Dictionary<string, Sensor> Sensors = new Dictionary<string, Sensor>();
        public List<Motion> Motions = new List<Motion>();

        /// <summary>
        /// Кеширование открытых объектов, чтобы сразу не дробить свойства 
        /// </summary>
        public static Dictionary<int, GuardedObject> Instances = new Dictionary<int, GuardedObject>();

        /// <summary>
        /// Adds an object to the shared cache unless its IDObject is already there, in which case
        /// the cached instance stays and the new one is ignored. Any exception from the dictionary
        /// is swallowed.
        /// </summary>
        public static void AddToInstances(GuardedObject item)
        {
            if (item == null) throw new ArgumentNullException("Недопустимое значение аргумента");
            try
            {
                if (!Instances.ContainsKey(item.IDObject))
                {
                    Instances.Add(item.IDObject, item);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each quote, so it's becomes
        /// it''s; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Each st* property reads or writes one part of Status directly, so a change here shows up
        /// in StatusMask and in what Save stores.
        /// </summary>
        public enumStatusExist stExist
        {
            get { return Status.Exist; }
            set { Status.Exist = value; }
        }

        public enumStatusAction stAction
        {
            get { return Status.Action; }
            set { Status.Action = value; }
        }

        public enumStatusExpression stExpression
        {
            get { return Status.Expression; }
            set { Status.Expression = value; }
        }

        public enumStatusDevice stDevice
        {
            get { return Status.Device; }
            set { Status.Device = value; }
        }

        public enumStatusConnect stConnect
        {
            get { return Status.Connect; }
            set { Status.Connect = value; }
        }

        public enumStatusProcessing stProcessing
        {
            get { return Status.Processing; }
            set { Status.Processing = value; }
        }

        public enumStatusTechnologists stTechnologists
        {
            get { return Status.Technologists; }
            set { Status.Technologists = value; }
        }

        //============================================================================================================
        public static PointF LocationToPointF(string longitude, string latitude)
        {
            string s = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            longitude = longitude.Replace(".", s).Replace(",", s);
            latitude = latitude.Replace(".", s).Replace(",", s);			// "53,30456783256643"
            // A value that fails to parse leaves its coordinate at 0. If longitude fails, both
            // stay 0; if only latitude fails, X keeps the parsed longitude. A null argument throws
            // from Replace before the try is reached.
            float x = 0, y = 0;
            try
            {
                x = (float)Convert.ToDouble(longitude);
                y = (float)Convert.ToDouble(latitude);
            }
            catch
            {
            }
            // X is the longitude and Y is the latitude.
            return new PointF(x, y);
        }

        public PointF Location
        {
            get
            {
                // The point is parsed from the stored strings on every read, so it follows any
                // direct assignment to Longitude or Latitude.
                return LocationToPointF(this.Longitude, this.Latitude);
            }
            set
            {
                // The setter writes with the current culture's ToString. Because the getter
                // accepts either separator, the value survives the round trip.
                Longitude = value.X.ToString();
                Latitude = value.Y.ToString();
            }
        }

        /// <summary>
        /// Текст для всплывающей подсказки
        /// </summary>
        public string ToolTipText
        {
            get
            {
                // если не установлен наследник от IGuardedObjectDescriptor - устанавливается описатель по умолчанию
                if (Descriptor == null) Descriptor = new DefaultGuardedObjectDescriptor() { GuardedObject = this };
                string s = Descriptor.GetToolTipText();
                // The descriptor's text is cut to 120 characters: 150 characters of text become
                // its first 117 plus "...", exactly 120.
                return s.Length > 120 ? s.Substring(0, 117) + "..." : s;
            }
        }

        /// <summary>
        /// Возвращает признак, может ли объект быть поставлен на охрану
        /// </summary>
        public bool CanBeProtected
        {
            // Sensors is empty unless the database constructor loaded it or a caller filled it, so
            // an object built any other way returns false.
            get
            {
                // Only a sensor whose key is exactly "Door" or "Двери" counts here.
                if (this.Sensors.ContainsKey("Door") || this.Sensors.ContainsKey("Двери")) return true;
                return false;
            }
        }

        /// <summary>
        /// Copies one [Object] row into the fields in the order listed. Any failure, such as a
        /// missing column or a value that is not a boxed int where an int cast is made, silently
        /// ends the copy and leaves the remaining fields with their previous values.
        /// </summary>
        public void ReloadFromLocalDB(DataRow row)
        {
            try
            {
                IDObject = (int)row["IDObject"];
                IDOriginal = (int)row["IDOriginal"];
                IDServer = (int)row["IDServer"];
                IDType = (int)row["IDType"];
                Number = (int)row["Number"];
                Name = row["Name"].ToString();
                ObjectType = row["Type"].ToString();
                Comment = row["Comment"].ToString();
                Address = row["Address"].ToString();
                Telephone = row["Telephone"].ToString();
                IMEI = row["IMEI"].ToString();
                Latitude = row["Latitude"].ToString();
                Longitude = row["Longitude"].ToString();
                // DBNull prints as an empty string, so a missing AlarmTime becomes
                // DateTime.MinValue.
                if (row["AlarmTime"].ToString().Length != 0)
                {
                    AlarmTime = (DateTime)row["AlarmTime"];
                }
                else
                {
                    AlarmTime = DateTime.MinValue;
                }
                // A new ObjectStatus replaces the old one, so a reference someone kept to the
                // previous Status no longer reflects this object.
                Status = new ObjectStatus(row["State"].ToString());
                // Convert.ToBoolean throws on DBNull; the catch absorbs it, and by then every
                // other field is already set.
                AlarmObject = Convert.ToBoolean(row["AlarmObject"]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inserts or updates the [Object] row and returns its IDObject. The key is also kept on
        /// the instance, so later calls update the same row.
        /// </summary>
        public int Save(AccessDatabase db)
        {
            if (IDObject == 0)
            {		// Если нет IDObject, пробуем найти
                // Without a key, the row is matched by IDOriginal when IDType is 0 and by IMEI
                // otherwise, always within the same IDServer.
                string sql = "Select IDObject From [Object] Where " +
                    (IDType == 0 ? ("IDOriginal=" + IDOriginal) : ("IMEI='" + SqlText(IMEI) + "'")) +
                    " And IDServer=" + IDServer;
                IDObject = db.SelectScalarValue(sql);
            }

            // The status is copied through the mask, so the downgrade below changes only what is
            // stored, not the in-memory Status.
            ObjectStatus st = new ObjectStatus(Status.StatusMask);
            if (!AlarmObject && st.Expression == enumStatusExpression.Alarm) st.Expression = enumStatusExpression.Attention;

            // A lookup result of zero or less means no row exists, so a new one is inserted.
            if (IDObject <= 0)
            {		// Если не нашли - нужно добавить
                // A missing Number becomes the highest Number on this server plus one, or 1 when
                // the server has none: with existing numbers 3 and 8, the new object gets 9.
                if (this.Number == 0)
                    Number = db.SelectScalarValue("Select IIF(IsNull(Max(Number))=True,1,Max(Number)+1) from [Object] where IDServer=" + IDServer);
                // Text columns go through TrimLen(255) and SqlText, an unset AlarmTime is written
                // as Null, and ChangeTime takes the database's now. The result of
                // ExecuteInsertCommand becomes the new IDObject.
                IDObject = db.ExecuteInsertCommand("Insert into [Object] (IDServer, IDOriginal, IDType, [Number], [Name], [Type], Comment, Address, Telephone, Latitude, Longitude, IMEI, State, AlarmTime, ChangeTime) values(" +
                  IDServer + ", " +
                  IDOriginal + ", " +
                  IDType + ", " +
                  Number + ", '" +
                  SqlText(Name.TrimLen(255)) + "', '" +
                  SqlText(ObjectType.TrimLen(255)) + "', '" +
                  SqlText(Comment.TrimLen(255)) + "', '" +
                  SqlText(Address.TrimLen(255)) + "', '" +
                  SqlText(Telephone.TrimLen(255)) + "', '" +
                  SqlText(Latitude) + "', '" +
                  SqlText(Longitude) + "', '" +
                  SqlText(IMEI) + "', '" +
                  st.StatusMask + "', " +
                  ((AlarmTime > DateTime.MinValue) ? "'" + AlarmTime.ToString() + "'" : "Null") + ", now" +
                  ")"
                  , "[Object]", "IDObject");
            }
            else
            {		// Обновляем
                // The update writes only Number, Name, Type, Comment, IMEI, State, AlarmTime and
                // ChangeTime. Address, Telephone and the coordinates keep their stored values;
                // Motion.Save is what changes the stored coordinates.
                db.ExecuteUpdateCommand(
                  " Update [Object] set " +
                  "[Number]=" + Number +
                  ", [Name]='" + SqlText(Name.TrimLen(255)) +
                  "', [Type]='" + SqlText(ObjectType.TrimLen(255)) +
                  "', [Comment]='" + SqlText(Comment.TrimLen(255)) +
                  "', [IMEI]='" + SqlText(IMEI) +
                  "', [State]='" + st.StatusMask +
                  "', [AlarmTime]=" + ((AlarmTime > DateTime.MinValue) ? "'" + AlarmTime.ToString() + "'" : "Null") +
                                      ", ChangeTime=now WHERE IDObject=" + IDObject);
            }
            return IDObject;
        }

        /// <summary>
        /// Applies a reaction event to the alarm events it answers. It reads the event together
        /// with its object, then gives the matching alarm events the reaction's IDOriginal and a
        /// new status.
        /// </summary>
        public static void UpdateEventsAfterReaction(AccessDatabase db, int idreactionevent)
        {
            DataTable tbl = db.SelectTableQuery("Select " +
              "[Object].AlarmTime, " +
              "[Object].IDObject, " +
              "[Object].IDServer, " +
              "[Event].IDReaction, " +
              "[Event].IDOriginal, " +
              "[Event].IDEventType, " +
              "[Event].IDReference " +
              " from [Event] " +
              " inner join [Object] on [Event].IDObject=[Object].IDObject " +
              " where IDEvent=" + idreactionevent
              );
            if (tbl == null) return;
            if (tbl.Rows.Count == 0) return;

            // Event type 1000 sets status 3 and any other type sets status 2. In alarm mode,
            // SelectEventsDesk leaves out events with status 3.
            int status = 2;
            if ((int)tbl.Rows[0]["IDEventType"] == 1000)
                status = 3;

            // With no reference, every alarm event of the same object whose status is not above
            // the new one is updated, so a status 2 reaction leaves status 3 events untouched.
            if ((int)tbl.Rows[0]["IDReference"] == 0)
            {
                db.ExecuteUpdateCommand(" Update [Event] left join EventType on [Event].IDEventType=EventType.IDEventType " +
                  " set IDReaction=" + tbl.Rows[0]["IDOriginal"].ToString() +
                  ", Status = " + status +
                  " where Alarm=True and Status<=" + status +
                  " and IDObject=" + (int)tbl.Rows[0]["IDObject"]);
            }
            else
            {
                // With a reference, only alarm events on the same server whose IDOriginal equals
                // the reference are updated. The reaction event's own IDReaction is then cleared.
                db.ExecuteUpdateCommand(" Update [Event] left join EventType on [Event].IDEventType=EventType.IDEventType " +
                  " set IDReaction=" + tbl.Rows[0]["IDOriginal"].ToString() +
                  ", Status = " + status +
                  " where Alarm=True and IDOriginal=" + (int)tbl.Rows[0]["IDReference"] +
                  " and IDServer=" + (int)tbl.Rows[0]["IDServer"]);
                db.ExecuteUpdateCommand("Update [Event] set IDReaction=0 where IDEvent=" + idreactionevent);
            }
        }

        /// <summary>
        /// Returns the object's events from the qEvent query oldest first, or null if the query
        /// throws. With alarmonly set, only alarm events at or after AlarmTime are returned.
        /// </summary>
        public DataTable SelectEvents(AccessDatabase db, bool alarmonly = false)
        {
            string where = "[Event].IDObject=" + IDObject;
            // The date is printed with the invariant culture inside # delimiters, which is how
            // Access writes a date literal.
            if (alarmonly)
                where += " and Alarm=True and EventTime >= #" + this.AlarmTime.ToString(CultureInfo.InvariantCulture) + "#";
            try
            {
                return db.SelectTableQuery("Select * from [qEvent] where " + where + " order by EventTime");
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Works like SelectEvents but returns the newest first, and in alarm mode it also drops
        /// events whose Status is 3 or more.
        /// </summary>
        public DataTable SelectEventsDesk(AccessDatabase db, bool alarmonly = false)
        {
            string where = "[Event].IDObject=" + IDObject;
            if (alarmonly)
                where += " and [Event].Status<3 and Alarm=True and EventTime >= #" + this.AlarmTime.ToString(CultureInfo.InvariantCulture) + "#";
            try
            {
                return db.SelectTableQuery("Select * from [qEvent] where " + where + " order by EventTime desc");
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Взятие под охрану объекта
        /// </summary>
        public void OnGuard(AccessDatabase db)
        {
            // Only objects with a nonzero IDType can be put under guard; any other object is left
            // unchanged and is not saved.
            if (IDType == 0) return;

            // Action is set before the sensors are evaluated, because SetMobileObjectStatus counts
            // an alarming door sensor only while the object is armed.
            stAction = enumStatusAction.Activ;
            SetMobileObjectStatus(db);

            // The query is built after SetMobileObjectStatus, which may have moved AlarmTime to
            // the earliest alarming sensor time. Only events arriving from then on are counted.
            string sql = "Select Count(*) from [Event] where IDObject=" + IDObject + " and ArrivalTime>=#" + AlarmTime.ToString(CultureInfo.InvariantCulture) + "#";
            // Status 1 events take precedence: any of them gives NewAlarm, otherwise any status 2
            // event gives Processing, otherwise Processed. The result overrides the value
            // SetMobileObjectStatus derived from all events.
            if (db.SelectScalarValue(sql + " and Status in(1) ") > 0)
            {
                stProcessing = enumStatusProcessing.NewAlarm;
            }
            else
                if (db.SelectScalarValue(sql + " and Status in(2) ") > 0)
                {
                    stProcessing = enumStatusProcessing.Processing;
                }
                else
                {
                    stProcessing = enumStatusProcessing.Processed;
                }
            // The object is saved whether or not anything changed.
            this.Save(db);
        }

        /// <summary>
        /// Снятие с охраны объекта
        /// </summary>
        public void OffGuard(AccessDatabase db)
        {
            if (IDType == 0) return;

            // Events of type 3 that arrived since AlarmTime are set to status 3 before the action
            // changes.
            db.ExecuteUpdateCommand("Update [Event] set Status=3 where IDEventType=3 and IDObject=" + IDObject + " and ArrivalTime>=#" + AlarmTime.ToString(CultureInfo.InvariantCulture) + "#");
            // With Action set to Passiv, SetMobileObjectStatus no longer counts door sensors, so
            // only a "Тревожная кнопка" sensor can keep the expression at Alarm.
            stAction = enumStatusAction.Passiv;
            SetMobileObjectStatus(db);
            // The result of SetMobileObjectStatus is ignored, and the object is saved either way.
            this.Save(db);
        }

        /// <summary>
        /// Recomputes stProcessing from all of the object's events, with no time limit and the same
        /// precedence as OnGuard. Returns true only when the value changed, and does not save.
        /// </summary>
        public bool SetObjectProcessingStatus(AccessDatabase db)
        {
            // устанавливает состояние обработки тревог

            enumStatusProcessing stOld = stProcessing;

            string sql = "Select Count(*) from [Event] where IDObject=" + IDObject;
            if (db.SelectScalarValue(sql + " and Status in(1) ") > 0)
            {
                stProcessing = enumStatusProcessing.NewAlarm;
            }
            else
                if (db.SelectScalarValue(sql + " and Status in(2) ") > 0)
                {
                    stProcessing = enumStatusProcessing.Processing;
                }
                else
                {
                    stProcessing = enumStatusProcessing.Processed;
                }
            if (stOld != stProcessing)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Derives stExpression from the sensors and refreshes stProcessing, returning true when
        /// either one changed so the caller knows to save. It writes nothing to the database
        /// itself.
        /// </summary>
        public bool SetMobileObjectStatus(AccessDatabase db)
        {
            bool _isAlarm = false;

            foreach (Sensor sensor in this.Sensors.Values)
            {
                // Sensors are matched by exact name; any other name is ignored.
                switch (sensor.Name)
                {
                    case "Тревожная кнопка":
                        if (sensor.Status == enSensorExpression.Alarm)
                        {
                            _isAlarm = true;
                            // AlarmTime keeps the earliest StatusTime among the alarming sensors:
                            // an AlarmTime of 10:05 and a sensor time of 10:02 give 10:02, and an
                            // unset AlarmTime takes the sensor time.
                            if (AlarmTime > sensor.StatusTime || AlarmTime == DateTime.MinValue)
                                AlarmTime = sensor.StatusTime;
                        }
                        break;
                    case "Двери":
                        {
                            // A door alarm counts only while the object is armed.
                            if (sensor.Status == enSensorExpression.Alarm && stAction == enumStatusAction.Activ)
                            {
                                _isAlarm = true;
                                if (AlarmTime > sensor.StatusTime || AlarmTime == DateTime.MinValue)
                                    AlarmTime = sensor.StatusTime;
                            }
                        }
                        break;
                }
            }
            // Processing is refreshed first so that its change flag can be combined with the
            // expression change below.
            bool Saved = this.SetObjectProcessingStatus(db);
            if (_isAlarm)
            {
                // Saved is set here only when the expression moves into Alarm.
                if (this.stExpression != enumStatusExpression.Alarm) Saved = true;
                this.stExpression = enumStatusExpression.Alarm;
            }
            else
            {
                // Leaving Alarm sets Saved, but a change from Attention to Normal does not set it
                // by itself. AlarmTime is not reset when the alarm clears.
                if (this.stExpression == enumStatusExpression.Alarm) Saved = true;
                this.stExpression = enumStatusExpression.Normal;
            }
            return Saved;
        }

        /// <summary>
        /// One GPS point of an object: coordinates as text, the time, the satellite count and the
        /// speed.
        /// </summary>
        [Serializable]
        public class Motion
        {
            public int IDMotion;
            public int IDObject;
            public string Latitude = "0";
            public string Longitude = "0";
            public DateTime MotionTime = DateTime.Now;
            public int SatellitesCount = 0;
            public int Speed = 0;

            /// <summary>
            /// Decimal coordinates are stored with the current culture's ToString, so the separator
            /// follows the machine's settings.
            /// </summary>
            public Motion(int id, decimal latitude, decimal longitude, DateTime motionTime, int satellitesCount, int speed)
            {
                IDObject = id;
                Latitude = latitude.ToString();
                Longitude = longitude.ToString();
                MotionTime = motionTime;
                SatellitesCount = satellitesCount;
                Speed = speed;
            }

            public PointF Location
            {
                get
                {
                    return LocationToPointF(this.Longitude, this.Latitude);
                }
                set
                {
                    Longitude = value.X.ToString();
                    Latitude = value.Y.ToString();
                }
            }

            /// <summary>
            /// Moves the object's stored coordinates to this point, then adds the point to Motion
            /// unless an identical row already exists. Returns IDMotion, or 0 if a database call
            /// throws.
            /// </summary>
            public int Save(AccessDatabase db)
            {
                try
                {
                    // записать информацию о движении объекта
                    db.ExecuteUpdateCommand("Update [Object] set Latitude='" + Latitude + "', Longitude='" + Longitude + "', ChangeTime=now" +
                        " where IDObject=" + IDObject);

                    // A row counts as existing only when all six fields match, with MotionTime
                    // compared as its current-culture text. When one matches, nothing is inserted
                    // and IDMotion keeps its previous value.
                    if (db.SelectScalarValue("Select count(*) from Motion where IDObject=" + IDObject +
                        " and Latitude='" + Latitude + "' and Longitude='" + Longitude + "' and MotionTime='" + MotionTime.ToString() + "' and SatellitesCount=" + SatellitesCount + " and Speed=" + Speed) == 0)
                            IDMotion = db.ExecuteInsertCommand("INSERT INTO [Motion] (IDObject,Latitude,Longitude,MotionTime, SatellitesCount, Speed) VALUES (" +
                                IDObject + ",'" +
                                Latitude + "','" +
                                Longitude + "','" +
                                MotionTime.ToString() + "'," +
                                SatellitesCount + "," +
                                Speed +
                                ")", "Motion", "IDMotion");
                    return IDMotion;
                }
                catch
                {
                    return 0;
                }
            }

            /// <summary>
            /// Заполнение массива Motions
            /// </summary>
            /// <param name="db">Объект подключения к БД</param>
            public static List<Motion> Select(AccessDatabase db, int idobject)
            {
                // The list is created outside the try, so a failure partway through returns the
                // points read so far.
                List<Motion> list = new List<Motion>();
                // Reads the points whose day difference from Now is zero, ordered by IDMotion.
                try
                {
                    // прочитать информацию о движении объекта
                    DataTable tbl = db.SelectTableQuery("Select IDObject,Latitude,Longitude,MotionTime,SatellitesCount,Speed " +
                        " from Motion where IDObject=" + idobject + " and Abs(DateDiff('d',Now,MotionTime))<1 order by IDMotion asc");

                    // сформировать коллекцию объектов
                    foreach (DataRow row in tbl.Rows)
                    {
                        int id = (int)row["IDObject"];
                        // Coordinates are stored as text and parsed with the current culture, so
                        // text written with a different decimal separator can fail to parse here.
                        decimal lat = Convert.ToDecimal(row["Latitude"]);
                        decimal lon = Convert.ToDecimal(row["Longitude"]);
                        DateTime time = Convert.ToDateTime(row["MotionTime"]);
                        int satcount = (int)row["SatellitesCount"];
                        int speed = (int)row["Speed"];
                        list.Add(new Motion(id, lat, lon, time, satcount, speed));
                    }
                }
                catch
                {
                }
                return list;
            }
        }

        /// <summary>
        /// One named sensor of an object, with its text state, its alarm status and the time of
        /// that status.
        /// </summary>
        [Serializable]
        public class Sensor
        {
            public int IDSensor;
            public int IDObject;
            public string Name = "";
            public string State = "";
            public enSensorExpression Status = enSensorExpression.None;
            public DateTime StatusTime = DateTime.Now;

            public Sensor(int idobject, string name, string state, enSensorExpression status, DateTime statusTime)
            {
                IDObject = idobject;
                Name = name;
                State = state;
                Status = status;
                StatusTime = statusTime;
            }

            /// <summary>
            /// Вроверка, является ли данный инстанс новым объектом, или его надо обновлять
            /// </summary>
            public int Save(AccessDatabase db)
            {
                try
                {
                    // Without an IDSensor, the row is matched by object and exact name, so sensor
                    // names must be unique per object.
                    if (IDSensor <= 0)
                        IDSensor = db.SelectScalarValue("Select IDSensor From [Sensor] Where IDObject=" + IDObject + " And Name='" + SqlText(Name) + "'");

                    // A result of zero or less means no match, so a row is inserted. Otherwise
                    // State, Status and StatusTime are updated and Name is left as it is.
                    if (IDSensor <= 0)
                    {
                        db.ExecuteInsertCommand("INSERT INTO [Sensor] (IDObject,Name,State,Status, StatusTime) VALUES (" +
                            IDObject + ",'" +
                            SqlText(Name) + "','" +
                            SqlText(State) + "'," +
                            (int)Status + ",'" +
                            StatusTime.ToString() +
                            "')", "Sensor", "IDSensor");
                    }
                    else
                    {
                        db.ExecuteUpdateCommand("Update [Sensor] set State='" + SqlText(State) + "',Status=" + (int)Status + ", StatusTime='" + StatusTime.ToString() + "' where IDSensor=" + IDSensor);
                    }
                }
                catch
                {
                }
                // Errors are swallowed, and IDSensor is returned as it stands.
                return IDSensor;
            }

            /// <summary>
            /// Заполнение массива Sensors
            /// </summary>
            /// <param name="db">Объект подключения к БД</param>
            /// <param name="idobject">ID объекта</param>
            public static Dictionary<string, Sensor> Select(AccessDatabase db, int idobject)
            {
                // Sensors are keyed by Name. Two rows with the same name make ToDictionary throw,
                // and then, as on any other failure, an empty dictionary is returned.
                Dictionary<string, Sensor> result;
                try
                {
                    // прочитать информацию о датчиках
                    DataTable tbl = db.SelectTableQuery("Select * from [Sensor] where IDObject=" + idobject + " order by IDSensor");

                    // сформировать коллекцию объектов
                    result = tbl.Rows.Cast<DataRow>()
                                      .Select(x => CreateSensor(x))
                                      .ToDictionary(x => x.Name);
                }
                catch
                {
                    result = new Dictionary<string, Sensor>();
                }
                return result;
            }

            /// <summary>
            /// Status is read as an int column and cast to enSensorExpression without a range
            /// check.
            /// </summary>
            private static Sensor CreateSensor(DataRow row)
            {
                int id = (int)row["IDObject"];
                string name = row["Name"].ToString();
                string state = row["State"].ToString();
                enSensorExpression status = (enSensorExpression)(int)row["Status"];
                DateTime statustime = Convert.ToDateTime(row["StatusTime"]);
                return new Sensor(id, name, state, status, statustime);
            }
        }

        /// <summary>
        /// Sensor.Save stores these numeric values in the Sensor.Status column and CreateSensor
        /// casts them back, so the values must not change.
        /// </summary>
        public enum enSensorExpression
        {
            [DescriptionAttribute("")]
            None = 0,
            [DescriptionAttribute("Норма")]
            Normal = 1,
            [DescriptionAttribute("Тревога")]
            Alarm = 2
        };
    }
}
