using System.Windows;
using System.Windows.Controls;
using MELSALIX.Plot.Interfaces;
using SciChart.Charting.Visuals.Annotations;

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
    }
}
