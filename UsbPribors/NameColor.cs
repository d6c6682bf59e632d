/*
 * Pairs a text with a System.Drawing.Color; the constructor sets both, and either can be changed
 * later.
 */
namespace UsbPribors
{
    public class NameColor
    {
        public string _text { get; set; }
        public System.Drawing.Color _color { get; set; }

        public NameColor(string text, System.Drawing.Color color)
        {
            _text = text;
            _color = color;
        }
    }
}
