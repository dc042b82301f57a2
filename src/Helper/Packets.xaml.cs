using MELSALIX.Properties;
using System.ComponentModel;
using System.Windows;

namespace MELSALIX.Helper
{
    public partial class Packets : Window
    {

        ViewModel.MainViewModel win;
        bool reallyClose = false;



        public Packets(ViewModel.MainViewModel _win)
        {
            win = _win;
            InitializeComponent();
           
            
        }

        /// <summary>
        /// Closing only hides the window's checkbox state. The window is kept alive unless myClose
        /// was used.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            win.Debug_Win_IsChecked = false;
            if (!reallyClose)
                e.Cancel = true;
        }
        internal void myClose()
        {
            reallyClose = true;
            this.Close();
        }



    }
}
