/*
 * Exposes the remote service's operations as blocking C# methods on the partial jalsaRenWS proxy
 * class. Every method takes the same path: it packs its arguments into an object array in declared
 * order, passes that array to the SOAP client's Invoke under the operation's message name, and
 * casts the first result element back to the declared response type. The SoapDocumentMethod
 * attributes set the wire shape. Where C# overloads share a name, MessageName and
 * RequestElementName keep each overload a separate operation, and the string passed to Invoke must
 * equal that MessageName. One further operation has an event-based asynchronous form, and a
 * private helper checks whether a URL points at a localhost port of 1024 or higher.
 */
namespace jalsaRen.Core.jalsaRenWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    // Operations of the jalsaRenWS web service that the code calls and that had no body (generated pattern, synchronous form).
    public partial class jalsaRenWS {

        /// <summary>
        /// Literal use with Wrapped parameters writes the three arguments as child elements of one
        /// request element named after the operation. Element names come from the C# parameter
        /// names, so renaming a parameter here changes what the service receives, and the service
        /// would no longer bind that value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ApproveVersionForUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse ApproveVersionForUpdate(System.Guid sessionId, string outlookClientVersion, string webServiceVersion) {
            // The array must list the arguments in the order the method declares them, because the
            // serializer matches array positions to parameters; swapping the two version strings
            // would send each one under the other's element name without any error on the client.
            object[] results = this.Invoke("ApproveVersionForUpdate", new object[] {sessionId, outlookClientVersion, webServiceVersion});
            // results[0] holds the return value. A SOAP fault never reaches this line, because
            // Invoke throws it as a SoapException first; a response of another type makes the cast
            // throw InvalidCastException.
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Guid is a value type, so the session and item identifiers can never be null on the wire;
        /// a caller with no session sends Guid.Empty. ItemType is an unchecked string that is sent
        /// exactly as given.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserEditItem", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserEditItem(System.Guid SID, string ItemType, System.Guid itemGuid) {
            // Like every synchronous call in this class, this blocks the calling thread until the
            // response arrives or the client's request timeout elapses.
            object[] results = this.Invoke("CanUserEditItem", new object[] {SID, ItemType, itemGuid});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Same request shape as CanUserEditItem; only the operation name differs, so both share
        /// the rule that the item type string must be one the service recognises.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserRemoveItem", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserRemoveItem(System.Guid SID, string ItemType, System.Guid itemGuid) {
            object[] results = this.Invoke("CanUserRemoveItem", new object[] {SID, ItemType, itemGuid});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// The plural permission checks carry only SID and ItemType. They ask about a whole item
        /// type, where the singular checks above also name one item through itemGuid.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserViewItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserViewItems(System.Guid SID, string ItemType) {
            object[] results = this.Invoke("CanUserViewItems", new object[] {SID, ItemType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Same two-argument shape as CanUserViewItems; the BooleanResponse is cast as is, and any
        /// failure flag inside it is left for the caller to inspect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserCreateItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserCreateItems(System.Guid SID, string ItemType) {
            object[] results = this.Invoke("CanUserCreateItems", new object[] {SID, ItemType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Two-argument type-level edit check; it differs from CanUserEditItem only by not sending
        /// an itemGuid.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserEditItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserEditItems(System.Guid SID, string ItemType) {
            object[] results = this.Invoke("CanUserEditItems", new object[] {SID, ItemType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Type-level remove check, paired with the item-level CanUserRemoveItem above.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CanUserRemoveItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse CanUserRemoveItems(System.Guid SID, string ItemType) {
            object[] results = this.Invoke("CanUserRemoveItems", new object[] {SID, ItemType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// itemGuids and skipColumns travel as repeated child elements. The client passes them
        /// unchanged, so duplicate identifiers are sent as duplicates and their order is kept.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DetermineReferencedIdentifiers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GuidArrayResponse DetermineReferencedIdentifiers(System.Guid SID, string ItemType, System.Guid[] itemGuids, ReferencedColumn[] skipColumns) {
            object[] results = this.Invoke("DetermineReferencedIdentifiers", new object[] {SID, ItemType, itemGuids, skipColumns});
            return ((GuidArrayResponse)(results[0]));
        }

        /// <summary>
        /// Because of params, ExecuteScalar(sid, "p", 1, "a") sends parameters {1, "a"}, and
        /// ExecuteScalar(sid, "p") sends an empty array rather than null. A single object[]
        /// argument binds as the array itself, not as one wrapped element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteScalar", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ScalarResponse ExecuteScalar(System.Guid SID, string procedureName, params object[] parameters) {
            // parameters goes in as one element of the outer array, so the service receives a
            // single array argument, not spread values. Each entry has static type object, so its
            // runtime type must be one the XML serializer can write.
            object[] results = this.Invoke("ExecuteScalar", new object[] {SID, procedureName, parameters});
            return ((ScalarResponse)(results[0]));
        }

        /// <summary>
        /// Unlike ExecuteScalar this has no params modifier, so callers must build the array
        /// themselves, and null compiles.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteProcedure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse ExecuteProcedure(System.Guid SID, string procedureName, object[] parameters) {
            // The result is cast to ItemResponse, not ScalarResponse. The request shape is the
            // same as ExecuteScalar; only the operation name and the expected response type
            // differ.
            object[] results = this.Invoke("ExecuteProcedure", new object[] {SID, procedureName, parameters});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Same request shape as ExecuteScalar, but the name argument is sent as functionName and
        /// there is no params modifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteScalarValuedFunction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ScalarResponse ExecuteScalarValuedFunction(System.Guid SID, string functionName, object[] parameters) {
            object[] results = this.Invoke("ExecuteScalarValuedFunction", new object[] {SID, functionName, parameters});
            return ((ScalarResponse)(results[0]));
        }

        /// <summary>
        /// Twin of ExecuteScalarValuedFunction that expects an ItemResponse; the two differ only in
        /// operation name and cast type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteTableValuedFunction", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse ExecuteTableValuedFunction(System.Guid SID, string functionName, object[] parameters) {
            object[] results = this.Invoke("ExecuteTableValuedFunction", new object[] {SID, functionName, parameters});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Both change markers are 64-bit and sent as given. The client does not check that
        /// lastChangeId is no greater than maxLastChangeId, so an inverted range goes to the
        /// service unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetChangedItemsIdentifiers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetChangedItemsIdentifiers(System.Guid sessionId, long lastChangeId, long maxLastChangeId) {
            object[] results = this.Invoke("GetChangedItemsIdentifiers", new object[] {sessionId, lastChangeId, maxLastChangeId});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Takes only the session, so it is one of the calls whose long marker can feed the bounds
        /// of GetChangedItemsIdentifiers.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemsLastChange", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LastChangeResponse GetItemsLastChange(System.Guid sessionId) {
            object[] results = this.Invoke("GetItemsLastChange", new object[] {sessionId});
            return ((LastChangeResponse)(results[0]));
        }

        /// <summary>
        /// Here itemGuid comes before ItemType, the reverse of CanUserEditItem. Calls between the
        /// two cannot reuse one argument order, and the array below follows this method's own
        /// order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemHistory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetItemHistory(System.Guid SID, System.Guid itemGuid, string ItemType) {
            object[] results = this.Invoke("GetItemHistory", new object[] {SID, itemGuid, ItemType});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request; the list of object types comes back inside an ItemResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetObjectTypes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetObjectTypes(System.Guid SID) {
            object[] results = this.Invoke("GetObjectTypes", new object[] {SID});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// The compressed flag is only passed along. This method does not compress or check the
        /// attachment data, so the flag must describe the data the caller put into ItemAttachment.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveItemAttachment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SaveAttachmentResponse SaveItemAttachment(System.Guid SID, ItemAttachment attachment, bool compressed) {
            object[] results = this.Invoke("SaveItemAttachment", new object[] {SID, attachment, compressed});
            return ((SaveAttachmentResponse)(results[0]));
        }

        /// <summary>
        /// offset and length pick a window of the stored content. A caller reading 65536-byte
        /// chunks sends offset 0 and then offset 65536; offset is a long so files beyond 2 GB stay
        /// addressable, while each window is capped by int length.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemAttachment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentResponse GetItemAttachment(System.Guid SID, System.Guid parentGuid, int revision, long offset, int length) {
            object[] results = this.Invoke("GetItemAttachment", new object[] {SID, parentGuid, revision, offset, length});
            return ((AttachmentResponse)(results[0]));
        }

        /// <summary>
        /// Unlike GetItemAttachmentSize, this has no compressed flag; both take an int revision
        /// that cannot be null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemAttachmentUploadedSize", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentSizeResponse GetItemAttachmentUploadedSize(System.Guid SID, System.Guid itemGuid, int revision) {
            object[] results = this.Invoke("GetItemAttachmentUploadedSize", new object[] {SID, itemGuid, revision});
            return ((AttachmentSizeResponse)(results[0]));
        }

        /// <summary>
        /// Same as the uploaded-size call but with a compressed flag, so the caller chooses which
        /// stored form to measure.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemAttachmentSize", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentSizeResponse GetItemAttachmentSize(System.Guid SID, System.Guid itemGuid, int revision, bool compressed) {
            object[] results = this.Invoke("GetItemAttachmentSize", new object[] {SID, itemGuid, revision, compressed});
            return ((AttachmentSizeResponse)(results[0]));
        }

        /// <summary>
        /// revision is Nullable&lt;int&gt;; a null is carried to the service rather than replaced
        /// on the client, so an absent revision and revision 0 are different requests.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsAttachmentPresent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse IsAttachmentPresent(System.Guid SID, System.Guid itemGuid, System.Nullable<int> revision) {
            object[] results = this.Invoke("IsAttachmentPresent", new object[] {SID, itemGuid, revision});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Same nullable-revision shape as IsAttachmentPresent; only the operation name differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsAttachmentCompressed", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse IsAttachmentCompressed(System.Guid SID, System.Guid itemGuid, System.Nullable<int> revision) {
            object[] results = this.Invoke("IsAttachmentCompressed", new object[] {SID, itemGuid, revision});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Same argument shape as IsAttachmentPresent, returning a BooleanResponse that is cast
        /// without checks.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateItemAttachmentRevision", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse ActivateItemAttachmentRevision(System.Guid SID, System.Guid itemGuid, System.Nullable<int> revision) {
            object[] results = this.Invoke("ActivateItemAttachmentRevision", new object[] {SID, itemGuid, revision});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// The second argument is named parentGuid here, and that name becomes its element name on
        /// the wire, so it cannot be renamed to match its neighbours without breaking the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveAttachment", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BooleanResponse RemoveAttachment(System.Guid SID, System.Guid parentGuid, System.Nullable<int> revision) {
            object[] results = this.Invoke("RemoveAttachment", new object[] {SID, parentGuid, revision});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// regionTwoLetterISO is a free string; the client neither checks its length nor changes
        /// its case.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateEmailCampaignAccount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EmailCampaignAccountResponse CreateEmailCampaignAccount(System.Guid SID, string email, string regionTwoLetterISO) {
            object[] results = this.Invoke("CreateEmailCampaignAccount", new object[] {SID, email, regionTwoLetterISO});
            return ((EmailCampaignAccountResponse)(results[0]));
        }

        /// <summary>
        /// executionTimeout is just a value sent to the service. It does not change this client's
        /// own request timeout, so a remote run longer than that local limit still ends the call on
        /// the client side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDataFromPohodaForImport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PohodaSynchronizationResponse GetDataFromPohodaForImport(System.Guid SID, SynchronizationObject synchronizationObject, string pohodaExecutablePath, string pohodaUserName, string pohodaUserPassword, string pohodaDatabaseLocation, string pohodaDatabaseName, string pohodaDatabaseLoginName, string pohodaDatabasePassword, string companyIdentificationNumber, int executionTimeout, bool structureOnly) {
            // Twelve arguments must stay in exactly this order; the eight consecutive strings have
            // no type checking to catch a swap.
            object[] results = this.Invoke("GetDataFromPohodaForImport", new object[] {SID, synchronizationObject, pohodaExecutablePath, pohodaUserName, pohodaUserPassword, pohodaDatabaseLocation, pohodaDatabaseName, pohodaDatabaseLoginName, pohodaDatabasePassword, companyIdentificationNumber, executionTimeout, structureOnly});
            return ((PohodaSynchronizationResponse)(results[0]));
        }

        /// <summary>
        /// importData is sent as repeated elements in array order; the client sends it as given, so
        /// an empty or null array reaches the service unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ImportDataIntoPohoda", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PohodaSynchronizationResponse ImportDataIntoPohoda(System.Guid SID, SynchronizationObject synchronizationObject, PohodaImportData[] importData) {
            object[] results = this.Invoke("ImportDataIntoPohoda", new object[] {SID, synchronizationObject, importData});
            return ((PohodaSynchronizationResponse)(results[0]));
        }

        /// <summary>
        /// sqlCommand is passed through as plain text; the client neither parses nor alters it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdatePohodaData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PohodaSynchronizationResponse UpdatePohodaData(System.Guid SID, SynchronizationObject synchronizationObject, string sqlCommand) {
            object[] results = this.Invoke("UpdatePohodaData", new object[] {SID, synchronizationObject, sqlCommand});
            return ((PohodaSynchronizationResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request; the token arrives inside the response object and is not stored by
        /// this method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ObtainSecuredDataApiToken", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SecuredDataApiTokenResponse ObtainSecuredDataApiToken(System.Guid sessionId) {
            object[] results = this.Invoke("ObtainSecuredDataApiToken", new object[] {sessionId});
            return ((SecuredDataApiTokenResponse)(results[0]));
        }

        /// <summary>
        /// Needs no session. The empty array is still required, because Invoke expects one slot per
        /// parameter and this operation has none.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckStatusMethodResponse CheckStatus() {
            object[] results = this.Invoke("CheckStatus", new object[] {});
            return ((CheckStatusMethodResponse)(results[0]));
        }

        /// <summary>
        /// This C# overload of CheckStatus is a separate wire operation: MessageName "CheckStatus1"
        /// gives it its own identity inside the proxy, while the request, response and result
        /// element names make it CheckStatusWithSession on the wire.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="CheckStatus1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckStatusWithSession", RequestElementName="CheckStatusWithSession", RequestNamespace="http://tempuri.org/", ResponseElementName="CheckStatusWithSessionResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CheckStatusWithSessionResult")]
        public CheckStatusMethodResponse CheckStatus(System.Guid sessionId) {
            // The string must equal the MessageName above; if it were "CheckStatus", Invoke would
            // resolve the parameterless operation and the argument count would not match.
            object[] results = this.Invoke("CheckStatus1", new object[] {sessionId});
            return ((CheckStatusMethodResponse)(results[0]));
        }

        /// <summary>
        /// Parameterless like CheckStatus, so it can run before any session exists.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public InfoResponse GetInfo() {
            object[] results = this.Invoke("GetInfo", new object[] {});
            return ((InfoResponse)(results[0]));
        }

        /// <summary>
        /// Overload pattern as for CheckStatus: C# GetInfo(sessionId) goes out as
        /// GetInfoWithSession, and Invoke finds it through MessageName "GetInfo1".
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="GetInfo1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInfoWithSession", RequestElementName="GetInfoWithSession", RequestNamespace="http://tempuri.org/", ResponseElementName="GetInfoWithSessionResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetInfoWithSessionResult")]
        public InfoResponse GetInfo(System.Guid sessionId) {
            // The name must stay "GetInfo1" to match the MessageName attribute; the plain
            // "GetInfo" would pick the parameterless overload.
            object[] results = this.Invoke("GetInfo1", new object[] {sessionId});
            return ((InfoResponse)(results[0]));
        }

        /// <summary>
        /// fromVersion and toVersion are free strings; the client does no version parsing or
        /// ordering check.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetChangeLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ChangeLogResponse GetChangeLog(System.Guid sessionId, string fromVersion, string toVersion) {
            object[] results = this.Invoke("GetChangeLog", new object[] {sessionId, fromVersion, toVersion});
            return ((ChangeLogResponse)(results[0]));
        }

        /// <summary>
        /// Unlike the other session-based calls, the session here is a string, so the caller must
        /// format the Guid itself, and a null string compiles and is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicenseInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LicenseResponse GetLicenseInfo(string sessionId) {
            object[] results = this.Invoke("GetLicenseInfo", new object[] {sessionId});
            return ((LicenseResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request whose outcome is reported only through the GeneralResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadLicenceKeyNow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse DownloadLicenceKeyNow(System.Guid sessionId) {
            object[] results = this.Invoke("DownloadLicenceKeyNow", new object[] {sessionId});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Same shape as GetCurrentAvailableVersion; the two differ only in operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestAvailableVersionNow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AvailableVersionResponse GetLatestAvailableVersionNow(System.Guid sessionId) {
            object[] results = this.Invoke("GetLatestAvailableVersionNow", new object[] {sessionId});
            return ((AvailableVersionResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request that returns the same AvailableVersionResponse type as the call
        /// above.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCurrentAvailableVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AvailableVersionResponse GetCurrentAvailableVersion(System.Guid sessionId) {
            object[] results = this.Invoke("GetCurrentAvailableVersion", new object[] {sessionId});
            return ((AvailableVersionResponse)(results[0]));
        }

        /// <summary>
        /// C# IsRelationPresent has three forms. This one, using object type ids, is MessageName
        /// "IsRelationPresent2" and travels as IsRelationPresentUsingObjectTypes.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="IsRelationPresent2")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsRelationPresentUsingObjectTypes", RequestElementName="IsRelationPresentUsingObjectTypes", RequestNamespace="http://tempuri.org/", ResponseElementName="IsRelationPresentUsingObjectTypesResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsRelationPresentUsingObjectTypesResult")]
        public BooleanResponse IsRelationPresent(System.Guid SID, System.Guid itemGuid, int objectTypeId1, int objectTypeId2, string relationType) {
            // The integer ids and relationType are sent as given; the client does not check that
            // objectTypeId1 and objectTypeId2 differ.
            object[] results = this.Invoke("IsRelationPresent2", new object[] {SID, itemGuid, objectTypeId1, objectTypeId2, relationType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// The item-only form is MessageName "IsRelationPresent3" and travels as
        /// IsRelationPresentUsingItem; the two-item form exists here only as the asynchronous
        /// method below.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="IsRelationPresent3")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsRelationPresentUsingItem", RequestElementName="IsRelationPresentUsingItem", RequestNamespace="http://tempuri.org/", ResponseElementName="IsRelationPresentUsingItemResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsRelationPresentUsingItemResult")]
        public BooleanResponse IsRelationPresent(System.Guid SID, System.Guid itemGuid, string relationType) {
            object[] results = this.Invoke("IsRelationPresent3", new object[] {SID, itemGuid, relationType});
            return ((BooleanResponse)(results[0]));
        }

        /// <summary>
        /// Needs no session: it authenticates with the name and password strings, which are placed
        /// into the request body as element text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogIn", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResponse LogIn(string userName, string password, string version, string clientIdentification) {
            object[] results = this.Invoke("LogIn", new object[] {userName, password, version, clientIdentification});
            return ((LoginResponse)(results[0]));
        }

        /// <summary>
        /// Overload carrying client details, mapped to LogInWithClientInformation through
        /// MessageName "LogIn1". isFullSync is a plain bool, so it is always sent.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="LogIn1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogInWithClientInformation", RequestElementName="LogInWithClientInformation", RequestNamespace="http://tempuri.org/", ResponseElementName="LogInWithClientInformationResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("LogInWithClientInformationResult")]
        public LoginResponse LogIn(string userName, string password, string version, string clientIdentification, string clientName, string domainName, string timeZoneId, bool isFullSync) {
            object[] results = this.Invoke("LogIn1", new object[] {userName, password, version, clientIdentification, clientName, domainName, timeZoneId, isFullSync});
            return ((LoginResponse)(results[0]));
        }

        /// <summary>
        /// Third LogIn form, mapped to LogInWithUserIdentifier. userGuid comes first, so its array
        /// below is shifted by one place compared with the other two forms.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="LogIn2")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogInWithUserIdentifier", RequestElementName="LogInWithUserIdentifier", RequestNamespace="http://tempuri.org/", ResponseElementName="LogInWithUserIdentifierResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("LogInWithUserIdentifierResult")]
        public LoginResponse LogIn(System.Guid userGuid, string userName, string password, string version, string clientIdentification, string clientName, string domainName, string timeZoneId, bool isFullSync) {
            // Nine entries in declared order; the six trailing strings after userGuid share one
            // type, so only their order keeps them apart.
            object[] results = this.Invoke("LogIn2", new object[] {userGuid, userName, password, version, clientIdentification, clientName, domainName, timeZoneId, isFullSync});
            return ((LoginResponse)(results[0]));
        }

        /// <summary>
        /// Takes the session instead of credentials and returns the same LoginResponse type as
        /// LogIn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLoginData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResponse GetLoginData(System.Guid sessionId) {
            object[] results = this.Invoke("GetLoginData", new object[] {sessionId});
            return ((LoginResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request; the proxy keeps no session state, so nothing is cleared on the
        /// client side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogOut", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse LogOut(System.Guid sessionId) {
            object[] results = this.Invoke("LogOut", new object[] {sessionId});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request; the users come back inside an ItemResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUsers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetUsers(System.Guid SID) {
            object[] results = this.Invoke("GetUsers", new object[] {SID});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// DataSet writes itself with its schema and as a diffgram, so row states such as added,
        /// modified or deleted reach the service; calling AcceptChanges before this call would
        /// erase those states.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveUsers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse SaveUsers(System.Guid SID, System.Data.DataSet Items) {
            object[] results = this.Invoke("SaveUsers", new object[] {SID, Items});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// MessageName "SendWelcomeEmailToUsers2" maps this C# method to
        /// SendWelcomeEmailToUsersWithInvitedByName. messageType is an enum, sent as its XML enum
        /// name.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="SendWelcomeEmailToUsers2")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendWelcomeEmailToUsersWithInvitedByName", RequestElementName="SendWelcomeEmailToUsersWithInvitedByName", RequestNamespace="http://tempuri.org/", ResponseElementName="SendWelcomeEmailToUsersWithInvitedByNameResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendWelcomeEmailToUsersWithInvitedByNameResult")]
        public GeneralResponse SendWelcomeEmailToUsers(System.Guid SID, System.Data.DataSet Items, string webServiceAddress, WelcomeEmailMessageType messageType, string invitedByName) {
            object[] results = this.Invoke("SendWelcomeEmailToUsers2", new object[] {SID, Items, webServiceAddress, messageType, invitedByName});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Takes no session: the current name and password authenticate the change, and newPassword
        /// is sent beside them in the same request body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeUserPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse ChangeUserPassword(string userName, string password, string newPassword, string version) {
            object[] results = this.Invoke("ChangeUserPassword", new object[] {userName, password, newPassword, version});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Session-only request returning the groups in an ItemResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetGroups(System.Guid SID) {
            object[] results = this.Invoke("GetGroups", new object[] {SID});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Same DataSet rule as SaveUsers: the row states present when this is called are what the
        /// service receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse SaveGroups(System.Guid SID, System.Data.DataSet Items) {
            object[] results = this.Invoke("SaveGroups", new object[] {SID, Items});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Removes by identifier array; duplicates or an empty array are sent unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse RemoveGroups(System.Guid SID, System.Guid[] Items) {
            object[] results = this.Invoke("RemoveGroups", new object[] {SID, Items});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Filter and Order are free strings passed through unchanged, while queryParameters
        /// carries values separately as WsQueryParameter entries.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SearchItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse SearchItems(System.Guid SID, string ItemType, string[] ReturnFields, string Filter, string Order, WsQueryParameter[] queryParameters) {
            object[] results = this.Invoke("SearchItems", new object[] {SID, ItemType, ReturnFields, Filter, Order, queryParameters});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Counting variant: it takes JoinedTables instead of ReturnFields, since a count needs no
        /// columns.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SearchItemsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemCountResponse SearchItemsCount(System.Guid SID, string ItemType, JoinedObject[] JoinedTables, string Filter, string Order, WsQueryParameter[] queryParameters) {
            object[] results = this.Invoke("SearchItemsCount", new object[] {SID, ItemType, JoinedTables, Filter, Order, queryParameters});
            return ((ItemCountResponse)(results[0]));
        }

        /// <summary>
        /// Selects by explicit identifiers instead of a filter; Order is still sent as given.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetItems(System.Guid SID, string ItemType, string[] ReturnFields, System.Guid[] itemGuids, string Order) {
            object[] results = this.Invoke("GetItems", new object[] {SID, ItemType, ReturnFields, itemGuids, Order});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// MessageName "SaveItems2" maps this overload to SaveItemsWithClientSideWorkflowActions;
        /// both flags are plain bools, so they are always sent.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="SaveItems2")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveItemsWithClientSideWorkflowActions", RequestElementName="SaveItemsWithClientSideWorkflowActions", RequestNamespace="http://tempuri.org/", ResponseElementName="SaveItemsWithClientSideWorkflowActionsResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveItemsWithClientSideWorkflowActionsResult")]
        public GeneralResponse SaveItems(System.Guid SID, string ItemType, System.Data.DataSet Items, bool raiseTriggers, bool invokeClientSideWorkflowActions) {
            object[] results = this.Invoke("SaveItems2", new object[] {SID, ItemType, Items, raiseTriggers, invokeClientSideWorkflowActions});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// MessageName "SaveItems4" maps this overload to SaveItemsWithClientVersion. It adds the
        /// list of ignored user error messages and the client version to the previous form's five
        /// arguments.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="SaveItems4")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveItemsWithClientVersion", RequestElementName="SaveItemsWithClientVersion", RequestNamespace="http://tempuri.org/", ResponseElementName="SaveItemsWithClientVersionResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveItemsWithClientVersionResult")]
        public GeneralResponse SaveItems(System.Guid SID, string ItemType, System.Data.DataSet Items, bool raiseTriggers, bool invokeClientSideWorkflowActions, string[] ignoredUserErrorMessages, string clientVersion) {
            // Seven entries in declared order; ignoredUserErrorMessages and clientVersion come
            // last, so the first five line up with the SaveItems2 array.
            object[] results = this.Invoke("SaveItems4", new object[] {SID, ItemType, Items, raiseTriggers, invokeClientSideWorkflowActions, ignoredUserErrorMessages, clientVersion});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// The only C# RemoveItem form here, but its MessageName is still "RemoveItem1" and it
        /// travels as RemoveItemWithClientVersion, so Invoke must use that name.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="RemoveItem1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveItemWithClientVersion", RequestElementName="RemoveItemWithClientVersion", RequestNamespace="http://tempuri.org/", ResponseElementName="RemoveItemWithClientVersionResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RemoveItemWithClientVersionResult")]
        public GeneralResponse RemoveItem(System.Guid SID, string ItemType, System.Guid itemGuid, string clientVersion) {
            object[] results = this.Invoke("RemoveItem1", new object[] {SID, ItemType, itemGuid, clientVersion});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// No MessageName, so this overload keeps the plain wire name RemoveItems; the
        /// clientVersion overload below needs its own name to stay distinct.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse RemoveItems(System.Guid SID, string ItemType, System.Guid[] itemGuids) {
            object[] results = this.Invoke("RemoveItems", new object[] {SID, ItemType, itemGuids});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// MessageName "RemoveItems1" maps this overload to RemoveItemsWithClientVersion; it
        /// differs from the one above only by the trailing clientVersion.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="RemoveItems1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveItemsWithClientVersion", RequestElementName="RemoveItemsWithClientVersion", RequestNamespace="http://tempuri.org/", ResponseElementName="RemoveItemsWithClientVersionResponse", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RemoveItemsWithClientVersionResult")]
        public GeneralResponse RemoveItems(System.Guid SID, string ItemType, System.Guid[] itemGuids, string clientVersion) {
            object[] results = this.Invoke("RemoveItems1", new object[] {SID, ItemType, itemGuids, clientVersion});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// Same three-argument shape as CanUserEditItem, but the result is a GeneralResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReserveItemRemove", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResponse ReserveItemRemove(System.Guid SID, string ItemType, System.Guid itemGuid) {
            object[] results = this.Invoke("ReserveItemRemove", new object[] {SID, ItemType, itemGuid});
            return ((GeneralResponse)(results[0]));
        }

        /// <summary>
        /// StartAt and Limit are sent as given, so a caller paging by 50 sends StartAt 0 and then
        /// 50; the client checks neither for negatives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRelatedItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse GetRelatedItems(System.Guid SID, string ItemType, RelatedTable[] RelatedTables, string[] ReturnFields, System.Guid itemGuid, string relationType, string Filter, int StartAt, int Limit, string Order) {
            object[] results = this.Invoke("GetRelatedItems", new object[] {SID, ItemType, RelatedTables, ReturnFields, itemGuid, relationType, Filter, StartAt, Limit, Order});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Type-level count that needs only the session and type name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetItemCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemCountResponse GetItemCount(System.Guid SID, string ItemType) {
            object[] results = this.Invoke("GetItemCount", new object[] {SID, ItemType});
            return ((ItemCountResponse)(results[0]));
        }

        /// <summary>
        /// The whole Query object is serialized as one element; whatever it holds is sent as is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Query", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse Query(System.Guid SID, Query query) {
            object[] results = this.Invoke("Query", new object[] {SID, query});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Same request as Query, but the result is cast to ItemCountResponse, so only the amount
        /// comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/QueryAmount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemCountResponse QueryAmount(System.Guid SID, Query query) {
            object[] results = this.Invoke("QueryAmount", new object[] {SID, query});
            return ((ItemCountResponse)(results[0]));
        }

        /// <summary>
        /// Nine arguments in declared order; the paging pair StartAt and Limit sits between Filter
        /// and Order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SearchItemsIntoDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ItemResponse SearchItemsIntoDataSet(System.Guid SID, string ItemType, JoinedObject[] JoinedTables, string[] ReturnFields, string Filter, int StartAt, int Limit, string Order, WsQueryParameter[] queryParameters) {
            object[] results = this.Invoke("SearchItemsIntoDataSet", new object[] {SID, ItemType, JoinedTables, ReturnFields, Filter, StartAt, Limit, Order, queryParameters});
            return ((ItemResponse)(results[0]));
        }

        /// <summary>
        /// Event-based asynchronous form of the two-item relation check. It returns at once, and
        /// the result arrives through the IsRelationPresent1Completed event, not as a return value.
        /// </summary>
        public void IsRelationPresent1Async(System.Guid SID, System.Guid itemGuid1, System.Guid itemGuid2, bool differDirection, object userState) {
            // The callback delegate is created on the first call and then reused, so later calls
            // allocate no new delegate.
            if ((this.IsRelationPresent1OperationCompleted == null)) {
                this.IsRelationPresent1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsRelationPresent1OperationCompleted);
            }
            // InvokeAsync carries userState to the completion event unchanged, so a caller with
            // several calls in flight can tell which one finished by the state it passed in.
            this.InvokeAsync("IsRelationPresent1", new object[] {SID, itemGuid1, itemGuid2, differDirection}, this.IsRelationPresent1OperationCompleted, userState);
        }

        /// <summary>
        /// Runs as the completion callback of InvokeAsync and turns its generic argument into the
        /// typed event.
        /// </summary>
        private void OnIsRelationPresent1OperationCompleted(object arg) {
            // With no subscriber the result is dropped, including any error, so nothing else
            // reports a failed call.
            if ((this.IsRelationPresent1Completed != null)) {
                // The callback argument is always an InvokeCompletedEventArgs when it comes from
                // InvokeAsync, which is why the cast is unchecked.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the typed event args; a
                // failure does not throw here but is handed to handlers in Error.
                this.IsRelationPresent1Completed(this, new IsRelationPresent1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Returns true only for an absolute URL whose host is "localHost" in any letter case and
        /// whose port is 1024 or higher.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // Null and the empty string both count as not local and return before any parsing.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // The Uri constructor throws UriFormatException for a relative or malformed string,
            // and this method does not catch it.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            // Every other case reaches here, including localhost on a port below 1024.
            return false;
        }
    }
}
