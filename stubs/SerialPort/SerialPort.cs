// Заглушка событий System.IO.Ports.SerialPort (TelLinkModule): в Mono порт не вызывает DataReceived, а
// ReceivedBytesThreshold бросает NotImplementedException. Класс - порт Mono с этими двумя членами:
// пока порт открыт, поток вызывает DataReceived (без аргументов события: TelLinkModule их не читает),
// если в порту ждут ReceivedBytesThreshold байт.
extern alias framework;
using System.Threading;

namespace System.IO.Ports
{
    internal class SerialPort : framework::System.IO.Ports.SerialPort
    {
        private int threshold = 1, opened;

        public SerialPort(string portName, int baudRate) : base(portName, baudRate)
        {
        }

        public new event SerialDataReceivedEventHandler DataReceived;

        public new int ReceivedBytesThreshold
        {
            get { return threshold; }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ReceivedBytesThreshold");
                threshold = value;
            }
        }

        public new void Open()
        {
            base.Open();
            int open = ++opened;
            Thread poll = new Thread(() =>
            {
                try
                {
                    while (IsOpen && open == opened)
                        if (BytesToRead >= threshold && DataReceived != null)
                            DataReceived(this, null);
                        else
                            Thread.Sleep(10);
                }
                catch (Exception)
                {
                    // порт закрыт
                }
            });
            poll.IsBackground = true;
            poll.Start();
        }
    }
}
