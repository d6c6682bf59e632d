/*
 * Defines disposable line-based text input and output over a named serial port.
 */
using System;

namespace Test
{
    public interface ISerialPortIo : IDisposable
    {
        string PortName { get; }
        string ReadLine();
        void WriteLine(string text);
    }
}
