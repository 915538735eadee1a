/*
 * Command-line options bound by the CommandLine library, one property per named option; the
 * nullable Guid values stay null when omitted.
 */
using System;
using CommandLine;


namespace AdministrationApp
{
	public class Arguments
	{
		#region Public properties

		[Option("showPage")]
		public string InitialPage { get; set; }

		[Option("userName")]
		public string UserName { get; set; }

		[Option("userGuid")]
		public Guid? UserGuid { get; set; }

		[Option("webService")]
		public string WebService { get; set; }

		[Option("sessionId")]
		public Guid? SessionId { get; set; }

		#endregion
	}
}
