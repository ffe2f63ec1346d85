/*
 * Shows a fixed about text with the app version; one handler returns the root page to the shared
 * App.dataproc instance, and another opens an external browser.
 */
namespace iData;

using Microsoft.Maui.Controls;
using System;

public partial class InfoSettings : ContentPage
{
	public InfoSettings()
	{
		InitializeComponent();
		mn.Text = "About...";
		body.Text = "AboutDataESV is a simple Data Profiling & Data Enhancing product by zalvadex Digital, LLC. \n\n" + 
			"Version: " + AppInfo.VersionString;
	}

	private void cls(object sender, EventArgs e)
	{
        Application.Current!.MainPage = App.dataproc;
    }
	
	private async void visit(object sender, EventArgs e)
	{
		await Browser.OpenAsync("https://www.linkedin.com/company/zalvadexdigital/", BrowserLaunchMode.External);
	}
}
