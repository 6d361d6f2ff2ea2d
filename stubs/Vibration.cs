// Stand-in for the device's vibrator: writes `vibrate N ms` to standard output.
public static class Vibration
{
    public static void Vibrate(long milliseconds) => System.Console.WriteLine($"vibrate {milliseconds} ms");
}
