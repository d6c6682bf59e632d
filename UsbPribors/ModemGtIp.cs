using System;
using System.Windows.Forms;
using System.IO;           // Для записи и чтения файлов начало
using System.Reflection;   // Получение информации о видимости методов из основного протокола
using System.Collections.Generic;
using System.Collections;   // Для битового массива
using VIBlend.WinForms.DataGridView;
using dllWorkHDD;
using writeLogFileDll;

namespace UsbPribors
{
    //**************************************** Модем c GSM
    public class ModemGtIp : Pribor
    {
        /// <summary>
        /// The zone count argument is ignored; only the device id and identifier are passed to the
        /// base class.
        /// </summary>
        public ModemGtIp(Int32 identifPribor, Int32 _countZone, int idPribor)
            : base(idPribor, identifPribor)
        {
        } // конструктор
    public ModemGtIp ()
    {}
    
    //*** Блоки обработчиков кнопок
    public override void _arrButtonRW()
    {
        // Rebuilt on every call, so earlier entries never carry over; all four read and write
        // actions are registered as switched off.
        _listButtonRW = new List<itemButtonRW>();
        _listButtonRW.Add(new itemButtonRW(enButtonRW.ReadUsb, false));
        _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteUSB, false));
        _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteRemote, false));
        _listButtonRW.Add(new itemButtonRW(enButtonRW.WriteFile, false));
     }
    
    /// <summary>
    /// Left empty, so this device adds no buttons to the form.
    /// </summary>
    public override void createButtons()
    {
     }   
    
    //******************* Работа с формой
    public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull,
        int queueCount, string nameForm)
    {
       // A new empty list is returned on every call, so this device never shows menu links.
       return new List<LinkLabel>();    
    }

}
}
