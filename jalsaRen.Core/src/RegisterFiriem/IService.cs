/*
 * WCF client for a company register service. IService declares two lookups, by name and by
 * identifier, that both return Zaznam arrays; IServiceChannel joins that contract with
 * IClientChannel; and ServiceClient forwards each call to the channel ClientBase builds from the
 * binding and address handed to its constructor.
 */
namespace jalsaRen.Core.RegisterFiriem {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="RegisterFiriem.IService")]
    public interface IService {
        
        /// <summary>
        /// Action names must match the service contract exactly, or the calls fail.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCompaniesByName", ReplyAction="http://tempuri.org/IService/GetCompaniesByNameResponse")]
        Zaznam[] GetCompaniesByName(string value);
        
        /// <summary>
        /// Looks up companies by identifier instead of name.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCompaniesByID", ReplyAction="http://tempuri.org/IService/GetCompaniesByIDResponse")]
        Zaznam[] GetCompaniesByID(string value);
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IServiceChannel : IService, global::System.ServiceModel.IClientChannel {
    }
    
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceClient : global::System.ServiceModel.ClientBase<IService>, IService {
        
        /// <summary>
        /// Binding and address come straight from the caller, so this constructor reads no endpoint
        /// configuration.
        /// </summary>
        public ServiceClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Zaznam[] GetCompaniesByName(string value) {
            // Blocks until the reply arrives; a service fault or transport failure surfaces as an
            // exception from the channel call.
            return base.Channel.GetCompaniesByName(value);
        }
        
        public Zaznam[] GetCompaniesByID(string value) {
            return base.Channel.GetCompaniesByID(value);
        }
    }
}
