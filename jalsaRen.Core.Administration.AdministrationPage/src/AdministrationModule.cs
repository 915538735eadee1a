using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using jalsaRen.Core.Administration.AdministrationPage.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Resources;
using ResourceManager = jalsaRen.Resources.ResourceManager;
using System.Drawing;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Represents a class where module can (but didn't have to) extends
    /// </summary>
    public abstract class AdministrationModule : IAdministrationModule
    {

        /// <summary>
        /// Gets the type of the page.
        /// </summary>
        /// <value>The type of the page.</value>
        public abstract PageTypes PageType
        {
            get;
        }

        /// <summary>
        /// Load the module as sub tree of pages
        /// </summary>
        /// <param name="assembly">assembly, where module is placed</param>
        /// <param name="adminInterface">administration interface</param>
        /// <exception cref="System.InvalidOperationException">
        /// The assembly has no pages or a page has no group name resource string.
        /// </exception>
        public void Load(Assembly assembly, IAdministrationInterface adminInterface)
        {
            // Every type in the assembly implementing IAdministrationPage becomes a page, so each
            // must have a public parameterless constructor and derive from AdministrationPageBase.
            List<AdministrationPageBase> pages = new List<AdministrationPageBase>();
            // Load pages that are included in module
            foreach (Type t in assembly.GetTypes())
            {
                if (t.GetInterface(typeof(IAdministrationPage).FullName) != null)
                {
                    AdministrationPageBase page = assembly.CreateInstance(t.FullName) as AdministrationPageBase;
                    page.AdministrationModule = this;
                    page.AdministrationInterface = adminInterface;
                    pages.Add(page);                    
                }
            }

            // A module assembly without any page is a configuration error, not an empty module.
            if(pages.Count < 1)
            {
                throw new System.InvalidOperationException(assembly.CodeBase + " has no pages");
            }

            this.Pages = pages.ToArray();
            
            this.AdministrationInterface = adminInterface;

            // Several pages get their own module node under the root; a single page goes straight
            // under the root node.
            if (this.Pages.Length > 1)
            {
                this.Node = adminInterface.ContentTree.Nodes[0].Nodes.Add(this.Caption);
                this.Node.Tag = this;
            }
            else
            {
                this.Node = adminInterface.ContentTree.Nodes[0];
            }

            foreach (var page in this.Pages)
            {
                // A single page node shows the module caption; several pages show their page names.
                page.Node = new TreeNode(this.Pages.Length > 1 ? page.Name : this.Caption);
                page.Node.Tag = page;

                // The icon is added to the image list once per page, so a module with 3 pages adds
                // 3 copies.
                Bitmap icon = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(this.ModuleIconName, IconSizes.Size16);
                int iconIndex = adminInterface.Images.Images.Add(icon);
                page.Node.ImageIndex = page.Node.SelectedImageIndex = iconIndex;

                this.Node.Nodes.Add(page.Node);

                // Pages with the same group name share one navigation bar group, matched by
                // caption text.
                string pageGroupName = page.GetResourceString("PageGroupName");
                if(string.IsNullOrEmpty(pageGroupName))
                {
                    throw new System.InvalidOperationException("Page '" + page.Name + "' PageGroupName resource string is not set");
                }

                var group = adminInterface.ContentNavBar.Groups?.FirstOrDefault(x => x.Caption == pageGroupName);
                if (group == null)
                {
                    group = new NavBarGroup(pageGroupName);
                    group.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
                    group.Expanded = true;
                    // New groups stay hidden until at least one visible page is added to them.
                    group.Visible=false; //hidden by default until the list page in group doesn't shown text
                    adminInterface.ContentNavBar.Groups.Add(group);
                }

                string moduleName = this.Caption;
                bool isModuleEnabled = true;
                // Premium pages stay listed under the Basic business type but are disabled and
                // marked as premium only.
                if (page.IsPremiumModule && AdministrationInterface.ItemStore.LicenseKeyManager.BusinessType == jalsaRenWS.BusinessType.Basic)
                {
                    isModuleEnabled = false;
                    moduleName = this.Caption + " (" + jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(typeof(AdministrationModule).Assembly, "PremiumOnly") + ")";
                }

                page.BarGroup = group;
                page.BarItem = new NavBarItem(moduleName);
                page.BarItem.Tag = page;
                page.BarItem.SmallImageIndex = iconIndex;
                page.BarItem.Enabled = isModuleEnabled;
                page.BarItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;

                page.BarGroup.ItemLinks.Add(page.BarItem);
                // A group becomes visible once any of its pages is visible and never hides again
                // here.
                group.Visible |= page.BarItem.Visible = page.Visible;

                // The page's worker is created last, after its node and bar item exist.
                page.Initialize();
            }
        }

        /// <summary>
        /// Stop background working
        /// </summary>
        public void StopLoading()
        {
        }

        /// <summary>
        /// Gets the administration interface.
        /// </summary>
        /// <value>administration interface</value>
        public IAdministrationInterface AdministrationInterface { get; private set; }

        /// <summary>
        /// Gets the icon by current style.
        /// </summary>
        /// <returns>Icon for current style.</returns>
        public System.Drawing.Icon GetIconByCurrentStyle()
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIcon(this.ModuleIconName);
        }

        /// <summary>
        /// Gets the caption of module.
        /// </summary>
        /// <value>The caption of module.</value>
        public string Caption
        {
            get { return this.GetResourceString("AdministrationModuleName"); }
        }

        /// <summary>
        /// Gets the name of the module icon.
        /// </summary>
        /// <value>The name of the icon on resource.</value>
        public virtual string ModuleIconName
        {
            get { return  null; }
        }


        /// <summary>
        /// Gets the edit ability, can add, delete, ...i
        /// </summary>
        /// <value>The edit ability.</value>
        public virtual AdminPageEditAbilityEnum EditAbility
        {
            get
            {
                return AdminPageEditAbilityEnum.None;

            }
        }

        /// <summary>
        /// Gets the pages that are included in this module.
        /// </summary>
        /// <value>The pages.</value>
        public AdministrationPageBase[] Pages { get; private set; }

        /// <summary>
        /// Gets or sets the node as element in treeView of administration interface.
        /// </summary>
        /// <value>The node.</value>
        public virtual TreeNode Node { get; set; }

        /// <summary>
        /// Gets or sets the bar item as element in navBar of administration interface.
        /// </summary>
        /// <value>The bar.</value>
        public virtual NavBarItem BarItem { get; set; }

        /// <summary>
        /// Gets or sets the bar group as element in navBar of administration interface.
        /// </summary>
        /// <value>The bar group.</value>
        public virtual NavBarGroup BarGroup { get; set; }

        /// <summary>
        /// Called when [edit].
        /// </summary>
        public virtual void Edit()
        {
        }

        /// <summary>
        /// Called when [delete].
        /// </summary>
        public virtual void Delete()
        {
           
        }

        /// <summary>
        /// Called when [new].
        /// </summary>
        public virtual void New()
        {
            
        }

        /// <summary>
        /// Called when [copy].
        /// </summary>
        public virtual void Copy()
        {
            
        }
        

        /// <summary>
        /// Called when module is selected.
        /// </summary>
        public virtual void Select()
        {
            if (this.Pages.Length == 0)
            {
                return;
            }

            // Selecting the module selects its first page's tree node.
            this.AdministrationInterface.ContentTree.SelectedNode = this.Pages[0].Node;
        }
    } 
}
