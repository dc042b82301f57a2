/*
 * This is the main window's code-behind. On construction it stops if another process with the
 * entry assembly's name is running; otherwise it applies the default theme, builds the view model,
 * publishes the window and view model through Utils, and loads the icon and About image from pack
 * resources. On closing it shuts the USB link, meters, packet log and plot window, then saves
 * several window and tab settings. Focus handlers remember the last focused control so the delay
 * tab's arrow keys can move between sliders, and on load a stored profile recall is flagged for
 * one product ID.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using SciChart.Charting.Model.DataSeries;

using System.ComponentModel;
using System.IO.Ports;

using System.Diagnostics;
using MELSALIX.ViewModel;
using MELSALIX.Model;
using MELSALIX.Controls;

using MELSALIX.Helper;
using System.Reflection;
using System.IO;
using MELSALIX.Themes;

namespace MELSALIX
{
    public partial class MainView : Window
    {
        public MainViewModel vm;
        internal Admin_USB admin_usb;
        ThemeManager manager = new ThemeManager("MELSALIX");
        private bool close_without_save;
        Performance_Win performance_win;
        public Performance performance = new Performance();
        private object peq_control;
        private object delay_control;
        public MainView()
        {
            InitializeComponent();
            Utils.mainview = this;
            // The list includes the current process itself, so a count above one means another
            // copy with the same executable name is already running.
            var proc = Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
            if (proc.Count() > 1)
            {
                MessageBox.Show("There is already another instance running", "Notice");
                // Set before Close so Window_Closing returns at once: vm has not been created yet,
                // and the closing code would otherwise read vm members.
                this.close_without_save = true;
                this.Close();
                return;
            }
            manager.SetTheme("expressiondark"); // default theme

            vm = new MainViewModel(this);
            Utils.vm = vm;

            Uri uri = new Uri("pack://application:,,,/MELSALIX;component/Image/Arc/arc_3.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(uri);

            Uri arc_logo_uri = new Uri("pack://application:,,,/MELSALIX;component/Image/Arc/ARC_Logo_teldetix.jpg", UriKind.RelativeOrAbsolute);
            BitmapImage arclogoimgsrc = new BitmapImage();
            arclogoimgsrc.BeginInit();
            arclogoimgsrc.UriSource = arc_logo_uri;
            arclogoimgsrc.EndInit();
            About_image.Source = arclogoimgsrc;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (close_without_save)
                return;

            Utils.Close_Factory_Log();

            // The save prompt appears only when the product ID is above 6 and Utils reports
            // unsaved changes. Choosing Cancel aborts the close before any device or window is
            // shut, so the app stays fully usable.
            if ((vm.product_selector.PID > 6) && Utils.IsDirty)
            {
                if (MessageBox.Show("Settings have changed. Close without saving?", "Notice", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            USB.Close();
            // Captured before the meters are closed and written back just before Save, so the
            // stored value is the one held when closing began, whatever the close calls below do
            // to it.
            bool m = 
            Properties.Settings.Default.Multiple_Meters_Open;
            vm.CloseMeter(0);
            vm.CloseMeter(1);
            vm.CloseMeter(2);
            vm.CloseMeter(3);
            vm.Close_Single_Panel_Meters(false);
            vm.packets.myClose();
            // The plot window position is recorded only while the setting says it is open, so the
            // next start can restore it.
            if (Properties.Settings.Default.Plot_Window_Open)
                Properties.Settings.Default.Plot_Window_Location = new Point(
                    vm.plot_window.Left, vm.plot_window.Top);

            // Same capture-and-restore pattern as the meters flag, since closing the plot window
            // comes between the read and the write.
            bool p = Properties.Settings.Default.Plot_Window_Open;
            if (vm.plot_window != null)
                vm.plot_window.Close();

            Properties.Settings.Default.Plot_Window_Open = p;

            Properties.Settings.Default.Multiple_Meters_Open = m;
            Properties.Settings.Default.Last_Tabitem = vm.SelectedTabIndex;
            Properties.Settings.Default.Save();
        }

        private void chk_Test_Click(object sender, RoutedEventArgs e)
        {
            // Checking opens a new performance window bound to the shared Performance object and
            // labels its six timing slots. Unchecking closes that window and drops the reference.
            if (((CheckBox)sender).IsChecked == true)
            {
                performance_win = new Performance_Win();
                performance_win.DataContext = performance;
                performance_win.Show();
                performance.Description_0 = "Plot summation";
                performance.Description_1 = "InvalidatePlot()";
                performance.Description_2 = "EQ Transfer";
                performance.Description_3 = "Crossover Transfer";
                performance.Description_4 = "Crossover Gains";
                performance.Description_5 = "ValidatePlot() Elapsed";
            }
            else
            {
                performance_win.Close();
                performance_win = null;
            }
        }


        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void CheckBox_See_What_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            vm.Debugger_Visibility = (chk.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void tabitem_third_octave_eq_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only records the element that takes focus inside the EQ tab. Nothing shown here
            // reads peq_control.
            this.peq_control = e.NewFocus;
        }

        private void tabitem_delay_PreviewKeyDown(Object sender, KeyEventArgs e)
        {
            Slider s;
            try
            {
                // If the remembered element is not a Slider, the cast throws and the key is left
                // unhandled.
                s = (Slider)this.delay_control;
            }
            catch
            {
                return;
            }
            // Marking Up and Down as handled in the preview stops the slider from changing its own
            // value. On the first slider, Up is swallowed with no move; on the sixth slider, Down
            // is swallowed the same way.
            if (e.Key == Key.Up)
            {
                e.Handled = true;
                if (s != slider_Delay_CH1)
                    s.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
            }
            else if (e.Key == Key.Down)
            {
                e.Handled = true;
                if (s != slider_Delay_CH6)
                    s.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
        }

        private void tabitem_delay_PreviewGotKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
        {
            // Supplies the slider that tabitem_delay_PreviewKeyDown moves focus from.
            this.delay_control = e.NewFocus;
        }

        /// <summary>
        /// Stored profile recall is only for the PSM's product ID with a device connected.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            int pid, vid;
            // Only the product ID is used; the vendor ID is read and ignored.
            USB.Get_ID(out vid, out pid);
            if (pid != Constants.ARC_PSM_PID)
                return;
            if (USB.Connected)
            {
                // Last_Profile values 0 to 3 set the matching recall flag on storage_helper; any
                // other value returns with nothing recalled.
                switch (Properties.Settings.Default.Last_Profile)
                {
                    default:
                        return;
                    case 0:
                        vm.storage_helper.Recall_Profile_0 = true;
                        break;
                    case 1:
                        vm.storage_helper.Recall_Profile_1 = true;
                        break;
                    case 2:
                        vm.storage_helper.Recall_Profile_2 = true;
                        break;
                    case 3:
                        vm.storage_helper.Recall_Profile_3 = true;
                        break;
                }
            }
        }
    }
}
