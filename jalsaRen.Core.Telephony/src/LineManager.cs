/*
 * Keeps one TAPI line as static state. Initialize starts the library, opens the line chosen in
 * application settings and subscribes to the library's call events. Those events are re-raised as
 * IncomingCall, OutgoingCall and the other events, with calls wrapped in PhoneCall subclasses.
 * Call dials through the opened line, VerifyLine tests any line by id, and Shutdown stops the
 * library. CreateNewJournal builds a call journal record and either saves it locally or hands it
 * to a remote command. VerifyLine needs Initialize to have started the library, and Call and
 * IsLineBusy need the line it opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Traysoft.AddTapi;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Copying;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Core.Telephony
{
	public static class LineManager
	{
		public delegate void TelephonyEventHandler(object sender, PhoneCall phoneCall); 

		public static event TelephonyEventHandler IncomingCall;
		public static event TelephonyEventHandler OutgoingCall;
		public static event EventHandler CallConnected;
		public static event TelephonyEventHandler CallDisconnected;
		public static event TelephonyEventHandler CallStatusChanged;
		public static event EventHandler OnError;


		/// <summary>
		/// The one line opened by Initialize, or null when none is configured or found; read by
		/// IsLineBusy, IsCallFeatureSupported and Call.
		/// </summary>
		private static TapiLine _line;

		public static bool IsInitialized { get; private set; }
		public static bool IsLineOpen { get; private set; }
		/// <summary>
		/// Busy means the line holds at least one call in any state; reading this before a line is
		/// open throws instead of returning false.
		/// </summary>
		public static bool IsLineBusy
		{
			get
			{
				if (!IsLineOpen || _line == null)
				{
					throw new InvalidOperationException("Telephony line is not opened");
				}

				return _line.Calls.Count > 0;
			}
		}

		/// <summary>
		/// Initialize telephony
		/// </summary>
		/// <returns>false if line is not compatible</returns>
		public static bool Initialize()
		{
			// Both flags are reset first. IsInitialized becomes true as soon as the library
			// starts, even if opening the line fails afterwards.
			IsInitialized = false;
			IsLineOpen = false;

			try
			{
				TapiApp.SerialNumber = "YOUR-ADDTAPI-SERIAL-NUMBER";
				TapiApp.Initialize("jalsaRenTAPI");
				IsInitialized = true;
				TapiLineDescriptor tapiLineDescriptor = GetTapiLineDescriptor();
				// A null descriptor means no line is configured (id -1). Initialization still
				// succeeds, but no line is opened and no events are subscribed.
				if (tapiLineDescriptor == null)
				{
					return true;
				}

				if (!OpenLine(tapiLineDescriptor))
				{
					return false;
				}

				// Removing each handler before adding it keeps a repeated Initialize from
				// subscribing twice and raising every event twice.
				TapiApp.IncomingCall -= OnIncomingCall;
				TapiApp.OutgoingCall -= OnOutgoingCall;
				TapiApp.CallConnected -= OnCallConnected;
				TapiApp.CallDisconnected -= OnCallDisconnected;
				TapiApp.CallState -= TapiApp_CallState;
				TapiApp.TapiError -= OnTapiError;
				TapiApp.IncomingCall += OnIncomingCall;
				TapiApp.OutgoingCall += OnOutgoingCall;
				TapiApp.CallConnected += OnCallConnected;
				TapiApp.CallDisconnected += OnCallDisconnected;
				TapiApp.CallState += TapiApp_CallState;
				TapiApp.TapiError += OnTapiError;

				return true;
			}
			catch (Exception exception)
			{
                // Any failure, including a TelephonyException from OpenLine, is logged and
                // reported as false rather than thrown.
                Logger.LogError("Unable to initialize TAPI interface", exception);
				return false;
			}
		}

		/// <summary>
		/// Returns true if a line with this permanent id exists and is either already open or can
		/// be opened. A closed line is opened only to test it and is closed again afterwards.
		/// Unknown ids and failures to open give false.
		/// </summary>
		public static bool VerifyLine(long lineId)
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException("LineManager is not initialized");
			}

			TapiLine line = GetLine(lineId);
            if (line == null)
			{
				return false;
			}

			if (line.IsOpen)
			{
				return true;
			}

			try
			{
				line.Open(false, null);
				if (line.IsOpen)
				{
					line.Close();
					return true;
				}

				return false;
			}
			catch (Exception exception)
			{
				Logger.LogWarning($"Unable to verify line '{lineId}'", exception);
				return false;
			}
		}

		/// <summary>
		/// Only the first address of the opened line is checked, and any shared bit counts: two
		/// flags combined return true when either one is supported.
		/// </summary>
		public static bool IsCallFeatureSupported(TapiCallFeatures tapiCallFeature)
		{
			if (_line == null || _line.Addresses.IsEmpty())
			{
				return false;
			}
			return (_line.Addresses[0].CallFeatures & tapiCallFeature) != 0;
		}

		private static bool OpenLine(TapiLineDescriptor tapiLineDescriptor)
		{
			// The stored permanent id is tried first. The name is the fallback when no line
			// matches that id, and a name shared by several lines throws.
			_line = GetLine(tapiLineDescriptor.TapiLineId) ?? GetLineByName(tapiLineDescriptor.TapiLineName);
			if (_line == null)
			{
				return false;
			}

			// An already open line returns true and is recorded as open in IsLineOpen.
			if (_line.IsOpen)
			{
				IsLineOpen = true;
				return true;
			}

			try
			{
				// These settings are applied before Open, using the first installed speech voice;
				// a line that is already open skips them.
				_line.SpeechVoice = TapiApp.Voices[0];
				_line.RingsToAnswer = 0;
				_line.NoAnswerTimeout = 30;
				_line.Open(true, null, TapiMediaMode.InteractiveVoice);
				IsLineOpen = _line.IsOpen;
				if (IsLineOpen)
				{
					Logger.LogDebug($"TAPI driver on line '{_line.Name}' supports the following features: {_line.Addresses[0].CallFeatures}");
				}
				return IsLineOpen;
			}
			catch (TapiException exception)
			{
				// Only a TapiException is wrapped here; other exceptions pass through unchanged to
				// Initialize, which catches both kinds.
				throw new TelephonyException($"Unable to open line : '{_line.Name}'", exception);
			}
		}

		public static OutgoingCall Call(string phoneNumber)
		{
			if (string.IsNullOrEmpty(phoneNumber))
			{
				throw new ArgumentNullException(nameof(phoneNumber));
			}

			// A licence without TAPI integration makes this return null instead of throwing, so
			// callers must handle a null call.
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TapiIntegration))
			{
				return null;
			}

			try
			{
				// IsLineBusy throws when no line is open. That case and the busy case both end up
				// wrapped in a TelephonyException by the catch below.
				if (!IsLineBusy)
				{
					// With Windows dialing rules on, the raw number is passed and the same setting
					// goes to Dial. Otherwise the number is normalized here first.
					string normalizedPhoneNumber = ApplicationSettings.ApplyWindowsDialingRules ? phoneNumber : PhoneNumberHelper.GetNormalizedPhoneNumber(phoneNumber);
					return new OutgoingCall(_line.Dial(normalizedPhoneNumber, ApplicationSettings.ApplyWindowsDialingRules));
				}
				else
				{
					throw new InvalidOperationException("Line is busy.");
				}
			}
			catch (Exception exception)
			{
				throw new TelephonyException("Unable to call phone number : '" + phoneNumber + "'", exception);
			}
		}

		/// <summary>
		/// Builds a call journal record under a new id. The record holds its type, optional start
		/// and end times, the phone number with its normalized form, and relations derived from
		/// relatedItem. With save, the item is written to itemStore, the relations are copied onto
		/// it, and CopyRecords gets only its id and folder. Without save, this method stores
		/// nothing itself: all fields and relations go to a remote NewRecord command.
		/// </summary>
		public static void CreateNewJournal(IUserLicenseLocalItemStore itemStore, Guid userGuid, OutlookItem relatedItem, string phoneNumber, bool save, DateTime? callStart = null, DateTime? callEnd = null)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}

			Guid id = Guid.NewGuid();

			List<CopyItemInfo> exportFields = new List<CopyItemInfo>();

			List<CopyItemRelationInfo> relations = new List<CopyItemRelationInfo>();

			// If no call journal type is found, GenEnumValueGuid yields null and TypeEn is stored
			// as null.
			exportFields.Add(new CopyItemInfo("TypeEn", GenEnumValueGuid(itemStore, "JournalType - Call", "JournalType")));

			if (callStart != null)
			{
				exportFields.Add(new CopyItemInfo("EventStart", callStart.Value));
			}

			if (callEnd != null)
			{
				exportFields.Add(new CopyItemInfo("EventEnd", callEnd.Value));
			}

			if (!string.IsNullOrEmpty(phoneNumber))
			{
				exportFields.Add(new CopyItemInfo("Phone", phoneNumber));
				exportFields.Add(new CopyItemInfo("PhoneNormalized", PhoneNumberHelper.GetNormalizedPhoneNumber(phoneNumber)));
			}

			if (relatedItem != null)
			{
				JournalHelper journalHelper = new JournalHelper(itemStore);
				var relatedItemId = new ItemIdentificator(relatedItem.ItemGuid, relatedItem.FolderName);
				// Relations are computed for the new id against the related item. Each one is
				// copied using its second item's guid, folder and relation type.
				UniqueRelation[] superiorRelations = journalHelper.GetSuperiorRelations(userGuid, id, relatedItemId);
				if (!superiorRelations.IsEmpty())
				{
					var exportRelations = superiorRelations.Select(x => new CopyItemRelationInfo(x.ItemGuid2, x.FolderName2, x.RelationType, false)).ToArray();
					if (exportRelations != null)
					{
						relations.AddRange(exportRelations);
					}
				}
			}
			
			// ItemId and FolderName are sent in both branches; the fields and relations are added
			// to this table only when not saving.
			var saveArgs = new Hashtable(4)
			{
				{"ItemId", id},
				{"FolderName", "Journal" }
			};
			
			if (save)
			{
				// Create a new journal item
				var item = new OutlookItem(id, "Journal", 0);

				foreach (var field in exportFields)
				{
					item[field.ItemName] = field.ItemValue;
				}

				// Save the item to datastore
				itemStore.SaveItem(item);

				// Copy specified relations from another item.
                var copyInterestManager = new CopyRelationManager<IUserLicenseLocalItemStore>(itemStore, PermissionsManager.Create(itemStore));
				copyInterestManager.CopyRelations(item, relations);

                RemoteObjectCaller.ExecuteCommand(RemoteCommands.CopyRecords, saveArgs);
            }
			else
			{
				foreach (var field in exportFields)
				{
					saveArgs.Add(field.ItemName, field.ItemValue);
				}

				saveArgs.Add("Relations", relations.ToArray());
                RemoteObjectCaller.ExecuteCommand(RemoteCommands.NewRecord, saveArgs);
            } 
		}

		/// <summary>
		/// Does nothing if the library was never started; a failure during shutdown is rethrown as
		/// a TelephonyException.
		/// </summary>
		public static void Shutdown()
		{
			if (!IsInitialized)
			{
				return;
			}

			try
			{
				TapiApp.Shutdown();
			}
			catch (Exception exception)
			{
				throw new TelephonyException("Error occured on shutdhown TAPI interface", exception);
			}
		}

		/// <summary>
		/// Because this is an iterator, the null check runs only when enumeration starts, so the
		/// exception surfaces at the caller's foreach.
		/// </summary>
		public static IEnumerable<TapiLineDescriptor> GetTapiLineDescriptors()
		{
			if (TapiApp.Lines == null)
			{
				throw new InvalidOperationException("Lines cannot be null");
			}

			foreach (var line in TapiApp.Lines)
			{
				yield return new TapiLineDescriptor(line.PermanentID, line.Name);
			}
		}

		private static TapiLine GetLine(long telephonyLineId)
		{
			// Null when no line has this permanent id.
			return TapiApp.Lines.FirstOrDefault(x => x.PermanentID.Equals(telephonyLineId));
		}

		private static TapiLine GetLineByName(string telephonyName)
		{
			var result = TapiApp.Lines.Where(x => x.Name == telephonyName);
			// An ambiguous name throws rather than picking one of the lines; no match returns
			// null.
			if (result.Count() > 1)
			{
				throw new TelephonyException($"There are more than one telephony line with name = '{telephonyName}'");
			}

			return result.FirstOrDefault();
		}

		private static TapiLineDescriptor GetTapiLineDescriptor()
		{
			// An id of -1 means no line is selected. The stored name travels with the id for
			// OpenLine's fallback by name.
			return ApplicationSettings.TelephonyLineId == -1 ? null : new TapiLineDescriptor(ApplicationSettings.TelephonyLineId, ApplicationSettings.TelephonyLineName);
		}

		private static Guid? GenEnumValueGuid(ILocalItemStore itemStore, string valueFileAs, string enumName)
		{
			var em = new EnumerationsManager(itemStore, true, null);
			var j = em.GetEnumValueItemByName(valueFileAs, enumName);
			// Null when the enumeration has no value with this name.
			return j != null ? j.ItemGuid : (Guid?)null;
		}
		
		private static void OnIncomingCall(object sender, TapiEventArgs args)
		{
			// Under a restricted licence the event is dropped, so subscribers never see the call.
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TapiIntegration))
			{
				return;
			}

			IncomingCall?.Invoke(sender, new IncomingCall(args.Call));
		}

		private static void OnOutgoingCall(object sender, TapiEventArgs args)
		{
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TapiIntegration))
			{
				return;
			}

			OutgoingCall?.Invoke(sender, new OutgoingCall(args.Call));
		}

		private static void OnCallConnected(object sender, TapiEventArgs args)
		{
			// Forwards the library's arguments as plain EventArgs, with no licence check and no
			// call wrapping.
			CallConnected?.Invoke(sender, args);
		}

		private static void OnCallDisconnected(object sender, TapiEventArgs args)
		{
			// Without subscribers no wrapper is built, and events without a call are ignored.
			if (CallDisconnected == null)
			{
				return;
			}

			if (args.Call == null)
			{
				return;
			}

			// The direction picks the wrapper, so PhoneNumber is the caller id for inbound calls
			// and the called id for outbound ones. Any other direction throws inside the library's
			// event callback.
			switch (args.Call.Direction)
			{
				case TapiCallDirection.Inbound:
					CallDisconnected(sender, new IncomingCall(args.Call));
					break;

				case TapiCallDirection.Outbound:
					CallDisconnected(sender, new OutgoingCall(args.Call));
					break;

				default:
					throw new InvalidOperationException("Unknown call direction.");
			}
		}

		/// <summary>
		/// Wraps calls the same way as OnCallDisconnected, on every state change; subscribers read
		/// CallState on the wrapper to get the new state.
		/// </summary>
		private static void TapiApp_CallState(object sender, TapiEventArgs args)
		{
			if (CallStatusChanged == null)
			{
				return;
			}

			if (args.Call == null)
			{
				return;
			}

			switch (args.Call.Direction)
			{
				case TapiCallDirection.Inbound:
					CallStatusChanged(sender, new IncomingCall(args.Call));
					break;

				case TapiCallDirection.Outbound:
					CallStatusChanged(sender, new OutgoingCall(args.Call));
					break;

				default:
					throw new InvalidOperationException("Unknown call direction.");
			}
		}


		private static void OnTapiError(object sender, TapiErrorEventArgs args)
		{
			// With no subscriber, errors are only logged.
			if(OnError  != null)
				OnError(sender, args);
			else
                Logger.LogError("TAPI error occurred : " + args.Message);
		}
	}
}
