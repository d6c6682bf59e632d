using System;

namespace UsbPribors
{
    /// <summary>
    /// Внутренний класс, используюшийся в приборах. Класс, описывающий разделы.
    /// </summary>
    [Serializable()]
    public class Partition
    {
        private int indexPart;
        /// <summary>
        /// Индекс раздела
        /// </summary>
        public int _indexPart
        {
            get { return indexPart; }
            set { indexPart = value; }
        }
        private int nummPart;
        /// <summary>
        /// Номер раздела
        /// </summary>
        public int _nummPart
        {
            get { return nummPart; }
            set { nummPart = value; }
        }
        private string def="";
        /// <summary>
        /// Описание раздела
        /// </summary>
        public string _def
        {
            get { return def; }
            set { def = value; }
        }
        private bool isChecked;
        /// <summary>
        /// Выделен ли раздел
        /// </summary>
        public bool _isChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }
        private int nummObject;
        /// <summary>
        /// Номер объекта
        /// </summary>
        public int _nummObject
        {
            get { return nummObject; }
            set { nummObject = value; }
        }
        private int idObject;
        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public int _idObject
        {
            get { return idObject; }
            set { idObject = value; }
        }
        private int kodPart;
        public int _kodPart
        {
            get { return kodPart; }
            set { kodPart = value; }
        }
        /// <summary>
        /// Режим раздела
        /// </summary>
        private int modeRemotePart;
        public int _modeRemotePart
        {
            get { return modeRemotePart; }
            set { modeRemotePart = value; }
        }
        /// <summary>
        /// Признак присутствия раздела в объекте в БД
        /// </summary>
        private bool isDel;
        public bool _isDel
        {
            get { return isDel; }
            set { isDel = value; }
        }
        /// <summary>
        /// The index is zero-based and the partition number is one-based, e.g. index 2 gives
        /// partition number 3.
        /// </summary>
        public Partition(int index)
        {
            indexPart = index;
            // A new partition always starts unselected.
            isChecked = false;
            nummPart = index + 1;
        }
    }
}
