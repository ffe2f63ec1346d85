// Stands in for the Windows start (Platforms/Windows/App.xaml): starts the app in the text window.
Microsoft.Maui.TextWindow.Run(iData.MauiProgram.CreateMauiApp());
