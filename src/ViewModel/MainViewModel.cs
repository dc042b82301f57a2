using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MELSALIX.Helper;
using MELSALIX.Model;
using MELSALIX.Plot.Controls;
using MELSALIX.Plot.Meters;
using MELSALIX.Properties;

namespace MELSALIX.ViewModel
{
    /// <summary>
    /// The main window's view model: creates and joins every part, scans for a unit, reads the
    /// meters on its timer, and saves and loads all settings as text.
    /// </summary>
    public class MainViewModel : NotifyObjectBase
    {
        public MainView mv;
        public DispatcherTimer timer;
        internal Packets packets;
        public Window plot_window;
        internal PlotControl plot_control;
        public string logfile_path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        static readonly string[] meter_names = { "Input", "Post Mixer", "Post EQ", "Output" };
        SingleMeter[] meters = new SingleMeter[4];
        Window panel_meters_window;
        VuMeter_2[] panel_meters;

        public ProductSelector product_selector { get; }
        public Storage_helper storage_helper { get; }
        public Firmware firmware { get; }
        public RemoteVolume remote_volume { get; }
        public Gain_6 gain_6 { get; }
        public Mutes mutes { get; }
        public InputAttenuation input_attenuation { get; }
        public Status status { get; } = new Status();

        public PEQ_2_x_7 PEQ_CH1_CH2 { get; }
        public PEQ_2_x_7 PEQ_CH3_CH4 { get; }
        public PEQ_2_x_7 PEQ_CH5_CH6 { get; }
        public CascadedCrossover CascadedCrossover_CH1_CH2 { get; }
        public CascadedCrossover CascadedCrossover_CH3_CH4 { get; }
        public CascadedCrossover CascadedCrossover_CH5_CH6 { get; }

        public ICommand Button_Open_Meter { get; }
        public ICommand Button_Open_Panel_Meters { get; }
        public ICommand Button_Close_All_Meters { get; }
        public ICommand Button_Open_Uploader { get; }
        public ICommand Button_Flat { get; }
        public ICommand Button_Default_Freq { get; }
        public ICommand Button_Default_Q { get; }

        public MainViewModel(MainView _mv)
        {
            mv = _mv;
            USB.vm = this;
            Utils.vm = this;

            timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            timer.Tick += Timer_Tick;

            product_selector = new ProductSelector(this);
            storage_helper = new Storage_helper(this);
            firmware = new Firmware(mv, this);
            packets = new Packets(this);
            gain_6 = new Gain_6(this);
            mutes = new Mutes(this);
            input_attenuation = new InputAttenuation(this);
            remote_volume = new RemoteVolume(this);

            PEQ_CH1_CH2 = new PEQ_2_x_7(this);
            PEQ_CH1_CH2.Set_Addresses(DSP_Constants.PEQ1Chan10B1, DSP_Constants.PEQ1Chan20B1, 0);
            PEQ_CH3_CH4 = new PEQ_2_x_7(this);
            PEQ_CH3_CH4.Set_Addresses(DSP_Constants.PEQ1Chan30B1, DSP_Constants.PEQ1Chan40B1, 2);
            PEQ_CH5_CH6 = new PEQ_2_x_7(this);
            PEQ_CH5_CH6.Set_Addresses(DSP_Constants.PEQ1Chan50B1, DSP_Constants.PEQ1Chan60B1, 4);

            CascadedCrossover_CH1_CH2 = new CascadedCrossover(this, DSP_Constants.EQ1940Dual10B1);
            CascadedCrossover_CH3_CH4 = new CascadedCrossover(this, DSP_Constants.EQ1940Dual20B1);
            CascadedCrossover_CH5_CH6 = new CascadedCrossover(this, DSP_Constants.EQ1940Dual30B1);

            mv.admin_usb = new Admin_USB(this);

            Button_Open_Meter = new RelayCommand(Execute_Open_Meter);
            Button_Open_Panel_Meters = new RelayCommand(Execute_Open_Panel_Meters);
            Button_Close_All_Meters = new RelayCommand(Execute_Close_All_Meters_Commnd);
            Button_Open_Uploader = new RelayCommand(Execute_Open_Uploader);
            Button_Flat = new RelayCommand(Execute_Flat);
            Button_Default_Freq = new RelayCommand(Execute_Default_Freq);
            Button_Default_Q = new RelayCommand(Execute_Default_Q);

            // Admin_USB is not a public part of this view model, so its panels get it from here.
            mv.DataContext = this;
            mv.menu_items_Initialize.DataContext = mv.admin_usb;
            mv.stack_panel_Force_USB.DataContext = mv.admin_usb;
            mv.stack_panel_set_pid.DataContext = mv.admin_usb;

            _selected_tab_index = Settings.Default.Last_Tabitem;
            Check_Connected(false, true);
            timer.Start();

            if (Settings.Default.Multiple_Meters_Open)
                for (int i = 0; i != meters.Length; i++)
                    Execute_Open_Meter(i);
            if (Settings.Default.Plot_Window_Open)
                Plot_Window_IsChecked = true;
        }

