/*
 * Pushes the current user's incomplete tasks from the local database into Outlook on the first
 * task synchronization. Start counts the tasks with the same query base that later loads them,
 * asks for confirmation on large runs and then calls DoFirstTasksSynchronization, which copies
 * each task into Outlook while reporting progress and remaining time. Start-up task
 * synchronization is switched off after every run that gets past the confirmation. A failure also
 * turns off automatic task synchronization and shows an error message instead of throwing.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using System;

namespace jalsaRen.Core.OutlookStub
{
    public class InitialTaskSynchronizator : InitialItemSynchronizatorBase
    {
        public InitialTaskSynchronizator(IOutlookApplication application, IOutlookItemStore itemStore,
            IProgressReporter progressReporter) : base(application, itemStore, progressReporter)
        { }

        protected override string ProgressTitleTranslateKey
        {
            get 
            {
                return "MESSAGE_FIRST_TASKS_SYNC_TITLE";
            }
        }

        /// <summary>
        /// There is no quiet mode, so the user always sees a success or error message. Exceptions
        /// raised inside the try are logged and not passed on.
        /// </summary>
        public void Start()
        {
            try
            {
                int itemsCount = GetTaskItemsForSynchronizationCount(itemStore);

                
                // Confirmation is asked only for 25 or more tasks.
                if (itemsCount >= 25)
                {
                    string message = string.Format(this.GetResourceString("MESSAGE_FIRST_TASKS_SYNC_START"), itemsCount);
                    if (!progressReporter.Ask(message))
                        return;
                }

                // With zero tasks the synchronization is skipped but still counts as done. A false
                // return is turned into an exception so that both failure paths end in the same
                // catch.
                if (itemsCount != 0 && !DoFirstTasksSynchronization(itemsCount, application, itemStore))
                    throw new InvalidOperationException("DoFirstTasksSynchronization finished with error");
                
                // The catch clears this flag too, so a failed first run is not repeated on the
                // next start.
                ApplicationSettings.SynchronizeTasksOnStart = false;

                progressReporter.Inform(this.GetResourceString("MESSAGE_FIRST_TASKS_SYNCHRONIZATION_SUCCEEDED"));
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not finish first task synchronization", ex);
                
                ApplicationSettings.SynchronizeTasksOnStart = false;
                ApplicationSettings.AutomaticTaskSynchronization = false;

                progressReporter.Error(this.GetResourceString("MESSAGE_FIRST_TASKS_SYNCHRONIZATION_FAILED"));
            }
        }

        /// <summary>
        /// Returns false instead of throwing so that Start decides how to report. tasksCount comes
        /// from a separate count query, so it can differ from the number of loaded items if data
        /// changes between the two queries.
        /// </summary>
        private bool DoFirstTasksSynchronization(int tasksCount, IOutlookApplication outlookApplication, IOutlookItemStore itemStore)
        {
            try
            {
                OutlookItem[] items = GetTaskItemsForSynchronization(itemStore);
                if (items.IsEmpty())
                    return true;

                // Assigned tasks that are skipped still advance the index and update the progress
                // text, but they skip the remaining-time update and the per-item collect. For
                // example, an assigned third task of 10 still shows 3 of 10.
                int currentIndex = 0;
                foreach (OutlookItem item in items)
                {
                    UpdateProgressText(item?.FileAs, ++currentIndex, tasksCount);

                    // Disposing the Outlook item inside the loop keeps COM references from piling
                    // up during long runs.
                    using (var outlookItem = outlookApplication.GetItemByDescription(OutlookItemDescriptor.Create(item)) as TaskItem)
                    {
                        //Do not sync assigned task in Outlook 
                        if (outlookItem != null && outlookItem.IsAssigned)
                            continue;

                        // outlookItem may be null when the lookup yields no TaskItem.
                        Library.ImportItemIntoOutlook(item, outlookApplication, itemStore, outlookItem);
                    }
                    UpdateRemainingTime(currentIndex, tasksCount);
                    OutlookGarbageCollectHelper.Collect(currentIndex);
                }
                OutlookGarbageCollectHelper.Collect();

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not finish first task synchronization", ex);
                return false;
            }
        }

        private int GetTaskItemsForSynchronizationCount(IOutlookItemStore itemStore)
        {
            string sqlQuery = "SELECT COUNT(*) " + GetTasksQueryBase(itemStore);
            // The count is read from the first column of the first row. The cast requires that
            // scalar to be boxed as an int.
            return (int)itemStore.SearchItemsIntoDataSet(sqlQuery).GetFirstRow()[0];
        }

        private OutlookItem[] GetTaskItemsForSynchronization(IOutlookItemStore itemStore)
        {
            string sqlQuery = "SELECT Tasks.* " + GetTasksQueryBase(itemStore);
            return OutlookItem.LoadItemsFromDataSet(itemStore.SearchItemsIntoDataSet(sqlQuery), "ItemID", "Tasks", false);
        }


        private string GetTasksQueryBase(IOutlookItemStore itemStore)
        {
            // Selects incomplete tasks whose relation of type 37 points to the current user; a
            // NULL Complete counts as incomplete.
            return string.Format(
                @" FROM Tasks 
INNER JOIN Relations SolverRelations 
    ON SolverRelations.ItemGUID1 = Tasks.ItemID AND SolverRelations.RelationTypeID = {0} AND SolverRelations.ItemGUID2 = '{1}'
WHERE ISNULL(Tasks.Complete, 0) = 0", 37, itemStore.UserGuid);
        }
    }

}
