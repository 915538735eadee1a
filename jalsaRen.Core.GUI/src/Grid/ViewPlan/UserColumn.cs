/*
 * Fixed, left-pinned column that shows the user's name in plan grids. It has a localized caption,
 * and moving, hiding, grouping and customization are turned off.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System.Reflection;
    using jalsaRen.Core.Resources;
    using jalsaRen.Core.Xml.TableDefinition;

    public class UserColumn : TableColumn
    {
        /// <summary>
        /// Used both as the column key and by ProjectPlanColumnDefinition to recognize this column.
        /// </summary>
        public static readonly string DefaultColumnName = "UserFullName";

        public UserColumn()
        {
            this.ColumnName = DefaultColumnName;
            this.Caption = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(UserColumn)), "Team");
            this.Width = 200;
            this.AllowMove = false;
            this.Fixed = "Left";
            this.AllowShowHide = false;
            this.ShowInCustomizationForm = false;
            this.AllowGroup = false;
        }
    }
}
