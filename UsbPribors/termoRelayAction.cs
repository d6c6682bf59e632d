/*
 * Three relay actions, numbered 0 to 2 in declaration order.
 */
using System.Windows.Forms;

namespace UsbPribors
{
    public enum termoRelayAction
    {
        RelayNoAction, RelayDisabled, RelayEnabled
    }
}
