namespace jalsaRen.Core.Skype
{
	/// <summary>
	/// State of a Skype contact as the Skype box shows it; the last three are states of the lookup itself.
	/// </summary>
	public enum SkypeStatusEnum
	{
		Online,
		Offline,
		Away,
		DoNotDisturb,
		Invisible,
		NotAuthorized,
		Unknown,
		UserClientError,
		Error,
		EmptyValue
	}
}
