/*
 * A single-relation text box that starts filled with the current user and reacts only to new
 * related items of its own relation type.
 */
namespace EFTask.Controls
{
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.EventArgs;

    /// <summary>
    /// Single relation text box that is initially filled with the current user.
    /// </summary>
    public class TaskUserSingleRelationTextBox : jalsaRenSingleRelationTextBox
    {
        protected override void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            if (args.RelationType != this.RelationType)
            {
                return;
            }

            base.OnNewRelatedItemCreated(args);
        }

        protected override void OnSetInitialState()
        {
            if (this.IsFilled)
            {
                // A filled value, such as a loaded relation, is kept.
                return;
            }

            this.SetCurrentRelationInfo(this.PermissionsManager.UserGuid);
        }
    }
}
