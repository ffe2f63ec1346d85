/*
 * Starts the app on Windows, building it through MauiProgram.CreateMauiApp.
 */
namespace iData.WinUI;

public partial class App : MauiWinUIApplication
{
	public App()
	{
		this.InitializeComponent();
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
