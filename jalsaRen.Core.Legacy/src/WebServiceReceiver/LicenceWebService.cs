using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using jalsaRen.Core.Properties;

namespace jalsaRen.Core.WebServiceReceiver
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttp", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseResponse))]
    public partial class jalsaRenLicenceService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {    
        private System.Threading.SendOrPostCallback GetLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback WriteLogEventsOperationCompleted;

        private System.Threading.SendOrPostCallback IsServiceRunningOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public jalsaRenLicenceService() {
            this.Url = Settings.Default.jalsaRen_Core_WebServiceReceiver_jalsaRenLicenceService;
            if (this.IsLocalFileSystemWebService(this.Url)) {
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
                if (((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false) 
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
        public event WriteLogEventsCompletedEventHandler WriteLogEventsCompleted;
        
        /// <remarks/>
        public event IsServiceRunningCompletedEventHandler IsServiceRunningCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceServiceV1/GetLicence" +
            "", RequestNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenceKeyResponse GetLicence([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string fingerprint) {
            object[] results = this.Invoke("GetLicence", new object[] {
                        customerCode,
                        username,
                        fingerprint});
            return ((LicenceKeyResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string customerCode, string username, string fingerprint) {
            this.GetLicenceAsync(customerCode, username, fingerprint, null);
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string customerCode, string username, string fingerprint, object userState) {
            if ((this.GetLicenceOperationCompleted == null)) {
                this.GetLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenceOperationCompleted);
            }
            this.InvokeAsync("GetLicence", new object[] {
                        customerCode,
                        username,
                        fingerprint}, this.GetLicenceOperationCompleted, userState);
        }
        
        private void OnGetLicenceOperationCompleted(object arg) {
            if ((this.GetLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenceCompleted(this, new GetLicenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceServiceV1/WriteLogEven" +
            "ts", RequestNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06/IEWayLicenceServiceV1/IsServiceR" +
            "unning", RequestNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", ResponseNamespace="http://vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.Lice" +
        "nceWebService")]
    public partial class LicenceKeyResponse : BaseResponse {
        
        private byte[] licenceKeyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] LicenceKey {
            get {
                return this.licenceKeyField;
            }
            set {
                this.licenceKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.Lice" +
        "nceWebService")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenceKeyResponse))]
    public partial class BaseResponse {
        
        private string descriptionField;
        
        private ReturnCodeEnum returnCodeField;

        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public ReturnCodeEnum ReturnCode
        {
            get
            {
                return this.returnCodeField;
            }
            set
            {
                this.returnCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnCodeSpecified
        {
            get
            {
                return this.returnCodeFieldSpecified;
            }
            set
            {
                this.returnCodeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/System")]
    public partial class DateTimeOffset {
        
        private System.DateTime dateTimeField;
        
        private short offsetMinutesField;
        
        /// <remarks/>
        public System.DateTime DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }

        /// <remarks/>
        public short OffsetMinutes
        {
            get
            {
                return this.offsetMinutesField;
            }
            set
            {
                this.offsetMinutesField = value;
            }
        }
    }
}
