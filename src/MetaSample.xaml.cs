/*
 * Builds a view from an msdef: it shows the definition's name, keeps its column index, and reveals
 * up to four element pairs whose flags are set.
 */
namespace iData;

public partial class MetaSample : ContentView
{
    public long colidx;
    public MetaSample(msdef msd)
    {
        InitializeComponent();
        nm.Text = msd.nmc;
        this.colidx = msd.colidx;
        // A false flag never hides anything; it just leaves that pair at its markup visibility.
        if (msd.dob) { r1l.IsVisible = true; r1s.IsVisible = true; }
        if (msd.dt) { r2l.IsVisible = true; r2s.IsVisible = true; }
        if (msd.num) { r3l.IsVisible = true; r3s.IsVisible = true; }
        if (msd.zip) { r4l.IsVisible = true; r4s.IsVisible = true; }
    }

    /// <summary>
    /// Leaves colidx at zero and the text and element pairs as the markup defines them.
    /// </summary>
    public MetaSample() {
        InitializeComponent();
    }

    public class msdef
    {
        public int colidx { get; set; }
        public bool dob;
        public bool dt;
        public bool num;
        public bool zip;
        public string nmc;

    }

}
