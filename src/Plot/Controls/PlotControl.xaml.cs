using System.Windows;
using System.Windows.Controls;
using SciChart.Charting.Model.DataSeries;

namespace MELSALIX.Plot.Controls
{
    /// <summary>
    /// Interaction logic for PlotControl.xaml
    /// </summary>
    public partial class PlotControl : UserControl
    {
        /// <summary>
        /// The rolloverModifier field stays null until InitializeComponent runs, so touch named
        /// elements only after it.
        /// </summary>
        public PlotControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows one channel's response (dB at each frequency) on its line series.
        /// </summary>
        internal void Set_Response(int channel, double[] frequencies, double[] dB)
        {
            var data = new XyDataSeries<double, double>(0);
            data.Append(frequencies, dB);
            sciChartSurface.RenderableSeries[channel].DataSeries = data;
        }
    }
}
