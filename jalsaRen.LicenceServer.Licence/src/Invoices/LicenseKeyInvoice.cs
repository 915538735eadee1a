/*
 * One unpaid invoice (name, URL, severity, due date) with hand-written XML serialization.
 * XmlSchemaProvider makes the serializer call GetMySchema for the type's schema. ReadXml and
 * WriteXml handle the child elements Name, Url, Severity and DueDate in the licence-key namespace.
 * Dates travel as yyyy-MM-dd, so time of day never survives a round trip.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using jalsaRen.LicenceServer.Licence.Security;
using System.Globalization;

namespace jalsaRen.LicenceServer.Licence.Invoices
{
	[Serializable]
	[XmlSchemaProvider("GetMySchema")]
	public class LicenseKeyInvoice : IXmlSerializable
	{
		/// <summary>
		/// Same string as LicenceNamespaces.LICENCE_KEY_NAMESPACE; the qualified name returned by
		/// GetMySchema uses it, so it has to match the loaded schema.
		/// </summary>
		const string NS = "http://crm-vendor.example/jalsaRen/LicenceServer/Core/LicenceKey/";

		public string Name { get; set; }

		public string Url { get; set; }

		public LicenseKeyInvoiceSeverity Severity { get; set; }

		public DateTime DueDate { get; set; }

		public LicenseKeyInvoice()
		{
		}

		public LicenseKeyInvoice(string name, string url, LicenseKeyInvoiceSeverity severity, DateTime dueDate)
		{
			// Name and Url must be non-empty here; the parameterless constructor leaves both null,
			// and WriteXml then omits them.
			if (string.IsNullOrEmpty(name)) {
				throw new ArgumentException("'name' cannot be null or empty.", "name");
			}

			if (string.IsNullOrEmpty(url)) {
				throw new ArgumentException("'url' cannot be null or empty.", "url");
			}

			this.Name = name;
			this.Url = url;
			this.Severity = severity;
			this.DueDate = dueDate;
		}

		public static XmlQualifiedName GetMySchema(XmlSchemaSet xs)
		{
			var schema = XmlSchema.Read(ResourceManager.LoadLicenseKeyV2SchemaStream(), null);
			xs.XmlResolver = new XmlUrlResolver();
			xs.Add(schema);
			return new XmlQualifiedName("LicenseKeyInvoice", NS);
		}

		public XmlSchema GetSchema() => null;

		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();

			// Steps from the wrapper start tag onto its first child. ReadElementContentAsString
			// moves past each element, which advances the loop, and the loop ends at the first
			// non-element node, such as the closing tag.
			if (reader.Read()) {
				while (reader.NodeType == XmlNodeType.Element) {
					var name = reader.LocalName;
					var value = reader.ReadElementContentAsString();
					// Empty elements and unknown names are skipped and leave the current values
					// unchanged.
					if (!string.IsNullOrEmpty(value)) {
						switch (name) {
							case "Name":
								this.Name = value;
								break;

							case "Url":
								this.Url = value;
								break;

							case "Severity":
								LicenseKeyInvoiceSeverity severity;
								// TryParse accepts member names or numbers, so "Support" and "400"
								// both give Support; anything else keeps the previous value.
								if (Enum.TryParse(value, out severity)) {
									this.Severity = severity;
								}
								break;

							case "DueDate":
								var result = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
								this.DueDate = new DateTime(result.Year, result.Month, result.Day, 0, 0, 0, DateTimeKind.Local);
								break;
						}
					}
				}

				reader.ReadEndElement();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(this.Name)) {
				writer.WriteStartElement("Name", NS);
				writer.WriteString(this.Name);
				writer.WriteEndElement();
			}

			if (!string.IsNullOrEmpty(this.Url)) {
				writer.WriteStartElement("Url", NS);
				writer.WriteString(this.Url);
				writer.WriteEndElement();
			}

			// Severity and DueDate are always written, even when unset, and the severity goes out
			// as its member name, which ReadXml parses back.
			writer.WriteStartElement("Severity", NS);
			writer.WriteString(this.Severity.ToString());
			writer.WriteEndElement();

			writer.WriteStartElement("DueDate", NS);
			writer.WriteString(this.DueDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}
	}
}
