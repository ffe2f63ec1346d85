/*
 * Feeds one CSV whose rows sit on the boundaries of every rule, turns Number Ranges on, processes
 * it and compares each written row with the expected generation, holiday, range and normalized
 * zip.
 */
namespace AboutDataESV.Tests;

// The rules of the added fields, read back from the written file: each row reaches a branch.
public class RulesTests
{
    /// <summary>
    /// Generations end on 12/31 except at the top: 1/1/2012 is still Zoomers and 1/1/2025 still
    /// Alpha, while 1/2/2025 and 12/31/1882 get none; the last rows check one date per holiday.
    /// </summary>
    static readonly (string dob, string generation, string holiday)[] Dates =
    {
        ("1/2/2025", "", ""), ("1/1/2025", "Generation Alpha", "New Year's Day"),
        ("1/2/2012", "Generation Alpha", ""), ("1/1/2012", "Zoomers/Generation Z", "New Year's Day"),
        ("1/1/1997", "Zoomers/Generation Z", "New Year's Day"), ("12/31/1996", "Millennials/Generation Y", ""),
        ("1/1/1981", "Millennials/Generation Y", "New Year's Day"), ("12/31/1980", "Generation X", ""),
        ("1/1/1965", "Generation X", "New Year's Day"), ("12/31/1964", "Baby Boomers", ""),
        ("1/1/1946", "Baby Boomers", "New Year's Day"), ("12/31/1945", "Silent Generation", ""),
        ("1/1/1928", "Silent Generation", "New Year's Day"), ("12/31/1927", "Greatest/G.I. Generation", ""),
        ("1/1/1901", "Greatest/G.I. Generation", "New Year's Day"), ("12/31/1900", "Lost Generation", ""),
        ("1/1/1883", "Lost Generation", "New Year's Day"), ("12/31/1882", "", ""),
        ("1/15/1990", "Millennials/Generation Y", "Martin Luther King Jr. Day"), ("2/22/1990", "Millennials/Generation Y", "Presidents' Day"),
        ("6/19/1990", "Millennials/Generation Y", "Juneteenth"), ("7/4/1990", "Millennials/Generation Y", "Independence Day"),
        ("11/11/1990", "Millennials/Generation Y", "Veterans Day"), ("10/31/1990", "Millennials/Generation Y", "Halloween"),
        ("11/7/2023", "Generation Alpha", "Election Day"), ("11/23/2023", "Generation Alpha", "Thanksgiving"),
        ("11/29/2024", "Generation Alpha", "Black Friday"), ("12/24/1990", "Millennials/Generation Y", "Christmas Eve"),
        ("12/25/1990", "Millennials/Generation Y", "Christmas Day"),
    };

    /// <summary>
    /// Each range includes its upper bound, so 100 is 0 to 100 and 100.01 the next; negatives give
    /// 0- and a leading $ is accepted.
    /// </summary>
    static readonly (string amount, string range)[] Amounts =
    {
        ("-0.01", "0-"), ("0", "0 to 100"), ("$100", "0 to 100"), ("100.01", "101 to 1000"), ("$1000", "101 to 1000"),
        ("1000.01", "1,001 to 10,000"), ("10000", "1,001 to 10,000"), ("10000.01", "10,001 to 100,000"), ("100000", "10,001 to 100,000"),
        ("100000.01", "100,001 to 1,000,000"), ("1000000", "100,001 to 1,000,000"), ("1000000.01", "1,000,001+"),
    };

    /// <summary>
    /// Nine digits keep the first five; four digits give an empty value.
    /// </summary>
    static readonly (string zip, string normalized)[] Zips = { ("12345-6789", "12345"), ("98765", "98765"), ("1234", "") };

    [Fact]
    public void GenerationsHolidaysNumberRangesAndZips()
    {
        // The 29 dates set the row count, and amounts and zips repeat by index, e.g. row 13 takes
        // Amounts[1] (0) and Zips[1] (98765).
        var rows = Enumerable.Range(0, Dates.Length).Select(i => (Dates[i], Amounts[i % Amounts.Length], Zips[i % Zips.Length])).ToList();
        var csv = TextWindowRun.NewFile("rules.csv", "dob,Amount,Zip\n" + string.Concat(rows.Select(r => $"{r.Item1.dob},{r.Item2.amount},{r.Item3.zip}\n")));

        // Cards follow column order with dob's two first, so 8 is Amount's Number Ranges switch,
        // which starts off.
        TextWindowRun.Type("2", csv, "8", "3");

        var written = File.ReadAllLines(csv.Replace(".csv", "_ldata.csv"));
        Assert.Equal("\"dob\",\"Amount\",\"Zip\",\"dob_Generation_0\",\"dob_USFedHoliday_0\",\"Amount_NumberCategory_1\",\"Zip_NormalizeZip_2\"", written[0]);
        // Source fields are written back unchanged, with the added values after them in header
        // order.
        Assert.Equal(rows.Select(r => $"\"{r.Item1.dob}\",\"{r.Item2.amount}\",\"{r.Item3.zip}\",\"{r.Item1.generation}\",\"{r.Item1.holiday}\",\"{r.Item2.range}\",\"{r.Item3.normalized}\""),
            written.Skip(1));
    }
}
