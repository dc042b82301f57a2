/*
 * Shows six column-chart level meters, each with a tooltip giving its level relative to 60 to two
 * decimals. A level becomes a run of unit-height columns from x = -59 upward, replacing that
 * meter's data series. The same call updates the matching Meter element's tooltip. Once loaded,
 * the control seeds all six meters with random levels. The constructor also stores the meter
 * number passed to it.
 */
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using MELSALIX.Plot.Meters.Models;

using Apex.MVVM;


namespace MELSALIX.Plot.Meters
{
    /// <summary>
    /// Interaction logic for VuMeter_2.xaml
    /// </summary>
    public partial class VuMeter_2 : UserControl
    {
        public VuMeter_2(int _which_meter)
        {
            InitializeComponent();

            which_meter = _which_meter;

            Loaded += (s, e) =>
            {
                //  initialize meters
                updateMeter(0, rnd.Next(0, 65));
                updateMeter(1, rnd.Next(5, 62));
                updateMeter(2, rnd.Next(5, 62));
                updateMeter(3, rnd.Next(5, 62));
                updateMeter(4, rnd.Next(5, 62));
                updateMeter(5, rnd.Next(5, 62));
            };

            for (int i = 0; i != 6; i++)
            {
                increment[i] = i + 1;
            }
        }

        /// <summary>
        /// Sized for six meters; after construction, increment holds 1 to 6.
        /// </summary>
        int[] increment = new int[6];
        int[] last_val = new int[6];
        private int which_meter;

        Random rnd = new Random();

        public string Meter_Tooltip_1 { get; set; }

        /// <summary>
        /// The cast truncates toward zero, so 62.9 draws 62 columns while the tooltip keeps the
        /// fraction.
        /// </summary>
        internal void updateMeter(int meter, double val)
        {
            int points = (int)val;
            string tooltip;

            // Levels above 60 get an explicit plus sign: 62.5 shows +2.50, 60 shows 0.00 and 55.25
            // shows -4.75.
            if (val - 60 > 0)
                tooltip = string.Format("+{0:f2}", val - 60);
            else
                tooltip = string.Format("{0:f2}", val - 60);

            // Same clamping as the other meter control: 0 to 70 columns, with 1 drawn as 0.
            points = points < 0 ? 0 : points;
            points = points == 1 ? 0 : points;
            points = points > 70 ? 70 : points;

            XyDataSeries<double, double> _theSourceData = new XyDataSeries<double, double>(0);
            double[] xValues = new double[points];
            double[] yValues = new double[points];

            for (int i = 0; i != points; i++)
            {
                xValues[i] = -59 + i;
                yValues[i] = 1;
            }

            _theSourceData.Append(xValues, yValues);

            // Meter numbers outside 0 to 5 change neither a series nor a tooltip.
            switch (meter)
            {
                case 0:
                    columnSeries0.DataSeries = _theSourceData;
                    Meter_1.ToolTip = tooltip;
                    break;

                case 1:
                    columnSeries1.DataSeries = _theSourceData;
                    Meter_2.ToolTip = tooltip;
                    break;

                case 2:
                    columnSeries2.DataSeries = _theSourceData;
                    Meter_3.ToolTip = tooltip;
                    break;

                case 3:
                    columnSeries3.DataSeries = _theSourceData;
                    Meter_4.ToolTip = tooltip;
                    break;

                case 4:
                    columnSeries4.DataSeries = _theSourceData;
                    Meter_5.ToolTip = tooltip;
                    break;

                case 5:
                    columnSeries5.DataSeries = _theSourceData;
                    Meter_6.ToolTip = tooltip;
                    break;
            }
        }
    }
}
