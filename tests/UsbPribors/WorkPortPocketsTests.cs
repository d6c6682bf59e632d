/*
 * Checks the two queue item types from dllWorkPort (a framed read query and a write pocket) and
 * the serial-port name check in validProgramm.
 */
using System.IO.Ports;
using System.Linq;
using dllWorkPort;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Очередь WorkPort: покеты запроса и данных, проверка порта перед обменом
    public class WorkPortPocketsTests
    {
        [Fact]
        public void QueryPocketIsFramedAndDataPocketGoesAsIs()
        {
            ObjPockets query = new sendQueryPocket(0x0123);
            Assert.Equal("read", query.action);
            // The address 0x0123 appears as 0x01 then 0x23 after four fixed bytes, and byte 6
            // equals Func.calcCheckSumm of the pocket.
            Assert.Equal(new byte[] { 7, 0xFF, 0x3D, 0, 0x01, 0x23 }, query.pocket.Take(6));
            Assert.Equal(Func.calcCheckSumm(query.pocket), query.pocket[6]);

            byte[] data = { 0x84, 0xFF, 0x64, 0x18 };
            ObjPockets write = new sendDataPocket(data);
            Assert.Equal("write", write.action);
            // Same proves the array is kept by reference, so later changes to data also change the
            // pocket.
            Assert.Same(data, write.pocket);
        }

        [Fact]
        public void OnlyPortsListedBySystemAreValid()
        {
            Assert.False(validProgramm.isValidPort(null));
            Assert.False(validProgramm.isValidPort(""));
            Assert.False(validProgramm.isValidPort("/dev/ttyUSB-нет"));
            // Every name the system lists must pass; on a machine with no serial ports the loop
            // asserts nothing.
            foreach (string name in SerialPort.GetPortNames())
                Assert.True(validProgramm.isValidPort(name));
        }
    }
}
