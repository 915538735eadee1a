/*
 * Supplies a layout deserialization helper whose serialization context comes from the owning
 * serializer's layout control. Each constructor checks the owner, stores it and then ensures a
 * context exists, throwing if none can be made, so no instance leaves construction without a
 * context.
 */
using System;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraLayout.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraLayout.Helpers;
using jalsaRen.Core.GUI.Common.Layout;

namespace jalsaRen.Core.GUI.Layout
{
	class FormLayoutDeserializeHelper : DeserializeHelper
	{
		public FormLayoutDeserializeHelper(LayoutXmlXtraSerializer owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}
			
			// This must be set before the context is ensured, because the
			// CreateSerializationContext override reads this property.
			this.LayoutXmlXtraSerializer = owner;

			this.EnsureSerializationContextIsCreated();
		}

        public FormLayoutDeserializeHelper(LayoutXmlXtraSerializer owner, object rootObject)
			: base(rootObject, true, null)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			this.LayoutXmlXtraSerializer = owner;
			this.EnsureSerializationContextIsCreated();
		}

		internal LayoutXmlXtraSerializer LayoutXmlXtraSerializer { get; private set; }

		protected override SerializationContext CreateSerializationContext()
		{
            // The null-conditional gives null instead of throwing when the owner is not yet set,
            // and EnsureSerializationContextIsCreated turns a null result into an exception.
            SerializationContext res = this.LayoutXmlXtraSerializer?.LayoutControl.CreateSerializationContext(this);

            return res;
        }

		private void EnsureSerializationContextIsCreated()
		{
			if (this.Context == null)
			{
				SerializationContext context = this.CreateSerializationContext();

				if (context == null)
				{
					throw new InvalidOperationException("Serialization context could not be created");
				}

				if (context != null)
				{
					this.Context = context;
				}
			}
		}
	}
}
