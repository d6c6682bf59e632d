/*
 * Translates between integer device-type codes 24 to 30, the shared enumTypePribor value in
 * MetaDataProgramm.wp._typePribor, and short text names. getTypePribor reads that shared field to
 * produce a code, getStringTypePribor writes a code back into it, and the remaining methods
 * convert a code or a Pribor instance without touching shared state.
 */
using System;
using System.Windows.Forms;
using dllWorkPort;
using System.Windows;

namespace UsbPribors
{
   public static class ConvertTypePribor
    {
        /// <summary>
        /// The Granit code depends on countZone: 3, 5, 8 and 12 give 24, 25, 26 and 27, while the
        /// default 0, 4 or any other count leaves tp at 0; for example a GranitRele with countZone
        /// 8 returns 26.
        /// </summary>
        public static int getTypePribor(int countZone=0)
        {
            int tp = 0;
            switch (MetaDataProgramm.wp._typePribor)
            {
                  
                case enumTypePribor.GranitRele://ГРАНИТ+
                case enumTypePribor.GranitNewLav://ГРАНИТ
                    switch (countZone)
                    {
                        case 3: tp = 24;//Гранит-(3+2+1)
                            break;
                        case 4:
                            break;
                        case 5: tp = 25;//Гранит-(5+2+1)
                            break;
                        case 8: tp = 26;//Гранит-(8+2+1)
                            break;
                        case 12: tp = 27;//Гранит-(12+2+1)
                            break;
                    }
                    break;
                case enumTypePribor.GL:
                    tp = 28;//GL
                    break;
                case enumTypePribor.EPP:
                    tp = 29;//ЕПП
                    break;
                case enumTypePribor.COBALT:
                    tp = 30;//Кобальт
                    break;
                default:
                    tp = 0;
                    break;
            }
            return Convert.ToInt32(tp); ;
        }

        /// <summary>
        /// Returns nothing; it overwrites the shared device type, and only 28 to 30 map back, so a
        /// Granit code 24 to 27 or 0 becomes property and does not round-trip.
        /// </summary>
        public static void getStringTypePribor(int typePr)
        {
            int a = typePr;
            switch (a)
            {
                case 28://GL
                    MetaDataProgramm.wp._typePribor=dllWorkPort.enumTypePribor.GL;
                    break;
                case 29://ЕПП
                    MetaDataProgramm.wp._typePribor=dllWorkPort.enumTypePribor.EPP;
                    break;
                case 30://Кобальт
                    MetaDataProgramm.wp._typePribor=dllWorkPort.enumTypePribor.COBALT;
                    break;
                default:
                    MetaDataProgramm.wp._typePribor=enumTypePribor.property;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as getStringTypePribor but returned instead of stored, so the shared device
        /// type is left unchanged.
        /// </summary>
        public static enumTypePribor getEnumTypePriborTypePribor(int typePr)
        {
            enumTypePribor typeres = enumTypePribor.property;
            int a = typePr;
            switch (a)
            {
                case 28://GL
                    typeres = enumTypePribor.GL;
                    break;
                case 29://ЕПП
                    typeres = enumTypePribor.EPP;
                    break;
                case 30://Кобальт
                    typeres = enumTypePribor.COBALT;
                    break;
                default:
                    typeres = enumTypePribor.property;
                    break;
            }
            return typeres;
        }

        /// <summary>
        /// An unrecognised code yields the text "0", not an empty string.
        /// </summary>
        public static string getStringTypePriborRes(int typePr)
        {
            string typeres = "";
            int a = typePr;
            switch (a)
            {
                case 28://GL
                    typeres = "GL";
                    break;
                case 29://ЕПП
                    typeres = "EPP";
                    break;
                case 30://Кобальт
                    typeres = "COBALT";
                    break;
                default:
                    typeres = "0";
                    break;
            }
            return typeres;
        }

        /// <summary>
        /// Checked by runtime type; any other Pribor, or a null argument since is is false on null,
        /// gives an empty string.
        /// </summary>
        public static string getTypePriborToAPN_WIFI(Pribor pribor)
        {
            if (pribor is GranitNewLav)
            {
                return "G";
            }
            else if(pribor is GL)
            {
                return "L";
            }
            return "";
        }
    }
}
