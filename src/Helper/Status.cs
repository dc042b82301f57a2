namespace MELSALIX.Helper
{
    /// <summary>
    /// The second status line of the main window, written by the tools (flash, firmware, reset).
    /// </summary>
    public class Status : NotifyObjectBase
    {
        string _status_2 = "";
        public string Status_2
        {
            get => _status_2;
            set
            {
                _status_2 = value;
                OnPropertyChanged("Status_2");
            }
        }
    }
}
