/*
 * Declares five control kinds numbered from 0, and seven field groups numbered 1 through 7.
 */
namespace UsbPribors
{
    public enum enType
    {
        None,TextBox,ComboBox,CheckBox,PictureBox
    }
    public enum typePartField
    {
        Gen = 1,
        Zone= 2,
        Key= 3,
        Part = 4,
        Kommunicator = 5,
        State = 6,
        Shedule=7
    }
}
