/*
 * Writes entities of several kinds to the server database with WriteToDatabase, reloads them
 * through the (id, db) constructor and compares fields. A second WriteToDatabase on a reloaded
 * entity returns the same ID and stores the change. The second test sets underscore-prefixed
 * members directly. It checks that refused values leave the property unchanged and accepted ones
 * replace it.
 */
using System;
using Xunit;
using Ixtario.Classes;
using Ixtario.DataBase;

namespace Tests
{
    // Сущности двух видов (реле, объект охраны) записываются WriteToDatabase,
    // читаются new X(id, db) из q-представлений и проверяются функциями Check
    public class EntityModelTests
    {
        // база Ixtario на PostgreSQL (README, .ci/run)
        internal static SqlServerDatabase Db() { return new SqlServerDatabase("127.0.0.1", "Ixtario", false, "sa", "SQL_PASSWORD"); }

        /// <summary>
        /// The fixed dates carry non-zero seconds, so a round trip that dropped time parts would
        /// fail the equality checks.
        /// </summary>
        static readonly DateTime Created = new DateTime(2024, 12, 25, 10, 11, 12), Changed = new DateTime(2025, 1, 2, 3, 4, 5);

        [Fact]
        public void SavesLoadsAndUpdatesRelayAndObject()
        {
            SqlServerDatabase db = Db();
            // A module row is written first, so the relay's IDModule refers to an existing row.
            int module = new ModuleBR4 { db = db, Number = 1 }.WriteToDatabase();
            Relay relay = new Relay { db = db, Number = 3, IDModule = module, State = 2, Condition = 171, CreateDate = Created, ChangeDate = Changed, ConditionTime = Changed };
            int id = relay.WriteToDatabase();
            Assert.True(id > 0);

            relay = new Relay(id, db);
            // The expected numbers are cast to short and byte because Assert.Equal on object
            // arrays compares boxed values, and a boxed int never equals a boxed short.
            Assert.Equal(new object[] { id, (int)EntityEnum.Relay, (short)3, module, (byte)2, 171, Created, Changed, Changed },
                new object[] { relay.ID, relay.IDClass, relay._Number, relay._IDModule, relay._State, relay._Condition, relay._CreateDate, relay._ChangeDate, relay.ConditionTime });
            relay.Number = 4;
            relay.ConditionTime = Created;
            // Writing the reloaded relay updates it in place, and the next reload sees Number 4
            // and the new ConditionTime.
            Assert.Equal(id, relay.WriteToDatabase());
            relay = new Relay(id, db);
            Assert.Equal((short)4, relay.Number);
            Assert.Equal(Created, relay.ConditionTime);

            // The apostrophe in the address checks quoting on both the insert and the reload.
            Ixtario.Classes.Object site = new Ixtario.Classes.Object { db = db, Number = 7, ObjectName = "Склад", Address = "ул. Ленинградская, 1'А", CreateDate = Created, ChangeDate = Changed, ConditionTime = Changed };
            id = site.WriteToDatabase();
            site = new Ixtario.Classes.Object(id, db);
            Assert.Equal(new object[] { (int)EntityEnum.Object, (short)7, "Склад", "ул. Ленинградская, 1'А", Created, Changed },
                new object[] { site.IDClass, site.Number, site.ObjectName, site._Address, site.CreateDate, site.ChangeDate });
            site.Address = "пр. Кирова, 2";
            Assert.Equal(id, site.WriteToDatabase());
            Assert.Equal("пр. Кирова, 2", new Ixtario.Classes.Object(id, db)._Address);

            // двоичное поле в вызове процедуры
            byte[] key = { 0, 1, 0xAB, 0xFF };
            // The key holds 0 and 0xFF bytes, so the binary field must pass through the procedure
            // call and back unchanged.
            id = new Cryptokey { db = db, Number = 9, Data = key, CreateDate = Created, ChangeDate = Changed }.WriteToDatabase();
            Assert.Equal(key, new Cryptokey(id, db).Data);
        }

        [Fact]
        public void SetterKeepsValueTheCheckRefuses()
        {
            SqlServerDatabase db = Db();
            int module = new ModuleBR4 { db = db, Number = 1 }.WriteToDatabase();
            Relay relay = new Relay(new Relay { db = db, Number = 1, IDModule = module }.WriteToDatabase(), db);

            // A module ID far past the one just written is refused and IDModule keeps its old
            // value. The existing module written next is accepted.
            relay._IDModule = module + 100000;
            Assert.Equal(module, relay.IDModule);
            int other = new ModuleBR4 { db = db, Number = 2 }.WriteToDatabase();
            relay._IDModule = other;
            Assert.Equal(other, relay.IDModule);

            // Switching the class ID to another entity class is refused, and IDClass stays Relay.
            relay._IDClass = (int)EntityEnum.City;
            Assert.Equal((int)EntityEnum.Relay, relay.IDClass);

            Ixtario.Classes.Object site = new Ixtario.Classes.Object { db = db, Number = 5 };
            // Number 0 is refused and 5 is kept, while 6 is accepted.
            site._Number = 0;
            Assert.Equal((short)5, site.Number);
            site._Number = 6;
            Assert.Equal((short)6, site.Number);
            // принятое значение читается обратно свойством, а не из загруженной строки
            Part part = new Part { db = db };
            part._Number = 6;
            Assert.Equal((short)6, part._Number);
            Map map = new Map { db = db };
            map._Data = new byte[] { 1, 2 };
            Assert.Equal(new byte[] { 1, 2 }, map._Data);
        }
    }
}
