using System;

namespace Ixtario.ANet
{
    /// <summary>
    /// Класс-объект, описывающий класс-событие, сигнализирующий об успешном приеме данных
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The identifier and payload are set once in the constructor and are never changed after.
        /// </summary>
        private Guid id;
        private byte[] data;
        /// <summary>
        /// Возвращает GUID текущего состояния теста. Может использоваться в качестве идентификатора
        /// </summary>
        public Guid Id {get{return id;}}
        /// <summary>
        /// Возвращает данные, полученные по сети
        /// </summary>
        public byte[] Data { get { return data; }}
        /// <summary>
        /// Конструктор класса. Не стандартный, т. к. несёт информацию о полученных данных и состоянии.
        /// </summary>
        /// <param name="sourceId">GUID текущего состояния теста. Может использоваться в качестве идентификатора</param>
        /// <param name="sourceData">Данные, полученные по сети</param>
        public DataReceivedEventArgs(Guid sourceId, byte[] sourceData)
        {
            id = sourceId;
            // The array is stored by reference, so changing it later alters what handlers see.
            data = sourceData;
        }
    }
}
