using System;
using System.Globalization;
using System.Windows.Input;
using MELSALIX.Helper;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// The master gain of the six outputs, in dB, sent to their SWGain1940DB targets.
    /// </summary>
    public class Gain_6 : NotifyObjectBase
    {
        MainViewModel vm;
        double _master_gain = 0;

        static readonly int[] targets =
        {
            DSP_Constants.SWGain1940DBAlg1target, DSP_Constants.SWGain1940DBAlg2target, DSP_Constants.SWGain1940DBAlg3target,
            DSP_Constants.SWGain1940DBAlg4target, DSP_Constants.SWGain1940DBAlg5target, DSP_Constants.SWGain1940DBAlg6target
        };

        public ICommand Button_Up_Volume { get; }
        public ICommand Button_Down_Volume { get; }

        public Gain_6(MainViewModel _vm)
        {
            vm = _vm;
            Button_Up_Volume = new RelayCommand(Execute_Up_Volume);
            Button_Down_Volume = new RelayCommand(Execute_Down_Volume);
        }

        public double Master_Gain_Min => Constants.Master_Gain_Min;
        public double Master_Gain_Max => Constants.Master_Gain_Max;

        /// <summary>
        /// Kept within Master_Gain_Min..Master_Gain_Max; each set sends it to the six outputs.
        /// </summary>
        public double Master_Gain
        {
            get => _master_gain;
            set
            {
                _master_gain = Math.Min(Constants.Master_Gain_Max, Math.Max(Constants.Master_Gain_Min, value));
                OnPropertyChanged("Master_Gain");
                byte[] word = Gain_Word();
                foreach (int target in targets)
                    Utils.SafeLoad_Addr_Data_M(target, 1, word, false);
            }
        }

        /// <summary>
        /// The gain as the DSP's linear 5.23 word.
        /// </summary>
        byte[] Gain_Word()
        {
            return Utils.FloatToByteArray(Math.Pow(10, _master_gain / 20));
        }

        /// <summary>
        /// Writes the current gain into the six targets of Utils.WorkingImage, so the image written
        /// next boots at this gain.
        /// </summary>
        public void Force_Boot_Gain()
        {
            byte[] word = Gain_Word();
            foreach (int target in targets)
                Array.Copy(word, 0, Utils.WorkingImage, Constants.image_offset + 4 * target, 4);
        }

        public string Header => "#Gain_6,Master_Gain," + Constants.Line_Terminator;

        public string Serialize
        {
            get => string.Format(CultureInfo.InvariantCulture, "Gain_6,{0:f1},", _master_gain) + Constants.Line_Terminator;
            set
            {
                string[] fields = value.Split(Constants.Seperator);
                if (fields[0] != "Gain_6")
                    throw new Exception("Invalid Format for Gain_6");
                Master_Gain = Double.Parse(fields[1], CultureInfo.InvariantCulture);
            }
        }

        private void Execute_Up_Volume(object obj)
        {
            Master_Gain = Master_Gain + 1;
        }

        private void Execute_Down_Volume(object obj)
        {
            Master_Gain = Master_Gain - 1;
        }
    }
}
