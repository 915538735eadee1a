namespace jalsaRen.Core.GUI.Enums
{
	/// <summary>
	/// Initial value type that is set when the date set to DBNull.
	/// </summary>
	public enum DateTimePickerInitValueType
	{
		/// <summary>
		/// Initial value is not set.
		/// </summary>
		None,
		/// <summary>
		/// Initial value is current date.
		/// </summary>
		CurrentDate,
		/// <summary>
		/// Initial value is current time.
		/// </summary>
		CurrentTime,
		/// <summary>
		/// Initial value is set to next day.
		/// </summary>
		NextDay,
		/// <summary>
		/// Initial value is set to prior day.
		/// </summary>
		PriorDay
	}
}
