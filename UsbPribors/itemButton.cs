/*
 * Pairs an enabled flag with an image name; the empty constructor leaves them false and null.
 */
namespace UsbPribors
{
    public class itemButton
    {
        public bool enabled;
        public string nameImage;
        public itemButton() { }
        public itemButton(bool enabled, string nameImage)
        {
            this.enabled = enabled;
            this.nameImage = nameImage;

        }
    }
}
