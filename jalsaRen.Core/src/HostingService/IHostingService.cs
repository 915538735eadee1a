using System;
using System.CodeDom.Compiler;
using System.ServiceModel;


namespace jalsaRen.Core.HostingService
{
  [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [ServiceContractAttribute(ConfigurationName = "HostingService.IHostingService")]
  public interface IHostingService
  {
    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/IsServiceOn", ReplyAction = "http://tempuri.org/IHostingService/IsServiceOnResponse")]
    Response IsServiceOn();

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/RequestNewHostingCreation", ReplyAction = "http://tempuri.org/IHostingService/RequestNewHostingCreationResponse")]
    Response RequestNewHostingCreation(HostingRequest hostingRequest);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/GetInfoAboutHosting", ReplyAction = "http://tempuri.org/IHostingService/GetInfoAboutHostingResponse")]
    Response GetInfoAboutHosting(Guid hostingItemGuid, string communicationLanguage);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/RequestNewTrialHostingCreation", ReplyAction = "http://tempuri.org/IHostingService/RequestNewTrialHostingCreationResponse")]
    Response RequestNewTrialHostingCreation(TrialHostingRequest trialRequest);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/IsWebServicePathUsed", ReplyAction = "http://tempuri.org/IHostingService/IsWebServicePathUsedResponse")]
    Response IsWebServicePathUsed(string jalsaRenWebServicePath);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/GetTrialGuid", ReplyAction = "http://tempuri.org/IHostingService/GetTrialGuidResponse")]
    Response GetTrialGuid(Guid jalsaRenLeadGuid);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/RequestHostingMove", ReplyAction = "http://tempuri.org/IHostingService/RequestHostingMoveResponse")]
    Response RequestHostingMove(MoveHostingRequest moveHostingRequest);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/GetHostingsOverview", ReplyAction = "http://tempuri.org/IHostingService/GetHostingsOverviewResponse")]
    Response GetHostingsOverview();

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/GetHostingsList", ReplyAction = "http://tempuri.org/IHostingService/GetHostingsListResponse")]
    Response GetHostingsList(HostingsListRequest hostingsListRequest);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/RequestHostingAction", ReplyAction = "http://tempuri.org/IHostingService/RequestHostingActionResponse")]
    Response RequestHostingAction(HostingActionRequest hostingActionRequest);

    [OperationContractAttribute(Action = "http://tempuri.org/IHostingService/GetHostingActionStatus", ReplyAction = "http://tempuri.org/IHostingService/GetHostingActionStatusResponse")]
    Response GetHostingActionStatus(Guid hostingActionGuid);
  }
}
