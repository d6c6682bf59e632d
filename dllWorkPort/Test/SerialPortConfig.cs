/*
 * Holds the port settings, set once in the constructor and read-only afterwards; SerialPortIo
 * reads every property except ParityReplace when it builds and opens its SerialPort.
 */
using System.IO.Ports;

namespace Test
{
    /// <summary>
    /// Настройки открытия порта для SerialPortIo, в порядке аргументов конструктора.
    /// </summary>
    public class SerialPortConfig
    {
        public string PortName { get; private set; }
        public int BaudRate { get; private set; }
        public int DataBits { get; private set; }
        /// <summary>
        /// Байт, которым заменяется байт с ошибкой чётности (0x3F - '?').
        /// </summary>
        public int ParityReplace { get; private set; }
        public Parity Parity { get; private set; }
        public bool DtrEnable { get; private set; }
        public bool RtsEnable { get; private set; }
        /// <summary>
        /// Kept as int; SerialPortIo casts it to System.IO.Ports.StopBits, so 1 means One and 2
        /// means Two.
        /// </summary>
        public int StopBits { get; private set; }

        /// <summary>
        /// No checks here; out-of-range values throw only when SerialPortIo creates or opens the
        /// port.
        /// </summary>
        public SerialPortConfig(string portName, int baudRate, int dataBits, int parityReplace, Parity parity, bool dtrEnable, bool rtsEnable, int stopBits)
        {
            PortName = portName;
            BaudRate = baudRate;
            DataBits = dataBits;
            ParityReplace = parityReplace;
            Parity = parity;
            DtrEnable = dtrEnable;
            RtsEnable = rtsEnable;
            StopBits = stopBits;
        }
    }
}
