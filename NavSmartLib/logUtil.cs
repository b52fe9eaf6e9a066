using System;
using System.Diagnostics;

namespace NavSmartLib
{
    /// <summary>The desktop programs' log: a line per entry to the trace listeners, with the type that wrote it.</summary>
    public static class logUtil
    {
        public static void Debug(Type type, string message, Exception ex = null)
        {
            Trace.WriteLine(Line(type, message, ex), "DEBUG");
        }

        public static void Error(Type type, string message, Exception ex = null)
        {
            Trace.WriteLine(Line(type, message, ex), "ERROR");
        }

        private static string Line(Type type, string message, Exception ex)
        {
            return ex == null ? $"{type?.FullName}: {message}" : $"{type?.FullName}: {message}: {ex}";
        }
    }
}
