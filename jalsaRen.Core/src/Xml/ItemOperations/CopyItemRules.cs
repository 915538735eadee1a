using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.ItemOperations
{
    /// <summary>
    /// Rules telling which fields and relations are taken over when an item is copied. A module
    /// keeps them as an embedded xml resource (root CopyItemRules, lists Fields/Field and
    /// Relations/Relation); the empty rule set copies nothing.
    /// </summary>
    [XmlRoot("CopyItemRules")]
    public class CopyItemRules
    {
        private static readonly Dictionary<string, CopyItemRules> Cache = new Dictionary<string, CopyItemRules>(StringComparer.OrdinalIgnoreCase);

        public static readonly CopyItemRules Empty = new CopyItemRules();

        [XmlArray("Fields"), XmlArrayItem("Field")]
        public List<CopyField> Fields { get; set; } = new List<CopyField>();

        [XmlArray("Relations"), XmlArrayItem("Relation")]
        public List<CopyRelation> Relations { get; set; } = new List<CopyRelation>();

        public virtual bool CanCopyField(string fieldName)
        {
            return FindField(fieldName) != null;
        }

        /// <summary>
        /// A unique field gets a new value in the copy rather than the original one.
        /// </summary>
        public virtual bool IsFieldUnique(string fieldName)
        {
            var field = FindField(fieldName);
            return field != null && field.Unique;
        }

        /// <summary>
        /// A relation rule without a table or a type matches any table or type.
        /// </summary>
        public virtual bool CanCopyRelation(string relatedTable, string relationType)
        {
            return Relations.Any(r =>
                (string.IsNullOrEmpty(r.RelatedTable) || string.Equals(r.RelatedTable, relatedTable, StringComparison.OrdinalIgnoreCase)) &&
                (string.IsNullOrEmpty(r.RelationType) || string.Equals(r.RelationType, relationType, StringComparison.OrdinalIgnoreCase)));
        }

        private CopyField FindField(string fieldName)
        {
            return Fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public static CopyItemRules LoadCopyItemRulesFromAssembly(string resourceName, Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new FileNotFoundException("Copy item rules resource not found.", resourceName);
                }
                return (CopyItemRules)new XmlSerializer(typeof(CopyItemRules)).Deserialize(stream);
            }
        }

        public static bool IsCachedRules(string folderName)
        {
            lock (Cache)
            {
                return Cache.ContainsKey(folderName);
            }
        }

        public static CopyItemRules GetCachedRules(string folderName)
        {
            lock (Cache)
            {
                return Cache[folderName];
            }
        }

        public static void AddRulesToCache(string folderName, CopyItemRules rules)
        {
            lock (Cache)
            {
                Cache[folderName] = rules;
            }
        }
    }

    public class CopyField
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Unique { get; set; }
    }

    public class CopyRelation
    {
        [XmlAttribute]
        public string RelatedTable { get; set; }

        [XmlAttribute]
        public string RelationType { get; set; }
    }
}
