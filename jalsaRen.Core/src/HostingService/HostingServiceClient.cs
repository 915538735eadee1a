namespace jalsaRen.Core.HostingService
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;

    /// <summary>
    ///     Service client class.
    /// </summary>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class HostingServiceClient : ClientBase<IHostingService>, IHostingService
    {
        public HostingServiceClient()
        {
        }

        public HostingServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public HostingServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public HostingServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public HostingServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public Response IsServiceOn()
        {
            return Channel.IsServiceOn();
        }

        public Response RequestNewHostingCreation(HostingRequest hostingRequest)
        {
            return Channel.RequestNewHostingCreation(hostingRequest);
        }

        public Response GetInfoAboutHosting(System.Guid hostingItemGuid, string communicationLanguage)
        {
            return Channel.GetInfoAboutHosting(hostingItemGuid, communicationLanguage);
        }

        public Response RequestNewTrialHostingCreation(TrialHostingRequest trialRequest)
        {
            return Channel.RequestNewTrialHostingCreation(trialRequest);
        }

        public Response IsWebServicePathUsed(string jalsaRenWebServicePath)
        {
            return Channel.IsWebServicePathUsed(jalsaRenWebServicePath);
        }

        public Response GetTrialGuid(System.Guid jalsaRenLeadGuid)
        {
            return Channel.GetTrialGuid(jalsaRenLeadGuid);
        }

        public Response RequestHostingMove(MoveHostingRequest moveHostingRequest)
        {
            return Channel.RequestHostingMove(moveHostingRequest);
        }

        public Response GetHostingsOverview()
        {
            return Channel.GetHostingsOverview();
        }

        public Response GetHostingsList(HostingsListRequest hostingsListRequest)
        {
            return Channel.GetHostingsList(hostingsListRequest);
        }

        public Response RequestHostingAction(HostingActionRequest hostingActionRequest)
        {
            return Channel.RequestHostingAction(hostingActionRequest);
        }

        public Response GetHostingActionStatus(System.Guid hostingActionGuid)
        {
            return Channel.GetHostingActionStatus(hostingActionGuid);
        }
    }
}
