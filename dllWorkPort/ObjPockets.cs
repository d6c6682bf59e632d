namespace dllWorkPort {
    using System;
    using Test;

    /// <summary>
    /// Покет в очереди WorkPort: что с ним делают (action: "read" или "write") и байты для порта.
    /// Из очереди его убирает не отправка, а тот, кто принял ответ.
    /// </summary>
    public abstract class ObjPockets {
        public string action { get; protected set; }

        public Byte[] pocket { get; protected set; }

        public void ExecuteSend(SerialPortIo sPort) {
            sPort.Write(pocket, 0, pocket.Length);
        }
    }

    /// <summary>
    /// Запрос чтения блока numm: длина 7, 0xFF, команда 0x3D, 0, номер блока (старший байт
    /// первым), контрольная сумма.
    /// </summary>
    public class sendQueryPocket : ObjPockets {
        public sendQueryPocket(int numm) {
            action = "read";
            pocket = new Byte[] { 7, 0xFF, 0x3D, 0, (Byte)(numm >> 8), (Byte)numm, 0 };
            pocket[pocket.Length - 1] = UsbPribors.Func.calcCheckSumm(pocket);
        }
    }

    /// <summary>
    /// Готовый покет (длина, команда и контрольная сумма уже в нём), отправляется как есть.
    /// </summary>
    public class sendDataPocket : ObjPockets {
        public sendDataPocket(Byte[] DataST) {
            action = "write";
            pocket = DataST;
        }
    }
}
