/*
 * Records where a parameter error sits: the parameter number, grid name, parameter name and field,
 * plus row and column indexes for the offending cell.
 */
namespace UsbPribors
{
    public class errorParamm
    {
        public int _nummParamm { get; set; }
        public string _nameGrid { get; set; }
        public string _nameParamm { get; set; }
        public string _fieldParamm { get; set; }
        public int _indexC { get; set; }
        public int _indexR { get; set; }

        /// <summary>
        /// Row comes before column and both default to 0, so leaving them out points at the first
        /// cell.
        /// </summary>
        public errorParamm(int nummParamm, string nameGrid, string nameParamm, string fieldParamm, int indexR = 0, int indexC = 0)
        {
            _nummParamm = nummParamm;
            _nameGrid = nameGrid;
            _nameParamm = nameParamm;
            _fieldParamm = fieldParamm;
            _indexR = indexR;
            _indexC = indexC;
        }
    }
}
