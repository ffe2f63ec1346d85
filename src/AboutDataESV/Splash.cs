/*
 * Plays a timed intro: three labels fade in one after another, then a beep and a quick re-fade,
 * and finally a new Dataproc replaces the root page.
 */
namespace iData;

using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;

public partial class fauxsplash : ContentPage 
{
	public fauxsplash()
	{
		InitializeComponent();
		OnOpened();
	}

	private async void OnOpened()
    {
		h2.Text = "Version: " + AppInfo.VersionString + " - zalvadex Digital, LLC";
		h1.Opacity = 0;
		h2.Opacity = 0;
		h11.Opacity = 0;
		await h1.FadeTo(1, 2000);
		await h11.FadeTo(1 , 1000);
		await h2.FadeTo(1, 1500);
		Console.Beep(100, 500);
		h1.Opacity = 0;
		h2.Opacity = 0;
		h11.Opacity = 0;
        // These fades are not awaited, so h1 and h2 fade in alongside h11.
        h1.FadeTo(1, 100);
		h2.FadeTo(1, 100);
		await h11.FadeTo(1, 100);
        await Task.Delay(TimeSpan.FromSeconds(1));
		Application.Current!.MainPage = new Dataproc();
    }
}
