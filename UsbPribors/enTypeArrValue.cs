/*
 * Lists three value-list kinds, numbered 0 to 2 in declaration order.
 */
namespace UsbPribors
{
    public enum enTypeArrValue
    {
        query,rangeNumber,enumerable
    }
}
