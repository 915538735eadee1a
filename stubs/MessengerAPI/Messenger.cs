// Stand-in for the Messenger client's COM API (not the real library): a plain in-memory client written
// from what this project calls. No messenger runs here: the client starts signed out with no contacts.
using System;
using System.Collections.Generic;

namespace MessengerAPI
{
    public enum MISTATUS
    {
        MISTATUS_UNKNOWN = 0,
        MISTATUS_OFFLINE = 1,
        MISTATUS_ONLINE = 2,
        MISTATUS_INVISIBLE = 6,
        MISTATUS_BUSY = 10,
        MISTATUS_BE_RIGHT_BACK = 14,
        MISTATUS_IDLE = 18,
        MISTATUS_AWAY = 34,
        MISTATUS_ON_THE_PHONE = 50,
        MISTATUS_OUT_TO_LUNCH = 66,
        MISTATUS_LOCAL_FINDING_SERVER = 0x100,
        MISTATUS_LOCAL_CONNECTING_TO_SERVER = 0x200,
        MISTATUS_LOCAL_SYNCHRONIZING_WITH_SERVER = 0x300,
        MISTATUS_LOCAL_DISCONNECTING_FROM_SERVER = 0x400,
    }

    public interface IMessengerContact
    {
        string SigninName { get; }
        string FriendlyName { get; }
        string ServiceId { get; }
        MISTATUS Status { get; }
    }

    public class MessengerContact : IMessengerContact
    {
        public MessengerContact(string signinName, string serviceId, MISTATUS status)
        {
            SigninName = signinName;
            // FriendlyName is always the sign-in name in this stub, unlike the client, which
            // reports the contact's display name.
            FriendlyName = signinName;
            ServiceId = serviceId;
            Status = status;
        }

        public string SigninName { get; }
        public string FriendlyName { get; }
        public string ServiceId { get; }
        public MISTATUS Status { get; set; }
    }

    public class MessengerClass
    {
        private readonly Dictionary<string, MessengerContact> contacts = new Dictionary<string, MessengerContact>(StringComparer.OrdinalIgnoreCase);

        public string MySigninName { get; private set; } = string.Empty;
        public string MyServiceId { get; } = "{00000000-0000-0000-0000-000000000000}";
        public MISTATUS MyStatus { get; private set; }

        /// <summary>Conversations opened by InstantMessage, newest last.</summary>
        public List<IMessengerContact> Conversations { get; } = new List<IMessengerContact>();

        /// <summary>Signs a user in (the client's own sign-in dialog).</summary>
        public void Signin(string signinName)
        {
            MySigninName = signinName;
            MyStatus = MISTATUS.MISTATUS_ONLINE;
        }

        public MessengerContact AddContact(string signinName, MISTATUS status)
        {
            var contact = new MessengerContact(signinName, MyServiceId, status);
            contacts[signinName] = contact;
            return contact;
        }

        public object GetContact(string signinName, string serviceId)
        {
            return contacts.TryGetValue(signinName, out var contact) && contact.ServiceId == serviceId ? contact : null;
        }

        /// <summary>
        /// Only records the contact in Conversations and returns it, where the client opens a
        /// conversation window and returns that window.
        /// </summary>
        public object InstantMessage(object contact)
        {
            Conversations.Add((IMessengerContact)contact);
            return contact;
        }
    }
}
