/*
 * Identifies an item by its GUID together with its folder name; two instances are equal only when
 * both match, and the hash combines both.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
[Serializable]
	public class ItemIdentificator : IItemIdentificator
	{
		#region Public Properties

		[XmlIgnore]
		public Guid ItemGuid { get; protected set; }

		[XmlIgnore]
		public string FolderName { get; protected set; }

		#endregion Public Properties

		#region Constructors and Destructors

		protected ItemIdentificator() 
		{
		}

		public ItemIdentificator(Guid itemGuid, string folderName)
		{
			// A null or empty folder name is rejected, so this constructor always sets a non-empty
			// FolderName.
			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentNullException("folderName");

			this.ItemGuid = itemGuid;
			this.FolderName = folderName;
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		public override bool Equals(object obj)
		{
			// Anything that is not an ItemIdentificator, null included, goes to object.Equals,
			// which compares references and so returns false.
			if (!(obj is ItemIdentificator))
				return base.Equals(obj);

			ItemIdentificator versionedObj = (ItemIdentificator)obj;

			if (this.ItemGuid != versionedObj.ItemGuid)
				return false;

			if (this.FolderName != versionedObj.FolderName)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return this.ItemGuid.GetHashCode() ^ this.FolderName.GetHashCode();
		}

		#endregion Public Methods and Operators
	}
}
