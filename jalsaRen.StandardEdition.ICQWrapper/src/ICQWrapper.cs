/*
 * Fetches the online-status image for an ICQ number over HTTP and returns it as an in-memory
 * stream.
 */
using System;
using System.IO;
using System.Net;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.StandardEdition.ICQWrapper
{
	public class ICQWrapper : IICQWrapper
	{
		public Stream GetStatusIcon(String icqNumber)
		{
			Stream retVal;
			WebRequest webReq = WebRequest.Create("http://status.icq.com/online.gif?icq=" + icqNumber + "&img=5");
			webReq.Timeout = 10000;
			WebResponse webResp = webReq.GetResponse();
			MemoryStream buffer = new MemoryStream();
			// Buffering in memory lets the returned stream stay readable after the response is
			// closed below.
			webResp.GetResponseStream().CopyTo(buffer);
			buffer.Position = 0;
			retVal = buffer;
			webResp.Close();
			return retVal;
		}
	}
}
