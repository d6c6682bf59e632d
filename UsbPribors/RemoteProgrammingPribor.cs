using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using writeLogFileDll;

namespace UsbPribors
{
    public static class RemoteProgrammingPribor
    {
        /// <summary>
        /// Отправляет сообщение (Cmd с данными data) на удаленное выбранное устройство (ID_Device). 
        /// Возвращает результат или код ошибки.
        /// Части команды:
        /// 0C/0X - тип команды;
        /// B1 - тип полезной нагрузки;
        /// B2 - размер полезной нагрузки;
        /// B[size] - полезная нагрузка;
        /// B1 - тип контрольной суммы;
        /// B4 - контрольная сумма;
        /// L[size] - код устройства.
        /// </summary>
        /// <param name="pr">Прибор</param>
        /// <param name="Dev_ID">ID удаленного устройства на которое вносится запись</param>
        /// <param name="Cmd">Тип команды. С - запись на удаленное устройство варианта "С". Х - запись на удаленное устройство варианта "Х".</param>
        /// <param name="refItem">Ссылка на item загрузки</param>
        /// <param name="IDTask">ID загрузки</param>
        /// <param name="Description">Описание загрузки</param>
        /// <param name="ID">ID загрузки</param>
        /// <param name="Reference">Ссылка на загрузку</param>
        /// <param name="Target_ID">На какой объект идет загрузка. 0-прибор для называния файла</param>
        /// <returns>Результат или код ошибки</returns>
        public static int SendCommand(Pribor pr, int Dev_ID, byte Cmd, ref remotePockItem refItem, long IDTask = 0, string Description = "", int ID = 0, int Reference = 0, int Target_ID = 0)
        {
            // Repeat is passed to PutCommand as the ПОВТОР value for the queued command.
            int Value=0, Repeat = 2;
            byte[] b_arr = null;
            refItem._Dev_ID = Dev_ID;
            // Target_ID is always overwritten with Dev_ID, so the argument passed in is ignored.
            Target_ID = Dev_ID;
            //Если канала нет, то выходим
            int ChannelID = GetTopChannel(Dev_ID);
            writeLogFileDll.writeLogFile.write("Живые каналы " + ChannelID, true);
            if (ChannelID == 0) return -1;
            refItem._Channel_ID = ChannelID;
            //Если модема нет, то выходим
            int ModemID = GetDevModem(ChannelID, Dev_ID);
            writeLogFileDll.writeLogFile.write("Модем девайса " + ChannelID, true);
            if (ModemID == 0) return -2;
            refItem._Modem_ID = ModemID;
            // The concentrator is the device that owns the modem of the chosen channel, not the
            // target device itself.
            int ConID = Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT КОД_ПРИБОРА FROM МОДЕМ WHERE КОД_МОДЕМА IN (SELECT КОД_МОДЕМА FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID + ");", out Value);
            writeLogFileDll.writeLogFile.write("КОД ПРИБОРА " + ChannelID, true);
            if (ConID == 0) return -3;
            refItem._Con_ID = ConID;
            //Если устройства нет, то выходим
            if (Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT COUNT(КОД_ТП) FROM ПРИБОР WHERE КОД_ПРИБОРА=" + Dev_ID, out Value) <= 0) return -4;
            // ЗАВОДСКОЙ_НОМЕР is parsed with Convert.ToInt32. A value that is not numeric throws
            // here.
            string SerialNumber = Func.SelectDbInt<string>(DBConnectionManager.connIntegr, "SELECT ЗАВОДСКОЙ_НОМЕР FROM ПРИБОР WHERE КОД_ПРИБОРА=" + Dev_ID, null, null);
            // чтоб не ломался объект, если отсутствует заводской номер
            if (SerialNumber == null) return -1;
            int DeviceSerial = Convert.ToInt32(SerialNumber);

            writeLogFileDll.writeLogFile.write("ID device:" + pr._idPribor, true);
            writeLogFileDll.writeLogFile.write("SN device:" + pr._identifPribor, true);
            writeLogFileDll.writeLogFile.write("SN device from base:" + DeviceSerial, true);
          
                // Returns null when every data byte is zero. In that case nothing is queued and
                // the caller gets -1.
                b_arr = GetCobaltRemoteProgrammingCommandBytes(refItem._data, Cmd, DeviceSerial);
            
            if (b_arr == null) return -1;
            // When a packet exists, this returns PutCommand's record code, which is 0 if the
            // insert did not happen.
            if (b_arr != null)
              return PutCommand(ModemID, ChannelID, Dev_ID, ConID, b_arr, Cmd, Repeat, Reference, Description, Target_ID, IDTask, DBConnectionManager.connIntegr, DBConnectionManager.connArchiv);
            writeLogFileDll.writeLogFile.write("PutCommand " + ChannelID, true);
            return 0;
        }
        /// <summary>
        /// Формирует массив байт для пол_ов команды Remote Programming
        /// </summary>
        /// <param name="data">Данные команды</param>
        /// <param name="Cmd">Тип команды. С - запись на удаленное устройство варианта "С". Х - запись на удаленное устройство варианта "Х".</param>
        /// <param name="serialNumber">Заводской номер прибора</param>
        /// <returns>Массив байт.</returns>
        private static byte[] GetCobaltRemoteProgrammingCommandBytes(byte[] data, byte Cmd, int serialNumber)
        {
            // Header: 0x97, command type, 0x00, 0x80. It is followed by a little-endian UInt16
            // data length, then the data itself.
            List<byte> arr = new List<byte>() { 0x97, Cmd, 0x00, 0x80 };
            byte[] tmpArray = data;
            // Если все значения равно нулю не отправляем ничего
            if (tmpArray.All(x => x == 0)) return null;

            // The cast to UInt16 truncates lengths above 65535. For example, 70000 is written as
            // 4464.
            byte[] tmpLen = BitConverter.GetBytes((UInt16)tmpArray.Length);
            arr.AddRange(tmpLen);
            arr.AddRange(tmpArray);
            Lib_MDS_Server.Db.CobaltCommand cc = new Lib_MDS_Server.Db.CobaltCommand();
            return cc.GetPocket(arr, serialNumber);
        }

        /// <summary>
        /// Запись команды в таблицу передать
        /// </summary>
        /// <param name="ModemID">Код модема</param>
        /// <param name="ChannelID">Код канала</param>
        /// <param name="Dev_ID">Код прибора</param>
        /// <param name="ConID">Код концентратора</param>
        /// <param name="Arr">Массив данных</param>
        /// <param name="K">Тип команды</param>
        /// <param name="Repeat">Количество повторений</param>
        /// <param name="Reference">Ссылка</param>
        /// <param name="Description">Описание</param>
        /// <param name="TargetID">Для какого объекта идет загрузка</param>
        /// <param name="IDTask">Идентификатор загрузки</param>
        /// <param name="IntegrityDBConnection">Ссылка на кодединение с БД</param>
        /// <param name="ArchiveDBConnection">Ссылка на кодединение с БД</param>
        /// <returns>Результат</returns>
        private static int PutCommand(int ModemID, int ChannelID, int Dev_ID, int ConID, byte[] Arr, byte K, int Repeat, int Reference, string Description, int TargetID, long IDTask, OleDbConnection IntegrityDBConnection, OleDbConnection ArchiveDBConnection)
        {
            int ID_C = 0;
            // K = 0 means "take the command from the packet": the second byte, or the first if the
            // packet has only one byte.
            if (K == 0)
                K = Arr.Length > 1 ? Arr[1] : Arr[0];
            int ID_M = 0;
            int Value = 0;
           // считываем, что передается модему
            if (Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT COUNT(*) FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID, out Value) > 0)
                ID_M = Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT КАНАЛ.КОД_МОДЕМА FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID, out Value);
            // запись в лог байты для передачи
            writeLogFileDll.writeLogFile.write("В передать:", true);
            writeLogFileDll.writeLogFile.write(BitConverter.ToString(Arr, 0, Arr.Length).Replace("-", " "), true);
            // OleDb binds parameters by position, not name. @Arr and @Description must be added in
            // the order they appear in the SQL. Index {9} is not used, so Description goes through
            // its parameter.
            string SQLQuery = String.Format("INSERT INTO ПЕРЕДАТЬ (КОД_МОДЕМА, КОД_КАНАЛА, КОД_ПРИБОРА, КОД_КОНЦЕНТРАТОРА, КОД_РМ, КОД_КОМАНДЫ, ДАННЫЕ, ПОВТОР, КОД_МОДУЛЯ, ССЫЛКА, ОБЪЕКТ, КОД) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, @Arr, {6}, {7}, {8}, @Description, {10});", ModemID, ChannelID, Dev_ID, ConID, IDTask, K, Repeat, ID_M, Reference, Description, TargetID);

