/*
 * Reads optional Excel arguments: each overload returns the passed value when it can use it and a
 * default when Excel reports the argument as missing.
 */
using System;
using ExcelDna.Integration;

namespace ActuarialFunctions
{
    static class Optional
    {
        internal static string Check(object arg, string defaultValue)
        {
            // Values that are not strings are converted with ToString, so the number 3 becomes
            // "3"; a missing or null argument gives the default.
            if (arg is string)
            {
                return (string)arg;
            }
            if (arg is ExcelMissing || arg == null)
            {
                return defaultValue;
            }
            return arg.ToString();
        }

        internal static T Check<T>(object arg, T defaultValue)
        {
            // Only an exact type match is returned. Any other value, such as a boxed double when T
            // is int, gives the default just as a missing argument does.
            if (arg is T)
            {
                return (T)arg;
            }
            if (arg is ExcelMissing)
            {
                return defaultValue;
            }
            return defaultValue;
        }

        internal static T[] Check<T>(object[] arg)
        {
            // Missing is detected from the first element only. Each element is unboxed to T, so an
            // element of another type throws InvalidCastException.
            if (arg != null && !(arg[0] is ExcelMissing))
            {
                return (Array.ConvertAll(arg, o => (T)(o)));

            }
            else
            {
                if (arg == null || arg[0] is ExcelMissing)
                {
                    // A missing or null argument gives a one-element array holding default(T).
                    return new T[1];
                }
            }
            throw new ArgumentException();
        }

        internal static T[] Check<T>(object[] arg, T[] defaultValue)
        {
            if (arg != null && !(arg[0] is ExcelMissing))
            {
                return (Array.ConvertAll(arg, o => (T)(o)));

            }
            else
            {
                if (arg == null || arg[0] is ExcelMissing)
                {
                    return defaultValue;
                }
            }
            throw new ArgumentException();
        }

        internal static DateTime Check(object arg, DateTime defaultValue)
        {
            // Numbers are read as Excel serial dates through FromOADate and strings are parsed
            // with the current culture; any other type throws ArgumentException.
            if (arg is double)
            {
                return (DateTime.FromOADate((double)arg));
            }
            else if (arg is string)
            {
                return (DateTime.Parse((string)arg));
            }
            else if (arg is ExcelMissing || arg == null)
            {
                return defaultValue;
            }
            throw new ArgumentException();
        }
    }
}
