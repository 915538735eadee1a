using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
    /// <summary>
    /// The relation tabs that the Outlook task window shows: the relation items of the Tasks module.
    /// </summary>
    internal static class TasksRelationItemsProvider
    {
        public static RelationItems RelationItems => FormManager.Instance.GetRelationItemsDefinition("Tasks");
    }
}
