/*
 * Declares user level codes 0 and 1 and four read or write action codes, 0 to 3.
 */
namespace UsbPribors
{
    #region Перечисления
    public enum typeDBEnum
    {
        Ingener = 0,
        Admin = 1
    }
    public enum enButtonRW
    {
        ReadUsb = 0,
        WriteUSB = 1,
        WriteRemote = 2,
        WriteFile = 3
    }
    #endregion
}
