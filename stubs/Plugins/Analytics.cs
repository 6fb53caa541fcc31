// Stand-in for the analytics service: nothing is sent; events are kept and printed.
using System;
using System.Collections.Generic;

public static class Analytics
{
    public static readonly List<string> events = new List<string>();

    public static void LogEvent(string name, string parameterKey = null, string parameterValue = null)
    {
        string e = parameterKey == null ? name : name + " " + parameterKey + "=" + parameterValue;
        events.Add(e);
        Console.WriteLine("Analytics: " + e);
    }
}
