/*
 * Defines the XML model of trigger definitions, each naming when it fires, its enable and disable
 * settings and one stored procedure, class or executable action, and loads them into the shared
 * TriggersConfiguration.Instance. Init clears that list and then deserializes one stream or every
 * .xml file in a directory, appending each file's triggers in turn. Each document is first brought
 * into the expected XML namespace and then passed to XmlSerializer. Any read failure is rethrown
 * wrapped in lannoVelException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Triggers.Interfaces;

namespace jalsaRen.Core.Triggers.Configuration
{
	[Serializable]
	public class Action
	{
		[XmlAttribute(AttributeName = "Type")]
		public ActionType ActionType { get; set; }

		[XmlArray(ElementName = "StoredProcedures")]
		public List<StoredProcedure> StoredProcedures { get; set; }

		[XmlElement(ElementName = "Class")]
		public ClassAction ClassAction { get; set; }

		[XmlElement(ElementName = "Executable")]
		public ExecutableAction ExecutableAction { get; set; }

		[XmlElement(ElementName = "Criterias")]
		public ActionCriteria Criteria { get; set; }

		/// <summary>
		/// Built lazily on first indexer use from Criteria and then kept, so criteria changed
		/// afterwards are not seen.
		/// </summary>
		[XmlIgnore]
		IDictionary<string, ActionCriterion> criteriasDictionary;

		[XmlIgnore]
		public ActionCriterion this[string name]
		{
			get
			{
				if (criteriasDictionary == null)
				{
					// With no criteria nothing is cached and null is returned, so this check
					// repeats on each call.
					if (Criteria.IsEmpty())
						return null;

					criteriasDictionary = new Dictionary<string, ActionCriterion>();
					foreach (ActionCriterion criterion in Criteria)
					{
						// Add throws if two criteria share a name, so names must be unique within
						// an action; lookups are case-sensitive.
						criteriasDictionary.Add(criterion.Name, criterion);
					}
				}

				if (!criteriasDictionary.ContainsKey(name))
					return null;

				return criteriasDictionary[name];
			}
		}

		string GetClassActionDescription()
		{
			return ClassAction?.ClassName;
		}

		string GetStoredProcedureActionDescription(List<StoredProcedure> procedures)
		{
			// Only a single procedure yields its name; zero or several give null, so ToString
			// falls back.
			return procedures.Count == 1 ? procedures[0].Name : null;
		}

		public override string ToString()
		{
			string actionDescription = null;
			switch (ActionType)
			{
				case ActionType.StoredProcedure:
					actionDescription = GetStoredProcedureActionDescription(StoredProcedures);
					break;
				case ActionType.Class:
					actionDescription = GetClassActionDescription();
					break;
				case ActionType.Executable:
					actionDescription = ExecutableAction?.Target;
					break;
			}

			// Unmatched types or missing details fall back to the type name from object.ToString.
			return actionDescription ?? base.ToString();
		}
	}

	[Serializable]
	public class ActionCriterion
	{
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "Value")]
		public string Value { get; set; }

		[XmlAttribute(AttributeName = "Operator")]
		public Operator Operator { get; set; }
	}

	[Serializable]
	public class ClassAction
	{
		[XmlAttribute(AttributeName = "Name")]
		public string ClassName { get; set; }

		[XmlAttribute(AttributeName = "Assembly")]
		public string AssemblyName { get; set; }

		[XmlArray(ElementName = "Parameters")]
		public List<ClassActionParameter> Parameters { get; set; }
	}

	[Serializable]
	public class ClassActionParameter
	{
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "Value")]
		public string Value { get; set; }
	}

	[Serializable]
	public class StoredProcedure
	{
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }

		[XmlAttribute(AttributeName = "CommandTimeout")]
		public string CommandTimeoutString { get; set; }

		[XmlIgnore]
		public int? CommandTimeout
		{
			get {
				// The attribute is kept as text: absent or empty means null, "30" reads as 30, and
				// non-numeric text throws FormatException on read.
				return string.IsNullOrEmpty(CommandTimeoutString) ? (int?)null : int.Parse(CommandTimeoutString);
			}
			set {
				// Setting null clears the text, so the attribute is left out when serialized.
				CommandTimeoutString = value.HasValue ? value.Value.ToString() : null;
			}
		}

		[XmlArray(ElementName = "Parameters")]
		[XmlArrayItem("StoredProcedureParameter", typeof(StoredProcedureParameter))]
		public List<StoredProcedureParameter> Parameters { get; set; }
	}

	[Serializable]
	public class TriggerDefinition : ITriggerDependency
	{
		[XmlAttribute]
		public TriggerWhen When { get; set; }

		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public bool Active { get; set; }

		[XmlAttribute]
		public string EnableByFunctionality { get; set; }

		[XmlAttribute]
		public string EnableByGlobalSettingName { get; set; }

		[XmlAttribute]
		public string DisableByGlobalSettingName { get; set; }

		[XmlAttribute]
		public bool IsCrucial { get; set; }

		[XmlAttribute]
		public string Queue { get; set; }

		[XmlElement]
		public string DependsOnTrigger { get; set; }

		[XmlElement]
		public string Folder { get; set; }

		[XmlElement]
		public Action Action { get; set; }

		[XmlIgnore]
		public const string ALL_FOLDERS = "All";

		public override string ToString()
		{
			if (!string.IsNullOrEmpty(Name))
				return Name;

			if (Action != null)
				return Action.ToString();

			return base.ToString();
		}
	}

	[Serializable]
	[XmlRoot(Namespace = "urn:jalsaren:document-schemas:triggers-configuration")]
	public class TriggersConfiguration
	{
		[XmlArray(ElementName = "Triggers")]
		public List<TriggerDefinition> Triggers { get; set; } = new List<TriggerDefinition>();

		[XmlIgnore]
		public static TriggersConfiguration Instance { get; } = new TriggersConfiguration();

		/// <summary>
		/// Same namespace as the XmlRoot on this class; documents without it are given it before
		/// deserializing.
		/// </summary>
		const string NAMESPACE = @"urn:jalsaren:document-schemas:triggers-configuration";

		static void AddTriggerDefinitionsToCollection(Stream stream)
        {
			XmlDocument document = new XmlDocument();
			// With no resolver, external DTDs or entities referenced by the file are not fetched.
			document.XmlResolver = null;

			document.Load(stream);

			// Only a root whose xmlns attribute differs is rewritten; the text is then reparsed
			// through a StringReader, so XmlSerializer reads the declared namespace.
			if (!NAMESPACE.Equals(document.DocumentElement.GetAttribute("xmlns")))
				document.DocumentElement.SetAttribute("xmlns", NAMESPACE);

			using (StringReader stringReader = new StringReader(document.InnerXml))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(TriggersConfiguration));

				TriggersConfiguration tc = serializer.Deserialize(stringReader) as TriggersConfiguration;
				// Appends rather than replaces, so triggers from several files accumulate in
				// Instance.
				Instance.Triggers.AddRange(tc.Triggers);
			}
		}

		public static void Init(Stream stream)
		{
			// A null stream is rejected before the try, so it surfaces as ArgumentNullException
			// rather than wrapped.
			if (stream == null)
				throw new ArgumentNullException("stream", "No stream available");

			try
			{
				// Clearing happens first, so after a failure the list may be empty or hold only
				// what was read before the error.
				Instance.Triggers.Clear();
				AddTriggerDefinitionsToCollection(stream);
			}
			catch (Exception e)
			{
				throw new lannoVelException("Failed to read triggers configuration file.", e);
			}
		}

		public static void Init(string directory)
		{
			if (string.IsNullOrEmpty(directory))
				throw new ArgumentNullException("directory");

			try
			{
				Instance.Triggers.Clear();
				// Asks for .xml files in the top directory only, comparing the extension while
				// ignoring case.
				var fileNames = FileSystem.GetFilesWithExtension(directory, @".xml", SearchOption.TopDirectoryOnly, StringComparison.OrdinalIgnoreCase);
				foreach (string fileName in fileNames)
				{
					Logger.LogDebug("Loading trigger definitions from file: '" + fileName + "'");
					// The StreamReader only supplies its underlying stream; disposing it closes
					// the file after each load.
					using (StreamReader fileStreamReader = new StreamReader(fileName))
						AddTriggerDefinitionsToCollection(fileStreamReader.BaseStream);
				}
			}
			catch (Exception e)
			{
				throw new lannoVelException("Failed to read triggers configuration file.", e);
			}
		}
	}
}
