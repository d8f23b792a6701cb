// Stand-in for the maker's log libraries (PodosatLogManager, TelderexLogManager), which no registry
// serves. The library hands every exception it catches to ParseError; the stand-in writes it to
// standard error so that a person or a test can read what went wrong.
using System;

namespace PodosatLogManager
{
    public class LogManager
    {
        public static void ParseError(Exception ex, string source, bool showMessage = false)
        {
            Console.Error.WriteLine("[" + source + "] " + ex);
        }
    }
}

namespace TelderexLogManager
{
    public class LogManager : PodosatLogManager.LogManager
    {
    }
}

namespace PodosatLogManager
{
    public static class ExceptionExtensions
    {
        public static void ParseError(this Exception ex, string source)
        {
            LogManager.ParseError(ex, source);
        }
    }
}
