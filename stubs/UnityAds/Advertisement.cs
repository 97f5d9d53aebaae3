// Stand-in for Unity Ads (no ad service here): ready once initialized, and a show prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string appId, bool testMode) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static void Show() { Console.WriteLine("ad: Unity Ads video shown"); }
    }
}
