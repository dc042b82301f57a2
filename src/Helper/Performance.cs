/*
 * Holds six stage names and six elapsed times in milliseconds for a window to bind to. Each setter
 * stores its value and raises PropertyChanged under the property's own name.
 */
namespace MELSALIX.Helper
{
    /// <summary>
    /// The six measured stages: their names and last elapsed times in milliseconds.
    /// </summary>
    public class Performance : NotifyObjectBase
    {
        string _description_0, _description_1, _description_2, _description_3, _description_4, _description_5;
        double _time_0, _time_1, _time_2, _time_3, _time_4, _time_5;

        /// <summary>
        /// The names passed to OnPropertyChanged must match the property names exactly, or bound
        /// text does not refresh.
        /// </summary>
        public string Description_0 { get => _description_0; set { _description_0 = value; OnPropertyChanged("Description_0"); } }
        public string Description_1 { get => _description_1; set { _description_1 = value; OnPropertyChanged("Description_1"); } }
        public string Description_2 { get => _description_2; set { _description_2 = value; OnPropertyChanged("Description_2"); } }
        public string Description_3 { get => _description_3; set { _description_3 = value; OnPropertyChanged("Description_3"); } }
        public string Description_4 { get => _description_4; set { _description_4 = value; OnPropertyChanged("Description_4"); } }
        public string Description_5 { get => _description_5; set { _description_5 = value; OnPropertyChanged("Description_5"); } }

        /// <summary>
        /// Each write raises a notification, even when the value is unchanged.
        /// </summary>
        public double Time_0 { get => _time_0; set { _time_0 = value; OnPropertyChanged("Time_0"); } }
        public double Time_1 { get => _time_1; set { _time_1 = value; OnPropertyChanged("Time_1"); } }
        public double Time_2 { get => _time_2; set { _time_2 = value; OnPropertyChanged("Time_2"); } }
        public double Time_3 { get => _time_3; set { _time_3 = value; OnPropertyChanged("Time_3"); } }
        public double Time_4 { get => _time_4; set { _time_4 = value; OnPropertyChanged("Time_4"); } }
        public double Time_5 { get => _time_5; set { _time_5 = value; OnPropertyChanged("Time_5"); } }
    }
}
