using System;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Argument checks that throw the matching ArgumentException when a parameter is not usable.
    /// </summary>
    public static class CheckParameter
    {
        /// <summary>
        /// Throws ArgumentNullException, carrying the message when one is given.
        /// </summary>
        public static void ForNull(object value, string message = null)
        {
            if (value == null)
            {
                throw message == null ? new ArgumentNullException() : new ArgumentNullException(null, message);
            }
        }

        public static void ForNullOrEmpty(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null or empty.");
            }
        }

        /// <summary>
        /// Called with the result of an 'as' cast, which is null when the object was of another type.
        /// </summary>
        public static void ForAsFailure(object value)
        {
            if (value == null)
            {
                throw new ArgumentException("Argument is not of the expected type.");
            }
        }

        /// <summary>
        /// Accepts the inclusive span from min to max.
        /// </summary>
        public static void ForOutOfRange(int value, int min, int max)
        {
            if (value < min || value > max)
            {
                throw new ArgumentOutOfRangeException(null, value, string.Format("Value must be from {0} to {1}.", min, max));
            }
        }
    }
}
