namespace UsbPribors
{
    public partial class Pribor
    {
        /// <summary>
        /// Начальное заполнение структур прибора после его создания: один порядок для главного окна
        /// (прибор найден на порту) и для удаленного программирования. Коммуникаторы (_listKomm)
        /// и число зон задаются до вызова.
        /// </summary>
        public void initPribor()
        {
            _arrRaznoe();
            createButtons();
            _arrByteTemp = new byte[5];
            _waitNumberDevice = 0;
            createArrTypeDevice();
            getArrField();
            createArrLine();
            createArrKey(0);
            createArrPartition();
            createArrRR(0);
            createArrModem();
            createArrUsers(0);
            createArrJournal();
            createArrSchedule(0);
            createArrTypeEvent();
            createWizardSchedule();
            createArrHoliday();
            createStructuteLine();
            createStructuteRefDevEvent();
            createArrTypeKey();
            createArrObj();
        }
    }
}
