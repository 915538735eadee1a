/*
 * Saves and loads a grid view's layout through the registry serializer, handing the work to layout
 * helpers bound to the same view. It also repairs fonts and group summaries in the raw stored data
 * before the base applies them.
 */
using System;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	public class RegistrySerializer : RegistryXtraSerializer
	{
		private readonly GridViewBase gridView;

		public RegistrySerializer(GridViewBase gridView)
		{
			this.gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
		}

		protected override DevExpress.Utils.Serializing.Helpers.SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
		{
			return !useRootObj ? new LayoutSerializeHelper(gridView) : new LayoutSerializeHelper(gridView, rootObj);
		}

		protected override DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
		{
			return !useRootObj ? new LayoutDeserializeHelper(gridView) : new LayoutDeserializeHelper(gridView, rootObj);
		}

		protected override void DeserializeObject(object obj, IXtraPropertyCollection store, OptionsLayoutBase options)
		{
			// Both fixes edit the stored tree in place before base.DeserializeObject runs, so the
			// values applied are already corrected; a null store skips them but still reaches the
			// base.
			var formatRules = store?["FormatRules"];
			if (formatRules != null)
			{
				LayoutDeserializeHelper.FixFormatRules(formatRules);
			}

			var groupSummary = store?["GroupSummary"];
			if (groupSummary != null)
			{
				LayoutDeserializeHelper.FixGroupSummary(groupSummary, gridView);
			}
			base.DeserializeObject(obj, store, options);
		}
	}
}
