/*
 * Reads an XML change log of version entries in three ways: all versions from a string, the
 * versions between two version numbers as objects or as a rebuilt XML document, and whether the
 * embedded change log has describable changes in such a range. The range-based methods share one
 * walk over Version elements. Each element's Major, Minor, Build and optional Revision attributes
 * become a System.Version. Entries newer than the final version are skipped, and the walk stops at
 * the first entry at or below the initial version, so entries are expected newest first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace jalsaRen.Core.Helpers
{
	public sealed class ChangeLogHelper
	{
		#region Properties

		#endregion

		#region Methods

		public static Xml.ChangeLog.Version[] GetChangeLog(string changeLogXml)
		{
			if (string.IsNullOrEmpty(changeLogXml))
			{
				// Null or empty input yields an empty array; otherwise the result is whatever
				// Versions the deserialized document holds.
				return new Xml.ChangeLog.Version[0];
			}

			using (var reader = new StringReader(changeLogXml))
			{
				var xmlSerializer = new XmlSerializer(typeof(Xml.ChangeLog.ChangeLog));
				var changeLog = (Xml.ChangeLog.ChangeLog)xmlSerializer.Deserialize(reader);

				return changeLog?.Versions;
			}
		}

		public static Xml.ChangeLog.Version[] GetChangeLog(Stream changeLogXmlStream, string initialVersion, string finalVersion)
		{
			if (changeLogXmlStream == null)
			{
				throw new ArgumentNullException("changeLogXmlStream");
			}
			// An empty version string is also rejected with ArgumentNullException, as is an empty
			// final version below.
			if (string.IsNullOrEmpty(initialVersion))
			{
				throw new ArgumentNullException("initialVersion");
			}
			if (string.IsNullOrEmpty(finalVersion))
			{
				throw new ArgumentNullException("finalVersion");
			}

			var changeLogVersions = new List<Xml.ChangeLog.Version>();

			ReadChangeLog(changeLogXmlStream, initialVersion, finalVersion, reader => changeLogVersions.Add((Xml.ChangeLog.Version)new XmlSerializer(typeof(Xml.ChangeLog.Version)).Deserialize(reader)));

			return changeLogVersions.ToArray();
		}

		public static string GetChangeLogXml(Stream changeLogXmlStream, string initialVersion, string finalVersion)
		{
			if (changeLogXmlStream == null)
			{
				throw new ArgumentNullException("changeLogXmlStream");
			}
			if (string.IsNullOrEmpty(initialVersion))
			{
				throw new ArgumentNullException("initialVersion");
			}
			if (string.IsNullOrEmpty(finalVersion))
			{
				throw new ArgumentNullException("finalVersion");
			}

			var xmlBuilder = new StringBuilder();

			ReadChangeLog(changeLogXmlStream, initialVersion, finalVersion, reader =>
			{
				// The subtree reader starts before its first node, so Read moves it onto the
				// Version element before ReadOuterXml copies the whole element.
				if (reader.Read())
				{
					xmlBuilder.Append(reader.ReadOuterXml());
				}
			});

			if (xmlBuilder.Length == 0)
			{
				// Null, not an empty document, signals that no version fell inside the range.
				return null;
			}

			using (var stringWriter = new ChangeLogWriter())
			{
				var xmlSerializer = new XmlSerializer(typeof(Xml.ChangeLog.ChangeLog));

				var xmlSerializerNamespaces = new XmlSerializerNamespaces();
				xmlSerializerNamespaces.Add(string.Empty, "urn:jalsaren:document-schemas:changelog");

				// One empty Version is serialized as a placeholder, so the serializer writes the
				// ChangeLog root and its default namespace. The collected Version XML then
				// replaces the "<Version />" text.
				xmlSerializer.Serialize(stringWriter, new Xml.ChangeLog.ChangeLog { Versions = new[] { new Xml.ChangeLog.Version() } }, xmlSerializerNamespaces);

				return stringWriter.ToString().Replace("<Version />", xmlBuilder.ToString());
			}
		}


		public static bool IsChangeLogAvailable(string initialVersion, string finalVersion)
		{
			using (var stream = typeof(Xml.ChangeLog.ChangeLog).Assembly.GetManifestResourceStream("jalsaRen.Core.Xml.ChangeLog.ChangeLog.xml"))
			{
				var initialVersionObject = ConvertStringToVersion(initialVersion);
				var finalVersionObject = ConvertStringToVersion(finalVersion);

				using (var reader = XmlReader.Create(stream))
				{
					reader.MoveToContent();

					while (reader.ReadToDescendant("Version") || reader.ReadToFollowing("Version"))
					{
						var versionObject = ConvertStringToVersion(string.Concat(reader.GetAttribute("Major"), ".", reader.GetAttribute("Minor"), ".", reader.GetAttribute("Build"), ".", reader.GetAttribute("Revision") ?? "0"));
						if (versionObject > finalVersionObject)
						{
							continue;
						}
						if (versionObject <= initialVersionObject)
						{
							break;
						}

						var subReader = reader.ReadSubtree();
						// Only the newest version inside the range is inspected. The method
						// returns on it, true when any of its changes has a localized description.
						return ((Xml.ChangeLog.Version)new XmlSerializer(typeof(Xml.ChangeLog.Version)).Deserialize(subReader)).Changes.Any(x => x.GetLocalizedDescription() != null);
					}
				}
			}

			return false;
		}

		private static void ReadChangeLog(Stream changeLogXmlStream, string initialVersionString, string finalVersionString, Action<XmlReader> action)
		{
			var finalVersion = ConvertStringToVersion(finalVersionString);
			var initialVersion = ConvertStringToVersion(initialVersionString);

			using (var reader = XmlReader.Create(changeLogXmlStream))
			{
				reader.MoveToContent();

				while (reader.ReadToDescendant("Version") || reader.ReadToFollowing("Version"))
				{
					// A missing Revision attribute counts as 0; for example Major 2, Minor 1,
					// Build 5 becomes 2.1.5.0.
					var versionObject = ConvertStringToVersion(string.Concat(reader.GetAttribute("Major"), ".", reader.GetAttribute("Minor"), ".", reader.GetAttribute("Build"), ".", reader.GetAttribute("Revision") ?? "0"));
					if (versionObject > finalVersion)
					{
						continue;
					}
					// With initial 1.2.0 and final 1.4.0 over entries 1.5.0, 1.4.0, 1.3.0, 1.2.0,
					// the walk skips 1.5.0, passes 1.4.0 and 1.3.0 to the action, and ends at
					// 1.2.0. So the final version is included and the initial one excluded.
					if (versionObject <= initialVersion)
					{
						break;
					}

					// Disposing the subtree reader leaves the outer reader on the end of this
					// Version, so the next search starts after it.
					using (var subReader = reader.ReadSubtree())
					{
						action(subReader);
					}
				}
			}
		}

		private static Version ConvertStringToVersion(string version)
		{
			// Each dot-separated part goes through Convert.ToInt32, so a non-numeric part throws,
			// and fewer than three parts make the indexing below throw. A fourth part becomes the
			// revision; any further parts are ignored.
			var versionSplit = version.Split('.').Select(x => Convert.ToInt32(x)).ToArray();
			var major = versionSplit[0];
			var minor = versionSplit[1];
			var modification = versionSplit[2];
			var revision = versionSplit.Length == 4 ? versionSplit[3] : 0;
			return new Version(major, minor, modification, revision);
		}

		private class ChangeLogWriter : StringWriter
		{
			/// <summary>
			/// StringWriter reports UTF-16 by default; overriding Encoding makes the serializer
			/// declare UTF-8 in the XML header.
			/// </summary>
			public override Encoding Encoding => Encoding.UTF8;
		}

		#endregion
	}
}
