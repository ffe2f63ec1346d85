/*
 * Lets the user pick a CSV or Excel file, propose extra derived columns from its header and first
 * data row, and then rewrite every row into a new quoted CSV with the chosen derived cells
 * appended. It also gathers per-column statistics and writes them to an HTML report. selproc must
 * run first: it sets workfile, ext and rwc, rebuilds apphdrs and fills flxmeta with one MetaSample
 * per proposed column. prow_Clicked then reads those controls' switches, streams each row through
 * ProcRow and builds the report from metacol and apphdrs. It also sets newfile and rptfile, which
 * ofile_Clicked and rpt_Clicked open. All of this state is held in static fields shared by the
 * page.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.VisualBasic.FileIO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Switch = Microsoft.Maui.Controls.Switch;

namespace iData
{
    public partial class Dataproc : ContentPage
    {
        /// <summary>
        /// Per-column statistics, one Coln per header cell, appended when ProcRow sees the header
        /// row and updated for each data row; the report and the "Fields" count read it after
        /// processing.
        /// </summary>
        private static List<Coln> metacol = new List<Coln>();
        /// <summary>
        /// Derived columns proposed by DoSample; prow_Clicked clears incl on entries whose switch
        /// is off, and ProcRow appends one cell per included entry, in list order.
        /// </summary>
        private static List<AppHdrsDef> apphdrs = new List<AppHdrsDef>();
        /// <summary>
        /// Lower-cased extension including the dot, set in selproc; both selproc and prow_Clicked
        /// switch on it to choose the CSV or workbook reader.
        /// </summary>
        private static string ext;
        private static FileResult? workfile;
        /// <summary>
        /// Output paths built in prow_Clicked and opened by ofile_Clicked and rpt_Clicked.
        /// </summary>
        private static string newfile = "";
        private static string rptfile = "";
        /// <summary>
        /// Row count used as the progress denominator and shown as "Rows:". For CSV it counts the
        /// header too: a header plus 10 data rows gives 2 from the two ReadFields calls plus 9 more
        /// lines, so 11. For a workbook it is the zero-based LastRowNum, so the same sheet gives
        /// 10.
        /// </summary>
        private int rwc;

        /// <summary>
        /// Statistics for one source column. hi and low hold the numeric or date extremes as text.
        /// strmax and strmin hold the longest and shortest text values. The three counters tally
        /// cells read as number, date or text.
        /// </summary>
        public class Coln
        {
            public string? name { get; set; }
            public string? hi { get; set; }
            public string? low { get; set; }
            public long? num_cnt { get; set; }
            public long? dat_cnt { get; set; }
            public long? txt_cnt { get; set; }
            public string? strmax { get; set; }
            public string? strmin { get; set; }
        }

        /// <summary>
        /// One derived output column. hdr is the output header, colidx is the source column, and
        /// func is one of "zip", "numcat", "dob" or "holiday", which ProcRow uses to choose the
        /// function.
        /// </summary>
        public class AppHdrsDef
        {
            public string? hdr { get; set; }
            public string? func { get; set; }
            public int colidx { get; set; }
            public bool incl = true;
        }

        public Dataproc()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the UI and disables the buttons while the user picks a file. It then counts rows,
        /// samples the header and first data row, and proposes derived columns before enabling
        /// Process.
        /// </summary>
        private async void selproc(object sender, EventArgs e)
        {
            prog.Progress = .3;
            flxmeta.Clear();
            rw.Text = fc.Text = fa.Text = "";
            ofile.IsEnabled = false;
            rpt.IsEnabled = false;
            prow.IsEnabled = false;
            selfil.IsEnabled = false;

            PickOptions options = new PickOptions
            {
                FileTypes = new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    { DevicePlatform.WinUI, new[] { "*.csv", "*.xls", "*.xlsx" } },
                }),
                PickerTitle = "Please select a Data File"
            };

            workfile = await FilePicker.PickAsync(options);

            // On a cancelled pick only file selection is re-enabled; Process stays disabled.
            if (workfile == null)
            {
                lRes.Text = "";
                prog.Progress = 0;
                selfil.IsEnabled = true;
                return;
            }

            metacol = new List<Coln>();

            // Takes everything from the last dot and lower-cases it, so "Data.CSV" gives ".csv".
            ext = workfile.FileName.Substring(workfile.FileName.LastIndexOf(".")).ToLower();
            lRes.Text = "Sampling... ";
            switch (ext)
            {
                case ".csv":
                    var p = new TextFieldParser(workfile.FullPath);
                    p.SetDelimiters(",");
                    // These two reads consume the header and first data row, which is why the
                    // counting loop below starts at 2.
                    string[]? prehds = p.ReadFields();
                    string[]? precols = p.ReadFields();
                    // Counting is done on a background task and awaited, so the UI stays
                    // responsive on large files; DoSample only runs once the count is finished.
                    await Task.Run(async () =>
                    {
                        rwc = 2;
                        while (!p.EndOfData)
                        {
                            p.ReadLine();
                            rwc++;
                        }
                    });
                    DoSample(prehds!, precols!);
                    p.Close();
                    break;
                case ".xls":
                case ".xlsx":
                    // WorkbookFactory.Create detects the format from the stream content, so both
                    // .xls and .xlsx take this path; the XSSFWorkbook created here is replaced.
                    FileStream stream = new FileStream(workfile.FullPath, FileMode.Open);
                    IWorkbook wb = new XSSFWorkbook();
                    await Task.Run(async () =>
                    {
                        stream.Position = 0;
                        wb = WorkbookFactory.Create(stream);
                    });
                    ISheet presheet = wb.GetSheetAt(0);
                    // LastRowNum is the zero-based index of the last row.
                    rwc = presheet.LastRowNum;
                    IRow prefirstrow = presheet.GetRow(0);
                    string?[]? prefirstcols = RowToString(prefirstrow);
                    IRow presecondrow = presheet.GetRow(1);
                    string?[]? presecondcols = RowToString(presecondrow);
                    DoSample(prefirstcols!, presecondcols!);
                    break;
            }

            // AniProc is async void, so the fade animation runs on while the rest of this method
            // continues.
            AniProc(prow);
            prog.Progress = 0.6;
            prow.IsEnabled = true;
            selfil.IsEnabled = true;
            // Beeps at 100 Hz for 500 ms.
            Console.Beep(100, 500);
            noti("Sampling Complete", "Sampling the dataset has completed. Next, Process.");
        }

        /// <summary>
        /// Opens the generated CSV with whatever program the shell associates with it.
        /// </summary>
        private void ofile_Clicked(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = newfile,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Proposes derived columns from each header and the matching first-row value. A header
        /// containing "zip" in any case gets zip normalization. Otherwise a value that parses as a
        /// number gets a number category, and one that parses as a date gets a holiday column, plus
        /// a generation column when the header is "dob". Values that are neither get nothing. Each
        /// proposal adds a MetaSample to flxmeta carrying its colidx, so prow_Clicked can match
        /// switches back to apphdrs. Example: headers "Zip Code" and "Amount" with values "12345"
        /// and "$20" give "ZipCode_NormalizeZip_0" and "Amount_NumberCategory_1".
        /// </summary>
        private void DoSample(string[]? prehds, string[]? precols)
        {
            apphdrs = new List<AppHdrsDef>();
            int fidx = 0;

            // Take stops at the shorter of the two arrays, so fidx stays a valid index into
            // prehds.
            foreach (string? curr in precols.Take(prehds!.Length))
            {
                // Spaces are removed only for the generated header and sample label; the name
                // tests below use the original header text.
                string? coln = prehds[fidx].Replace(" ", "").Trim();
                if (prehds![fidx].ToLower().Contains("zip"))
                {
                    MetaSample.msdef mp = new MetaSample.msdef();
                    AppHdrsDef ah = new AppHdrsDef();

                    ah.hdr = coln + "_NormalizeZip_" + fidx.ToString();
                    ah.colidx = fidx;
                    ah.func = "zip";
                    apphdrs.Add(ah);
                    mp.zip = true;
                    mp.nmc = coln;
                    mp.colidx = fidx;
                    MetaSample m = new MetaSample(mp);
                    flxmeta.Add(m);

                }
                else
                {
                    // A "$" is removed first so currency values count as numbers. Because this
                    // test comes before the date test, a bare four-digit year is treated as
                    // numeric.
                    if (decimal.TryParse(curr.Replace("$", ""), out decimal num))
                    {
                        AppHdrsDef ah = new AppHdrsDef();
                        ah.hdr = coln + "_NumberCategory_" + fidx.ToString();
                        ah.colidx = fidx;
                        ah.func = "numcat";
                        apphdrs.Add(ah);

                        MetaSample m = new MetaSample(new MetaSample.msdef() { nmc = coln, num = true, colidx = fidx });
                        flxmeta.Add(m);
                    }
                    else
                    {
                        if (DateTime.TryParse(curr, out DateTime dt))
                        {
                            bool isdob = false;
                            
                            // An exact match after trimming and lower-casing, unlike the zip test,
                            // which matches a substring.
                            if (prehds![fidx].ToLower().Trim()=="dob")
                            {
                                AppHdrsDef ah = new AppHdrsDef();
                                ah.hdr = coln + "_Generation_" + fidx.ToString();
                                ah.colidx = fidx;
                                ah.func = "dob";
                                apphdrs.Add(ah);
                                isdob = true;
                            }
                            
                            AppHdrsDef ah1 = new AppHdrsDef();
                            ah1.hdr = coln + "_USFedHoliday_" + fidx.ToString();
                            ah1.colidx = fidx;
                            ah1.func = "holiday";
                            apphdrs.Add(ah1);

                            MetaSample m = new MetaSample(new MetaSample.msdef() { nmc = coln, colidx = fidx, dob = isdob, dt = true });
                            flxmeta.Add(m);
                        }
                    }
                }

                fidx++;
            }

        }

        /// <summary>
        /// Serves both statistics and output. On the header call it creates one Coln per header
        /// cell. On data calls it classifies each cell, by header index, as number, date or text
        /// and updates that column's extremes and counts. It then builds the output line from cols,
        /// followed by the included derived cells. Returns null when there is no header array.
        /// </summary>
        private string? ProcRow(bool firstline, string?[]? firstcols, string?[]? cols)
        {
            if (firstcols == null) return null;
            
            int i = 0;
            foreach (string? curr in firstcols!)
            {
                
                if (firstline)
                {
                    
                    // metacol grows only here, so it ends up with exactly one entry per header
                    // cell of the single header call.
                    metacol.Add(new Coln());
                    metacol[i].name = curr;
                    metacol[i].txt_cnt = metacol[i].dat_cnt = metacol[i].num_cnt = 0;

                }
                else
                {
                    // A row shorter than the header simply adds no statistics for its missing
                    // columns; i still advances.
                    if (cols!.Count()-1<i) { i++; continue; }
                    try
                    {
                        // Extremes are stored as text and converted back on every comparison.
                        // "$1,200" is read as 1200, so it becomes hi if it beats the current hi.
                        if (decimal.TryParse(cols![i]!.Replace("$", ""), out decimal dcurr) || long.TryParse(cols![i]!.Replace("$", ""), out long lcurr))
                        {
                            if (metacol[i].hi == null || dcurr > Convert.ToDecimal(metacol[i].hi))
                            {
                                metacol[i].hi = dcurr.ToString();
                            }
                            if (metacol[i].low == null || dcurr < Convert.ToDecimal(metacol[i].low))
                            {
                                metacol[i].low = dcurr.ToString();
                            }
                            metacol[i].num_cnt = metacol[i].num_cnt + 1;
                        }
                        else
                        {
                            if (DateTime.TryParse(cols[i], out DateTime dt))
                            {
                                try
                                {
                                    // When the stored hi or low text cannot be read back as a
                                    // date, the exception is swallowed and the extremes stay
                                    // unchanged, but dat_cnt below still rises.
                                    if (dt > Convert.ToDateTime(metacol[i].hi))
                                    {
                                        metacol[i].hi = dt.ToShortDateString();
                                    }
                                    if (metacol[i].low == null || dt < Convert.ToDateTime(metacol[i].low))
                                    {
                                        metacol[i].low = dt.ToShortDateString();
                                    }
                                }
                                catch
                                {

                                }
                                metacol[i].dat_cnt = metacol[i].dat_cnt + 1;
                            }
                            else
                            {
                                // Text extremes are compared by length, and on equal lengths the
                                // first value seen is kept.
                                if (metacol[i].strmax == null) metacol[i].strmax = cols[i];
                                if (cols[i].Length > metacol[i].strmax.Length) metacol[i].strmax = cols[i];
                                if (metacol[i].strmin == null || cols[i].Length < metacol[i].strmin.Length) metacol[i].strmin = cols[i];
                                metacol[i].txt_cnt = metacol[i].txt_cnt + 1;
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                i++;
            }

            // Every value in cols is written, not just those with a header. Each is trimmed,
            // wrapped in quotes and has inner quotes doubled, so He said "hi" becomes "He said
            // ""hi""". The trailing comma is removed afterwards.
            string newrow = "";
            foreach (string curr in cols!)
            {
                newrow = newrow + "\"" + curr.Trim().Replace("\"", "\"\"") + "\",";
            }
            newrow = newrow.Remove(newrow.Length - 1);
            // The header line gets the derived header names; data lines get the computed values,
            // in the same apphdrs order, so the columns line up.
            foreach (AppHdrsDef curr in apphdrs)
            {
                if (curr.incl)
                {
                    if (firstline)
                    {
                        newrow = newrow + ",\"" + curr.hdr!.Replace("\"", "\"\"") + "\"";
                    }
                    else
                    {
                        // If the source column is missing from this row, no derived cell is added
                        // for it.
                        if (cols!.Count()-1 >= curr.colidx)
                        {
                            try
                            {
                                newrow += ",\"";
                                if (curr.func == "dob")
                                {
                                    newrow += FindGen(cols[curr.colidx]);
                                }
                                else
                                {
                                    if (curr.func == "holiday")
                                    {
                                        newrow += FindHoliday(cols[curr.colidx]);
                                    }
                                    else
                                    {
                                        if (curr.func == "numcat")
                                        {
                                            newrow += FindNumCat(cols[curr.colidx]);
                                        }
                                        else if (curr.func == "zip")
                                        {
                                            // Only the zip value needs its quotes doubled; the
                                            // other functions return fixed text.
                                            newrow += NormalizeZip(cols[curr.colidx]).Replace("\"", "\"\"");
                                        }
                                    }
                                }
                                newrow += "\"";
                            }
                            catch
                            {

                            }
                        }
                    }
                }

            }

            return newrow;
        }

        /// <summary>
        /// Stores this page in App.dataproc before swapping the main page to InfoSettings.
        /// </summary>
        private void abt(object sender, EventArgs e)
        {
            App.dataproc = this;
            Application.Current!.MainPage = new InfoSettings();
            NetworkInterface.GetAllNetworkInterfaces();
        }

        /// <summary>
        /// Applies the user's switches to apphdrs, then writes the new CSV and the HTML report.
        /// Switches r1s to r4s on each MetaSample map to "dob", "holiday", "numcat" and "zip" for
        /// that sample's column. Turning a switch off clears incl; nothing here sets it back, but
        /// DoSample rebuilds apphdrs on each file selection.
        /// </summary>
        private async void prow_Clicked(object sender, EventArgs e)
        {
            selfil.IsEnabled = false;
            foreach (MetaSample ms in flxmeta.Children)
            {
                var r1s = (Switch)ms.FindByName("r1s");
                var r2s = (Switch)ms.FindByName("r2s");
                var r3s = (Switch)ms.FindByName("r3s");
                var r4s = (Switch)ms.FindByName("r4s");

                foreach (AppHdrsDef ah in apphdrs)
                {
                    if (ah.colidx == ms.colidx && !r1s.IsToggled && ah.func == "dob") ah.incl = false;
                    if (ah.colidx == ms.colidx && !r2s.IsToggled && ah.func == "holiday") ah.incl = false;
                    if (ah.colidx == ms.colidx && !r3s.IsToggled && ah.func == "numcat") ah.incl = false;
                    if (ah.colidx == ms.colidx && !r4s.IsToggled && ah.func == "zip") ah.incl = false;
                }
            }

            DateTime dtproc = DateTime.Now;
            lRes.Text = "Loading... This may take a while... ";
            flxmeta.Clear();
            // Removes the extensions and adds a suffix, so "sales.xlsx" becomes "sales_ldata.csv"
            // and "sales_ldata.html" next to the source file.
            newfile = workfile!.FullPath.Replace(".xlsx", "").Replace(".xls", "").Replace(".csv", "") + "_ldata.csv";
            rptfile = workfile!.FullPath.Replace(".xlsx", "").Replace(".xls", "").Replace(".csv", "") + "_ldata.html";
            try
            {
                // Existing outputs are deleted first because File.OpenWrite writes over an
                // existing file from the start without truncating it. A failed delete is ignored.
                if (File.Exists(newfile)) File.Delete(newfile);
                if (File.Exists(rptfile)) File.Delete(rptfile);
            }
            catch
            {

            }
            StreamWriter sw, rptsw;
            try
            {
                FileStream fs = File.OpenWrite(newfile);
                sw = new StreamWriter(fs);
                FileStream fs1 = File.OpenWrite(rptfile);
                rptsw = new StreamWriter(fs1);
            }
            catch
            {
                lRes.Text = "Could not open file. Please try again.";
                return;
            }

            switch (ext)
            {
                case ".csv":
                    var par = new TextFieldParser(workfile.FullPath);
                    par.SetDelimiters(",");
                    bool firstline = true;
                    int cr = 0;
                    // The header is read before the loop. On the first pass cols reuses it with
                    // firstline true, so ProcRow writes the header and builds metacol; later
                    // passes read the next record.
                    string[] prehds = par.ReadFields();

                    while (!par.EndOfData)
                    {
                        cr++;
                        string[] cols = prehds;
                        if (!firstline) { cols = par.ReadFields(); }
                        // Each row updates the progress bar, the row label and the memory readout,
                        // and DiagUpd creates a new performance counter on every call.
                        prog.Progress = (double)cr / (double)rwc;
                        lRes.Text = "Processing Row " + cr.ToString("0") + " of " + rwc.ToString("0");
                        DiagUpd();
                        // Each row is processed on a background task but awaited, so rows are
                        // written in order and firstline is false before the next pass.
                        await Task.Run(async () =>
                        {
                            string newrow = ProcRow(firstline, prehds, cols);
                            sw.WriteLine(newrow);
                            firstline = false;
                        });
                        
                    }
                    par.Close();
                    break;
                case ".xls":
                case ".xlsx":
                    FileStream stream = new FileStream(workfile.FullPath, FileMode.Open);
                    IWorkbook wb = new XSSFWorkbook();
                    await Task.Run(async () =>
                    {
                        stream.Position = 0;
                        wb = WorkbookFactory.Create(stream);
                    });
                    ISheet sheet = wb.GetSheetAt(0);
                    IRow firstrow = sheet.GetRow(0);
                    string?[]? firstcols = RowToString(firstrow);
                    // Row 0 is both the header source and the first row processed, with firstline2
                    // true, so the header line and metacol are produced just as in the CSV path.
                    bool firstline2 = true;
                    
                    {
                        if (firstcols == null)
                        {
                            lRes.Text = "No Headers?";
                            // This break leaves the switch, so the writer is still closed and a
                            // report is still written.
                            break;
                        }
                        for(int rr = 0; rr <= sheet.LastRowNum; rr++)
                        {
                            IRow row = sheet.GetRow(rr);
                            string?[]? cols = RowToString(row);
                            // RowToString returns null for missing or empty rows, and such rows
                            // are skipped entirely.
                            if(cols!=null)
                            {
                                prog.Progress = (double)rr / (double)rwc;
                                lRes.Text = "Processing Row " + rr.ToString() + " of " + rwc.ToString();
                                DiagUpd();
                                await Task.Run(async () =>
                                 {
                                     string newrow = ProcRow(firstline2, firstcols, cols);
                                     sw.WriteLine(newrow);
                                     firstline2 = false;
                                 });
                            }
                        }
                    }
                    break;
            }

            sw.Close();
            prog.Progress = 1;
            // Elapsed time is shown in whole seconds; this label text is HTML-encoded into the
            // report below.
            lRes.Text = "File: " + workfile.FullPath + "; " + (int)DateTime.Now.Subtract(dtproc).TotalSeconds + " sec(s)";
            rw.Text = "Rows: " + rwc.ToString();
            // The count includes columns with empty header names, which the loop below leaves out
            // of the panel and the report.
            fc.Text = "Fields: " + metacol.Count;
            rptsw.Write("<!DOCTYPE html><html style=\"background-color:#242424; font-family:Arial; color:#ffffff;\"><body>");
            rptsw.Write("<style>table, th, td { border-bottom:1px solid white;}</style>");
            rptsw.Write("<h1>AboutData Metadata Report</h1>");
            rptsw.Write("<h3>" + WebUtility.HtmlEncode(lRes.Text) + "</h3>");
            rptsw.Write("<h3>" + rw.Text + " | " + fc.Text + "</h3>");
            rptsw.Write("<table cellpadding=\"4\"><tr><td>Name</td><td>Hi</td><td>Low</td><td>Numeric</td><td>Date</td><td>Text</td></tr>");
            foreach (Coln curr in metacol)
            {
                
                if(curr.name!.Length>0)
                {
                    MetaFld mc = new MetaFld(curr);
                    flxmeta.Add(mc);
                    rptsw.Write("<tr><td>" + WebUtility.HtmlEncode(curr.name) + "</td><td>" + WebUtility.HtmlEncode(curr.hi) + "</td><td>" + WebUtility.HtmlEncode(curr.low) + "</td><td>"
                        + curr.num_cnt.ToString() + "</td><td>" + curr.dat_cnt.ToString() + "</td><td>" + curr.txt_cnt.ToString() + "</td></tr>");
                }
            }
            // Counts the included derived columns for the "Fields Added" label.
            int i = 0;
            foreach (AppHdrsDef curr in apphdrs)
            {
                if (curr.incl)
                {
                    MetaFld mc = new MetaFld(curr);
                    flxmeta.Add(mc);
                    i++;
                    rptsw.Write("<tr><td colspan=\"6\" style=\"color:#bccfbc\">" + WebUtility.HtmlEncode(curr.hdr) + "</td></tr>");
                }
            }
            fa.Text = "Fields Added: " + i;
            rptsw.Write("</table><p>" + rw.Text + " | " + fc.Text + " | " + fa.Text + "</p>");
            rptsw.Write("<p>AboutData MetaData Report</p>");
            rptsw.Write("</body></html>");
            rptsw.Close();

            ofile.IsEnabled = true;
            rpt.IsEnabled = true;
            // Process stays disabled after a run until another file is selected.
            prow.IsEnabled = false;
            selfil.IsEnabled = true;
            diag.Text = "";
            AniProc(ofile);
            AniProc(rpt);
            Console.Beep(100, 500);
            noti("Data Process Complete", "Data Process has completed. Next, Open the new file or metadata report.");
        }

        private void rpt_Clicked(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = rptfile,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Keeps the first five characters, so "12345-6789" gives "12345". A shorter value makes
        /// Substring throw, and "" is returned.
        /// </summary>
        private string NormalizeZip(string zip)
        {
            try
            {
                return zip.Substring(0, 5);
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Buckets a number after removing "$". Each upper bound is inclusive, so 100 gives "0 to
        /// 100" and 100.5 gives "101 to 1000". "$2500" gives "1,001 to 10,000", a negative value
        /// gives "0-", and text that fails to convert gives "".
        /// </summary>
        private string FindNumCat(string num)
        {
            try
            {
                decimal dnum = Convert.ToDecimal(num.Replace("$", ""));
                if (dnum < 0) { return "0-"; }
                if (dnum >= 0 && dnum <= 100) { return "0 to 100"; }
                if (dnum > 100 && dnum <= 1000) { return "101 to 1000"; }
                if (dnum > 1000 && dnum <= 10000) { return "1,001 to 10,000"; }
                if (dnum > 10000 && dnum <= 100000) { return "10,001 to 100,000"; }
                if (dnum > 100000 && dnum <= 1000000) { return "100,001 to 1,000,000"; }
                if (dnum > 1000000) { return "1,000,001+"; }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Parses the value and checks a fixed list of inclusive date ranges from newest to oldest,
        /// returning the first generation label that matches. Values outside every range, or that
        /// fail to parse, give "".
        /// </summary>
        private string FindGen(string dt)
        {
            try
            {
                DateTime dtt = Convert.ToDateTime(dt);

                if (dtt >= Convert.ToDateTime("1/2/2012") && dtt <= Convert.ToDateTime("1/1/2025"))
                {
                    return "Generation Alpha";
                }

                if (dtt >= Convert.ToDateTime("1/1/1997") && dtt <= Convert.ToDateTime("1/1/2012"))
                {
                    return "Zoomers/Generation Z";
                }

                if (dtt >= Convert.ToDateTime("1/1/1981") && dtt <= Convert.ToDateTime("12/31/1996"))
                {
                    return "Millennials/Generation Y";
                }

                if (dtt >= Convert.ToDateTime("1/1/1965") && dtt <= Convert.ToDateTime("12/31/1980"))
                {
                    return "Generation X";
                }

                if (dtt >= Convert.ToDateTime("1/1/1946") && dtt <= Convert.ToDateTime("12/31/1964"))
                {
                    return "Baby Boomers";
                }

                if (dtt >= Convert.ToDateTime("1/1/1928") && dtt <= Convert.ToDateTime("12/31/1945"))
                {
                    return "Silent Generation";
                }

                if (dtt >= Convert.ToDateTime("1/1/1901") && dtt <= Convert.ToDateTime("12/31/1927"))
                {
                    return "Greatest/G.I. Generation";
                }

                if (dtt >= Convert.ToDateTime("1/1/1883") && dtt <= Convert.ToDateTime("12/31/1900"))
                {
                    return "Lost Generation";
                }

            }
            catch
            { }

            return "";
        }

        /// <summary>
        /// Parses the value and returns the first matching holiday name. Most checks compare only
        /// month and day, so they match in any year. Unparseable values and non-matching dates give
        /// "".
        /// </summary>
        private string FindHoliday(string dt)
        {
            try
            {
                DateTime dtt = Convert.ToDateTime(dt);

                if (dtt.Month == 1 && dtt.Day == 1)
                {
                    return "New Year's Day";
                }

                if (dtt.Month == 1 && dtt.Day == 15)
                {
                    return "Martin Luther King Jr. Day";
                }

                if (dtt.Month == 2 && dtt.Day == 22)
                {
                    return "Presidents' Day";
                }

                if (dtt.Month == 6 && dtt.Day == 19)
                {
                    return "Juneteenth";
                }

                if (dtt.Month == 7 && dtt.Day == 4)
                {
                    return "Independence Day";
                }

                if (dtt.Month == 11 && dtt.Day == 11)
                {
                    return "Veterans Day";
                }

                if (dtt.Month == 10 && dtt.Day == 31)
                {
                    return "Halloween";
                }

                // These checks compare the formatted short-date text, so they match only when the
                // current culture's short date format produces exactly that text.
                if (dtt.ToShortDateString() == "11/07/2023" || dtt.ToShortDateString() == "11/05/2024")
                {
                    return "Election Day";
                }

                if (dtt.ToShortDateString() == "11/23/2023" || dtt.ToShortDateString() == "11/28/2024")
                {
                    return "Thanksgiving";
                }

                if (dtt.ToShortDateString() == "11/24/2023" || dtt.ToShortDateString() == "11/29/2024")
                {
                    return "Black Friday";
                }
                if (dtt.Month == 12 && dtt.Day == 24)
                {
                    return "Christmas Eve";
                }
                if (dtt.Month == 12 && dtt.Day == 25)
                {
                    return "Christmas Day";
                }
            }
            catch
            { }
            return "";
        }

        /// <summary>
        /// Turns a sheet row into an array of cell texts. It returns null for a missing row or one
        /// with no cells. The array length is LastCellNum, one past the last cell index, and any
        /// gaps are filled with "".
        /// </summary>
        private string?[]? RowToString(IRow curr_row)
        {
            if (curr_row == null) return null;
            if (curr_row.LastCellNum < 1) return null;

            string?[]? str2ret = new string?[curr_row.LastCellNum];

            for (int c = 0; c < curr_row.LastCellNum; c++)
            {
                if (curr_row.GetCell(c) != null)
                {
                    str2ret[c] = curr_row.GetCell(c).ToString();

                }
                else
                {
                    str2ret[c] = "";
                }
            }
            return str2ret;
        }

        /// <summary>
        /// Fades the button in from transparent four times, each over one second, so about four
        /// seconds in all; callers do not wait for it.
        /// </summary>
        private async void AniProc(Button anib)
        {
            anib.Opacity = 0.0;
            await anib.FadeTo(1.0, 1000);
            anib.Opacity = 0.0;
            await anib.FadeTo(1.0, 1000);
            anib.Opacity = 0.0;
            await anib.FadeTo(1.0, 1000);
            anib.Opacity = 0.0;
            await anib.FadeTo(1.0, 1000);
        }
        private void noti(string tit, string msg)
        {
            // Shows a desktop toast with a title and message line; the third AddAudio argument
            // marks it silent.
            new ToastContentBuilder().AddText(tit).AddText(msg).AddAudio(null, null, true).Show();
        }

        private void DiagUpd()
        {
            // Reads the percentage of committed memory in use and shows it to four decimal places.
            var availmem = new PerformanceCounter("Memory", "% Committed Bytes In Use");
            diag.Text = "Memory: [" + availmem.NextValue().ToString("0.0000") + "%]";
        }
    }
}
