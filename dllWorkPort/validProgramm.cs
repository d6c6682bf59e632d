namespace dllWorkPort {
    using System;
    using System.IO.Ports;

    /// <summary>
    /// Порт годен для обмена, пока система его перечисляет (USB-прибор не отключён).
    /// </summary>
    public static class validProgramm {
        public static bool isValidPort(string namePort) {
            return !String.IsNullOrEmpty(namePort) && Array.IndexOf(SerialPort.GetPortNames(), namePort) >= 0;
        }
    }
}
