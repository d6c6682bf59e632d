using System;
using System.Data;
using System.Data.SqlClient;

using Ixtario.Classes;

namespace Ixtario.Tasks
{
    public partial class LinkModule
    {
        /// <summary>
        /// Атрибуты (неисправности) устройства в слове состояния Device.Attribute.
        /// Биты 8, 16, 24, 25, 30 заняты числами в обработчике, биты 12-15 - неисправностями ЛК блока БР4
        /// </summary>
        [Flags]
        protected enum DeviceAtribute
        {
            /// <summary>
            /// Неисправность цепи питания 220 В
            /// </summary>
            Power = 1,
            /// <summary>
            /// Неисправность аккумулятора
            /// </summary>
            Battary = 2,
            /// <summary>
            /// Вскрытие корпуса (бит 4 байта состояния блока)
            /// </summary>
            Firmware = 4,
            /// <summary>
            /// Контрольная зона
            /// </summary>
            ControlZone = 8,
            /// <summary>
            /// Неисправность при запуске (сбрасывается вместе с битами 24, 25)
            /// </summary>
            StartFail = 67108864
        }

        #region Работа с персоналом и состоянием блоков

        /// <summary>
        /// Определяет сотрудника, воспользовавшегося ключом (кодом) на устройстве
        /// </summary>
        /// <param name="IDDevice">Идентификатор устройства контроллера</param>
        /// <param name="code">Номер ключа (кода) пользователя</param>
        /// <returns>Идентификатор персоны или 0, если ключ неизвестен</returns>
        private int IdentifyInitiator(int IDDevice, int code)
        {
            using (DataTable dt = Connection.SelectTableQuery("SELECT qIdentificator.IdPersona FROM qKey LEFT JOIN qIdentificator ON qKey.IDIdentificator = qIdentificator.ID WHERE (qKey.Number = @Number) AND (qKey.IDDevice = @IDDevice);",
                new SqlParameter("@Number", code), new SqlParameter("@IDDevice", IDDevice)))
            {
                if (dt.Rows.Count != 0 && dt.Rows[0][0] != DBNull.Value)
                    return Convert.ToInt32(dt.Rows[0][0]);
            }

            return 0;
        }

        /// <summary>
        /// Определяет состояние блока по состояниям его линий (записанным AnalyzeZoneStatus):
        /// неисправность, если неисправна хотя бы одна зона или ЛК блока
        /// </summary>
        /// <param name="blockAddress">Адрес блока</param>
        /// <param name="IDDevice">ID устройства контроллера</param>
        private void DetermineDevicesStatus(byte blockAddress, int IDDevice)
        {
            using (DataTable dt = Connection.SelectTableQuery("SELECT Module.IDModule, (SELECT COUNT(*) FROM Line INNER JOIN Entity ON Line.IDLine = Entity.IDE WHERE Line.IDModule = Module.IDModule AND Entity.State IN (@StubFault, @SensorFault)) AS Faults FROM Module WHERE Module.Address = @Address AND Module.IDDevice = @IDDevice;",
                new SqlParameter("@StubFault", (int)EventEnum.EvStubFault), new SqlParameter("@SensorFault", (int)EventEnum.EvSensorFault),
                new SqlParameter("@Address", (int)blockAddress), new SqlParameter("@IDDevice", IDDevice)))
            {
                foreach (DataRow rw in dt.Rows)
                {
                    Ixtario.Classes.Device.Condition_Enum condition = (Convert.ToInt32(rw["Faults"]) > 0) ? Ixtario.Classes.Device.Condition_Enum.Fault : Ixtario.Classes.Device.Condition_Enum.Norm;
                    UpdateEntity(Convert.ToInt32(rw["IDModule"]), (int)condition, DateTime.Now);
                }
            }
        }

        #endregion
    }
}
