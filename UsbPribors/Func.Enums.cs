namespace UsbPribors
{
    public static partial class Func
    {
        /// <summary> Коды типов радиоустройств </summary>
        public enum TypeDevices { RK = 2, BUIC = 21 }

        /// <summary> Аппаратный тип, байт 14 покета добавления </summary>
        public enum TypeHW { XT1 = 1 }

        /// <summary> Тип брелока </summary>
        public enum TypeBrelok { KS_459R = 1 }

        /// <summary> Команда радиоустройствам (байт 8 регистра 0x37) </summary>
        public enum TypeMessagesBetweenDevices { mbdRemove = 3, mbdReset = 4 }
    }
}
