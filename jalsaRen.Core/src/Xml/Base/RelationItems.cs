using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.Xml.Base
{
	/// <summary>
	/// Represents RelationItems.xml file metadata definition.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = "urn:jalsaren:document-schemas:relationitems")]
	public class RelationItems
	{
		/// <summary>
		/// A plain Dictionary is not thread-safe. All reads and writes are made under the lock.
		/// </summary>
		private static readonly Dictionary<string, RelationItems> _definitionCache = new Dictionary<string, RelationItems>(15);

		/// <summary>
		/// Gets or sets the list of relation items embedded within the definition file.
		/// </summary>
		[XmlArray("Items")]
		public RelationItem[] Items;

		/// <summary>
		/// Loads the relation items from the assembly.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		/// <param name="assembly">The assembly.</param>
		/// <returns>Relation items</returns>
		public static RelationItems LoadRelationItemsFromAssembly(string resourceName, Assembly assembly)
		{
			// The arguments are swapped to reach the private overload, with the missing-resource
			// flag left false, so a missing resource throws.
			return LoadRelationItemsFromAssembly(assembly, resourceName);
		}

		/// <summary>
		/// Loads the relation items from the assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns>Relation items</returns>
		public static RelationItems LoadRelationItemsFromAssembly(Assembly assembly)
		{
			var resourceName = assembly.GetName().Name + ".RelationItems.xml";
			// The resource name is built from the assembly name, for example
			// "MyModule.RelationItems.xml". If it is missing, an empty definition is returned, and
			// its Items is null.
			return LoadRelationItemsFromAssembly(assembly, resourceName, true);
		}

		private static RelationItems LoadRelationItemsFromAssembly(Assembly assembly, string resourceName, bool getEmptyDefinitionWhenResourceNotExists = false)
		{
			// The lookup takes the loading lock too, as the Dictionary is unsafe to read during an
			// Add, and two threads never Add the same key.
			lock (_definitionCache)
			{
				if (_definitionCache.TryGetValue(resourceName, out RelationItems definition))
					return definition;

				using (Stream stream = assembly.GetManifestResourceStream(resourceName))
				{
					if (stream == null)
					{
						if (getEmptyDefinitionWhenResourceNotExists)
							definition = new RelationItems();
						else
							throw new NullReferenceException("Cannot find the view resource " + resourceName);
					}
					else
					{
						using (XmlTextReader reader = new XmlTextReader(stream))
						{
							var serializer = new XmlSerializer(typeof(RelationItems));
							definition = (RelationItems)serializer.Deserialize(reader);
						}
					}
				}

				// The cache key is only the resource name, not the assembly. Two assemblies with
				// the same resource name share the first definition loaded.
				_definitionCache.Add(resourceName, definition);
				return definition;
			}
		}

	}

	[Serializable]
	[XmlType("RelationItem")]
	public class RelationItem
	{

		[XmlElement]
		public string TableName { get; set; }

		/// <summary>
		/// These defaults hold when the element is absent, because XmlSerializer only overwrites
		/// members present in the XML.
		/// </summary>
		public string PageCaptionResourceKey { get; set; } = "FOLDER_TAB_CAPTION";

		[XmlElement]
		public string PageName { get; set; }

		[XmlElement]
		public string TableViewName { get; set; }

		[XmlElement]
		public string ProjectName { get; set; }

		[XmlElement]
		public string DetailName { get; set; }

		[XmlElement]
		public string RestrictingFunctionalityName { get; set; }

		public bool CheckModulePermissionsByTableName { get; set; } = true;

		[XmlElement]
		public bool AddNewRelation { get; set; } = true;

		[XmlElement]
		public bool AddExistRelation { get; set; } = true;

		/// <summary>
		/// RemoveRelation is read-only, so the serializer maps this public field instead.
		/// </summary>
		[XmlElement(ElementName = "RemoveRelation")]
		public bool RemoveRelationInternal = true;

		[XmlIgnore]
		public bool RemoveRelation => RemoveRelationInternal;

		[XmlElement]
		public bool CanShowDetail { get; set; } = true;

		[XmlElement]
		public string Filter { get; set; }

		[XmlElement]
		public string RelationGridFilter { get; set; }

		public string AddNewRelationRelationType { get; set; } = "GENERAL";

		public string AddExistRelationRelationType { get; set; } = "GENERAL";

		public Functionality? GetRestrictingFunctionality()
		{
			if (string.IsNullOrEmpty(RestrictingFunctionalityName))
			{
				return null;
			}

			// Enum.TryParse is case-sensitive here and also accepts numeric strings, so "5" parses
			// even when 5 is not a defined member.
			if (!Enum.TryParse(RestrictingFunctionalityName, out Functionality functionality))
			{
				throw new InvalidOperationException($"{RestrictingFunctionalityName} is unrecognized functionality name");
			}

			return functionality;
		}
	}
}
