/*
 * Colors each meter column by its x position, in four bands. Before drawing, SciChart passes the
 * series to OnBeginSeriesDraw, which caches its data. The fill and stroke overrides then use that
 * cache to look up the x value for each point index. The constructor reads the four band colors
 * from application settings, converting each setting string once to a Brush and once to a Color.
 * Each setting must therefore be text that both converters accept.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;
using System.Windows;
using SciChart.Charting.Visuals.Axes.LabelProviders;

namespace MELSALIX.Plot.Meters
{
	public class VuPaletteProvider : IStrokePaletteProvider, IPaletteProvider, IFillPaletteProvider
	{
		private XyDataSeries<double, double> _theSourceData;

		Brush level_0_brush;
		Brush level_1_brush;
		Brush level_2_brush;
		Brush level_3_brush;

		Color level_0_color;
		Color level_1_color;
		Color level_2_color;
		Color level_3_color;

		public void OnBeginSeriesDraw(IRenderableSeries series)
		{
			// The explicit cast requires a double/double XyDataSeries; any other series type
			// throws here.
			this._theSourceData = (XyDataSeries<double, double>)series.DataSeries;
		}

		public VuPaletteProvider ()
		{
			var color_converter = new ColorConverter();
			var brush_converter = new BrushConverter();

			level_0_brush = (Brush)brush_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_0_brush);
			level_1_brush = (Brush)brush_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_1_brush);
			level_2_brush = (Brush)brush_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_2_brush);
			level_3_brush = (Brush)brush_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_3_brush);

			level_0_color = (Color)color_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_0_brush);
			level_1_color = (Color)color_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_1_brush);
			level_2_color = (Color)color_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_2_brush);
			level_3_color = (Color)color_converter.ConvertFrom(MELSALIX.Properties.Settings.Default.Meter_level_3_brush);
		}

		public Brush OverrideFillBrush(IRenderableSeries rSeries, int index, IPointMetadata metadata)
		{
			// With columns at x = -59 + i, bars 0 to 28 take level 0, 29 to 46 level 1, 47 to 52
			// level 2, and 53 onward level 3.
			if (this._theSourceData.XValues[index] < -30)
				return level_0_brush;
			
			 if (this._theSourceData.XValues[index] < -12)
				return level_1_brush;

			if (this._theSourceData.XValues[index] < -6)
				return level_2_brush;

			return level_3_brush;
		}

		public Color? OverrideStrokeColor(IRenderableSeries series, int index, IPointMetadata metadata)
		{
			// Uses the same thresholds as the fill, so a band boundary must be changed in both
			// methods.
			if (this._theSourceData.XValues[index] < -30)
				return level_0_color;


			if (this._theSourceData.XValues[index] < -12)
				return level_1_color;

			if (this._theSourceData.XValues[index] < -6)
				return level_2_color;

			return level_3_color;
		}
	}
}
