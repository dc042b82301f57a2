using System;
using MELSALIX.Helper;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// The lower and upper level of the remote volume control, one block per profile at
    /// FLASH_REMOTE_VOLUME_LOCATION_0..3: [0] lower and [1] upper level, each a signed byte in dB;
    /// an erased block (0xFF 0xFF) holds none.
    /// </summary>
    public class RemoteVolume : NotifyObjectBase
    {
        public MainViewModel vm;
        double _lower_level = Constants.Master_Gain_Min;
        double _upper_level = 0;

        static readonly int[] locations =
        {
            Constants.FLASH_REMOTE_VOLUME_LOCATION_0, Constants.FLASH_REMOTE_VOLUME_LOCATION_1,
            Constants.FLASH_REMOTE_VOLUME_LOCATION_2, Constants.FLASH_REMOTE_VOLUME_LOCATION_3
        };

        public RemoteVolume(MainViewModel _vm)
        {
            vm = _vm;
        }

        public double Minimum => Constants.Master_Gain_Min;
        public double Maximum => Constants.Master_Gain_Max;

        public double Lower_Level
        {
            get => _lower_level;
            set
            {
                _lower_level = value;
                OnPropertyChanged("Lower_Level");
                Send_Levels();
            }
        }

        public double Upper_Level
        {
            get => _upper_level;
            set
            {
                _upper_level = value;
                OnPropertyChanged("Upper_Level");
                Send_Levels();
            }
        }

        // CMD_UPDATE_REMOTE_VOLUME: [3] lower level, [4] upper level, signed bytes in dB. The unit
        // acknowledges.
        void Send_Levels()
        {
            byte[] report = Utils.New_Report(Constants.CMD_UPDATE_REMOTE_VOLUME);
            report[3] = (byte)(sbyte)Math.Round(_lower_level);
            report[4] = (byte)(sbyte)Math.Round(_upper_level);
            if (USB.Write(ref report))
                Utils.Acknowledged();
        }

        public void Save_Remote(int profile)
        {
            byte[] block = new byte[Constants.FLASH_REMOTE_VOLUME_SIZE];
            block[0] = (byte)(sbyte)Math.Round(_lower_level);
            block[1] = (byte)(sbyte)Math.Round(_upper_level);
            Utils.WriteBlocks(locations[profile], Constants.FLASH_REMOTE_VOLUME_SIZE, Utils.Flash_Device.EE_DEVICE_0, block, false);
        }

        /// <summary>
        /// Reads the profile's levels back from the unit and shows them.
        /// </summary>
        public void Update(int profile)
        {
            byte[] block = new byte[Constants.FLASH_REMOTE_VOLUME_SIZE];
            if (!Utils.GetFlash((uint)locations[profile], ref block, Constants.FLASH_REMOTE_VOLUME_SIZE, Utils.Flash_Device.EE_DEVICE_0, false))
                return;
            if (block[0] == 0xFF && block[1] == 0xFF)
                return;
            _lower_level = (sbyte)block[0];
            _upper_level = (sbyte)block[1];
            OnPropertyChanged("Lower_Level");
            OnPropertyChanged("Upper_Level");
        }

        // CMD_SET_REMOTE_IMAGE: [3] profile (0 to 3) whose remote volume block the unit uses. The
        // unit acknowledges.
        public void Select_Remote(int profile)
        {
            byte[] report = Utils.New_Report(Constants.CMD_SET_REMOTE_IMAGE);
            report[3] = (byte)profile;
            if (USB.Write(ref report))
                Utils.Acknowledged();
        }
    }
}
