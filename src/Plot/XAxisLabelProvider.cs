using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using System;

namespace MELSALIX.Plot
{
    public class XAxisLabelProvider : LabelProviderBase
    {
        /// <summary>
        /// Override of the basic cursor label and tooltip label formatter. Formats the frequency with one decimal,
        /// in kilohertz with a "k" suffix from 1000 upwards
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public override string FormatCursorLabel(IComparable dataValue)
        {
            double freq = Convert.ToDouble(dataValue);

            // From 1000 upward the value is shown in thousands with one decimal. 1500 becomes
            // "1.5k", and 999 stays "999.0". The decimal separator follows the current culture.
            if (freq >= 1000)
            {
                return string.Format("{0:f1}{1}", freq / 1000.0, "k");
            }
            else
            {
                return string.Format(@"{0:f1}", freq);
            }
        }


        /// <summary>
        /// Override of the default axis label formatter. Formats the frequency without decimals,
        /// in kilohertz with a "K" suffix from 1000 upwards
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public override string FormatLabel(IComparable dataValue)
        {
            double freq = Convert.ToDouble(dataValue);

            if (freq >= 1000)
            {
                // Rounds to whole thousands, so 1500 also reads "2K". All major ticks above 1000
                // are whole thousands, so axis labels stay exact.
                return string.Format("{0:f0}{1}", freq / 1000.0, "K");
            }
            else
            {
                return freq.ToString(@"f0");
            }
        }
    }
}
