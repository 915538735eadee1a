using System;
using System.ComponentModel;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// VirtualPropertyDescriptor was created to work in conjunction with VirtualListBase
    /// so that column values are read and written through the list.
    /// </summary>
	public class VirtualPropertyDescriptor : PropertyDescriptor
    {
        private readonly string propertyName;
        private readonly bool isReadOnly;
        private readonly VirtualListBase list;
        private readonly int index;
        private readonly Type propertyType;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="list">List</param>
        /// <param name="index">Index to property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="propertyType">Property type</param>
        /// <param name="isReadOnly">Indication whether property is read-only</param>
        public VirtualPropertyDescriptor(VirtualListBase list,
				int index, string propertyName, Type propertyType, bool isReadOnly) : base(propertyName, null)
        {
            // Stores the list and the column index; values are read and written through the list,
            // not through the component.
            this.propertyName = propertyName;
            this.propertyType = propertyType;
            this.isReadOnly = isReadOnly;
            this.list = list;
            this.index = index;
        }

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">Component</param>
        /// <returns>False</returns>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Retrieves the current value of the property on component, invoking the getXXX method.
        /// </summary>
        /// <param name="component">Component</param>
        /// <returns>Inserted value to request component</returns>
        public override object GetValue(object component)
        {
            // component is the row object taken from the list's indexer, which for VirtualListBase
            // is the row index.
            return this.list.GetRowValue(component, this.index);
        }

        /// <summary>
        /// Sets component value and invoke the setXXX method.
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="val">Value</param>
        public override void SetValue(object component, object val)
        {
            this.list.SetRowValue(component, this.index, val);
        }

        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly => this.isReadOnly;

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        public override string Name => this.propertyName;

        /// <summary>
        /// Type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType => typeof(VirtualListBase);

        /// <summary>
        /// Type of the property.
        /// </summary>
        public override Type PropertyType => this.propertyType;

        /// <summary>
        /// Resets a value to its default value.
        /// </summary>
        /// <param name="component">Component</param>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Returns whether the value of this property should be persisted.
        /// </summary>
        /// <param name="component">Component</param>
        /// <returns>True</returns>
        public override bool ShouldSerializeValue(object component)
        {
            // Always reports a value to persist, whatever the component.
            return true;
        }
    }
}
