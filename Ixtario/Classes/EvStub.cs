/*
 * Extends the device event with a part id and a line id. It adds lazily loaded Part and Line
 * objects for those ids, and setters that apply a new id only when a server-side check function
 * approves it. The id constructor fills everything from the qEvStub view. Several event classes
 * derive from this type to reuse the part and line fields.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Класс "Событие заглушки".
    /// </summary>
    public class EvStub : EvDev
    {
        #region Свойства и поля

        /// <summary>
        /// Plain public fields. Assigning to them directly skips the check that the _IDPart and
        /// _IDLine setters perform.
        /// </summary>
        public int IDPart;
        public int IDLine;

        #endregion

        #region Внешние ссылки

        /// <summary>
        /// Stays null until _Parent_Part is first read. After that, the same Part object is
        /// returned even if IDPart later changes.
        /// </summary>
        private Part Parent_Part = null;
        public Part _Parent_Part
        {
            get
            {
                // The Part is built from the IDPart and db values current at the first read.
                if (Parent_Part == null) Parent_Part = new Part(IDPart, db);
                return Parent_Part;
            }
            // The empty setter discards any value assigned to the property.
            set { }
        }

        private Line Parent_Line = null;
        public Line _Parent_Line
        {
            get
            {
                // Built once from the IDLine and db values current at the first read, then cached
                // in the same way as the part.
                if (Parent_Line == null) Parent_Line = new Line(IDLine, db);
                return Parent_Line;
            }
            set { }
        }

        #endregion

        #region Конструкторы

        public EvStub() { }

        /// <summary>
        /// Only non-NULL columns overwrite fields. No matching row leaves the defaults, and several
        /// matching rows leave the last one read.
        /// </summary>
        public EvStub(int id, SqlServerDatabase connectdb)
        {
            db = connectdb;
            // Every column read below must be present in qEvStub, or the indexer throws. The byte
            // cast on State needs a tinyint column.
            DataTable table = db.SelectTableQuery("Select * from [qEvStub] where ID =" + id);
            foreach (DataRow r in table.Rows)
            {
                row = r;
                if (row["ID"] != DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != DBNull.Value) State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) EventTime = (DateTime)row["EventTime"];
                if (row["IDConcentrator"] != DBNull.Value) IDConcentrator = (int)row["IDConcentrator"];
                if (row["IDConComm"] != DBNull.Value) IDConCom = (int)row["IDConComm"];
                if (row["IDConChannel"] != DBNull.Value) IDConChannel = (int)row["IDConChannel"];
                if (row["IDDevice"] != DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["IDCommunicator"] != DBNull.Value) IDCommunicator = (int)row["IDCommunicator"];
                if (row["IDChannel"] != DBNull.Value) IDChannel = (int)row["IDChannel"];
                if (row["IDObject"] != DBNull.Value) IDObject = (int)row["IDObject"];
                if (row["IDPart"] != DBNull.Value) IDPart = (int)row["IDPart"];
                if (row["IDLine"] != DBNull.Value) IDLine = (int)row["IDLine"];
            }
        }

        #region Явное описание и проверка свойств

        public int _IDPart
        {
            get
            {
                // Returns the IDPart field, which the setter updates.
                return IDPart;
            }
            set
            {
                // The event's own ID comes first, then the proposed part id. For example, ID 12
                // and value 5 give CheckEvStubIDPart(12, 5).
                string param = ID + ", " + value;
                // The scalar function's result comes back through ExecuteProcedure. Only a result
                // greater than zero lets the new value in.
                int n = db.ExecuteProcedure("Select [dbo].[CheckEvStubIDPart](" + param + ")");
                // If the check returns zero or less, IDPart silently keeps its old value and no
                // error is raised.
                if (n > 0) IDPart = value;
            }
        }

        public int _IDLine
        {
            get
            {
                // Returns the IDLine field, which the setter updates.
                return IDLine;
            }
            set
            {
                string param = ID + ", " + value;
                // Same pattern as _IDPart: CheckEvStubIDLine(ID, value) must return a positive
                // number, or IDLine stays unchanged.
                int n = db.ExecuteProcedure("Select [dbo].[CheckEvStubIDLine](" + param + ")");
                if (n > 0) IDLine = value;
            }
        }

        #endregion

        #endregion
    }
}
