/*
 * Client-side SOAP proxy calls for a web service, covering version checks, database size and
 * capacity, folder and log file access, additional fields, workflow removal, condition evaluation,
 * admin checks and relation lookups. Most operations follow one pattern: a synchronous method that
 * blocks in Invoke and casts the first result, an Async overload that passes a null userState, and
 * a userState overload that starts InvokeAsync. Each userState overload caches its completion
 * callback in a field on first use. A private handler turns the base class's
 * InvokeCompletedEventArgs into the operation's own event args type and raises the matching
 * Completed event.
 */
using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace jalsaRen.Core.jalsaRenWS
{
	public partial class jalsaRenWS : SoapHttpClientProtocol
	{
		/// <summary>
		/// Starts ApproveVersionForUpdate without blocking; the base class maps the three array
		/// entries onto the web method's parameters by position, so their order (session, client
		/// version, service version) must not change.
		/// </summary>
		public void ApproveVersionForUpdateAsync(Guid sessionId, string outlookClientVersion, string webServiceVersion, object userState)
		{
			// The completion delegate is created on the first call and then reused, so later calls
			// do not allocate a new delegate each time.
			if (ApproveVersionForUpdateOperationCompleted == null)
			{
				ApproveVersionForUpdateOperationCompleted = OnApproveVersionForUpdateOperationCompleted;
			}
			// InvokeAsync returns at once; when the reply arrives, the base class posts the
			// callback through the synchronization context captured here, so handlers usually run
			// on the caller's thread, such as a UI thread.
			InvokeAsync("ApproveVersionForUpdate", new object[3] { sessionId, outlookClientVersion, webServiceVersion }, ApproveVersionForUpdateOperationCompleted, userState);
		}

		/// <summary>
		/// Runs after the ApproveVersionForUpdate reply, failure or cancellation, and hands the
		/// outcome to subscribers of ApproveVersionForUpdateCompleted.
		/// </summary>
		private void OnApproveVersionForUpdateOperationCompleted(object arg)
		{
			// With no subscriber, the outcome is dropped, including any error, and the caller gets
			// no signal that the call finished.
			if (this.ApproveVersionForUpdateCompleted != null)
			{
				// The base class always passes an InvokeCompletedEventArgs here, so this direct
				// cast is what exposes Results, Error, Cancelled and UserState.
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// All four values pass through unchanged; UserState is the same object given to
				// the Async call, which lets one handler tell overlapping requests apart.
				this.ApproveVersionForUpdateCompleted(this, new ApproveVersionForUpdateCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		/// <summary>
		/// Sends the action header named in the attribute, wraps the empty parameter list in a
		/// request element named after the method, and uses literal XML with no SOAP encoding.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/GetNewWebServiceAddressAfterMoving", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringResponse GetNewWebServiceAddressAfterMoving()
		{
			// Invoke blocks until the reply is parsed and returns the out values, where index 0 is
			// the return value; a reply of another type makes the cast throw.
			return (StringResponse)Invoke("GetNewWebServiceAddressAfterMoving", new object[0])[0];
		}

		/// <summary>
		/// Convenience overload that starts the call with no userState.
		/// </summary>
		public void GetNewWebServiceAddressAfterMovingAsync()
		{
			// A null userState means this call is not tracked under a key, so it cannot be
			// cancelled on its own through CancelAsync.
			GetNewWebServiceAddressAfterMovingAsync(null);
		}

		public void GetNewWebServiceAddressAfterMovingAsync(object userState)
		{
			// Same lazy set-up of a reused completion delegate as the other operations.
			if (GetNewWebServiceAddressAfterMovingOperationCompleted == null)
			{
				GetNewWebServiceAddressAfterMovingOperationCompleted = OnGetNewWebServiceAddressAfterMovingOperationCompleted;
			}
			// The empty array matches a web method that takes no parameters; the result arrives
			// only through GetNewWebServiceAddressAfterMovingCompleted.
			InvokeAsync("GetNewWebServiceAddressAfterMoving", new object[0], GetNewWebServiceAddressAfterMovingOperationCompleted, userState);
		}

		private void OnGetNewWebServiceAddressAfterMovingOperationCompleted(object arg)
		{
			// The subscriber check keeps a finished call with no listener from throwing on a null
			// event.
			if (this.GetNewWebServiceAddressAfterMovingCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Builds the operation's own event args from the base arguments so subscribers can
				// read a typed result.
				this.GetNewWebServiceAddressAfterMovingCompleted(this, new GetNewWebServiceAddressAfterMovingCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetCurrentDbSize", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DecimalResponse GetCurrentDbSize(Guid sessionId)
		{
			// The session Guid is the only parameter and is serialized into the wrapped request
			// element; element 0 of the reply array is cast to DecimalResponse.
			return (DecimalResponse)Invoke("GetCurrentDbSize", new object[1] { sessionId })[0];
		}

		public void GetCurrentDbSizeAsync(Guid sessionId)
		{
			// Forwards with a null userState, which the base class treats as an untracked call.
			GetCurrentDbSizeAsync(sessionId, null);
		}

		public void GetCurrentDbSizeAsync(Guid sessionId, object userState)
		{
			// The delegate is stored in a field, so every GetCurrentDbSize completion goes to the
			// same handler.
			if (GetCurrentDbSizeOperationCompleted == null)
			{
				GetCurrentDbSizeOperationCompleted = OnGetCurrentDbSizeOperationCompleted;
			}
			// Non-null userState values act as keys for pending calls in the base class, so two
			// overlapping calls should not share one.
			InvokeAsync("GetCurrentDbSize", new object[1] { sessionId }, GetCurrentDbSizeOperationCompleted, userState);
		}

		private void OnGetCurrentDbSizeOperationCompleted(object arg)
		{
			// Skips the event when nobody listens, discarding the DecimalResponse or error.
			if (this.GetCurrentDbSizeCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Wraps the base results into GetCurrentDbSizeCompletedEventArgs in the order
				// results, error, cancelled flag, user state.
				this.GetCurrentDbSizeCompleted(this, new GetCurrentDbSizeCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/IsDbCapacityFull", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public BooleanResponse IsDbCapacityFull(Guid sessionId)
		{
			// Blocks until the service replies; the BooleanResponse is the first and only element
			// Invoke returns for this method.
			return (BooleanResponse)Invoke("IsDbCapacityFull", new object[1] { sessionId })[0];
		}

		public void IsDbCapacityFullAsync(Guid sessionId)
		{
			// Null userState overload, kept so callers that do not need to match replies can pass
			// just the session.
			IsDbCapacityFullAsync(sessionId, null);
		}

		public void IsDbCapacityFullAsync(Guid sessionId, object userState)
		{
			if (IsDbCapacityFullOperationCompleted == null)
			{
				// Set once; later calls reuse this delegate.
				IsDbCapacityFullOperationCompleted = OnIsDbCapacityFullOperationCompleted;
			}
			// The operation name must equal the proxy method name, because the base class finds
			// the serialization metadata for the call by that name.
			InvokeAsync("IsDbCapacityFull", new object[1] { sessionId }, IsDbCapacityFullOperationCompleted, userState);
		}

		private void OnIsDbCapacityFullOperationCompleted(object arg)
		{
			// Raises IsDbCapacityFullCompleted only when at least one handler is attached.
			if (this.IsDbCapacityFullCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// The error and cancelled flag are passed through rather than thrown here, so
				// subscribers must check them before reading the result.
				this.IsDbCapacityFullCompleted(this, new IsDbCapacityFullCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetVersion()
		{
			// Unlike most operations here, the reply is a plain string with no response wrapper
			// type, and a missing value comes back as null instead of throwing.
			return (string)Invoke("GetVersion", new object[0])[0];
		}

		public void GetVersionAsync()
		{
			// Starts GetVersion with no state object.
			GetVersionAsync(null);
		}

		public void GetVersionAsync(object userState)
		{
			// Lazy creation of the GetVersion completion delegate.
			if (GetVersionOperationCompleted == null)
			{
				GetVersionOperationCompleted = OnGetVersionOperationCompleted;
			}
			// No parameters are sent, so the request body is only the empty wrapper element.
			InvokeAsync("GetVersion", new object[0], GetVersionOperationCompleted, userState);
		}

		private void OnGetVersionOperationCompleted(object arg)
		{
			if (this.GetVersionCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// The typed args carry the string result and the same error, cancelled flag and
				// state the base class reported.
				this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetModuleVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringResponse GetModuleVersion(ClientTypes clientType)
		{
			// The enum argument is written by its member name, as the XML serializer does for enum
			// values.
			return (StringResponse)Invoke("GetModuleVersion", new object[1] { clientType })[0];
		}

		public void GetModuleVersionAsync(ClientTypes clientType)
		{
			// Forwards to the stateful overload with null.
			GetModuleVersionAsync(clientType, null);
		}

		public void GetModuleVersionAsync(ClientTypes clientType, object userState)
		{
			if (GetModuleVersionOperationCompleted == null)
			{
				// The completion delegate is assigned once and shared by all GetModuleVersion
				// calls on this proxy.
				GetModuleVersionOperationCompleted = OnGetModuleVersionOperationCompleted;
			}
			// The ClientTypes value travels in a one-element array that lines up with the method's
			// single parameter.
			InvokeAsync("GetModuleVersion", new object[1] { clientType }, GetModuleVersionOperationCompleted, userState);
		}

		private void OnGetModuleVersionOperationCompleted(object arg)
		{
			if (this.GetModuleVersionCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Hands GetModuleVersionCompleted subscribers the typed outcome.
				this.GetModuleVersionCompleted(this, new GetModuleVersionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetFolderList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringArrayResponse GetFolderList(Guid sessionId)
		{
			// Returns the folder list wrapped in a StringArrayResponse, taken from element 0 of
			// the reply.
			return (StringArrayResponse)Invoke("GetFolderList", new object[1] { sessionId })[0];
		}

		public void GetFolderListAsync(Guid sessionId)
		{
			// Null userState variant.
			GetFolderListAsync(sessionId, null);
		}

		public void GetFolderListAsync(Guid sessionId, object userState)
		{
			if (GetFolderListOperationCompleted == null)
			{
				// Reused completion delegate, created on demand.
				GetFolderListOperationCompleted = OnGetFolderListOperationCompleted;
			}
			// Async form of GetFolderList with the session as the only argument.
			InvokeAsync("GetFolderList", new object[1] { sessionId }, GetFolderListOperationCompleted, userState);
		}

		private void OnGetFolderListOperationCompleted(object arg)
		{
			if (this.GetFolderListCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raised on the context captured at InvokeAsync, not on the network thread.
				this.GetFolderListCompleted(this, new GetFolderListCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetLogFiles", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringArrayResponse GetLogFiles(Guid sessionId)
		{
			// Blocking call for the log file names; the result's shape is defined by
			// StringArrayResponse.
			return (StringArrayResponse)Invoke("GetLogFiles", new object[1] { sessionId })[0];
		}

		public void GetLogFilesAsync(Guid sessionId)
		{
			// Starts the call without a state object.
			GetLogFilesAsync(sessionId, null);
		}

		public void GetLogFilesAsync(Guid sessionId, object userState)
		{
			if (GetLogFilesOperationCompleted == null)
			{
				// Lazily bound handler shared across calls.
				GetLogFilesOperationCompleted = OnGetLogFilesOperationCompleted;
			}
			// A name taken from this list is the kind of value ReadLogFile accepts as its second
			// argument.
			InvokeAsync("GetLogFiles", new object[1] { sessionId }, GetLogFilesOperationCompleted, userState);
		}

		private void OnGetLogFilesOperationCompleted(object arg)
		{
			if (this.GetLogFilesCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Passes results, error, cancellation and state to GetLogFilesCompleted
				// subscribers.
				this.GetLogFilesCompleted(this, new GetLogFilesCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/ReadLogFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringResponse ReadLogFile(Guid sessionId, string fileName)
		{
			// The session comes first and the file name second, matching the web method's
			// parameter order, which the base class relies on when it writes the request.
			return (StringResponse)Invoke("ReadLogFile", new object[2] { sessionId, fileName })[0];
		}

		public void ReadLogFileAsync(Guid sessionId, string fileName)
		{
			// Forwards with a null userState.
			ReadLogFileAsync(sessionId, fileName, null);
		}

		public void ReadLogFileAsync(Guid sessionId, string fileName, object userState)
		{
			if (ReadLogFileOperationCompleted == null)
			{
				// Delegate created once per proxy instance.
				ReadLogFileOperationCompleted = OnReadLogFileOperationCompleted;
			}
			// The argument array order must stay the same as in the synchronous call.
			InvokeAsync("ReadLogFile", new object[2] { sessionId, fileName }, ReadLogFileOperationCompleted, userState);
		}

		private void OnReadLogFileOperationCompleted(object arg)
		{
			if (this.ReadLogFileCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Builds ReadLogFileCompletedEventArgs from the base completion data.
				this.ReadLogFileCompleted(this, new ReadLogFileCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetComputerFingerprint", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public StringResponse GetComputerFingerprint()
		{
			// Takes no arguments, so no session is sent; the reply is a StringResponse.
			return (StringResponse)Invoke("GetComputerFingerprint", new object[0])[0];
		}

		public void GetComputerFingerprintAsync()
		{
			// Starts the call with no userState.
			GetComputerFingerprintAsync(null);
		}

		public void GetComputerFingerprintAsync(object userState)
		{
			if (GetComputerFingerprintOperationCompleted == null)
			{
				// Lazy creation of the fingerprint completion delegate.
				GetComputerFingerprintOperationCompleted = OnGetComputerFingerprintOperationCompleted;
			}
			// The empty argument array matches the parameterless web method.
			InvokeAsync("GetComputerFingerprint", new object[0], GetComputerFingerprintOperationCompleted, userState);
		}

		private void OnGetComputerFingerprintOperationCompleted(object arg)
		{
			if (this.GetComputerFingerprintCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises GetComputerFingerprintCompleted with the typed results.
				this.GetComputerFingerprintCompleted(this, new GetComputerFingerprintCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetAdditionalFields", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ItemResponse GetAdditionalFields(Guid SID, string moduleName)
		{
			// Sends the SID and module name in that order and casts the reply to ItemResponse.
			return (ItemResponse)Invoke("GetAdditionalFields", new object[2] { SID, moduleName })[0];
		}

		public void GetAdditionalFieldsAsync(Guid SID, string moduleName)
		{
			// Convenience overload with a null userState.
			GetAdditionalFieldsAsync(SID, moduleName, null);
		}

		public void GetAdditionalFieldsAsync(Guid SID, string moduleName, object userState)
		{
			if (GetAdditionalFieldsOperationCompleted == null)
			{
				// Created on first use and reused afterwards.
				GetAdditionalFieldsOperationCompleted = OnGetAdditionalFieldsOperationCompleted;
			}
			// Same two arguments, in the same order, as the blocking call.
			InvokeAsync("GetAdditionalFields", new object[2] { SID, moduleName }, GetAdditionalFieldsOperationCompleted, userState);
		}

		private void OnGetAdditionalFieldsOperationCompleted(object arg)
		{
			if (this.GetAdditionalFieldsCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Forwards the outcome to GetAdditionalFieldsCompleted subscribers.
				this.GetAdditionalFieldsCompleted(this, new GetAdditionalFieldsCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/SaveAdditionalFields", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public GeneralResponse SaveAdditionalFields(Guid SID, DataSet Items)
		{
			// The DataSet is serialized through its own XML serialization support as part of the
			// request, so its tables and row changes travel to the service.
			return (GeneralResponse)Invoke("SaveAdditionalFields", new object[2] { SID, Items })[0];
		}

		public void SaveAdditionalFieldsAsync(Guid SID, DataSet Items)
		{
			// Starts saving with no userState.
			SaveAdditionalFieldsAsync(SID, Items, null);
		}

		public void SaveAdditionalFieldsAsync(Guid SID, DataSet Items, object userState)
		{
			if (SaveAdditionalFieldsOperationCompleted == null)
			{
				// Lazily binds the save completion handler.
				SaveAdditionalFieldsOperationCompleted = OnSaveAdditionalFieldsOperationCompleted;
			}
			// The DataSet is read when the request is written, so changing it before the call
			// completes can change what is sent.
			InvokeAsync("SaveAdditionalFields", new object[2] { SID, Items }, SaveAdditionalFieldsOperationCompleted, userState);
		}

		private void OnSaveAdditionalFieldsOperationCompleted(object arg)
		{
			if (this.SaveAdditionalFieldsCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises SaveAdditionalFieldsCompleted carrying the GeneralResponse, error and
				// cancellation flag.
				this.SaveAdditionalFieldsCompleted(this, new SaveAdditionalFieldsCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/RemoveAdditionalFields", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public GeneralResponse RemoveAdditionalFields(Guid SID, Guid[] Items)
		{
			// The Guid array is written as a sequence of child elements inside the Items parameter
			// element.
			return (GeneralResponse)Invoke("RemoveAdditionalFields", new object[2] { SID, Items })[0];
		}

		public void RemoveAdditionalFieldsAsync(Guid SID, Guid[] Items)
		{
			// Null userState overload for removal.
			RemoveAdditionalFieldsAsync(SID, Items, null);
		}

		public void RemoveAdditionalFieldsAsync(Guid SID, Guid[] Items, object userState)
		{
			if (RemoveAdditionalFieldsOperationCompleted == null)
			{
				// Delegate set up once and kept for later removals.
				RemoveAdditionalFieldsOperationCompleted = OnRemoveAdditionalFieldsOperationCompleted;
			}
			// Async removal; the array is passed by reference into the argument list rather than
			// copied here.
			InvokeAsync("RemoveAdditionalFields", new object[2] { SID, Items }, RemoveAdditionalFieldsOperationCompleted, userState);
		}

		private void OnRemoveAdditionalFieldsOperationCompleted(object arg)
		{
			if (this.RemoveAdditionalFieldsCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Delivers the removal result to subscribers.
				this.RemoveAdditionalFieldsCompleted(this, new RemoveAdditionalFieldsCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/CanRemoveAdditionalField", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public BooleanResponse CanRemoveAdditionalField(Guid SID, Guid itemGuid)
		{
			// Asks the service about a single field Guid; the answer comes back as a
			// BooleanResponse in element 0.
			return (BooleanResponse)Invoke("CanRemoveAdditionalField", new object[2] { SID, itemGuid })[0];
		}

		public void CanRemoveAdditionalFieldAsync(Guid SID, Guid itemGuid)
		{
			// Forwards with no state object.
			CanRemoveAdditionalFieldAsync(SID, itemGuid, null);
		}

		public void CanRemoveAdditionalFieldAsync(Guid SID, Guid itemGuid, object userState)
		{
			if (CanRemoveAdditionalFieldOperationCompleted == null)
			{
				// Lazy binding of the check's completion handler.
				CanRemoveAdditionalFieldOperationCompleted = OnCanRemoveAdditionalFieldOperationCompleted;
			}
			// The SID and item Guid keep the same order as in the blocking call.
			InvokeAsync("CanRemoveAdditionalField", new object[2] { SID, itemGuid }, CanRemoveAdditionalFieldOperationCompleted, userState);
		}

		private void OnCanRemoveAdditionalFieldOperationCompleted(object arg)
		{
			if (this.CanRemoveAdditionalFieldCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises CanRemoveAdditionalFieldCompleted with the typed args.
				this.CanRemoveAdditionalFieldCompleted(this, new CanRemoveAdditionalFieldCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/RemoveWorkFlowModel", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public GeneralResponse RemoveWorkFlowModel(Guid SID, Guid modelGuid)
		{
			// Removes a workflow model by Guid under the given SID, returning a GeneralResponse.
			return (GeneralResponse)Invoke("RemoveWorkFlowModel", new object[2] { SID, modelGuid })[0];
		}

		public void RemoveWorkFlowModelAsync(Guid SID, Guid modelGuid)
		{
			// Starts removal with a null userState.
			RemoveWorkFlowModelAsync(SID, modelGuid, null);
		}

		public void RemoveWorkFlowModelAsync(Guid SID, Guid modelGuid, object userState)
		{
			if (RemoveWorkFlowModelOperationCompleted == null)
			{
				// Created once and reused for every model removal.
				RemoveWorkFlowModelOperationCompleted = OnRemoveWorkFlowModelOperationCompleted;
			}
			// Async form of the model removal.
			InvokeAsync("RemoveWorkFlowModel", new object[2] { SID, modelGuid }, RemoveWorkFlowModelOperationCompleted, userState);
		}

		private void OnRemoveWorkFlowModelOperationCompleted(object arg)
		{
			if (this.RemoveWorkFlowModelCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Passes the removal outcome to RemoveWorkFlowModelCompleted handlers.
				this.RemoveWorkFlowModelCompleted(this, new RemoveWorkFlowModelCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/RemoveWorkFlowState", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public GeneralResponse RemoveWorkFlowState(Guid SID, Guid stateGuid)
		{
			// Same shape as the model removal but sends a state Guid.
			return (GeneralResponse)Invoke("RemoveWorkFlowState", new object[2] { SID, stateGuid })[0];
		}

		public void RemoveWorkFlowStateAsync(Guid SID, Guid stateGuid)
		{
			// Forwards with null state.
			RemoveWorkFlowStateAsync(SID, stateGuid, null);
		}

		public void RemoveWorkFlowStateAsync(Guid SID, Guid stateGuid, object userState)
		{
			if (RemoveWorkFlowStateOperationCompleted == null)
			{
				// Lazily bound handler for state removal.
				RemoveWorkFlowStateOperationCompleted = OnRemoveWorkFlowStateOperationCompleted;
			}
			// Arguments in SID, state Guid order.
			InvokeAsync("RemoveWorkFlowState", new object[2] { SID, stateGuid }, RemoveWorkFlowStateOperationCompleted, userState);
		}

		private void OnRemoveWorkFlowStateOperationCompleted(object arg)
		{
			if (this.RemoveWorkFlowStateCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises RemoveWorkFlowStateCompleted with the typed args.
				this.RemoveWorkFlowStateCompleted(this, new RemoveWorkFlowStateCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/EvaluateCondition", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public BooleanResponse EvaluateCondition(Guid SID, string conditionXml, EvaluationContextData context)
		{
			// Sends the condition as an XML string along with an EvaluationContextData object; the
			// three arguments are positional, so their order must match the parameters.
			return (BooleanResponse)Invoke("EvaluateCondition", new object[3] { SID, conditionXml, context })[0];
		}

		public void EvaluateConditionAsync(Guid SID, string conditionXml, EvaluationContextData context)
		{
			// Starts evaluation without a state object.
			EvaluateConditionAsync(SID, conditionXml, context, null);
		}

		public void EvaluateConditionAsync(Guid SID, string conditionXml, EvaluationContextData context, object userState)
		{
			if (EvaluateConditionOperationCompleted == null)
			{
				// Created once and reused.
				EvaluateConditionOperationCompleted = OnEvaluateConditionOperationCompleted;
			}
			// The context object is serialized when the request is written, not when this method
			// returns.
			InvokeAsync("EvaluateCondition", new object[3] { SID, conditionXml, context }, EvaluateConditionOperationCompleted, userState);
		}

		private void OnEvaluateConditionOperationCompleted(object arg)
		{
			if (this.EvaluateConditionCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Hands the BooleanResponse and status to EvaluateConditionCompleted subscribers.
				this.EvaluateConditionCompleted(this, new EvaluateConditionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		[SoapDocumentMethod("http://tempuri.org/IsAdmin", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public BooleanResponse IsAdmin(Guid sid, string userName)
		{
			// Checks a user name under the given session and returns the result as a
			// BooleanResponse.
			return (BooleanResponse)Invoke("IsAdmin", new object[2] { sid, userName })[0];
		}

		public void IsAdminAsync(Guid sid, string userName)
		{
			// Null userState overload.
			IsAdminAsync(sid, userName, null);
		}

		public void IsAdminAsync(Guid sid, string userName, object userState)
		{
			if (IsAdminOperationCompleted == null)
			{
				// Delegate assigned on first use.
				IsAdminOperationCompleted = OnIsAdminOperationCompleted;
			}
			// Sends the session and user name in the order the web method declares.
			InvokeAsync("IsAdmin", new object[2] { sid, userName }, IsAdminOperationCompleted, userState);
		}

		private void OnIsAdminOperationCompleted(object arg)
		{
			if (this.IsAdminCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises IsAdminCompleted with the typed outcome.
				this.IsAdminCompleted(this, new IsAdminCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		/// <summary>
		/// The request and response element names and the action header come from these attributes,
		/// so the wire name differs from the C# name while Invoke still uses the proxy method name.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/IsRelationPresentUsingName", RequestElementName = "IsRelationPresentUsingName", RequestNamespace = "http://tempuri.org/", ResponseElementName = "IsRelationPresentUsingNameResponse", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("IsRelationPresentUsingNameResult")]
		public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection)
		{
			// Five positional arguments: session, two item Guids, the relation type string and the
			// direction flag.
			return (BooleanResponse)Invoke("IsRelationPresent", new object[5] { SID, itemGuid1, itemGuid2, relationType, differDirection })[0];
		}

		public void IsRelationPresentAsync(Guid SID, Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection)
		{
			// Forwards with a null userState.
			IsRelationPresentAsync(SID, itemGuid1, itemGuid2, relationType, differDirection, null);
		}

		public void IsRelationPresentAsync(Guid SID, Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection, object userState)
		{
			if (IsRelationPresentOperationCompleted == null)
			{
				// Lazy binding of the handler for the name-based relation check.
				IsRelationPresentOperationCompleted = OnIsRelationPresentOperationCompleted;
			}
			// Same five-argument order as the synchronous overload.
			InvokeAsync("IsRelationPresent", new object[5] { SID, itemGuid1, itemGuid2, relationType, differDirection }, IsRelationPresentOperationCompleted, userState);
		}

		private void OnIsRelationPresentOperationCompleted(object arg)
		{
			if (this.IsRelationPresentCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
				// Raises IsRelationPresentCompleted with the typed results.
				this.IsRelationPresentCompleted(this, new IsRelationPresentCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
			}
		}

		/// <summary>
		/// MessageName gives this C# overload its own name inside the proxy, so Invoke can tell it
		/// apart from the five-argument version; the wire element and action names come from the
		/// attributes below.
		/// </summary>
		[WebMethod(MessageName = "IsRelationPresent1")]
		[SoapDocumentMethod("http://tempuri.org/IsRelationPresentUsingDirection", RequestElementName = "IsRelationPresentUsingDirection", RequestNamespace = "http://tempuri.org/", ResponseElementName = "IsRelationPresentUsingDirectionResponse", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("IsRelationPresentUsingDirectionResult")]
		public BooleanResponse IsRelationPresent(Guid SID, Guid itemGuid1, Guid itemGuid2, bool differDirection)
		{
			// Invoke is given the MessageName, not the C# name, because the base class finds the
			// method's serialization data by that name; the four arguments leave out the relation
			// type.
			return (BooleanResponse)Invoke("IsRelationPresent1", new object[4] { SID, itemGuid1, itemGuid2, differDirection })[0];
		}

		public void IsRelationPresent1Async(Guid SID, Guid itemGuid1, Guid itemGuid2, bool differDirection)
		{
			// Forwards to the stateful overload with a null userState, as the other convenience
			// overloads do.
			IsRelationPresent1Async(SID, itemGuid1, itemGuid2, differDirection, null);
		}
	}
}
