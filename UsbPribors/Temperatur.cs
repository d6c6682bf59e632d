/*
 * Converts between enTemperatureSensor states and the integer codes of two device families. The
 * abstract adaptor declares a two-way mapping, and each subclass fixes its own table. Within each
 * subclass, FromValue and ToValue are inverses over NoEvent, Norma, Warning and Alarm. Any other
 * input throws NotSupportedException.
 */
using System;

namespace UsbPribors
{
    #region TemperatureSensorAdaptor
    /// <summary>
    /// Callers pick the subclass that matches the device, then use FromValue to encode a state and
    /// ToValue to decode a code.
    /// </summary>
    public abstract class TemperatureSensorAdaptor
    {
        public abstract int FromValue(enTemperatureSensor value);
        public abstract enTemperatureSensor ToValue(int value);
    }

    public class RaldadorTemperatureAdaptor : TemperatureSensorAdaptor
    {
        public override int FromValue(enTemperatureSensor value)
        {
            // For example, Warning encodes to 24, and ToValue(24) returns Warning again.
            switch (value)
			{
                case enTemperatureSensor.NoEvent: return 0;
                case enTemperatureSensor.Norma: return 73;
                case enTemperatureSensor.Warning: return 24;
                case enTemperatureSensor.Alarm: return 72;
                default: throw new NotSupportedException("Данное значение не поддерживается!");
			}
        }

        public override enTemperatureSensor ToValue(int value)
        {
            // Any code other than 0, 24, 72 or 73, such as 80, throws instead of falling back to
            // NoEvent.
            switch (value)
			{
                case 0: return enTemperatureSensor.NoEvent;
                case 73: return enTemperatureSensor.Norma;
                case 24: return enTemperatureSensor.Warning;
                case 72: return enTemperatureSensor.Alarm;
				default: throw new NotSupportedException("Данное значение не поддерживается!");
            }
        }
    }

    public class ControlTemperatureAdaptor : TemperatureSensorAdaptor
    {
        public override int FromValue(enTemperatureSensor value)
        {
            switch (value)
            {
                case enTemperatureSensor.NoEvent: return 0;
                // Codes 72 and 73 mean Norma and Warning here but Alarm and Norma in
                // RaldadorTemperatureAdaptor, so a code is meaningful only with the adaptor for its
                // device family.
                case enTemperatureSensor.Norma: return 72;
                case enTemperatureSensor.Warning: return 73;
                case enTemperatureSensor.Alarm: return 80;
                default: throw new NotSupportedException("ControlTemperatureAdaptor (Данное значение не поддерживается!)");
            }
        }

        public override enTemperatureSensor ToValue(int value)
        {
            // Code 24 is absent from this table and throws here, although
            // RaldadorTemperatureAdaptor accepts it.
            switch (value)
            {
                case 0: return enTemperatureSensor.NoEvent;
                case 72: return enTemperatureSensor.Norma;
                case 73: return enTemperatureSensor.Warning;
                case 80: return enTemperatureSensor.Alarm;
                default: throw new NotSupportedException("ControlTemperatureAdaptor (Данное значение не поддерживается!)");
            }
        }
    }
    #endregion
}
