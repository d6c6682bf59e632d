using System;
using System.Text;
using System.Runtime.InteropServices;

namespace UsbPribors
{
    /// <summary>
    /// INI access. Values are stored as base64 of the UTF-16 text, so only these methods can read
    /// what they write.
    /// </summary>
    public static class Ini
    {
        //Импортируем функции для работы с ini-файлом
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string sSection, string sKey, string sDefault, System.Text.StringBuilder sValue, int iSize, string sFile);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool WritePrivateProfileString(string sSection, string sKey, string sValue, string sFile);

        /// <summary>
        /// Записывает значение в файл *.ini
        /// </summary>
        /// <param name="sSection">Имя секции, куда хотим записать значение</param>
        /// <param name="sKey">Имя ключа, значение которого хотим записать</param>
        /// <param name="sFile">Полный путь к INI-файлу</param>
        public static void WriteValue(string sSection, string sKey, string sValue, string sFile)
        {
            try
            {
                WritePrivateProfileString(sSection,              //имя секции
                                            sKey,                //ключ раздела
                                            System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(sValue.Trim())),  //значение раздела
                                            sFile);
            }
            catch (Exception ex)
            {
                writeLogFileDll.writeLogFile.writeException(ex);
            }
        }

        /// <summary>
        /// Читает значение из файла *.ini
        /// </summary>
        /// <param name="sSection">Имя секции, откуда хотим прочитать значение</param>
        /// <param name="sKey">Имя ключа, значение которого хотим прочитать</param>
        /// <param name="sFile">Полный путь к INI-файлу</param>
        public static string ReadValue(string sSection, string sKey, string sFile)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(5000);

            int i = GetPrivateProfileString(sSection, sKey, "", sb, sb.Capacity, sFile);
            return System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(sb.ToString(0, i).Trim()));
        }
    }
}
