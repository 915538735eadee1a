/*
 * Sends window and synchronization commands to a remote server through RemoteObjectCaller, and
 * removes items together with their related data. The window methods go ahead only when the
 * command can run without remoting or CheckRemoting sees the server come alive, and then pass a
 * Hashtable of named parameters. RemoveItemFromModule shares one Hashtable across closing the
 * form, the module checks, a transactional delete and the follow-up notifications, so modules can
 * read inputs from it and write results back.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.WmiWrapper;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core
{
    public static class WindowManager
    {
        public static void OpenWindow(string folderName, Guid itemGuid, Hashtable parameters = null)
        {
            OpenWindow(folderName, itemGuid, false, parameters);
        }

        public static void OpenWindow(ItemIdentificator itemIdentificator, Hashtable parameters = null)
        {
            OpenWindow(itemIdentificator.FolderName, itemIdentificator.ItemGuid, parameters);
        }

        /// <summary>
        /// The flag travels as a parameter of the OpenRecord command, next to the keys the called
        /// overload adds.
        /// </summary>
        public static void OpenWindow(ItemIdentificator itemIdentificator, bool forceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty)
        {
            var parameters = new Hashtable
            {
                { "ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty", forceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty }
            };

            OpenWindow(itemIdentificator.FolderName, itemIdentificator.ItemGuid, parameters);
        }

        public static void NewWindow(string folderName)
        {
            // Returns silently, opening no window, when the server cannot be reached within
            // CheckRemoting's default timeout.
            if (!RemoteObjectCaller.CanExecuteCommandWithoutRemoting() && !CheckRemoting())
            {
                return;
            }

            var parameters = new Hashtable(1)
            {
                { "FolderName", folderName }
            };

            RemoteObjectCaller.ExecuteCommand(RemoteCommands.NewRecord, parameters);
        }

        public static void OpenWindow(string folder, Guid itemGuid, bool openAttachment, Hashtable parameters = null)
        {
            if (!RemoteObjectCaller.CanExecuteCommandWithoutRemoting() && !CheckRemoting())
            {
                return;
            }

            if (parameters == null)
            {
                parameters = new Hashtable(3)
                {
                    { "FolderName", folder },
                    { "ItemId", itemGuid },
                    { "OpenAttachment", openAttachment }
                };
            }
            else
            {
                // A caller's Hashtable is changed in place, so after the call it holds these three
                // keys, with any earlier values overwritten.
                parameters.AddOrUpdate("FolderName", folder);
                parameters.AddOrUpdate("ItemId", itemGuid);
                parameters.AddOrUpdate("OpenAttachment", openAttachment);
            }

            RemoteObjectCaller.ExecuteCommand(RemoteCommands.OpenRecord, parameters);
        }

        /// <summary>
        /// Polls about once a second until the server answers or maxTimeout milliseconds pass; the
        /// timeout is checked only at the top of each round, so the total wait can pass it by one
        /// round.
        /// </summary>
        public static bool CheckRemoting(int maxTimeout = 20000)
        {
            if (RemoteObjectCaller.IsRemoteServerAliveQuick())
            {
                return true;
            }

            DateTime startDateTime = DateTime.Now;
            bool isRemoteServerAlive = RemoteObjectCaller.IsRemoteServerAliveQuick();

            while (!isRemoteServerAlive)
            {
                if ((DateTime.Now - startDateTime).TotalMilliseconds > maxTimeout)
                {
                    break;
                }

                DateTime uiProcessStartTime = DateTime.Now;
                isRemoteServerAlive = RemoteObjectCaller.IsRemoteServerAlive(1000);
                if (isRemoteServerAlive)
                {
                    break;
                }

                TimeSpan uiProcessDuration = DateTime.Now - uiProcessStartTime;
                // Pads each round to one second, e.g. a check that took 300 ms is followed by a
                // 700 ms sleep; a check lasting a second or more gets no sleep.
                int delay = (1000 - Convert.ToInt32(uiProcessDuration.TotalMilliseconds));
                if (delay > 0 && delay <= 1000)
                {
                    Thread.Sleep(delay);
                }
            }

            return isRemoteServerAlive;
        }

        public static bool IsDatabaseReadyAndIsAgentRunning()
        {
            // Checked in order, short-circuiting, so the IsAgentLoaded command is sent only
            // when the server is up and the database is ready.
            return RemoteObjectCaller.IsRemoteServerAliveQuick() && ApplicationSettings.IsDatabaseReady && Convert.ToBoolean(RemoteObjectCaller.ExecuteCommand(RemoteCommands.IsAgentLoaded, null));
        }

        public static bool IsAgentProcessRunning()
        {
            using (System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess())
            {
                return ProcessManagement.IsProcessRunning("jalsaRenAgent.exe", currentProcess.Id);
            }
        }

        public static void UpdateDatabaseStructure()
        {
            // Reset before SynchronizeNow is sent, so the flag is already false when
            // synchronization is requested.
            ApplicationSettings.DatabaseStructureCreated = false;
            StartSynchronization();
        }

        public static void StartSynchronization()
        {
            RemoteObjectCaller.ExecuteCommand(RemoteCommands.SynchronizeNow, null);
        }

        public static void SynchronizeAllData(string reason)
        {
            ApplicationSettings.SynchronizeAllData(reason);
            StartSynchronization();
        }

        public static bool RemoveItemFromModule(ILocalItemStore itemStore, Guid itemGuid, string tableName, bool closeDetail = true, IWin32Window parentWindow = null)
        {
            var parameters = new Hashtable()
            {
                { "ItemId", itemGuid },
                { "FolderName", tableName },
                { "ItemStore", itemStore },
                { "ParentWindow", parentWindow }
            };

            if (closeDetail)
            {
                // The form is closed before the removal checks, so it stays closed even if removal
                // is refused below.
                RemoteObjectCaller.ExecuteCommand(RemoteCommands.CloseForm, parameters);
            }

            // A missing or non-boolean answer counts as permission; only an explicit false stops
            // the removal.
            var canRemoveItem = ModuleManager.GetSupportForFunctionality(tableName, "CanRemoveItem", parameters) as bool?;

            if (!(canRemoveItem ?? true))
            {
                Logger.LogDebug(string.Format("Cannot remove item with item identifier = '{0}' from folder '{1}'", parameters["ItemId"], parameters["FolderName"]));
                return false;
            }

            var repeater = new TransactionRepeater(itemStore);

            // When the transaction step reports false, the method returns false before any
            // notification is sent.
            if (!repeater.RunInTransaction(() =>
            {
                string[] modules = ModuleManager.GetRelatedModules(tableName);
                if (modules != null)
                {
                    foreach (var module in modules)
                    {
                        // Any related module that answers false ends the delegate with false
                        // before anything is deleted.
                        bool? canHandleEvent = ModuleManager.GetSupportForFunctionality(module, "RemoveRelatedItems", parameters) as bool?;
                        if (!(canHandleEvent ?? true))
                        {
                            Logger.LogDebug(string.Format("Cannot remove related items to item with item identifier = '{0}' from folder '{1}'", parameters["ItemId"], parameters["FolderName"]));
                            return false;
                        }
                    }
                }

                // Workflow history is deleted before the item itself, both inside the same
                // transaction delegate.
                BasicWorkflowManager.DeleteWorkflowHistory(itemStore, itemGuid);
                itemStore.DeleteItemWithRelations(itemGuid, tableName);

                return true;
            }, false))
            {
                return false;
            }

            // Reached only when the transaction step succeeded.
            DataStorage.NotifyAboutDataUpdate();

            ModuleManager.ExecuteFunctionality(tableName, "ItemRemoved", parameters);

            // A module handling ItemRemoved may add RemovedRelationItems to the shared Hashtable;
            // the windows for those rows are then closed.
            if (parameters.ContainsKey("RemovedRelationItems") && parameters.ContainsKey("ItemId"))
            {
                var items = parameters["RemovedRelationItems"] as DataRowCollection;
                CloseWindows(itemStore, items);
            }

            return true;
        }

        /// <summary>
        /// Sends one CloseForm per row and identifies the item by the string form of the row's
        /// ItemID column.
        /// </summary>
        private static void CloseWindows(ILocalItemStore itemStore, DataRowCollection items)
        {
            foreach (DataRow row in items)
            {
                var parameters = new Hashtable
                {
                    { "ItemId", row["ItemID"].ToString() },
                    { "ItemStore", itemStore }
                };

                RemoteObjectCaller.ExecuteCommand(RemoteCommands.CloseForm, parameters);
            }
        }
    }
}
