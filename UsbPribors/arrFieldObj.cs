namespace UsbPribors
{
    /// <summary>
    /// Класс для полей основного конфига
    /// </summary>
    public class arrFieldObj
    {

        typeZonePribor[] typeZone;
        int modeLav;

        bool isEdit;
        int idParamm;
        string nameField;
        string Name;
        string Valuee;
        int TypeValue;
        string TypeControl;
        int MinValue;
        string MinValueAlias;
        int MaxValue;
        string MaxValueAlias;
        int StepValue;
        int SizeValuel;
        string Query;
        string Comment;
        int classId;
        string def;

        /// <summary>
        /// Device types this field applies to.
        /// </summary>
        public typeZonePribor[] _typeZone { get { return typeZone; } set { typeZone = value; } }
        /// <summary>
        /// Mode the field belongs to (programmer or polling).
        /// </summary>
        public int _modeLav { get { return modeLav; } set { modeLav = value; } }
       
        public bool _isEdit { get { return isEdit; } set { isEdit = value; } }
        public int _idParamm { get { return idParamm; } set { idParamm = value; } }
        public string _name { get { return Name; } set { Name = value; } }
        public string _nameField { get { return nameField; } set { nameField = value; } }

        public int _typeValue { get { return TypeValue; } set { TypeValue = value; } }
        public int _minValue { get { return MinValue; } set { MinValue = value; } }
        public string _minValueAlias { get { return MinValueAlias; } set { MinValueAlias = value; } }
        public int _maxValue { get { return MaxValue; } set { MaxValue = value; } }
        public string _maxValueAlias { get { return MaxValueAlias; } set { MaxValueAlias = value; } }
        public int _stepValue { get { return StepValue; } set { StepValue = value; } }

        public int _sizeValuel { get { return SizeValuel; } set { SizeValuel = value; } }

        public string _query { get { return Query; } set { Query = value; } }
        public string _comment { get { return Comment; } set { Comment = value; } }
        public int _classId { get { return classId; } set { classId = value; } }
        /// <summary>
        /// The current value, kept as text whatever `_typeValue` is.
        /// </summary>
        public string _Value { get { return Valuee; } set { Valuee = value; } }

        /// <summary>
        /// Value used when nothing has been applied.
        /// </summary>
        public string _def { get { return def; } set { def = value; } }


        /// <summary>
        ///     typeZone - Для каких приборов
        ///     modeLav - в каком режиме работы(Программатор или Опрос),
        ///     nameField - в каком PAGE находится,
        ///     Name - Имя поля,
        /// </summary>
        
        public arrFieldObj(typeZonePribor[] typeZone, int modeLav, string nameField, string Name)
        {
            this.typeZone = typeZone;
            this.modeLav = modeLav;
            this.nameField = nameField;
            this.Name = Name;
        }

        /// <summary>
        ///     typeZone - Для каких приборов
        ///     modeLav - в каком режиме работы(Программатор или Опрос),
        ///     nameField - в каком PAGE находится,
        ///     Name - Имя поля,
        ///     Valuee - Значение
        /// </summary>
        public arrFieldObj(typeZonePribor[] typeZone, int modeLav, string nameField, string Name, string valuee)
        {
            this.typeZone = typeZone;
            this.modeLav = modeLav;
            this.nameField = nameField;
            this.Name = Name;
            Valuee = valuee;
        }

        /// <summary>
        ///     typeZone - Для каких приборов
        ///     modeLav - в каком режиме работы(Программатор или Опрос),
        ///     nameField - в каком PAGE находится,
        ///     Name - Имя поля,
        ///     Valuee - Значение,
        ///     def - значение по умолчанию если не было применено
        /// </summary>
        public arrFieldObj(typeZonePribor[] typeZone, int modeLav, string nameField, string Name, string valuee, string def)
        {
            // Only this overload sets `def`; the others leave it null.
            this.typeZone = typeZone;
            this.modeLav = modeLav;

            this.nameField = nameField;
            this.Name = Name;
            Valuee = valuee;
            this.def = def;
        }

    }
}
