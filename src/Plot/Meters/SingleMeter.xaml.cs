/*
 * Shows one meter window holding a VuMeter whose size and position come from one of four saved
 * settings slots, chosen by the whichMeter number given to the constructor. On close, the window
 * writes its current size and position back to that same slot and saves the settings. It then
 * calls the view model's CloseMeter with the same number. Resizing the window rescales the VuMeter
 * width.
 */
using System;
using System.Windows;
using MELSALIX.ViewModel;
using static MELSALIX.Plot.Meters.SingleMeter;

namespace MELSALIX.Plot.Meters
{
    /// <summary>
    /// Interaction logic for SingleMeter.xaml
    /// </summary>
    public partial class SingleMeter : Window
    {

        public enum MeterType
        {
            RMS = 0, PEAK = 1, RMS_HOLD = 2, PEAK_HOLD = 3
        } // list of meter types

        public MeterType type {get; set;}
        public VuMeter vu1;

        private MainViewModel vm;

        private int _whichMeter;

        public int Channels { get; set; }
        internal double[] dB_raw;
        private double[] dB;
        private uint[] ms;

        public SingleMeter(MainViewModel _vm, int whichMeter)
        {
            // New meters start in PEAK mode until a caller sets type.
            type = MeterType.PEAK;

            vm = _vm;
            // The three per-channel arrays are sized from Channels only here, so assigning
            // Channels later does not resize them.
            Channels = 6;
            dB_raw = new double[Channels];
            dB = new double[Channels];
            ms = new uint[Channels];

            // The number is kept so that Window_Closed saves to the same settings slot the
            // constructor read from.
            _whichMeter = whichMeter;
            vu1 = new VuMeter();
            // InitializeComponent creates stack_panel_meters from the XAML, so it must run before
            // the VuMeter is added.
            InitializeComponent();      
            stack_panel_meters.Children.Add(vu1);

            // A whichMeter outside 0–3 matches no case, so the window keeps its XAML size and
            // position.
            switch(whichMeter)
            {
                case 0:
                    this.Height = Properties.Settings.Default.Input_Meter_Size.Height;
                    this.Width = Properties.Settings.Default.Input_Meter_Size.Width;
                    this.Left = Properties.Settings.Default.Input_Meter_Location.X;
                    this.Top = Properties.Settings.Default.Input_Meter_Location.Y;
                    break;
                case 1:
                    this.Height = Properties.Settings.Default.Post_Mixer_Meter_Size.Height;
                    this.Width = Properties.Settings.Default.Post_Mixer_Meter_Size.Width;
                    this.Left = Properties.Settings.Default.Post_Mixer_Meter_Location.X;
                    this.Top = Properties.Settings.Default.Post_Mixer_Meter_Location.Y;
                    break;
                case 2:
                    this.Height = Properties.Settings.Default.Post_EQ_Meter_Size.Height;
                    this.Width = Properties.Settings.Default.Post_EQ_Meter_Size.Width;
                    this.Left = Properties.Settings.Default.Post_EQ_Meter_Location.X;
                    this.Top = Properties.Settings.Default.Post_EQ_Meter_Location.Y;
                    break;
                case 3:
                    this.Height = Properties.Settings.Default.Output_Meter_Size.Height;
                    this.Width = Properties.Settings.Default.Output_Meter_Size.Width;
                    this.Left = Properties.Settings.Default.Output_Meter_Location.X;
                    this.Top = Properties.Settings.Default.Output_Meter_Location.Y;
                    break;
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Window w = (Window)sender;
            // The meter width is derived from the window width, not from the panel. For example, a
            // 400-wide window gives 400 × 1.33 − 70 = 462.
            vu1.Width = w.Width * 1.33 - 70;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // With an unknown meter number no slot is written, but Save and CloseMeter below still
            // run.
            switch(_whichMeter)
            {
                case 0:
                    Properties.Settings.Default.Input_Meter_Size = new Size(this.Width, this.Height);
                    Properties.Settings.Default.Input_Meter_Location = new System.Windows.Point(this.Left, this.Top);
                    break;
                case 1:
                    Properties.Settings.Default.Post_Mixer_Meter_Size = new Size(this.Width, this.Height);
                    Properties.Settings.Default.Post_Mixer_Meter_Location = new System.Windows.Point(this.Left, this.Top);
                    break;
                case 2:
                    Properties.Settings.Default.Post_EQ_Meter_Size = new Size(this.Width, this.Height);
                    Properties.Settings.Default.Post_EQ_Meter_Location = new System.Windows.Point(this.Left, this.Top);
                    break;
                case 3:
                    Properties.Settings.Default.Output_Meter_Size = new Size(this.Width, this.Height);
                    Properties.Settings.Default.Output_Meter_Location = new System.Windows.Point(this.Left, this.Top);
                    break;
            }
            // Settings are saved before the view model is notified, so the layout is persisted
            // even if CloseMeter fails.
            Properties.Settings.Default.Save();
            vm.CloseMeter(_whichMeter);
        }
    }
}
