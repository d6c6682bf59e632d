namespace Ixtario.Monitoring
{
    /// <summary>
    /// Особые значения Object.Status. Обычно Status - код состояния (Condition) объекта сервера;
    /// REMOVED не совпадает ни с одним кодом и означает, что объект удален на сервере.
    /// </summary>
    public enum ObjectStatus
    {
        REMOVED = -1
    }
}
