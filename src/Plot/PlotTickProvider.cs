using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;
using System.Collections.Generic;

namespace MELSALIX.Plot
{
    /// <summary>
    /// Configures which ticks are Major and Minor on the axis.
    /// Usually this is calculated automatically by the tick provider, however you can override this behaviour and
    /// provide custom sets of Major and Minor ticks on an axis
    /// </summary>
    public class PlotTickProvider : TickProvider<double>
    {
        /// <summary>
        /// Override of the base GetMajorTicks, allowing you to set what ticks are major eg 0, 100, 1000, 10000
        /// </summary>
        /// <param name="axis"></param>
        /// <returns></returns>
        public override IList<double> GetMajorTicks(IAxisParams axis)
        {
            // Fixed 1-2-5 steps per decade from 10 to 20000, returned unchanged whatever the axis
            // range or zoom level.
            return new double[]
            {
                10, 20, 50,
                100, 200, 500,
                1000, 2000, 5000,
                10000, 20000
            };
        }

        /// <summary>
        /// Override of the basic GetMinorTicks, used in conjunction with GetMajorTicks
        /// This override allows you to provide your own minor ticks if desired, overriding the default behaviour
        /// </summary>
        /// <param name="axis"></param>
        /// <returns></returns>
        public override IList<double> GetMinorTicks(IAxisParams axis)
        {
            // Fills the gaps between major ticks. 10 to 20 gets 12, 14, 16 and 18, while 20 to 50
            // gets only 30 and 40. Nothing lies between 18000 and 20000.
            return new double[]
            {
                12,14,16,18,30,40,60,70,80,90,120,140,160,180,300,400,600,700,800,900,1200,1400,1600,1800,3000,4000,6000,7000,8000,9000,12000,14000,16000,18000
            };
        }
    }
}
