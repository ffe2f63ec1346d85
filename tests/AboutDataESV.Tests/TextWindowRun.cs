using System.Globalization;
using Microsoft.Maui;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AboutDataESV.Tests;

// Runs the app as a user does: the text window started from MauiProgram.CreateMauiApp(), fed the lines typed.
public static class TextWindowRun
{
    public static string Type(params string[] lines)
    {
        // The invariant culture keeps number and date text identical to the expected strings on
        // any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var output = new StringWriter();
        // Input ends after the last line, so ReadLine gives null and Run returns.
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        // Console streams are process-wide, so parallel test runs are turned off.
        Console.SetOut(output);
        TextWindow.Run(iData.MauiProgram.CreateMauiApp());
        return output.ToString();
    }

    // The main page as last written.
    public static string LastPage(string output) => output[output.LastIndexOf("\nAboutDataMISANO (beta)")..];

    // A new file in a folder of its own; returns its path.
    public static string NewFile(string name, string content = "")
    {
        // Each file gets its own folder, so a search for "*_ldata.csv" there finds only this run's
        // output.
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, name);
        File.WriteAllText(path, content);
        return path;
    }
}
