/*
 * Holds one alarm source's settings as a serializable set of mutable properties. The only logic is
 * in the _tmk setter and the two constructors. The _tmk setter keeps tmkOld in step with tmk. Both
 * constructors start every Key with partition 0, idPerson -1 and a three-element button1 array.
 */
using System;

namespace UsbPribors
{
    /// <summary>
    /// Внутренний класс, используюшийся в приборах (источниках тревог)
    /// </summary>
    [Serializable()]
    public class Key
    {
        private int nummKey;
        public int _nummKey
        {
            get { return nummKey; }
            set { nummKey = value; }
        }
        private int idKey;
        public int _idKey
        {
            get { return idKey; }
            set { idKey = value; }
        }
        private string typeControlKey;
        public string _typeControlKey
        {
            get { return typeControlKey; }
            set { typeControlKey = value; }
        }
        /// <summary>
        /// Идентификатор
        /// </summary>
        private int identifInt;
        public int _identifInt
        {
            get { return identifInt; }
            set { identifInt = value; }
        }
        private string tmk;
        /// <summary>
        /// Идентификатор в Hex
        /// </summary>
        public string _tmk
        {
            get { return tmk; }
            // Any value other than "" is also copied into tmkOld, including null. For example,
            // setting "1A" and then "" leaves tmk as "" and tmkOld as "1A", so _tmkOld keeps the
            // last non-empty identifier.
            set { 
                tmk = value;
                if (tmk != "")
                {
                    tmkOld = value;
                }
            }
        }
        private string tmkOld;
        public string _tmkOld
        {
            get { return tmkOld; }
            set { tmkOld = value; }
        }

        private int tma;
        public int _tma
        {
            get { return tma; }
            set { tma = value; }
        }

        private int tml;
        public int _tml
        {
            get { return tml; }
            set { tml = value; }
        }

        /// <summary>
        /// Описание источника тревоги
        /// </summary>
        private string def="";
        public string _def
        {
            get { return def; }
            set { def = value; }
        }
        private int partition=0;
        public int _partition
        {
            get { return partition; }
            set { partition = value; }
        }
        /// <summary>
        /// -1 is the default set both here and in the parameterless constructor; the Key(int)
        /// constructor relies on this initializer alone.
        /// </summary>
        private int idPerson=-1;
        public int _idPerson
        {
            get { return idPerson; }
            set { idPerson = value; }
        }
        private int isIspolnit;
        public int _isIspolnit
        {
            get { return isIspolnit; }
            set { isIspolnit = value; }
        }
        /// <summary>
        /// Starts as five zero bytes. The getter hands out the array itself, so callers writing
        /// into it change this Key directly, and the setter can replace it with an array of any
        /// length.
        /// </summary>
        private byte[] mask=new byte[5];
        public byte[] _mask
        {
            get { return mask; }
            set { mask = value; }
        }        
        private byte mask2;
        public byte _mask2
        {
            get { return mask2; }
            set { mask2 = value; }
        }
        /// <summary>
        /// Номер зоны проводного шлейфа на приборе
        /// </summary>
        private int nummZone;
        public int _nummZone
        {
            get { return nummZone; }
            set { nummZone = value; }
        }
        /// <summary>
        /// Starts as three zero bytes; like _mask, it is exposed by reference and can be replaced
        /// with any length.
        /// </summary>
        private byte[] maskTypeButton = new byte[3];
        public byte[] _maskTypeButton
        {
            get { return maskTypeButton; }
            set { maskTypeButton = value; }
        }
        private int typeKey; 
        public int _typeKey
        {
            get { return typeKey; }            
            set { typeKey = value; }
        }
        /// <summary>
        /// Has no initializer; both constructors allocate three ints, so it is null only if null is
        /// assigned through the setter.
        /// </summary>
        private int[] button1;
        public int[] _button1
        {
            get { return button1; }
            set { button1 = value; }
        }
        private int owner;
        public int _owner
        {
            get { return owner; }
            set { owner = value; }
        }
        private bool srabZone;
        /// <summary>
        /// Свойство показывает сработала ли проводная зона в приборе или нет
        /// </summary>
        public bool _srabZone
        {
            set { srabZone = value; }
            get { return srabZone; }
        }
        /// <summary>
        /// Derives nummKey as idKey + 1, so idKey 0 gives nummKey 1.
        /// </summary>
        public Key(int idKey)
        {
            this.idKey = idKey;
            this.nummKey = idKey + 1;
            partition = 0;
            button1 = new int[3];
        }
        /// <summary>
        /// Leaves idKey and nummKey at 0 and repeats the partition and idPerson field defaults.
        /// </summary>
        public Key()
        {
            partition = 0;
            idPerson = -1;
            button1 = new int[3];
        }
    }
}
