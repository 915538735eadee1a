// Message classes and completed-event types of the licence-service client (generated pattern, compacted);
// their shapes follow the older copy of this client in 031 (jalsaRen.Core.WebServiceReceiver).
namespace jalsaRen.LicenceServer.Licence.jalsaRenLicenceService {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Return codes carried by every BaseResponse. XmlSerializer writes and reads them by member
    /// name, so renaming a member changes what goes over the wire, and a name in a reply that
    /// matches no member makes deserialization throw. Reordering members only shifts their numeric
    /// values. The XmlType namespace above has to match the one the service uses, or typed elements
    /// are not recognised.
    /// </summary>
    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Shared.WebService")]
    public enum ReturnCodeEnum {
        /// <summary>
        /// As the first member this is also default(ReturnCodeEnum). A reply whose ReturnCode
        /// element is missing therefore reads as Success unless ReturnCodeSpecified is checked as
        /// well.
        /// </summary>
        Success,
        IncorrectFingerprint,
        NoFingerprintFound,
        NoWebServiceFound,
        IncorrectCustomerCode,
        NoCustomerFound,
        NoUserFound,
        InternalError,
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    [XmlInclude(typeof(LicenceKeyResponse))]
    [XmlInclude(typeof(LatestVersionResponse))]
    [XmlInclude(typeof(VersionFilesResponse))]
    [XmlInclude(typeof(InstallPackageResponse))]
    [XmlInclude(typeof(QuickBooksTokenResponse))]
    [XmlInclude(typeof(BooleanResponse))]
    [XmlInclude(typeof(ShoppingTokenResponse))]
    [XmlInclude(typeof(CommonDataTokenResponse))]
    [XmlInclude(typeof(SecuredDataTokenResponse))]
    public partial class BaseResponse {
        /// <summary>
        /// IsNullable makes a null Description go out as an element marked xsi:nil instead of being
        /// left out. The XmlInclude list on this class lets a value declared as BaseResponse carry
        /// any listed subclass, which XmlSerializer tells apart by xsi:type.
        /// </summary>
        [XmlElement(IsNullable=true)]
        public string Description { get; set; }
        /// <summary>
        /// This is a value type, so it always holds a code. After reading a reply that has no
        /// ReturnCode element it stays Success (0).
        /// </summary>
        public ReturnCodeEnum ReturnCode { get; set; }
        /// <summary>
        /// This follows XmlSerializer's Specified convention. When the flag is false, ReturnCode is
        /// not written at all, and when a reply is read the flag becomes true only if the element
        /// was present. XmlIgnore keeps the flag itself out of the XML. Code that builds one of
        /// these objects must set it to true for ReturnCode to be sent.
        /// </summary>
        [XmlIgnore]
        public bool ReturnCodeSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class LicenceKeyResponse : BaseResponse {
        /// <summary>
        /// The array travels as base64 text and is decoded back into raw bytes on reading. Because
        /// IsNullable is set, a null key is written as an xsi:nil element, and such an element
        /// reads back as null rather than an empty array.
        /// </summary>
        [XmlElement(DataType="base64Binary", IsNullable=true)]
        public byte[] LicenceKey { get; set; }
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class LatestVersionResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class VersionFilesResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class InstallPackageResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class QuickBooksTokenResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class BooleanResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class ShoppingTokenResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class CommonDataTokenResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Web.Infrastructure.LicenceWebService")]
    public partial class SecuredDataTokenResponse : BaseResponse {
    }

    [Serializable]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/jalsaRen.LicenceServer.Shared.WebService")]
    public partial class LoggingEventMessage {
    }

    /// <summary>
    /// These are the completion callbacks of the event-based asynchronous calls. Each handler gets
    /// the raising sender and an args object from which the reply is read once the call has
    /// finished.
    /// </summary>
    public delegate void GetLicenceCompletedEventHandler(object sender, GetLicenceCompletedEventArgs e);
    public delegate void GetLicenceV2CompletedEventHandler(object sender, GetLicenceV2CompletedEventArgs e);
    /// <summary>
    /// WriteLogEvents has no return value, so its handler takes the plain AsyncCompletedEventArgs.
    /// That carries only the error, the cancellation flag and the caller's user state.
    /// </summary>
    public delegate void WriteLogEventsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetLatestVersionCompletedEventHandler(object sender, GetLatestVersionCompletedEventArgs e);
    public delegate void GetVersionFilesCompletedEventHandler(object sender, GetVersionFilesCompletedEventArgs e);
    public delegate void GetVersionFilesConsideringWaCompletedEventHandler(object sender, GetVersionFilesConsideringWaCompletedEventArgs e);
    /// <summary>
    /// IsServiceRunning yields a bool together with its Specified flag, so its args expose two
    /// values instead of a single Result.
    /// </summary>
    public delegate void IsServiceRunningCompletedEventHandler(object sender, IsServiceRunningCompletedEventArgs e);
    public delegate void GetInstallPackageCompletedEventHandler(object sender, GetInstallPackageCompletedEventArgs e);
    public delegate void GetParticularInstallPackageCompletedEventHandler(object sender, GetParticularInstallPackageCompletedEventArgs e);
    public delegate void GetParticularInstallPackageByWsCompletedEventHandler(object sender, GetParticularInstallPackageByWsCompletedEventArgs e);
    public delegate void GetLatestStableInstallPackageCompletedEventHandler(object sender, GetLatestStableInstallPackageCompletedEventArgs e);
    public delegate void GetQuickBooksTokenCompletedEventHandler(object sender, GetQuickBooksTokenCompletedEventArgs e);
    public delegate void GetQuickBooksTokenWithRefreshCompletedEventHandler(object sender, GetQuickBooksTokenWithRefreshCompletedEventArgs e);
    public delegate void UnauthorizeQuickBooksCompletedEventHandler(object sender, UnauthorizeQuickBooksCompletedEventArgs e);
    public delegate void GetShoppingTokenCompletedEventHandler(object sender, GetShoppingTokenCompletedEventArgs e);
    public delegate void GetSecuredDataTokenCompletedEventHandler(object sender, GetSecuredDataTokenCompletedEventArgs e);

    public partial class GetLicenceCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the return values of the finished call in their order; only the first slot is read
        /// by Result.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Internal, so only code in this assembly creates these args. The error, the cancellation
        /// flag and the user state go to the base class, which RaiseExceptionIfNecessary consults.
        /// </summary>
        internal GetLicenceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs before the slot is touched. If the call failed it throws
        /// TargetInvocationException wrapping the error; otherwise, if the call was cancelled, it
        /// throws InvalidOperationException. The cast is therefore reached only for a call that
        /// completed normally, and a slot holding another type would throw InvalidCastException.
        /// </summary>
        public LicenceKeyResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LicenceKeyResponse)(this.results[0])); } }
    }

    public partial class GetLicenceV2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLicenceV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Works the same way as GetLicence: the V2 reply is also a LicenceKeyResponse taken from
        /// results[0].
        /// </summary>
        public LicenceKeyResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LicenceKeyResponse)(this.results[0])); } }
    }

    public partial class GetLatestVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLatestVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The GetLatestVersion reply, read after the same error and cancellation check.
        /// </summary>
        public LatestVersionResponse Result { get { this.RaiseExceptionIfNecessary(); return ((LatestVersionResponse)(this.results[0])); } }
    }

    public partial class GetVersionFilesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetVersionFilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public VersionFilesResponse Result { get { this.RaiseExceptionIfNecessary(); return ((VersionFilesResponse)(this.results[0])); } }
    }

    public partial class GetVersionFilesConsideringWaCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetVersionFilesConsideringWaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This call yields the same VersionFilesResponse type as GetVersionFiles, so a reader of
        /// either reply sees one shape.
        /// </summary>
        public VersionFilesResponse Result { get { this.RaiseExceptionIfNecessary(); return ((VersionFilesResponse)(this.results[0])); } }
    }

    public partial class IsServiceRunningCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal IsServiceRunningCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxed from results[0]. On a failed or cancelled call, reading it throws instead of
        /// returning false.
        /// </summary>
        public bool IsServiceRunningResult { get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
        /// <summary>
        /// Taken from results[1], it tells whether the service sent the IsServiceRunning value at
        /// all. When it is false, the first property is only the default false, not a reply saying
        /// the service is down.
        /// </summary>
        public bool IsServiceRunningResultSpecified { get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[1])); } }
    }

    public partial class GetInstallPackageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetInstallPackageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Install-package calls all return InstallPackageResponse; this one and the three below
        /// differ only in which operation filled results[0].
        /// </summary>
        public InstallPackageResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InstallPackageResponse)(this.results[0])); } }
    }

    public partial class GetParticularInstallPackageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetParticularInstallPackageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public InstallPackageResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InstallPackageResponse)(this.results[0])); } }
    }

    public partial class GetParticularInstallPackageByWsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetParticularInstallPackageByWsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public InstallPackageResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InstallPackageResponse)(this.results[0])); } }
    }

    public partial class GetLatestStableInstallPackageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLatestStableInstallPackageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public InstallPackageResponse Result { get { this.RaiseExceptionIfNecessary(); return ((InstallPackageResponse)(this.results[0])); } }
    }

    public partial class GetQuickBooksTokenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetQuickBooksTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The QuickBooks token reply, read from results[0] after the error and cancellation check,
        /// like the others.
        /// </summary>
        public QuickBooksTokenResponse Result { get { this.RaiseExceptionIfNecessary(); return ((QuickBooksTokenResponse)(this.results[0])); } }
    }

}
