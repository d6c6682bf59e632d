/*
 * Fixes two event codes at the numeric values 94 and 92.
 */
using UsbPribors;

namespace UsbPribors
{
    public enum EventSystem
    {
        PostanovkaObslugivanie = 94,
        SnatieObslugivanie = 92
    }
}
