/*
 * Gives any IDataItemDetailForm, whether a WinForms form or the WPF ItemDetailWindow, its shared
 * detail-form behaviour: it loads or creates the business object with permission checks, fills and
 * refreshes controls, tracks changes, and runs the save, delete, refresh, close, print and
 * Word/PDF export flows. SaveItem runs a fixed chain and stops at the first failure: layout check,
 * child validation, editability, control validation, copying control values into DataItem, form
 * validation, before-save hooks, store save, then additional data. It calls itself again after an
 * ItemConflictException is resolved. IsChanged decides whether closing, refreshing, saving and
 * Word export must ask the user to save first. Value-changed custom actions are grouped per field
 * in the form's ValueChangedCustomActions and fired from InvokeValueChanged unless firing is
 * suspended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Printing;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Transformations.Wml;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using RelationItems = jalsaRen.Core.Xml.Base.RelationItems;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Extensions
{
	/// <summary>
	/// Holds no static state; every member works only through the form passed in and the static
	/// managers and helpers it calls.
	/// </summary>
	public static class IDataItemDetailFormExtensions
	{
		/// <summary>
		/// With a GUID, loads the existing item and then requires view permission for it; without
		/// one, builds a new item under a fresh GUID, fills its compulsory fields for the current
		/// user and then requires create permission in the folder. A failed check throws
		/// InvalidOperationException, so the caller receives no item.
		/// </summary>
		public static void InitializeDataItem([NotNull] this IDataItemDetailForm instance, Guid? itemGuid, out BusinessObject dataItem, out bool isNewItem)
		{
			// Every item is built for the form's folder and gets the form itself as its owner
			// argument, so both branches share one construction path.
			BusinessObject CreateOutlookItem(Guid e) => BusinessObjectsFactory.Create(e, instance.FolderName, instance);

			if (itemGuid != null)
			{
				isNewItem = false;
				dataItem = CreateOutlookItem(itemGuid.Value);
				// The view permission is requested against the loaded item, so loading must come
				// before the check.
				dataItem.LoadFromDatabase();

				if (!instance.PermissionsManager.RequestModulePermission(ModulePermission.mpView, dataItem))
					throw new InvalidOperationException(string.Format("User has insufficient permission to open item with ItemGUID = '{0}' in '{1}' folder.", itemGuid, instance.FolderName));
			}
			else
			{
				isNewItem = true;
				dataItem = CreateOutlookItem(OutlookItem.CreateNewGuid());
				// Compulsory fields are set before the create check, so the item is fully
				// initialised even though a missing permission throws right after.
				ItemManager.SetCreatedItemCompulsoryFields(dataItem, instance.PermissionsManager.UserGuid);
				if (!instance.PermissionsManager.CanCreateItemsInModule(instance.FolderName))
					throw new InvalidOperationException("User has insufficient permission to create item in '" + instance.FolderName + "' folder.");
			}
		}
		/// <summary>
		/// Lazy iterator, so nothing runs until the caller enumerates it. The owner column gets the
		/// dedicated OwnerStatusBarItemDescriptor and every other column gets the generic
		/// descriptor, in the order GetStatusBarFields yields them.
		/// </summary>
		public static IEnumerable<StatusBarFieldDescriptor> GetStatusBarItems([NotNull] this IDataItemDetailForm instance)
		{
			var statusBarFields = GetStatusBarFields(instance.TableDefinition, instance.FolderName);

			foreach (TableColumn statusBarField in statusBarFields)
			{
				if (statusBarField.ColumnName == "OwnerGUID")
				{
					yield return new OwnerStatusBarItemDescriptor(instance, statusBarField);
				}
				else
				{
					yield return new StatusBarFieldDescriptor(instance, statusBarField);
				}
			}
		}
		/// <summary>
		/// Yields columns of the default view in a fixed order: owner, created by, created,
		/// modified by, changed. The Companies folder gets ID as a sixth entry.
		/// </summary>
		private static IEnumerable<TableColumn> GetStatusBarFields(TableDefinition tableDefinition, string folderName)
		{
			TableView tableView = tableDefinition.DefaultView;

			yield return tableView.GetColumn("OwnerGUID");
			yield return tableView.GetColumn("CreatedByGUID");
			yield return tableView.GetColumn("ItemCreated");
			yield return tableView.GetColumn("ModifiedByGUID");
			yield return tableView.GetColumn("ItemChanged");
			if (folderName == "Companies")
				yield return tableView.GetColumn("ID");
		}

		/// <summary>
		/// Reads the OnValueChanged actions defined for the form's object type and groups them by
		/// the database field that triggers them. A field with several actions keeps them in one
		/// list in the order GetActions returns them. A null result means there is nothing to
		/// register.
		/// </summary>
		public static void InitializeCustomActions([NotNull] this IDataItemDetailForm instance)
		{
			var objectTypeItem = ObjectTypeItem.ObjectTypeId(instance.ItemStore, instance.FolderName);

			var actions = ActionHandler.GetActions(instance.ItemStore, objectTypeItem, ActionEventType.OnValueChanged, false);

			if (actions == null)
				return;

			foreach (var action in actions)
			{
				if (instance.ValueChangedCustomActions.ContainsKey(action.TriggeredDatabaseField))
				{
					instance.ValueChangedCustomActions[action.TriggeredDatabaseField].Add(action);
				}
				else
				{
					// First action for this field starts a new list so later actions on the same
					// field append to it.
					var actionsCollection = new List<Xml.Actions.Action>
					{
						action
					};
					instance.ValueChangedCustomActions.Add(action.TriggeredDatabaseField, actionsCollection);
				}
			}
		}
		/// <summary>
		/// Builds one menu entry per report available for the form's module through the caller's
		/// callback. Nothing is added when the Reports module is not accessible or the module has
		/// no reports.
		/// </summary>
		public static void InitializeReportsContextMenu([NotNull] this IDataItemDetailForm instance, Action<ReportItem> createReportMenuItem)
		{
			if (!instance.PermissionsManager.IsModuleAccessible("Reports", false))
				return;

			var reportManager = new ReportsManager(instance.ItemStore);
			var reportItems = reportManager.GetAvailableReportsForModule(instance.FolderName);

			if (reportItems.IsEmpty())
				return;

			// load reports for current module to detail form menu
			foreach (ReportItem reportItem in reportItems)
				createReportMenuItem.Invoke(reportItem);
		}
		/// <summary>
		/// Passes each relation item to the callback, skipping Groups, modules disabled in
		/// ModulesSettings and modules the user cannot access. A null RelationItems adds no
		/// entries.
		/// </summary>
		public static void InitializeRelationsMenu([NotNull] this IDataItemDetailForm instance, Action<RelationItem> createReportMenuItem)
		{
			var relationsSettings = instance.RelationItems;

			if (relationsSettings == null)
				return;

			foreach (var relationItem in relationsSettings.Items)
			{
				if (relationItem.TableName == "Groups" || !ModulesSettings.Instance.IsEnabled(relationItem.TableName) ||
					!instance.PermissionsManager.IsModuleAccessible(relationItem.TableName))
					continue;

				// load relations for current module to detail form menu
				createReportMenuItem.Invoke(relationItem);
			}
		}
		/// <summary>
		/// Loads relation definitions from the assembly registered for the form's folder. Any
		/// failure is dumped to the error form and null is returned instead of throwing.
		/// </summary>
		public static RelationItems GetRelationItems([NotNull] this IDataItemDetailForm instance)
		{
			try
			{
				return Xml.Base.RelationItems.LoadRelationItemsFromAssembly(instance.FormManager.GetAssembly(instance.FolderName).Assembly);
			}
			catch (Exception exception)
			{
				ErrorForm.DumpException("Cannot load relations items from xml file.", exception);
				return null;
			}
		}
		/// <summary>
		/// First asks the item to validate itself; a corrupted workflow definition is logged,
		/// reported to the user and treated as failure. Then each subscriber of validateItem runs
		/// in invocation order, each with fresh args carrying the DataItem. The first subscriber
		/// that sets Handled ends validation with false, shown as a warning when it supplied a
		/// message.
		/// </summary>
		public static bool ValidateForm([NotNull] this IDataItemDetailForm instance, EventHandler<OutlookFormValidationEventArgs> validateItem, bool displayOptionalMessages)
		{
			try
			{
				if (!instance.DataItem.Validate(displayOptionalMessages))
					return false;
			}
			catch (WorkflowDefinitionException e)
			{
				Logger.LogError("Workflow actions definition is corrupted.", e);
				MessageBoxHelper.Error(GetResourceString("WorkflowActionCouldNotBeValidated") + " " + StaticCachedResourceStringManager.GetSharedResourceString("MoreInformationInApplicationLog"));
				return false;
			}

			// GetInvocationList lets each handler be invoked and checked on its own; invoking the
			// multicast delegate directly would leave only the last handler's args to inspect.
			var eventHandlers = validateItem?.GetInvocationList();

			if (eventHandlers.IsEmpty())
				return true;

			foreach (var eventHandler in eventHandlers)
			{
				var validate = (EventHandler<OutlookFormValidationEventArgs>)eventHandler;
				OutlookFormValidationEventArgs args = new OutlookFormValidationEventArgs(instance.DataItem);
				validate.Invoke(instance, args);

				if (args.Handled)
				{
					if (string.IsNullOrEmpty(args.ErrorMessageText))
						return false;

					MessageBoxHelper.Warn(instance, args.ErrorMessageText);
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Does nothing when closing is already cancelled. An active layout customization must be
		/// quit first, otherwise the close is cancelled. For an unlocked, changed form the optional
		/// formWithChangesClosing handler may set Cancel and Handled. If it does not handle the
		/// case, the user chooses: Cancel keeps the form open, Yes saves and cancels the close if
		/// the save fails, and No closes without saving.
		/// </summary>
		public static void OnFormClosing([NotNull] this IDataItemDetailForm instance, CancelEventArgs formClosingEventArgs, EventHandler<HandledCancelEventArgs> formWithChangesClosing = null)
		{
			if (formClosingEventArgs == null)
				throw new ArgumentNullException(nameof(formClosingEventArgs));
			
			if (formClosingEventArgs.Cancel)
				return;

			// QuitLayoutCustomization returning false means the customization was not left, so the
			// form must stay open.
			if (instance.ItemDetailContainer?.IsLayoutCustomizing == true &&
				!instance.ItemDetailContainer.QuitLayoutCustomization())
			{
				formClosingEventArgs.Cancel = true;
				return;
			}

			if (!instance.IsFormLocked && IsChanged(instance))
			{
				try
				{
					// Remains null when no handler is attached, so the Handled test below falls
					// through to the save prompt.
					HandledCancelEventArgs args = null;

					if (formWithChangesClosing != null)
						formWithChangesClosing.Invoke(instance, args = new HandledCancelEventArgs(formClosingEventArgs));

					if (args != null)
						formClosingEventArgs.Cancel = args.Cancel;

					if (args?.Handled != true)
					{
						DialogResult result = MessageBoxHelper.AskYesNoCancel(instance, GetResourceString("QUESTION_SAV_CHANGE"));

						if (result == DialogResult.Cancel)
						{
							formClosingEventArgs.Cancel = true;
						}
						else if (result == DialogResult.Yes)
						{
							//item saving should not be a interactive action
							formClosingEventArgs.Cancel |= !instance.SaveItem(true, true, true);
						}
					}
				}
				catch (Exception exception)
				{
					// Exceptions are only dumped; whatever Cancel value was set before the failure
					// decides whether the form closes.
					ErrorForm.DumpException(instance, "Form method OnClosing failed", exception);
				}
			}
		}
		/// <summary>
		/// Same check for callers that don't need to know which control changed.
		/// </summary>
		public static bool IsChanged([NotNull] this IDataItemDetailForm instance, bool isItemSaving = false, IOutlookControl excludeControl = null)
		{
			return IsChanged(instance, out Control _, isItemSaving, excludeControl);
		}
		/// <summary>
		/// Checks in order: the item detail container unless it is the excluded control, then the
		/// workflow view on WPF windows, then every IOutlookControl under Controls. changedControl
		/// is the first changed control found; it is null when only the workflow view changed or
		/// nothing changed.
		/// </summary>
		public static bool IsChanged([NotNull] this IDataItemDetailForm instance, out Control changedControl, bool isItemSaving = false, IOutlookControl excludeControl = null)
		{
			if (!ReferenceEquals(excludeControl, instance.ItemDetailContainer))
			{
				if (instance.ItemDetailContainer.IsChanged)
				{
					changedControl = instance.ItemDetailContainer;
					return true;
				}
			}

			// A WinForms form is never the WPF window; the check is apart so that it runs where WPF is absent (Mono).
			if (!(instance is Form) && IsWorkflowViewChanged(instance, isItemSaving))
			{
				changedControl = null;
				return true;
			}

			// excludeControl is passed on so the control currently reporting a change can ask
			// whether anything else changed.
			if (instance.Controls.IsAnyControlChanged(out IOutlookControl outlookControl, excludeControl))
			{
				changedControl = (Control)outlookControl;
				return true;
			}

			changedControl = null;
			return false;
		}
		/// <summary>
		/// NoInlining keeps this method JIT-compiled on its own, so ItemDetailWindow is resolved
		/// only when the method actually runs. A changed workflow view counts only while saving,
		/// when the item already has a StateEn value, or when the selected status differs from the
		/// first available one. Example: on a new item without StateEn, a view still on the first
		/// available status is not reported as changed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool IsWorkflowViewChanged(IDataItemDetailForm instance, bool isItemSaving)
		{
			if (instance is ItemDetailWindow itemDetailWindow)
			{
				if (itemDetailWindow.WorkflowView.IsChanged &&
					// On item saving, changed Workflow is set to first available status on server side
					// on Get server item detail - so item is still marked as changed but that's by design?
					(isItemSaving || itemDetailWindow.DataItem?["StateEn"] != null ||
					itemDetailWindow.WorkflowView.SelectedStatusGuid != itemDetailWindow.WorkflowView.GetFirstAvailableStatus()))
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Returns true when the item was saved or needed no saving. Any false step stops the chain
		/// and returns false with the form left as it is. After an ItemConflictException the
		/// conflict may be resolved and the save retried with optional messages turned off. When
		/// the conflict is not resolved, revertChanges is set to true.
		/// </summary>
		public static bool SaveItem([NotNull] this IDataItemDetailForm instance, [CanBeNull] CancelEventHandler beforeSaved, [CanBeNull] SaveItemEventHandler afterSaved, [CanBeNull] EventHandler<OutlookFormValidationEventArgs> validateItem, [CanBeNull] EventHandler<ControlsValidationEventArgs> validateControls, [CanBeNull] Action onDataItemCreated,
			out bool revertChanges, bool closing = false, bool displayOptionalMessages = true)
		{
			revertChanges = false;

			// Saving while the layout is being customized is refused with a warning.
			if (instance.IsLayoutCustomizing)
			{
				MessageBoxHelper.Warn(GetResourceString("SaveItemForbidenOnLayoutCustomization"));
				return false;
			}

			// Runs the WinForms validation of child controls first; a rejected value stops the
			// save before any other step.
			if (!instance.ValidateChildren())
			{
				Logger.LogDebug($"ValidateChildren on '{instance.DataItem.ItemGuid}' returned false");
				return false;
			}
			
			(instance.GetFocusedOutlookControl() as Control)?.Refresh(); // Force validation of last edited control

			// Checked only after the focused control was refreshed, so the edit rule sees the last
			// edited value.
			if (!instance.IsEditable())
			{
				MessageBoxHelper.Warn(instance, GetResourceString("ITEM_EDIT_FORBIDDEN"));
				return false;
			}

			if (!ValidateControls(instance, validateControls, displayOptionalMessages))
				return false;

			// An existing item with no changes counts as saved without contacting the store; a new
			// item always goes on. isItemSaving is true so a changed workflow view counts as a
			// change.
			if (instance.DataItemCreated && 
				!IsChanged(instance, true))
				return true;

			// Read before the save, so it tells afterSaved whether the item did not exist before
			// this call.
			var saveItemAsEmailAttachment = !instance.DataItemCreated;

			// Controls copy their values into DataItem before ValidateForm, so item validation and
			// subscribers see the edited values.
			if (!SaveIntoItem(instance))
				return false;

			if (!ValidateForm(instance, validateItem, displayOptionalMessages))
			{
				Logger.LogDebug($"{nameof(ValidateForm)} on '{instance.DataItem.ItemGuid}' returned false");
				return false;
			}

			if (!OnBeforeSave(instance, beforeSaved))
				return false;

			// Modifier fields are set only after every validation and before-save hook has
			// accepted the item, just before the store save.
			ItemManager.SetChangedItemCompulsoryFields(instance.DataItem, instance.PermissionsManager.UserGuid);

			try
			{
				if (!instance.ItemStore.SaveItem(instance.DataItem))
				{
					Logger.LogDebug($"ItemStore.SaveItem on '{instance.DataItem.ItemGuid}' returned false");
					return false;
				}

				// Additional data is saved only after the item itself is stored; a failure here
				// returns false even though the item is already in the store.
				if (!SaveControlsAdditionalData(instance))
					return false;

				instance.ItemDetailContainer.SaveAddedCopyRelationsInfo(); // after save before refresh, to ensure file consistency, on item conflict it would get saved next save attempt

				// Marks the container unchanged only after both saves succeeded, so IsChanged
				// reports no changes from here on.
				instance.ItemDetailContainer.MakeNotChanged();
			}
			catch (ItemConflictException)
			{
				Logger.LogWarning($"{nameof(ItemConflictException)} occurred during saving of item with {nameof(instance.DataItem.ItemGuid)} = '{instance.DataItem.ItemGuid}'");

				// Read before conflict resolution runs, because resolving reloads data into the
				// item.
				var isWorkflowStatusChanged = instance.DataItem is WorkflowBusinessObject workflowBusinessObject && workflowBusinessObject.IsWorkflowStatusChanged();

				// A not yet created item skips the dialog and retries directly; an existing item
				// retries only when the user resolves the conflict. Each retry can hit and resolve
				// a new conflict again.
				if (!instance.DataItemCreated || OutlookItemConflictHelper.OnResolveConflict(instance.ItemStore, instance.DataItem, instance))
				{
					if (!isWorkflowStatusChanged)
					{ 
						instance.DataItem.OnAfterRefresh(); // The DataItem.Refresh is not overriden in QueryableModuleBusinessObject, so call the virtual on Data load in the order as they would appear on Refresh
					}

					// SetChanged makes the retry's IsChanged check see changes, so the early
					// "nothing changed" return does not skip the save.
					instance.ItemDetailContainer.SetChanged(); // the items resolving the conflict dialog were saved, so everything was set to unchanged
					return SaveItem(instance, beforeSaved, afterSaved, validateItem, validateControls, onDataItemCreated, out revertChanges, closing, false);
				}

				revertChanges = true;
				instance.DataItem.OnAfterRefresh(); // The DataItem.Refresh is not overriden in QueryableModuleBusinessObject, so call the virtual on Data load in the order as they would appear on Refresh
			}

			// Read before onDataItemCreated runs, so that callback cannot affect whether the user
			// relation is created.
			var createRelationWithCurrentUser = instance.IsNewItem && instance.ItemDetailContainer.CreateRelationWithCurrentUserOnNewItemCreated;

			onDataItemCreated?.Invoke();

			if (createRelationWithCurrentUser)
				CreateRelationWithCurrentUser(instance);

			// hide yellow notifications on item save
			instance.HideWindowNotification();

			instance.DataItem.OnAfterSave();

			if (afterSaved != null)
				afterSaved.Invoke(instance, new SaveItemEventArgs(instance.DataItem, saveItemAsEmailAttachment));

			// Other views are notified only after the item's own hooks and afterSaved have run.
			DataStorage.NotifyAboutDataUpdate();

			// A closing form skips the title refresh, since the window is going away.
			if (closing)
				return true;

			instance.RefreshWindowTitle();
			return true;
		}
		/// <summary>
		/// Needs delete permission and, when GDPR history removal is enabled for the folder, the
		/// GDPR removal permission as well. After the user confirms, the item is removed on a
		/// background thread with a progress dialog while synchronization is suspended. The item's
		/// remove hook, the optional callback and disposal of the form run only when removal
		/// succeeded.
		/// </summary>
		public static void DeleteItem([NotNull] this IDataItemDetailForm instance, [CanBeNull] Action onAfterRemovedAction = null)
		{
			var dataItem = instance.DataItem;

			bool HasRightToRemoveOperation()
			{
				if (!instance.PermissionsManager.RequestModulePermission(ModulePermission.mpDelete, dataItem))
				{
					return false;
				}
				
				if (!GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(instance.ItemStore, instance.FolderName))
					return true;

				return GeneralDataProtectionRulesHelperBase.CheckRemoveGdprHistoryPermission(instance.ItemStore, dataItem);
			}

			if (!HasRightToRemoveOperation())
			{
				MessageBoxHelper.Warn(instance, string.Format(GetResourceString("CANNOT_DELETE_ITEM_IN_MODULE"), ModuleManager.GetModuleFriendlyName(instance.FolderName)));
				return;
			}

			// The module caption is lower-cased before it is inserted into the confirmation text
			// together with the item's FileAs.
			string message = string.Format(GetResourceString("SINGLE_ITEM_REMOVE"), ModuleManager.GetModuleResourceString(dataItem.FolderName, "FOLDER_OUTLOOK_CAPTION").ToLower(), dataItem.FileAs);

			// Remove '' from message if FileAs is empty (Application name doesn't contain FileAs property)
			if (string.IsNullOrEmpty(dataItem.FileAs))
				message = message.Replace("'' ", string.Empty);

			if (MessageBoxHelper.ShowDeleteDialog(instance.ItemStore, message, dataItem, instance) != DialogResult.Yes)
				return;

			// forbid sync between operation - initiate and reload form
			using (new SynchronizationSuspender())
			{
				// Written by the background action and read by the completion callback that runs
				// after it.
				bool result = false;

				try
				{
					GUI.Common.Design.DisplayWaitCursor(() =>
					{
						instance.FormManager.RunBackgroundActionWithProgressDialog(instance, GetResourceString("REMOVING_ITEM_TEXT"), (reporter) =>
						{
							// Must create new instance of remoting manager on background thread
							using (var newItemStore = instance.ItemStore.CreateNewInstance())
							{
								// The background thread uses its own item store instance, disposed
								// as soon as the removal call returns.
								result = WindowManager.RemoveItemFromModule(newItemStore, instance.ItemGuid, instance.FolderName, false, instance);
							}
						}, arguments =>
						{
							if (!result)
								return;

							dataItem.OnAfterRemove();
							onAfterRemovedAction?.Invoke();

							// The form is disposed only after the removal and the callback, so the
							// callback can still use the form.
							instance.Dispose();
						}, true, false, true);
					});
				}
				catch (Exception e)
				{
					// GetBaseException reaches the innermost exception, so the related-items case
					// is recognised even when the background action wraps it. Every other
					// exception is rethrown unchanged.
					if (!(e.GetBaseException() is RemoveRelatedItemsForbiddenException removeRelatedItemsForbiddenException))
						throw;

					var forbiddenMessage = GetResourceString("ITEM_REMOVE_FORBIDDEN_DUE_TO_RELATED_ITEMS");
					var relatedItemsFolderName = ModuleManager.GetModuleResourceString(removeRelatedItemsForbiddenException.RelatedFolderName, "FOLDER_TAB_CAPTION");
					// The warning names the item's FileAs and the tab caption of the module whose
					// related items block the removal.
					MessageBoxHelper.Warn(string.Format(forbiddenMessage, dataItem["FileAs"], relatedItemsFolderName));
				}
			}
		}
		/// <summary>
		/// Prints under a wait cursor; the form is passed both as the form to print and as the
		/// parent window.
		/// </summary>
		public static void PrintForm([NotNull] this IDataItemDetailForm instance)
		{
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				OutlookFormPrintManager.PrintForm(instance, instance);
			});
		}
		/// <summary>
		/// First load: every control reads its values from DataItem.
		/// </summary>
		public static void LoadFormControls([NotNull] this IDataItemDetailForm instance)
		{
			LoadControls(instance, instance.Controls, false);
		}
		/// <summary>
		/// Refresh path: LoadControls skips heavy grid controls, and the relations control is
		/// refreshed afterwards.
		/// </summary>
		public static void ReloadFormControls([NotNull] this IDataItemDetailForm instance)
		{
			LoadControls(instance, instance.Controls, true);

			instance.RelationsControl?.UpdateData(null);
		}
		/// <summary>
		/// Runs the custom actions registered for the control's field by InitializeCustomActions.
		/// Nothing happens while invoking is suspended or when the field has no actions.
		/// </summary>
		public static void InvokeValueChanged([NotNull] this IDataItemDetailForm instance, [NotNull] IFieldControl control)
		{
			if (instance.IsValueChangedCustomActionsInvokingSuspended)
				return;

			// if there are no handlers for the control return
			if (!instance.ValueChangedCustomActions.ContainsKey(control.Field))
				return;

			// ToArray passes a copy, so changes to the stored list during the actions do not
			// affect this run.
			instance.DataItem.InvokeOnValueChangedActions(instance.ValueChangedCustomActions[control.Field].ToArray());
		}
		/// <summary>
		/// Runs the action with value-changed custom actions switched off, for example while values
		/// are filled in by code. The finally block turns them back on even when the action throws.
		/// </summary>
		public static void InvokeWithValueChangedActionsInvokingSuspended([NotNull] this IDataItemDetailForm instance, [NotNull] Action action)
		{
			try
			{
				instance.IsValueChangedCustomActionsInvokingSuspended = true;
				
				action.Invoke();
			}
			finally
			{
				instance.IsValueChangedCustomActionsInvokingSuspended = false;
			}
		}
		/// <summary>
		/// Locks every control bound to the given field; a field without controls is ignored.
		/// </summary>
		public static void LockControl([NotNull] this IDataItemDetailForm instance, [NotNull] string field)
		{
			var controls = instance.Controls.GetFieldControls(field);

			if (controls.IsEmpty())
				return;

			foreach (var control in controls)
				control.LockItem(true);
		}

		/// <summary>
		/// WinForms forms use the Form extension; any other form goes through the separate WPF
		/// helper.
		/// </summary>
		public static void DisplayWindowToForeground([NotNull] this IDataItemDetailForm form)
		{
			if (form is Form windowsForm)
			{
				windowsForm.DisplayWindowToForeground();
			}
			else
			{
				DisplayItemDetailWindowToForeground(form);
			}
		}

		// The WPF window is handled apart so that WinForms forms are shown where WPF is absent (Mono).
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DisplayItemDetailWindowToForeground(IDataItemDetailForm form)
		{
			if (form is ItemDetailWindow itemDetailWindow)
			{
				if (!itemDetailWindow.IsVisible)
					itemDetailWindow.Show();
				else
				{
					itemDetailWindow.SwitchTo();
					if (!itemDetailWindow.IsFocused)
						itemDetailWindow.Focus();
				}
			}
			else
				throw new NotSupportedException();
		}
		/// <summary>
		/// WPF returns a nullable bool: true maps to OK, false and null map to Cancel. Types that
		/// are neither Form nor Window throw NotSupportedException.
		/// </summary>
		public static DialogResult ShowDialog([NotNull] this IDataItemDetailForm instance)
		{
			if (instance is Form windowsForm)
			{
				return windowsForm.ShowDialog();
			}
			else if (instance is System.Windows.Window window)
			{
				return window.ShowDialog() == true ? DialogResult.OK : DialogResult.Cancel;
			}
			else
				throw new NotSupportedException();
		}
		
		/// <summary>
		/// Refreshes only when child validation passes and nothing is changed, so unsaved edits are
		/// never overwritten.
		/// </summary>
		public static void RefreshFormIfNotChanged([NotNull] this IDataItemDetailForm instance)
		{
			if (!instance.ValidateChildren())
				return;

			if (IsChanged(instance))
				return;

			instance.RefreshForm(false, false, true);
		}
		/// <summary>
		/// Returns whether a refresh may go ahead. Changed data (unless forceRefreshWithoutSave)
		/// leads to a save prompt; declining or a failed save blocks the refresh. After saving,
		/// isOnSaveRefresh logs which control still reports a change. The final result is
		/// DataItemCreated, so an item that does not exist in the store yet cannot be refreshed.
		/// </summary>
		public static bool CanRefreshForm([NotNull] this IDataItemDetailForm instance, bool forceRefreshWithoutSave = false, bool isOnSaveRefresh = false)
		{
			if (!instance.ValidateChildren())
				return false;

			if (!forceRefreshWithoutSave && IsChanged(instance, out Control changedControl))
			{
				if (isOnSaveRefresh)
				{
					var controlFieldControl = changedControl as IFieldControl;
					Logger.LogDebug(controlFieldControl != null
						? $"Control with field = '{controlFieldControl.Field}' is being in changed status after save. Previous value = '{instance.DataItem[controlFieldControl.Field]}', new value = '{controlFieldControl.EditValue}'."
						: (changedControl == null ? "Some of the controls" : $"Control '{changedControl.Name}'") + " is being in changed status after save.");
				}

				if (MessageBoxHelper.Ask(instance, GetResourceString("QUESTION_REFRESHSAVE"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
					return false;

				if (!instance.SaveItem(false, false, true))
					return false;
			}

			return instance.DataItemCreated;
		}
		/// <summary>
		/// async void, so the caller neither waits for nor sees errors from this method. After a
		/// 500 ms delay, the style is applied; WinForms forms marshal the call to their UI thread
		/// with BeginInvoke.
		/// </summary>
		public static async void ChangeApplicationVisualStyle([NotNull] this IDataItemDetailForm instance, ApplicationVisualStyle applicationVisualStyle)
		{
			await System.Threading.Tasks.Task.Delay(500);

			if (instance is Form windowsForm)
				windowsForm.BeginInvoke(new MethodInvoker(() => { instance.FormManager.SetApplicationVisualStyle(applicationVisualStyle); }));
			else
				instance.FormManager.SetApplicationVisualStyle(applicationVisualStyle);
		}

		/// <summary>
		/// Example: caption "Contact" and FileAs "Smith" give "Contact - Smith"; a null item or an
		/// empty FileAs gives just "Contact".
		/// </summary>
		public static string GetFormCaption([NotNull] this IDataItemDetailForm instance)
		{
			string captionResourceName = instance.GetFormResourceString("ITEM_OUTLOOK_CAPTION");
			return instance.DataItem?.FileAs?.Length > 0 ? captionResourceName + " - " + instance.DataItem.FileAs : captionResourceName;
		}
		/// <summary>
		/// Returns null when the module has no help short code.
		/// </summary>
		public static string GetHelpUrl([NotNull] this IDataItemDetailForm instance)
		{
			string shortCode = instance.FormManager.GetModuleInformation(instance.FolderName).HelpUrlShortCode;

			return string.IsNullOrEmpty(shortCode) ? null : Utility.GetKbUrl(shortCode);
		}
		/// <summary>
		/// Refused for a locked form, an item not yet created or a module that forbids deletion;
		/// otherwise the delete permission decides.
		/// </summary>
		public static bool CanDeleteItem([NotNull] this IDataItemDetailForm instance)
		{
			if (instance.IsFormLocked)
				return false;

			if (!instance.DataItemCreated)
				return false;

			if (instance.TableDefinition.ModuleOptions.DeletionForbidden == true)
				return false;

			return instance.PermissionsManager.RequestModulePermission(ModulePermission.mpDelete, instance.DataItem);
		}
		/// <summary>
		/// History needs online mode with a server and a user name set; a missing setting is logged
		/// as a warning.
		/// </summary>
		public static bool CanShowItemHistory([NotNull] this IDataItemDetailForm instance)
		{
			if (ApplicationSettings.WorkOffline)
				return false;

			if (string.IsNullOrEmpty(ApplicationSettings.Server))
			{
				Logger.LogWarning("Could not display history, Server is empty.");
				return false;
			}

			if (string.IsNullOrEmpty(ApplicationSettings.UserName))
			{
				Logger.LogWarning("Could not display history, UserName is empty.");
				return false;
			}

			return true;
		}
		/// <summary>
		/// A created item passes at once. Otherwise the user is asked to save, and the result is
		/// true only if they agree and the save succeeds.
		/// </summary>
		public static bool CheckItemCreated([NotNull] this IDataItemDetailForm detailForm)
		{
			var dataItemCreated = detailForm.DataItemCreated;

			if (dataItemCreated)
				return true;
			
			var choice = MessageBoxHelper.Ask(GetResourceString("ItemNeedsToBeSavedPrompt"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			return choice == DialogResult.Yes &&
				   detailForm.SaveItem(false, true, true);
		}

		/// <summary>
		/// Returns the generated file path, or null when the user refuses to save changes, the save
		/// fails or generation produces no file. Only a file under the documents folder triggers a
		/// data-update notification. An empty result is reported with an option to send the log.
		/// </summary>
		[CanBeNull]
		public static string CreateXmlWordDocumentFromTemplate([NotNull] this IDataItemDetailForm instance, string transformationName, bool allowToAutomaticallyImportGeneratedFileAsDocument = true)
		{
			bool isChanged = IsChanged(instance, false, null);

			if (isChanged && MessageBoxHelper.Ask(GetResourceString("AskToSaveChangesBeforeExportToWord"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
				return null;

			string fileName = null;

			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				// Item changes confirmed by user - save item
				if (isChanged && !instance.SaveItem(false, false, true))
					return;

				var transformationItem = new XsltTransformationsManager(instance.ItemStore, instance.FolderName).GetTransformation(transformationName);
				fileName = WmlXmlGeneratorFactory.GenerateFile(instance.ItemStore, transformationItem, instance.DataItem, allowToAutomaticallyImportGeneratedFileAsDocument);

				if (!string.IsNullOrEmpty(fileName) && fileName.StartsWith(ApplicationSettings.DocumentsFolderPath))
					DataStorage.NotifyAboutDataUpdate();

				if (string.IsNullOrEmpty(fileName))
				{
					MessageBoxHelperWithSendLog.ShowMessageWithSendLogOption(string.Format(GetResourceString("ItemTransformationErrorOccured"), transformationName), MessageBoxIcon.Exclamation, instance);
				}
			});

			return fileName;
		}
		/// <summary>
		/// Generates the Word file without importing it, converts it to PDF through a remote
		/// command and opens an email with the PDF attached. Example: "a.xml" becomes "a.pdf" in
		/// the same folder.
		/// </summary>
		public static void SendItemDataAsPdf(this IDataItemDetailForm instance, string transformationName)
		{
			string wordFilePath = instance.CreateXmlWordDocumentFromTemplate(transformationName, false);

			if (wordFilePath == null)
				return;

			var wordExportPath = Path.ChangeExtension(wordFilePath, ".pdf");

			Hashtable parameters = new Hashtable {{ "InputFilePath", wordFilePath }, { "OutputFilePath", wordExportPath }};
			RemoteObjectCaller.ExecuteCommand(RemoteCommands.SaveWordFileAsPdf, parameters);
			
			// When the global setting is on, the PDF (not the Word file) is imported as a document
			// of the item.
			bool saveToDocumentsInPdf = new GlobalSettingsManager(instance.ItemStore).AutomaticallySaveExportedWordDocuments;

			if (saveToDocumentsInPdf)
			{
				new DocumentImporter(instance.ItemStore, wordExportPath, instance.DataItem, null, true).Save();
				DataStorage.NotifyAboutDataUpdate();
			}

			string defaultEmailAddress = OutlookFormHelper.GetEmailAddress(instance.ItemStore, instance.ItemGuid, instance.FolderName);

			// Superior-item folders use the SUPERIORITEM email type; all other folders use
			// GENERAL.
			var emailType = EmailsHelper.IsSuperiorItemFolder(instance.FolderName) ? "SUPERIORITEM" : "GENERAL";

			OutlookItemHelper.CreateOutlookEmailWithAttachment(instance.ItemStore, wordExportPath, defaultEmailAddress, instance.ItemGuid, instance.FolderName, emailType);
		}

		/// <summary>
		/// A missing key manager is logged and the check skipped. An expired licence with a locked
		/// system locks the form, and expiration notices are shown in the window through the
		/// callback.
		/// </summary>
		public static void CheckLicenseExpiration([NotNull] this IDataItemDetailForm instance)
		{
			var keyManager = instance.ItemStore.UserLicenseHelper.Manager;

			if (keyManager == null)
			{
				Logger.LogError("Could not check license, could not get LicenseKeyManager.");
				return;
			}

			if (keyManager.IsLicenseKeyExpiredAndSystemLocked)
				instance.LockForm();

			new LicenseExpirationNotificationsHelper(keyManager, (type, message, action, link) =>
			{
				instance.ShowWindowNotification(null, message, type, false, false, action, link);
			}).CheckLicenseExpiration();
		}

		/// <summary>
		/// Each restriction that applies locks the form and shows an error notification with an
		/// upgrade link and a module-specific management link.
		/// </summary>
		public static bool CheckSpecialFieldsCountRestriction([NotNull] this IDataItemDetailForm instance)
		{
			foreach (var functionalityRestriction in LicenseRestrictionsHelper.CheckSpecialFieldsCountRestriction(instance.FolderName, instance.ItemStore))
			{
				instance.LockForm();

				var links = new[]
				{
					NotificationHyperlink.CreateUpgradePlanHyperlink(functionalityRestriction.Restriction),
					new NotificationHyperlink(GetResourceString($"Manage{functionalityRestriction.Functionality}"), () =>
					{
						// Custom field restrictions open the admin portal page for the folder's
						// fields, with the folder name lower-cased; any other functionality throws
						// when the link is clicked.
						switch (functionalityRestriction.Functionality)
						{
							case Functionality.CustomFieldNumber:
							case Functionality.CustomFieldDate:
							case Functionality.CustomFieldDropDown:
							case Functionality.CustomFieldText:
							case Functionality.CustomFieldYesNo:
								AdminAppHelper.StartAdministrationPortal($"customizations/fields/{instance.FolderName.ToLower()}");
								break;
							default:
								throw new NotSupportedException();
						}
					})
				};

				instance.ShowWindowNotification(GetResourceString("FormLocked"), functionalityRestriction.Message, NotificationType.Error, false, true, null, links);
			}

			return false;
		}

		#region Helpers

		/// <summary>
		/// Validates from the form itself for an OutlookForm, otherwise from the item detail
		/// container. The handler's result is combined with &amp;=, so it can turn success into
		/// failure but cannot rescue failed controls. On failure the first invalid control is
		/// focused.
		/// </summary>
		private static bool ValidateControls(IDataItemDetailForm dataItemDetailForm, EventHandler<ControlsValidationEventArgs> validateControls, bool displayOptionalMessages = true)
		{
			Control rootControl = dataItemDetailForm is OutlookForm outlookForm ? (Control)outlookForm : dataItemDetailForm.ItemDetailContainer;
			bool controlsValidationResult = ControlValidationHelper.ValidateControls(rootControl, dataItemDetailForm.ItemStore, out var failedControls, displayMessages: true, displayOptionalMessages: displayOptionalMessages);

			ControlsValidationEventArgs args = null;
			if (validateControls != null)
				validateControls.Invoke(dataItemDetailForm, args = new ControlsValidationEventArgs(failedControls));

			if (args != null)
				controlsValidationResult &= args.Result;

			if (controlsValidationResult)
				return true;

			dataItemDetailForm.FocusInvalidValueControl(failedControls);
			Logger.LogDebug($"{nameof(ValidateControls)} on '{dataItemDetailForm.DataItem.ItemGuid}' returned false");
			return false;
		}
		/// <summary>
		/// A handler that sets Cancel stops the save; the &amp;&amp; short-circuit means the item's
		/// own OnBeforeSave then does not run.
		/// </summary>
		private static bool OnBeforeSave(IDataItemDetailForm dataItemDetailForm, CancelEventHandler beforeSaved)
		{
			CancelEventArgs args = null;

			if (beforeSaved != null)
				beforeSaved.Invoke(dataItemDetailForm, args = new CancelEventArgs());

			if (args?.Cancel != true &&
				dataItemDetailForm.DataItem.OnBeforeSave())
				return true;

			Logger.LogDebug($"{nameof(dataItemDetailForm.DataItem.OnBeforeSave)} on '{dataItemDetailForm.DataItem.ItemGuid}' returned false");
			return false;
		}
		/// <summary>
		/// Stops at the first control that refuses; controls before it have already written their
		/// values into DataItem.
		/// </summary>
		private static bool SaveIntoItem(IDataItemDetailForm dataItemDetailForm)
		{
			foreach (var outlookControl in dataItemDetailForm.GetFormOutlookControls())
			{
				if (!outlookControl.SaveIntoItem(dataItemDetailForm.DataItem))
				{
					Logger.LogDebug($"{nameof(IOutlookControl.SaveIntoItem)} on '{dataItemDetailForm.DataItem.ItemGuid}' returned false");
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Runs only after the store save, each control persisting its extra data for the saved
		/// item; the first failure stops the loop.
		/// </summary>
		private static bool SaveControlsAdditionalData(IDataItemDetailForm dataItemDetailForm)
		{
			foreach (var outlookControl in dataItemDetailForm.GetFormOutlookControls())
			{
				if (!outlookControl.SaveAdditionalData(dataItemDetailForm.DataItem))
				{
					Logger.LogDebug($"{nameof(SaveControlsAdditionalData)} on '{dataItemDetailForm.DataItem.ItemGuid}' returned false");
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Collects every IOutlookControl under the form; for Tasks, the order is adjusted so some
		/// relation controls save last.
		/// </summary>
		private static IEnumerable<IOutlookControl> GetFormOutlookControls(this IDataItemDetailForm dataItemDetailForm)
		{
			var orderedOutlookControls = dataItemDetailForm.Controls.All(x => x is IOutlookControl, true, true).Cast<IOutlookControl>();
			if (dataItemDetailForm.FolderName == "Tasks")
			{
				return orderedOutlookControls.GetTaskOutlookControlsSorted();
			}

			return orderedOutlookControls;
		}
		/// <summary>
		/// Moves the Delegator and Solver relation controls to the end, Solver last. Example: [A,
		/// Solver, B, Delegator] gives [A, Solver, B, Delegator] after the Delegator move, then [A,
		/// B, Delegator, Solver].
		/// </summary>
		private static IEnumerable<IOutlookControl> GetTaskOutlookControlsSorted(this IEnumerable<IOutlookControl> outlookControls)
		{
			var cachedOutlookControls = outlookControls.ToList();

			var delegatorControl = cachedOutlookControls.FirstOrDefault(x => (x as IRelationControl)?.PermissionKey == "Delegator");
			var solverControl = cachedOutlookControls.FirstOrDefault(x => (x as IRelationControl)?.PermissionKey == "Solver");
			if (delegatorControl != null)
			{
				cachedOutlookControls.Remove(delegatorControl);
				cachedOutlookControls.Add(delegatorControl);
			}
			if (solverControl != null)
			{
				cachedOutlookControls.Remove(solverControl);
				cachedOutlookControls.Add(solverControl);
			}

			return cachedOutlookControls;
		}
		private static void CreateRelationWithCurrentUser([NotNull] this IDataItemDetailForm instance)
		{
			new RelationWithCurrentUserCreator(instance.ItemStore).Create(instance.DataItem);
		}
		/// <summary>
		/// Walks the control tree recursively. An item detail container loads or refreshes itself
		/// and its children are not visited. On refresh, additional-fields and grid tab controls
		/// are not reloaded, but their children are still visited. Descent stops at controls
		/// without children or those that set SkipChildControls.
		/// </summary>
		private static void LoadControls(IDataItemDetailForm dataItemDetailForm, Control.ControlCollection controls, bool isRefresh = false)
		{
			foreach (Control control in controls)
			{
				if (control is ItemDetailContainerBase itemDetailContainer)
				{
					Action refresh = isRefresh ? (Action)itemDetailContainer.RefreshData : itemDetailContainer.LoadData;
					refresh.Invoke();
					continue;
				}

				if (control is IOutlookControl outlookControl)
				{
					// Don't refresh controls with detail forms access - those will provide on demand reloads - notably grid tabs, which can be heavy load
					// Don't refresh grids in tab control too
					// We can make the rule more specific - only controls which child elements can be edited on detail form can be skip on reload,
					// but mostly all This should be accessible with detail form open/or user directed, should not impact common use cases for great amount
					if (!isRefresh || (!(control is jalsaRenAdditionalFieldsControl) &&
									!(control is jalsaRenGridTabControl) &&
									!(control is jalsaRenGridTabPageBase)))
						outlookControl.LoadControl(dataItemDetailForm.ItemStore, dataItemDetailForm.DataItem, dataItemDetailForm.IsNewItem, isRefresh);
				}

				// && binds tighter than ||, so this reads (skip flag set) or (no children).
				if (control is ISkipChildControls skipChildControls && skipChildControls.SkipChildControls || control.Controls.Count <= 0)
					continue;

				LoadControls(dataItemDetailForm, control.Controls, isRefresh);
			}
		}
		private static string GetResourceString(string translateKey)
		{
			return ResourceManager.GetResourceString(translateKey);
		}

		#endregion
	}
}
