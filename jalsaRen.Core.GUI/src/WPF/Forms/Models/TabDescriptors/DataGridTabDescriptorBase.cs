/*
 * Shared base for tabs that show a related-records grid with a record count in their header. The
 * count is cached as a nullable int, where null means unknown. While it is unknown, reading Header
 * starts a background count and shows an ellipsis until the result sets RecordsCount, which then
 * raises notifications for RecordsCount and Header and fires RecordsCountChanged. Derived classes
 * supply the base header text, the count query and data loading. UpdateData reloads the grid once
 * content exists and otherwise only refreshes the count.
 */
using System;
using System.Threading.Tasks;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    internal abstract class DataGridTabDescriptorBase : TabDescriptor, IRelationGridTabPage
    {
        /// <summary>
        /// Static, so a single lock object is shared across every derived tab type, and count
        /// queries that take it run one at a time.
        /// </summary>
        protected static readonly object _getRelatedRecordsCountLockObject = new();

        private int? recordsCount;

        public DataGridTabDescriptorBase(ItemDetailWindow parentForm, Functionality? restrictedByFunctionality = null) : base(parentForm, restrictedByFunctionality)
        {
        }

        public event EventHandler? RecordsCountChanged;

        public sealed override string Header
        {
            get
            {
                // Licence-restricted tabs show the bare header and start no count.
                if (IsFunctionalityRestrictedByLicence)
                {
                    return HeaderBase;
                }

                if (!recordsCount.HasValue)
                {
                    UpdateRecordsCountAsync();
                    return $"{HeaderBase} (...)";
                }

                return $"{HeaderBase} ({recordsCount})";
            }
        }

        public abstract IPrintableGrid? PrintableGrid { get; }

        public string? PrintLabel => HeaderBase;

        public int RecordsCount
        {
            // Reports -1 while no count has arrived yet or after InvalidateRecordsCount.
            get => recordsCount ?? -1;
            set
            {
                if (recordsCount == value)
                {
                    return;
                }

                recordsCount = value;
                RaisePropertyChanged(nameof(RecordsCount));
                RaisePropertyChanged(nameof(Header));

                RecordsCountChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public abstract RelationItem? Relation { get; }

        public abstract string UserSettingName { get; }

        protected abstract string HeaderBase { get; }

        public void UpdateData()
        {
            if (IsContentInitialized)
            {
                LoadData();
            }
            else
            {
                UpdateRecordsCountAsync();
            }
        }

        public abstract void HideCustomizationForm();

        internal abstract bool IsPageDataAffectedByFolder(string folderName);

        internal abstract void LoadData(bool synchronously = false);

        /// <summary>
        /// Resetting to null makes the next Header read start a fresh count and show the ellipsis
        /// meanwhile.
        /// </summary>
        protected void InvalidateRecordsCount()
        {
            recordsCount = null;
            RaisePropertyChanged(nameof(RecordsCount));
            RaisePropertyChanged(nameof(Header));
        }

        protected abstract int GetRecordsCount();

        protected void UpdateRecordsCountAsync()
        {
            if (IsFunctionalityRestrictedByLicence)
            {
                return;
            }

            // GetRecordsCount runs through a GuiBackgroundTask. The callback drops the result if
            // the window was disposed meanwhile. On a fault it only logs, which leaves the count
            // unknown, so a later Header read tries again.
            new GuiBackgroundTask<int>(parentForm.ItemStore).RunTaskInBackground(GetRecordsCount, (Task<int> result) =>
             {
                 if (parentForm.IsDisposed)
                 {
                     return;
                 }

                 switch (result.Status)
                 {
                     case TaskStatus.Faulted:
                         Logger.LogError("There has been an error while getting records count", result.Exception);
                         break;

                     default:
                         RecordsCount = result.Result;
                         break;
                 }
             });
        }
    }
}