            try
            {
                if (ArchiveDBConnection.State != System.Data.ConnectionState.Open) ArchiveDBConnection.Open();

                OleDbCommand cmd = new OleDbCommand(SQLQuery, ArchiveDBConnection);
                OleDbParameter param = new OleDbParameter("@Arr", OleDbType.VarBinary);
                param.Value = Arr;
                cmd.Parameters.Add(param);
                OleDbParameter paramDescription = new OleDbParameter("@Description", OleDbType.VarWChar);
                paramDescription.Value = Description ?? "";
                cmd.Parameters.Add(paramDescription);
                
                // MAX(КОД_ЗАПИСИ) is read after the insert as the new record code. This assumes no
                // other insert happened in the meantime.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    ID_C = Func.SelectDbInt(DBConnectionManager.connArchiv, "SELECT MAX(ПЕРЕДАТЬ.КОД_ЗАПИСИ) FROM ПЕРЕДАТЬ;", out Value);
                }
                // The device's upload time is set even when the insert changed no rows.
                Func.UpdateDb(IntegrityDBConnection, "update ПРИБОР set ВРЕМЯ_ВЫГРУЗКИ = Now where КОД_ПРИБОРА = " + Dev_ID);
                writeLogFileDll.writeLogFile.write("Запись с кодом " + ID_C + " в таблице", true);
            }
            catch (Exception)
            {
            }
        
