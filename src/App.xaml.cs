using System.Windows;

namespace MELSALIX
{
    /// <summary>
    /// The program's start: opens MainView (StartupUri in App.xaml).
    /// </summary>
    public partial class App : Application
    {
    }
}
