/*
 * Guard helpers that throw ArgumentException with the caller's message when an object is null or a
 * condition is false.
 */
using System;

namespace Zalrevik
{
    public static class Assert
    {
        public static void NotNull(object o, String msg)
        {
            if (o == null) throw new ArgumentException(msg);
        }

        public static void IsTrue(Boolean test, String msg)
        {
            if (!test) throw new ArgumentException(msg);
        }
    }
}
