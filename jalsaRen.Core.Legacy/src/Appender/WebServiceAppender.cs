/*
 * Buffers log events and hands each flushed buffer to a thread-pool work item, which posts the
 * events to a web service through the generated proxy in batches. A counter of outstanding work
 * items and a manual-reset event track pending sends. BeginAsyncSend raises the count before
 * queuing, and EndAsyncSend lowers it, either when queuing fails or in the callback's finally.
 * When the count reaches zero the event is set, and OnClose waits on it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebServiceReceiver;
using log4net.Appender;
using log4net.Core;
using log4net.Util;

namespace jalsaRen.Core.Appender
{
    public class WebServiceAppender : BufferingAppenderSkeleton
    {
        private int queuedCallbackCount;
        /// <summary>
        /// Starts signaled, so closing before any send has been queued does not wait.
        /// </summary>
        private ManualResetEvent workQueueEmptyEvent = new ManualResetEvent(true);
        private const int MAX_QUEUE_SIZE = 99;
        /// <summary>
        /// Batch size passed to Split, and the starting capacity of each batch's message list.
        /// </summary>
        private const int MESSAGE_LOGS_BATCH = 20;

        /// <summary>
        /// Read when each callback runs, so a change applies to callbacks that start after it.
        /// </summary>
        public string WebServiceUrl { get; set; }

        static WebServiceAppender()
        {
            CertificateErrorResolver.Initialize(isTestingEnvironment: false);
        }

        protected override void SendBuffer(LoggingEvent[] events)
        {             
            // The count must rise before queuing; otherwise a fast callback could drive it below
            // zero, set the event early, and let OnClose skip waiting.
            BeginAsyncSend();

            // Queue the async callback
            if (!ThreadPool.QueueUserWorkItem(SendBufferCallback, events)) // Pass Buffer to callback
            {
                // If we fail to queue the work item then we need to fail now
                EndAsyncSend();   

                // The count was already lowered above, so a failed queue leaves no pending send
                // for OnClose to wait on.
                ErrorHandler.Error("WebServiceAppender [" + Name + "] failed to ThreadPool.QueueUserWorkItem logging events in SendBuffer.");
            }
        }

        /// <summary>
        /// The base close flushes the remaining buffer, which can queue one more send, so the wait
        /// comes after it and gives up after 30 seconds.
        /// </summary>
        protected override void OnClose()
        {
            // Do base clean up
            base.OnClose();

            // Wait for messages to be sent 
            if (!workQueueEmptyEvent.WaitOne(30 * 1000, false)) // milliseconds
            {
                ErrorHandler.Error("WebServiceAppender [" + Name + "] failed to send all queued events before close, in OnClose.");
            }
        }

        private void BeginAsyncSend()
        {
            workQueueEmptyEvent.Reset();
            Interlocked.Increment(ref queuedCallbackCount);
        }

        private void EndAsyncSend()
        {
            if (Interlocked.Decrement(ref queuedCallbackCount) <= 0)
            {
                // Notify anyone waiting that all have completed
                workQueueEmptyEvent.Set();
            }
        }

        private void SendBufferCallback(object state)
        {
            try
            {
                var events = (LoggingEvent[])state;

                // Create proxy
                using (var webservice = new jalsaRenLicenceService())
                {
                    webservice.EnableDecompression = true;
                    webservice.Url = WebServiceUrl;

                    // Each batch is a separate WriteLogEvents call; an exception stops the
                    // remaining batches of this buffer.
                    foreach (var messageLogs in events.Split(MESSAGE_LOGS_BATCH))
                    {
                        var loggingEventMessages = CreateLoggingEventMessages(messageLogs);
                        webservice.WriteLogEvents(loggingEventMessages);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported rather than rethrown, because an unhandled exception on
                // a thread-pool thread ends the process.
                ErrorHandler.Error("Failed in SendBufferCallback", ex);
            }
            finally
            {
                // Runs on success and failure alike, so OnClose is never held until its timeout by
                // a finished callback.
                EndAsyncSend();
            }
        }

        private LoggingEventMessage[] CreateLoggingEventMessages(IEnumerable<LoggingEvent> events)
        {
            var messages = new List<LoggingEventMessage>(MESSAGE_LOGS_BATCH);
            foreach (var le in events)
            {
                var loggingEventMessage = CreateLoggingEventMessage(le);
                messages.Add(loggingEventMessage);
            }

            return messages.ToArray();
        }

        [SuppressMessage("ReSharper", "RedundantCast", Justification = "We need a cast in (bool?) case return value null")]
        private LoggingEventMessage CreateLoggingEventMessage(LoggingEvent logEvent)
        {
            // The offset comes from TimeZone.CurrentTimeZone when the message is built, not from
            // the event.
            var dateTimeOffset = new WebServiceReceiver.DateTimeOffset
            {
                DateTime = logEvent.TimeStamp,
                OffsetMinutes = DateTimeExtensions.GetCurrentUtcMinutesOffset(TimeZone.CurrentTimeZone),
            };

            // Missing properties become null strings, and a missing singleVersion becomes false; a
            // property of another type throws, and the callback's catch handles it.
            return new LoggingEventMessage
            {
                ApplicationVersion = (string)logEvent.Properties["applicationVersion"],
                CompanyName = (string)logEvent.Properties["companyName"],
                Exception = logEvent.GetExceptionString(),
                Level = logEvent.Level.DisplayName,
                LoggerName = logEvent.LoggerName,
                OutlookVersion = (string)logEvent.Properties["outlookVersion"],
                RenderedMessage = logEvent.RenderedMessage,
                SingleVersion = (bool?)logEvent.Properties["singleVersion"] ?? false,
                ThreadName = logEvent.ThreadName,
                TimeStamp = dateTimeOffset,
                UserName = (string)logEvent.Properties["userName"],
                WindowsVersion = (string)logEvent.Properties["windowsVersion"]
            };
        }

        /// <summary>
        /// Replaces the configured Threshold: Debug is always rejected, and other levels pass only
        /// while SendErrorInformation is true.
        /// </summary>
        protected override bool IsAsSevereAsThreshold(Level level)
        {
            if (level == Level.Debug)
            {
                return false;
            }

            return ApplicationSettings.SendErrorInformation;
        }
    }
}
