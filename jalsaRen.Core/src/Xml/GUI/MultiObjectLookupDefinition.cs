using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.GUI
{

	/// <summary>
	/// Represents MultiObjectLookupDefinition.xml file metadata definition.
	/// </summary>
	[Serializable]
	public class MultiObjectLookupDefinition
	{
		/// <summary>
		/// Gets or sets the metadata info about the MultiObjectLookups.
		/// </summary>
		public MultiObjectLookupItemType[] MultiObjectLookupItemTypes;

		/// <summary>
		/// Loads the multi object item type from the assembly.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		/// <param name="assembly">The assembly.</param>
		/// <returns>Multi object lookup definition</returns>
		/// <exception cref="NullReferenceException">Cannot find the resource + resourceName + .</exception>
		public static MultiObjectLookupDefinition LoadMultiObjectLookupItemTypeAssembly(string resourceName, Assembly assembly)
		{
			// A missing resource throws, unlike RelationItems, which can fall back to an empty
			// definition.
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null)
				{
					throw new NullReferenceException("Cannot find the resource " + resourceName + ".");
				}

				XmlSerializer serializer = new XmlSerializer(typeof(MultiObjectLookupDefinition));
				MultiObjectLookupDefinition definition = (MultiObjectLookupDefinition)serializer.Deserialize(stream);
				// Both branches return the same value, so null from Deserialize passes through to
				// the caller.
				if (definition == null)
				{
					return null;
				}

				return definition;
			}
		}
	}

	/// <summary>
	/// Represents one object type item inside the MultiObjectLookupItemType item of the relevant definition file.
	/// </summary>
	[Serializable]
	public class MultiObjectLookupItemType
	{
		/// <summary>
		/// Gets or sets the name of the folder.
		/// </summary>
		[XmlElement]
		public string FolderName;

		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		[XmlElement]
		public string Column;
	}
}
