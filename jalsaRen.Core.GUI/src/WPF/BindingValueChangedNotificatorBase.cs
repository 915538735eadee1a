/*
 * Keeps a bindable Value for one item detail header element, computed from one or more source
 * controls on the detail window. The constructor picks a strategy by element type: a single field,
 * the first filled of several fields, or a two-control date period. For each strategy it stores
 * the initial value and then subscribes every source control so that later edits recompute Value.
 * Each subscription is also chained into a delegate that Refresh replays. Subclasses decide how a
 * control's value is read and how a period is formatted.
 */
using System;
using System.ComponentModel;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;

namespace jalsaRen.Core.GUI.WPF
{
	internal abstract class BindingValueChangedNotificatorBase<T> : INotifyPropertyChanged
	{
		private readonly ItemDetailWindow dataItemDetailForm;
		protected readonly string defaultValue;
		protected T value;

		private UpdateValueCallback UpdateElementValueDelegate;
		public event PropertyChangedEventHandler PropertyChanged;

		protected abstract T GetFieldControlValue(ISimpleFieldControl fieldControl);
		protected abstract T GetDateTimePeriod(ISimpleFieldControl[] fieldControls);
		
		public BindingValueChangedNotificatorBase()
		{
		}

		/// <summary>
		/// The default value is stored before the switch because the subclass's
		/// GetFieldControlValue reads it during construction, when the Assign methods reach it.
		/// Element types other than the three handled throw NotImplementedException.
		/// </summary>
		public BindingValueChangedNotificatorBase(RowElement element, ItemDetailWindow dataItemDetailForm,
			string defaultValue = null)
		{
			this.dataItemDetailForm = dataItemDetailForm;
			this.defaultValue = defaultValue;
			
			switch (element.ElementType)
			{
				case ElementType.Field:
					AssignFieldControlValue(element);
					break;
				case ElementType.FirstNotNull:
					AssignFirstNotNullValue(element);
					break;
				case ElementType.DateTimePeriod:
					AssignDateTimePeriod(element);
					break;
				default:
					throw new NotImplementedException();
			}
		}

		public T Value
		{
			get { return value; }
			set
			{
				this.value = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
			}
		}

		internal void Refresh()
		{
			// Runs every update action registered by AssignHandlerToValueChangedEvent, one per
			// source control, so each one recomputes Value and raises PropertyChanged.
			UpdateElementValueDelegate();
		}

		protected virtual void AssignHandlerToValueChangedEvent(ISimpleFieldControl fieldControl, Action updateValueAction)
		{
			fieldControl.EditValueChanged += (sender, e) => updateValueAction();

			UpdateElementValueDelegate += () => updateValueAction();
		}
		
		protected virtual void AssignFieldControlValue(RowElement element)
		{
			// Single requires a Field element to name exactly one source and throws otherwise.
			var fieldControl = GetFieldControl(element.Source.Single());
			// This writes the backing field rather than Value, so no PropertyChanged fires during
			// construction; later updates go through Value and notify.
			value = GetFieldControlValue(fieldControl);
			AssignHandlerToValueChangedEvent(fieldControl, () => Value = GetFieldControlValue(fieldControl));
		}

		private void AssignFirstNotNullValue(RowElement element)
		{
			var sourceFieldControls = element.Source.Select(x => GetFieldControl(x)).ToArray();
			value = GetFirstNotNullValue(sourceFieldControls);
			foreach (var sourceFieldControl in sourceFieldControls)
			{
				// Each handler re-evaluates the whole list, so a change in any source can change
				// which control supplies the value.
				AssignHandlerToValueChangedEvent(sourceFieldControl, () => Value = GetFirstNotNullValue(sourceFieldControls));
			}
		}
		
		private void AssignDateTimePeriod(RowElement element)
		{
			// Source order matters: GetDateTimePeriod treats the first control as the start and
			// the last as the end.
			var sourceFieldControls = element.Source.Select(x => GetFieldControl(x)).ToArray();
			if (sourceFieldControls.Length != 2)
			{
				throw new InvalidOperationException($"Two controls are expected for {nameof(ElementType.DateTimePeriod)} element type");
			}

			value = GetDateTimePeriod(sourceFieldControls);
			
			foreach (var sourceFieldControl in sourceFieldControls)
			{
				AssignHandlerToValueChangedEvent(sourceFieldControl, () => Value = GetDateTimePeriod(sourceFieldControls));
			}
		}

