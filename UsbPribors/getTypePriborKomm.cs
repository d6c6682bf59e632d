/*
 * Builds a device display label from its name, zone count and NN list, appending a letter chosen
 * from the entries' names. The label is empty for the name "Коммуникатор" or when isConn is false.
 */
using System.Collections.Generic;

namespace UsbPribors
{
    public static class getTypePriborKomm
    {
        /// <summary>
        /// Later entries override earlier ones: GT sets "А", GE and IP set "Л", and other names
        /// keep the current letter, so ["GE","GT"] yields "А" and an empty list yields "".
        /// </summary>
        static public string getLiteraEndPribor(List<NN> arr)
        {
            string ret = "";
            foreach (NN nn in arr)
            {
                switch (nn.name)
                {
                    case "no":
                        break;
                    case "find":
                        break;
                    case "Wi-Fi":
                        break;
                    case "GT":
                        ret = "А";
                        break;
                    case "GE":
                        {
                            ret = "Л";
                        } break;
                    case "IP":
                        {
                            ret = "Л";
                        } break;
                }
            }
            return ret;
        }
        static public string getDisplayNamePribor(string namePribor, int countZone, List<NN> arr, bool isConn)
        {
            string ret = "";
            if (namePribor != "Коммуникатор")
            {
                if (isConn)
                {
                    // Example: name "Прибор", 8 zones, a GT entry and a connection give "Прибор
                    // 8А".
                    ret = namePribor + " " + countZone + getLiteraEndPribor(arr);
                }
            }
            return ret;
        }
      
    }
}
