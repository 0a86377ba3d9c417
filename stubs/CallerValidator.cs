// Stand-in for the code's hidden strings, compiled into the library: it decodes nothing. Every call
// throws NotSupportedException naming the number it was given, so a job that needs a hidden string
// stops here, by the owner's rule.
using System;

internal static class CallerValidator
{
    public static string an(int number)
    {
        throw new NotSupportedException("Hidden string " + number + " is not decoded by this stand-in.");
    }
}
