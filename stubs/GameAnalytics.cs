// Stand-in for the GameAnalytics SDK: design events are printed.
using System;
using System.Globalization;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Console.WriteLine("[GameAnalytics] " + eventName);
        public static void NewDesignEvent(string eventName, float eventValue) => Console.WriteLine("[GameAnalytics] " + eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture));
    }
}
