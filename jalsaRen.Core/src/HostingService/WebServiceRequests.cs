/*
 * Declares data-contract classes that the hosting service exchanges with its callers. Each
 * contract Name and Namespace must match what the service expects, because the data contract
 * serializer matches on them, not on the C# class names. The request classes share one namespace
 * and the response classes another.
 */
namespace jalsaRen.Core.HostingService {
    using System;
    using System.Runtime.Serialization;

    // Request classes and the remaining response classes of the hosting service contract (IHostingService),
    // with the members that the callers set and read.

    [DataContract(Name="HostingRequest", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    [KnownType(typeof(TrialHostingRequest))]
    public class HostingRequest {
        /// <summary>
        /// Members without EmitDefaultValue set are serialized even when null or false, so the
        /// service receives every field.
        /// </summary>
        [DataMember] public string Name { get; set; }
        [DataMember] public string Company { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string Phone { get; set; }
        [DataMember] public string Country { get; set; }
        [DataMember] public string TimeZone { get; set; }
        [DataMember] public string CommunicationLanguage { get; set; }
        [DataMember] public string ClearDatabaseLanguage { get; set; }
        [DataMember] public string PreferredOutlookClientVersion { get; set; }
        [DataMember] public string AcceptedEulaText { get; set; }
        /// <summary>
        /// A bool left unset is sent as false.
        /// </summary>
        [DataMember] public bool SendEmailAfterCreation { get; set; }
        [DataMember] public string CallerIdentifier { get; set; }
    }

    /// <summary>
    /// KnownType on HostingRequest lets the serializer send and read this subclass where a
    /// HostingRequest is declared. Without it, serializing a TrialHostingRequest through the base
    /// type fails.
    /// </summary>
    [DataContract(Name="TrialHostingRequest", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    public class TrialHostingRequest : HostingRequest {
        [DataMember] public bool SendTipsAndTricksCampaign { get; set; }
        [DataMember] public string jalsaRenLeadTypeFileAs { get; set; }
        /// <summary>
        /// A null HostingFeatures is sent as an explicitly null member, not left out.
        /// </summary>
        [DataMember] public HostingFeatures HostingFeatures { get; set; }
    }

    /// <summary>
    /// Each feature is a separate flag, and any combination, including all false, can be sent.
    /// </summary>
    [DataContract(Name="HostingFeatures", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    public class HostingFeatures {
        [DataMember] public bool ContactsAndCompanies { get; set; }
        [DataMember] public bool Sales { get; set; }
        [DataMember] public bool Projects { get; set; }
        [DataMember] public bool MarketingCampaigns { get; set; }
        [DataMember] public bool QuotesAndBilling { get; set; }
        [DataMember] public bool TimeSheetsAndPlaning { get; set; }
    }

    /// <summary>
    /// Classes with no members serialize as an empty element that carries only the contract name
    /// and namespace.
    /// </summary>
    [DataContract(Name="MoveHostingRequest", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    public class MoveHostingRequest {
    }

    [DataContract(Name="HostingsListRequest", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    public class HostingsListRequest {
    }

    [DataContract(Name="HostingActionRequest", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Requests")]
    [Serializable]
    public class HostingActionRequest {
    }

    /// <summary>
    /// Response classes use the Responses namespace, which differs from the Requests namespace used
    /// above, and they inherit whatever members Response declares.
    /// </summary>
    [DataContract(Name="ErrorResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Responses")]
    [Serializable]
    public class ErrorResponse : Response {
    }

    [DataContract(Name="NotAuthorizedResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Responses")]
    [Serializable]
    public class NotAuthorizedResponse : Response {
    }

    [DataContract(Name="BooleanResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Responses")]
    [Serializable]
    public class BooleanResponse : Response {
    }

    /// <summary>
    /// Like the other response classes here, it adds no members of its own, so its contract name
    /// alone tells it apart.
    /// </summary>
    [DataContract(Name="GuidResponse", Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.HostingDaemon.Shared.Data.WebServiceCommon.Responses")]
    [Serializable]
    public class GuidResponse : Response {
    }
}
