namespace jalsaRen.Core.WebServiceReceiver {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void IsServiceRunningCompletedEventHandler(object sender, IsServiceRunningCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Shared.WebService")]
    public enum ReturnCodeEnum {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        IncorrectFingerprint,
        
        /// <remarks/>
        NoFingerprintFound,
        
        /// <remarks/>
        NoWebServiceFound,
        
        /// <remarks/>
        IncorrectCustomerCode,
        
        /// <remarks/>
        NoCustomerFound,
        
        /// <remarks/>
        NoUserFound,
        
        /// <remarks/>
        InternalError,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetLicenceCompletedEventHandler(object sender, GetLicenceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void WriteLogEventsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
