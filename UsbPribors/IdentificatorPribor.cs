/*
 * Keeps a four-byte device identifier in three forms: raw bytes, an integer and a dash-separated
 * hex string. Setting it from bytes or from a decimal string fills all three, and the hex string
 * lists the bytes in reversed order.
 */
using System;
using System.Linq;
using System.Text;

namespace UsbPribors
{
    public class IdentificatorPribor
    {
        public int identifPriborInt = 0;
        public byte[] identifPriborByte = new byte[4];
        public string identifPriborString = "";

        public IdentificatorPribor()
        {

        }
        public void setIdentif(byte[] ident)
        {
            identifPriborByte = ident;

            identifPriborInt = BitConverter.ToInt32(ident, 0);

            // Reversal happens in place on the caller's array, and identifPriborByte is that same
            // array, so it flips too; fewer than 4 bytes throws.
            Array.Reverse(ident);
            identifPriborString = BitConverter.ToString(ident, 0, 4);
        }
        public void setIdentif(int ident)
        {

        }
        public void setIdentif(string ident)
        {
            // Example: "305419896" is 0x12345678, GetBytes gives 78-56-34-12 on little-endian
            // machines, and the reversed string is "12-34-56-78".
            identifPriborByte = BitConverter.GetBytes(Convert.ToInt32(ident));
            identifPriborInt = BitConverter.ToInt32(identifPriborByte,0);
            
            Array.Reverse(identifPriborByte);
            identifPriborString = BitConverter.ToString(identifPriborByte, 0, 4);
        }
        public string getLast5Simbol()
        {
            if (identifPriborString != "")
            {
                // With dashes removed 8 hex digits remain, and the last 5 are kept: "12-34-56-78"
                // gives "45678".
                string str = identifPriborString.Replace("-", "");
                return str.Substring(str.Length - 5, 5);
            }
            else
            {
                return "";
            }
        }
    }
}
