/*
 * A navigation shell whose constructor only loads the shell's markup.
 */
namespace iData {
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
