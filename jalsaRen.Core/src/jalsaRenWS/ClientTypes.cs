namespace jalsaRen.Core.jalsaRenWS {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ClientTypes {
        
        /// <remarks/>
        OutlookClient,
        
        /// <remarks/>
        WebAccess,
        
        /// <remarks/>
        WebService,
        
        /// <remarks/>
        AdministrationApp,
        
        /// <remarks/>
        PHPClient,
        
        /// <remarks/>
        UnitTests,
        
        /// <remarks/>
        IdentityServer,
        
        /// <remarks/>
        PowerBI,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        QuickBooks,
        
        /// <remarks/>
        Office365OutlookAddin,
        
        /// <remarks/>
        ThreeCX,
        
        /// <remarks/>
        Zapier,
        
        /// <remarks/>
        TimeClock,
        
        /// <remarks/>
        WordPressContactForm7,
        
        /// <remarks/>
        SignUp,
        
        /// <remarks/>
        iPhoneApp,
        
        /// <remarks/>
        AndroidApp,
        
        /// <remarks/>
        AdministrationWebApp,
    }
}
