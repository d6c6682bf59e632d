using System;

namespace UsbPribors
{
    /// <summary>
    /// тип данных для WorkPort.cs
    /// </summary>
    public enum enTypeData
    {
        /// <summary>
        /// The data type of a value, which sets how it is turned into bytes and back.
        /// </summary>
        None,String,Byte,Int16,Int32,Bool,Ole, IpAddress, Referens, StringHex
    }
}
