/*
 * Shows a window whose grid_PSC panel data-binds to the Firmware object passed to the constructor.
 */
namespace MELSALIX
{
    using System.Windows;
    using System.Windows.Controls;
    using Apex;
    using Helper;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for PSC_Uploader.xaml
    /// </summary>
    public partial class PSC_Uploader : Window
    {
        private Firmware firmware;

        public PSC_Uploader(Firmware _firmware)
        {
            this.InitializeComponent();
            this.firmware = _firmware;
            // Must follow InitializeComponent, which loads the XAML and creates grid_PSC.
            grid_PSC.DataContext = firmware;
        }
    }
}
