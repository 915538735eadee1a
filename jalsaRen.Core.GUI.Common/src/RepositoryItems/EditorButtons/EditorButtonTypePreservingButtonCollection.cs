/*
 * Button collection whose Assign rebuilds the buttons as new instances of each source button's
 * runtime type and copies settings with EditorButton.Assign, so subclasses such as ClearButton
 * survive copying. Each button type needs a public parameterless constructor for
 * Activator.CreateInstance.
 */
using System.Collections;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons
{
    public class EditorButtonTypePreservingButtonCollection : EditorButtonCollection
    {
        public override void Assign(EditorButtonCollection collection)
        {
            this.BeginUpdate();
            try
            {
                this.Clear();
                foreach (EditorButton editorButton in (CollectionBase)collection)
                {
                    var instance = (EditorButton)System.Activator.CreateInstance(editorButton.GetType());
                    instance.Assign(editorButton);
                    this.Add(instance);
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
    }
}
