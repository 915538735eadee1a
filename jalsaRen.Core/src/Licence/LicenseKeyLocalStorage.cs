/*
 * Keeps the current user's licence response in an encrypted XML file, shared through a
 * MutuallyWatchedFile, and exposes it as a static UserLicenseKeyManager. Store serializes and
 * encrypts a successful response and writes it to the file. The type initializer decrypts and
 * deserializes the file's bytes through HandleLicenseKeyChanged, which is also subscribed to
 * FileChanged. That handler replaces the shared _manager and raises LicenseChanged. Manager and
 * Store refuse to work inside a timer or web service context.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.IO;

namespace jalsaRen.Core.Licence
{
	public class LicenseKeyLocalStorage
	{
		/// <summary>
		/// Subscribed before the first read, so a change reported after subscription goes through
		/// the same handler as the initial load.
		/// </summary>
		private static readonly MutuallyWatchedFile _licenseFile;
		/// <summary>
		/// Null until bytes parse successfully, and reset to null when the handler gets null or
		/// unparsable bytes.
		/// </summary>
		private static UserLicenseKeyManager _manager;
		/// <summary>
		/// Raised only after a successful parse, with the new manager as sender; clearing the
		/// manager to null raises nothing.
		/// </summary>
		public static event EventHandler LicenseChanged;
		public static UserLicenseKeyManager Manager
		{
			get
			{
				if (!IsTrulyLocal())
					throw new InvalidOperationException($"{nameof(LicenseKeyLocalStorage)} cannot be used outside Outlook client environment.");
				return _manager;
			}
		}

		static LicenseKeyLocalStorage()
		{
			_licenseFile = new MutuallyWatchedFile(ApplicationSettings.LicenseFolderPath, "license.jalsaren");
			_licenseFile.FileChanged += HandleLicenseKeyChanged;
			var fileBytes = _licenseFile.ReadFileExclusively();
			HandleLicenseKeyChanged(fileBytes);
		}


		/// <summary>
		/// Unlike Manager, turns a null manager into an exception, so callers get a loaded manager
		/// or an error.
		/// </summary>
		public static LicenseKeyManager RequireManager()
			=> Manager ?? throw new InvalidOperationException($"License key was not loaded yet. Call {nameof(Store)} method once at least.");

		/// <summary>
		/// Stores the <paramref name="licenseResponse"/> into the local storage.
		/// </summary>
		/// <param name="licenseResponse">The response gathered from the web service.</param>
		public static void Store(LicenseResponse licenseResponse)
		{
			if (licenseResponse == null)
				throw new ArgumentNullException(nameof(licenseResponse));
			// Only a successful response is persisted, so the file never holds an error
			// result.
			if (licenseResponse.ReturnCode != enReturnCode.rcSuccess)
				throw new ArgumentException($"Storing errored license response is not allowed. This one has '{licenseResponse.ReturnCode}' return code.", nameof(licenseResponse));
			if (!IsTrulyLocal())
				throw new InvalidOperationException($"{nameof(LicenseKeyLocalStorage)} cannot be used outside Outlook client environment.");

			var serializer = new XmlSerializer(typeof(LicenseResponse));
			using (MemoryStream ms = new MemoryStream())
			using (var cryptoStream = Security.CreateEncryptorStream(ms))
			{
				serializer.Serialize(cryptoStream, licenseResponse);
				// Writes the final block into ms; without it, ms.ToArray would miss the tail of
				// the encrypted data.
				cryptoStream.FlushFinalBlock();
				_licenseFile.WriteFileExclusively(ms.ToArray());
			}
		}

		private static void HandleLicenseKeyChanged(byte[] bytes)
		{
			// Null bytes are taken as no licence at all.
			if (bytes == null)
			{
				_manager = null;
				return;
			}

			LicenseResponse licenseResponse;
			try
			{
				var serializer = new XmlSerializer(typeof(LicenseResponse));
				using (MemoryStream origStream = new MemoryStream())
				using (var cryptoStream = Security.CreateDecryptorStream(origStream))
				{
					cryptoStream.Write(bytes, 0, bytes.Length);
					// Same final-block flush for decryption, then a rewind so Deserialize reads
					// the plaintext from its start.
					cryptoStream.FlushFinalBlock();
					origStream.Position = 0;

					licenseResponse = (LicenseResponse)serializer.Deserialize(origStream);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to parse licence file", ex);
				_manager = null;
				return;
			}

			_manager = new UserLicenseKeyManager(licenseResponse);
			LicenseChanged?.Invoke(_manager, EventArgs.Empty);
		}

		/// <summary>
		/// True unless Utility reports that the call runs inside a timer or a web service.
		/// </summary>
		private static bool IsTrulyLocal()
		{
			return
				!Utility.IsInsideTimer() &&
				!Utility.IsInsideWebService();
		}
	}
}
