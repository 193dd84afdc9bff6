public static class Timer
{
    /// <summary>
    /// Formats seconds as "m:ss", for example 75 gives "1:15".
    /// </summary>
    public static string SecondsToMinutes(int _Seconds)
    {
        return string.Format("{0}:{1:00}", _Seconds / 60, _Seconds % 60);
    }
}
