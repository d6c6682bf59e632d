/*
 * Two members, RR as 0 and HS as 1, by declaration order.
 */
namespace UsbPribors
{
    public enum typeHSorRR
    {
        RR,HS
    }
}
