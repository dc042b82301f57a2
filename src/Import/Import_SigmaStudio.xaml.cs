/*
 * A window whose button lets the user pick a hex file. The file is copied over the program's hex
 * file in the application folder, replacing any earlier one, and then the firmware is asked to
 * load it. The window reports either the copy error or the number of bytes now in Utils.image.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using MELSALIX.Helper;
using MELSALIX.ViewModel;
using Microsoft.Win32;

namespace MELSALIX.Import
{
    /// <summary>
    /// Puts a SigmaStudio EEPROM hex export in place of the program's default DSP image
    /// (LocalConstants.HEX_FILE in its folder) and loads it.
    /// </summary>
    public partial class Import_SigmaStudio : Window
    {
        MainViewModel vm;

        public ICommand Button_Choose_File { get; }

        public static readonly DependencyProperty Import_ResultProperty =
            DependencyProperty.Register("Import_Result", typeof(string), typeof(Import_SigmaStudio), new PropertyMetadata(""));

        public string Import_Result
        {
            get => (string)GetValue(Import_ResultProperty);
            set => SetValue(Import_ResultProperty, value);
        }

        public Import_SigmaStudio(MainViewModel _vm)
        {
            vm = _vm;
            Button_Choose_File = new RelayCommand(Execute_Choose_File);
            InitializeComponent();
            // Bindings to Button_Choose_File and Import_Result resolve against the window itself.
            DataContext = this;
        }

        private void Execute_Choose_File(object obj)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Hex  files (*.hex)|*.hex|All files (*.*)|*.*";
            if (ofd.ShowDialog() != true)
                return;
            try
            {
                // The copy overwrites an existing file; a failure leaves the old file and shows
                // the exception's message.
                File.Copy(ofd.FileName, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LocalConstants.HEX_FILE), true);
            }
            catch (Exception ex)
            {
                Import_Result = ex.Message;
                return;
            }
            // When loading fails, Import_Result keeps its previous text.
            if (!vm.firmware.openHex())
                return;
            Import_Result = string.Format("Read {0} bytes from {1}", Utils.image.Count, Path.GetFileName(ofd.FileName));
        }
    }
}
