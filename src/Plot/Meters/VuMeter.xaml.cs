/*
 * Drives a panel of column-chart level meters. Each level becomes a run of unit-height columns
 * starting at x = -59, and that new data series replaces the one on the matching column series.
 * Once the control is loaded, six meters are seeded with random levels. SetMeters pushes one level
 * to all six meters. incMeter animates one meter by stepping its stored level up or down, with
 * every meter sharing one direction flag. Every path ends in updateMeter, which builds a fresh
 * series on each call.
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
	/// Interaction logic for VuMeter.xaml
	/// </summary>
	public partial class VuMeter : UserControl
	{
        public VuMeter()
        {
            InitializeComponent();

            // Seeding waits for Loaded. Meter 0 gets 0 to 64 columns and the others 5 to 61,
            // because Random.Next excludes its upper bound.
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

            // Meter n steps by n + 1 on each incMeter call; entries 6 and 7 stay 0, so those
            // meters would not move.
            for (int i = 0; i != 6; i++)
            {
                increment[i] = i + 1;
            }
        }

        Random rnd = new Random();
        /// <summary>
        /// One flag is shared by all meters, so whichever meter hits a bound reverses the direction
        /// for all of them.
        /// </summary>
        bool direction = true;
        object thisLock = new object();
        int[] increment = new int[8];
        int[] last_val = new int[8];
        public void SetMeters (int val)
        {
            updateMeter(0, val);
            updateMeter(1, val);
            updateMeter(2, val);
            updateMeter(3, val);
            updateMeter(4, val);
            updateMeter(5, val);
        }

        /// <summary>
        /// Draws the stored level first, then steps it. For example, at 63 with step 3 it draws 63
        /// and moves to 66; that is above 65, so the level is pinned to 64 and the direction flips
        /// to down. Going down, a level below 0 is pinned to 0 and the direction flips back up.
        /// </summary>
        void incMeter (int meter)
        {
            if (direction)
            {
                updateMeter(meter, last_val[meter]);
                last_val[meter] += increment[meter];
                if (last_val[meter] > 65)
                {
                    last_val[meter] = 64;
                    direction = false;
                }
            }
            else
            {
                updateMeter(meter, last_val[meter]);
                last_val[meter] -= increment[meter];
                if (last_val[meter] < 0)
                {
                    last_val[meter] = 0;
                    direction = true;
                }
            }
        }

        /// <summary>
        /// Clamps the level to 0..70, with 1 also drawn as 0. It then makes one column of height 1
        /// per level at x = -59, -58 and so on. A level of 3 gives columns at -59, -58 and -57, and
        /// 70 reaches x = 10.
        /// </summary>
        internal void updateMeter (int meter, int points)
        {
            points = points < 0 ? 0 : points;
            points = points == 1 ? 0 : points;
            points = points > 70 ? 70 : points;

            XyDataSeries<double, double>  _theSourceData = new XyDataSeries<double, double>(0);
            double[] xValues = new double[points];
            double[] yValues = new double[points];

            for (int i = 0; i != points; i++)
            {
                xValues[i] = -59 + i;
                yValues[i] = 1;
            }

            _theSourceData.Append(xValues, yValues);

            // The new series replaces the old one on each call; meter numbers outside 0 to 7 build
            // data but show nothing.
            switch (meter)
            {
                case 0:
                    columnSeries0.DataSeries = _theSourceData;
                    break;

                case 1:
                    columnSeries1.DataSeries = _theSourceData;
                    break;

                case 2:
                    columnSeries2.DataSeries = _theSourceData;
                    break;

                case 3:
                    columnSeries3.DataSeries = _theSourceData;
                    break;
                case 4:
                    columnSeries4.DataSeries = _theSourceData;
                    break;

                case 5:
                    columnSeries5.DataSeries = _theSourceData;
                    break;

                case 6:
                    columnSeries6.DataSeries = _theSourceData;
                    break;

                case 7:
                    columnSeries7.DataSeries = _theSourceData;
                    break;
            }
        }
    }
}
