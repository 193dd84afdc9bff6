// Stand-in for the Unity engine's Application, Debug (printed to the console), Handheld.Vibrate (the device: prints)
// and Gizmos (editor drawing: nothing to draw here).
using System;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Both values are fixed strings here, whereas Unity returns the identifier and version set
        /// in the project's player settings.
        /// </summary>
        public static string identifier => "com.example.game";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + Text(message));
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + Text(message));
        public static void LogError(object message) => Console.WriteLine("[Error] " + Text(message));
        public static void LogException(Exception exception) => Console.WriteLine("[Exception] " + exception);

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[Device] Vibrate");
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