            // Any exception is swallowed, so the caller only sees 0, or an earlier ID_C if the
            // failure came after the insert.
            return ID_C;
        }

        /// <summary>
        /// Получает ID модема  выбранного устройства (ObjID) по соответсвующемуу каналу (ChannelID)
        /// </summary>
        /// <param name="ChannelID">Код канала</param>
        /// <param name="ObjID">Код прибора</param>
        /// <returns>Код модема</returns>
        public static int GetDevModem(int ChannelID, int ObjID)
        {
            int Value = 0, RetID = -1; 
            string SQLQuery=string.Empty;
            // The channel type decides the modem query. Types other than 1 and 3 use the same
            // query as type 1.
            switch (Func.SelectDbInt(DBConnectionManager.connIntegr, "SELECT КОД_ТИПА_КАНАЛА FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID, out Value))
            {
                case 1://Гражданские
                    {
                        SQLQuery = "SELECT " +
                                   "МОДЕМ.КОД_МОДЕМА " +
                                   "FROM  (МОДЕМ LEFT JOIN " +
                                   "  КАНАЛ ON МОДЕМ.КОД_МОДЕМА=КАНАЛ.КОД_МОДЕМА) " +
                                   "WHERE " +
                                   "МОДЕМ.КОД_ПРИБОРА = " + ObjID.ToString() + //условие на прибор
                                   " AND КАНАЛ.КОД_ТИПА_КАНАЛА IN " +
                                   "   (SELECT КОД_ТИПА_КАНАЛА FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID + ") " +
                                   " AND КАНАЛ.КОД_МОДЕМА IN " +
                                   "   (SELECT КОД_МОДЕМА FROM КАНАЛ WHERE КОД_КАНАЛА IN " +
                                   "   (SELECT КОД_КАНАЛА_ИСТОЧНИКА FROM КАНАЛЫ_МОДЕМА WHERE КОД_КАНАЛА_ПОЛУЧАТЕЛЯ = " + ChannelID + ")) " +
                                   "ORDER BY КОД_ТИПА_МОДЕМА;";
                    };
                    break;
                case 3://ТЛФ
                    {
                        // Modem type 3 qualifies unconditionally. Types 4 (version 3 or higher)
                        // and 6 qualify only if one of their channels has GPRS_Status 206.
                        SQLQuery = "SELECT МОДЕМ.КОД_МОДЕМА FROM МОДЕМ" +
                                   " WHERE" +
                         " КОД_ПРИБОРА = " + ObjID + //условие на прибор                  
                         " AND (КОД_ТИПА_МОДЕМА = 3 OR (((КОД_ТИПА_МОДЕМА = 4 AND ВЕРСИЯ >= 3) OR (КОД_ТИПА_МОДЕМА = 6)) AND " +
                            " КОД_МОДЕМА in(SELECT КОД_МОДЕМА FROM КАНАЛ WHERE КОД_МОДЕМА = [МОДЕМ].[КОД_МОДЕМА] AND GPRS_Status = 206)))" + // канал в работе, модем не ТЛФ-1 или (ЛЕС-4 и версия>3 или ЛЕС-6)
                        " AND" +
                        " КОД_МОДЕМА IN" +
                            " (SELECT КОД_МОДЕМА FROM КАНАЛ WHERE КОД_КАНАЛА IN" +
                            " (SELECT КОД_КАНАЛА_ИСТОЧНИКА FROM КАНАЛЫ_МОДЕМА WHERE КОД_КАНАЛА_ПОЛУЧАТЕЛЯ = " +ChannelID+")" + 
                            ")" +
                        " ORDER BY КОД_ТИПА_МОДЕМА";
                    }; break;
                default:
                    {// выбираются модемы для остальных каналов
                        SQLQuery = "SELECT МОДЕМ.КОД_МОДЕМА " +
                                    "FROM  (МОДЕМ LEFT JOIN " +
                                    "  КАНАЛ ON МОДЕМ.КОД_МОДЕМА=КАНАЛ.КОД_МОДЕМА) " +
                                    "WHERE " +
                                    "МОДЕМ.КОД_ПРИБОРА = " + ObjID.ToString() + //условие на прибор
                                    " AND КАНАЛ.КОД_ТИПА_КАНАЛА IN " +
                                    "   (SELECT КОД_ТИПА_КАНАЛА FROM КАНАЛ WHERE КОД_КАНАЛА = " + ChannelID + ") " +
                                    " AND КАНАЛ.КОД_МОДЕМА IN " +
                                    "   (SELECT КОД_МОДЕМА FROM КАНАЛ WHERE КОД_КАНАЛА IN " +
                                    "   (SELECT КОД_КАНАЛА_ИСТОЧНИКА FROM КАНАЛЫ_МОДЕМА WHERE КОД_КАНАЛА_ПОЛУЧАТЕЛЯ = " + ChannelID + ")) " +
                                    "ORDER BY КОД_ТИПА_МОДЕМА;";
                        ;break;}
            }
            // The first row in КОД_ТИПА_МОДЕМА order is taken. The result is the return value of
            // Func.SelectDbInt whether or not a row was found.
            RetID = Func.SelectDbInt(DBConnectionManager.connIntegr, SQLQuery, out Value);
            return RetID;
        }

        /// <summary>
        /// Возвращает канал отправки коадны. Сначала проверяем GSM, затем ищем каналы с Lantronix/GPRS,
        /// а потом ТЛФ/Вызывной канал
        /// </summary>
        /// <returns>Код канал. Сначала берется исходящих</returns>
        public static int GetTopChannel(int ID_Device)
        {
            // Three tiers are tried in order: GSM, then Ethernet, then the telephone channels
            // found through the type 104 expander. The first non-zero channel code wins.
            int Value=0, RetID;
            string SQLQuery;
            string Condition=string.Empty;
            byte[] UcsData;
           
            // ПОЛУЧАЕМ GPRS и сопоставленный с ним канал Интегрити
            SQLQuery = "SELECT КАНАЛ.КОД_КАНАЛА " +
                        "FROM ((КАНАЛ LEFT JOIN КАНАЛЫ_МОДЕМА ON КАНАЛ.КОД_КАНАЛА = КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ) " +
                        "LEFT JOIN КАНАЛ AS [КАНАЛ_ПРИБОРА] ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ_ПРИБОРА.КОД_КАНАЛА) " +
			                    "LEFT JOIN МОДЕМ ON КАНАЛ_ПРИБОРА.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА " +
                        "WHERE МОДЕМ.КОД_ПРИБОРА=" + ID_Device +
                        " AND МОДЕМ.КОД_ТИПА_МОДЕМА IN (3,6) " + // GSM
                        " AND КАНАЛ.КОД_ТИПА_КАНАЛА=3 " + // ПРОВЕРКА Канал КИ
                        " AND КАНАЛ_ПРИБОРА.КОД_ТИПА_КАНАЛА=3" + // ПРОВЕРКА Канал Модуля
                        " AND КАНАЛ.СОСТОЯНИЕ=206" +
                        " AND КАНАЛ_ПРИБОРА.СОСТОЯНИЕ=206";

            int ret = Func.SelectDbInt(DBConnectionManager.connIntegr, SQLQuery, out Value);
            if (ret > 0){
                return ret;
            }
         
             // ищем каналы  с Lantronix/GPRS
            SQLQuery = "SELECT КАНАЛ.КОД_КАНАЛА " +
                        "FROM ((КАНАЛ LEFT JOIN КАНАЛЫ_МОДЕМА ON КАНАЛ.КОД_КАНАЛА = КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ) " +
                        "LEFT JOIN КАНАЛ AS [КАНАЛ_ПРИБОРА] ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ_ПРИБОРА.КОД_КАНАЛА) " +
			                    "LEFT JOIN МОДЕМ ON КАНАЛ_ПРИБОРА.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА " +
                        "WHERE МОДЕМ.КОД_ПРИБОРА=" + ID_Device +
                        " AND ((МОДЕМ.КОД_ТИПА_МОДЕМА=4 AND МОДЕМ.ВЕРСИЯ>=3) OR МОДЕМ.КОД_ТИПА_МОДЕМА=6) " +  //LES-4 М (ver >=3)or LES-TCP
                        " AND КАНАЛ.КОД_ТИПА_КАНАЛА=3" + // ТЛФ - канал КИ
                        " AND КАНАЛ_ПРИБОРА.КОД_ТИПА_КАНАЛА=2" + // Ethernet канал modem
                        " AND КАНАЛ.СОСТОЯНИЕ = 206" + // в работе
                        " AND КАНАЛ_ПРИБОРА.GPRS_Status = 206;"; //  канал Модуля в работе GPS-Status, но не Status
            ret = Func.SelectDbInt(DBConnectionManager.connIntegr, SQLQuery, out Value);
            if (ret > 0)
            {
                return ret;
            }
            // если все плохо, то выбираются из всех каналы в ТЛФ (выделяется в переменную Condition)  
            DataTable DBTable = Func.SelectDb(DBConnectionManager.connIntegr, "SELECT ReversGTS FROM PCNDB").Table;
            if (DBTable.Rows.Count > 0 && Convert.ToBoolean(DBTable.Rows[0][0]))
            {
                Condition = "КАНАЛ.КОД_ТИПА_КАНАЛА in(1,2)";
            }
            else
            {
                Condition = "КАНАЛ.КОД_ТИПА_КАНАЛА in(2)";
            }
            // каналы в сравнение, которые исходящие и входящие
            SQLQuery = "SELECT КАНАЛ.КОД_КАНАЛА, КАНАЛ_ПРИБОРА.КОД_ТИПА_КАНАЛА, МОДЕМ.ДАННЫЕ "
                + "FROM (((МОДЕМ AS [МОДУЛЬ] LEFT JOIN КАНАЛ ON МОДУЛЬ.КОД_МОДЕМА = КАНАЛ.КОД_МОДЕМА)"
                + " LEFT JOIN КАНАЛЫ_МОДЕМА ON КАНАЛ.КОД_КАНАЛА = КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ПОЛУЧАТЕЛЯ)"
                + " LEFT JOIN КАНАЛ AS [КАНАЛ_ПРИБОРА] ON КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА = КАНАЛ_ПРИБОРА.КОД_КАНАЛА)"
                + " LEFT JOIN МОДЕМ ON КАНАЛ_ПРИБОРА.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА"
                + " WHERE МОДУЛЬ.ОБРАТНЫЙ_КАНАЛ>0 "
                + " AND МОДУЛЬ.КОД_ТИПА_МОДЕМА=104 and МОДУЛЬ.СОСТОЯНИЕ=208 " // РАСШИРИТЕЛЬ ТЛФ-1-1 ! ВЫБИРАЕМ КАНАЛЫ НА Т4, Т2 ИЛИ T6, кроме этого выбираем все каналы которым сопоставлен заданный прибор
                + " and МОДЕМ.КОД_ПРИБОРА=" + ID_Device
                + " and МОДЕМ.КОД_ТИПА_МОДЕМА in (4,6)" // Лес-4 или Лес-TCP
                + " and " + Condition + "" // выбор канала ТЛФ
                + " and КАНАЛ.СОСТОЯНИЕ = 206" //канал в работе
                + " and Len(КАНАЛ.ТЕЛЕФОН)>0" + // модема
                " and Len(КАНАЛ_ПРИБОРА.ТЕЛЕФОН)>0 " + // канала на котрый зашла модема
                "ORDER BY МОДУЛЬ.ОБРАТНЫЙ_КАНАЛ DESC, КАНАЛЫ_МОДЕМА.ПРИОРИТЕТ asc";
            DBTable = Func.SelectDb(DBConnectionManager.connIntegr, SQLQuery).Table;
            foreach (DataRow DRow in DBTable.Rows)
            {
                // A source channel of type 2 is returned immediately, without checking the modem
                // data.
                if ((int)DRow[1] == 2)// возвращаем Номер для Lantronix 
                {
                    return (int)DRow[0];
                }
                // The modem data blob must be at least 170 bytes long, otherwise indexing throws.
                // A channel is taken only if bytes 165..169 are all zero.
                UcsData = (byte[])DRow[2];
                if (UcsData[165] == 0 && UcsData[166] == 0 && UcsData[167] == 0 && UcsData[168] == 0 && UcsData[169] == 0) // Нет "B" (GPRS) ? По сути ищем ТЛФ-1 +
                    return (int)DRow[0];
                // возвращаем Номер для ТЛФ
            }
            // If nothing matched, this returns the result of the second query, which is not
            // greater than 0 at this point.
            return ret;
        }

    }
}
