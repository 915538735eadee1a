using System;

namespace jalsaRen.Core.Exceptions
{
    /// <summary>
    /// Used for when exact Enum value is not known and has not yet been handled in switch() statement.
    /// </summary>
    public class UnexpectedEnumValueException : Exception
    {
        /// <summary>
        /// Stored separately because Message is overridden; the base message is never set.
        /// </summary>
        private readonly string message;

        /// <summary>
        /// Gets exception message.
        /// </summary>
        public override string Message { get { return message; } }

        /// <summary>
        /// Only enum values are accepted. Null and non-enum values throw before any message is
        /// built.
        /// </summary>
        public UnexpectedEnumValueException(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            if (!value.GetType().IsEnum)
                throw new ArgumentException(
                    string.Format("Supplied value '{0}' has wrong type. Expected '{1}', got '{2}'.", value, typeof(Enum).FullName, value.GetType().FullName), "value");

            // Example: a value of 7 of enum Colors gives "Unexpected value '7' for enum 'Colors'."
            message = string.Format("Unexpected value '{0}' for enum '{1}'.", value, value.GetType().Name);
        }
    }
}
