/*
 * Computes a numeric guard status for an object, device or block from counts over
 * DBConnectionManager.connIntegr and, when Apply is set, stores it through DetectedStatus_Apply;
 * two further helpers write a journal row and an event to the archive. Devices (class 2) and
 * blocks (class 19) depend only on how many live blocks they have. Objects (class 1) go through a
 * fixed chain of count queries that both picks the status and builds a seven-character ObjectState
 * string whose last two characters are carried over from the stored value.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace UsbPribors
{
    public static class UpdateStatus
    {
        /// <summary>
        /// Returns the chosen status, or 0 without touching the database for any IDClass other than
        /// 1, 2 or 19.
        /// </summary>
        public static int DetectedStatus(int ID, int IDClass = 1, bool Apply = true)
        {
            int iStatus = 0; // если вернем "0" то такого статуса не существует !

            // прибор или блок: статус по наличию блоков на охране
            if (IDClass == 2 || IDClass == 19)
            {
                string field = IDClass == 2 ? "КОД_ПРИБОРА" : "КОД_БЛОКА";
                DataView dvBlock = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT Count(*) FROM БЛОК WHERE УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 AND " + field + "=" + ID);
                Int32 blockCount;
                // A rejected result gives -1, which is not 0, so the status becomes 1 rather than
                // 4.
                if (Func.isNullCount(dvBlock))
                    blockCount = Convert.ToInt32(dvBlock[0][0]);
                else
                    blockCount = -1;
                iStatus = blockCount == 0 ? 4 : 1;
                DetectedStatus_Apply(iStatus, IDClass, ID, "", Apply);
                return iStatus;
            }
            if (IDClass != 1)
                return iStatus;

            string status7 = "0000000";
            //приводим в порядок статус - потому что иногда byte0 и byte1 содержит 8 бит, а нем 7
            DataView dvObj = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT ObjectState FROM ОБЪЕКТ WHERE КОД_ОБЪЕКТА=" + ID);
            string statusObj;
            if (Func.isNullCount(dvObj))
                statusObj = dvObj[0]["ObjectState"].ToString();
            else
                statusObj = string.Empty;
            // Padding and then cutting at seven characters turns a stored "12" into "1200000" and
            // a missing row into "0000000", so indexes 5 and 6 always exist for the reads further
            // down.
            statusObj = (statusObj + "0000000000").Remove(7);
            // Base zone count, reused below with extra AND conditions: live zones of this object
            // on a live device with status other than 4 that belongs to one of the object's
            // sections, limited to zone types 1, 2 and 5, or type 3 when its state is outside the
            // listed set.
            string _commonwhere = " SELECT \r\n   Count(*) \r\n FROM \r\n   (ЗОНА \r\n   LEFT JOIN СОБЫТИЯ_СИСТЕМЫ ON ЗОНА.СОСТОЯНИЕ = СОБЫТИЯ_СИСТЕМЫ.КОД_СОБЫТИЯ) \r\n   LEFT JOIN ПРИБОР ON ЗОНА.КОД_ПРИБОРА = ПРИБОР.КОД_ПРИБОРА \r\n WHERE \r\n   ПРИБОР.УДАЛЕН=False \r\n   AND ПРИБОР.СТАТУС_ОХРАНЫ<>4 \r\n   AND ЗОНА.УДАЛЕН=False \r\n   AND (КОД_ТЗ IN(1,2,5) OR (КОД_ТЗ IN(3) AND СОСТОЯНИЕ NOT IN(0,300,301,302,305,306,307))) \r\n   AND ЗОНА.КОД_ОБЪЕКТА=" + ID +
                " \r\n   AND ПРИБОР.КОД_ПРИБОРА IN (SELECT КОД_ПРИБОРА FROM РАЗДЕЛ WHERE УДАЛЕН=False AND КОД_ОБЪЕКТА=" + ID + ")";

            //объект-----------
                DataView dv = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT Count(*) FROM ОБЪЕКТ WHERE УДАЛЕН=False AND СТАТУС_ОХРАНЫ not in (0,4) AND КОД_ОБЪЕКТА=" + ID );
                Int32 CountCategory;
                if(Func.isNullCount(dv))
                    CountCategory = Convert.ToInt32(dv[0][0]);
                else
                    CountCategory = -1;
                // Only an exact 0 stops here, with status 4 and a fixed string that drops the
                // stored characters; a -1 from a rejected result falls through to the device
                // check.
                if (CountCategory == 0)
                {
                    iStatus = 4;
                    status7 = "1000000";
                    DetectedStatus_Apply(iStatus, IDClass, ID, status7, Apply);
                    return iStatus;
                }

            //Приборы -------------
                dv = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT Count(*) FROM ПРИБОР WHERE УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 AND КОД_ПРИБОРА IN (SELECT КОД_ПРИБОРА FROM РАЗДЕЛ WHERE КОД_ОБЪЕКТА=" + ID + ");");
                DataTable tbl = dv.Table;
                // This count and the zone and address-0 block counts below read row 0 without
                // isNullCount, so they rely on the query returning a row.
                if (Convert.ToInt32(tbl.Rows[0][0]) == 0)
                {
                    iStatus = 3;
                    // Six fixed characters plus the stored seventh; a stored "1234567" gives
                    // "2000037".
                    status7 = "200003" + statusObj[6];
                    DetectedStatus_Apply(iStatus, IDClass, ID, status7, Apply);
                    return iStatus;
                }

            //Зоны-------------
             dv = Func.SelectDb(DBConnectionManager.connIntegr, _commonwhere + " AND ЗОНА.СОСТОЯНИЕ<>0");
             tbl = dv.Table;
             if (Convert.ToInt32(tbl.Rows[0][0]) == 0)
             {
                iStatus = 3;
                status7 = "21";
            }
            else
            {
                 dv = Func.SelectDb(DBConnectionManager.connIntegr, _commonwhere + " AND ЗОНА.СОСТОЯНИЕ<>1 AND ЗОНА.КОД_ТЗ<>5");
                 tbl = dv.Table;
                 if (Convert.ToInt32(tbl.Rows[0][0]) == 0)
                {
                    iStatus = 1;
                    status7 = "23";
                }
                else
                {
                        dv = Func.SelectDb(DBConnectionManager.connIntegr, _commonwhere + " AND (ЗОНА.СОСТОЯНИЕ<>2 AND ЗОНА.СОСТОЯНИЕ<>0)");
                        tbl = dv.Table;
                        if (Convert.ToInt32(tbl.Rows[0][0]) == 0)
                        {
                            iStatus = 3;
                            status7 = "21";
                        }
                        else
                        {
                            iStatus = 2;
                            status7 = "22";
                        }
                    }
                }

            // блоки-----------
            dv = Func.SelectDb(DBConnectionManager.connIntegr, " SELECT Count(*) AS КОД FROM БЛОК LEFT JOIN ПРИБОР ON БЛОК.КОД_ПРИБОРА=ПРИБОР.КОД_ПРИБОРА \r\n"+
             " WHERE БЛОК.АДРЕС=0 and ПРИБОР.КОД_ОБЪЕКТА="+ID+" AND ПРИБОР.СТАТУС_ОХРАНЫ<>4 AND ПРИБОР.УДАЛЕН=False AND БЛОК.КОД_ОБЪЕКТА=" + ID);
             tbl = dv.Table;
             // An address-0 block overrides the status with 5 and skips the alarm query; each
             // branch appends exactly one character.
             if (Convert.ToInt32(tbl.Rows[0][0]) > 0)
             {
                iStatus = 5;
                status7 += "2";
            }
            else
            {
                //тревоги-----------
                    dv = Func.SelectDb(DBConnectionManager.connIntegr, _commonwhere + " AND СОБЫТИЯ_СИСТЕМЫ.ТРЕВОГА=True");
                    tbl = dv.Table;
                    if (Convert.ToInt32(tbl.Rows[0][0]) > 0)
                    {
                        iStatus = 5;
                        status7 += "2";
                    }
                    else
                    {
                        status7 += "0";
                    }
                }

            // атрибутные шлейфы
            dv = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT COUNT(*) FROM БЛОК WHERE БЛОК.УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 and БЛОК.КОД_ОБЪЕКТА="+ID);
            Int32 sCount;
            if(Func.isNullCount(dv))
                 sCount = Convert.ToInt32(dv[0][0]);
            else
                 sCount = -1;
            // A zero count and a -1 both take the else branch; each branch appends two characters,
            // bringing status7 to five.
            if (sCount > 0)
            {
                //атрибуты ----------
                string sql = "SELECT COUNT(*) FROM БЛОК WHERE (БЛОК.АТРИБУТ>0 and БЛОК.АТРИБУТ<>1073741824) AND БЛОК.УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 AND БЛОК.КОД_ОБЪЕКТА=" + ID;
                dv = Func.SelectDb(DBConnectionManager.connIntegr, sql);
                if(Func.isNullCount(dv))
                     sCount = Convert.ToInt32(dv[0][0]);
                else
                     sCount = -1;
                if (sCount > 0)
                {
                    status7 += "2";
                }
                else
                {
                    status7 += "1";
                }

                //сработки------------
                string scmd = "SELECT COUNT(*) FROM БЛОК WHERE БЛОК.АТРИБУТ>=1073741824 AND БЛОК.УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 AND  (БЛОК.КОД_ОБЪЕКТА=" + ID + " OR БЛОК.КОД_БЛОКА IN (SELECT КОД_БЛОКА FROM РАЗДЕЛ WHERE КОД_ОБЪЕКТА=" + ID + " AND УДАЛЕН=false))";
                dv = Func.SelectDb(DBConnectionManager.connIntegr, scmd);
                if (Func.isNullCount(dv))
                    sCount = Convert.ToInt32(dv[0][0]);
                else
                    sCount = -1;

                if (sCount > 0)
                {
                    status7 += "2";
                }
                else
                {
                    status7 += "1";
                }
            }
            else
            // если атрибутных шлейфов нет
            {
                // Here the first character is "0", and the trigger query below appends "2" or "0"
                // instead of "2" or "1".
                status7 += "0"; //Т
                string scmd = "SELECT COUNT(*) FROM БЛОК WHERE БЛОК.АТРИБУТ>=1073741824 AND БЛОК.УДАЛЕН=False AND СТАТУС_ОХРАНЫ<>4 AND  (БЛОК.КОД_ОБЪЕКТА=" + ID + " OR БЛОК.КОД_БЛОКА IN (SELECT КОД_БЛОКА FROM РАЗДЕЛ WHERE КОД_ОБЪЕКТА=" + ID + " AND УДАЛЕН=false))";
                dv = Func.SelectDb(DBConnectionManager.connIntegr, scmd);
                if (Func.isNullCount(dv))
                    sCount = Convert.ToInt32(dv[0][0]);
                else
                    sCount = -1;

                if (sCount > 0)
                {
                    status7 += "2";
                }
                else
                {
                    status7 += "0";
                }

            }

            //byte5 и byte6 восстановим из ОБЪЕКТ.ObjectState
            status7 += statusObj[5];
            status7 += statusObj[6];

            // status7 now has seven characters; e.g. cascade "23", no address-0 block or alarm, no
            // live blocks, no triggers and a stored "1234567" give "2300067".
            DetectedStatus_Apply(iStatus, IDClass, ID, status7, Apply);
            return iStatus;

        }



        // непосредственный апдейт статуса в БД
        private static void DetectedStatus_Apply(int Status, int IDClass, int ID, string Status7, bool Apply)
        {
            // With Apply false nothing is written. Class 1 stores Status7 with the status; classes
            // 2 and 19 update only the status column, and other classes write nothing.
            if (Apply)
            {
                switch (IDClass)
                {
                    case 1:
                        Func.UpdateDb(DBConnectionManager.connIntegr, "UPDATE ОБЪЕКТ SET СТАТУС_ОХРАНЫ=" + Status + ", ObjectState='" + Status7 + "' WHERE КОД_ОБЪЕКТА=" + ID);
                        break;

                    case 2:
                        Func.UpdateDb(DBConnectionManager.connIntegr, "UPDATE ПРИБОР SET СТАТУС_ОХРАНЫ=" + Status + " WHERE КОД_ПРИБОРА=" + ID);
                        break;
                    case 19:
                        Func.UpdateDb(DBConnectionManager.connIntegr, "UPDATE БЛОК SET СТАТУС_ОХРАНЫ=" + Status + " WHERE КОД_БЛОКА=" + ID);
                        break;

                    default:
                        break;
                }
            }
        }

        //обычное отображение статусов заводится по методу полседования статусов, который обеспечивает изменение при слиянии сигналов при этом, записи об этом в архив не делается.
        //если попытаться менять статусы для каждого сопещения - то это нарушает работу и приводит к запсии множества дублирующих записей в архив
        //поэтому если админ снимает с охраны - чтобы сразу же отобразить у себя - применяем это:
        public static void WriteJournalAdmin(int IDOperation = 0, long IDComponent = 0, string namePribor = "")
        {
            // One archive row per call: operation and component ids, the constant 1, the database
            // time from Now, the name with single quotes doubled so "O'K" stays one literal, and
            // an empty last column.
            Func.InsertDb(DBConnectionManager.connArchiv, String.Format("insert into Journal(B, C, D, E, G, J) " +
                 "values ({0}, {1}, 1, Now, '{2}', '{3}')", IDOperation.ToString(), IDComponent.ToString(), (namePribor ?? "").Replace("'", "''"), ""));
        }

       
      //статуса квитирований по объекту пишем в архив через класс EventWriter
        //-------------------------------
        //записать оператора о операции Квитирования
         //Закладка программирования ПОСТ - Снять с охраны
         //Закладка программирования ПОСТ - Взять под охрану
        public static void WriteEventPostSnat(int idObj, int IdPr, int idBlock, EventSystem operation)
         {
            string nickOper = "";
            // Writes only while MetaDataProgramm.action equals "add"; otherwise the call does
            // nothing.
            if (MetaDataProgramm.action == "add")
            {
                EventWriter wr = new EventWriter(DBConnectionManager.connIntegr, DBConnectionManager.connArchiv);
                // A fresh EventWriter over both connections is made per call; the enum goes in as
                // its integer value along with the three ids and an empty nickname.
                wr.WriteRawEvent(0, idObj, IdPr, idBlock, 0, 0, (int)operation, 1, 0, 0, 0, 0, 0, nickOper);

            }

         }

    }
}
