/*
 * Item-text option group that makes the base GetTextToControlDistance callable within this
 * assembly, where jalsaRenTextHelperDispatcher reads group distances.
 */
using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.Common.Layout
{
	public class TextToControlDistanceExposingOptionsItemTextGroup : OptionsItemTextGroup
	{
		public TextToControlDistanceExposingOptionsItemTextGroup(LayoutGroup parent)
            : base(parent)
		{
		}

		internal new int GetTextToControlDistance(BaseLayoutItem bli)
		{
			return base.GetTextToControlDistance(bli);
		}
	}
}