        string _title = "MELSALIX";
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        string _status_label = "";
        public string Status_Label
        {
            get => _status_label;
            set
            {
                _status_label = value;
                OnPropertyChanged("Status_Label");
            }
        }

        // Kept as a bool: a field of a WPF value type would make this class unloadable where WPF
        // is missing, as in the tests on Linux, which build PEQ_2_x_7 and CascadedCrossover.
        bool _debugger_visible;
        public Visibility Debugger_Visibility
        {
            get => _debugger_visible ? Visibility.Visible : Visibility.Collapsed;
            set
            {
                _debugger_visible = value == Visibility.Visible;
                OnPropertyChanged("Debugger_Visibility");
            }
        }

        int _selected_tab_index;
        public int SelectedTabIndex
        {
            get => _selected_tab_index;
            set
            {
                _selected_tab_index = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// Text of the Mute All button; Storage_helper resets it after loading settings.
        /// </summary>
        public string Mute_All_Content { get; set; } = "Mute All";

        bool _debug_win_ischecked;
        /// <summary>
        /// Shows the Packets window while checked.
        /// </summary>
        public bool Debug_Win_IsChecked
        {
            get => _debug_win_ischecked;
            set
            {
                _debug_win_ischecked = value;
                if (value)
                    packets.Show();
                else
                    packets.Hide();
                OnPropertyChanged("Debug_Win_IsChecked");
            }
        }

        /// <summary>
        /// Scans for a unit and selects it; with wait_for_unit it tries for five seconds, for a
        /// unit that is restarting. Returns the selected product id, -1 for "Simulated".
        /// </summary>
        public int Check_Connected(bool wait_for_unit, bool update_status)
        {
            int tries = wait_for_unit ? 10 : 1;
            for (int i = 0; i != tries; i++)
            {
                USB.Find_First2(USB.Check_Devices());
                if (USB.Connected || i == tries - 1)
                    break;
                Thread.Sleep(500);
            }
            if (update_status)
                Status_Label = USB.Connected
                    ? string.Format("Connected: {0} (PID {1})", product_selector.Friendly_Name, product_selector.PID)
                    : "Not connected (Simulated)";
            return product_selector.PID;
        }

        /// <summary>
        /// All settings as text, one record per part in a fixed order; on disk each record follows
        /// its header line. Null when a part cannot be written.
        /// </summary>
        public string Serialize_All(bool to_disk)
        {
            try
            {
                string[] headers =
                {
                    PEQ_CH1_CH2.Header, PEQ_CH3_CH4.Header, PEQ_CH5_CH6.Header,
                    CascadedCrossover_CH1_CH2.Header, CascadedCrossover_CH3_CH4.Header, CascadedCrossover_CH5_CH6.Header,
                    gain_6.Header
                };
                string[] records =
                {
                    PEQ_CH1_CH2.Serialize, PEQ_CH3_CH4.Serialize, PEQ_CH5_CH6.Serialize,
                    CascadedCrossover_CH1_CH2.Serialize, CascadedCrossover_CH3_CH4.Serialize, CascadedCrossover_CH5_CH6.Serialize,
                    gain_6.Serialize
                };
                var text = new StringBuilder();
                for (int i = 0; i != records.Length; i++)
                {
                    if (to_disk)
                        text.Append(headers[i]);
                    text.Append(records[i]);
                }
                return text.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads what Serialize_All wrote, with or without its line breaks and headers, each record
        /// to its part in the same order. False when any record is missing or is not the one its
        /// part expects.
        /// </summary>
        public bool DeSerialize_All(string text)
        {
            try
            {
                string[] records = text.Split(';')
                    .Select(r => r.Trim('\r', '\n'))
                    .Where(r => r != "" && !r.StartsWith("#"))
                    .ToArray();
                PEQ_CH1_CH2.Serialize = records[0];
                PEQ_CH3_CH4.Serialize = records[1];
                PEQ_CH5_CH6.Serialize = records[2];
                CascadedCrossover_CH1_CH2.Serialize = records[3];
                CascadedCrossover_CH3_CH4.Serialize = records[4];
                CascadedCrossover_CH5_CH6.Serialize = records[5];
                gain_6.Serialize = records[6];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the levels of the stages whose meters are open and shows them; bar 60 is 0 dB
        /// (full scale). Without a reply the meters show no level.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            double[] levels = new double[6];
            for (int stage = 0; stage != 4; stage++)
            {
                if (meters[stage] == null && panel_meters == null)
                    continue;
                bool read = Utils.Read_Meters(stage, levels);
                for (int ch = 0; ch != 6; ch++)
                {
                    double bar = read ? 60 + levels[ch] : 0;
                    if (meters[stage] != null)
                        meters[stage].vu1.updateMeter(ch, (int)bar);
                    if (panel_meters != null)
                        panel_meters[stage].updateMeter(ch, bar);
                }
            }
        }

        /// <summary>
        /// Opens the meter window of stage 0 to 3 (input, post-mixer, post-EQ, output).
        /// </summary>
        private void Execute_Open_Meter(object obj)
        {
            int i = Convert.ToInt32(obj);
            if (meters[i] == null)
            {
                meters[i] = new SingleMeter(this, i) { Title = meter_names[i] + " Meter" };
                meters[i].Show();
            }
            meters[i].Activate();
            Settings.Default.Multiple_Meters_Open = true;
        }

        /// <summary>
        /// Forgets meter i and closes its window if it is still shown; Multiple_Meters_Open stays
        /// true only while a meter window is open.
        /// </summary>
        public void CloseMeter(int i)
        {
            SingleMeter meter = meters[i];
            meters[i] = null;
            if (meter != null && meter.IsVisible)
                meter.Close();
            Settings.Default.Multiple_Meters_Open = meters.Any(m => m != null);
        }

        /// <summary>
        /// Opens one window with the four stages' meter strips.
        /// </summary>
        private void Execute_Open_Panel_Meters(object obj)
        {
            if (panel_meters_window != null)
            {
                panel_meters_window.Activate();
                return;
            }
            var panel = new StackPanel();
            panel_meters = new VuMeter_2[4];
            for (int i = 0; i != 4; i++)
            {
                panel_meters[i] = new VuMeter_2(i) { Height = 160 };
                panel_meters[i].Meter_Name.Content = meter_names[i];
                panel.Children.Add(panel_meters[i]);
            }
            panel_meters_window = new Window { Title = "Meters", Content = panel, Width = 420, Height = 720 };
            panel_meters_window.Closed += (s, e) => Close_Single_Panel_Meters(true);
            panel_meters_window.Show();
        }

        /// <summary>
        /// Closes the panel meters; already_closed when their window closed itself.
        /// </summary>
        public void Close_Single_Panel_Meters(bool already_closed)
        {
            Window window = panel_meters_window;
            panel_meters_window = null;
            panel_meters = null;
            if (window != null && !already_closed)
                window.Close();
        }

        public void Execute_Close_All_Meters_Commnd(object obj)
        {
            for (int i = 0; i != meters.Length; i++)
                CloseMeter(i);
            Close_Single_Panel_Meters(false);
        }

        /// <summary>
        /// Opens or closes the response plot; Plot_Window_Open is true while it is open.
        /// </summary>
        public bool Plot_Window_IsChecked
        {
            get => plot_window != null;
            set
            {
                if (value && plot_window == null)
                {
                    plot_control = new PlotControl();
                    plot_window = new Window
                    {
                        Title = "Response",
                        Content = plot_control,
                        Width = 700,
                        Height = 400,
                        WindowStartupLocation = WindowStartupLocation.Manual,
                        Left = Settings.Default.Plot_Window_Location.X,
                        Top = Settings.Default.Plot_Window_Location.Y
                    };
                    plot_window.Closed += (s, e) =>
                    {
                        Settings.Default.Plot_Window_Open = false;
                        plot_window = null;
                        plot_control = null;
                        OnPropertyChanged("Plot_Window_IsChecked");
                    };
                    plot_window.Show();
                    Settings.Default.Plot_Window_Open = true;
                    ComputeResponse.ComputePeqGains();
                }
                else if (!value && plot_window != null)
                    plot_window.Close();
                OnPropertyChanged("Plot_Window_IsChecked");
            }
        }

        private void Execute_Open_Uploader(object obj)
        {
            new PSC_Uploader(firmware).Show();
        }

        /// <summary>
        /// The EQ tab buttons pass their PEQ_2_x_7 as the command parameter.
        /// </summary>
        private void Execute_Flat(object obj)
        {
            ((PEQ_2_x_7)obj).Flat();
        }

        private void Execute_Default_Freq(object obj)
        {
            ((PEQ_2_x_7)obj).Default_Freq();
        }

        private void Execute_Default_Q(object obj)
        {
            ((PEQ_2_x_7)obj).Default_Q();
        }
    }
}
