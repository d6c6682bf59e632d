/*
 * Describes one schedule step: a schedule type, a type string, a maximum count, a list of NV
 * choices, an action type, a name and a default text, each behind a get and set property over a
 * private field. The constructor only stores what it receives, and listNV keeps the caller's list
 * reference, so later changes to that list show through _listNV.
 */
using System.Collections.Generic;

namespace UsbPribors
{
    public class StepSchedule
    {
        string typeAction;
        string name;
        string def;
        string typeSchedule;
        string typeUS;
        int maxCount;
        List<NV> listNV;

        public string _typeSchedule { get { return typeSchedule; } set {  typeSchedule = value; } }
        public string _typeUS { get { return typeUS; } set {  typeUS = value; } }
        public int _maxCount { get { return maxCount; } set {  maxCount = value; } }
        public List<NV> _listNV { get { return listNV; } set {  listNV = value; } }
        public string _typeAction { get { return typeAction; } set {  typeAction = value; } }
        public string _name { get { return name; } set {  name = value; } }
        public string _def { get { return def; } set {  def = value; } }

        /// <summary>
        /// Arguments come in a different order from the fields: typeSchedule comes first, and name
        /// and def come last.
        /// </summary>
        public StepSchedule(
            string typeSchedule,
            string typeUS,
            int maxCount,
            List<NV> listNV,
            string typeAction,
            string name,
            string def)
        {
            this.typeAction = typeAction;
            this.name = name;
            this.def = def;
            this.typeSchedule = typeSchedule;
            this.typeUS = typeUS;
            this.maxCount = maxCount;
            this.listNV = listNV;
        }
    }
}
