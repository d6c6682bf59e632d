using System.IO.Ports;

namespace Test
{
    /// <summary>
    /// Порт прибора поверх System.IO.Ports.SerialPort: открывается в конструкторе по
    /// SerialPortConfig, закрывается в Dispose.
    /// </summary>
    public class SerialPortIo : ISerialPortIo
    {
        private SerialPort port;

        public SerialPortIo(SerialPortConfig config)
        {
            port = new SerialPort(config.PortName, config.BaudRate, config.Parity, config.DataBits, (StopBits)config.StopBits);
            // ParityReplace 0x3F ('?') - значение SerialPort по умолчанию; в Mono его сеттер бросает NotImplementedException
            port.DtrEnable = config.DtrEnable;
            port.RtsEnable = config.RtsEnable;
            port.Open();
        }

        public string PortName
        {
            get { return port.PortName; }
        }

        public bool IsOpen
        {
            get { return port.IsOpen; }
        }

        public int BytesToRead
        {
            get { return port.BytesToRead; }
        }

        /// <summary>
        /// Запрос 0 байт сразу возвращает 0, как SerialPort в .NET (Mono ждал бы прихода данных).
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (count == 0) return 0;
            return port.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            port.Write(buffer, offset, count);
        }

        public string ReadLine()
        {
            return port.ReadLine();
        }

        public void WriteLine(string text)
        {
            port.WriteLine(text);
        }

        public void Dispose()
        {
            port.Dispose();
        }
    }
}
