using System.Collections.ObjectModel;
using System.Windows;
using HidSharp;
using MELSALIX.Helper;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// One unit found on USB, or the "Simulated" entry (PID -1, no stream) when none is.
    /// </summary>
    public class Product : NotifyObjectBase
    {
        public int PID { get; set; }
        public int Index { get; set; }
        public HidStream Hid_Stream { get; set; }
        public HidDevice Hid_Device { get; set; }

        string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
    }

    /// <summary>
    /// The units found by USB and the selected one, whose properties (channels, bands, profile
    /// count) the rest of the program follows.
    /// </summary>
    public class ProductSelector : NotifyObjectBase
    {
        MainViewModel vm;
        int _selection_int = -1;
        string _friendly_name = "";

        public ProductSelector(MainViewModel _vm)
        {
            vm = _vm;
        }

        public ObservableCollection<Product> ProductList { get; } = new ObservableCollection<Product>();

        Product Selected => (_selection_int >= 0 && _selection_int < ProductList.Count) ? ProductList[_selection_int] : null;

        /// <summary>
        /// Index of the selected product; selecting one applies its properties.
        /// </summary>
        public int Selection_Int
        {
            get => _selection_int;
            set
            {
                _selection_int = value;
                OnPropertyChanged("Selection_Int");
                OnPropertyChanged("Friendly_Name");
                SetProperties();
            }
        }

        public void AddProduct(int pid, int index, HidStream stream, HidDevice device, string name)
        {
            ProductList.Add(new Product { PID = pid, Index = index, Hid_Stream = stream, Hid_Device = device, Name = name });
            if (Selected == null)
                Selection_Int = ProductList.Count - 1;
        }

        /// <summary>
        /// Forgets the products; their streams are closed, as every scan opens them again. The
        /// shown friendly name is kept until a product is selected again.
        /// </summary>
        public void Clear_Products()
        {
            _friendly_name = Friendly_Name;
            foreach (Product product in ProductList)
                product.Hid_Stream?.Close();
            ProductList.Clear();
            _selection_int = -1;
        }

        public int PID => Selected == null ? -1 : Selected.PID;

        public HidStream Hid_Stream => Selected?.Hid_Stream;

        public HidDevice Hid_Device
        {
            get => Selected?.Hid_Device;
            set
            {
                if (Selected != null)
                    Selected.Hid_Device = value;
            }
        }

        public string Friendly_Name
        {
            get => Selected == null ? _friendly_name : Selected.Name;
            set
            {
                if (Selected != null)
                    Selected.Name = value;
                OnPropertyChanged("Friendly_Name");
            }
        }

        /// <summary>
        /// Folder under Documents for this product's files.
        /// </summary>
        public string Document_Folder => PID == -1 ? "Disconnected" : Utils.product_name.ToString();

        public int Output_Channels => PID == Constants.STAGE_4_PID ? 4 : 6;

        public int Max_PEQ_Bands => PID == Constants.STAGE_4_PID ? 6 : 7;

        /// <summary>
        /// Two profiles for the 6x6 model, four for the others.
        /// </summary>
        public int Profiles => PID == Constants.PRIVONIX_6X6_PID ? 2 : 4;

        /// <summary>
        /// Applies the selected product's channels, bands and profile count, and refreshes the
        /// bindings that depend on them.
        /// </summary>
        public void SetProperties()
        {
            Constants.OUTPUT_CHANNELS = Output_Channels;
            if (vm.storage_helper != null)
            {
                vm.storage_helper.Profile_2_Visibility = Profiles > 2 ? Visibility.Visible : Visibility.Collapsed;
                vm.storage_helper.Profile_3_Visibility = Profiles > 3 ? Visibility.Visible : Visibility.Collapsed;
            }
            foreach (var peq in new[] { vm.PEQ_CH1_CH2, vm.PEQ_CH3_CH4, vm.PEQ_CH5_CH6 })
            {
                if (peq == null)
                    continue;
                peq.OnPropertyChanged("GridEnabled");
                peq.OnPropertyChanged("GridLength_Band_7");
                peq.OnPropertyChanged("Channel_Six_Enabled");
                peq.OnPropertyChanged("EQ_Tab_Name");
            }
            OnPropertyChanged("PID");
            OnPropertyChanged("Document_Folder");
            vm.mv.admin_usb?.OnPropertyChanged("label_expected_PID");
        }
    }
}
