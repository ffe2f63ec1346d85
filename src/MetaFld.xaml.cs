/*
 * Displays either a column summary (name, range and numeric, date and text counts) or a header
 * definition's name in black on a tinted background.
 */
namespace iData;

using Microsoft.Maui.Graphics;

public partial class MetaFld : ContentView
{
	public MetaFld()
	{
		InitializeComponent();
	}
	
	public MetaFld(Dataproc.Coln meta)
	{
		InitializeComponent();
		nm.Text = meta.name;
		// A non-null hi selects the High/Low bounds; otherwise the Max/Min string bounds are
		// shown.
		if (meta.hi != null)
		{
			hi.Text = "High: " + meta.hi;
			low.Text = "Low: " + meta.low;
		} 
		else
		{
			hi.Text = "Max: " + meta.strmax;
			low.Text = "Min: " + meta.strmin;
		}
		nums.Text = "Numeric: " + meta.num_cnt;
		dts.Text = "Date: " + meta.dat_cnt;
		txt.Text = "Text: " + meta.txt_cnt;
	}

	public MetaFld(Dataproc.AppHdrsDef ahd)
	{
		InitializeComponent();
		nm.Text = ahd.hdr;
		nm.TextColor = Colors.Black;
		mn.BackgroundColor = Color.FromArgb("#bccfbc");
	}
}
