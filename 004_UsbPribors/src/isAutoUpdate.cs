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
		None = 0, State = 1, Journal = 2
	}
}
