// Заглушка: замена VIBlend.WinForms.Controls.ListItem - элемент списка ComboBox с текстом и значением.
namespace VIBlend.WinForms.Controls
{
    public class ListItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        // ComboBox показывает элемент через ToString
        public override string ToString()
        {
            return Text;
        }
    }
}
