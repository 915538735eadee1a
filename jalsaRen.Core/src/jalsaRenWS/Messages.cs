/*
 * Defines the messages that XmlSerializer writes and reads for a SOAP web service, and every type
 * carries the same XmlType namespace, so element names and that namespace must match what the
 * service exchanges. Nearly every reply derives from GeneralResponse: ReturnCode, the two
 * descriptions and the key-value Parameters arrive with any call, and each subclass adds one
 * payload such as a DataSet, a count, a session or a license. Abstract bases and GeneralResponse
 * list subclasses with XmlInclude, so the serializer can write a derived object through a
 * base-typed member, marked with xsi:type, and rebuild it on reading. The types only hold data and
 * share no state.
 */
namespace jalsaRen.Core.jalsaRenWS {
    using System;
    using System.Data;
    using System.Xml.Serialization;

    // Message classes of the jalsaRenWS web service (SOAP document/literal, namespace http://tempuri.org/),
    // with the fields that the callers read and write.

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum enReturnCode {
        /// <summary>
        /// Members without an initializer count up from this 0, so rcGeneralError is 1,
        /// rcBadSession is 2 and rcDatabaseTimeout is 3. XmlSerializer writes the member name, not
        /// the number, so renaming a member changes the XML, while inserting one shifts the numbers
        /// seen by any code that casts or stores them as integers.
        /// </summary>
        rcSuccess = 0,
        rcGeneralError,
        rcBadSession,
        rcDatabaseTimeout,
        rcAccessDenied,
        rcAccessDeniedTemporarily,
        rcNoRights,
        rcLoginFailed,
        rcLoginAccountNotActive,
        rcLoginAccountLocked,
        rcLoginPasswordChangeForced,
        rcForceChangePasswordPeriodic,
        rcAccountLocked,
        rcAccountNotFound,
        rcAccountMovingStarted,
        rcUserDeactivated,
        rcBadAccessToken,
        rcOAuthRequired,
        rcVersionNotUpToDate,
        rcWrongClientVersion,
        rcProtocolVersionMismatch,
        rcLicenseError,
        rcLicenceExpired,
        rcInvalidLicence,
        rcTooManyOAUsers,
        rcTooManyWAUsers,
        rcTooManyMAUsers,
        rcDataStorageFull,
        rcServerOverloaded,
        rcNaturalCatastropheOfUnknownScope,
        rcInvalidItemChangeID,
        rcItemNoLongerExists,
        rcRelatedItemNotFound,
        rcWrongWorkflowDefinition,
        rcForeignKeyViolation,
        rcUniqueConstraintViolation,
        rcDuplicateCompany,
        rcDuplicateContact,
        rcDuplicateGood,
        rcDuplicateProject,
        rcEmailAlreadyExist,
        rcCurrencyExchangeRateAlreadyExist,
        rcDiscountAlreadyExist,
        rcDistributionListAlreadyExists,
        rcEnumValuesRelationAlreadyExist,
        rcProjectAssignmentAlreadyExist,
        rcReceiverResponseAlreadyExist,
        rcRelationFolderAlreadyExist,
        rcSetOptionAlreadyExists,
        rcTaskOccurrenceAlreadyExists,
        rcWorktimeCommitmentAlreadyExist,
        /// <summary>
        /// The count runs on unbroken from rcSuccess, so InvalidSettings is 51 and
        /// ItemVersionConflict is 74; a member added anywhere above renumbers every member after
        /// it.
        /// </summary>
        InvalidSettings,
        InvalidUserGuid,
        UserNotFound,
        UserNameChanged,
        NotLicensed,
        UserPassIsNotCorrect,
        UserOldPasswordLengthIsIncorrect,
        UserNewPasswordLengthIsIncorrect,
        ccInvalidSession,
        ccTokenNotMatching,
        AccessTokenExpired,
        AccessTokenRevoked,
        VersionMismatch,
        WebServiceMoved,
        SqlAdHocDistributedQueriesDisabled,
        PasswordRegulationsError,
        LastPasswordWarning,
        recordNotFound,
        databaseOrWebserviceIsNotOnItsNewLocation,
        ATTACHMENT_INTRGRITY_ERROR,
        USER_NEED_TO_BE_LOGGED_IN,
        PermissionDenied,
        RevisionConflict,
        ItemVersionConflict,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum LoginType {
        /// <summary>
        /// ewAccountAuth is 0 and AD is 1, and both travel as their names, so the spelling must
        /// match the service exactly.
        /// </summary>
        ewAccountAuth,
        AD,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum WelcomeEmailMessageType {
        /// <summary>
        /// With one member at 0, Welcome is also the enum's default value, which an unset field of
        /// this type holds.
        /// </summary>
        Welcome,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class DictionaryEntry {
        /// <summary>
        /// Both halves are typed object, so XmlSerializer records each value's runtime type with
        /// xsi:type and uses it to rebuild the value; it can do this only for types it knows, such
        /// as primitives, strings or Guids. Only System, System.Data and System.Xml.Serialization
        /// are imported, so DictionaryEntry in this namespace means this class, not the collections
        /// struct.
        /// </summary>
        public object Key { get; set; }
        public object Value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(ItemResponse))]
    [XmlInclude(typeof(LoginResponse))]
    [XmlInclude(typeof(TriggerResponse))]
    [XmlInclude(typeof(EmailCampaignAccountResponse))]
    public partial class GeneralResponse {
        /// <summary>
        /// Callers branch on this code. If a reply lacks the element, the property keeps the enum
        /// default, 0, which is rcSuccess.
        /// </summary>
        public enReturnCode ReturnCode { get; set; }
        public string Description { get; set; }
        public string UserFriendlyDescription { get; set; }
        /// <summary>
        /// XmlSerializer cannot serialize IDictionary types, so extra named values travel as an
        /// array of key-value entries. A null array writes no element, and an empty one writes an
        /// empty element.
        /// </summary>
        public DictionaryEntry[] Parameters { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class EmailCampaignAccountResponse : GeneralResponse {
        public string Account { get; set; }
        public string Hash { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class TriggerResponse : GeneralResponse {
        public Guid ItemGuid { get; set; }
        public string FolderName { get; set; }
        public string ApplicationName { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ItemResponse : GeneralResponse {
        /// <summary>
        /// XmlSerializer hands a DataSet its own XML writing and reading, which puts an inline
        /// schema and the rows into the reply, so the receiver rebuilds the tables with their
        /// columns and types.
        /// </summary>
        public DataSet Items { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ItemCountResponse : GeneralResponse {
        /// <summary>
        /// A value type, so a reply without the element leaves Count at 0, the same as a real count
        /// of zero.
        /// </summary>
        public int Count { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ChecksumResponse : GeneralResponse {
        public long Checksum { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LastChangeResponse : GeneralResponse {
        public DateTime LastChange { get; set; }
        public long LastChangeId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class BooleanResponse : GeneralResponse {
        public bool Result { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ScalarResponse : GeneralResponse {
        /// <summary>
        /// Typed object, so the same rule as DictionaryEntry holds: the runtime type is written
        /// with xsi:type and must be one the serializer can rebuild.
        /// </summary>
        public object Result { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class StringResponse : GeneralResponse {
        public string StringData { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class StringArrayResponse : GeneralResponse {
        /// <summary>
        /// Arrays are written as a wrapper element named after the property, with one child per
        /// entry named after the item type, here string. On reading, a missing wrapper leaves
        /// Values null, while an empty wrapper gives an empty array.
        /// </summary>
        public string[] Values { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class GuidArrayResponse : GeneralResponse {
        /// <summary>
        /// Same wrapper shape as the string array, with each entry written as a guid child element.
        /// </summary>
        public Guid[] Values { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class DecimalResponse : GeneralResponse {
        /// <summary>
        /// IsNullable makes a null value travel as an element marked xsi:nil, rather than being
        /// dropped, and reading that element gives null back.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public decimal? DecimalData { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ChangeLogResponse : GeneralResponse {
        /// <summary>
        /// Held as a string, so any XML in it is escaped as text inside the element and must be
        /// parsed again by the caller, unlike an XmlDocument member, which is written inline as
        /// markup.
        /// </summary>
        public string ChangeLogXml { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class AvailableVersionResponse : GeneralResponse {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class CheckStatusMethodResponse : GeneralResponse {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class SecuredDataApiTokenResponse : GeneralResponse {
        public string Token { get; set; }
        public string ServiceUrl { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(UserNameChangedLoginResponse))]
    public partial class LoginResponse : GeneralResponse {
        /// <summary>
        /// Guid is a value type, so a reply with no SessionId element leaves Guid.Empty, not null.
        /// XmlInclude lets a login reply arrive as the subtype below through this type.
        /// </summary>
        public Guid SessionId { get; set; }
        public Guid UserId { get; set; }
        public bool IsAdmin { get; set; }
        public string UserName { get; set; }
        public string AppVersion { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class UserNameChangedLoginResponse : LoginResponse {
        /// <summary>
        /// The only field the subtype adds; a caller reaches it by testing whether a login reply is
        /// of this derived type.
        /// </summary>
        public string NewUserName { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class InfoResponse : GeneralResponse {
        /// <summary>
        /// Written as xsi:nil when null, so a reply can say no login type is set; the non-null
        /// values are ewAccountAuth and AD.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public LoginType? LoginType { get; set; }
        public string DomainName { get; set; }
        public string UniqueID { get; set; }
        public string CompanyName { get; set; }
        public string SupportMail { get; set; }
        public string jalsaRenVersion { get; set; }
        public string jalsaRenChecksum { get; set; }
        public string WebServiceVersion { get; set; }
        /// <summary>
        /// The nullable DateTime follows the same nil rule, so a reply can carry no installation
        /// time at all.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public DateTime? InstallationTime { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ReferencedColumn {
        public string FolderName { get; set; }
        public string ColumnName { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class DatabaseColumn {
        public string ColumnName { get; set; }
        public string ColumnType { get; set; }
        public bool Nullable { get; set; }
        public bool Identity { get; set; }
        public string DefaultValue { get; set; }
        public int Size { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public bool IsComputed { get; set; }
        /// <summary>
        /// A null reference is left out of the XML, since the element is not marked nullable, and a
        /// column with no element here reads back as null.
        /// </summary>
        public ReferencedColumn ReferencedColumn { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ColumnResponse : GeneralResponse {
        public DatabaseColumn[] Columns { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class WsQueryParameter {
        public string Name { get; set; }
        /// <summary>
        /// Value and Type are both strings, so every parameter value travels as text next to its
        /// type name, and turning it back into a typed value is left to the receiver.
        /// </summary>
        public string Value { get; set; }
        public string Type { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class Query {
        public string CommandText { get; set; }
        /// <summary>
        /// This is the System.Data enum, so it travels by member name such as Text or
        /// StoredProcedure.
        /// </summary>
        public CommandType CommandType { get; set; }
        public WsQueryParameter[] QueryParameters { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class EvaluationContextData {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(RelatedTable))]
    [XmlInclude(typeof(TableJoin))]
    [XmlInclude(typeof(TableRelation))]
    [XmlInclude(typeof(ViewJoin))]
    public abstract partial class JoinedObject {
        /// <summary>
        /// Abstract, so XmlSerializer cannot create it. A join list typed as this base holds the
        /// four subclasses listed above, each written with xsi:type. A new subclass needs its own
        /// XmlInclude here, or serializing it through this base fails.
        /// </summary>
        public string TableAlias { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(TableJoin))]
    [XmlInclude(typeof(TableRelation))]
    public abstract partial class RelatedTable : JoinedObject {
        /// <summary>
        /// This intermediate abstract base again lists its own concrete subclasses, so a member
        /// typed as RelatedTable can carry a TableJoin or a TableRelation.
        /// </summary>
        public string[] Fields { get; set; }
        public string TableName { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class TableJoin : RelatedTable {
        public string KeyField { get; set; }
        public string CustomJoinOnClause { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class TableRelation : RelatedTable {
        public string RelationType { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ViewJoin : JoinedObject {
        public string ViewName { get; set; }
        public string JoinOnClause { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(ItemAttachment))]
    public abstract partial class ItemAttachmentBase {
        public Guid ParentGuid { get; set; }
        public string ParentItemType { get; set; }
        /// <summary>
        /// Null travels as xsi:nil, so a request can leave Revision out without reading as revision
        /// 0.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public int? Revision { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ItemAttachment : ItemAttachmentBase {
        public long Size { get; set; }
        /// <summary>
        /// Nil when null, so an absent compressed size stays apart from a real size of zero.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public long? CompressedSize { get; set; }
        public string FileExtension { get; set; }
        public string FileName { get; set; }
        public DateTime FileCreationTime { get; set; }
        public DateTime FileLastWriteTime { get; set; }
        /// <summary>
        /// byte[] goes as base64 text, which is four characters for every three bytes: a
        /// 300,000-byte file fills a 400,000-character element, and the whole file sits in memory
        /// in one message.
        /// </summary>
        [XmlElement(DataType="base64Binary")]
        public byte[] Data { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class SaveAttachmentResponse : GeneralResponse {
        public int AttachmentRevision { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class AttachmentResponse : GeneralResponse {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class AttachmentSizeResponse : GeneralResponse {
        /// <summary>
        /// ulong is written as an XML unsignedLong, so it cannot be negative.
        /// </summary>
        public ulong UploadedSize { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class TranslatableString {
        public string Cs { get; set; }
        public string De { get; set; }
        public string En { get; set; }
        public string No { get; set; }
        public string Ru { get; set; }
        public string Sk { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class FeatureWithEdition {
        public Feature Feature { get; set; }
        public Edition Edition { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    [XmlInclude(typeof(FeaturesLicenseBundle))]
    public abstract partial class LicenseBundleBase {
        /// <summary>
        /// Abstract. A bundle reference typed as this base can carry a FeaturesLicenseBundle only
        /// through the XmlInclude above, and LicenseResponse holds its bundles already typed as
        /// that subclass.
        /// </summary>
        public string Code { get; set; }
        public TranslatableString Name { get; set; }
        public bool ContainsOutlook { get; set; }
        public bool ContainsWeb { get; set; }
        public bool ContainsMobile { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class FeaturesLicenseBundle : LicenseBundleBase {
        public FeatureWithEdition[] Features { get; set; }
        public int NumberOfLicenses { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseKeyCapacityProduct {
        public int TotalMegabytes { get; set; }
        public bool IsCapacityLimitationEnabled { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseKeyEnabledProduct {
        public bool IsEnabled { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseKeyProductsV2 {
        /// <summary>
        /// Each product is a nested object; one that is null is left out and reads back as null, so
        /// callers reading an entry must allow for a missing one.
        /// </summary>
        public LicenseKeyCapacityProduct DatabaseCapacity { get; set; }
        public LicenseKeyEnabledProduct QuickBooksSync { get; set; }
        public LicenseKeyEnabledProduct PohodaSync { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseExpiration {
        public ExpirationReason Reason { get; set; }
        public DateTime ExpiresOn { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum LicenseKeyInvoiceSeverity {
        /// <summary>
        /// Values run 0 to 5 in this order and travel as names; any code that compares severities
        /// by number depends on this order.
        /// </summary>
        LicenseUpdate,
        CloudLicense,
        MiscLicense,
        LicenseOverdue,
        AddonOverdue,
        OtherPaymentOverdue,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseKeyInvoice {
        public string Name { get; set; }
        public string Url { get; set; }
        public LicenseKeyInvoiceSeverity Severity { get; set; }
        public DateTime DueDate { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseKeyInvoices {
        /// <summary>
        /// Both arrays use the wrapper layout, with string entries written as string children; a
        /// null array writes no element.
        /// </summary>
        public LicenseKeyInvoice[] UnpaidInvoices { get; set; }
        public string[] BillingEmails { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class CurrentUserInfo {
        public Guid UserGuid { get; set; }
        public FeatureWithEdition[] Features { get; set; }
        public bool ReceivesAdminLicenseNotifications { get; set; }
        public bool ReceivesBillingLicenseNotifications { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class LicenseResponse : GeneralResponse {
        public string CustomerName { get; set; }
        public BusinessType BusinessType { get; set; }
        public DateTime GeneratedDateUtc { get; set; }
        public LicenseKeyProductsV2 Products { get; set; }
        public FeaturesLicenseBundle[] Bundles { get; set; }
        public LicenseExpiration Expiration { get; set; }
        public LicenseKeyInvoices Invoices { get; set; }
        public CurrentUserInfo CurrentUserLicenseInfo { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum SynchronizationObject {
        /// <summary>
        /// Members run from 0 for the first to 31 for the last and travel as names, so renaming one
        /// changes the XML and inserting one shifts the numbers of every member below it.
        /// </summary>
        PohodaExecutableExistenceCheck,
        ConnectionCheck,
        DatabaseCheck,
        PohodaSettings,
        AccountingUnits,
        Contacts,
        Companies,
        Contracts,
        Invoices,
        InvoiceItems,
        Orders,
        OrderItems,
        Proposals,
        ProposalItems,
        Goods,
        SetsOfGoods,
        PriceListGroups,
        IndividualDiscounts,
        SalePrices,
        Prices,
        Payments,
        CustomParameters,
        Activities,
        Centre,
        Country,
        Currency,
        PaymentTypes,
        Accounts,
        SalesVouchers,
        SalesVoucherItems,
        VatClassificationItems,
        ShippingAddresses,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public enum PohodaResultState {
        /// <summary>
        /// Ok is 0, so a missing State element reads back as Ok.
        /// </summary>
        Ok,
        Error,
        Warning,
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class PohodaImportData {
        public SynchronizationObject SynchronizationObject { get; set; }
        /// <summary>
        /// An XmlDocument member is written inline as markup, not as escaped text, so the payload
        /// keeps its own element structure inside the message.
        /// </summary>
        public System.Xml.XmlDocument XmlData { get; set; }
        public Guid ItemGuid { get; set; }
        public string FolderName { get; set; }
        [XmlElement(IsNullable=true)]
        public int? PohodaId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class PohodaImportResponse {
        /// <summary>
        /// Does not derive from GeneralResponse, so an entry has no ReturnCode, and its outcome is
        /// State together with the details. The enclosing PohodaSynchronizationResponse carries the
        /// return code for the whole call.
        /// </summary>
        public Guid ItemGuid { get; set; }
        public string FolderName { get; set; }
        /// <summary>
        /// Element names follow property names exactly, so this id, spelled differently from the
        /// request's, is a different element; nil marks a missing id.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public int? PohodaID { get; set; }
        public PohodaResultState State { get; set; }
        public ImportDetail[] ResultDetails { get; set; }
        public ProducedDetails ProducedDetails { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ImportDetail {
        /// <summary>
        /// These lower-case property names give lower-case element names; renaming them to other
        /// casing changes the XML the service must match.
        /// </summary>
        public string state { get; set; }
        [XmlElement(IsNullable=true)]
        public int? errno { get; set; }
        public string note { get; set; }
        public string XPath { get; set; }
        public string valueRequested { get; set; }
        public string valueProduced { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProducedDetails {
        public string id { get; set; }
        public string number { get; set; }
        public string code { get; set; }
        public string actionType { get; set; }
        public string extId { get; set; }
        public ItemDetails[] itemDetails { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ItemDetails {
        public string type { get; set; }
        /// <summary>
        /// XmlElement on an array drops the wrapper, so each entry is written as a repeated item
        /// element directly inside ItemDetails, unlike the wrapped arrays elsewhere in these
        /// messages.
        /// </summary>
        [XmlElement("item")]
        public Item[] item { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class Item {
        public string actionType { get; set; }
        /// <summary>
        /// No XmlElement attribute here, so these strings keep the wrapper layout: a producedItem
        /// element holding one string child per entry.
        /// </summary>
        public string[] producedItem { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class PohodaSynchronizationResponse : GeneralResponse {
        /// <summary>
        /// Returns table data as a DataSet with its inline schema, alongside one import result per
        /// submitted record; the return code inherited from GeneralResponse covers the whole call.
        /// </summary>
        public DataSet Data { get; set; }
        public PohodaImportResponse[] ImportResponses { get; set; }
    }
}
