/*
 * Defines three plain data holders. TypeDevice pairs a device code with a name, a subtype and an
 * action value. LineItem pairs a device code with a field name and an editable flag. RefDevEvent
 * ties an event code to a list of TypeDevice entries. Only TypeDevice carries the Serializable
 * attribute, and every constructor just copies its arguments.
 */
using System;
using System.Collections.Generic;

namespace UsbPribors
{
    /// <summary>
    /// Класс, описывающий данные об одном устройстве (различается по адресу)
    /// </summary>
    [Serializable()]
    public class TypeDevice
    {
        private int typeDevice;
        /// <summary>
        /// Код прибора
        /// </summary>
        public int _typeDevice
        {
            get { return typeDevice; }
            set { typeDevice = value; }
        }
        private int subType;
        public int _subType
        {
            get
            {
                return subType;
            }
            set
            {
                subType=value;
            }
        }
        private string nameDevice;
        /// <summary>
        /// Название устройства
        /// </summary>
        public string _nameDevice
        {
            get { return nameDevice; }
            set { nameDevice = value; }
        }
        private int action;
        public int _action
        {
            get { return action; }
            set { action = value; }
        }
     
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="typeDevice"></param>
        /// <param name="nameDevice"></param>
        public TypeDevice(int typeDevice,string nameDevice,int subType,int action)
        {
            this.typeDevice = typeDevice;
            this.nameDevice = nameDevice;
            this.subType = subType;
            // Goes through the _action property, which writes the same field as assigning action
            // directly.
            this._action = action;
        }
      
    }
    /// <summary>
    /// Класс для формирования строки с событием
    /// </summary>
    public class LineItem
    {
        public int _typeDevice
        {
            get;
            set;
        }
        public string _nameFild
        {
            get;
            set;
        }
        public bool _isEdit
        {
            get;
            set;
        }
        /// <summary>
        /// Stores the arguments unchanged; an empty or null nameFild is accepted.
        /// </summary>
        public LineItem(int typeDevice,string nameFild,bool isEdit)
        {
            _typeDevice = typeDevice;
            _nameFild = nameFild;
            _isEdit = isEdit;
        }
    }
    /// <summary>
    /// Класс типов устройств и самого события
    /// </summary>
    public class RefDevEvent
    {
        public int _typeEvent
        {
            get;
            set;
        }
        public List<TypeDevice> _listDev
        {
            get;
            set;
        }
        public RefDevEvent(int typeEvent, List<TypeDevice> listDev)
        {
            _typeEvent = typeEvent;
            // The caller's list reference is stored as given, not copied, so later changes to that
            // list show through _listDev, and null is accepted.
            _listDev = listDev;
        }
    }
}
