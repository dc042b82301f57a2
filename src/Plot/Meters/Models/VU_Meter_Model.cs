/*
 * Holds an x-axis title and raises a property-change notification each time it is set, so bindings
 * refresh.
 */
using MELSALIX.Helper;

namespace MELSALIX.Plot.Meters.Models
{
    public class VU_Meter_Model : NotifyObjectBase
    {
        string _xaxis_title;
        public string XAxis_Title
        {
            get => _xaxis_title;
            set { _xaxis_title = value; OnPropertyChanged("XAxis_Title"); }
        }
    }
}
