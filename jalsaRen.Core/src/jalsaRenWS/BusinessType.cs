namespace jalsaRen.Core.jalsaRenWS {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum BusinessType {
        
        /// <remarks/>
        Premium,
        
        /// <remarks/>
        Trial,
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Basic,
        
        /// <remarks/>
        Ultimate,
        
        /// <remarks/>
        SiteLicenceForeign,
    }
}
