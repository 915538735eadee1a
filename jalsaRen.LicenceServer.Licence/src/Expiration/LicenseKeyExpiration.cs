/*
 * Holds an expiry date and a reason. XmlSerializer ignores ExpiresOn itself and writes the date as
 * a date-only "ExpiresOn" element through ExpiresOnForXml.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
namespace jalsaRen.LicenceServer.Licence.Expiration
{
	[Serializable]
	public class LicenseKeyExpiration
	{
		[XmlElement]
		public ExpirationReason Reason { get; set; }

		[XmlIgnore]
		public DateTime ExpiresOn { get; set; }

		[XmlElement("ExpiresOn")]
		public string ExpiresOnForXml
		{
			get { return this.ExpiresOn.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
			set {
				var result = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
				// Read-back always gives midnight with Local kind, so any time of day is lost in a
				// round trip. Input that is not in yyyy-MM-dd form makes ParseExact throw
				// FormatException.
				this.ExpiresOn = new DateTime(result.Year, result.Month, result.Day, 0, 0, 0, DateTimeKind.Local);
			}
		}

		protected LicenseKeyExpiration()
		{
		}

		public LicenseKeyExpiration(DateTime expiresOn, ExpirationReason reason)
		{
			this.ExpiresOn = expiresOn;
			this.Reason = reason;
		}

		public override string ToString() => $"Expiration({this.ExpiresOnForXml}, {this.Reason})";
	}
}
