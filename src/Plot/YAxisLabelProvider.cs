using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using System;

namespace MELSALIX.Plot
{
    public class YAxisLabelProvider : LabelProviderBase
    {
        /// <summary>
        /// Override of the basic cursor label and tooltip label formatter. Formats the axis value without decimals
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public override string FormatCursorLabel(IComparable dataValue)
        {
            // Cursor readings use the same whole-number format as the axis labels, so 12.7 shows
            // as "13". The current culture sets the minus sign and digits.
            return Convert.ToDouble(dataValue).ToString("F0");
        }


        /// <summary>
        /// Override of the default axis label formatter. Formats the axis value without decimals
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public override string FormatLabel(IComparable dataValue)
        {
            return Convert.ToDouble(dataValue).ToString("F0");
        }
    }
}
