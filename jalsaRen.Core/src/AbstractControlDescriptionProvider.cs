/*
 * Wraps the provider already registered for TAbstract and substitutes TBase whenever TAbstract is
 * asked for, both as the reflection type and as the type to instantiate. This lets
 * TypeDescriptor-based tools create an object for an abstract type.
 */
using System;
using System.ComponentModel;

namespace jalsaRen.Core
{
    public class AbstractControlDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
    {
        /// <summary>
        /// Chaining to the existing provider leaves every query about other types unchanged.
        /// </summary>
        public AbstractControlDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(TAbstract)))
        {
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            if (objectType == typeof(TAbstract))
            {
                return typeof(TBase);
            }
            return base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            if (objectType == typeof(TAbstract))
            {
                objectType = typeof(TBase);
            }
            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }
}
