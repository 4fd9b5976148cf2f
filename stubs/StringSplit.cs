// Stand-in for newer .NET's string.Split(string, StringSplitOptions), which .NET Framework 4.8 lacks.
namespace System
{
    internal static class StringSplit
    {
        public static string[] Split(this string text, string separator, StringSplitOptions options)
        {
            return text.Split(new[] { separator }, options);
        }
    }
}
