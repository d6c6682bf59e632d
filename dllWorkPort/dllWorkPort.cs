/*
 * Holds a port-state record and the enumeration of device types. PortEnabled pairs a port name
 * with error and deletion flags; the constructor fills all three, and each stays publicly settable
 * afterward. The enum lists device kinds, then the kinds another programmer distinguishes, then
 * aliases that reuse earlier members' values.
 */
namespace dllWorkPort
{
    class PortEnabled
    {
        // порт
        public string _namePort { get; set; }
        // есть ошибка
        public bool _isError { get; set; }
        public bool _isDel { get; set; }
        public PortEnabled(string namePort, bool isError, bool isDel)
        {
            _namePort = namePort;
            _isError = isError;
            _isDel = isDel;
        }
    }

    /// <summary>
    /// Типы приборов
    /// </summary>
    public enum enumTypePribor
    {
        /// <summary>
        /// NoPribor comes first, so it has the value zero and is the default of any unset
        /// enumTypePribor field.
        /// </summary>
        NoPribor,

        GranitNewAuto,

        GranitNewLav,

		GranitAuto,

		GranitLav,

		Galactika,

		ExpressPowerPro,

		Cobalt,

		BIU,

		ModemGTIPMassStorage,

		// типы, которые различает программатор UsbPribors
		GL, EPP, COBALT, GranitRele, property,
		IP, GE, GT, IR, US,
		EppPro, Galaktika, GranitPro1, KobaltSpb, Komfort, ProLine, ProRab, Raldador, None, Priziv7, Mobile,
		/// <summary>
		/// _null is the last implicitly numbered member, so the aliases that follow add no new
		/// values and compare equal to the members they name.
		/// </summary>
		TypePriborLav, TypePriborGE, TypePriborObject, TypePriborHSSD, _null,
		// те же приборы под именами кодов базы (ПРИБОР.КОД_ТП 24-30, Pribor.getTypePribor)
		_TEZ_s24_v3 = GranitRele, _TEZ_s24_v3_alternat = GranitNewLav, _TEZ_sGSM_v1 = GL, _TEZ_s24_v1_GSM = EPP, _TEZ_s24_v4_m = COBALT,
	}

}
