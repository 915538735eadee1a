/*
 * Writes a grid view's layout with two changes to the standard behaviour. Columns that the view
 * refuses through CanSerializeObject are left out of saved collections. The view's own property
 * set also gains AllGroupedRowsExpanded, AllGroupedRowsCollapsed and ExpandedRows entries, which
 * LayoutDeserializeHelper's context reads back on load.
 */
using System;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	internal class LayoutSerializeHelper : DevExpress.Utils.Serializing.Helpers.SerializeHelper
	{
		private readonly GridViewBase gridView;

		/// <summary>
		/// The root-object form hands rootObject to the base, and RegistrySerializer picks the
		/// form.
		/// </summary>
		public LayoutSerializeHelper(GridViewBase gridView, object rootObject) : base(rootObject)
		{
			this.gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
		}

		public LayoutSerializeHelper(GridViewBase gridView)
		{
			this.gridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
		}

		protected override DevExpress.Utils.Serializing.Helpers.SerializationContext CreateSerializationContext()
		{
			return new SerializationContext(this);
		}

		private class SerializationContext : DevExpress.Utils.Serializing.Helpers.SerializationContext
		{
			private readonly LayoutSerializeHelper serializeHelper;

			public SerializationContext(LayoutSerializeHelper layoutSerializeHelper)
			{
				serializeHelper = layoutSerializeHelper;
			}

			protected override bool ShouldSerializeCollectionItem(DevExpress.Utils.Serializing.Helpers.SerializeHelper helper, object owner, MethodInfo mi,
				XtraPropertyInfo itemProperty, object item, XtraItemEventArgs e)
			{
				// Only GridColumn items can be vetoed; any other collection item goes straight to
				// the base decision.
				if (item is GridColumn && !serializeHelper.gridView.CanSerializeObject((GridColumn)item))
					return false;
				return base.ShouldSerializeCollectionItem(helper, owner, mi, itemProperty, item, e);
			}
		}

		#region overrides SerializeObjectCore()
		protected override IXtraPropertyCollection SerializeObjectCore(object obj, XtraSerializationFlags parentFlags, OptionsLayoutBase options)
		{
			var result = base.SerializeObjectCore(obj, parentFlags, options) as XtraPropertyInfoCollection;
			// Entries are appended after the base has produced its properties, and only when the
			// object being written is the view itself; ExpandedRows holds whatever string
			// GetExpandedRows returns.
			if (obj.Equals(gridView))
			{
				result.Add(new XtraPropertyInfo("AllGroupedRowsExpanded", typeof(bool), gridView.AllGroupedRowsExpanded));
				result.Add(new XtraPropertyInfo("AllGroupedRowsCollapsed", typeof(bool), gridView.AllGroupedRowsCollapsed));
				if (!gridView.AllGroupedRowsExpanded || !gridView.AllGroupedRowsCollapsed)
				{
					result.Add(new XtraPropertyInfo("ExpandedRows", typeof(string), gridView.GetExpandedRows()));
				}
			}
			return result;
		}
		#endregion
	}
}
