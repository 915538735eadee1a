namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Kind of link a value is treated as; None means no link handling.
	/// </summary>
	public enum LinkTypes
	{
        /// <summary>
        /// None
        /// </summary>
        None, 
        /// <summary>
        /// Http
        /// </summary>
        Http, 
        /// <summary>
        /// Ftp
        /// </summary>
        Ftp, 
        /// <summary>
        /// Email
        /// </summary>
        Email
	}
}
