/*
 * Holds the key, name and display text of one report as listed for a module.
 */
using System;

namespace jalsaRen.Core.Data
{
	public class ReportItem
	{
		/// <summary>
		/// Name and fileAs must be non-empty; the GUID is not checked.
		/// </summary>
		public ReportItem(Guid reportGuid, string name, string fileAs)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			if (string.IsNullOrEmpty(fileAs))
			{
				throw new ArgumentNullException("fileAs");
			}
			ReportGuid = reportGuid;
			Name = name;
			FileAs = fileAs;
		}

		/// <summary>
		/// Internal key/guid of the report.
		/// </summary>
		public Guid ReportGuid { get; private set; }

		public string Name { get; private set; }
		public string FileAs { get; private set; }
	}
}
