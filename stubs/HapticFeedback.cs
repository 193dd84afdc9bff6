// Stand-in for the haptics plug-in: the device's vibration is printed.
using System;

public static class HapticFeedback
{
    public enum HapticForce
    {
        Medium,
        Heavy,
    }

    public static void DoHaptic(HapticForce force) => Console.WriteLine("[Device] Haptic " + force);
}
