using System.Windows.Controls;

namespace MELSALIX.Controls
{
    /// <summary>
    /// The band controls of one EQ tab; the tab names its two channels.
    /// </summary>
    public partial class PEQ_Bands : UserControl
    {
        public PEQ_Bands()
        {
            InitializeComponent();
        }

        public string Channel_1_Header
        {
            get => (string)group_ch1.Header;
            set => group_ch1.Header = value;
        }

        public string Channel_2_Header
        {
            get => (string)group_ch2.Header;
            set => group_ch2.Header = value;
        }
    }
}
