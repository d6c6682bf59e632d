/*
 * Holds one phone entry: a phone code, a city code, a number, a port, an index, display text and a
 * check flag.
 */
namespace UsbPribors
{
    public class itemPhone
    {

        int kodPhone = 0;
        public int _kodPhone { get { return kodPhone; } set { kodPhone = value; } }
        public string _kodCity { get; set; }
        public string _nummPhone { get; set; }

        public int _port { get; set; }
        public int _indexPhone { get; set; }

        public string _textPhone { get; set; }
        public bool _isCheck { get; set; }

        public itemPhone() { }
        /// <summary>
        /// port defaults to 0 and kodCity to "", while _isCheck is not set here and stays false.
        /// </summary>
        public itemPhone(int kodPhone, int indexPhone, string nummPhone, string textPhone, int port = 0, string kodCity = "")
        {
            _kodCity = kodCity;
            _kodPhone = kodPhone;
            _nummPhone = nummPhone;
            _port = port;

            _textPhone = textPhone;
            _indexPhone = indexPhone;
        }

    }
}
