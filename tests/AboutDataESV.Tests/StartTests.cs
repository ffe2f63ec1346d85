/*
 * Runs with nothing typed, so the output is startup alone: the splash, then the main page.
 */
namespace AboutDataESV.Tests;

public class StartTests
{
    [Fact]
    public void SplashThenMainPageWithOnlySelectAndAboutEnabled()
    {
        var output = TextWindowRun.Type();

        // InRange from 0 needs the splash to be found and to come before the title.
        var splash = output.IndexOf("Version: 1.1 - zalvadex Digital, LLC");
        Assert.InRange(splash, 0, output.IndexOf("AboutDataMISANO (beta)"));
        Assert.EndsWith("AboutDataMISANO (beta)\n[1] *\n0%\n[2] Select an Excel or CSV File\n[3] Process (disabled)\n"
            + "[4] Open New CSV File (disabled)\n[5] Metadata (disabled)\n", output);
    }
}
