/*
 * Exception that carries the service's ReturnCodeEnum alongside the message and an optional inner
 * exception.
 */
using System;
using jalsaRen.LicenceServer.Licence.jalsaRenLicenceService;

namespace jalsaRen.LicenceServer.Licence.Exceptions
{
	public class LicenceServerException : Exception
	{
		public ReturnCodeEnum ReturnCode { get; private set; }


		public LicenceServerException(ReturnCodeEnum returnCode, string message)
			: base(message)
		{
			this.ReturnCode = returnCode;
		}

		public LicenceServerException(ReturnCodeEnum returnCode, string message, Exception ex)
			: base(message, ex)
		{
			this.ReturnCode = returnCode;
		}

		public override string ToString()
		{
			// Puts a "Return code: X" line, ended by CRLF, in front of the base text.
			return string.Format("Return code: {0}\r\n{1}", this.ReturnCode, base.ToString());
		}
	}
}
