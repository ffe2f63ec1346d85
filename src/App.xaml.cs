/*
 * Builds the app from its markup, then shows an AppShell as the main page.
 */
namespace iData {
    public partial class App : Application
    {
        public static Dataproc dataproc;
        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }
    }
}
