using System;
using System.IO;
using System.Net;

namespace jalsaRen.Core
{
	public class FileDownloader
	{
		public string Url
		{
			get;
		}

		private readonly bool suppressError404;

		public FileDownloader(string url, bool suppressError404 = false)
		{
			this.Url = url;
			this.suppressError404 = suppressError404;
		}

		/// <summary>
		/// Downloads the file. A missing file (404) gives null when the downloader was made to
		/// suppress that error; any other failure is thrown.
		/// </summary>
		public byte[] DownloadData()
		{
			try
			{
				using (var client = new WebClient())
				{
					return client.DownloadData(Url);
				}
			}
			catch (WebException ex) when (suppressError404 && (ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
			{
				return null;
			}
		}

		/// <summary>
		/// Downloads the file into filePath; false when it could not be had (the failure is logged).
		/// </summary>
		public bool Download(string filePath)
		{
			try
			{
				using (var client = new WebClient())
				{
					client.DownloadFile(Url, filePath);
				}
				return true;
			}
			catch (Exception ex)
			{
				Logger.LogError("Download of '" + Url + "' failed", ex);
				return false;
			}
		}

		/// <summary>
		/// Any failure, including 404 and network errors, is logged and returns false; any status
		/// other than 200 also gives false.
		/// </summary>
		public bool RemoteFileExists()
		{
			HttpWebRequest request = null;
			HttpWebResponse response = null;

			try
			{
				//Using HEAD method for faster handling
				request = WebRequest.Create(Url) as HttpWebRequest;
				request.Method = "HEAD";
				request.KeepAlive = false;

				using (response = request.GetResponse() as HttpWebResponse)
				{
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (Exception ex)
			{
				Logger.LogWarning($"Unable to check whether remote file exists '{Url}'", ex);
				return false;
			}
			finally
			{
				if (response != null)
				{
					response.Close();
					((IDisposable)response).Dispose();
				}

				// Aborting the request releases the connection, since keep-alive is off.
				if (request != null)
				{
					request.Abort();
				}
			}
		}
	}
}
