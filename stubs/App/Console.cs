// Stands in for Console.Beep(int, int), which throws off Windows: rings the terminal bell.
namespace iData;

internal static class Console
{
    /// <summary>
    /// Frequency and duration are ignored here, unlike Console.Beep.
    /// </summary>
    public static void Beep(int frequency, int duration) => System.Console.Write('\a');
}
