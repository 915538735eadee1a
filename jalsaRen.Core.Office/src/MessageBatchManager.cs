/*
 * Defers delivery of marketing messages that share a subject, so that only a set number go out per
 * interval. A lazily created single manager keeps one entry per subject, holding a delivery time
 * and a count. Each call reloads the global settings and drops expired entries. It then either
 * records a new subject, whose message is sent as normal, or sets and saves the item's deferred
 * delivery time from the existing entry.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.Office
{
    /// <summary>
    /// Class representing helper static class for mailItem marked as Marketing.
    /// </summary>
    static class MessageBatch
    {
        private static MessageBatchManager batch;
        public static bool PushDeliveryTimeMessage(MailItem mailItem)
        {
            if (mailItem == null)
                throw new ArgumentNullException("mailItem");
            // Created on first use and then reused, so the per-subject entries persist across
            // calls.
            if (batch == null)
                batch = new MessageBatchManager();
            return batch.PushDeliveryTimeMessage(mailItem);
        }
    }

    /// <summary>
    /// Class representing counter emails marked as Marketing by Subject.
    /// </summary>
    internal class MessageBatchManager
    {
        /// <summary>
        /// Class representing information about messages marked as Marketing.
        /// </summary>
        private class BatchInfo
        {
            /// <summary>
            /// A new entry counts the first message of its subject, which is sent without deferral,
            /// and stamps it with the current time.
            /// </summary>
            public BatchInfo()
            {
                DeliveryTime = DateTime.Now;
                Count = 1;
            }

            public DateTime DeliveryTime { get; private set; }

            public int Count { get; private set; }

            public void PushDeliveryTime(double seconds)
            {
                DeliveryTime = DeliveryTime.AddSeconds(seconds);
            }
            public void IncrementCount()
            {
                Count++;
            }

            /// <summary>
            /// Starts the next batch one interval later. Count becomes 1 because the message that
            /// triggers the renewal belongs to the new batch.
            /// </summary>
            public void ReNew(int batchInterval)
            {
                DeliveryTime = DeliveryTime.AddMinutes(batchInterval);
                Count = 1;
            }
        }

        private Dictionary<string, BatchInfo> emails = new Dictionary<string, BatchInfo>();

        int batchInterval;
        int batchCount;

        /// <summary>
        /// On failure the fields keep their previous values, which are 0 before any successful
        /// load.
        /// </summary>
        private void LoadGlobalSettings()
        {
            try
            {
                batchInterval = FormManager.Instance.GlobalSettingsManager.MarketingMessageBatchInterval;
                batchCount = FormManager.Instance.GlobalSettingsManager.MarketingMessageBatch;
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not load GlobalSettings - batchInterval, batchCount.", ex);
            }
        }

        /// <summary>
        /// Push DeferredDeliveryTime if mailItem is marked as Marketing and on BatchCount restart DeferredDeliveryTime.
        /// </summary>
        /// <param name="mailItem">Message for checking.</param>
        /// <returns>True if DeferredDeliveryTime is changed, false if not.</returns>
        public bool PushDeliveryTimeMessage(MailItem mailItem)
        {
            if (!ApplicationSettings.MarketingCampaignRunning)
                return false;

            LoadGlobalSettings();

            // Must run before the lookup below, so that a subject whose entry has expired is
            // treated as new again.
            RemoveOldEmails();

            string data = (mailItem.Subject ?? string.Empty);
            if (string.IsNullOrEmpty(data))
                return false;

            if (data.StartsWith("RE:", StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (data.StartsWith("FW:", StringComparison.InvariantCultureIgnoreCase))
                return false;

            // Subjects are matched exactly, using the dictionary's default case-sensitive
            // comparison.
            if (emails.ContainsKey(data))
            {
                SetInterval(mailItem);
                mailItem.Save();
                return true;
            }

            emails.Add(data, new BatchInfo());

            return false;
        }

        private void RemoveOldEmails()
        {
            // An entry expires once its delivery time is an interval or more in the past. With a
            // 10-minute interval at 9:20, an entry last set to 9:10 is removed.
            DateTime batchTime = DateTime.Now.AddMinutes(-batchInterval);
            List<string> addresses = new List<string>();
            foreach (KeyValuePair<string, BatchInfo> email in emails)
            {
                if (email.Value.DeliveryTime.CompareTo(batchTime) <= 0)
                {
                    addresses.Add(email.Key);
                }
            }
            // Removal happens after the loop because a dictionary cannot be changed while it is
            // being enumerated.
            addresses.ForEach(x => emails.Remove(x));
        }

        private void SetInterval(MailItem mailItem)
        {
            string subject = (mailItem.Subject ?? string.Empty);
            BatchInfo message = emails[subject];

            DateTime now = DateTime.Now;
            // Example with batchCount 3 and interval 10: a message at 9:00 creates the entry.
            // Messages at 9:01 and 9:02 raise Count to 2 and 3 and move the time to now. A fourth
            // message at 9:03 renews the entry to 9:12 with Count 1.
            if (message.Count == batchCount)
            {
                message.ReNew(batchInterval);
            }
            else
            {
                message.IncrementCount();
                // A delivery time in the past is brought up to now, while a future time set by a
                // renewal is kept, so later messages queue behind it.
                if (message.DeliveryTime.CompareTo(now) < 0)
                {
                    TimeSpan span = now.Subtract(message.DeliveryTime);
                    message.PushDeliveryTime(span.TotalSeconds);
                }
            }
            mailItem.DeferredDeliveryTime = message.DeliveryTime;
        }
    }
}
