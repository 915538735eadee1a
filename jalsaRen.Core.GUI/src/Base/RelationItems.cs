/*
 * Holds the relation-tab settings for a form and loads them from XML. RelationItem carries the
 * table, view, page and detail names, the relation type and filter, and flags for adding, removing
 * and showing related items. RelationItems wraps a version number and an array of RelationItem for
 * XmlSerializer. Its two loaders read that XML from an embedded assembly resource or from a file,
 * and reject a definition with no Items element.
 */
using System;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace jalsaRen.Core.GUI.Base
{
	public class RelationItem
	{

		/// <summary>
		/// All three relation permissions default to true, so an XML entry that omits them allows
		/// adding new relations, adding existing ones and removing them.
		/// </summary>
		private bool addNewRelation = true;
		private bool addExistRelation = true;
		private bool removeRelation = true;
		private string tableName;

		/// <summary>
		/// This default is assigned without going through the RelationType setter, so RelationTypes
		/// stays null until the setter runs.
		/// </summary>
		private string relationType="GENERAL";

		private string tableViewName;
		private string projectName;
		private string detailName;

		private bool canShowDetail=true;
		
		private bool differDirection;
		private string direction;
		private bool multipleRelationTypes;
		private string filter;

		private string[] relationTypes;

		private string pageCaptionResourceKey = "FOLDER_TAB_CAPTION";

		/// <summary>
		/// Resource name eg. txtFolderInfo_Themes
		/// </summary>
		public string PageCaptionResourceKey
		{
			get { return pageCaptionResourceKey;}
			set {pageCaptionResourceKey = value;}
		}

		private string _pageName;

		public string TableName
		{
			get{return tableName;}
			set{tableName=value;}
		}

		public string PageName
		{
			get{return _pageName;}
			set{_pageName=value;}
		}

		public string TableViewName
		{
			get{return tableViewName;}
			set{tableViewName=value;}
		}

		public string ProjectName
		{
			get{return projectName;}
			set{projectName=value;}
		}

		public string DetailName
		{
			get{return detailName;}
			set{detailName=value;}
		}

		/// <summary>
		/// new relation
		/// </summary>
		public bool AddNewRelation
		{
			get{return addNewRelation;}
			set{addNewRelation=value;}
		}

		/// <summary>
		/// exist relation
		/// </summary>
		public bool AddExistRelation
		{
			get{return addExistRelation;}
			set{addExistRelation=value;}
		}

		/// <summary>
		/// odstranenie relacie
		/// </summary>
		public bool RemoveRelation
		{
			get{return removeRelation;}
			set{removeRelation=value;}
		}

		/// <summary>
		/// hladanie/zobrazenie detailu (aj vytvorenie noveho)
		/// </summary>
		public bool CanShowDetail
		{
			get{return canShowDetail;}
			set{canShowDetail=value;}
		}

		/// <summary>
		/// tyu relacie (PRACUJE_PRE, LEADER,...)
		/// </summary>
		public string RelationType
		{
			get{return relationType;}
			set
			{
				// The setter stores the raw value, then keeps only its first space-separated
				// token, while RelationTypes keeps every token. For example, "GENERAL LEADER"
				// gives RelationType "GENERAL" and RelationTypes ["GENERAL", "LEADER"]. A null
				// value sets RelationType to null but leaves the previous RelationTypes array in
				// place.
				relationType=value;
				if (relationType != null)
				{
					int s = relationType.IndexOf(' ');
					if (s != -1)
					{
						relationType = relationType.Substring(0, s);
					}
					this.relationTypes = value.Split(' ');
				}
			}
		}

		public bool DifferDirection
		{
			get { return differDirection; }
			set { differDirection = value;}
		}

		public string Direction
		{
			get{return direction;}
			set{direction=value;}
		}

		/// <summary>
		/// If this is set to True we need to use other relation table than
		/// the one defined in UserRelations.xml 
		/// 
		/// Eg. If I define relation GENERAL and set this to true I need to get
		/// all relations from other tables except GENERAL
		/// </summary>
		public bool MultipleRelationTypes
		{
			get{return multipleRelationTypes;}
			set{multipleRelationTypes=value;}
		}

		public string Filter
		{
			get { return filter; }
			// Variables are replaced once, when the value is set (during deserialization, for
			// example), so the getter returns text that has already been replaced.
			set { filter = Core.SystemVariableReplacer.ReplaceVariable(value); }
		}

		/// <summary>
		/// This property is derived from RelationType and has no setter, so the serializer must
		/// skip it.
		/// </summary>
		[XmlIgnore]
		public string[] RelationTypes
		{
			get { return relationTypes; }
		}
	}

	/// <summary>
	/// wrapper pre XML serializer
	/// </summary>
	[Serializable]
	public class RelationItems
	{
		public int Version;
		public RelationItem[] Items;

		public RelationItems()
		{
		}

		public static RelationItems LoadRelationItemsFromAssembly(string resourceName, Assembly assembly)
		{

			Stream stream = assembly.GetManifestResourceStream(resourceName);

			if(stream == null)
			{
				// GetManifestResourceStream returns null for an unknown resource name; that case
				// is reported here with the name rather than failing later inside the reader.
				throw new NullReferenceException("Cannot find the view resource "+resourceName);
			}

			XmlTextReader textReader = new XmlTextReader(stream);
			System.Xml.Serialization.XmlSerializer formSerializer = new XmlSerializer(typeof (RelationItems));
			RelationItems relationItems = (RelationItems) formSerializer.Deserialize(textReader);
			
			// Items is null when the XML has no Items element, so callers of this loader can rely
			// on Items being non-null.
			if (relationItems.Items == null)
			{
				throw new InvalidOperationException("No relation is defined. The RelationItems definition must contain at least one RelationItem.");
			}

			return relationItems;
		}

		public static RelationItems LoadRelationItemsFromFile(string filePath)
		{
			using Stream stream = File.OpenRead(filePath);
			XmlTextReader textReader = new XmlTextReader(stream);
			// Setting this to null stops the reader from resolving external resources, such as a
			// DTD, that the file refers to.
			textReader.XmlResolver = null;
			System.Xml.Serialization.XmlSerializer formSerializer = new XmlSerializer(typeof (RelationItems));
			RelationItems relationItems = (RelationItems) formSerializer.Deserialize(textReader);
			
			if (relationItems.Items == null)
			{
				throw new InvalidOperationException("No relation is defined. The RelationItems definition must contain at least one RelationItem.");
			}

			return relationItems;
		}
	}
}	
