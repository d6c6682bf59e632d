/*
 * Describes one database write: a part, an action, a query text, a person id and an identifier
 * string, all set together by the constructor.
 */
namespace UsbPribors
{
    public class itemWriteDb
    {
        public string _part { get; set; }
        public string _action { get; set; }
        public string _query { get; set; }
        public int _idPers { get; set; }
        public string _idIdent { get; set; }

        public itemWriteDb(string part, string action, string query, int idPers, string idIdent)
        {
            _part = part;
            _action = action;
            _query = query;
            _idPers = idPers;
            _idIdent = idIdent;
        }
    }
}
