/*
 * Builds an administration module from an assembly and places its pages in the shared UI. Load
 * finds every type implementing IAdministrationPage, creates it, gives it the shared interface,
 * and rejects an assembly with no pages. It then adds icons to the shared image list, creates tree
 * nodes and nav bar items for the visible pages, and calls Initialize on every page. Load must run
 * before Pages, Node or Select are used, because they read only what Load sets. The
 * IAdministrationNode members are empty or null defaults for subclasses to override.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using jalsaRen.Core.DataInterface;
using jalsaRen.Core;

namespace AdministrationPage
{
    public partial class AdministrationModule : IAdministrationModule, IAdministrationNode
    {
        private IAdministrationInterface _AdministrationInterface;
        private System.Windows.Forms.TreeNode _Node;
        private DevExpress.XtraNavBar.NavBarItem _BarItem;
        private DevExpress.XtraNavBar.NavBarGroup _BarGroup;


        /// <summary>
        /// Tree nodes, nav bar groups and images are appended to the shared adminInterface
        /// controls, so each module loaded adds to what earlier modules created.
        /// </summary>
        public void Load(System.Reflection.Assembly assembly, IAdministrationInterface adminInterface)
        {
            System.Collections.ArrayList pages = new System.Collections.ArrayList();
            foreach (Type type in assembly.GetTypes())
            {
                // Types are matched by the interface's full name. CreateInstance by name calls the
                // type's public parameterless constructor.
                if (type.GetInterface("AdministrationPage.IAdministrationPage") != null)
                {
                    AdministrationPage page = assembly.CreateInstance(type.FullName) as AdministrationPage;
                    page.AdministrationInterface = adminInterface;
                    pages.Add(page);
                }
            }

            // Zero pages throws before any tree node, group or image is added, so a rejected
            // assembly leaves the shared UI unchanged.
            if (pages.Count < 1)
                throw new System.InvalidOperationException(assembly.CodeBase + " has no pages");

            _Pages = (AdministrationPage[])pages.ToArray(typeof(AdministrationPage));

            AdministrationInterface = adminInterface;

            // Zero is the fallback when the module has no icon, so such nodes show the first image
            // already in the shared list.
            int imageIndex = 0;

            // add icon
            if (this.Icon != null)
            {
                AdministrationInterface.Images.Images.Add(Icon.ToBitmap());
                // The new bitmap is appended, so its index is Count - 1; for example, a list
                // holding 4 images grows to 5 and the icon gets index 4.
                imageIndex = AdministrationInterface.Images.Images.Count - 1;
            }

            // With two or more pages, a node titled with the module Name is created under the
            // first root node and the pages go beneath it. With exactly one page, that page's node
            // goes straight under the root node.
            if (Pages.Length > 1)
            {
                this.Node = adminInterface.ContentTree.Nodes[0].Nodes.Add(Name);
                this.Node.Tag = this;
                this.Node.ImageIndex = this.Node.SelectedImageIndex = imageIndex;
            }
            else
            {
                this.Node = adminInterface.ContentTree.Nodes[0];
            }

            foreach (AdministrationPage page in this.Pages)
            {
                if (page.Visible)
                {
                    // A page that returns no Name is titled with the module name, both here and on
                    // its nav bar item.
                    page.Node = new TreeNode(page.Name ?? this.Name);
                    page.Node.Tag = page;

                    // Each page starts with the module's image index and replaces it only when it
                    // has its own icon.
                    int imageIndex2 = imageIndex;

                    // add page icon
                    if (page.Icon != null)
                    {
                        AdministrationInterface.Images.Images.Add(page.Icon.ToBitmap());
                        imageIndex2 = AdministrationInterface.Images.Images.Count - 1;
                    }

                    page.Node.ImageIndex = page.Node.SelectedImageIndex = imageIndex2;

                    this.Node.Nodes.Add(page.Node);

                    #region group

                    // An existing group whose caption equals GroupName is reused, so pages from
                    // different modules with the same GroupName share one group. Otherwise a new
                    // expanded group is added. Pages without a GroupName get a tree node but no
                    // nav bar item.
                    DevExpress.XtraNavBar.NavBarGroup barGroup = null;
                    if (!String.IsNullOrEmpty(page.GroupName))
                    {
                        if (adminInterface.ContentNavBar.Groups != null &&
                            adminInterface.ContentNavBar.Groups.Count > 0)
                        {
                            foreach (DevExpress.XtraNavBar.NavBarGroup grp in adminInterface.ContentNavBar.Groups)
                            {
                                if (grp.Caption == page.GroupName)
                                {
                                    barGroup = grp;
                                    break;
                                }
                            }
                        }

                        if (barGroup == null) // add new group
                        {
                            barGroup = new DevExpress.XtraNavBar.NavBarGroup(page.GroupName);
                            barGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
                            barGroup.Expanded = true;
                            adminInterface.ContentNavBar.Groups.Add(barGroup);
                        }

                        page.BarGroup = barGroup;
                        page.BarItem = new DevExpress.XtraNavBar.NavBarItem(page.Name ?? this.Name);
                        page.BarItem.Tag = page;
                        page.BarItem.SmallImageIndex = imageIndex2;
                        page.BarItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                        page.BarGroup.ItemLinks.Add(page.BarItem);
                    }

                    #endregion
                }
                // Initialize is called for invisible pages too, so every page has its worker even
                // when it has no node.
                page.Initialize();
            }
        }

        public void StopLoading()
        {
        }

        public IAdministrationInterface AdministrationInterface
        {
            get { return _AdministrationInterface; }
            set { _AdministrationInterface = value; }
        }

        #region IAdministrationNode

        /// <summary>
        /// Null defaults: the Name and Icon values are used by Load for the module node text and
        /// image.
        /// </summary>
        public virtual String Name
        {
            get { return null; }
        }
        public virtual String GroupName
        {
            get { return null; }
        }
        public virtual Icon Icon
        {
            get { return null; }
        }

        public virtual void Edit()
        {
        }

        public virtual void Delete()
        {
        }

        public virtual void New()
        {
        }

        public virtual void Copy()
        {
        }

        public virtual void ShowDetail(jalsaRenWSManagementStore connection, OutlookItem ditem)
        {
        }

        public virtual void EditClientLicense()
        {
        }

        public virtual void EditServerLicense()
        {
        }

        public virtual void InstallToMyComputer()
        {
        }

        public virtual void InstallToAllComputers()
        {
        }

        public virtual void DisableVersion()
        {
        }

        public virtual void SaveWorkflow()
        {
        }

        public virtual void ModifyWorkflow()
        {
        }

        public virtual System.Windows.Forms.TreeNode Node
        {
            set { _Node = value; }
            get { return _Node; }
        }

        public virtual DevExpress.XtraNavBar.NavBarItem BarItem
        {
            set { _BarItem = value; }
            get { return _BarItem; }
        }
        public virtual DevExpress.XtraNavBar.NavBarGroup BarGroup
        {
            set { _BarGroup = value; }
            get { return _BarGroup; }
        }
        /// <summary>
        /// Selects the first page's tree node in the shared tree; the module does no loading
        /// itself.
        /// </summary>
        public virtual void Select()
        {
            if (Pages.Length > 0)
                AdministrationInterface.ContentTree.SelectedNode = Pages[0].Node;
        }
        public virtual void SelectNode(string nodeName)
        {
        }
        #endregion

    }
}
