// Stands in for System.Diagnostics.PerformanceCounter, which reads Windows counters only: "Memory",
// "% Committed Bytes In Use" is Committed_AS / CommitLimit x 100 from /proc/meminfo.
namespace System.Diagnostics;

public class PerformanceCounter(string categoryName, string counterName)
{
    public float NextValue()
    {
        // Only this one counter exists here; any other throws.
        if (categoryName != "Memory" || counterName != "% Committed Bytes In Use")
            throw new InvalidOperationException("Counter " + categoryName + "/" + counterName + " does not exist.");
        var meminfo = File.ReadLines("/proc/meminfo").Select(l => l.Split(':')).ToDictionary(f => f[0], f => double.Parse(f[1].Trim().Split(' ')[0]));
        return (float)(meminfo["Committed_AS"] / meminfo["CommitLimit"] * 100);
    }
}
