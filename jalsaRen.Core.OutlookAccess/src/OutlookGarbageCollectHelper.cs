/*
 * Forces a full garbage collection, optionally waiting for finalizers, either on every call or
 * only when the processed-item count is a multiple of
 * ApplicationSettings.OutlookGarbageCollectRange.
 */
using System;

namespace jalsaRen.Core.OutlookAccess
{
    public static class OutlookGarbageCollectHelper
    {
        public static void Collect(int processedItemsCount, bool waitForPendingFinalizers = true)
        {
            // Without this check, a count of 0 would collect, since 0 % N is 0.
            if (processedItemsCount == 0)
            {
                return;
            }
            if (processedItemsCount % ApplicationSettings.OutlookGarbageCollectRange == 0)
            {
                Collect(waitForPendingFinalizers);
            }
        }

        public static void Collect(bool waitForPendingFinalizers = true)
        {
            GC.Collect();
            if (waitForPendingFinalizers)
            {
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
