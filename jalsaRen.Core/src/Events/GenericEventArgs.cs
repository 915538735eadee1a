// ReSharper disable once CheckNamespace
namespace jalsaRen.Core.Events
{
    using System;

    public class GenericEventArgs<T> : EventArgs
    {
        /// <summary>
        /// True only when built with the parameterless constructor; then handlers may set Argument,
        /// otherwise the setter throws.
        /// </summary>
        private readonly bool isArgumentEditable;

        private T argument;

        /// <summary>
        /// An argument given here is fixed: setting Argument later throws
        /// InvalidOperationException.
        /// </summary>
        public GenericEventArgs(T argument)
        {
            this.argument = argument;
        }

        public GenericEventArgs()
        {
            this.isArgumentEditable = true;
        }

        public T Argument
        {
            get
            {
                return this.argument;
            }

            set
            {
                if (!this.isArgumentEditable)
                {
                    throw new InvalidOperationException("Argument is readonly");
                }

                this.argument = value;
            }
        }
    }

    public class GenericEventArgs<T, TOutput> : GenericEventArgs<T>
    {
        public GenericEventArgs(T argument) : base(argument)
        {
        }

        /// <summary>
        /// Stays settable even though the base Argument is read-only, since this type always passes
        /// its argument to the base constructor.
        /// </summary>
        public TOutput Output { get; set; }
    }
}
