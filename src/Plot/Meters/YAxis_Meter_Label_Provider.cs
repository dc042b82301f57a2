/*
 * Formats y-axis values: axis labels print the value as a double, cursor labels as a whole number.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;
using System.Windows;
using SciChart.Charting.Visuals.Axes.LabelProviders;

namespace MELSALIX.Plot.Meters
{
	public class YAxis_Meter_Label_Provider : LabelProviderBase
	{
		public override string FormatCursorLabel(IComparable dataValue)
		{
			// Convert.ToInt32 rounds a double to the nearest integer with ties to even, so 2.5
			// shows as 2 and 3.5 as 4.
			return Convert.ToInt32(dataValue).ToString();
		}

		public override string FormatLabel(IComparable dataValue)
		{
			return Convert.ToDouble(dataValue).ToString();
		}
	}
}
