using System.Windows;

namespace MELSALIX.Helper
{
    /// <summary>
    /// Shows the Performance it is given as DataContext.
    /// </summary>
    public partial class Performance_Win : Window
    {
        public Performance_Win()
        {
            InitializeComponent();
        }
    }
}
