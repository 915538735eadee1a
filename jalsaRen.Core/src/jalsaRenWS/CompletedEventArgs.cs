// Completed-event types of the jalsaRenWS web service client (generated pattern, compacted).
namespace jalsaRen.Core.jalsaRenWS {
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Handler for SearchItemsIntoDataSetCount completion; e.Result is an ItemCountResponse once
    /// e.Error and e.Cancelled are clear.
    /// </summary>
    public delegate void SearchItemsIntoDataSetCountCompletedEventHandler(object sender, SearchItemsIntoDataSetCountCompletedEventArgs e);
    /// <summary>
    /// Handler whose e.Result is a ChecksumResponse, the only result of that type in this file.
    /// </summary>
    public delegate void GetItemsChecksumCompletedEventHandler(object sender, GetItemsChecksumCompletedEventArgs e);
    /// <summary>
    /// Shares ColumnResponse with the numbered handler below, though the two delegate types are not
    /// interchangeable.
    /// </summary>
    public delegate void GetDatabaseColumnsCompletedEventHandler(object sender, GetDatabaseColumnsCompletedEventArgs e);
    /// <summary>
    /// A method written for GetDatabaseColumnsCompletedEventArgs cannot bind here, because the
    /// argument types differ even though both results are ColumnResponse.
    /// </summary>
    public delegate void GetDatabaseColumns1CompletedEventHandler(object sender, GetDatabaseColumns1CompletedEventArgs e);
    /// <summary>
    /// e.Result delivers an ItemResponse.
    /// </summary>
    public delegate void GetRecentlyChangedItemsCompletedEventHandler(object sender, GetRecentlyChangedItemsCompletedEventArgs e);
    /// <summary>
    /// e.Result is a LastChangeResponse; no other event in this file uses that type.
    /// </summary>
    public delegate void GetItemsLastChangeCompletedEventHandler(object sender, GetItemsLastChangeCompletedEventArgs e);
    /// <summary>
    /// Item history arrives as an ItemResponse in e.Result.
    /// </summary>
    public delegate void GetItemHistoryCompletedEventHandler(object sender, GetItemHistoryCompletedEventArgs e);
    /// <summary>
    /// Object types arrive as an ItemResponse, the general type most item queries here use.
    /// </summary>
    public delegate void GetObjectTypesCompletedEventHandler(object sender, GetObjectTypesCompletedEventArgs e);
    /// <summary>
    /// e.Result is a SaveAttachmentResponse.
    /// </summary>
    public delegate void SaveItemAttachmentCompletedEventHandler(object sender, SaveItemAttachmentCompletedEventArgs e);
    /// <summary>
    /// e.Result is an AttachmentResponse.
    /// </summary>
    public delegate void GetItemAttachmentCompletedEventHandler(object sender, GetItemAttachmentCompletedEventArgs e);
    /// <summary>
    /// Shares AttachmentSizeResponse with the GetItemAttachmentSize handler below.
    /// </summary>
    public delegate void GetItemAttachmentUploadedSizeCompletedEventHandler(object sender, GetItemAttachmentUploadedSizeCompletedEventArgs e);
    /// <summary>
    /// Same AttachmentSizeResponse as the UploadedSize handler above.
    /// </summary>
    public delegate void GetItemAttachmentSizeCompletedEventHandler(object sender, GetItemAttachmentSizeCompletedEventArgs e);
    /// <summary>
    /// The yes/no answer comes wrapped in a BooleanResponse, not as a bare bool.
    /// </summary>
    public delegate void IsAttachmentPresentCompletedEventHandler(object sender, IsAttachmentPresentCompletedEventArgs e);
    /// <summary>
    /// Also a BooleanResponse in e.Result.
    /// </summary>
    public delegate void IsAttachmentCompressedCompletedEventHandler(object sender, IsAttachmentCompressedCompletedEventArgs e);
    /// <summary>
    /// e.Result is a BooleanResponse, unlike the item removals, which deliver GeneralResponse.
    /// </summary>
    public delegate void RemoveAttachmentCompletedEventHandler(object sender, RemoveAttachmentCompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void SendEmailCompletedEventHandler(object sender, SendEmailCompletedEventArgs e);
    /// <summary>
    /// Report data arrives as an ItemResponse.
    /// </summary>
    public delegate void GetReportDataCompletedEventHandler(object sender, GetReportDataCompletedEventArgs e);
    /// <summary>
    /// Shares PohodaSynchronizationResponse with UpdatePohodaData.
    /// </summary>
    public delegate void ImportDataIntoPohodaCompletedEventHandler(object sender, ImportDataIntoPohodaCompletedEventArgs e);
    /// <summary>
    /// Also delivers a PohodaSynchronizationResponse.
    /// </summary>
    public delegate void UpdatePohodaDataCompletedEventHandler(object sender, UpdatePohodaDataCompletedEventArgs e);
    /// <summary>
    /// The token comes inside a StringResponse.
    /// </summary>
    public delegate void ObtainQuickBooksApiAccessTokenCompletedEventHandler(object sender, ObtainQuickBooksApiAccessTokenCompletedEventArgs e);
    /// <summary>
    /// Numbered variant of the handler above with the same StringResponse result.
    /// </summary>
    public delegate void ObtainQuickBooksApiAccessToken1CompletedEventHandler(object sender, ObtainQuickBooksApiAccessToken1CompletedEventArgs e);
    /// <summary>
    /// Ends with a GeneralResponse rather than a token.
    /// </summary>
    public delegate void UnauthorizeQuickBooksCompletedEventHandler(object sender, UnauthorizeQuickBooksCompletedEventArgs e);
    /// <summary>
    /// This and the next two token handlers share SecuredDataApiTokenResponse.
    /// </summary>
    public delegate void ObtainShoppingApiTokenCompletedEventHandler(object sender, ObtainShoppingApiTokenCompletedEventArgs e);
    /// <summary>
    /// SecuredDataApiTokenResponse in e.Result, as for the shopping token.
    /// </summary>
    public delegate void ObtainCommonDataApiTokenCompletedEventHandler(object sender, ObtainCommonDataApiTokenCompletedEventArgs e);
    /// <summary>
    /// Same SecuredDataApiTokenResponse result as the two above.
    /// </summary>
    public delegate void ObtainSecuredDataApiTokenCompletedEventHandler(object sender, ObtainSecuredDataApiTokenCompletedEventArgs e);
    /// <summary>
    /// InfoResponse, shared with GetInfo1.
    /// </summary>
    public delegate void GetInfoCompletedEventHandler(object sender, GetInfoCompletedEventArgs e);
    /// <summary>
    /// Numbered variant, also InfoResponse.
    /// </summary>
    public delegate void GetInfo1CompletedEventHandler(object sender, GetInfo1CompletedEventArgs e);
    /// <summary>
    /// e.Result is a LicenseResponse.
    /// </summary>
    public delegate void GetLicenseInfoCompletedEventHandler(object sender, GetLicenseInfoCompletedEventArgs e);
    /// <summary>
    /// AvailableVersionResponse, shared with the numbered variant below.
    /// </summary>
    public delegate void GetLatestAvailableVersionNowCompletedEventHandler(object sender, GetLatestAvailableVersionNowCompletedEventArgs e);
    /// <summary>
    /// Also AvailableVersionResponse.
    /// </summary>
    public delegate void GetLatestAvailableVersionNow1CompletedEventHandler(object sender, GetLatestAvailableVersionNow1CompletedEventArgs e);
    /// <summary>
    /// The new address arrives inside a StringResponse.
    /// </summary>
    public delegate void GetNewWebServiceAddressAfterMovingCompletedEventHandler(object sender, GetNewWebServiceAddressAfterMovingCompletedEventArgs e);
    /// <summary>
    /// e.Result is a BooleanResponse.
    /// </summary>
    public delegate void IsDbCapacityFullCompletedEventHandler(object sender, IsDbCapacityFullCompletedEventArgs e);
    /// <summary>
    /// Unlike every other handler here, e.Result is a plain string rather than a response object.
    /// </summary>
    public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);
    /// <summary>
    /// The module version comes wrapped in a StringResponse, unlike GetVersion.
    /// </summary>
    public delegate void GetModuleVersionCompletedEventHandler(object sender, GetModuleVersionCompletedEventArgs e);
    /// <summary>
    /// StringArrayResponse, shared with GetLogFiles.
    /// </summary>
    public delegate void GetFolderListCompletedEventHandler(object sender, GetFolderListCompletedEventArgs e);
    /// <summary>
    /// StringArrayResponse as well.
    /// </summary>
    public delegate void GetLogFilesCompletedEventHandler(object sender, GetLogFilesCompletedEventArgs e);
    /// <summary>
    /// File content arrives in a StringResponse.
    /// </summary>
    public delegate void ReadLogFileCompletedEventHandler(object sender, ReadLogFileCompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void SaveAdditionalFieldsCompletedEventHandler(object sender, SaveAdditionalFieldsCompletedEventArgs e);
    /// <summary>
    /// GeneralResponse, as for saving.
    /// </summary>
    public delegate void RemoveAdditionalFieldsCompletedEventHandler(object sender, RemoveAdditionalFieldsCompletedEventArgs e);
    /// <summary>
    /// GeneralResponse, as for RemoveWorkFlowState.
    /// </summary>
    public delegate void RemoveWorkFlowModelCompletedEventHandler(object sender, RemoveWorkFlowModelCompletedEventArgs e);
    /// <summary>
    /// GeneralResponse too.
    /// </summary>
    public delegate void RemoveWorkFlowStateCompletedEventHandler(object sender, RemoveWorkFlowStateCompletedEventArgs e);
    /// <summary>
    /// e.Result is a BooleanResponse.
    /// </summary>
    public delegate void IsAdminCompletedEventHandler(object sender, IsAdminCompletedEventArgs e);
    /// <summary>
    /// First of four IsRelationPresent handlers, each with its own argument type and a
    /// BooleanResponse result.
    /// </summary>
    public delegate void IsRelationPresentCompletedEventHandler(object sender, IsRelationPresentCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; BooleanResponse.
    /// </summary>
    public delegate void IsRelationPresent1CompletedEventHandler(object sender, IsRelationPresent1CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; BooleanResponse.
    /// </summary>
    public delegate void IsRelationPresent2CompletedEventHandler(object sender, IsRelationPresent2CompletedEventArgs e);
    /// <summary>
    /// Last numbered variant; BooleanResponse.
    /// </summary>
    public delegate void IsRelationPresent3CompletedEventHandler(object sender, IsRelationPresent3CompletedEventArgs e);
    /// <summary>
    /// First of five LogIn handlers; all five, and GetLoginData, deliver a LoginResponse.
    /// </summary>
    public delegate void LogInCompletedEventHandler(object sender, LogInCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; LoginResponse.
    /// </summary>
    public delegate void LogIn1CompletedEventHandler(object sender, LogIn1CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; LoginResponse.
    /// </summary>
    public delegate void LogIn2CompletedEventHandler(object sender, LogIn2CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; LoginResponse.
    /// </summary>
    public delegate void LogIn3CompletedEventHandler(object sender, LogIn3CompletedEventArgs e);
    /// <summary>
    /// Last numbered variant; LoginResponse.
    /// </summary>
    public delegate void LogIn4CompletedEventHandler(object sender, LogIn4CompletedEventArgs e);
    /// <summary>
    /// LoginResponse, like the LogIn handlers.
    /// </summary>
    public delegate void GetLoginDataCompletedEventHandler(object sender, GetLoginDataCompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void LogOutCompletedEventHandler(object sender, LogOutCompletedEventArgs e);
    /// <summary>
    /// Users arrive as an ItemResponse.
    /// </summary>
    public delegate void GetUsersCompletedEventHandler(object sender, GetUsersCompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void SaveUsersCompletedEventHandler(object sender, SaveUsersCompletedEventArgs e);
    /// <summary>
    /// First of three welcome-email handlers, all ending in GeneralResponse.
    /// </summary>
    public delegate void SendWelcomeEmailToUsersCompletedEventHandler(object sender, SendWelcomeEmailToUsersCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SendWelcomeEmailToUsers1CompletedEventHandler(object sender, SendWelcomeEmailToUsers1CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SendWelcomeEmailToUsers2CompletedEventHandler(object sender, SendWelcomeEmailToUsers2CompletedEventArgs e);
    /// <summary>
    /// Groups arrive as an ItemResponse.
    /// </summary>
    public delegate void GetGroupsCompletedEventHandler(object sender, GetGroupsCompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void SaveGroupsCompletedEventHandler(object sender, SaveGroupsCompletedEventArgs e);
    /// <summary>
    /// GeneralResponse, as for saving groups.
    /// </summary>
    public delegate void RemoveGroupsCompletedEventHandler(object sender, RemoveGroupsCompletedEventArgs e);
    /// <summary>
    /// ItemResponse; the count handler below delivers ItemCountResponse instead.
    /// </summary>
    public delegate void SearchItemsCompletedEventHandler(object sender, SearchItemsCompletedEventArgs e);
    /// <summary>
    /// e.Result is an ItemCountResponse.
    /// </summary>
    public delegate void SearchItemsCountCompletedEventHandler(object sender, SearchItemsCountCompletedEventArgs e);
    /// <summary>
    /// e.Result is an ItemResponse.
    /// </summary>
    public delegate void GetItemsCompletedEventHandler(object sender, GetItemsCompletedEventArgs e);
    /// <summary>
    /// First of five SaveItems handlers, all ending in GeneralResponse.
    /// </summary>
    public delegate void SaveItemsCompletedEventHandler(object sender, SaveItemsCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SaveItems1CompletedEventHandler(object sender, SaveItems1CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SaveItems2CompletedEventHandler(object sender, SaveItems2CompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SaveItems3CompletedEventHandler(object sender, SaveItems3CompletedEventArgs e);
    /// <summary>
    /// Last numbered variant; GeneralResponse.
    /// </summary>
    public delegate void SaveItems4CompletedEventHandler(object sender, SaveItems4CompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void SaveExchangeEmailCompletedEventHandler(object sender, SaveExchangeEmailCompletedEventArgs e);
    /// <summary>
    /// GeneralResponse, as for all four item-removal handlers.
    /// </summary>
    public delegate void RemoveItemCompletedEventHandler(object sender, RemoveItemCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void RemoveItem1CompletedEventHandler(object sender, RemoveItem1CompletedEventArgs e);
    /// <summary>
    /// GeneralResponse.
    /// </summary>
    public delegate void RemoveItemsCompletedEventHandler(object sender, RemoveItemsCompletedEventArgs e);
    /// <summary>
    /// Numbered variant; GeneralResponse.
    /// </summary>
    public delegate void RemoveItems1CompletedEventHandler(object sender, RemoveItems1CompletedEventArgs e);
    /// <summary>
    /// e.Result is a GeneralResponse.
    /// </summary>
    public delegate void ReserveItemRemoveCompletedEventHandler(object sender, ReserveItemRemoveCompletedEventArgs e);
    /// <summary>
    /// ItemResponse; the count handler below delivers ItemCountResponse.
    /// </summary>
    public delegate void GetRelatedItemsCompletedEventHandler(object sender, GetRelatedItemsCompletedEventArgs e);
    /// <summary>
    /// e.Result is an ItemCountResponse.
    /// </summary>
    public delegate void GetRelatedItemsCountCompletedEventHandler(object sender, GetRelatedItemsCountCompletedEventArgs e);
    /// <summary>
    /// e.Result is an ItemCountResponse.
    /// </summary>
    public delegate void GetItemCountCompletedEventHandler(object sender, GetItemCountCompletedEventArgs e);
    /// <summary>
    /// ItemResponse; QueryAmount delivers ItemCountResponse instead.
    /// </summary>
    public delegate void QueryCompletedEventHandler(object sender, QueryCompletedEventArgs e);
    /// <summary>
    /// e.Result is an ItemCountResponse.
    /// </summary>
    public delegate void QueryAmountCompletedEventHandler(object sender, QueryAmountCompletedEventArgs e);
    /// <summary>
    /// ItemResponse; the count variant at the top of this list delivers ItemCountResponse.
    /// </summary>
    public delegate void SearchItemsIntoDataSetCompletedEventHandler(object sender, SearchItemsIntoDataSetCompletedEventArgs e);

    public partial class SearchItemsIntoDataSetCountCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Raw values handed over when the call finishes; only element 0 is ever read, and the
        /// array is kept as given, not copied.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Internal, so only code in this assembly creates it; exception, cancelled and userState
        /// go to AsyncCompletedEventArgs, which exposes them as Error, Cancelled and UserState.
        /// </summary>
        internal SearchItemsIntoDataSetCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs first: after a failed call reading Result throws a
        /// TargetInvocationException with Error as its inner exception, after a cancelled one an
        /// InvalidOperationException; only a successful call yields results[0] cast to
        /// ItemCountResponse, and a null element gives a null Result.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class GetItemsChecksumCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemsChecksumCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Casts results[0] to ChecksumResponse on every read; an element of another type throws
        /// InvalidCastException.
        /// </summary>
        public ChecksumResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ChecksumResponse)(this.results[0])); } }
    }

    public partial class GetDatabaseColumnsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDatabaseColumnsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ColumnResponse after the error and cancel checks; check e.Error first to avoid the
        /// exception.
        /// </summary>
        public ColumnResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ColumnResponse)(this.results[0])); } }
    }

    public partial class GetDatabaseColumns1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDatabaseColumns1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same ColumnResponse as GetDatabaseColumns, so one helper taking ColumnResponse can serve
        /// both handlers.
        /// </summary>
        public ColumnResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ColumnResponse)(this.results[0])); } }
    }

    public partial class FullTextSearchCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FullTextSearchCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse; reading Result after a failure throws rather than returning null.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class FullTextSearch1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FullTextSearch1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Numbered variant with the same ItemResponse as FullTextSearch.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class FullTextSearchCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FullTextSearchCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Count variant: ItemCountResponse, the same type as SearchItemsCount and GetItemCount.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class GetRecentlyChangedItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetRecentlyChangedItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse; nothing is cached, each read re-checks and re-casts results[0].
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class GetChangedItemsIdentifiersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetChangedItemsIdentifiersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Identifiers come back in an ItemResponse, not a Guid array;
        /// DetermineReferencedIdentifiers uses GuidArrayResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class GetItemsLastChangeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemsLastChangeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LastChangeResponse; a cancelled call makes this getter throw InvalidOperationException.
        /// </summary>
        public LastChangeResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LastChangeResponse)(this.results[0])); } }
    }

    public partial class GetItemHistoryCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemHistoryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse, read from element 0 only.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class GetObjectTypesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetObjectTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse after the error and cancel checks.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class CanUserEditItemCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserEditItemCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse; Cancelled true makes this read throw, so test it before touching
        /// Result.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CanUserRemoveItemCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserRemoveItemCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse, as for the other CanUser checks.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CanUserViewItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserViewItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Plural check, still a single BooleanResponse for the whole call.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CanUserCreateItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserCreateItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CanUserEditItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserEditItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse, one answer for the whole call.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CanUserRemoveItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanUserRemoveItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse; a failed call throws here with the service error as inner exception.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class DetermineReferencedIdentifiersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DetermineReferencedIdentifiersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GuidArrayResponse, shared only with the numbered variant below.
        /// </summary>
        public GuidArrayResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GuidArrayResponse)(this.results[0])); } }
    }

    public partial class DetermineReferencedIdentifiers1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DetermineReferencedIdentifiers1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same GuidArrayResponse as DetermineReferencedIdentifiers.
        /// </summary>
        public GuidArrayResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GuidArrayResponse)(this.results[0])); } }
    }

    public partial class ExecuteScalarCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ExecuteScalarCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ScalarResponse, also used by ExecuteScalarValuedFunction.
        /// </summary>
        public ScalarResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ScalarResponse)(this.results[0])); } }
    }

    public partial class ExecuteProcedureCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ExecuteProcedureCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Procedure output arrives as an ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class ExecuteScalarValuedFunctionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ExecuteScalarValuedFunctionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ScalarResponse, matching ExecuteScalar.
        /// </summary>
        public ScalarResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ScalarResponse)(this.results[0])); } }
    }

    public partial class ExecuteTableValuedFunctionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ExecuteTableValuedFunctionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Table output arrives as an ItemResponse, matching ExecuteProcedure.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SaveItemAttachmentCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItemAttachmentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SaveAttachmentResponse, the only event here with that type.
        /// </summary>
        public SaveAttachmentResponse Result { get { this.RaiseExceptionIfNecessary(); return ((SaveAttachmentResponse)(this.results[0])); } }
    }

    public partial class GetItemAttachmentCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemAttachmentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AttachmentResponse, the only event here with that type.
        /// </summary>
        public AttachmentResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AttachmentResponse)(this.results[0])); } }
    }

    public partial class GetItemAttachmentUploadedSizeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemAttachmentUploadedSizeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AttachmentSizeResponse, shared with GetItemAttachmentSize.
        /// </summary>
        public AttachmentSizeResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AttachmentSizeResponse)(this.results[0])); } }
    }

    public partial class GetItemAttachmentSizeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemAttachmentSizeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AttachmentSizeResponse, as for the uploaded size.
        /// </summary>
        public AttachmentSizeResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AttachmentSizeResponse)(this.results[0])); } }
    }

    public partial class IsAttachmentPresentCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsAttachmentPresentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse after the error and cancel checks.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsAttachmentCompressedCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsAttachmentCompressedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class ActivateItemAttachmentRevisionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ActivateItemAttachmentRevisionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse; element 0 only, any further elements are ignored.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class RemoveAttachmentCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveAttachmentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse, unlike item removals, which give GeneralResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class CheckEmailConfigurationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CheckEmailConfigurationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse; reading it after a failed call throws rather than returning a response.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SendEmailCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendEmailCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class CreateEmailCampaignAccountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CreateEmailCampaignAccountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetReportDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetReportDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Report data as an ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class GetDataFromPohodaForImportCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDataFromPohodaForImportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// PohodaSynchronizationResponse, the same type the import and update events use.
        /// </summary>
        public PohodaSynchronizationResponse Result { get { this.RaiseExceptionIfNecessary(); return ((PohodaSynchronizationResponse)(this.results[0])); } }
    }

    public partial class ImportDataIntoPohodaCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ImportDataIntoPohodaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// PohodaSynchronizationResponse.
        /// </summary>
        public PohodaSynchronizationResponse Result { get { this.RaiseExceptionIfNecessary(); return ((PohodaSynchronizationResponse)(this.results[0])); } }
    }

    public partial class UpdatePohodaDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdatePohodaDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// PohodaSynchronizationResponse; a cancelled call throws here.
        /// </summary>
        public PohodaSynchronizationResponse Result { get { this.RaiseExceptionIfNecessary(); return ((PohodaSynchronizationResponse)(this.results[0])); } }
    }

    public partial class ObtainQuickBooksApiAccessTokenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ObtainQuickBooksApiAccessTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringResponse.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class ObtainQuickBooksApiAccessToken1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ObtainQuickBooksApiAccessToken1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Numbered variant, same StringResponse.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class UnauthorizeQuickBooksCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UnauthorizeQuickBooksCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse rather than a token.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class ObtainShoppingApiTokenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ObtainShoppingApiTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SecuredDataApiTokenResponse, shared by all three token events.
        /// </summary>
        public SecuredDataApiTokenResponse Result { get { this.RaiseExceptionIfNecessary(); return ((SecuredDataApiTokenResponse)(this.results[0])); } }
    }

    public partial class ObtainCommonDataApiTokenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ObtainCommonDataApiTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SecuredDataApiTokenResponse.
        /// </summary>
        public SecuredDataApiTokenResponse Result { get { this.RaiseExceptionIfNecessary(); return ((SecuredDataApiTokenResponse)(this.results[0])); } }
    }

    public partial class ObtainSecuredDataApiTokenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ObtainSecuredDataApiTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// SecuredDataApiTokenResponse; a null element gives a null Result.
        /// </summary>
        public SecuredDataApiTokenResponse Result { get { this.RaiseExceptionIfNecessary(); return ((SecuredDataApiTokenResponse)(this.results[0])); } }
    }

    public partial class CheckStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CheckStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// CheckStatusMethodResponse, shared only with CheckStatus1.
        /// </summary>
        public CheckStatusMethodResponse Result { get { this.RaiseExceptionIfNecessary(); return ((CheckStatusMethodResponse)(this.results[0])); } }
    }

    public partial class CheckStatus1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CheckStatus1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same CheckStatusMethodResponse as CheckStatus.
        /// </summary>
        public CheckStatusMethodResponse Result { get { this.RaiseExceptionIfNecessary(); return ((CheckStatusMethodResponse)(this.results[0])); } }
    }

    public partial class GetInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// InfoResponse, shared with GetInfo1.
        /// </summary>
        public InfoResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InfoResponse)(this.results[0])); } }
    }

    public partial class GetInfo1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetInfo1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// InfoResponse.
        /// </summary>
        public InfoResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InfoResponse)(this.results[0])); } }
    }

    public partial class GetChangeLogCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetChangeLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ChangeLogResponse, the only event here with that type.
        /// </summary>
        public ChangeLogResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ChangeLogResponse)(this.results[0])); } }
    }

    public partial class GetLicenseInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLicenseInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LicenseResponse, the only event here with that type.
        /// </summary>
        public LicenseResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LicenseResponse)(this.results[0])); } }
    }

    public partial class DownloadLicenceKeyNowCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DownloadLicenceKeyNowCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class DownloadLicenceKeyNow1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DownloadLicenceKeyNow1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Numbered variant, same GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetLatestAvailableVersionNowCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLatestAvailableVersionNowCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AvailableVersionResponse, shared with the numbered and current-version events.
        /// </summary>
        public AvailableVersionResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AvailableVersionResponse)(this.results[0])); } }
    }

    public partial class GetLatestAvailableVersionNow1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLatestAvailableVersionNow1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AvailableVersionResponse.
        /// </summary>
        public AvailableVersionResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AvailableVersionResponse)(this.results[0])); } }
    }

    public partial class GetCurrentAvailableVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetCurrentAvailableVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// AvailableVersionResponse, as for the latest-version events.
        /// </summary>
        public AvailableVersionResponse Result { get { this.RaiseExceptionIfNecessary(); return ((AvailableVersionResponse)(this.results[0])); } }
    }

    public partial class ApproveVersionForUpdateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ApproveVersionForUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetNewWebServiceAddressAfterMovingCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetNewWebServiceAddressAfterMovingCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringResponse; a failed call throws TargetInvocationException here.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class GetCurrentDbSizeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetCurrentDbSizeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// DecimalResponse, the only event here with that type.
        /// </summary>
        public DecimalResponse Result { get { this.RaiseExceptionIfNecessary(); return ((DecimalResponse)(this.results[0])); } }
    }

    public partial class IsDbCapacityFullCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsDbCapacityFullCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class GetVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A plain string cast from results[0], not a response object, so there is no response
        /// wrapper to inspect, only the text or null.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class GetModuleVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetModuleVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringResponse, unlike GetVersion's plain string.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class GetFolderListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetFolderListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringArrayResponse, shared with GetLogFiles.
        /// </summary>
        public StringArrayResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringArrayResponse)(this.results[0])); } }
    }

    public partial class GetLogFilesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLogFilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringArrayResponse.
        /// </summary>
        public StringArrayResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringArrayResponse)(this.results[0])); } }
    }

    public partial class ReadLogFileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReadLogFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringResponse.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class GetComputerFingerprintCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetComputerFingerprintCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// StringResponse; each read re-checks Error and Cancelled.
        /// </summary>
        public StringResponse Result { get { this.RaiseExceptionIfNecessary(); return ((StringResponse)(this.results[0])); } }
    }

    public partial class GetAdditionalFieldsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetAdditionalFieldsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SaveAdditionalFieldsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveAdditionalFieldsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveAdditionalFieldsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveAdditionalFieldsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class CanRemoveAdditionalFieldCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CanRemoveAdditionalFieldCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse, whereas the actual removal event gives GeneralResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class RemoveWorkFlowModelCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveWorkFlowModelCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveWorkFlowStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveWorkFlowStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse, as for RemoveWorkFlowModel.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class EvaluateConditionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal EvaluateConditionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse after the error and cancel checks.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsAdminCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsAdminCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsRelationPresentCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsRelationPresentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse; all four IsRelationPresent events read it the same way.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsRelationPresent1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsRelationPresent1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsRelationPresent2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsRelationPresent2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class IsRelationPresent3CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsRelationPresent3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// BooleanResponse.
        /// </summary>
        public BooleanResponse Result { get { this.RaiseExceptionIfNecessary(); return ((BooleanResponse)(this.results[0])); } }
    }

    public partial class LogInCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogInCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse, shared by all five LogIn events and GetLoginData.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class LogIn1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogIn1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class LogIn2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogIn2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class LogIn3CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogIn3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class LogIn4CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogIn4CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse; a cancelled call throws InvalidOperationException here.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class GetLoginDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLoginDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// LoginResponse, the same type the LogIn events use.
        /// </summary>
        public LoginResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LoginResponse)(this.results[0])); } }
    }

    public partial class LogOutCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LogOutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetUsersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Users as an ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SaveUsersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SendWelcomeEmailToUsersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendWelcomeEmailToUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse, as for both numbered variants.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SendWelcomeEmailToUsers1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendWelcomeEmailToUsers1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SendWelcomeEmailToUsers2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendWelcomeEmailToUsers2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class ChangeMyDetailsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ChangeMyDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class ChangeUserPasswordCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ChangeUserPasswordCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse; a failed call throws here rather than returning a response.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetGroupsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Groups as an ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SaveGroupsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveGroupsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SearchItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SearchItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse; the count event below uses ItemCountResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SearchItemsCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SearchItemsCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemCountResponse.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class GetItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class SaveItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse, as for all five SaveItems events.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SaveItems1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItems1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SaveItems2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItems2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SaveItems3CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItems3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SaveItems4CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveItems4CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class SaveExchangeEmailCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveExchangeEmailCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class ConvertExchangeEmailCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ConvertExchangeEmailCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse, whereas SaveExchangeEmail gives GeneralResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class RemoveItemCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveItemCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveItem1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveItem1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class RemoveItems1CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RemoveItems1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class ReserveItemRemoveCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReserveItemRemoveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GeneralResponse.
        /// </summary>
        public GeneralResponse Result { get { this.RaiseExceptionIfNecessary(); return ((GeneralResponse)(this.results[0])); } }
    }

    public partial class GetRelatedItemsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetRelatedItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class GetRelatedItemsCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetRelatedItemsCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemCountResponse.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class GetItemCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetItemCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemCountResponse.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class QueryCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal QueryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse; QueryAmount gives ItemCountResponse.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

    public partial class QueryAmountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal QueryAmountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemCountResponse.
        /// </summary>
        public ItemCountResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemCountResponse)(this.results[0])); } }
    }

    public partial class SearchItemsIntoDataSetCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SearchItemsIntoDataSetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// ItemResponse; a cancelled call throws here, so check Cancelled first.
        /// </summary>
        public ItemResponse Result { get { this.RaiseExceptionIfNecessary(); return ((ItemResponse)(this.results[0])); } }
    }

}
