/*
 * Computes MD5 over the first 3 MB of a file and returns it as uppercase hex without dashes. The
 * file is either downloaded with an HTTP range request or read from disk, so a local copy and a
 * remote copy can be compared.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.IO;

namespace jalsaRen.LicenceServer.Licence.VersionFiles
{
	public static class FilesVerification
	{
		public const int FileBeginningBytesCount = 1024 * 1024 * 3; //3 MB
		/// <summary>
		/// 30 * 60 * 1000 gives 1,800,000 ms, or 30 minutes, used both for the request and for
		/// stream reads.
		/// </summary>
		public const int HttpTimeout = 30 * 60 * 1000;

		public static string GetMd5OfRemoteFileBeginning(string url)
		{
			// 1. Create HTTP request on the desired URL
			HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
			req.Timeout = HttpTimeout;
			req.ReadWriteTimeout = HttpTimeout;

			// 2. Limit data
			req.AddRange(0, FileBeginningBytesCount - 1);

			// 3. Create hasher
			using (MD5 md = MD5.Create())
			{
				// 4. Get response and read the stream to calculate hash
				using (WebResponse resp = req.GetResponse())
				{
					// BitConverter produces pairs such as "AB-CD"; removing the dashes leaves 32
					// hex characters for the 16-byte hash.
					return BitConverter.ToString(md.ComputeHash(resp.GetResponseStream())).Replace("-", string.Empty);
				}
			}
		}

		public static string GetFileBeginningMd5(string filePath)
		{
			if (string.IsNullOrEmpty(filePath)) {
				throw new ArgumentNullException(filePath);
			}
			using (MD5 md5 = MD5.Create()) {
				using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
					byte[] data = new byte[FileBeginningBytesCount];
					int bytesRead = fs.Read(data, 0, FileBeginningBytesCount);
					byte[] hash = md5.ComputeHash(data, 0, bytesRead);

					return BitConverter.ToString(hash, 0, hash.Length).Replace("-", string.Empty);
				}
			}
		}
	}
}
