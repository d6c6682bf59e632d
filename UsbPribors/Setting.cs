/*
 * Defines data holders for device configuration: a six-byte settings buffer, an input line with
 * its zone options, a temperature device with its list of bounds, and a serializable record
 * describing one attached device. Each is a plain object of fields behind get/set properties.
 * Their constructors seed defaults, including one-based numbers derived from zero-based ids.
 */
using System;
using System.Collections.Generic;

namespace UsbPribors
{
    /// <summary>
    /// класс хранящий настройки прибора
    /// </summary>
    public class settDevice
    {
        /// <summary>
        /// Raw settings bytes. The constructor allocates six zeroed bytes, but the setter accepts
        /// an array of any length, or null.
        /// </summary>
        private byte[] settDev;

        public byte[] _settDev
        {
            get { return settDev; }
            set { settDev = value; }
        }

        public settDevice()
        {
            settDev = new byte[6];
        }

    }


    public class LinesIN
    {
        List<NV> nv;
        string typeControlLine;
        int idLine;
        int nummLine;
        typeZonePribor typeLine;

        public List<NV> _arrNV { get { return nv; } set { nv = value; } }
        /// <summary>
        /// The getter reports 0 for every zone type except SecuryZone, while the setter always
        /// stores the value. A stored number therefore reappears if the line's type is switched
        /// back to SecuryZone.
        /// </summary>
        public int _callNarad
        {
            get
            {
                if (this.typeLine != typeZonePribor.SecuryZone) return 0;
                return callNarad;
            }
            set { callNarad = value; }
        }
        public int _areaRoom
        {
            get { return areaRoom; }
            set { areaRoom = value; }

        }

        public int _idLine
        {
            get { return idLine; }
            set { idLine = value; }
        }
        public int _nummLine
        {
            get { return nummLine; }
            set { nummLine = value; }
        }
        public string _typeControlLine
        {
            get { return typeControlLine; }
            set { typeControlLine = value; }
        }
        public typeZonePribor _typeLine { get { return typeLine; } set { typeLine = value; } }
        public string _nameZone
        {
            get { return nameZone; }
            set { nameZone = value; }
        }
        public int _delSir { get { return delSir; } set { delSir = value; } }
        public int _delSirZv { get { return delSirZv; } set { delSirZv = value; } }
        public int _delSet { get { return delSet; } set { delSet = value; } }
        public int _silent { get { return silent; } set { silent = value; } }
        public int _mode { get { return mode; } set { mode = value; } }
        public int _numPcnFault { get { return numPcnFault; } set { numPcnFault = value; } }
        public int _numPcnNeispr { get { return numPcnNeispr; } set { numPcnNeispr = value; } }
        public int _notm { get { return notm; } set { notm = value; } }
        public int _partition { get { return partition; } set { partition = value; } }
        public int _sencitiv { get { return sencitiv; } set { sencitiv = value; } }
        public bool _angle { get { return angle; } set { angle = value; } }

        /// <summary>
        /// These three fields start at -1, whereas the int fields below without an initializer
        /// start at 0.
        /// </summary>
        int delSir = -1;
        int delSirZv = -1;
        private int delSet;
        int silent = -1;
        /// <summary>
        /// The id is zero-based and the line number is one higher, so LinesIN(0) gets _nummLine 1.
        /// Every new line starts in partition 1 with an empty _arrNV list.
        /// </summary>
        public LinesIN(int idLine)
        {
            nv = new List<NV>();
            this.idLine = idLine;                       
            nummLine = idLine + 1;
            partition = 1;
        }
        private int mode;
        int numPcnFault;
        int numPcnNeispr;
        int notm;
        int partition;
        int callNarad;
        int areaRoom;
        private int sencitiv;
        private bool angle;
        private string nameZone = "";

       
    }

    public class termoDevice
    {
        public int _indexDevice { get; set; }
        public int _numDevice { get; set; }
        public List<termoBound> _arrBound { get; set; }
        /// <summary>
        /// The parameterless constructor leaves _arrBound null. Code using an instance built this
        /// way must assign the list before adding bounds.
        /// </summary>
        public termoDevice()
        {

        }
        public termoDevice(int indexDevice, int numDevice)
        {
            _indexDevice = indexDevice;
            _numDevice = numDevice;
            _arrBound = new List<termoBound>();
        }
    }
    [Serializable]
    public class RR
    {
        int action;
        int nummDevice;
        int typeDevice;
        int nummLine;
        int addressDevice;
        string nameDevice;
        byte[] setting = new byte[6];
        int subType;
        public int _action { get { return action; } set { action = value; } }
        public byte[] _setting { get { return setting; } set { setting = value; } }
        public int _subType { get { return subType; } set { subType = value; } }

        public int _nummDevice { get { return nummDevice; } set { nummDevice = value; } }
        public int _typeDevice { get { return typeDevice; } set { typeDevice = value; } }
        public int _nummLine { get { return nummLine; } set { nummLine = value; } }
        public int _addressDevice { get { return addressDevice; } set { addressDevice = value; } }
        public string _nameDevice { get { return nameDevice; } set { nameDevice = value; } }
        /// <summary>
        /// Stores nummDevice + 1 as both the device number and the line number, so RR(0) gives 1
        /// for each. Type, subtype and address start at -1, and the settings buffer starts as six
        /// zero bytes.
        /// </summary>
        public RR(int nummDevice)
        {
            this.nummDevice = nummDevice + 1;
            this.nummLine = nummDevice + 1;
            this._typeDevice = -1;
            this.subType = -1;
            this.addressDevice = -1;
        }
       
        
    }
}
