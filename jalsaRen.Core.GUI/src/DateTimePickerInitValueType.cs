namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Value a date picker starts with; None leaves it unset, CurrentTime includes the time of day.
	/// </summary>
	public enum DateTimePickerInitValueType
	{
        /// <summary>
        /// None
        /// </summary>
        None, 
        /// <summary>
        /// CurrentDate
        /// </summary>
        CurrentDate, 
        /// <summary>
        /// Current Date + Time
        /// </summary>
        CurrentTime,
        /// <summary>
        /// Next Day
        /// </summary>
        NextDay, 
        /// <summary>
        /// PriorDay
        /// </summary>
        PriorDay,
        /// <summary>
        /// Time of the current working day (no editor sets a value for it: the date stays empty)
        /// </summary>
        CurrentWorkingDayTime,
        /// <summary>
        /// Current Date + Time, one hour later
        /// </summary>
        OneHourLater
	}
}
