using System.Windows.Forms;

namespace UsbPribors
{
    /// <summary>
    /// Сохранение линии разделения на экране
    /// </summary>
    public static class localSaveParamm
    {
        /// <summary>
        /// Линия выпадающего окна
        /// </summary>
        public static int splitTableState = 100;
        /// <summary>
        /// Линия выпадающего окна
        /// </summary>
        public static int splitTableStateHoriz1 = 100;
        /// <summary>
        /// Линия выпадающего окна
        /// </summary>
        public static int splitTableStateHoriz2 = 100;
    }
}
