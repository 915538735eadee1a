/*
 * Restores a saved grid layout while skipping selected properties. It does this by supplying its
 * own serialization context. That context rejects any property whose name is in the static ignore
 * set and defers to the base rules for all other properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Data;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	/// <summary>
	/// This DeserializeHelper ignores the FindPanelVisible property
	/// </summary>
	internal class UserSettingsLayoutDeserializeHelper : LayoutDeserializeHelper
	{
		public UserSettingsLayoutDeserializeHelper(GridViewBase gridView)
			: base(gridView)
		{
		}

		public UserSettingsLayoutDeserializeHelper(GridViewBase gridView, object rootObject)
			: base(gridView, rootObject)
		{
		}

		#region UserSettingsSerializationContext

		private class UserSettingsSerializationContext : LayoutDeserializeHelper.SerializationContext
		{
			public UserSettingsSerializationContext(LayoutDeserializeHelper deserializeHelper) : base(deserializeHelper)
			{
			}

			/// <summary>
			/// The check is by property name alone, so a matching name is skipped on every object
			/// in the layout.
			/// </summary>
			protected override bool CanDeserializeProperty(object obj, PropertyDescriptor prop)
			{
				if (_serializationIgnoredPropertiesNames.Contains(prop.Name))
				{
					return false;
				}

				return base.CanDeserializeProperty(obj, prop);
			}
		}

		#endregion

		/// <summary>
		/// Adding a name here makes the restore skip that property. The set is static and shared by
		/// all instances.
		/// </summary>
		private static readonly HashSet<string> _serializationIgnoredPropertiesNames = new HashSet<string>
		{
			"FindPanelVisible"
		};

		/// <summary>
		/// Returning the custom context is what makes the ignore set take effect during
		/// deserialization.
		/// </summary>
		protected override DevExpress.Utils.Serializing.Helpers.SerializationContext CreateSerializationContext()
		{
			return new UserSettingsSerializationContext(this);
		}
	}
}
