/*
 * Describes a temperature threshold with two action and event pairs, each an int action plus an
 * enTemperatureSensor value; the constructor fills all five properties.
 */
namespace UsbPribors
{
    public class termoBound
    {
        public decimal _temperature { get; set; }
        public int _action1 { get; set; }
        public enTemperatureSensor _eventt1 { get; set; }
        public int _action2 { get; set; }
        public enTemperatureSensor _eventt2 { get; set; }
        public termoBound(decimal temperature, int action1, enTemperatureSensor eventt1, int action2, enTemperatureSensor eventt2)
        {
            _temperature = temperature;
            _action1 = action1;
            _eventt1 = eventt1;
            _action2 = action2;
            _eventt2 = eventt2;
        }
    }
}
