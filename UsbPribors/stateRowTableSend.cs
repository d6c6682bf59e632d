/*
 * Declares row send states 0 to 6, file deletion modes, the results returned by StartSaveFile, and
 * three positions.
 */
namespace UsbPribors
{
	/// <summary>
	/// состояние строчки в коммуникаторе
	/// </summary>
	public enum stateRowTableSend
	{
		AddNew = 0, Send = 1, NotDelivered = 2, Delivered = 3, LimitExceeded = 4, R_Komm_IDS = 5, Complited = 6
	}
	public enum enDeleteFile
	{
		DeleteAllFile = 0, DeleteOneFile = 1, NotDeleteFile = 2
	};
	public enum enErrorFile
	{
		/// <summary>
		/// noFileSource and noFileDestination share 0, so they compare as equal.
		/// </summary>
		noFileSource = 0, noFileDestination = 0, totalCatch = 1, noError = 2, notDeleteFiles = 3, notCopy = 4
	}

	public enum tp
	{
		left, center, right
	}
}
