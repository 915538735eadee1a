// Stand-in for the Traysoft AddTapi telephony library (not the real library): a plain in-memory telephony
// device written from what this project calls. There is no TAPI driver here: TapiApp has no lines until a
// caller (e.g. a test) adds one, and a line reports no calls until one is dialled or placed on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Traysoft.AddTapi
{
    public static class TapiApp
    {
        public static string SerialNumber { get; set; }

        public static string ApplicationName { get; private set; }

        public static bool IsInitialized { get; private set; }

        /// <summary>Telephony lines of this machine (none unless added).</summary>
        public static List<TapiLine> Lines { get; } = new List<TapiLine>();

        /// <summary>Installed speech voices (none here).</summary>
        public static List<string> Voices { get; } = new List<string>();

        public static event EventHandler<TapiEventArgs> IncomingCall;
        public static event EventHandler<TapiEventArgs> OutgoingCall;
        public static event EventHandler<TapiEventArgs> CallConnected;
        public static event EventHandler<TapiEventArgs> CallDisconnected;
        public static event EventHandler<TapiEventArgs> CallState;
        /// <summary>
        /// TapiError is never raised in this stub.
        /// </summary>
        public static event EventHandler<TapiErrorEventArgs> TapiError;

        public static void Initialize(string applicationName)
        {
            // Only the name and the flag are set here. No TAPI session starts and no lines are
            // found, so Lines stays empty until a caller adds one. AddTapi, by contrast, fills
            // Lines with the machine's telephony lines.
            ApplicationName = applicationName;
            IsInitialized = true;
        }

        public static void Shutdown()
        {
            foreach (var line in Lines.Where(l => l.IsOpen).ToList())
                line.Close();
            IsInitialized = false;
        }

        internal static void Raise(TapiCall call, TapiCallState state)
        {
            var args = new TapiEventArgs(call);
            call.Line.OnCallState(call);
            CallState?.Invoke(call.Line, args);
            switch (state)
            {
                case TapiCallState.Offering: IncomingCall?.Invoke(call.Line, args); break;
                case TapiCallState.Dialing: OutgoingCall?.Invoke(call.Line, args); break;
                case TapiCallState.Connected: CallConnected?.Invoke(call.Line, args); break;
                case TapiCallState.Disconnected: CallDisconnected?.Invoke(call.Line, args); break;
            }
        }

    }

    public class TapiLine
    {
        private readonly List<TapiCall> calls = new List<TapiCall>();

        public TapiLine(long permanentId, string name, TapiCallFeatures callFeatures = TapiCallFeatures.Answer | TapiCallFeatures.Dial | TapiCallFeatures.Drop | TapiCallFeatures.MakeCall)
        {
            PermanentID = permanentId;
            Name = name;
            Addresses = new List<TapiAddress> { new TapiAddress(this, callFeatures) };
        }

        public long PermanentID { get; }
        public string Name { get; }
        public bool IsOpen { get; private set; }
        public string SpeechVoice { get; set; }
        public int RingsToAnswer { get; set; }
        public int NoAnswerTimeout { get; set; }
        public TapiMediaMode MediaMode { get; private set; }
        public List<TapiAddress> Addresses { get; }

        /// <summary>Calls currently on the line (not yet idle).</summary>
        public IList<TapiCall> Calls => calls.AsReadOnly();

        public void Open(bool owner, object phone) => Open(owner, phone, TapiMediaMode.InteractiveVoice);

        public void Open(bool owner, object phone, TapiMediaMode mediaMode)
        {
            if (!TapiApp.IsInitialized)
                throw new TapiException("TAPI is not initialized.");
            // The owner and phone arguments are ignored. Opening only records the media mode and
            // sets IsOpen, with no telephony device behind the line.
            MediaMode = mediaMode;
            IsOpen = true;
        }

        public void Close()
        {
            foreach (var call in calls.ToList())
                call.Disconnect();
            IsOpen = false;
        }

        /// <summary>Places an outbound call from this line.</summary>
        public TapiCall Dial(string number, bool applyDialingRules)
        {
            if (!IsOpen)
                throw new TapiException("Line '" + Name + "' is not open.");
            var call = new TapiCall(this, TapiCallDirection.Outbound, number);
            calls.Add(call);
            // The applyDialingRules argument is ignored. The call stays in Dialing until Connect
            // or Disconnect is called, since no telephone network moves it on.
            call.SetState(TapiCallState.Dialing);
            return call;
        }

        /// <summary>Places an inbound call on this line, as the telephone network would.</summary>
        public TapiCall PlaceIncomingCall(string callerId)
        {
            if (!IsOpen)
                throw new TapiException("Line '" + Name + "' is not open.");
            var call = new TapiCall(this, TapiCallDirection.Inbound, callerId);
            calls.Add(call);
            call.SetState(TapiCallState.Offering);
            return call;
        }

        internal void OnCallState(TapiCall call)
        {
            if (call.State == TapiCallState.Idle || call.State == TapiCallState.Disconnected)
                calls.Remove(call);
        }

        public override string ToString() => Name;
    }

    public class TapiAddress
    {
        internal TapiAddress(TapiLine line, TapiCallFeatures callFeatures)
        {
            Line = line;
            CallFeatures = callFeatures;
        }

        public TapiLine Line { get; }
        public TapiCallFeatures CallFeatures { get; set; }
    }

    public class TapiCall
    {
        internal TapiCall(TapiLine line, TapiCallDirection direction, string number)
        {
            Line = line;
            Direction = direction;
            if (direction == TapiCallDirection.Inbound) CallerID = number; else CalledID = number;
        }

        public TapiLine Line { get; }
        public TapiCallDirection Direction { get; }
        public string CallerID { get; }
        public string CalledID { get; }
        public TapiCallState State { get; private set; }
        public TapiDisconnectMode DisconnectMode { get; private set; }

        /// <summary>The far end (or a test) connects the call.</summary>
        public void Connect() => SetState(TapiCallState.Connected);

        public void Answer() => SetState(TapiCallState.Connected);

        public void Disconnect()
        {
            if (State == TapiCallState.Disconnected || State == TapiCallState.Idle)
                return;
            DisconnectMode = TapiDisconnectMode.Normal;
            SetState(TapiCallState.Disconnected);
        }

        internal void SetState(TapiCallState state)
        {
            State = state;
            TapiApp.Raise(this, state);
        }
    }

    public class TapiEventArgs : EventArgs
    {
        public TapiEventArgs(TapiCall call) => Call = call;
        public TapiCall Call { get; }
    }

    public class TapiErrorEventArgs : EventArgs
    {
        public TapiErrorEventArgs(string message) => Message = message;
        public string Message { get; }
    }

    public class TapiException : Exception
    {
        public TapiException(string message) : base(message) { }
    }

    public enum TapiCallDirection { Unknown = 0, Inbound = 1, Outbound = 2 }

    public enum TapiMediaMode { Unknown = 0, InteractiveVoice = 1, AutomatedVoice = 2, DataModem = 3 }

    [Flags]
    public enum TapiCallFeatures
    {
        None = 0,
        Accept = 0x1,
        Answer = 0x4,
        Dial = 0x40,
        Drop = 0x80,
        Hold = 0x200,
        MakeCall = 0x10000000,
    }

    /// <summary>Numbered as the project's CallState enumeration expects.</summary>
    public enum TapiCallState
    {
        Unknown = 0, Offering = 1, Dialing = 2, Connected = 3, Disconnected = 4, Idle = 5, Accepted = 6,
        DialTone = 7, Proceeding = 8, Ringback = 9, OnHold = 10, OnHoldPendingConference = 11,
        OnHoldPendingTransfer = 12, Conferenced = 13
    }

    /// <summary>Numbered as the project's DisconnectedReason enumeration expects.</summary>
    public enum TapiDisconnectMode
    {
        Unknown = 0, Normal = 1, Busy = 2, NoAnswer = 3, NoDialTone = 4, Error = 5, OutOfOrder = 6,
        Forwarded = 7, Pickup = 8, Cancelled = 9, BadAddress = 10
    }
}
