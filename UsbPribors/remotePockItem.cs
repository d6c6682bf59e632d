/*
 * Holds one packet row: its number, raw bytes, timestamp, database status code and device,
 * command, task and channel ids. Two read-only texts are derived on every read: a hex dump of the
 * bytes and a label for the status code.
 */
using System;

namespace UsbPribors
{
    public class remotePockItem

    {
      

        public DateTime _dtime { get; set;} //дата.время события, +возврат
        public int _kodRecord { set; get;} //код записи в таблице БД
        public int _num { get;  set;}
        public byte[] _data { get;  set;}
        public int _Dev_ID { get; set; } //код прибола ID_PO
        public int _Cmd { get; set; } //код команды CMD_PO
        public int _IDTask { get; set; } //код задачи ID_TASK_PO
        public string _statusText 
        {
            get
            {
                return getTextStatus();
            }
        
        }
        public int _statusDB { get; set;}

        /// <summary>
        /// A new item starts with status 0, so its text reads as the first label.
        /// </summary>
        public remotePockItem(int num, byte[] data,DateTime dt)
        {
            _num = num;
            _data = data;
            _statusDB = 0;
            _dtime = dt;
        }

        public int _Channel_ID { get; set; } //идентификатор канала в таблице ОБЪЕКТ
        public int _Modem_ID { get; set; } //идентификатор версии модема
        public int _Con_ID { get; set; }  //идентификатор контроллера

        /// <summary>
        /// Each byte is written as two uppercase hex digits followed by a space, so {0x0A, 0xFF}
        /// becomes "0A FF " with a trailing space; a null _data throws when enumerated.
        /// </summary>
        public string _dataText
        {
            get
             {
                string rez = "";
                   foreach (byte b in this._data)
                   {
                    rez += b.ToString("X2") + " ";
                   }
                   return rez;
             }
        }


        /// <summary>
        /// 0 - отправляется
        /// 1 - отправлено
        /// 2 - не доставлено
        /// 3 - доставлено 
        /// 4 - Истек таймаут ожидания на исполнения квитанции
        /// 5 - Прочитано Абонентом
        /// 6 - Выполнено
        /// </summary>
        /// <returns></returns>
        private string getTextStatus()
        {
            string res = "";
            // Code 5 and any code outside 0 to 6 both give an empty string.
            switch (this._statusDB)
            {
                case 0:
                    res = "Отправляется";
                    break;
                case 1:
                    res = "Отправлено";
                    break;
                case 2:
                    res = "Не доставлено";
                    break;
                case 3:
                    res = "Доставлено";
                    break;
                case 4:
                    res = "Истек таймаут ожидания исполнения";
                    break;
                case 5:
                    res = "";
                    break;
                case 6:
                    res = "Выполнено";
                    break;
                default:
                    break;
            }

            return res;
        }
  
    }
}
