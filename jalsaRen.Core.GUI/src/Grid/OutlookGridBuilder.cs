/*
 * Builds the folder grid for a folder name, choosing its kind from the view entry in the query
 * parameters. A view of plan or availableplan yields a plan grid initialized through Initialize.
 * Any other value yields a standard grid from FolderGridsFactory initialized through
 * InitializeSingleTypeDataGrid. Each grid is returned already initialized with the item store
 * given to the constructor.
 */
using System;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Net;

namespace jalsaRen.Core.GUI.Grid
{
    public class OutlookGridBuilder
    {
        private readonly IUserLicenseLocalItemStore itemStore;

        public OutlookGridBuilder(IUserLicenseLocalItemStore itemStore)
        {
            // A null store is rejected here rather than when a grid is later initialized.
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.itemStore = itemStore;
        }

        public FolderGridBase CreateGrid(string folderName, string queryParameters)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            ParameterCollection additionalData = new ParameterCollection(queryParameters);
            // plan supports the Users and Projects folders and availableplan only Users; any other
            // folder in these views throws NotImplementedException.
            switch (additionalData["view"])
            {
                case "plan":
                    return this.CreateViewOutlookGrid(folderName);
                case "availableplan":
                    return this.CreateViewAvailablePlanOutlookGrid(folderName);
                default:
                    return this.CreateStandardOutlookGrid(folderName);
            }
        }

        private jalsaRenOutlookGrid CreateStandardOutlookGrid(string folderName)
        {
            jalsaRenOutlookGrid grid = FolderGridsFactory.CreateGrid(folderName);
            // Attached before InitializeSingleTypeDataGrid, so every FolderNameRequired raised
            // from then on is answered with this folder name.
            grid.FolderNameRequired += (sender, e) => e.FolderName = folderName;
            grid.InitializeSingleTypeDataGrid(itemStore, folderName);
            return grid;
        }

        private ViewPlanGridBase CreateViewOutlookGrid(string folderName)
        {
            ViewPlanGridBase grid;
            switch (folderName)
            {
                case "Users":
                    grid = new UsersViewPlanOutlookGrid();
                    break;
                case "Projects":
                    grid = new ProjectsViewPlanOutlookGrid();
                    break;
                default:
                    throw new NotImplementedException("Unknown type of Outlook Grid");
            }

            grid.Initialize(itemStore, folderName);
            return grid;
        }

        private ViewPlanGridBase CreateViewAvailablePlanOutlookGrid(string folderName)
        {
            switch (folderName)
            {
                case "Users":
                    UsersViewAvailablePlanOutlookGrid grid = new UsersViewAvailablePlanOutlookGrid();
                    grid.Initialize(itemStore, folderName);
                    return grid;
                default:
                    throw new NotImplementedException("Unknown type of Outlook Grid");
            }
        }
    }
}
