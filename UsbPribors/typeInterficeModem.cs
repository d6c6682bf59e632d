/*
 * Modem interface kinds with explicit codes: None 0, GSM 2, IP 3.
 */
namespace UsbPribors
{   
    public enum typeInterficeModem
    {
        None = 0, GSM = 2, IP = 3
    }
}
