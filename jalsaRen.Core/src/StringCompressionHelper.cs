/*
 * GZip-compresses a string's UTF-8 bytes into a byte array with SharpZipLib. It also decompresses
 * such bytes back into a readable stream, copying in both directions through a 4096-byte buffer.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.IO;
using System.Text;

namespace jalsaRen.Core
{
	public static class StringCompressionHelper
	{
		public static byte[] CompressString(string uncompressedString)
		{
			if (string.IsNullOrEmpty(uncompressedString))
			{
				throw new ArgumentNullException(uncompressedString);
			}

			byte[] uncompressedData = new byte[4096];
			using (MemoryStream uncompressedStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
			using (MemoryStream outputMemStream = new MemoryStream())
			{
				// The compression stream is closed before ToArray so that all compressed data has
				// been written into outputMemStream.
				using (GZipOutputStream compressionStream = new GZipOutputStream(outputMemStream))
				{
					StreamUtils.Copy(uncompressedStream, compressionStream, uncompressedData);
				}
				return outputMemStream.ToArray();
			}
		}

		public static Stream DecompressString(byte[] data)
		{
			MemoryStream dataStream = new MemoryStream();

			byte[] uncompressedData = new byte[4096];
			using (MemoryStream compressedStream = new MemoryStream(data))
			using (GZipInputStream decompressionStream = new GZipInputStream(compressedStream))
			{
				StreamUtils.Copy(decompressionStream, dataStream, uncompressedData);
			}

			// The caller receives the stream rewound to its start and must dispose it; decoding
			// its bytes as UTF-8 gives the original string.
			dataStream.Seek(0, SeekOrigin.Begin);
			return dataStream;
		}
	}
}
