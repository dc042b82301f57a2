/*
 * Debug window that lists USB reports as hex text, keeping at most the newest thousand. It refuses
 * an ordinary close so the same instance can be reused; only myClose lets it close.
 */
using MELSALIX.Properties;
using System;
using System.ComponentModel;
using System.Windows;

namespace MELSALIX.Helper
{
    public partial class Packets : Window
    {

        ViewModel.MainViewModel vm;
        bool reallyClose = false;



        public Packets(ViewModel.MainViewModel _vm)
        {
            vm = _vm;
            InitializeComponent();
           
            
        }

        /// <summary>
        /// Each close attempt clears the main view's debug checkbox. The close itself is cancelled
        /// unless myClose has set reallyClose.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            vm.Debug_Win_IsChecked = false;
            if (!reallyClose)
                e.Cancel = true;
        }
        internal void myClose()
        {
            reallyClose = true;
            this.Close();
        }

        const int MAX_PACKETS = 1000;

        /// <summary>
        /// Lists a report written (W) or read (R) in hex while the window is shown.
        /// </summary>
        internal void Log(string direction, byte[] report)
        {
            if (!IsVisible || report == null)
                return;
            // Drops the oldest entry once 1000 are listed. For example, a written report {0x00,
            // 0xA5} appears as "W 00 A5", because BitConverter gives "00-A5" and the dashes become
            // spaces.
            if (list_packets.Items.Count == MAX_PACKETS)
                list_packets.Items.RemoveAt(0);
            list_packets.Items.Add(direction + " " + BitConverter.ToString(report).Replace('-', ' '));
            list_packets.ScrollIntoView(list_packets.Items[list_packets.Items.Count - 1]);
        }



    }
}
