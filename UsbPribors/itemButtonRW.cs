/*
 * Pairs an enButtonRW button type with a visibility flag, both set by the constructor and
 * changeable later.
 */
namespace UsbPribors
{
    public class itemButtonRW
    {
        public itemButtonRW(enButtonRW typeButton, bool isVisibleButton)
        {
            _typeButton = typeButton;
            _isVisibleButton = isVisibleButton;
        }

        public enButtonRW _typeButton { get; set; }
        public bool _isVisibleButton { get; set; }

    }
}
