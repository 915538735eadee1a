/*
 * Progress panel that, when created, sets its caption and description from the resource strings
 * keyed PleaseWait and Loading through the shared CachedResourceStringManager instance rather than
 * a per-assembly lookup.
 */
using DevExpress.XtraWaitForm;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangProgressPanel : ProgressPanel
	{
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			Caption = GetResourceString("PleaseWait");
			Description = GetResourceString("Loading");
		}

        private string GetResourceString(string resourceKey)
		{
			return CachedResourceStringManager.Instance.GetResourceString(resourceKey);
		}
	}
}
