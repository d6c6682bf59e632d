namespace UsbPribors
{
    /// <summary>
    /// Holds start-up parameters shared across the whole program as mutable static state.
    /// </summary>
    public static class startParamm
    {
        /// <summary>
        /// номер объекта который приходит в параметр
        /// </summary>
        public static int numObj = 0;
        /// <summary>
        /// номер прибора
        /// </summary>
        public static string numSim = "";
        /// <summary>
        /// Имя порта
        /// </summary>
        public static string point = "";
        //Заимствованный номер
        public static string login = "";
        //пароль
        public static string pass = "";
        public static ruleDial pcn = new ruleDial();
        public static int port = 0;
    }
}