		private T GetFirstNotNullValue(ISimpleFieldControl[] sourceFieldControls)
		{
			// Because && binds tighter than ||, a control qualifies when it is an IFieldControl
			// reporting IsFilled, or when its raw EditValue is not null, empty or default.
			var activeElem = sourceFieldControls.FirstOrDefault(x => (x is IFieldControl) && ((IFieldControl)x).IsFilled ||
				!x.EditValue.IsNullOrEmptyOrDefault());
			if (activeElem == null)
            {
                // No qualifying control yields default(T), which is null for string.
                return default(T);
            }

            return GetFieldControlValue(activeElem);
        }

		protected ISimpleFieldControl GetFieldControl(string fieldName)
		{
			// Three names are served by special providers instead of form controls: the workflow
			// view and two providers that look up their values in the item store.
			switch (fieldName)
			{
				case "StateEn":
					return dataItemDetailForm.WorkflowView;
				case "OwnerGUID":
					return new OwnerGuidValueProvider(dataItemDetailForm.DataItem, dataItemDetailForm.ItemStore);
				case "ProjectManager":
					return new ProjectManagerValueProvider(dataItemDetailForm.DataItem, dataItemDetailForm.ItemStore);
				default:
					ISimpleFieldControl GetFieldControl(string name)
					{
						// The first control bound to the name is used when several exist. A
						// missing control is treated as a configuration error and throws.
						var fieldControl = dataItemDetailForm.Controls.GetFieldControls(name).FirstOrDefault();
						if (fieldControl == null)
						{
							throw new InvalidOperationException(
								$"Item detail header parent form does not contain field control for '{name}' field");
						}

						return fieldControl;
					}
					return GetFieldControl(fieldName);
			}
		}

		private delegate void UpdateValueCallback();

		private class OwnerGuidValueProvider : ISimpleFieldControl
		{
			private readonly BusinessObject businessObject;
			private readonly ILocalItemStore itemStore;

			internal OwnerGuidValueProvider(BusinessObject businessObject, ILocalItemStore itemStore)
			{
				this.businessObject = businessObject;
				this.itemStore = itemStore;
				// Forwards the owner change as its own EditValueChanged, with this provider as
				// sender, so header subscriptions react to owner reassignment.
				businessObject.OwnerChanged += (sender, e) => EditValueChanged?.Invoke(this, e);
			}

			public event EventHandler EditValueChanged;

			public object EditValue
			{
				get
				{
					// Returns null when the item has no owner GUID or no Users row matches.
					// Otherwise it returns the first column of the first row found.
					var ownerGuid = businessObject.GetGuid(Field);
					if (!ownerGuid.HasValue)
					{
						return null;
					}
					
					var dbParameter = new DbQueryParameter("@ItemGUID", ownerGuid);
					var dataSet = itemStore.SearchItemsIntoDataSet("ItemID = @ItemGUID", "Users", new[] {dbParameter}, null, "FileAs");
					if (!dataSet.DataSetHasData())
					{
						return null;
					}

					return dataSet.GetFirstRow()[0];
				}
			}

			public string Field
			{
				get { return "OwnerGUID"; }
				set { throw new NotImplementedException(); }
			}
		}

		private class ProjectManagerValueProvider : ISimpleFieldControl
		{
			private readonly BusinessObject projectDataItem;
			private readonly ILocalItemStore itemStore;

			public ProjectManagerValueProvider(BusinessObject projectDataItem, ILocalItemStore itemStore)
			{
				this.projectDataItem = projectDataItem;
				this.itemStore = itemStore;
			}

			/// <summary>
			/// Nothing in this class raises EditValueChanged, so a header bound to it is recomputed
			/// only through Refresh.
			/// </summary>
			public event EventHandler EditValueChanged;

			public object EditValue
			{
				get
				{
					// Queries the Projects store by the item's own GUID and returns the first
					// column of the first row, or null when no row matches.
					var dbParameter = new DbQueryParameter("@ProjectGUID", projectDataItem.ItemGuid);
					var dataSet = itemStore.SearchItemsIntoDataSet("ItemID = @ProjectGUID", "Projects", new[] { dbParameter }, null, "_Users_SUPERVISOR");
					if (!dataSet.DataSetHasData())
					{
						return null;
					}

					return dataSet.GetFirstRow()[0];
				}
			}

			public string Field
			{
				get { return "ProjectManager"; }
				set { throw new NotImplementedException(); }
			}
		}
	}
}
