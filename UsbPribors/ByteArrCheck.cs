/*
 * Pairs a byte array with a boolean flag; both fields are public and can be changed after
 * construction.
 */
namespace UsbPribors
{
    public class ByteArrCheck
    {
        public byte[] data;
        public bool check;
        public ByteArrCheck() { }
        public ByteArrCheck(byte[] data, bool check)
        {
            this.data = data;
            this.check = check;
        }
    }
}
