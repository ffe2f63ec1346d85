namespace iData {
    public partial class App : Application
    {
        public static Dataproc const_dataproc;
        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }
    }
}
