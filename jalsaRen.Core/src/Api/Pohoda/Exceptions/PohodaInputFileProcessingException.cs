using System;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	/// <summary>
	/// If error occured during the ResponsePack file handling, output file will not be created at all!
	/// </summary>
	public class PohodaInputFileProcessingException : UserFriendlyMessageExceptionBase
	{
		private readonly ResponsePack responsePack;

		/// <summary>
		/// The base message reads responsePack.Note before the null check runs, so a null pack
		/// throws NullReferenceException rather than ArgumentNullException.
		/// </summary>
		public PohodaInputFileProcessingException(ResponsePack responsePack)
			: base("Error occured on Pohoda input file processing, no output given. Pohoda error description: " + responsePack.Note)
		{
			if (responsePack == null)
			{
				throw new ArgumentNullException("responsePack");
			}
			
			this.responsePack = responsePack;
		}

		public override string UserFriendlyMessage
		{
			// The package's own note is appended after the localized prefix without being
			// translated.
			get { return StaticCachedResourceStringManager.GetSharedResourceString("PohodaInputFileProcessingFailed") + " " + responsePack.Note; }
		}
	}
}
