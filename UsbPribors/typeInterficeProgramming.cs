/*
 * Programming interface kinds: Usb is 0 and MassStorage is 1.
 */
namespace UsbPribors
{
    public enum typeInterficeProgramming
    {
        Usb=0,MassStorage=1
    }
}
