/*
 * Guard helpers that throw Assert.AssertException when a check fails, with the message built by
 * string.Format(message, args). Each check returns normally on success, so callers use them as
 * one-line preconditions, as TaskRunner does before queueing work.
 */
namespace Core2
{
    using System;
    using System.Runtime.Serialization;

    internal static class Assert
    {
        /// <summary>
        /// The message always goes through string.Format, even with no args, so a custom message
        /// containing literal braces must escape them as {{ and }} or the call throws
        /// FormatException instead of AssertException.
        /// </summary>
        public static void AssertTrue(bool condition, string message = "Value is not true", params object[] args)
        {
            if (!condition)
                throw new AssertException(string.Format(message, args));
        }

        public static void AssertFalse(bool condition, string message = "Value not false", params object[] args)
        {
            if (condition)
                throw new AssertException(string.Format(message, args));
        }

        public static void AssertNotNull(object value, string message = "Object cannot be null", params object[] args)
        {
            if (null == value)
                throw new AssertException(string.Format(message, args));
        }

        public static void AssertEqual<T>(T expected, T actual, string message = "Values are not equal", params object[] args)
        {
            bool failed = false;
            // Casting to object makes the null test compile for any T; a value-type T boxes to a
            // non-null object, so only reference or nullable types can reach the null branch. Two
            // nulls count as equal.
            if ((object)expected == null)
                failed = (object)actual != null;
            else if (!expected.Equals(actual))
                failed = true;

            if (failed)
                throw new AssertException(string.Format(message, args));
        }

        public static void AssertNotEqual<T>(T expected, T actual, string message = "Values cannot be equal", params object[] args)
        {
            bool failed = false;
            // Mirror of AssertEqual: two nulls fail, one null and one non-null pass, and otherwise
            // expected.Equals(actual) decides.
            if ((object)expected == null)
                failed = (object)actual == null;
            else if (expected.Equals(actual))
                failed = true;

            if (failed)
                throw new AssertException(string.Format(message, args));
        }

        public static void AssertIsType<T>(object value, string message = "Reference not of desired type", params object[] args)
        {
            if (!(value is T))
                throw new AssertException(string.Format(message, args));
        }

        public static void Fail(string message = "Forced failure", params object[] args)
        {
            throw new AssertException(string.Format(message, args));
        }

        /// <summary>
        /// Returning T lets a caller put the call where a value is required, such as the last
        /// statement of a method that must return; it always throws instead.
        /// </summary>
        public static T Unreachable<T>(string message = "Unreachable code", params object[] args)
        {
            throw new AssertException(string.Format(message, args));
        }

        public class AssertException: Exception
        {
            public AssertException()
            {
            }

            public AssertException(string message)
                :base(message)
            {
            }

            public AssertException(string message, Exception innerException)
                :base(message, innerException)
            {
            }

            protected AssertException(SerializationInfo info, StreamingContext context)
                :base(info, context)
            {
            }
        }
    }
}
