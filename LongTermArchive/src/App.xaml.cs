using System.Windows;

namespace LongTermArchive
{
    /// <summary>
    /// Opens MainWindow at the start.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
