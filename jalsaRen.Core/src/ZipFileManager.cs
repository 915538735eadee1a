using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace jalsaRen.Core
{
	/// <summary>
	/// The class used to handle file compression.
	/// </summary>
	/// <example>
	/// Examples:
	/// <code type="cs" lang="C#" lang-name="CSharp">
	/// 
	/// // Create instance of ZipFileManager
	/// ZipFileManager zipper = new ZipFileManager();
	/// 
	/// // Create a list of files which will be compressed into one ZIP file
	/// string[] fileList = new string[] { "File1.txt", @"c:\importantFile2.doc" };
	/// 
	/// // Compress the files into the output file
	/// // NOTE: ZIP file doesn't have to exist, but the folder the file is in has to exist
	/// ZipFileManager.CompressFiles(fileList, @"c:\output.zip");
	/// 
	/// // Decompress the ZIP file containing the compressed files for later use
	/// // NOTE: Please, notice that the output folder is required there and has to exist
	/// zipper.DecompressFilesUsingZip(@"c:\output.zip", @"c:\data\");
	/// 
	/// // Compress one file into a GZIP file
	/// // NOTE: GZIP file doesn't have to exist, but the folder the file is in has to exist
	/// zipper.CompressFileUsingGZip(@"c:\fileToCompress.txt", @"c:\compressedFile.gz");
	/// 
	/// // Decompress a compressed source file
	/// // NOTE: The output file doesn't have to exist, but the folder the file is in has to exist
	/// zipper.DecompressFile(@"c:\input.gz", @"c:\decompressedFile.csv");
	/// 
	/// </code>
	/// </example>
	public class ZipFileManager
	{
		////// Methods
		/// <summary>
		/// Compresses the file using GZip.
		/// </summary>
		/// <param name="sourceFilePath">Source file path for compressing</param>
		/// <param name="outputFilePath">Ouput GZIP file path</param>
		/// <returns>if true, file is compressed</returns>
		/// <exception cref="System.IO.IOException">The specified output file outputFilePath already exists.
		/// or
		/// The source file " + sourceFilePath + @" does not exist.</exception>
		/// <exception cref="System.ArgumentException">The specified output file does not have the .gz extension. If you really want to create a GZip file, use the correct file extension.;outputFilePath</exception>
		public bool CompressFileUsingGZip(string sourceFilePath, string outputFilePath)
		{
			#region Parameters Control

			// The extension check runs before the file checks, so a wrong name fails fast even
			// when the source is missing. The comparison ignores case, so ".GZ" is accepted.
			if (Path.GetExtension(outputFilePath).ToLowerInvariant() != ".gz")
			{
				throw new ArgumentException(
					@"The specified output file does not have the .gz extension. If you really want to create a GZip file, use the correct file extension.",
					"outputFilePath");
			}

			if (!File.Exists(sourceFilePath))
			{
				throw new IOException(@"The source file '" + sourceFilePath + @"' does not exist.");
			}

			// The output is never overwritten. CompressUsingGZip opens it with OpenOrCreate, which
			// would leave old trailing bytes if the file were longer than the new data.
			if (File.Exists(outputFilePath))
			{
				throw new IOException(@"The specified output file '" + outputFilePath + @"' already exists.");
			}

			#endregion

			// Any failure inside compression propagates as an exception. The method never returns
			// false.
			CompressUsingGZip(sourceFilePath, outputFilePath);
			return true;
		}

		/// <summary>
		/// Creates a compressed file.
		/// NOTE: The method can work with files, but it will use the .zip compression.
		/// </summary>
		/// <param name="sourceFilePaths">List of files to be compressed</param>
		/// <param name="outputFilePath">Output ZIP file path - can be folder/file.zip</param>
		/// <returns>Success</returns>
		public static bool CompressFiles(string[] sourceFilePaths, string outputFilePath)
		{
			#region Parameters Control

			if (sourceFilePaths == null)
			{
				throw new ArgumentNullException(nameof(sourceFilePaths));
			}

			if (sourceFilePaths.Length == 0)
			{
				throw new ArgumentException(@"The list of files to be compressed is empty.", nameof(sourceFilePaths));
			}

			// An empty path is reported as ArgumentNullException, the same as a null one.
			if (string.IsNullOrEmpty(outputFilePath))
			{
				throw new ArgumentNullException(nameof(outputFilePath));
			}

			if (Path.GetExtension(outputFilePath).ToLowerInvariant() != ".zip")
			{
				throw new ArgumentException(
					@"The specified output file does not have the .zip extension. If you really want to create a ZIP file, use the correct file extension.",
					nameof(outputFilePath));
			}

			// All sources are validated before the output is created, so a missing file never
			// leaves a half-written archive behind.
			foreach (var oneSourcePath in sourceFilePaths)
			{
				if (string.IsNullOrEmpty(oneSourcePath) || !File.Exists(oneSourcePath))
				{
					throw new IOException(@"One of the specified source files ('" + oneSourcePath + @"') does not exist");
				}
			}

			#endregion

			// File.Create truncates an existing archive of the same name. Unlike the GZip path,
			// this method does not refuse to overwrite.
			using (var outputStream = File.Create(outputFilePath))
			{
				using (var zipStream = new ZipOutputStream(outputStream))
				{
					// Uncompressed data will be handled in 4KB chunks
					const int size = 4096;

					// Set compression level (for compressing)
					zipStream.SetLevel(5);

					// One buffer is reused for every file. Only the first sizeRead bytes of each
					// read are written, so stale bytes from an earlier file never leak into the
					// archive.
					var buffer = new byte[size];

					// Go thru all files
					foreach (var oneSourceFilePath in sourceFilePaths)
					{
						// Create new entry for every file
						var oneZipEntry = new ZipEntry(Path.GetFileName(oneSourceFilePath))
						{
							DateTime = DateTime.Now
						};

						// Add the entry into the ZIP stream
						zipStream.PutNextEntry(oneZipEntry);

						// Read all bytes of the file and copy them onto Stream
						using (var inputStream = File.OpenRead(oneSourceFilePath))
						{
							int sizeRead = 0;
							// The final read returns 0, and writing zero bytes is harmless, so the
							// loop can test after writing.
							do
							{
								// Read all data from the file to the inputStream buffer
								sizeRead = inputStream.Read(buffer, 0, buffer.Length);

								// Copy the inputStream buffer into the ZIP file
								zipStream.Write(buffer, 0, sizeRead);
							}
							while (sizeRead > 0);
						}
					}

					// Finish the ZIP file
					zipStream.Finish();

					// Close the stream
					zipStream.Close();
				}
			}

			return true;
		}

		/// <summary>
		/// Decompresses the file using GZIP decompressor.
		/// </summary>
		/// <param name="sourceFilePath">Source gz file path</param>
		/// <param name="outputFilePath">Output decompressed file path</param>
		/// <returns>if true, file is decompressed</returns>
		/// <exception cref="System.IO.IOException">The specified output file outputFilePath already exists.
		/// or
		/// The specified source file " + sourceFilePath + @" does not exist.</exception>
		/// <exception cref="System.ArgumentNullException">outputFilePath
		/// or
		/// sourceFilePath</exception>
		/// <exception cref="System.ArgumentException">The specified source file " + sourceFilePath + @" does not have .gz extension. This procedure uses GZip decompressing. Please, use the correct input file types.;sourceFilePath</exception>
		public bool DecompressFile(string sourceFilePath, string outputFilePath)
		{
			#region Parameters Control

			if (string.IsNullOrEmpty(sourceFilePath))
			{
				throw new ArgumentNullException(nameof(sourceFilePath));
			}

			if (string.IsNullOrEmpty(outputFilePath))
			{
				throw new ArgumentNullException(nameof(outputFilePath));
			}

			if (Path.GetExtension(sourceFilePath).ToLowerInvariant() != ".gz")
			{
				throw new ArgumentException(
					@"The specified source file '" + sourceFilePath +
					@"' does not have .gz extension. This procedure uses GZip decompressing. Please, use the correct input file types.",
					nameof(sourceFilePath));
			}

			if (!File.Exists(sourceFilePath))
			{
				throw new IOException(@"The specified source file '" + sourceFilePath + @"' does not exist.");
			}

			if (File.Exists(outputFilePath))
			{
				throw new IOException(@"The specified output file '" + outputFilePath + @"' already exists.");
			}

			#endregion

			DecompressUsingGZip(sourceFilePath, outputFilePath);
			return true;
		}

		/// <summary>
		/// Decompresses the files using ZIP decompressor.
		/// </summary>
		/// <param name="sourceFilePath">Source ZIP file path</param>
		/// <param name="outputFolderPath">Output directory for the decompressed files</param>
		/// <returns>if true, files are decompressed</returns>
		/// <exception cref="System.IO.IOException">The specified output directory " + outputFolderPath + @" does not exist.;outputFolderPath
		/// or
		/// The specified source file " + sourceFilePath + @" does not exist.</exception>
		/// <exception cref="System.ArgumentNullException">outputFolderPath
		/// or
		/// sourceFilePath</exception>
		/// <exception cref="System.ArgumentException">The specified source file " + sourceFilePath + @" does not have .zip extension. This procedure uses ZIP decompressing. Please, use the correct input file types.;sourceFilePath</exception>
		public bool DecompressFilesUsingZip(string sourceFilePath, string outputFolderPath)
		{
			#region Parameters Control

			if (string.IsNullOrEmpty(sourceFilePath))
			{
				throw new ArgumentNullException(nameof(sourceFilePath));
			}

			if (string.IsNullOrEmpty(outputFolderPath))
			{
				throw new ArgumentNullException(nameof(outputFolderPath));
			}

			if (Path.GetExtension(sourceFilePath).ToLowerInvariant() != ".zip")
			{
				throw new ArgumentException(
					@"The specified source file '" + sourceFilePath + @"' does not have .zip extension. This procedure uses ZIP decompressing. Please, use the correct input file types.",
					nameof(sourceFilePath));
			}

			if (!File.Exists(sourceFilePath))
			{
				throw new IOException(@"The specified source file '" + sourceFilePath + @"' does not exist.");
			}

			if (!Directory.Exists(outputFolderPath))
			{
				throw new IOException(@"The specified output directory '" + outputFolderPath + @"' does not exist.");
			}

			#endregion

			// Both sides of the containment check use full paths. "..\x" in an entry name is
			// resolved before comparing, so it cannot slip past as text.
			var fullOutputFolderPath = Path.GetFullPath(outputFolderPath);
			// The trailing separator stops a sibling folder such as "data2" from matching the
			// prefix "data".
			var outputFolderPrefix = fullOutputFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString())
				? fullOutputFolderPath
				: fullOutputFolderPath + Path.DirectorySeparatorChar;

			// Unzip the source file
			using (var inputStream = new ZipInputStream(File.OpenRead(sourceFilePath)))
			{
				ZipEntry oneZipEntry;
				while ((oneZipEntry = inputStream.GetNextEntry()) != null)
				{
					// Every entry has to be extracted inside the output folder
					var entryFullPath = Path.GetFullPath(Path.Combine(fullOutputFolderPath, oneZipEntry.Name));
					// An entry that resolves to the output folder itself, such as "./", is
					// allowed. It creates nothing because its file name is empty.
					if (!entryFullPath.StartsWith(outputFolderPrefix, StringComparison.OrdinalIgnoreCase) &&
						!string.Equals(entryFullPath, fullOutputFolderPath, StringComparison.OrdinalIgnoreCase))
					{
						throw new IOException(@"The entry '" + oneZipEntry.Name + @"' points outside of the output directory '" + outputFolderPath + @"'.");
					}

					var fileName = Path.GetFileName(oneZipEntry.Name);
					var dirName = Path.GetDirectoryName(oneZipEntry.Name);

					// Prepare the output folder
					string finalOutputFolder = outputFolderPath;

					// Entries for directories only, names ending in a separator, reach here with
					// an empty file name and just create the folder.
					if (dirName != string.Empty)
					{
						finalOutputFolder = Path.Combine(outputFolderPath, dirName);
						if (!Directory.Exists(finalOutputFolder))
						{
							Directory.CreateDirectory(finalOutputFolder);
						}
					}

					// Prepare the output file path
					if (fileName != string.Empty)
					{
						// File.Create overwrites existing files in the output folder without
						// warning.
						using (FileStream streamWriter = File.Create(Path.Combine(finalOutputFolder, fileName)))
						{
							WriteFile(inputStream, streamWriter);
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the number of files in zip.
		/// </summary>
		/// <param name="sourceFilePath">Source ZIP file path</param>
		/// <returns>Number of files in zip.</returns>
		public int GetNumberOfFilesInZip(string sourceFilePath)
		{
			// Directory entries are counted too, so a ZIP holding one folder with two files
			// returns 3.
			return InspectZipEntries(sourceFilePath, (System.Collections.Generic.IList<ZipEntry> entries) => entries.Count);
		}

		/// <summary>
		/// Inspects any informaition in the ZIP file and returns unknown type for future processing.
		/// </summary>
		/// <typeparam name="T">Generic type returned by the inspection method.</typeparam>
		/// <param name="sourceFilePath">Source zip file</param>
		/// <param name="inspectingfFunction">The inspection function</param>
		/// <returns>Result of the inspectingFunction</returns>
		/// <exception cref="System.IO.IOException">The specified source file " + sourceFilePath + @" does not exist.</exception>
		/// <exception cref="System.ArgumentNullException">inspectingfFunction
		/// or
		/// sourceFilePath</exception>
		/// <exception cref="System.ArgumentException">The specified source file " + sourceFilePath + @" does not have .zip extension. This procedure uses ZIP decompressing. Please, use the correct input file types.;sourceFilePath</exception>
		public T InspectZipEntries<T>(string sourceFilePath, Func<System.Collections.Generic.IList<ZipEntry>, T> inspectingfFunction)
		{
			#region Parameters Control

			if (string.IsNullOrEmpty(sourceFilePath))
			{
				throw new ArgumentNullException(nameof(sourceFilePath));
			}

			if (Path.GetExtension(sourceFilePath).ToLowerInvariant() != ".zip")
			{
				throw new ArgumentException(
					@"The specified source file '" + sourceFilePath + @"' does not have .zip extension. This procedure uses ZIP decompressing. Please, use the correct input file types.",
					nameof(sourceFilePath));
			}

			if (!File.Exists(sourceFilePath))
			{
				throw new IOException(@"The specified source file '" + sourceFilePath + @"' does not exist.");
			}

			if (inspectingfFunction == null)
			{
				throw new ArgumentNullException(nameof(inspectingfFunction));
			}

			#endregion

			var entries = new System.Collections.Generic.List<ZipEntry>();
			// The file is opened for reading only and shared with other readers.
			// Other writers are locked out while the entries are listed.
			using (var inputStream = new ZipInputStream(File.Open(sourceFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
			{
				ZipEntry oneZipEntry;
				while ((oneZipEntry = inputStream.GetNextEntry()) != null)
				{
					entries.Add(oneZipEntry);
				}
			}

			// The entries are collected before the stream is closed, so the function sees only the
			// entry headers and cannot read any entry data.
			return inspectingfFunction(entries);
		}

		/// <summary>
		/// Gets the decompressed stream for GZipped stream.
		/// </summary>
		/// <param name="inputStream">The input stream.</param>
		/// <param name="isStreamOwner">Whether the incoming stream gets disposed or the outgoing stream.</param>
		/// <returns>Decompressed stream</returns>
		/// <exception cref="System.ArgumentNullException">inputStream</exception>
		public Stream GetDecompressedStreamUsingGZip(Stream inputStream, bool isStreamOwner = true)
		{
			#region Parameters Control

			if (inputStream == null)
			{
				throw new ArgumentNullException(nameof(inputStream));
			}

			#endregion
			var returnStream = new GZipInputStream(inputStream);
			// When true, disposing the returned stream also closes inputStream, and the caller
			// must not dispose inputStream separately.
			returnStream.IsStreamOwner = isStreamOwner;
			return returnStream;
		}

		////// Helper Methods
		/// <summary>
		/// Writes the content of the zip entry into the file stream.
		/// </summary>
		/// <param name="zipInput">Input ZIP stream</param>
		/// <param name="streamWriter">Output steam writer</param>
		private void WriteFile(ZipInputStream zipInput, FileStream streamWriter)
		{
			// Reads return 0 at the end of the current entry, not the end of the archive, so only
			// one entry is copied per call.
			int size = 2048;
			byte[] data = new byte[2048];

			while (true)
			{
				size = zipInput.Read(data, 0, data.Length);

				if (size > 0)
				{
					streamWriter.Write(data, 0, size);
				}
				else
				{
					break;
				}
			}
		}

		private void DecompressUsingGZip(string source, string output)
		{
			using (var inputStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				using (var outputStream = File.Create(output))
				{
					// Passing true here lets the GZip stream close the file stream. The outer
					// using then disposes an already closed stream, which Stream allows.
					using (var gzipStream = GetDecompressedStreamUsingGZip(inputStream, true))
					{
						gzipStream.CopyTo(outputStream);
					}
				}
			}
		}

		private static void CompressUsingGZip(string source, string output)
		{
			const int size = 4096;
			// 4KB
			byte[] buffer = new byte[size];
			using (var inStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				using (var outStream = new FileStream(output, FileMode.OpenOrCreate, FileAccess.Write))
				{
					using (var gzoStream = new GZipOutputStream(outStream))
					{
						// Disposing the GZip stream writes the GZip trailer. The output is
						// incomplete until this using block ends.
						StreamUtils.Copy(inStream, gzoStream, buffer);
					}
				}
			}
		}
	}
}
