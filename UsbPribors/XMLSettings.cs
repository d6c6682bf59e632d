/*
 * Keeps window settings in one XML document, sett.xml under MetaDataProgramm.dirAppData, held in
 * the static xdoc. checkAvailabilityAndLoad must run first: it writes a default document through
 * Create when the file is missing and loads it into xdoc. SaveWidthColumns and LoadWidthColumns
 * then move three splitter positions and seven column-width groups between xdoc, localSaveParamm
 * and the Pribor field lists. saveXMLDataToFile writes xdoc back to disk. Each group holds one
 * child per field, named by its _nameField, plus an isChange flag mirrored from arrayField.listnv.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace UsbPribors
{
    public static class XMLSettings
    {
        static public void Create(Pribor pribor)
        {
            // getArrField is called before the arrayField lists are read below; a null list yields
            // a group holding only isChange.
            arrayField.getArrField();
            // The defaults 360, 320 and 260 match the fallbacks in LoadWidthColumns, and the group
            // names must match those the other methods look up by name.
            XDocument xdoc = new XDocument(
                                           new XElement("Settings",
                                                 new XElement("StateSplit", 360),
                                                 new XElement("StateSplitHoriz1", 320), //вертикальное верхнее положение слайдера вкладки Состояние
                                                 new XElement("StateSplitHoriz2", 260), 
                                                new XElement("WidthColumn",
                                                       new XElement("lines",
                                                                   arrayField._arrFieldLine != null ? createXElement(arrayField._arrFieldLine) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("key",
                                                                   arrayField._arrFieldKey != null ? createXElement(arrayField._arrFieldKey) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("modemUsers",
                                                                   arrayField._arrFieldUsers != null ? createXElement(arrayField._arrFieldUsers) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("stateFailure",
                                                                   arrayField._arrFieldStateFailure != null ? createXElement(arrayField._arrFieldStateFailure) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("stateModem",
                                                                   arrayField._arrFieldStateKomm != null ? createXElement(arrayField._arrFieldStateKomm) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("stateVersSoftvare",
                                                                   arrayField._arrFieldStateLine != null ? createXElement(arrayField._arrFieldStateLine) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)),
                                                       new XElement("stateRR",
                                                                   arrayField._arrFieldStateDevice != null ? createXElement(arrayField._arrFieldStateDevice) : createXElement(new List<arrFieldObj>()),
                                                                   new XElement("isChange", 0)))));
            writeLogFileDll.writeLogFile.write("Создали структуру файла икс м л", true);
            // Save replaces whatever the file held, including the empty file
            // checkAvailabilityAndLoad may have just created.
            xdoc.Save(MetaDataProgramm.dirAppData + @"\sett.xml");
            writeLogFileDll.writeLogFile.write("сохранили файл", true);
        }
        private static IEnumerable<XElement> createXElement(List<arrFieldObj> obj)
        {
            // Each field becomes an element named by _nameField with _Value as its text; a name
            // that is not a valid XML name makes XElement throw when the query is enumerated.
            return from p in obj
                   select new XElement(p._nameField, p._Value);
        }

        //проверка существования файла настроек
        static public bool checkAvailabilityAndLoad(Pribor pribor)
        {
            bool rez = true;
            try
            {
                // An empty file is created and closed first, and Create then overwrites it, so a
                // full default document is on disk before the Load below.
                if (!File.Exists(MetaDataProgramm.dirAppData + @"\sett.xml"))
                {
                    System.IO.FileStream t = System.IO.File.Create(MetaDataProgramm.dirAppData + @"\sett.xml");
                    t.Close();
                    XMLSettings.Create(pribor);
                }
                XMLSettings.xdoc = XDocument.Load(MetaDataProgramm.dirAppData + @"\sett.xml");
            }
            catch
            {
                // Any exception from creating, writing or parsing gives false and leaves xdoc
                // unchanged, which at startup means the empty document with no Settings root.
                rez = false;
            }
            return rez;
        }

        //сохранить данные в документ
        static public void saveXMLDataToFile()
        {
            try
            {
                // Exceptions are swallowed, so on a failed write the previous file stays and the
                // caller is not told.
                XMLSettings.xdoc.Save(MetaDataProgramm.dirAppData + @"\sett.xml");
            }
            catch
            {}
        }
        /// <summary>
        /// Copies a field list into the named group of xdoc, in memory only; a null list skips the
        /// whole group, isChange included.
        /// </summary>
        static private void objToElement(List<arrFieldObj> list, string nameElement)
        {
            if (list != null)
            {
                
                // isChange is written only when listnv has an entry with this group name; this
                // write is outside the try, so a missing group throws to the caller.
                NV x = arrayField.listnv.Find(n => n.name == nameElement);

                if (x != null)
                {
                   XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element("isChange").Value = x.value.ToString();
                    
                }

                // A field with no matching child makes Element return null, the assignment throws,
                // and the try skips just that field.
                foreach (var v in list)
                {
                    try
                    {
                        XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element(v._nameField).Value = v._Value;
                    }
                    catch
                    {}
                }
            }
        }
        static private void elementToObj(List<arrFieldObj> list, string nameElement)
        {
            if (list != null)
            {
                NV x = arrayField.listnv.Find(n => n.name == nameElement);

                if (x != null)
                {
                    // The "0" fallback applies only when the text is null; an existing element
                    // returns a string, which must parse as an integer for Convert.ToInt32.
                    x.value = Convert.ToInt32(XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element("isChange").Value != null ? XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element("isChange").Value : "0");
                }

                foreach (var v in list)
                {
                    try
                    {
                        // A field with no matching child throws inside the try and keeps its
                        // current _Value.
                        v._Value = XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element(v._nameField).Value != null ? XMLSettings.xdoc.Element("Settings").Element("WidthColumn").Element(nameElement).Element(v._nameField).Value : v._Value;
                    }
                    catch
                    { }
                }
            }
        }
        //сохранить данные из формы
        static public void SaveWidthColumns(Pribor pribor)
        {
            // Requires xdoc to hold the Settings root with these children; the values reach disk
            // only through saveXMLDataToFile.
            XMLSettings.xdoc.Element("Settings").Element("StateSplit").Value = localSaveParamm.splitTableState.ToString();
            XMLSettings.xdoc.Element("Settings").Element("StateSplitHoriz1").Value = localSaveParamm.splitTableStateHoriz1.ToString();
            XMLSettings.xdoc.Element("Settings").Element("StateSplitHoriz2").Value = localSaveParamm.splitTableStateHoriz2.ToString();
            objToElement(pribor._arrFieldLine, "lines");
            objToElement(pribor._arrFieldKey, "key");
            objToElement(pribor._arrFieldUsers, "modemUsers");
            objToElement(pribor._arrFieldStateFailure, "stateFailure");
            objToElement(pribor._arrFieldStateKomm, "stateModem");
            objToElement(pribor._arrFieldStateLine, "stateVersSoftvare");
            objToElement(pribor._arrFieldStateDevice, "stateRR");
        }
        //загрузить данные в форму
        static public void LoadWidthColumns(Pribor pribor)
        {
            // Defaults are set first so they stand when a value cannot be read.
            localSaveParamm.splitTableState = 360;
            localSaveParamm.splitTableStateHoriz1 = 320;
            localSaveParamm.splitTableStateHoriz2 = 260;
            
            String StateSplit = XMLSettings.xdoc.Element("Settings").Element("StateSplit").Value;
            String StateSplitHoriz1 = XMLSettings.xdoc.Element("Settings").Element("StateSplitHoriz1").Value;
            String StateSplitHoriz2 = XMLSettings.xdoc.Element("Settings").Element("StateSplitHoriz2").Value;

            if (StateSplit != null)
            {
                // TryParse sets its out target to 0 on failure, so the default is restored; e.g.
                // "abc" leaves splitTableState at 360, not 0.
                if (!Int32.TryParse(StateSplit, out localSaveParamm.splitTableState))
                    localSaveParamm.splitTableState = 360;
            }

            if (StateSplitHoriz1 != null)
            {
                if (!Int32.TryParse(StateSplitHoriz1, out localSaveParamm.splitTableStateHoriz1))
                    localSaveParamm.splitTableStateHoriz1 = 320;
            }
            if (StateSplitHoriz2 != null)
            {
                if (!Int32.TryParse(StateSplitHoriz2, out localSaveParamm.splitTableStateHoriz2))
                    localSaveParamm.splitTableStateHoriz2 = 260;
            }
            
            elementToObj(pribor._arrFieldLine, "lines");
            elementToObj(pribor._arrFieldKey, "key");
            elementToObj(pribor._arrFieldUsers, "modemUsers");
            elementToObj(pribor._arrFieldStateFailure, "stateFailure");
            elementToObj(pribor._arrFieldStateKomm, "stateModem");
            elementToObj(pribor._arrFieldStateLine, "stateVersSoftvare");
            elementToObj(pribor._arrFieldStateDevice, "stateRR");
        }

        /// <summary>
        /// Shared by every method here; it starts with no Settings root, so the Element chains
        /// above throw until checkAvailabilityAndLoad has loaded a document.
        /// </summary>
        public static XDocument xdoc = new XDocument();
    }
}
