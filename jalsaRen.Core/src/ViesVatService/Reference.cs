/*
 * SOAP client for the EU VIES VAT-number check, built on SoapHttpClientProtocol. The
 * checkVatService constructor takes its endpoint from application settings. checkVatApprox sends
 * nine input values in one wrapped document-literal call, then copies the positional result array
 * back into its ref and out parameters and returns the request date. The two completed-event
 * argument classes derive from AsyncCompletedEventArgs and keep a result array. They expose
 * element 0 as a DateTime once errors and cancellation are checked. matchCode maps the XML values
 * 1, 2 and 3 to Item1, Item2 and Item3.
 */
namespace jalsaRen.Core.ViesVatService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void checkVatApproxCompletedEventHandler(object sender, checkVatApproxCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void checkVatCompletedEventHandler(object sender, checkVatCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ec.europa.eu:taxud:vies:services:checkVat:types")]
    public enum matchCode {
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="checkVatBinding", Namespace="urn:ec.europa.eu:taxud:vies:services:checkVat")]
    public partial class checkVatService : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public checkVatService() {
            // Url is read from the settings value once per instance, so the endpoint follows
            // configuration; setting Url later on the instance overrides it for the calls after
            // that.
            this.Url = global::jalsaRen.Core.Properties.Settings.Default.jalsaRen_Shared_ViesVatService_checkVatService;
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ec.europa.eu:taxud:vies:services:checkVat:types", ResponseNamespace="urn:ec.europa.eu:taxud:vies:services:checkVat:types", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("requestDate", DataType="date")]
        public System.DateTime checkVatApprox(ref string countryCode, ref string vatNumber, ref string traderName, ref string traderCompanyType, ref string traderStreet, ref string traderPostcode, ref string traderCity, string requesterCountryCode, string requesterVatNumber, out bool valid, out string traderAddress, out matchCode traderNameMatch, [global::System.Xml.Serialization.XmlIgnoreAttribute()] out bool traderNameMatchSpecified, out matchCode traderCompanyTypeMatch, [global::System.Xml.Serialization.XmlIgnoreAttribute()] out bool traderCompanyTypeMatchSpecified, out matchCode traderStreetMatch, [global::System.Xml.Serialization.XmlIgnoreAttribute()] out bool traderStreetMatchSpecified, out matchCode traderPostcodeMatch, [global::System.Xml.Serialization.XmlIgnoreAttribute()] out bool traderPostcodeMatchSpecified, out matchCode traderCityMatch, [global::System.Xml.Serialization.XmlIgnoreAttribute()] out bool traderCityMatchSpecified, out string requestIdentifier) {
            // Only the nine values passed in are sent, mapped by position to the request
            // parameters in signature order, so this array must keep that order; out parameters
            // are not sent.
            object[] results = this.Invoke("checkVatApprox", new object[] {
                        countryCode,
                        vatNumber,
                        traderName,
                        traderCompanyType,
                        traderStreet,
                        traderPostcode,
                        traderCity,
                        requesterCountryCode,
                        requesterVatNumber});
            // Element 0 holds the return value, so the echoed ref strings start at 1: countryCode
            // is 1, vatNumber is 2, and so on through traderCity at 7.
            countryCode = ((string)(results[1]));
            vatNumber = ((string)(results[2]));
            traderName = ((string)(results[3]));
            traderCompanyType = ((string)(results[4]));
            traderStreet = ((string)(results[5]));
            traderPostcode = ((string)(results[6]));
            traderCity = ((string)(results[7]));
            // The pure outputs follow: valid at 8, traderAddress at 9, five match/Specified pairs
            // at 10–19, and requestIdentifier at 20. Unboxing a null element into bool or
            // matchCode throws.
            valid = ((bool)(results[8]));
            traderAddress = ((string)(results[9]));
            traderNameMatch = ((matchCode)(results[10]));
            // A Specified flag of false means the match element was absent from the response,
            // which leaves the paired value at its default, Item1.
            traderNameMatchSpecified = ((bool)(results[11]));
            traderCompanyTypeMatch = ((matchCode)(results[12]));
            traderCompanyTypeMatchSpecified = ((bool)(results[13]));
            traderStreetMatch = ((matchCode)(results[14]));
            traderStreetMatchSpecified = ((bool)(results[15]));
            traderPostcodeMatch = ((matchCode)(results[16]));
            traderPostcodeMatchSpecified = ((bool)(results[17]));
            traderCityMatch = ((matchCode)(results[18]));
            traderCityMatchSpecified = ((bool)(results[19]));
            requestIdentifier = ((string)(results[20]));
            // Returned last because every out parameter must be assigned before a normal return.
            return ((System.DateTime)(results[0]));
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class checkVatApproxCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Array supplied by whoever creates these event arguments; only element 0 is read.
        /// </summary>
        private object[] results;
        
        internal checkVatApproxCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.DateTime Result {
            get {
                // Throws if the call failed or was cancelled, so Result never reads an array from
                // a failed call.
                this.RaiseExceptionIfNecessary();
                // Element 0 is unboxed to DateTime, matching checkVatApprox's return value.
                return ((System.DateTime)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class checkVatCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Same handling as above; only element 0 is read.
        /// </summary>
        private object[] results;
        
        internal checkVatCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.DateTime Result {
            get {
                // Checks for an error or cancellation before reading results.
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[0]));
            }
        }
    }
}
