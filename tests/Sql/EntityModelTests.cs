using System;
using Xunit;
using Ixtario.Classes;
using Ixtario.DataBase;

namespace Tests
{
    // X7: сущности двух видов (реле, место установки) записываются WriteToDatabase,
    // читаются new X(id, db) из q-представлений и проверяются функциями Check
    public class EntityModelTests
    {
        // база Ixtario на PostgreSQL (README, .ci/run)
        internal static SqlServerDatabase Db() { return new SqlServerDatabase("127.0.0.1", "Ixtario", false); }

        static readonly DateTime Created = new DateTime(2024, 12, 25, 10, 11, 12), Changed = new DateTime(2025, 1, 2, 3, 4, 5);

        [Fact]
        public void SavesLoadsAndUpdatesRelayAndLocation()
        {
            SqlServerDatabase db = Db();
            int module = new ModuleBR4 { db = db, Number = 1 }.WriteToDatabase();
            Relay relay = new Relay { db = db, Number = 3, IDModule = module, State = 2, Condition = 171, CreateDate = Created, ChangeDate = Changed, ConditionTime = Changed };
            int id = relay.WriteToDatabase();
            Assert.True(id > 0);

            relay = new Relay(id, db);
            Assert.Equal(new object[] { id, (int)EntityEnum.Relay, (short)3, module, (byte)2, 171, Created, Changed, Changed },
                new object[] { relay.ID, relay.IDClass, relay._Number, relay._IDModule, relay._State, relay._Condition, relay._CreateDate, relay._ChangeDate, relay.ConditionTime });
            relay.Number = 4;
            relay.ConditionTime = Created;
            Assert.Equal(id, relay.WriteToDatabase());
            relay = new Relay(id, db);
            Assert.Equal((short)4, relay.Number);
            Assert.Equal(Created, relay.ConditionTime);

            int city = new City { db = db, Name = "Самара", Code = "63" }.WriteToDatabase();
            Location place = new Location { db = db, IDCity = city, Street = "Ленинградская", House = "1'А", Latitude = 53, Longitude = 50, CreateDate = Created, ChangeDate = Changed };
            id = place.WriteToDatabase();
            place = new Location(id, db);
            Assert.Equal(new object[] { (int)EntityEnum.Location, city, "Ленинградская", "1'А", 53f, 50f, Created, Changed },
                new object[] { place.IDClass, place.IDCity, place.Street, place.House, place.Latitude, place.Longitude, place.CreateDate, place.ChangeDate });
            place.House = "2";
            Assert.Equal(id, place.WriteToDatabase());
            Assert.Equal("2", new Location(id, db).House);
        }

        [Fact]
        public void SetterKeepsValueTheCheckRefuses()
        {
            SqlServerDatabase db = Db();
            int module = new ModuleBR4 { db = db, Number = 1 }.WriteToDatabase();
            Relay relay = new Relay(new Relay { db = db, Number = 1, IDModule = module }.WriteToDatabase(), db);

            relay._IDModule = module + 100000;
            Assert.Equal(module, relay.IDModule);
            int other = new ModuleBR4 { db = db, Number = 2 }.WriteToDatabase();
            relay._IDModule = other;
            Assert.Equal(other, relay.IDModule);

            relay._IDClass = (int)EntityEnum.City;
            Assert.Equal((int)EntityEnum.Relay, relay.IDClass);

            Ixtario.Classes.Object site = new Ixtario.Classes.Object { db = db, Number = 5 };
            site._Number = 0;
            Assert.Equal((short)5, site.Number);
            site._Number = 6;
            Assert.Equal((short)6, site.Number);
        }
    }
}
