// Stand-in for the Skype client's COM API (not the real library): a plain in-memory client written from
// what this project calls. No Skype client runs here: Client.IsRunning stays false until Attach is called.
using System;
using System.Collections.Generic;

namespace SKYPE4COMLib
{
    public enum TOnlineStatus
    {
        olsUnknown = -1, olsOffline = 0, olsOnline = 1, olsAway = 2, olsNotAvailable = 3, olsDoNotDisturb = 4,
        olsSkypeOut = 5, olsSkypeMe = 6
    }

    public enum TCallStatus
    {
        clsUnknown = -1, clsUnplaced = 0, clsRouting = 1, clsEarlyMedia = 2, clsFailed = 3, clsRinging = 4,
        clsInProgress = 5, clsOnHold = 6, clsFinished = 7, clsMissed = 8, clsRefused = 9, clsBusy = 10,
        clsCancelled = 11
    }

    public delegate void _ISkypeEvents_CallStatusEventHandler(Call pCall, TCallStatus Status);

    public class Client
    {
        public bool IsRunning { get; internal set; }
    }

    public class User
    {
        public User(string handle) => Handle = handle;
        public string Handle { get; }
        public TOnlineStatus OnlineStatus { get; set; } = TOnlineStatus.olsUnknown;
    }

    public class Chat
    {
        internal Chat(string[] members) => Members = members;
        public string[] Members { get; }
        public bool IsOpen { get; private set; }
        /// <summary>
        /// Only the flag is set here, and no chat window opens, unlike the Skype client's
        /// OpenWindow.
        /// </summary>
        public void OpenWindow() => IsOpen = true;
    }

    public class Call
    {
        private readonly Skype owner;

        internal Call(Skype owner, string partnerHandle)
        {
            this.owner = owner;
            PartnerHandle = partnerHandle;
        }

        public string PartnerHandle { get; }
        public TCallStatus Status { get; private set; } = TCallStatus.clsUnplaced;

        public void Finish() => SetStatus(TCallStatus.clsFinished);

        internal void SetStatus(TCallStatus status)
        {
            Status = status;
            owner.OnCallStatus(this, status);
        }
    }

    /// <summary>Active calls, numbered from 1 as in the client's collections.</summary>
    public class CallCollection
    {
        private readonly List<Call> calls;
        internal CallCollection(List<Call> calls) => this.calls = calls;
        public int Count => calls.Count;
        public Call this[int index] => calls[index - 1];
    }

    public interface ISkype
    {
        Client Client { get; }
        User CurrentUser { get; }
        CallCollection ActiveCalls { get; }
        User get_User(string username);
        Call PlaceCall(string target, string target2, string target3, string target4);
        Chat CreateChatWith(string username);
        void Attach(int protocol, bool wait);
    }

    public class Skype : ISkype
    {
        private readonly Dictionary<string, User> users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Call> activeCalls = new List<Call>();

        public event _ISkypeEvents_CallStatusEventHandler CallStatus;

        public Client Client { get; } = new Client();
        public User CurrentUser { get; private set; } = new User(string.Empty);
        public CallCollection ActiveCalls => new CallCollection(activeCalls);

        /// <summary>Connects to the client: the client now runs, signed in as the given user.</summary>
        public void Attach(int protocol, bool wait)
        {
            // Both arguments are ignored and nothing is contacted: only IsRunning turns true, and
            // CurrentUser stays as it was. The Skype4COM Attach, by contrast, connects to a
            // running Skype client.
            Client.IsRunning = true;
        }

        public void SignIn(string handle) => CurrentUser = new User(handle) { OnlineStatus = TOnlineStatus.olsOnline };

        public User get_User(string username)
        {
            if (!users.TryGetValue(username, out var user))
                users[username] = user = new User(username);
            return user;
        }

        public Call PlaceCall(string target, string target2, string target3, string target4)
        {
            // Only the first target is used. The call goes to clsRouting at once and raises
            // CallStatus synchronously, then stays there: no Skype network moves it on.
            var call = new Call(this, target);
            activeCalls.Add(call);
            call.SetStatus(TCallStatus.clsRouting);
            return call;
        }

        public Chat CreateChatWith(string username) => new Chat(new[] { username });

        internal void OnCallStatus(Call call, TCallStatus status)
        {
            if (status == TCallStatus.clsFinished || status == TCallStatus.clsFailed || status == TCallStatus.clsCancelled || status == TCallStatus.clsRefused)
                activeCalls.Remove(call);
            CallStatus?.Invoke(call, status);
        }
    }

    public class SkypeClass : Skype { }
}
