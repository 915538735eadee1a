namespace jalsaRen.Core.HostingService {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostingInfoResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    public class HostingInfoResponse : jalsaRen.Core.HostingService.Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CreationCompleteStadiumNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrentCreationStadiumDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CurrentCreationStadiumNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorOccurredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid HostingGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHostingRunningField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private jalsaRen.Core.HostingService.TrialInfo TrialInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string jalsaRenClientVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string jalsaRenWebServiceUrlField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CreationCompleteStadiumNumber {
            get {
                return this.CreationCompleteStadiumNumberField;
            }
            set {
                if ((this.CreationCompleteStadiumNumberField.Equals(value) != true)) {
                    this.CreationCompleteStadiumNumberField = value;
                    this.RaisePropertyChanged("CreationCompleteStadiumNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentCreationStadiumDescription {
            get {
                return this.CurrentCreationStadiumDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentCreationStadiumDescriptionField, value) != true)) {
                    this.CurrentCreationStadiumDescriptionField = value;
                    this.RaisePropertyChanged("CurrentCreationStadiumDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CurrentCreationStadiumNumber {
            get {
                return this.CurrentCreationStadiumNumberField;
            }
            set {
                if ((this.CurrentCreationStadiumNumberField.Equals(value) != true)) {
                    this.CurrentCreationStadiumNumberField = value;
                    this.RaisePropertyChanged("CurrentCreationStadiumNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasErrorOccurred {
            get {
                return this.HasErrorOccurredField;
            }
            set {
                if ((this.HasErrorOccurredField.Equals(value) != true)) {
                    this.HasErrorOccurredField = value;
                    this.RaisePropertyChanged("HasErrorOccurred");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid HostingGuid {
            get {
                return this.HostingGuidField;
            }
            set {
                if ((this.HostingGuidField.Equals(value) != true)) {
                    this.HostingGuidField = value;
                    this.RaisePropertyChanged("HostingGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHostingRunning {
            get {
                return this.IsHostingRunningField;
            }
            set {
                if ((this.IsHostingRunningField.Equals(value) != true)) {
                    this.IsHostingRunningField = value;
                    this.RaisePropertyChanged("IsHostingRunning");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public jalsaRen.Core.HostingService.TrialInfo TrialInfo {
            get {
                return this.TrialInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.TrialInfoField, value) != true)) {
                    this.TrialInfoField = value;
                    this.RaisePropertyChanged("TrialInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string jalsaRenClientVersion {
            get {
                return this.jalsaRenClientVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.jalsaRenClientVersionField, value) != true)) {
                    this.jalsaRenClientVersionField = value;
                    this.RaisePropertyChanged("jalsaRenClientVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string jalsaRenWebServiceUrl {
            get {
                return this.jalsaRenWebServiceUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.jalsaRenWebServiceUrlField, value) != true)) {
                    this.jalsaRenWebServiceUrlField = value;
                    this.RaisePropertyChanged("jalsaRenWebServiceUrl");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NewItemCreatedResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.NewTrialHostingCreatedResponse))]
    public class NewItemCreatedResponse : jalsaRen.Core.HostingService.Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid newItemGuidField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid newItemGuid {
            get {
                return this.newItemGuidField;
            }
            set {
                if ((this.newItemGuidField.Equals(value) != true)) {
                    this.newItemGuidField = value;
                    this.RaisePropertyChanged("newItemGuid");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NewTrialHostingCreatedResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    public class NewTrialHostingCreatedResponse : jalsaRen.Core.HostingService.NewItemCreatedResponse {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private jalsaRen.Core.HostingService.NewTrialHostingCreatedResponse.AccountLoginInformation[] accountLoginsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string adminPasswordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public jalsaRen.Core.HostingService.NewTrialHostingCreatedResponse.AccountLoginInformation[] accountLogins {
            get {
                return this.accountLoginsField;
            }
            set {
                if ((object.ReferenceEquals(this.accountLoginsField, value) != true)) {
                    this.accountLoginsField = value;
                    this.RaisePropertyChanged("accountLogins");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string adminPassword {
            get {
                return this.adminPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.adminPasswordField, value) != true)) {
                    this.adminPasswordField = value;
                    this.RaisePropertyChanged("adminPassword");
                }
            }
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="NewTrialHostingCreatedResponse.AccountLoginInformation", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
            "Common.Responses")]
        [System.SerializableAttribute()]
        public struct AccountLoginInformation : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string PasswordField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string UserNameField;
            
            public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Password {
                get {
                    return this.PasswordField;
                }
                set {
                    if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                        this.PasswordField = value;
                        this.RaisePropertyChanged("Password");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string UserName {
                get {
                    return this.UserNameField;
                }
                set {
                    if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                        this.UserNameField = value;
                        this.RaisePropertyChanged("UserName");
                    }
                }
            }
            
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            
            private void RaisePropertyChanged(string propertyName) {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if ((propertyChanged != null)) {
                    propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Response", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.HostingInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.ErrorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.NewItemCreatedResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.NewTrialHostingCreatedResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.BooleanResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.GuidResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.NotAuthorizedResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.HostingsOverviewResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.HostingsListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(jalsaRen.Core.HostingService.HostingActionStatusResponse))]
    public class Response : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string messageField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                if ((object.ReferenceEquals(this.messageField, value) != true)) {
                    this.messageField = value;
                    this.RaisePropertyChanged("message");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostingsOverviewResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    public class HostingsOverviewResponse : jalsaRen.Core.HostingService.Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private jalsaRen.Core.HostingService.Overview OverviewField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public jalsaRen.Core.HostingService.Overview Overview {
            get {
                return this.OverviewField;
            }
            set {
                if ((object.ReferenceEquals(this.OverviewField, value) != true)) {
                    this.OverviewField = value;
                    this.RaisePropertyChanged("Overview");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostingsListResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    public class HostingsListResponse : jalsaRen.Core.HostingService.Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid[] HostingsGuidsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid[] HostingsGuids {
            get {
                return this.HostingsGuidsField;
            }
            set {
                if ((object.ReferenceEquals(this.HostingsGuidsField, value) != true)) {
                    this.HostingsGuidsField = value;
                    this.RaisePropertyChanged("HostingsGuids");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostingActionStatusResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses")]
    [System.SerializableAttribute()]
    public class HostingActionStatusResponse : jalsaRen.Core.HostingService.Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorOccuredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCompleteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasErrorOccured {
            get {
                return this.HasErrorOccuredField;
            }
            set {
                if ((this.HasErrorOccuredField.Equals(value) != true)) {
                    this.HasErrorOccuredField = value;
                    this.RaisePropertyChanged("HasErrorOccured");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsComplete {
            get {
                return this.IsCompleteField;
            }
            set {
                if ((this.IsCompleteField.Equals(value) != true)) {
                    this.IsCompleteField = value;
                    this.RaisePropertyChanged("IsComplete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResultValue {
            get {
                return this.ResultValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultValueField, value) != true)) {
                    this.ResultValueField = value;
                    this.RaisePropertyChanged("ResultValue");
                }
            }
        }
    }
}
