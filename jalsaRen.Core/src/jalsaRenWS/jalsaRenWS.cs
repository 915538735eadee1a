namespace jalsaRen.Core.jalsaRenWS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="jalsaRenWSSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenseBundleBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemAttachmentBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DictionaryEntry[]))]
    public partial class jalsaRenWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SearchItemsIntoDataSetCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemsChecksumOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDatabaseColumnsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDatabaseColumns1OperationCompleted;
        
        private System.Threading.SendOrPostCallback FullTextSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback FullTextSearch1OperationCompleted;
        
        private System.Threading.SendOrPostCallback FullTextSearchCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRecentlyChangedItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChangedItemsIdentifiersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemsLastChangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetObjectTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserEditItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserRemoveItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserViewItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserCreateItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserEditItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanUserRemoveItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DetermineReferencedIdentifiersOperationCompleted;
        
        private System.Threading.SendOrPostCallback DetermineReferencedIdentifiers1OperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteScalarOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteProcedureOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteScalarValuedFunctionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteTableValuedFunctionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItemAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemAttachmentUploadedSizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemAttachmentSizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsAttachmentPresentOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsAttachmentCompressedOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateItemAttachmentRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckEmailConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateEmailCampaignAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReportDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDataFromPohodaForImportOperationCompleted;
        
        private System.Threading.SendOrPostCallback ImportDataIntoPohodaOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePohodaDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObtainQuickBooksApiAccessTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObtainQuickBooksApiAccessToken1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UnauthorizeQuickBooksOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObtainShoppingApiTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObtainCommonDataApiTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObtainSecuredDataApiTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChangeLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLicenseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadLicenceKeyNowOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadLicenceKeyNow1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestAvailableVersionNowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestAvailableVersionNow1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentAvailableVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApproveVersionForUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNewWebServiceAddressAfterMovingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentDbSizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsDbCapacityFullOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModuleVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReadLogFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetComputerFingerprintOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAdditionalFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveAdditionalFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveAdditionalFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CanRemoveAdditionalFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveWorkFlowModelOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveWorkFlowStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback EvaluateConditionOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsAdminOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsRelationPresentOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsRelationPresent1OperationCompleted;
        
        private System.Threading.SendOrPostCallback IsRelationPresent2OperationCompleted;
        
        private System.Threading.SendOrPostCallback IsRelationPresent3OperationCompleted;
        
        private System.Threading.SendOrPostCallback LogInOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogIn1OperationCompleted;
        
        private System.Threading.SendOrPostCallback LogIn2OperationCompleted;
        
        private System.Threading.SendOrPostCallback LogIn3OperationCompleted;
        
        private System.Threading.SendOrPostCallback LogIn4OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLoginDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogOutOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendWelcomeEmailToUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendWelcomeEmailToUsers1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SendWelcomeEmailToUsers2OperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeMyDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchItemsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItems1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItems2OperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItems3OperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveItems4OperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveExchangeEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConvertExchangeEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveItem1OperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveItems1OperationCompleted;
        
        private System.Threading.SendOrPostCallback ReserveItemRemoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRelatedItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRelatedItemsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetItemCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback QueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback QueryAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchItemsIntoDataSetOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public jalsaRenWS() {
            this.Url = global::jalsaRen.Core.Properties.Settings.Default.jalsaRen_Shared_jalsaRenWS_jalsaRenWS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event SearchItemsIntoDataSetCountCompletedEventHandler SearchItemsIntoDataSetCountCompleted;
        
        public event GetItemsChecksumCompletedEventHandler GetItemsChecksumCompleted;
        
        public event GetDatabaseColumnsCompletedEventHandler GetDatabaseColumnsCompleted;
        
        public event GetDatabaseColumns1CompletedEventHandler GetDatabaseColumns1Completed;
        
        public event FullTextSearchCompletedEventHandler FullTextSearchCompleted;
        
        public event FullTextSearch1CompletedEventHandler FullTextSearch1Completed;
        
        public event FullTextSearchCountCompletedEventHandler FullTextSearchCountCompleted;
        
        public event GetRecentlyChangedItemsCompletedEventHandler GetRecentlyChangedItemsCompleted;
        
        public event GetChangedItemsIdentifiersCompletedEventHandler GetChangedItemsIdentifiersCompleted;
        
        public event GetItemsLastChangeCompletedEventHandler GetItemsLastChangeCompleted;
        
        public event GetItemHistoryCompletedEventHandler GetItemHistoryCompleted;
        
        public event GetObjectTypesCompletedEventHandler GetObjectTypesCompleted;
        
        public event CanUserEditItemCompletedEventHandler CanUserEditItemCompleted;
        
        public event CanUserRemoveItemCompletedEventHandler CanUserRemoveItemCompleted;
        
        public event CanUserViewItemsCompletedEventHandler CanUserViewItemsCompleted;
        
        public event CanUserCreateItemsCompletedEventHandler CanUserCreateItemsCompleted;
        
        public event CanUserEditItemsCompletedEventHandler CanUserEditItemsCompleted;
        
        public event CanUserRemoveItemsCompletedEventHandler CanUserRemoveItemsCompleted;
        
        public event DetermineReferencedIdentifiersCompletedEventHandler DetermineReferencedIdentifiersCompleted;
        
        public event DetermineReferencedIdentifiers1CompletedEventHandler DetermineReferencedIdentifiers1Completed;
        
        public event ExecuteScalarCompletedEventHandler ExecuteScalarCompleted;
        
        public event ExecuteProcedureCompletedEventHandler ExecuteProcedureCompleted;
        
        public event ExecuteScalarValuedFunctionCompletedEventHandler ExecuteScalarValuedFunctionCompleted;
        
        public event ExecuteTableValuedFunctionCompletedEventHandler ExecuteTableValuedFunctionCompleted;
        
        public event SaveItemAttachmentCompletedEventHandler SaveItemAttachmentCompleted;
        
        public event GetItemAttachmentCompletedEventHandler GetItemAttachmentCompleted;
        
        public event GetItemAttachmentUploadedSizeCompletedEventHandler GetItemAttachmentUploadedSizeCompleted;
        
        public event GetItemAttachmentSizeCompletedEventHandler GetItemAttachmentSizeCompleted;
        
        public event IsAttachmentPresentCompletedEventHandler IsAttachmentPresentCompleted;
        
        public event IsAttachmentCompressedCompletedEventHandler IsAttachmentCompressedCompleted;
        
        public event ActivateItemAttachmentRevisionCompletedEventHandler ActivateItemAttachmentRevisionCompleted;
        
        public event RemoveAttachmentCompletedEventHandler RemoveAttachmentCompleted;
        
        public event CheckEmailConfigurationCompletedEventHandler CheckEmailConfigurationCompleted;
        
        public event SendEmailCompletedEventHandler SendEmailCompleted;
        
        public event CreateEmailCampaignAccountCompletedEventHandler CreateEmailCampaignAccountCompleted;
        
        public event GetReportDataCompletedEventHandler GetReportDataCompleted;
        
        public event GetDataFromPohodaForImportCompletedEventHandler GetDataFromPohodaForImportCompleted;
        
        public event ImportDataIntoPohodaCompletedEventHandler ImportDataIntoPohodaCompleted;
        
        public event UpdatePohodaDataCompletedEventHandler UpdatePohodaDataCompleted;
        
        public event ObtainQuickBooksApiAccessTokenCompletedEventHandler ObtainQuickBooksApiAccessTokenCompleted;
        
        public event ObtainQuickBooksApiAccessToken1CompletedEventHandler ObtainQuickBooksApiAccessToken1Completed;
        
        public event UnauthorizeQuickBooksCompletedEventHandler UnauthorizeQuickBooksCompleted;
        
        public event ObtainShoppingApiTokenCompletedEventHandler ObtainShoppingApiTokenCompleted;
        
        public event ObtainCommonDataApiTokenCompletedEventHandler ObtainCommonDataApiTokenCompleted;
        
        public event ObtainSecuredDataApiTokenCompletedEventHandler ObtainSecuredDataApiTokenCompleted;
        
        public event CheckStatusCompletedEventHandler CheckStatusCompleted;
        
        public event CheckStatus1CompletedEventHandler CheckStatus1Completed;
        
        public event GetInfoCompletedEventHandler GetInfoCompleted;
        
        public event GetInfo1CompletedEventHandler GetInfo1Completed;
        
        public event GetChangeLogCompletedEventHandler GetChangeLogCompleted;
        
        public event GetLicenseInfoCompletedEventHandler GetLicenseInfoCompleted;
        
        public event DownloadLicenceKeyNowCompletedEventHandler DownloadLicenceKeyNowCompleted;
        
        public event DownloadLicenceKeyNow1CompletedEventHandler DownloadLicenceKeyNow1Completed;
        
        public event GetLatestAvailableVersionNowCompletedEventHandler GetLatestAvailableVersionNowCompleted;
        
        public event GetLatestAvailableVersionNow1CompletedEventHandler GetLatestAvailableVersionNow1Completed;
        
        public event GetCurrentAvailableVersionCompletedEventHandler GetCurrentAvailableVersionCompleted;
        
        public event ApproveVersionForUpdateCompletedEventHandler ApproveVersionForUpdateCompleted;
        
        public event GetNewWebServiceAddressAfterMovingCompletedEventHandler GetNewWebServiceAddressAfterMovingCompleted;
        
        public event GetCurrentDbSizeCompletedEventHandler GetCurrentDbSizeCompleted;
        
        public event IsDbCapacityFullCompletedEventHandler IsDbCapacityFullCompleted;
        
        public event GetVersionCompletedEventHandler GetVersionCompleted;
        
        public event GetModuleVersionCompletedEventHandler GetModuleVersionCompleted;
        
        public event GetFolderListCompletedEventHandler GetFolderListCompleted;
        
        public event GetLogFilesCompletedEventHandler GetLogFilesCompleted;
        
        public event ReadLogFileCompletedEventHandler ReadLogFileCompleted;
        
        public event GetComputerFingerprintCompletedEventHandler GetComputerFingerprintCompleted;
        
        public event GetAdditionalFieldsCompletedEventHandler GetAdditionalFieldsCompleted;
        
        public event SaveAdditionalFieldsCompletedEventHandler SaveAdditionalFieldsCompleted;
        
        public event RemoveAdditionalFieldsCompletedEventHandler RemoveAdditionalFieldsCompleted;
        
        public event CanRemoveAdditionalFieldCompletedEventHandler CanRemoveAdditionalFieldCompleted;
        
        public event RemoveWorkFlowModelCompletedEventHandler RemoveWorkFlowModelCompleted;
        
        public event RemoveWorkFlowStateCompletedEventHandler RemoveWorkFlowStateCompleted;
        
        public event EvaluateConditionCompletedEventHandler EvaluateConditionCompleted;
        
        public event IsAdminCompletedEventHandler IsAdminCompleted;
        
        public event IsRelationPresentCompletedEventHandler IsRelationPresentCompleted;
        
        public event IsRelationPresent1CompletedEventHandler IsRelationPresent1Completed;
        
        public event IsRelationPresent2CompletedEventHandler IsRelationPresent2Completed;
        
        public event IsRelationPresent3CompletedEventHandler IsRelationPresent3Completed;
        
        public event LogInCompletedEventHandler LogInCompleted;
        
        public event LogIn1CompletedEventHandler LogIn1Completed;
        
        public event LogIn2CompletedEventHandler LogIn2Completed;
        
        public event LogIn3CompletedEventHandler LogIn3Completed;
        
        public event LogIn4CompletedEventHandler LogIn4Completed;
        
        public event GetLoginDataCompletedEventHandler GetLoginDataCompleted;
        
        public event LogOutCompletedEventHandler LogOutCompleted;
        
        public event GetUsersCompletedEventHandler GetUsersCompleted;
        
        public event SaveUsersCompletedEventHandler SaveUsersCompleted;
        
        public event SendWelcomeEmailToUsersCompletedEventHandler SendWelcomeEmailToUsersCompleted;
        
        public event SendWelcomeEmailToUsers1CompletedEventHandler SendWelcomeEmailToUsers1Completed;
        
        public event SendWelcomeEmailToUsers2CompletedEventHandler SendWelcomeEmailToUsers2Completed;
        
        public event ChangeMyDetailsCompletedEventHandler ChangeMyDetailsCompleted;
        
        public event ChangeUserPasswordCompletedEventHandler ChangeUserPasswordCompleted;
        
        public event GetGroupsCompletedEventHandler GetGroupsCompleted;
        
        public event SaveGroupsCompletedEventHandler SaveGroupsCompleted;
        
        public event RemoveGroupsCompletedEventHandler RemoveGroupsCompleted;
        
        public event SearchItemsCompletedEventHandler SearchItemsCompleted;
        
        public event SearchItemsCountCompletedEventHandler SearchItemsCountCompleted;
        
        public event GetItemsCompletedEventHandler GetItemsCompleted;
        
        public event SaveItemsCompletedEventHandler SaveItemsCompleted;
        
        public event SaveItems1CompletedEventHandler SaveItems1Completed;
        
        public event SaveItems2CompletedEventHandler SaveItems2Completed;
        
        public event SaveItems3CompletedEventHandler SaveItems3Completed;
        
        public event SaveItems4CompletedEventHandler SaveItems4Completed;
        
        public event SaveExchangeEmailCompletedEventHandler SaveExchangeEmailCompleted;
        
        public event ConvertExchangeEmailCompletedEventHandler ConvertExchangeEmailCompleted;
        
        public event RemoveItemCompletedEventHandler RemoveItemCompleted;
        
        public event RemoveItem1CompletedEventHandler RemoveItem1Completed;
        
        public event RemoveItemsCompletedEventHandler RemoveItemsCompleted;
        
        public event RemoveItems1CompletedEventHandler RemoveItems1Completed;
        
        public event ReserveItemRemoveCompletedEventHandler ReserveItemRemoveCompleted;
        
        public event GetRelatedItemsCompletedEventHandler GetRelatedItemsCompleted;
        
        public event GetRelatedItemsCountCompletedEventHandler GetRelatedItemsCountCompleted;
        
        public event GetItemCountCompletedEventHandler GetItemCountCompleted;
        
        public event QueryCompletedEventHandler QueryCompleted;
        
        public event QueryAmountCompletedEventHandler QueryAmountCompleted;
        
        public event SearchItemsIntoDataSetCompletedEventHandler SearchItemsIntoDataSetCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SearchItemsIntoDataSetCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemCountResponse SearchItemsIntoDataSetCount(System.Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters) {
            object[] results = this.Invoke("SearchItemsIntoDataSetCount", new object[] {
                        SID,
                        ItemType,
                        JoinedTables,
                        ReturnFields,
                        Filter,
                        StartAt,
                        Limit,
                        Order,
                        queryParameters});
            return ((ItemCountResponse)(results[0]));
        }
        
        public void SearchItemsIntoDataSetCountAsync(System.Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters) {
            this.SearchItemsIntoDataSetCountAsync(SID, ItemType, JoinedTables, ReturnFields, Filter, StartAt, Limit, Order, queryParameters, null);
        }
        
        public void SearchItemsIntoDataSetCountAsync(System.Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters, object userState) {
            if ((this.SearchItemsIntoDataSetCountOperationCompleted == null)) {
                this.SearchItemsIntoDataSetCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchItemsIntoDataSetCountOperationCompleted);
            }
            this.InvokeAsync("SearchItemsIntoDataSetCount", new object[] {
                        SID,
                        ItemType,
                        JoinedTables,
                        ReturnFields,
                        Filter,
                        StartAt,
                        Limit,
                        Order,
                        queryParameters}, this.SearchItemsIntoDataSetCountOperationCompleted, userState);
        }
        
        private void OnSearchItemsIntoDataSetCountOperationCompleted(object arg) {
            if ((this.SearchItemsIntoDataSetCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchItemsIntoDataSetCountCompleted(this, new SearchItemsIntoDataSetCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemsChecksum", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ChecksumResponse GetItemsChecksum(System.Guid sessionId, string itemType, System.DateTime till) {
            object[] results = this.Invoke("GetItemsChecksum", new object[] {
                        sessionId,
                        itemType,
                        till});
            return ((ChecksumResponse)(results[0]));
        }
        
        public void GetItemsChecksumAsync(System.Guid sessionId, string itemType, System.DateTime till) {
            this.GetItemsChecksumAsync(sessionId, itemType, till, null);
        }
        
        public void GetItemsChecksumAsync(System.Guid sessionId, string itemType, System.DateTime till, object userState) {
            if ((this.GetItemsChecksumOperationCompleted == null)) {
                this.GetItemsChecksumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetItemsChecksumOperationCompleted);
            }
            this.InvokeAsync("GetItemsChecksum", new object[] {
                        sessionId,
                        itemType,
                        till}, this.GetItemsChecksumOperationCompleted, userState);
        }
        
        private void OnGetItemsChecksumOperationCompleted(object arg) {
            if ((this.GetItemsChecksumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetItemsChecksumCompleted(this, new GetItemsChecksumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDatabaseColumns", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnResponse GetDatabaseColumns(System.Guid sessionId, string itemType) {
            object[] results = this.Invoke("GetDatabaseColumns", new object[] {
                        sessionId,
                        itemType});
            return ((ColumnResponse)(results[0]));
        }
        
        public void GetDatabaseColumnsAsync(System.Guid sessionId, string itemType) {
            this.GetDatabaseColumnsAsync(sessionId, itemType, null);
        }
        
        public void GetDatabaseColumnsAsync(System.Guid sessionId, string itemType, object userState) {
            if ((this.GetDatabaseColumnsOperationCompleted == null)) {
                this.GetDatabaseColumnsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseColumnsOperationCompleted);
            }
            this.InvokeAsync("GetDatabaseColumns", new object[] {
                        sessionId,
                        itemType}, this.GetDatabaseColumnsOperationCompleted, userState);
        }
        
        private void OnGetDatabaseColumnsOperationCompleted(object arg) {
            if ((this.GetDatabaseColumnsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDatabaseColumnsCompleted(this, new GetDatabaseColumnsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="GetDatabaseColumns1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDatabaseColumnsWithIncludeServerColumns", RequestElementName="GetDatabaseColumnsWithIncludeServerColumns", RequestNamespace="http://tempuri.org/", ResponseElementName="GetDatabaseColumnsWithIncludeServerColumnsResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDatabaseColumnsWithIncludeServerColumnsResult")]
        public ColumnResponse GetDatabaseColumns(System.Guid sessionId, string itemType, bool includeServerColumns) {
            object[] results = this.Invoke("GetDatabaseColumns1", new object[] {
                        sessionId,
                        itemType,
                        includeServerColumns});
            return ((ColumnResponse)(results[0]));
        }
        
        public void GetDatabaseColumns1Async(System.Guid sessionId, string itemType, bool includeServerColumns) {
            this.GetDatabaseColumns1Async(sessionId, itemType, includeServerColumns, null);
        }
        
        public void GetDatabaseColumns1Async(System.Guid sessionId, string itemType, bool includeServerColumns, object userState) {
            if ((this.GetDatabaseColumns1OperationCompleted == null)) {
                this.GetDatabaseColumns1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatabaseColumns1OperationCompleted);
            }
            this.InvokeAsync("GetDatabaseColumns1", new object[] {
                        sessionId,
                        itemType,
                        includeServerColumns}, this.GetDatabaseColumns1OperationCompleted, userState);
        }
        
        private void OnGetDatabaseColumns1OperationCompleted(object arg) {
            if ((this.GetDatabaseColumns1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDatabaseColumns1Completed(this, new GetDatabaseColumns1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FullTextSearch", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse FullTextSearch(System.Guid SID, string Query) {
            object[] results = this.Invoke("FullTextSearch", new object[] {
                        SID,
                        Query});
            return ((ItemResponse)(results[0]));
        }
        
        public void FullTextSearchAsync(System.Guid SID, string Query) {
            this.FullTextSearchAsync(SID, Query, null);
        }
        
        public void FullTextSearchAsync(System.Guid SID, string Query, object userState) {
            if ((this.FullTextSearchOperationCompleted == null)) {
                this.FullTextSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFullTextSearchOperationCompleted);
            }
            this.InvokeAsync("FullTextSearch", new object[] {
                        SID,
                        Query}, this.FullTextSearchOperationCompleted, userState);
        }
        
        private void OnFullTextSearchOperationCompleted(object arg) {
            if ((this.FullTextSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FullTextSearchCompleted(this, new FullTextSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
