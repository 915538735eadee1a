#pragma warning disable 1591

namespace jalsaRen.LicenceServer.Licence.jalsaRenLicenceService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttps", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseResponse))]
    public class jalsaRenLicenceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLicenceV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback WriteLogEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionFilesConsideringWaOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsServiceRunningOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInstallPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParticularInstallPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParticularInstallPackageByWsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestStableInstallPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetQuickBooksTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetQuickBooksTokenWithRefreshOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnauthorizeQuickBooksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShoppingTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCommonDataTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSecuredDataTokenOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public jalsaRenLicenceService() {
            this.Url = global::jalsaRen.LicenceServer.Licence.Properties.Settings.Default.jalsaRen_LicenceServer_Licence_jalsaRenLicenceService_jalsaRenLicenceService;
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
        
        /// <remarks/>
        public event GetLicenceCompletedEventHandler GetLicenceCompleted;
        
        /// <remarks/>
        public event GetLicenceV2CompletedEventHandler GetLicenceV2Completed;
        
        /// <remarks/>
        public event WriteLogEventsCompletedEventHandler WriteLogEventsCompleted;
        
        /// <remarks/>
        public event GetLatestVersionCompletedEventHandler GetLatestVersionCompleted;
        
        /// <remarks/>
        public event GetVersionFilesCompletedEventHandler GetVersionFilesCompleted;
        
        /// <remarks/>
        public event GetVersionFilesConsideringWaCompletedEventHandler GetVersionFilesConsideringWaCompleted;
        
        /// <remarks/>
        public event IsServiceRunningCompletedEventHandler IsServiceRunningCompleted;
        
        /// <remarks/>
        public event GetInstallPackageCompletedEventHandler GetInstallPackageCompleted;
        
        /// <remarks/>
        public event GetParticularInstallPackageCompletedEventHandler GetParticularInstallPackageCompleted;
        
        /// <remarks/>
        public event GetParticularInstallPackageByWsCompletedEventHandler GetParticularInstallPackageByWsCompleted;
        
        /// <remarks/>
        public event GetLatestStableInstallPackageCompletedEventHandler GetLatestStableInstallPackageCompleted;
        
        /// <remarks/>
        public event GetQuickBooksTokenCompletedEventHandler GetQuickBooksTokenCompleted;
        
        /// <remarks/>
        public event GetQuickBooksTokenWithRefreshCompletedEventHandler GetQuickBooksTokenWithRefreshCompleted;
        
        /// <remarks/>
        public event UnauthorizeQuickBooksCompletedEventHandler UnauthorizeQuickBooksCompleted;
        
        /// <remarks/>
        public event GetShoppingTokenCompletedEventHandler GetShoppingTokenCompleted;
        
        /// <remarks/>
        public event GetCommonDataTokenCompletedEventHandler GetCommonDataTokenCompleted;
        
        /// <remarks/>
        public event GetSecuredDataTokenCompletedEventHandler GetSecuredDataTokenCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetLicence", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenceKeyResponse GetLicence([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string emailkampaneczUsername, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string prevFingerprint) {
            object[] results = this.Invoke("GetLicence", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        emailkampaneczUsername,
                        prevFingerprint});
            return ((LicenceKeyResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername, string prevFingerprint) {
            this.GetLicenceAsync(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, emailkampaneczUsername, prevFingerprint, null);
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername, string prevFingerprint, object userState) {
            if ((this.GetLicenceOperationCompleted == null)) {
                this.GetLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenceOperationCompleted);
            }
            this.InvokeAsync("GetLicence", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        emailkampaneczUsername,
                        prevFingerprint}, this.GetLicenceOperationCompleted, userState);
        }
        
        private void OnGetLicenceOperationCompleted(object arg) {
            if ((this.GetLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenceCompleted(this, new GetLicenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetLicenceV2", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenceKeyResponse GetLicenceV2([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string emailkampaneczUsername, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string prevFingerprint) {
            object[] results = this.Invoke("GetLicenceV2", new object[] {
                        customerCode,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        emailkampaneczUsername,
                        prevFingerprint});
            return ((LicenceKeyResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetLicenceV2Async(string customerCode, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername, string prevFingerprint) {
            this.GetLicenceV2Async(customerCode, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, emailkampaneczUsername, prevFingerprint, null);
        }
        
        /// <remarks/>
        public void GetLicenceV2Async(string customerCode, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string emailkampaneczUsername, string prevFingerprint, object userState) {
            if ((this.GetLicenceV2OperationCompleted == null)) {
                this.GetLicenceV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenceV2OperationCompleted);
            }
            this.InvokeAsync("GetLicenceV2", new object[] {
                        customerCode,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        emailkampaneczUsername,
                        prevFingerprint}, this.GetLicenceV2OperationCompleted, userState);
        }
        
        private void OnGetLicenceV2OperationCompleted(object arg) {
            if ((this.GetLicenceV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenceV2Completed(this, new GetLicenceV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/WriteLogEvents", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WriteLogEvents([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true), System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Shared.WebService")] LoggingEventMessage[] messages) {
            this.Invoke("WriteLogEvents", new object[] {
                        messages});
        }
        
        /// <remarks/>
        public void WriteLogEventsAsync(LoggingEventMessage[] messages) {
            this.WriteLogEventsAsync(messages, null);
        }
        
        /// <remarks/>
        public void WriteLogEventsAsync(LoggingEventMessage[] messages, object userState) {
            if ((this.WriteLogEventsOperationCompleted == null)) {
                this.WriteLogEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWriteLogEventsOperationCompleted);
            }
            this.InvokeAsync("WriteLogEvents", new object[] {
                        messages}, this.WriteLogEventsOperationCompleted, userState);
        }
        
        private void OnWriteLogEventsOperationCompleted(object arg) {
            if ((this.WriteLogEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WriteLogEventsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetLatestVersion", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LatestVersionResponse GetLatestVersion([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string prevFingerprint) {
            object[] results = this.Invoke("GetLatestVersion", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        prevFingerprint});
            return ((LatestVersionResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetLatestVersionAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string prevFingerprint) {
            this.GetLatestVersionAsync(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, prevFingerprint, null);
        }
        
        /// <remarks/>
        public void GetLatestVersionAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string prevFingerprint, object userState) {
            if ((this.GetLatestVersionOperationCompleted == null)) {
                this.GetLatestVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionOperationCompleted);
            }
            this.InvokeAsync("GetLatestVersion", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        prevFingerprint}, this.GetLatestVersionOperationCompleted, userState);
        }
        
        private void OnGetLatestVersionOperationCompleted(object arg) {
            if ((this.GetLatestVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestVersionCompleted(this, new GetLatestVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetVersionFiles", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VersionFilesResponse GetVersionFiles([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string wantedWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string wantedClientVersion) {
            object[] results = this.Invoke("GetVersionFiles", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        wantedWebServiceVersion,
                        wantedClientVersion});
            return ((VersionFilesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionFilesAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion) {
            this.GetVersionFilesAsync(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, wantedWebServiceVersion, wantedClientVersion, null);
        }
        
        /// <remarks/>
        public void GetVersionFilesAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion, object userState) {
            if ((this.GetVersionFilesOperationCompleted == null)) {
                this.GetVersionFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionFilesOperationCompleted);
            }
            this.InvokeAsync("GetVersionFiles", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        wantedWebServiceVersion,
                        wantedClientVersion}, this.GetVersionFilesOperationCompleted, userState);
        }
        
        private void OnGetVersionFilesOperationCompleted(object arg) {
            if ((this.GetVersionFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionFilesCompleted(this, new GetVersionFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetVersionFilesConsideringWa", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VersionFilesResponse GetVersionFilesConsideringWa([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string jalsaRenClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string wantedWebServiceVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string wantedClientVersion, bool includeWebAccess, [System.Xml.Serialization.XmlIgnoreAttribute()] bool includeWebAccessSpecified) {
            object[] results = this.Invoke("GetVersionFilesConsideringWa", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        wantedWebServiceVersion,
                        wantedClientVersion,
                        includeWebAccess,
                        includeWebAccessSpecified});
            return ((VersionFilesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionFilesConsideringWaAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion, bool includeWebAccess, bool includeWebAccessSpecified) {
            this.GetVersionFilesConsideringWaAsync(customerCode, username, fingerprint, jalsaRenWebServiceVersion, jalsaRenClientVersion, wantedWebServiceVersion, wantedClientVersion, includeWebAccess, includeWebAccessSpecified, null);
        }
        
        /// <remarks/>
        public void GetVersionFilesConsideringWaAsync(string customerCode, string username, string fingerprint, string jalsaRenWebServiceVersion, string jalsaRenClientVersion, string wantedWebServiceVersion, string wantedClientVersion, bool includeWebAccess, bool includeWebAccessSpecified, object userState) {
            if ((this.GetVersionFilesConsideringWaOperationCompleted == null)) {
                this.GetVersionFilesConsideringWaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionFilesConsideringWaOperationCompleted);
            }
            this.InvokeAsync("GetVersionFilesConsideringWa", new object[] {
                        customerCode,
                        username,
                        fingerprint,
                        jalsaRenWebServiceVersion,
                        jalsaRenClientVersion,
                        wantedWebServiceVersion,
                        wantedClientVersion,
                        includeWebAccess,
                        includeWebAccessSpecified}, this.GetVersionFilesConsideringWaOperationCompleted, userState);
        }
        
        private void OnGetVersionFilesConsideringWaOperationCompleted(object arg) {
            if ((this.GetVersionFilesConsideringWaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionFilesConsideringWaCompleted(this, new GetVersionFilesConsideringWaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/IsServiceRunning", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void IsServiceRunning(out bool IsServiceRunningResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool IsServiceRunningResultSpecified) {
            object[] results = this.Invoke("IsServiceRunning", new object[0]);
            IsServiceRunningResult = ((bool)(results[0]));
            IsServiceRunningResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void IsServiceRunningAsync() {
            this.IsServiceRunningAsync(null);
        }
        
        /// <remarks/>
        public void IsServiceRunningAsync(object userState) {
            if ((this.IsServiceRunningOperationCompleted == null)) {
                this.IsServiceRunningOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsServiceRunningOperationCompleted);
            }
            this.InvokeAsync("IsServiceRunning", new object[0], this.IsServiceRunningOperationCompleted, userState);
        }
        
        private void OnIsServiceRunningOperationCompleted(object arg) {
            if ((this.IsServiceRunningCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsServiceRunningCompleted(this, new IsServiceRunningCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetInstallPackage", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallPackageResponse GetInstallPackage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string desiredVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string dbLanguageShortcut) {
            object[] results = this.Invoke("GetInstallPackage", new object[] {
                        desiredVersion,
                        dbLanguageShortcut});
            return ((InstallPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetInstallPackageAsync(string desiredVersion, string dbLanguageShortcut) {
            this.GetInstallPackageAsync(desiredVersion, dbLanguageShortcut, null);
        }
        
        /// <remarks/>
        public void GetInstallPackageAsync(string desiredVersion, string dbLanguageShortcut, object userState) {
            if ((this.GetInstallPackageOperationCompleted == null)) {
                this.GetInstallPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInstallPackageOperationCompleted);
            }
            this.InvokeAsync("GetInstallPackage", new object[] {
                        desiredVersion,
                        dbLanguageShortcut}, this.GetInstallPackageOperationCompleted, userState);
        }
        
        private void OnGetInstallPackageOperationCompleted(object arg) {
            if ((this.GetInstallPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInstallPackageCompleted(this, new GetInstallPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetParticularInstallPackage", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallPackageResponse GetParticularInstallPackage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string outlookClientVersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string dbLanguageShortcut) {
            object[] results = this.Invoke("GetParticularInstallPackage", new object[] {
                        outlookClientVersion,
                        dbLanguageShortcut});
            return ((InstallPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetParticularInstallPackageAsync(string outlookClientVersion, string dbLanguageShortcut) {
            this.GetParticularInstallPackageAsync(outlookClientVersion, dbLanguageShortcut, null);
        }
        
        /// <remarks/>
        public void GetParticularInstallPackageAsync(string outlookClientVersion, string dbLanguageShortcut, object userState) {
            if ((this.GetParticularInstallPackageOperationCompleted == null)) {
                this.GetParticularInstallPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParticularInstallPackageOperationCompleted);
            }
            this.InvokeAsync("GetParticularInstallPackage", new object[] {
                        outlookClientVersion,
                        dbLanguageShortcut}, this.GetParticularInstallPackageOperationCompleted, userState);
        }
        
        private void OnGetParticularInstallPackageOperationCompleted(object arg) {
            if ((this.GetParticularInstallPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParticularInstallPackageCompleted(this, new GetParticularInstallPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetParticularInstallPackageByWs", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallPackageResponse GetParticularInstallPackageByWs([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string webServiceWersion, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string dbLanguageShortcut) {
            object[] results = this.Invoke("GetParticularInstallPackageByWs", new object[] {
                        webServiceWersion,
                        dbLanguageShortcut});
            return ((InstallPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetParticularInstallPackageByWsAsync(string webServiceWersion, string dbLanguageShortcut) {
            this.GetParticularInstallPackageByWsAsync(webServiceWersion, dbLanguageShortcut, null);
        }
        
        /// <remarks/>
        public void GetParticularInstallPackageByWsAsync(string webServiceWersion, string dbLanguageShortcut, object userState) {
            if ((this.GetParticularInstallPackageByWsOperationCompleted == null)) {
                this.GetParticularInstallPackageByWsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParticularInstallPackageByWsOperationCompleted);
            }
            this.InvokeAsync("GetParticularInstallPackageByWs", new object[] {
                        webServiceWersion,
                        dbLanguageShortcut}, this.GetParticularInstallPackageByWsOperationCompleted, userState);
        }
        
        private void OnGetParticularInstallPackageByWsOperationCompleted(object arg) {
            if ((this.GetParticularInstallPackageByWsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParticularInstallPackageByWsCompleted(this, new GetParticularInstallPackageByWsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetLatestStableInstallPackage", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InstallPackageResponse GetLatestStableInstallPackage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string dbLanguageShortcut) {
            object[] results = this.Invoke("GetLatestStableInstallPackage", new object[] {
                        dbLanguageShortcut});
            return ((InstallPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetLatestStableInstallPackageAsync(string dbLanguageShortcut) {
            this.GetLatestStableInstallPackageAsync(dbLanguageShortcut, null);
        }
        
        /// <remarks/>
        public void GetLatestStableInstallPackageAsync(string dbLanguageShortcut, object userState) {
            if ((this.GetLatestStableInstallPackageOperationCompleted == null)) {
                this.GetLatestStableInstallPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestStableInstallPackageOperationCompleted);
            }
            this.InvokeAsync("GetLatestStableInstallPackage", new object[] {
                        dbLanguageShortcut}, this.GetLatestStableInstallPackageOperationCompleted, userState);
        }
        
        private void OnGetLatestStableInstallPackageOperationCompleted(object arg) {
            if ((this.GetLatestStableInstallPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestStableInstallPackageCompleted(this, new GetLatestStableInstallPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetQuickBooksToken", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public QuickBooksTokenResponse GetQuickBooksToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string authorizationRedirectUrl, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string authorizationErrorRedirectUrl) {
            object[] results = this.Invoke("GetQuickBooksToken", new object[] {
                        customerCode,
                        fingerprint,
                        authorizationRedirectUrl,
                        authorizationErrorRedirectUrl});
            return ((QuickBooksTokenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetQuickBooksTokenAsync(string customerCode, string fingerprint, string authorizationRedirectUrl, string authorizationErrorRedirectUrl) {
            this.GetQuickBooksTokenAsync(customerCode, fingerprint, authorizationRedirectUrl, authorizationErrorRedirectUrl, null);
        }
        
        /// <remarks/>
        public void GetQuickBooksTokenAsync(string customerCode, string fingerprint, string authorizationRedirectUrl, string authorizationErrorRedirectUrl, object userState) {
            if ((this.GetQuickBooksTokenOperationCompleted == null)) {
                this.GetQuickBooksTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetQuickBooksTokenOperationCompleted);
            }
            this.InvokeAsync("GetQuickBooksToken", new object[] {
                        customerCode,
                        fingerprint,
                        authorizationRedirectUrl,
                        authorizationErrorRedirectUrl}, this.GetQuickBooksTokenOperationCompleted, userState);
        }
        
        private void OnGetQuickBooksTokenOperationCompleted(object arg) {
            if ((this.GetQuickBooksTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetQuickBooksTokenCompleted(this, new GetQuickBooksTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetQuickBooksTokenWithRefresh", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public QuickBooksTokenResponse GetQuickBooksTokenWithRefresh([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string authorizationRedirectUrl, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string authorizationErrorRedirectUrl, bool forceRefresh, [System.Xml.Serialization.XmlIgnoreAttribute()] bool forceRefreshSpecified) {
            object[] results = this.Invoke("GetQuickBooksTokenWithRefresh", new object[] {
                        customerCode,
                        fingerprint,
                        authorizationRedirectUrl,
                        authorizationErrorRedirectUrl,
                        forceRefresh,
                        forceRefreshSpecified});
            return ((QuickBooksTokenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetQuickBooksTokenWithRefreshAsync(string customerCode, string fingerprint, string authorizationRedirectUrl, string authorizationErrorRedirectUrl, bool forceRefresh, bool forceRefreshSpecified) {
            this.GetQuickBooksTokenWithRefreshAsync(customerCode, fingerprint, authorizationRedirectUrl, authorizationErrorRedirectUrl, forceRefresh, forceRefreshSpecified, null);
        }
        
        /// <remarks/>
        public void GetQuickBooksTokenWithRefreshAsync(string customerCode, string fingerprint, string authorizationRedirectUrl, string authorizationErrorRedirectUrl, bool forceRefresh, bool forceRefreshSpecified, object userState) {
            if ((this.GetQuickBooksTokenWithRefreshOperationCompleted == null)) {
                this.GetQuickBooksTokenWithRefreshOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetQuickBooksTokenWithRefreshOperationCompleted);
            }
            this.InvokeAsync("GetQuickBooksTokenWithRefresh", new object[] {
                        customerCode,
                        fingerprint,
                        authorizationRedirectUrl,
                        authorizationErrorRedirectUrl,
                        forceRefresh,
                        forceRefreshSpecified}, this.GetQuickBooksTokenWithRefreshOperationCompleted, userState);
        }
        
        private void OnGetQuickBooksTokenWithRefreshOperationCompleted(object arg) {
            if ((this.GetQuickBooksTokenWithRefreshCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetQuickBooksTokenWithRefreshCompleted(this, new GetQuickBooksTokenWithRefreshCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/UnauthorizeQuickBooks", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BooleanResponse UnauthorizeQuickBooks([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint) {
            object[] results = this.Invoke("UnauthorizeQuickBooks", new object[] {
                        customerCode,
                        fingerprint});
            return ((BooleanResponse)(results[0]));
        }
        
        /// <remarks/>
        public void UnauthorizeQuickBooksAsync(string customerCode, string fingerprint) {
            this.UnauthorizeQuickBooksAsync(customerCode, fingerprint, null);
        }
        
        /// <remarks/>
        public void UnauthorizeQuickBooksAsync(string customerCode, string fingerprint, object userState) {
            if ((this.UnauthorizeQuickBooksOperationCompleted == null)) {
                this.UnauthorizeQuickBooksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnauthorizeQuickBooksOperationCompleted);
            }
            this.InvokeAsync("UnauthorizeQuickBooks", new object[] {
                        customerCode,
                        fingerprint}, this.UnauthorizeQuickBooksOperationCompleted, userState);
        }
        
        private void OnUnauthorizeQuickBooksOperationCompleted(object arg) {
            if ((this.UnauthorizeQuickBooksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UnauthorizeQuickBooksCompleted(this, new UnauthorizeQuickBooksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetShoppingToken", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShoppingTokenResponse GetShoppingToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint) {
            object[] results = this.Invoke("GetShoppingToken", new object[] {
                        customerCode,
                        fingerprint});
            return ((ShoppingTokenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetShoppingTokenAsync(string customerCode, string fingerprint) {
            this.GetShoppingTokenAsync(customerCode, fingerprint, null);
        }
        
        /// <remarks/>
        public void GetShoppingTokenAsync(string customerCode, string fingerprint, object userState) {
            if ((this.GetShoppingTokenOperationCompleted == null)) {
                this.GetShoppingTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShoppingTokenOperationCompleted);
            }
            this.InvokeAsync("GetShoppingToken", new object[] {
                        customerCode,
                        fingerprint}, this.GetShoppingTokenOperationCompleted, userState);
        }
        
        private void OnGetShoppingTokenOperationCompleted(object arg) {
            if ((this.GetShoppingTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShoppingTokenCompleted(this, new GetShoppingTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetCommonDataToken", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonDataTokenResponse GetCommonDataToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint) {
            object[] results = this.Invoke("GetCommonDataToken", new object[] {
                        customerCode,
                        fingerprint});
            return ((CommonDataTokenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetCommonDataTokenAsync(string customerCode, string fingerprint) {
            this.GetCommonDataTokenAsync(customerCode, fingerprint, null);
        }
        
        /// <remarks/>
        public void GetCommonDataTokenAsync(string customerCode, string fingerprint, object userState) {
            if ((this.GetCommonDataTokenOperationCompleted == null)) {
                this.GetCommonDataTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCommonDataTokenOperationCompleted);
            }
            this.InvokeAsync("GetCommonDataToken", new object[] {
                        customerCode,
                        fingerprint}, this.GetCommonDataTokenOperationCompleted, userState);
        }
        
        private void OnGetCommonDataTokenOperationCompleted(object arg) {
            if ((this.GetCommonDataTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCommonDataTokenCompleted(this, new GetCommonDataTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceService" +
            "V1/GetSecuredDataToken", RequestNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SecuredDataTokenResponse GetSecuredDataToken([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint) {
            object[] results = this.Invoke("GetSecuredDataToken", new object[] {
                        customerCode,
                        fingerprint});
            return ((SecuredDataTokenResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetSecuredDataTokenAsync(string customerCode, string fingerprint) {
            this.GetSecuredDataTokenAsync(customerCode, fingerprint, null);
        }
        
        /// <remarks/>
        public void GetSecuredDataTokenAsync(string customerCode, string fingerprint, object userState) {
            if ((this.GetSecuredDataTokenOperationCompleted == null)) {
                this.GetSecuredDataTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSecuredDataTokenOperationCompleted);
            }
            this.InvokeAsync("GetSecuredDataToken", new object[] {
                        customerCode,
                        fingerprint}, this.GetSecuredDataTokenOperationCompleted, userState);
        }
        
        private void OnGetSecuredDataTokenOperationCompleted(object arg) {
            if ((this.GetSecuredDataTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSecuredDataTokenCompleted(this, new GetSecuredDataTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
