/*
 * Turns one OutlookItem into an XML data document whose layout is driven by an XSLT
 * transformation: the match paths of its xsl:template elements decide which elements are written
 * and how they nest. The constructor parses the stylesheet twice, once as an XmlDocument for XPath
 * queries and once as an XPathNavigator for namespace lookup. It also loads the item's owner,
 * creator and modifier. CreateXmlDocument finds the prefix the stylesheet binds to the target
 * namespace, opens the root element and hands the writer to a subclass's WriteItemData, which
 * calls the Write* helpers here. Those helpers all funnel into WriteElement, which reads field
 * names from template paths and asks a value provider for each field. GetFileFullPath separately
 * builds a .xml path in a random temp folder from a subclass file-name setting.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Formating;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Helpers.Html;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace jalsaRen.Core.Transformations.Wml
{
    /// <summary>
    /// Subclasses supply the body of the document through WriteItemData and the file-name formula
    /// through GetExportToWordFileNameSetting.
    /// </summary>
    public abstract class WmlXmlGeneratorBase
    {
        #region Postory

        /// <summary>
        /// Appended to both the default file name and formula-based file names.
        /// </summary>
        private const string FILE_NAME_EXTENSION = ".xml";

        /// <summary>
        /// Used only for XPath selection of xsl:template elements, through nameSpaceManager.
        /// </summary>
        private readonly XmlDocument xmlDocument;
        private readonly XmlNamespaceManager nameSpaceManager;
        /// <summary>
        /// Used only by GetNamespacePrefix. Its position is shared state that persists between
        /// calls.
        /// </summary>
        private readonly XPathNavigator transformationNavigator;
        private readonly PermissionsManager permissionsManager;
        /// <summary>
        /// Column names of the folder's cached multi-select combo box additional fields.
        /// GetXmlFieldValue uses them to redirect reads to the cached column.
        /// </summary>
        private readonly string[] multiSelectComboBoxCachedColumnsAdditionalFields;
        private readonly string rootElementName;
        private readonly string rootXPath;

        private string BaseNamespacePrefix { get; set; }
        protected IUserLicenseLocalItemStore ItemStore { get; }
        protected AdditionalFieldsManager AdditionalFieldsManager { get; }
        protected EnumerationsManager EnumerationsManager { get; }
        protected GlobalSettingsManager GlobalSettingsManager { get; }

        #endregion Postory

        #region Constructors

        /// <param name="itemStore">item store</param>
        /// <param name="transformation">transformation xml string</param>
        /// <param name="rootElementName">eg. "WAICall" or "ProposalDoc"</param>
        /// <param name="item">item</param>
        /// <param name="folderName">folder name</param>
        public WmlXmlGeneratorBase(IUserLicenseLocalItemStore itemStore, string transformation, string rootElementName, OutlookItem item, string folderName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (string.IsNullOrEmpty(transformation))
            {
                throw new ArgumentNullException(nameof(transformation));
            }
            if (string.IsNullOrEmpty(rootElementName))
            {
                throw new ArgumentNullException(nameof(rootElementName));
            }
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            // A malformed transformation makes LoadXml throw here, before any manager is created.
            xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(transformation);

            nameSpaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // Registers the xsl prefix so the template queries can name xsl:template regardless of
            // the prefix the stylesheet itself uses.
            nameSpaceManager.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");

            using (StringReader sr = new StringReader(transformation))
            {
                transformationNavigator = new XPathDocument(sr).CreateNavigator();
            }

            this.rootElementName = rootElementName;
            this.rootXPath = "/{0}:" + rootElementName;

            ItemStore = itemStore;
            AdditionalFieldsManager = new AdditionalFieldsManager(itemStore);
            EnumerationsManager = new EnumerationsManager(itemStore, true);
            GlobalSettingsManager = new GlobalSettingsManager(itemStore);
            permissionsManager = PermissionsManager.Create(itemStore);
            multiSelectComboBoxCachedColumnsAdditionalFields = AdditionalFieldsManager.GetCachedColumnsAdditionalFields(folderName)
                .Where(x => x.Type == AdditionalFieldType.MultiSelectComboBox)
                .Select(x => x.ColumnName)
                .ToArray();
            Item = item;
            // The unboxing casts need Guid values in OwnerGUID, CreatedByGUID and ModifiedByGUID.
            // A null field fails here, during construction.
            ItemOwner = itemStore.LoadItem((Guid)item["OwnerGUID"], "Users");
            ItemCreatedBy = itemStore.LoadItem((Guid)item["CreatedByGUID"], "Users");
            ItemModifiedBy = itemStore.LoadItem((Guid)item["ModifiedByGUID"], "Users");
            Transformation = transformation;
            // Must run after Item is assigned, because CreateUniqueId reads the item's ID field.
            UniqueId = CreateUniqueId();
        }

        #endregion Constructors

        public Guid ItemGuid => Item.ItemGuid;
        public OutlookItem ItemOwner { get; }
        public OutlookItem ItemCreatedBy { get; }
        public OutlookItem ItemModifiedBy { get; }
        public OutlookItem Item { get; }
        public string UniqueId { get; private set; }
        public string Transformation { get; private set; }

        /// <summary>
        /// Template match paths are written with the stylesheet's own prefix, so the prefix is
        /// resolved first and passed down to every writer helper. An unbound namespace is rejected
        /// before any output is produced.
        /// </summary>
        public string CreateXmlDocument(string xmlNamespace)
        {
            string namespacePrefix = GetNamespacePrefix(xmlNamespace);
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new InvalidOperationException("Unable to find prefix for '" + xmlNamespace + "' namespace");
            }
            BaseNamespacePrefix = namespacePrefix;

            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8
            };

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                {
                    writer.WriteStartDocument();
                    // The root is written with the namespace URI. The subclass then writes its
                    // content inside it through WriteItemData.
                    writer.WriteStartElement(rootElementName, xmlNamespace);
                    WriteItemData(writer, namespacePrefix);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    // Flush pushes the buffered output into the stream before its bytes are
                    // decoded. Returning inside the using blocks still disposes the writer and the
                    // stream.
                    return Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
        }

        protected abstract void WriteItemData(XmlWriter writer, string namespacePrefix);

        /// <summary>
        /// Each call creates a fresh random temp directory path, so two calls give different
        /// folders. A missing formula, or a formula that yields nothing usable, falls back to the
        /// default name.
        /// </summary>
        public string GetFileFullPath()
        {
            string tempFolderName = FileSystem.GetRandomTempDirectoryPath();
            string fileNameFormula = GetExportToWordFileNameSetting();
            if (string.IsNullOrEmpty(fileNameFormula))
            {
                return GetDefaultFileName(tempFolderName);
            }
            // A formula beginning with ActionHandler.SqlCommandPrefix is evaluated against the
            // item store. Any other formula only has its system variables replaced. Both forms get
            // the same variables from GetSystemVariables.
            string fileName = fileNameFormula.StartsWith(ActionHandler.SqlCommandPrefix)
                ? ActionHandler.GetParameterValue(fileNameFormula, GetSystemVariables(), ItemStore)
                : ActionHandler.ReplaceSystemVariables(fileNameFormula, GetSystemVariables());
            // Characters that are invalid in file names are removed before the emptiness check, so
            // a formula that produces only such characters also falls back to the default name.
            fileName = FileSystem.RemoveInvalidCharacters(fileName);
            if (string.IsNullOrEmpty(fileName))
            {
                Logger.LogWarning($"Unable to get file name from '{fileNameFormula}'");
                return GetDefaultFileName(tempFolderName);
            }

            string absoluteFilePath = Path.Combine(tempFolderName, fileName + FILE_NAME_EXTENSION);
            // The assignment inside the interpolated string does the truncation. For example, a
            // 300-character path keeps its first 255 characters plus ".xml", which gives 259 and
            // stays below the 260 limit. The cut can land anywhere in the path, including before
            // the original extension.
            if (absoluteFilePath.Length >= 260) // MAX_PATH
            {
                Logger.LogWarning($"Generated file name path '{absoluteFilePath}' from '{fileNameFormula}' is too long and has to be truncated to '{absoluteFilePath = absoluteFilePath.Substring(0, 255) + FILE_NAME_EXTENSION}'.");
            }
            return absoluteFilePath;
        }

        protected abstract string GetExportToWordFileNameSetting();

        /// <summary>
        /// Builds UniqueId followed by the owner's FileAs passed through Utility.IsNullOrEmpty with
        /// a "-" argument, then ".xml", inside the given folder.
        /// </summary>
        private string GetDefaultFileName(string path)
        {
            return Path.Combine(path,
                UniqueId + Utility.IsNullOrEmpty(string.Empty, "-", ItemOwner.FileAs) +
                FILE_NAME_EXTENSION);
        }

        /// <summary>
        /// MoveToFollowing moves from wherever the shared navigator currently is to the next
        /// element. GetNamespacesInScope then lists every prefix-to-URI binding visible at that
        /// element. The first binding whose URI matches exactly, by case-sensitive comparison,
        /// wins. The method returns null when none matches.
        /// </summary>
        protected string GetNamespacePrefix(string xmlNamespace)
        {
            transformationNavigator.MoveToFollowing(XPathNodeType.Element);
            foreach (KeyValuePair<string, string> nameSpace in
                transformationNavigator.GetNamespacesInScope(XmlNamespaceScope.All))
            {
                if (nameSpace.Value.Equals(xmlNamespace))
                {
                    return nameSpace.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// The sortable "s" format yyyy-MM-ddTHH:mm:ss loses its colons and dashes, and its T
        /// becomes a dash, which gives yyyyMMdd-HHmmss. The item's ID is then appended through
        /// Utility.IsNullOrEmpty with a "-" argument. Local time is used, so the value follows the
        /// machine clock.
        /// </summary>
        private string CreateUniqueId()
        {
            return string.Format("{0}{1}",
                DateTime.Now.ToString("s", CultureInfo.InvariantCulture).Replace(":", string.Empty)
                    .Replace("-", string.Empty).Replace("T", "-"),
                Utility.IsNullOrEmpty(string.Empty, "-", GetFieldValue(Item, "ID")));
        }

        /// <summary>
        /// Returns an empty string for a null item or a null value. Doubles use the optional format
        /// string, and other values use Convert.ToString. Both depend on the current culture.
        /// </summary>
        protected static string GetFieldValue(OutlookItem item, string fieldName, string format = null)
        {
            if (item == null)
            {
                return string.Empty;
            }
            object value = item[fieldName];
            if (value == null)
            {
                return string.Empty;
            }
            if (value is double)
            {
                return ((double)item[fieldName]).ToString(format);
            }
            return Convert.ToString(item[fieldName]);
        }

        /// <summary>
        /// Null or empty text is returned as-is, so the result can be null. Otherwise the Markdown
        /// is rendered to HTML and then stripped to plain text.
        /// </summary>
        protected static string GetMarkdownFieldValueAsPlainText(OutlookItem item, string fieldName)
        {
            string value = item.GetString(fieldName);
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return HtmlToPlainText.Convert(MarkdownHelper.ConvertMarkdownToHtml(value));
        }

        /// <summary>
        /// A null field counts as 0. The % in the format multiplies by 100, so 0.125 becomes
        /// "12.5%" and 0 becomes "0%". The decimal separator follows the current culture.
        /// </summary>
        protected string GetPercentage(OutlookItem item, string fieldName)
        {
            return Convert.ToDouble(item[fieldName] ?? 0d).ToString("#0.##%");
        }

        /// <summary>
        /// Uses the current culture's short date pattern. A null date gives an empty string.
        /// </summary>
        protected string GetDate(DateTime? date)
        {
            return date?.ToShortDateString() ?? string.Empty;
        }

        /// <summary>
        /// The field holds the Guid of an enumeration entry. An empty field gives an empty string
        /// rather than a lookup.
        /// </summary>
        protected string GetEnumValue(OutlookItem item, string fieldName, string enumerationName)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof(fieldName));
            }
            if (string.IsNullOrEmpty(enumerationName))
            {
                throw new ArgumentNullException(nameof(enumerationName));
            }

            Guid? enumerationItemGuid = item.GetGuid(fieldName);
            if (!enumerationItemGuid.HasValue)
            {
                return string.Empty;
            }
            return EnumerationsManager.GetEnumValue(enumerationItemGuid.Value, enumerationName);
        }

        /// <summary>
        /// A null field formats as 0. The number of decimal places comes from the global settings,
        /// so every number in the document shares it.
        /// </summary>
        protected string GetFormattedNumber(OutlookItem item, string fieldName)
        {
            double value = Convert.ToDouble(item[fieldName] ?? 0d);
            int decimalPlaces = GlobalSettingsManager.NumberOfDecimalPlaces;
            return new NumericFormatter(value, decimalPlaces).Format();
        }

        /// <summary>
        /// Same as GetFormattedNumber, but uses the currency formatter. WriteAdditionalFields also
        /// uses it for NumericBox fields.
        /// </summary>
        protected string GetFormattedCurrency(OutlookItem item, string fieldName)
        {
            double value = Convert.ToDouble(item[fieldName] ?? 0d);
            int decimalPlaces = GlobalSettingsManager.NumberOfDecimalPlaces;
            return new CurrencyFormatter(value, decimalPlaces).Format();
        }

        /// <summary>
        /// With no parent node and no wrapper element, the item's fields are written directly under
        /// the root. Related items are not expanded here.
        /// </summary>
        protected void WriteRootItemElements(XmlWriter writer, string namespacePrefix)
        {
            WriteItem(writer, namespacePrefix, Item, null, false);
        }

        protected virtual IEnumerable<string> GetRootElementIgnoredFields()
        {
            return null;
        }

        /// <summary>
        /// Each user is wrapped in its own element, and relation fields on each user are expanded
        /// one level.
        /// </summary>
        protected void WriteItemUserInfo(XmlWriter writer, string namespacePrefix)
        {
            WriteItem(writer, namespacePrefix, ItemOwner, "Owner", true, true);
            WriteItem(writer, namespacePrefix, ItemCreatedBy, "CreatedBy", true, true);
            WriteItem(writer, namespacePrefix, ItemModifiedBy, "ModifiedBy", true, true);
        }

        /// <summary>
        /// The current user is written without related items. The two variable groups are formatted
        /// through WriteSystemVariables, each inside its own element. DateTime.Now is read
        /// separately for each entry.
        /// </summary>
        protected void WriteSystemData(XmlWriter writer, string namespacePrefix)
        {
            WriteItem(writer, namespacePrefix, ItemStore.LoadItem(permissionsManager.UserItem), "CurrentUser", true, false);

            Dictionary<string, object> columnValueDictionary = new Dictionary<string, object>
            {
                {"CurrentDate", DateTime.Now.ToShortDateString()},
                {"CurrentTime", DateTime.Now.ToShortTimeString()},
                {"CurrentYear", DateTime.Now.Year.ToString()},
                {"CurrentMonth", DateTime.Now.Month.ToString()},
                {"CurrentDay", DateTime.Now.Day.ToString()},
                {"DefaultCurrency", GlobalSettingsManager.DefaultCurrency}
            };
            WriteSystemVariables(writer, namespacePrefix, columnValueDictionary, "SystemData");

            columnValueDictionary = new Dictionary<string, object>
            {
                {"MyCompanyCity", GlobalSettingsManager.MyCompanyCity},
                {"MyCompanyId", GlobalSettingsManager.MyCompanyID},
                {"MyCompanyName", GlobalSettingsManager.MyCompanyName},
                {"MyCompanyStreet", GlobalSettingsManager.MyCompanyStreet},
                {"MyCompanyState", GlobalSettingsManager.MyCompanyState},
                {"MyCompanyCountry", GlobalSettingsManager.MyCompanyCountry},
                {"MyCompanyVatNumber", GlobalSettingsManager.MyCompanyVAT},
                {"MyCompanyIDVAT", GlobalSettingsManager.MyCompanyIDVAT},
                {"MyCompanyRegister", GlobalSettingsManager.MyCompanyRegister},
                {"MyCompanyZip", GlobalSettingsManager.MyCompanyZIP}
            };
            WriteSystemVariables(writer, namespacePrefix, columnValueDictionary, "MyCompany");
        }

        /// <summary>
        /// A null item yields a provider that returns null for every field. WriteElement skips
        /// empty values, so only wrapper elements are written.
        /// </summary>
        protected void WriteItem(XmlWriter writer, string namespacePrefix, OutlookItem item = null, string parentNode = null,
            bool writeStartEndElement = true, bool writeRelatedItemsData = true)
        {
            Func<string, string> valueProvider = fieldName =>
            {
                if (item == null)
                {
                    return null;
                }
                return GetXmlFieldValue(item, fieldName);
            };

            WriteElement(writer, writeRelatedItemsData, valueProvider, namespacePrefix, parentNode, writeStartEndElement);
        }

        /// <summary>
        /// Returns null when the folder's default view has no such column, which makes WriteElement
        /// omit the element. "ItemID" bypasses the table definition and returns the item's Guid.
        /// The relation branch in WriteElement depends on that.
        /// </summary>
        protected virtual string GetXmlFieldValue(OutlookItem item, string fieldName)
        {
            if (fieldName == "ItemID")
            {
                return item.ItemGuid.ToString();
            }

            TableDefinition tableDefinition = ModuleManager.GetTableDefinition(ItemStore, item.FolderName);
            if (tableDefinition == null)
            {
                throw new InvalidOperationException("The module manager returned null instead of table definition.");
            }

            // For example, a cached multi-select field "af_Tags" is read from "_af_Tags", and the
            // table column is also looked up under that name.
            if (fieldName.StartsWith("af_") && multiSelectComboBoxCachedColumnsAdditionalFields.Contains(fieldName))
            {
                fieldName = "_" + fieldName;
            }

            TableColumn tableColumn = tableDefinition.DefaultView.GetColumn(fieldName);
            if (tableColumn == null)
            {
                return null;
            }

            // Memo boxes hold Markdown and are flattened to plain text. Every other column type is
            // formatted by its table column.
            if (tableColumn.Type == ColumnType.ctMemoBox)
            {
                return GetMarkdownFieldValueAsPlainText(item, fieldName);
            }

            return tableColumn.GetValueString(ItemStore, item[fieldName]);
        }

        /// <summary>
        /// Used by every Write* helper. Template definitions are grouped by their ParentNode. Each
        /// group gets one wrapper element named after parentNode, and within it each template field
        /// either writes a single element from valueProvider or expands a relation into a nested
        /// item. Values that are null or empty produce no element.
        /// </summary>
        protected void WriteElement(XmlWriter writer, bool writeRelatedItemsData, Func<string, string> valueProvider, string namespacePrefix, string parentNode = null, bool writeStartEndElement = true)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }
            if (valueProvider == null)
            {
                throw new ArgumentNullException(nameof(valueProvider));
            }
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException(nameof(namespacePrefix));
            }

            FieldTemplateDefinition[] fieldTemplateDefinitions = GetFieldTemplateDefinitions(namespacePrefix, parentNode).ToArray();
            // With no parent node, a one-element array holding null makes the loop run once, over
            // the definitions whose ParentNode is null. Otherwise indexed variants such as
            // "Contact[2]" and "Contact[1]" become separate groups, ordered by their numeric
            // index.
            string[] parentNodes = parentNode == null ? new string[1] : fieldTemplateDefinitions.Select(x => x.ParentNode).Distinct()
                .OrderBy(x => x, new NodesIndexComparer()).ToArray();

            for (int parentNodesIndex = 0; parentNodesIndex < parentNodes.Length; parentNodesIndex++)
            {
                string node = parentNodes[parentNodesIndex];
                if (writeStartEndElement && parentNode != null)
                {
                    // The element name comes from parentNode and not from the group, so every
                    // indexed group repeats the same element name. For example,
                    // "SystemData/w:Contact[2]" with prefix "w" splits to "Contact[2]", and the
                    // index is stripped to give "Contact".
                    string nodeName = parentNode.Split(new[] { namespacePrefix + ":" }, StringSplitOptions.None).Last();
                    if (nodeName.Contains('['))
                    {
                        nodeName = nodeName.Split('[').First();
                    }

                    writer.WriteStartElement(nodeName);
                }

                foreach (FieldTemplateDefinition fieldTemplateDefinition in fieldTemplateDefinitions.Where(x => x.ParentNode == node))
                {
                    if (IsRelationAdditionalField(fieldTemplateDefinition.ColumnName, out AdditionalFieldItem additionalFieldItem))
                    {
                        // The nested WriteItem passes false, so a related item's own relation
                        // fields are not expanded. This limits the recursion to one level.
                        if (writeRelatedItemsData)
                        {
                            Guid itemId = new Guid(valueProvider("ItemID"));
                            OutlookItem relatedItem = new Core.Data.RelationsManager(ItemStore).GetSingleRelatedItem(itemId, additionalFieldItem.RelationType);
                            if (relatedItem != null)
                            {
                                string newParent = fieldTemplateDefinition.ParentNode ?? parentNode;
                                // Builds a parent path for the nested call, such as
                                // "Owner/w:Manager", and appends the template's index when it has
                                // one, for example "[2]". GetFieldTemplateDefinitions then finds
                                // the templates under that path.
                                string newNodePath = newParent == null ? fieldTemplateDefinition.ColumnName : $"{newParent}/{namespacePrefix}:{fieldTemplateDefinition.ColumnName}";
                                if (!string.IsNullOrEmpty(fieldTemplateDefinition.NodeIndex))
                                {
                                    newNodePath = newNodePath + "[" + fieldTemplateDefinition.NodeIndex + "]";
                                }

                                WriteItem(writer, namespacePrefix, relatedItem, newNodePath, writeStartEndElement: true, writeRelatedItemsData: false);
                            }
                        }
                    }
                    else
                    {
                        string value = valueProvider(fieldTemplateDefinition.ColumnName);

                        if (!string.IsNullOrEmpty(value))
                        {
                            writer.WriteElementString(fieldTemplateDefinition.ColumnName, value);
                        }
                    }
                }

                if (writeStartEndElement && parentNode != null)
                {
                    writer.WriteEndElement();
                }
            }
        }

        private bool IsRelationAdditionalField(string fieldName, out AdditionalFieldItem additionalFieldItem)
        {
            // The out value is null on both early false returns. On the last path it may hold a
            // non-relation field while the method returns false.
            additionalFieldItem = null;
            if (!AdditionalFieldsManager.IsAdditionalFieldColumn(fieldName))
            {
                return false;
            }

            string additionalFieldFolderName = AdditionalFieldsManager.GetAdditionalFieldFolderName(fieldName);
            if (additionalFieldFolderName == null)
            {
                Logger.LogDebug("Could not get '" + fieldName + "' relation field folder name");
                return false;
            }

            additionalFieldItem = AdditionalFieldsManager.GetAdditionalFieldItem(additionalFieldFolderName, fieldName);
            // Only Relation additional fields count as relations. An unknown folder is logged
            // and treated as a plain field.
            return additionalFieldItem?.Type == AdditionalFieldType.Relation;
        }

        /// <summary>
        /// Writes one wrapper element named elementName, with one child for each template field
        /// that the dictionary holds. An empty dictionary writes nothing, not even the wrapper.
        /// </summary>
        protected void WriteSystemVariables(XmlWriter writer, string namespacePrefix, Dictionary<string, object> keyValueDictionary, string elementName)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException(nameof(namespacePrefix));
            }
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentNullException(nameof(elementName));
            }

            if (keyValueDictionary.IsEmpty())
            {
                return;
            }

            Func<string, string> valueProvider = fieldName =>
            {
                if (!keyValueDictionary.ContainsKey(fieldName))
                {
                    return null;
                }

                // Each value is formatted by ColumnFormatHelper without column-specific settings.
                return ColumnFormatHelper.GetValueString(ItemStore, keyValueDictionary[fieldName], null, null);
            };

            WriteElement(writer, false, valueProvider, namespacePrefix, elementName);
        }

        /// <summary>
        /// Produced lazily, and WriteElement materializes it with ToArray. A match attribute may
        /// list several paths separated by '|', and only the alternatives under nodePath are kept.
        /// With no node name, nodePath ends in "w:", so every top-level path under the root
        /// qualifies, for example "/w:WAICall/w:Subject".
        /// </summary>
        protected IEnumerable<FieldTemplateDefinition> GetFieldTemplateDefinitions(string nameSpacePrefix, string nodeName = null)
        {
            string nodePath = "/" + nameSpacePrefix + ":" + rootElementName + "/" + nameSpacePrefix + ":" + nodeName;
            // contains() only guarantees that some alternative mentions the path. The StartsWith
            // filter then discards the other alternatives in the same match attribute.
            string xpath = "//xsl:template[contains(@match, '" + nodePath + "')]";
            IEnumerable<string> allPaths = xmlDocument.SelectNodes(xpath, nameSpaceManager).OfType<XmlElement>()
                .SelectMany(x => x.Attributes["match"]?.Value?.Split('|')
                    .Where(path => path.StartsWith(nodePath)));
            foreach (string nodePathFull in allPaths)
            {
                if (IsValidTemplateNode(nodePathFull, nodeName))
                {
                    yield return new FieldTemplateDefinition(nodePathFull, nodeName);
                }
            }
        }

        /// <summary>
        /// Accepts only paths exactly one level below the node. Top-level fields need 2 slashes,
        /// and children of "Owner" need 3. A parent such as "Goods[1]/w:Item" adds one more slash,
        /// giving 4. The node's own template is rejected because its last step, with any index
        /// removed, equals elementName.
        /// </summary>
        private bool IsValidTemplateNode(string nodePath, string elementName)
        {
            int wantedCount = elementName == null ? 2 : 3 + elementName.Count(x => x == '/');
            if (nodePath.Count(x => x == '/') != wantedCount)
            {
                return false;
            }

            string nodeName = nodePath.Split('/', ':').Last();
            int index = nodeName.IndexOf('[');
            return elementName != (index == -1 ? nodeName : nodeName.Substring(0, index));
        }

        /// <summary>
        /// No wrapper element is written, so the fields land in whatever element is currently open.
        /// Each field type is converted in its own way, and a relation writes the related item's
        /// FileAs.
        /// </summary>
        protected void WriteAdditionalFields(XmlWriter writer, OutlookItem item, AdditionalFieldItem[] additionalFields, string namespacePrefix, string parentNode = null)
        {
            Func<string, string> valueProvider = fieldName =>
            {
                AdditionalFieldItem additionalField =
                    additionalFields.FirstOrDefault(x => x.ColumnName == fieldName);

                if (additionalField == null)
                {
                    return null;
                }

                switch (additionalField.Type)
                {
                    case AdditionalFieldType.CheckBox:
                        // Checkbox values are converted to a yes/no string.
                        return Convert.ToBoolean(item[fieldName]).ToYesNoString();

                    case AdditionalFieldType.DateEdit:
                        return GetDate(item.GetDateTime(fieldName));

                    case AdditionalFieldType.ComboBox:
                        return GetEnumValue(item, fieldName, additionalField.EnumName);

                    case AdditionalFieldType.NumericBox:
                        return GetFormattedCurrency(item, fieldName);

                    case AdditionalFieldType.Relation:
                        Core.Data.RelationsManager relationsManager = new Core.Data.RelationsManager(ItemStore);
                        OutlookItem relation = relationsManager.GetSingleRelatedItem(item.ItemGuid, additionalField.RelationType);
                        if (relation == null)
                        {
                            return null;
                        }
                        return relation.GetString("FileAs");

                    default:
                        return Convert.ToString(item[fieldName]);
                }
            };

            WriteElement(writer, false, valueProvider, namespacePrefix, parentNode, false);
        }

        protected string[] GetGoodsParentNodes(string namespacePrefix)
        {
            // In XPath, "and" binds tighter than "or", so this selects the bare Goods template,
            // plus any Goods[...] templates whose match does not go down into an Item. The root
            // name "Proposal" is fixed in the query and does not follow rootElementName.
            string xpath = string.Format("//xsl:template[@match = '/{0}:Proposal/{0}:Goods' or starts-with(@match, '/{0}:Proposal/{0}:Goods[') and not(contains(@match, ']/{0}:Item/'))]", namespacePrefix);
            // "/w:Proposal/w:Goods[2]" becomes "Goods[2]" and then "Goods[2]/w:Item". Paths that
            // already end in Item are kept unchanged, and duplicates are removed.
            return GetNodes(xpath).
                Select(x => x.Replace("/" + namespacePrefix + ":Proposal/" + namespacePrefix + ":", null)).
                Select(x => x.EndsWith(namespacePrefix + ":Item") ? x : x + "/" + namespacePrefix + ":Item").Distinct().ToArray();
        }

        protected string[] GetNodes(string xpath)
        {
            // Returns the raw match attribute of each selected template. The entry is null when an
            // element has no match attribute.
            return xmlDocument.SelectNodes(xpath, nameSpaceManager).OfType<XmlElement>().Select(x => x.Attributes["match"]?.Value).ToArray();
        }

        /// <summary>
        /// Supplies the CURRENT_USER, CURRENT_ITEM and CURRENT_ITEM_OWNER variables to the
        /// file-name formula in GetFileFullPath. The owner is loaded from the current user's
        /// folder, and an item without OwnerGUID throws on .Value.
        /// </summary>
        protected virtual Dictionary<string, OutlookItem> GetSystemVariables()
        {
            OutlookItem currentUser = ItemStore.LoadItem(permissionsManager.UserItem);
            OutlookItem currentItem = Item;
            OutlookItem currentOwner = ItemStore.LoadItem(Item.GetGuid("OwnerGUID").Value, currentUser.FolderName);

            Dictionary<string, OutlookItem> dictionary = new Dictionary<string, OutlookItem>
            {
                {"CURRENT_USER", currentUser},
                {"CURRENT_ITEM", currentItem},
                {"CURRENT_ITEM_OWNER", currentOwner}
            };

            return dictionary;
        }

        /// <summary>
        /// Parses one template path into a field. For example, "/w:Doc/w:Contact[2]/w:Name" with
        /// parent "Contact" gives ColumnName "Name", ParentNode "Contact[2]" and no NodeIndex.
        /// "/w:Doc/w:Phone[3]" gives ColumnName "Phone" and NodeIndex "3".
        /// </summary>
        protected internal class FieldTemplateDefinition
        {
            public FieldTemplateDefinition(string nodePath, string parentNodeName)
            {
                ColumnName = nodePath.Split(':').Last().Split('[').First();
                if (nodePath.EndsWith("]") && nodePath.Contains("["))
                {
                    NodeIndex = nodePath.Split('[').Last().TrimEnd(']');
                }

                if (parentNodeName == null)
                {
                    return;
                }

                // Takes the first path step that starts with the parent name, so the indexed
                // variant is kept. A parent name containing '/' never matches a single step, and
                // ParentNode stays null.
                ParentNode = nodePath.Split('/', ':').FirstOrDefault(x => x.StartsWith(parentNodeName));
            }

            public string NodeIndex { get; private set; }
            public string ParentNode { get; private set; }
            public string ColumnName { get; private set; }
        }
    }

    /// <summary>
    /// Orders parent node names by the integer in their brackets. Names without brackets sort as 0.
    /// </summary>
    internal class NodesIndexComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int indexX = GetIndex(x);
            int indexY = GetIndex(y);
            return indexX.CompareTo(indexY);
        }

        private int GetIndex(string nodeName)
        {
            if (nodeName == null || !nodeName.Contains("["))
            {
                return 0;
            }
            // "[position() >=" is 14 characters long, and the +15 also skips the following space.
            // So "Goods[position() >= 3]" yields "3]", and "Contact[2]" yields "2]". After the ']'
            // is removed, Convert.ToInt32 throws if anything other than an integer remains.
            int startIndex = nodeName.Contains("[position() >=") ? nodeName.IndexOf("[position() >=") + 15 : nodeName.IndexOf("[") + 1;
            return Convert.ToInt32(nodeName.Substring(startIndex).Replace("]", null));
        }
    }
}
