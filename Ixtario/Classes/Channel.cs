/*
 * Loads one channel row from the qChannel view into the fields it inherits from Line and
 * MonitoredEntity, plus its own Address. The constructor fills those fields, and the properties
 * then guard changes. _IDClass and _Number send the proposed value to a database check function
 * and keep it only on a positive result. _Condition and _Address change the field with no check. A
 * nested enum of three condition codes replaces the one inherited from MonitoredEntity.
 */
using System;
using System.Data;

namespace Ixtario.Classes
{
    public class Channel : Line
    {
        /// <summary>
        /// Inside Channel, and when written as Channel.Condition_Enum, these three members hide the
        /// inherited Condition_Enum with its single Norm member.
        /// </summary>
        public enum Condition_Enum
        {
            NoData = 180,
            Norm = 181,
            Fail = 182
        }
        public string Address;
	
        public Channel() : base()
        {
            
        }
        /// <summary>
        /// Создает объект Channel.
        /// </summary>
        /// <param name="ID">Идентификатор объаекта.</param>
        /// Если ID=0, то создается новый объект данного класса, если нет, то объект в БД с идентификатором равным значению переменной ID.
        /// <param name="connectdb">База данных</param>
        public Channel(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            // The implicit parameterless Line constructor has already run and loaded nothing. This
            // connection is the one the checked setters use later.
            db = connectdb;

		
            DataTable dt = db.SelectTableQuery("Select * from [qChannel] where ID =" + id);
            // The query matches on ID. If it returns no row, every field keeps its default and ID
            // stays 0. If it returns several rows, each pass overwrites the fields, so the last
            // row wins.
            foreach (DataRow r in dt.Rows)
            {
                row = r;//Строка, загруженная из БД
			
                // Each cast unboxes the column value, so the SQL type must match exactly: int
                // here, tinyint for State, smallint for Number. A mismatch throws
                // InvalidCastException, while DBNull just leaves the field as it was.
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) CreateDate = (DateTime)row["CreateDate"];
                if (row["Condition"] != DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != DBNull.Value) ConditionTime = (DateTime)row["ConditionTime"];
                if (row["Number"] != DBNull.Value) Number = (short)row["Number"];
                if (row["IDModule"] != DBNull.Value) IDModule = (int)row["IDModule"];
                if (row["Address"] != DBNull.Value) Address = (string)row["Address"];
				
            }
        }
	
	
        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                // For ID 12 and value 5 this builds Select [dbo].[CheckChannelIDClass](12, 5). A
                // rejected value is dropped silently and the old IDClass stays.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckChannelIDClass](" + s + ")");

                if (res > 0) IDClass = value;
            }
        }
	
        public override int _Condition
        {
            get { return Condition; }
            set
            {
                Condition = value;
            }
        }
	
        public override short _Number
        {
            get { return Number; }
            set
            {
                // Overrides Line's check, so a channel's number is validated by CheckChannelNumber
                // and not by CheckLineNumber. A result of 0 or below keeps the old Number.
                string s = ID + ", " + value;
                int res = db.ExecuteProcedure("Select [dbo].[CheckChannelNumber](" + s + ")");

                if (res > 0) Number = value;
            }
        }
	
        /// <summary>
        /// Virtual and unchecked: a new address only changes the field in memory.
        /// </summary>
        public virtual string _Address
        {
            get { return Address; }
            set
            {
                Address = value;
            }
        }
	
	
    }
}
