/*
 * Drives the whole app through the text window: 2 clicks Select, the next line answers the file
 * picker, 3 clicks Process, and 6 onward flip the column cards' switches in page order. Each test
 * puts its input in a new temporary folder and checks the pages written and the _ldata.csv and
 * _ldata.html files Process leaves beside it.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace AboutDataESV.Tests;

public class ProcessTests
{
    internal const string People = "Name,Zip Code,Amount,dob,Joined\nAnn,12345-6789,$1500,3/4/1990,7/4/2023\nBob,98765,-20,1/1/2012,12/25/2020\n";

    // People with the default switches: Postal Code, Date Of Birth and the two Dates.
    const string Enhanced = "\"Name\",\"Zip Code\",\"Amount\",\"dob\",\"Joined\",\"ZipCode_NormalizeZip_1\",\"dob_Generation_3\",\"dob_USFedHoliday_3\",\"Joined_USFedHoliday_4\"\n"
        + "\"Ann\",\"12345-6789\",\"$1500\",\"3/4/1990\",\"7/4/2023\",\"12345\",\"Millennials/Generation Y\",\"\",\"Independence Day\"\n"
        + "\"Bob\",\"98765\",\"-20\",\"1/1/2012\",\"12/25/2020\",\"98765\",\"Zoomers/Generation Z\",\"New Year's Day\",\"Christmas Day\"\n";
    /// <summary>
    /// Select alone is enabled, as the page stands before a file is chosen or after a cancelled
    /// pick.
    /// </summary>
    const string Buttons = "[2] Select an Excel or CSV File\n[3] Process (disabled)\n[4] Open New CSV File (disabled)\n[5] Metadata (disabled)\n";

    [Fact]
    public void SelectingShowsACardPerEnhanceableColumnAndCancellingResetsThePage()
    {
        var csv = TextWindowRun.NewFile("people.csv", People);

        // The empty line only rewrites the page; the second 2 reopens the picker, which then gets
        // no path and cancels.
        var output = TextWindowRun.Type("2", csv, "", "2", "");

        Assert.Contains("Sampling Complete: ", output);
        // Cards are numbered after the four buttons; Zip Code shows as ZipCode, dob gets both a
        // Date Of Birth and a Date card, and only Number Ranges starts off.
        Assert.Contains("60%\n[2] Select an Excel or CSV File\n[3] Process\n[4] Open New CSV File (disabled)\n[5] Metadata (disabled)\nSampling... \n"
            + "ZipCode\nPostal Code\n[6] on\nAmount\nNumber Ranges\n[7] off\ndob\nDate Of Birth\n[8] on\nDate\n[9] on\nJoined\nDate\n[10] on\n", output);
        Assert.EndsWith("0%\n" + Buttons, TextWindowRun.LastPage(output));
    }

    [Fact]
    public void ProcessingWritesTheEnhancedCsvAndTheReport()
    {
        var csv = TextWindowRun.NewFile("people.csv", People);

        var page = TextWindowRun.LastPage(TextWindowRun.Type("2", csv, "3"));

        // Added names are column_Rule_zero-based index, e.g. Joined at 4 gives
        // Joined_USFedHoliday_4, and every field is quoted.
        Assert.Equal(Enhanced, File.ReadAllText(csv.Replace(".csv", "_ldata.csv")));
        var report = File.ReadAllText(csv.Replace(".csv", "_ldata.html"));
        // Report cells are max, min, then numeric, date and text counts; text-only Name leaves max
        // and min empty, though the page shows Ann.
        Assert.Contains("<tr><td>Name</td><td></td><td></td><td>0</td><td>0</td><td>2</td></tr>", report);
        Assert.Contains("<tr><td>Amount</td><td>1500</td><td>-20</td><td>2</td><td>0</td><td>0</td></tr>", report);
        Assert.Contains("<tr><td>Joined</td><td>07/04/2023</td><td>12/25/2020</td><td>0</td><td>2</td><td>0</td></tr>", report);
        // Rows: 3 for two people here, while the Excel runs expect 2.
        Assert.Contains("<p>Rows: 3 | Fields: 5 | Fields Added: 4</p>", report);
        Assert.Contains("[4] Open New CSV File\n[5] Metadata\n", page);
        Assert.Contains("Rows: 3\nFields: 5\nFields Added: 4\nName\nMax: Ann\nMin: Ann\nNumeric: 0\nDate: 0\nText: 2\n", page);
        Assert.EndsWith("Joined\nHigh: 07/04/2023\nLow: 12/25/2020\nNumeric: 0\nDate: 2\nText: 0\n"
            + "ZipCode_NormalizeZip_1\ndob_Generation_3\ndob_USFedHoliday_3\nJoined_USFedHoliday_4\n", page);
    }

    [Fact]
    public void TheSwitchesChooseTheAddedFields()
    {
        var csv = TextWindowRun.NewFile("people.csv", People);

        // 6 turns ZipCode's switch off, 7 turns Amount's Number Ranges on and 8 turns dob's Date
        // Of Birth off, leaving three added fields; $1500 lands in 1,001 to 10,000.
        var page = TextWindowRun.LastPage(TextWindowRun.Type("2", csv, "6", "7", "8", "3"));

        Assert.StartsWith("\"Name\",\"Zip Code\",\"Amount\",\"dob\",\"Joined\",\"Amount_NumberCategory_2\",\"dob_USFedHoliday_3\",\"Joined_USFedHoliday_4\"\n"
            + "\"Ann\",\"12345-6789\",\"$1500\",\"3/4/1990\",\"7/4/2023\",\"1,001 to 10,000\",\"\",\"Independence Day\"\n",
            File.ReadAllText(csv.Replace(".csv", "_ldata.csv")));
        Assert.Contains("Fields Added: 3\n", page);
    }

    [Fact]
    public void QuotesAreDoubledAndFieldsPastTheHeaderDoNotStopSampling()
    {
        var csv = TextWindowRun.NewFile("notes.csv", "Note,Cost \"usd\"\n\"said \"\"hi\"\"\",12,extra\n");

        TextWindowRun.Type("2", csv, "6", "3");

        // Only Cost gets a card, switched on by 6; quotes are doubled, the added name drops the
        // space but keeps the quotes, and the extra field stays before the range.
        Assert.Equal("\"Note\",\"Cost \"\"usd\"\"\",\"Cost\"\"usd\"\"_NumberCategory_1\"\n\"said \"\"hi\"\"\",\"12\",\"extra\",\"0 to 100\"\n",
            File.ReadAllText(csv.Replace(".csv", "_ldata.csv")));
    }

    [Theory]
    [InlineData("book.xlsx")]
    [InlineData("book.XLS")]
    public void ExcelFilesProcessLikeCsv(string name)
    {
        var path = TextWindowRun.NewFile(name);
        // All cells are text; the .XLS case checks that the extension is matched regardless of
        // case.
        IWorkbook book = name.EndsWith(".xlsx") ? new XSSFWorkbook() : new HSSFWorkbook();
        var sheet = book.CreateSheet("people");
        var lines = People.TrimEnd().Split('\n');
        for (var r = 0; r < lines.Length; r++)
        {
            var row = sheet.CreateRow(r);
            var cells = lines[r].Split(',');
            for (var c = 0; c < cells.Length; c++) row.CreateCell(c).SetCellValue(cells[c]);
        }
        using (var file = File.Create(path)) book.Write(file);

        var page = TextWindowRun.LastPage(TextWindowRun.Type("2", path, "3"));

        Assert.Equal(Enhanced, File.ReadAllText(Directory.GetFiles(Path.GetDirectoryName(path)!, "*_ldata.csv").Single()));
        Assert.Contains("Rows: 2\nFields: 5\nFields Added: 4\n", page);
    }
}
