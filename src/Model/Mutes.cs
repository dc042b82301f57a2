using System.Windows.Input;
using MELSALIX.Helper;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// Mutes of the six outputs (MuteNoSlewAlg1..6mute, consecutive parameters: 0 mutes, 1.0
    /// passes) and the Mute All button.
    /// </summary>
    public class Mutes : NotifyObjectBase
    {
        MainViewModel vm;
        bool _temporary_mute;

        public ICommand Button_Mute_All { get; }

        public Mutes(MainViewModel _vm)
        {
            vm = _vm;
            Button_Mute_All = new RelayCommand(Execute_Mute_All);
        }

        /// <summary>
        /// While true all six outputs are muted.
        /// </summary>
        public bool Temporary_Mute
        {
            get => _temporary_mute;
            set
            {
                _temporary_mute = value;
                byte[] word = Utils.FloatToByteArray(value ? 0 : 1);
                byte[] words = new byte[24];
                for (int i = 0; i != 6; i++)
                    word.CopyTo(words, 4 * i);
                Utils.SafeLoad_Addr_Data_M(DSP_Constants.MuteNoSlewAlg1mute, 6, words, false);
                OnPropertyChanged("Temporary_Mute");
            }
        }

        /// <summary>
        /// The button shows "Mute All" while the outputs play and "Unmute All" while muted.
        /// </summary>
        private void Execute_Mute_All(object obj)
        {
            bool mute = vm.Mute_All_Content == "Mute All";
            Temporary_Mute = mute;
            vm.Mute_All_Content = mute ? "Unmute All" : "Mute All";
            vm.OnPropertyChanged("Mute_All_Content");
        }
    }
}
