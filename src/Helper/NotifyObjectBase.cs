using System.ComponentModel;

namespace MELSALIX.Helper
{
    /// <summary>
    /// Base of the bindable parts: raises PropertyChanged by name. OnPropertyChanged is public
    /// because other parts refresh a property they changed from outside.
    /// </summary>
    public class NotifyObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
