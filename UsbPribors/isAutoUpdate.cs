namespace UsbPribors 
{
	/// <summary>
	/// Обновить что (состояние или журнал) или ничего 
	/// </summary>
	public enum isAutoUpdate
	{
		/// <summary>
		/// Tells the automatic refresh which data to load again.
		/// </summary>
		None = 0, State = 1, Journal = 2,
		/// <summary>
		/// Те же значения под именами из меню приборов: не обновлять или обновлять состояние.
		/// </summary>
		No = None, OFF = None, not = None, notStart = None, Yes = State
	}
}
