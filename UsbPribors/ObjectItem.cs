/*
 * Holds an object's id, number and text; the empty constructor leaves the numbers at zero and the
 * text null.
 */
namespace UsbPribors
{
    public class ObjectItem
    {
        public int _idObj { get; set; }
        public int _nummObject { get; set; }
        public string _textObject { get; set; }
        public ObjectItem() { }
        public ObjectItem(int idObj, int nummObject, string textObject)
        {
            _idObj = idObj;
            _nummObject = nummObject;
            _textObject = textObject;

        }

    }
}
