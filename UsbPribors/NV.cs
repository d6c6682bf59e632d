/*
 * Holds name, value and select triples whose display text is the name. NVFabric builds them from
 * ints, or from zone enums cast to int.
 */
namespace UsbPribors
{
    public class NV
    {
        public string name;
        public int value;
        public int select;

        public NV(string name, int value, int select)
        {
            this.name = name;
            this.value = value;
            this.select = select;
        }
        /// <summary>
        /// Это только для комбобоксов это отображается в них
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        /// <summary>
        /// Returns a new instance with a null name on every read, so two reads of Empty are never
        /// the same reference.
        /// </summary>
        public static NV Empty
        {
            get { return new NV(null, 0, 0); }
        }

    }

    public static class NVFabric
    {
        public static NV CreateInt(string name, int value, int select = 0)
        {
            return new NV(name, value, select);
        }

        /// <summary>
        /// Both zone arguments are cast to their underlying int, so select holds the second zone's
        /// number.
        /// </summary>
        public static NV CreateZone(string name, typeZonePribor value, typeZonePribor select)
        {
            return CreateInt(name, (int)value, (int)select);
        }
    }
}
