/*
 * Wraps a web-service failure as a StoreException that keeps its return code, built from either an
 * explicit message and code or a GeneralResponse.
 */
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.WSDataInterface
{
	public class jalsaRenWSException : StoreException
	{
		private enReturnCode _ReturnCode;
		public enReturnCode ReturnCode
		{
			get { return _ReturnCode; }
		}

		public jalsaRenWSException(string message, enReturnCode returnCode)
			: base(message)
		{
			_ReturnCode = returnCode;
		}

		/// <summary>
		/// The response's code goes both into the message text and into ReturnCode.
		/// </summary>
		public jalsaRenWSException(GeneralResponse response)
            : this("Web service returned an error (" + response.ReturnCode + "): " + response.Description, response.ReturnCode)
		{
		}
	}
}
