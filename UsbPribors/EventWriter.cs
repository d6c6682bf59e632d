/*
 * Writes monitoring events into the archive connection's СОБЫТИЯ table and never throws.
 * WriteRawEvent opens the archive connection if needed, builds an INSERT whose time column is set
 * by the database, binds thirteen integer codes plus the message, and executes it. The two
 * connections come from the caller and are only stored here.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace UsbPribors
{
    /// <summary>
    /// Запись события в архив (таблица СОБЫТИЯ базы Archive.sar): одна строка на событие,
    /// время ставит база (Now). Возвращает число записанных строк (0 при ошибке).
    /// </summary>
    public class EventWriter : IEventWriter
    {
        private OleDbConnection connIntegr;
        private OleDbConnection connArchiv;

        public EventWriter(OleDbConnection integr, OleDbConnection archiv)
        {
            connIntegr = integr;
            connArchiv = archiv;
        }

        public int WriteRawEvent(int enterpriceID, int objectID, int deviceID, int blockID, int partID,
            int stubID, int eventTypeCode, int personaID, int keyID, int channelID, int objectChannelID, int subdivisionID,
                    int identifierID, string message)
        {
            try
            {
                // The connection is opened on demand and is not closed here, so later calls reuse
                // it.
                if (connArchiv.State != ConnectionState.Open) connArchiv.Open();
                OleDbCommand cmd = connArchiv.CreateCommand();
                cmd.CommandText = "insert into СОБЫТИЯ(ВРЕМЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ОБЪЕКТА, КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ЗОНЫ, КОД_СОБЫТИЯ, " +
                    "КОД_ПЕРСОНАЛА, КОД_КЛЮЧА, КОД_КАНАЛА, КОД_КАНАЛА_ОБЪЕКТА, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ИДЕНТИФИКАТОРА, СООБЩЕНИЕ) " +
                    "values (Now, @Enterprice, @Object, @Device, @Block, @Part, @Stub, @EventType, @Persona, @Key, @Channel, @ObjectChannel, @Subdivision, @Identifier, @Message)";
                // OleDb связывает параметры по порядку, поэтому порядок Add совпадает с порядком в тексте
                int[] values = { enterpriceID, objectID, deviceID, blockID, partID, stubID, eventTypeCode, personaID, keyID, channelID, objectChannelID, subdivisionID, identifierID };
                // Each name must stay at the same index as its value in values and at the same
                // position in the SQL text; a new column needs all three changed together.
                string[] names = { "@Enterprice", "@Object", "@Device", "@Block", "@Part", "@Stub", "@EventType", "@Persona", "@Key", "@Channel", "@ObjectChannel", "@Subdivision", "@Identifier" };
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.Add(new OleDbParameter(names[i], OleDbType.Integer) { Value = values[i] });
                // A null message is stored as an empty string rather than DBNull.
                cmd.Parameters.Add(new OleDbParameter("@Message", OleDbType.VarWChar) { Value = message ?? "" });
                // ExecuteNonQuery returns the number of inserted rows, 1 when the insert succeeds.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure, in Open as well as the insert, is logged and reported to the caller
                // as 0 rows instead of an exception.
                writeLogFileDll.writeLogFile.writeException(ex);
                return 0;
            }
        }
    }
}
