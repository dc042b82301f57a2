/*
 * Each color callback returns green for every data point, whatever its values, so a series using
 * this provider draws entirely green. OnBeginSeriesDraw is empty because there is no per-draw
 * state to reset.
 */
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;
using System.Windows.Media;

namespace MELSALIX.Plot
{
    #region Palette Provider

    public class CursorPaletteProvider : IPaletteProvider
    {
        public Color? GetColor(IRenderableSeries series, double xValue, double yValue)
        {
            return Colors.Green;
        }

        public void OnBeginSeriesDraw(IRenderableSeries rSeries)
        {
        }

        public Color? OverrideColor(IRenderableSeries series, double xValue, double yValue, double zValue)
        {
            return Colors.Green;
        }

        public Color? OverrideColor(IRenderableSeries series, double xValue, double openValue, double highValue,
            double lowValue, double closeValue)
        {
            return Colors.Green;
        }


    }

    #endregion
}
