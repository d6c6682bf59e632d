using System.Windows.Forms;

namespace UsbPribors
{
    /// <summary>
    /// Способы программирования приборов лавина(USB и через линию)
    /// </summary>
    public enum typeRemoteUsbProgramming
    {
        /// <summary>
        /// None is -1 so that zero stays the USB value.
        /// </summary>
        None = -1, Usb = 0, Remote = 1
    }
}
