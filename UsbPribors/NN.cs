using System;

namespace UsbPribors
{
    /// <summary>
    /// Name pair; ToString shows only `name`, so combo boxes display the first name.
    /// </summary>
    public class NN
    {
        public string name = "";
        public string name2 = "";
        public NN()
        {
        }
        public NN(string name, string name2)
        {
            this.name = name;
            this.name2 = name2;
            
        }

        override public string ToString()
        {
            return name;
        }


    }




    /// <summary>
    ///  Это для работы с индексами
    ///  dgvParamm.Rows[RowIndex].Cells[ColumnIndex].Value = (c as NNVV).value;
    ///  type value value2
    ///  Например: типы комбинации входов(number = 0;51) 
    ///  reldInt = Convert.ToInt16((dgvParamm.CurrentRow.Cells[1].Value as NNVV).value);
    /// </summary>
    public class NNVV
    {
        public string name;
        public string name2;
        public int value;
        public int value2;
        /// <summary>
        /// Chains to the full constructor, leaving both names null and both values 0.
        /// </summary>
        public NNVV()
            : this(null, null, 0, 0)
        {
        }
        public NNVV(string name, string name2, int value, int value2)
        {
            this.name = name;
            this.name2 = name2;
            this.value = value;
            this.value2 = value2;
        }

        ///с этим методом работает dgvEmmColumnComboBoxItem
        ///в этом методе возвращается name который записывается в колонку
        override public string ToString()
        {

            return name;
        }
    }
}
