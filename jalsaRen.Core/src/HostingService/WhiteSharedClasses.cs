namespace jalsaRen.Core.HostingService {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrialInfo", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses.DataMembers")]
    [System.SerializableAttribute()]
    public class TrialInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerBudgetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerCompanyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerCountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerPhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerRealizationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid jalsaRenLeadGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int jalsaRenLeadHidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string jalsaRenLeadTypeField;
        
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
        public string CustomerBudget {
            get {
                return this.customerBudgetField;
            }
            set {
                if ((object.ReferenceEquals(this.customerBudgetField, value) != true)) {
                    this.customerBudgetField = value;
                    this.RaisePropertyChanged("CustomerBudget");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerCompany {
            get {
                return this.customerCompanyField;
            }
            set {
                if ((object.ReferenceEquals(this.customerCompanyField, value) != true)) {
                    this.customerCompanyField = value;
                    this.RaisePropertyChanged("CustomerCompany");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerCountry {
            get {
                return this.customerCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.customerCountryField, value) != true)) {
                    this.customerCountryField = value;
                    this.RaisePropertyChanged("CustomerCountry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerEmail {
            get {
                return this.customerEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.customerEmailField, value) != true)) {
                    this.customerEmailField = value;
                    this.RaisePropertyChanged("CustomerEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerName {
            get {
                return this.customerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.customerNameField, value) != true)) {
                    this.customerNameField = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerPhone {
            get {
                return this.customerPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.customerPhoneField, value) != true)) {
                    this.customerPhoneField = value;
                    this.RaisePropertyChanged("CustomerPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerRealizationDate {
            get {
                return this.customerRealizationDateField;
            }
            set {
                if ((object.ReferenceEquals(this.customerRealizationDateField, value) != true)) {
                    this.customerRealizationDateField = value;
                    this.RaisePropertyChanged("CustomerRealizationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerText {
            get {
                return this.customerTextField;
            }
            set {
                if ((object.ReferenceEquals(this.customerTextField, value) != true)) {
                    this.customerTextField = value;
                    this.RaisePropertyChanged("CustomerText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid jalsaRenLeadGuid {
            get {
                return this.jalsaRenLeadGuidField;
            }
            set {
                if ((this.jalsaRenLeadGuidField.Equals(value) != true)) {
                    this.jalsaRenLeadGuidField = value;
                    this.RaisePropertyChanged("jalsaRenLeadGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int jalsaRenLeadHid {
            get {
                return this.jalsaRenLeadHidField;
            }
            set {
                if ((this.jalsaRenLeadHidField.Equals(value) != true)) {
                    this.jalsaRenLeadHidField = value;
                    this.RaisePropertyChanged("jalsaRenLeadHid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string jalsaRenLeadType {
            get {
                return this.jalsaRenLeadTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.jalsaRenLeadTypeField, value) != true)) {
                    this.jalsaRenLeadTypeField = value;
                    this.RaisePropertyChanged("jalsaRenLeadType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="Overview", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebService" +
        "Common.Responses.DataMembers")]
    [System.SerializableAttribute()]
    public class Overview : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int deletedFreeTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int deletedPremiumTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int deletedProductionHostingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int faultedFreeTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int faultedPremiumTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int faultedProductionHostingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int movedFreeTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int movedPremiumTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int movedProductionHostingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int runningFreeTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int runningPremiumTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int runningProductionHostingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int totalFreeTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int totalPremiumTrialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int totalProductionHostingsField;
        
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
        public int DeletedFreeTrials {
            get {
                return this.deletedFreeTrialsField;
            }
            set {
                if ((this.deletedFreeTrialsField.Equals(value) != true)) {
                    this.deletedFreeTrialsField = value;
                    this.RaisePropertyChanged("DeletedFreeTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeletedPremiumTrials {
            get {
                return this.deletedPremiumTrialsField;
            }
            set {
                if ((this.deletedPremiumTrialsField.Equals(value) != true)) {
                    this.deletedPremiumTrialsField = value;
                    this.RaisePropertyChanged("DeletedPremiumTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DeletedProductionHostings {
            get {
                return this.deletedProductionHostingsField;
            }
            set {
                if ((this.deletedProductionHostingsField.Equals(value) != true)) {
                    this.deletedProductionHostingsField = value;
                    this.RaisePropertyChanged("DeletedProductionHostings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultedFreeTrials {
            get {
                return this.faultedFreeTrialsField;
            }
            set {
                if ((this.faultedFreeTrialsField.Equals(value) != true)) {
                    this.faultedFreeTrialsField = value;
                    this.RaisePropertyChanged("FaultedFreeTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultedPremiumTrials {
            get {
                return this.faultedPremiumTrialsField;
            }
            set {
                if ((this.faultedPremiumTrialsField.Equals(value) != true)) {
                    this.faultedPremiumTrialsField = value;
                    this.RaisePropertyChanged("FaultedPremiumTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultedProductionHostings {
            get {
                return this.faultedProductionHostingsField;
            }
            set {
                if ((this.faultedProductionHostingsField.Equals(value) != true)) {
                    this.faultedProductionHostingsField = value;
                    this.RaisePropertyChanged("FaultedProductionHostings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MovedFreeTrials {
            get {
                return this.movedFreeTrialsField;
            }
            set {
                if ((this.movedFreeTrialsField.Equals(value) != true)) {
                    this.movedFreeTrialsField = value;
                    this.RaisePropertyChanged("MovedFreeTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MovedPremiumTrials {
            get {
                return this.movedPremiumTrialsField;
            }
            set {
                if ((this.movedPremiumTrialsField.Equals(value) != true)) {
                    this.movedPremiumTrialsField = value;
                    this.RaisePropertyChanged("MovedPremiumTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MovedProductionHostings {
            get {
                return this.movedProductionHostingsField;
            }
            set {
                if ((this.movedProductionHostingsField.Equals(value) != true)) {
                    this.movedProductionHostingsField = value;
                    this.RaisePropertyChanged("MovedProductionHostings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunningFreeTrials {
            get {
                return this.runningFreeTrialsField;
            }
            set {
                if ((this.runningFreeTrialsField.Equals(value) != true)) {
                    this.runningFreeTrialsField = value;
                    this.RaisePropertyChanged("RunningFreeTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunningPremiumTrials {
            get {
                return this.runningPremiumTrialsField;
            }
            set {
                if ((this.runningPremiumTrialsField.Equals(value) != true)) {
                    this.runningPremiumTrialsField = value;
                    this.RaisePropertyChanged("RunningPremiumTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RunningProductionHostings {
            get {
                return this.runningProductionHostingsField;
            }
            set {
                if ((this.runningProductionHostingsField.Equals(value) != true)) {
                    this.runningProductionHostingsField = value;
                    this.RaisePropertyChanged("RunningProductionHostings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalFreeTrials {
            get {
                return this.totalFreeTrialsField;
            }
            set {
                if ((this.totalFreeTrialsField.Equals(value) != true)) {
                    this.totalFreeTrialsField = value;
                    this.RaisePropertyChanged("TotalFreeTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalPremiumTrials {
            get {
                return this.totalPremiumTrialsField;
            }
            set {
                if ((this.totalPremiumTrialsField.Equals(value) != true)) {
                    this.totalPremiumTrialsField = value;
                    this.RaisePropertyChanged("TotalPremiumTrials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalProductionHostings {
            get {
                return this.totalProductionHostingsField;
            }
            set {
                if ((this.totalProductionHostingsField.Equals(value) != true)) {
                    this.totalProductionHostingsField = value;
                    this.RaisePropertyChanged("TotalProductionHostings");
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
}
