// Stand-in for the SciChart charting library (a renderer), which no package registry here
// serves. It holds the series, axes, providers and modifiers the program gives it, so that the
// program's code runs, but it draws nothing. Only the members the program uses are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using SciChart.Charting.Visuals.PaletteProviders;
using SciChart.Charting.Visuals.RenderableSeries;

[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.Axes")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.Visuals.RenderableSeries")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "SciChart.Charting.ChartModifiers")]

namespace SciChart.Charting.Model.DataSeries
{
    public interface IPointMetadata
    {
    }

    public interface IDataSeries
    {
        int Count { get; }
    }

    public class DataSeries<TX, TY> : IDataSeries
    {
        public List<TX> XValues { get; } = new List<TX>();
        public List<TY> YValues { get; } = new List<TY>();
        public int Count => XValues.Count;
    }

    public class XyDataSeries<TX, TY> : DataSeries<TX, TY>
    {
        public XyDataSeries(int fifo_capacity)
        {
        }

        public void Append(IEnumerable<TX> x_values, IEnumerable<TY> y_values)
        {
            XValues.AddRange(x_values);
            YValues.AddRange(y_values);
        }
    }
}

namespace SciChart.Charting.Visuals.PaletteProviders
{
    public interface IPaletteProvider
    {
        void OnBeginSeriesDraw(IRenderableSeries series);
    }

    public interface IStrokePaletteProvider : IPaletteProvider
    {
        Color? OverrideStrokeColor(IRenderableSeries series, int index, IPointMetadata metadata);
    }

    public interface IFillPaletteProvider : IPaletteProvider
    {
        Brush OverrideFillBrush(IRenderableSeries series, int index, IPointMetadata metadata);
    }
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }
    }

    /// <summary>
    /// Nothing in this stub ever calls the PaletteProvider or uses Stroke, unlike SciChart, which
    /// asks the palette provider for colours, point by point, while it draws a series.
    /// </summary>
    public abstract class BaseRenderableSeries : FrameworkElement, IRenderableSeries
    {
        public IDataSeries DataSeries { get; set; }
        public IPaletteProvider PaletteProvider { get; set; }
        public Color Stroke { get; set; }
    }

    public class FastColumnRenderableSeries : BaseRenderableSeries
    {
    }

    public class FastLineRenderableSeries : BaseRenderableSeries
    {
    }
}

namespace SciChart.Charting.Visuals.Axes
{
    public interface IAxisParams
    {
    }

    public class NumericAxis : FrameworkElement, IAxisParams
    {
        /// <summary>
        /// The stub never calls the label or tick provider, unlike SciChart, whose axis takes its
        /// labels and tick positions from them when it draws.
        /// </summary>
        public LabelProviderBase LabelProvider { get; set; }
        public TickProvider<double> TickProvider { get; set; }
        public string AxisTitle { get; set; }
    }
}

namespace SciChart.Charting.Visuals.Axes.LabelProviders
{
    public abstract class LabelProviderBase
    {
        public abstract string FormatLabel(IComparable dataValue);

        public virtual string FormatCursorLabel(IComparable dataValue)
        {
            return FormatLabel(dataValue);
        }
    }
}

namespace SciChart.Charting.Numerics.TickProviders
{
    public abstract class TickProvider<T>
    {
        public abstract IList<T> GetMajorTicks(IAxisParams axis);
        public abstract IList<T> GetMinorTicks(IAxisParams axis);
    }
}

namespace SciChart.Charting.ChartModifiers
{
    public abstract class ChartModifierBase : FrameworkElement
    {
    }

    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        public Collection<ChartModifierBase> ChildModifiers { get; } = new Collection<ChartModifierBase>();
    }

    /// <summary>
    /// The body is empty here, so no rollover line or tooltip appears, unlike SciChart's
    /// RolloverModifier, which shows the series values under the mouse.
    /// </summary>
    public class RolloverModifier : ChartModifierBase
    {
    }
}

namespace SciChart.Charting.Visuals
{
    /// <summary>
    /// Holds what a chart is made of; the stand-in has no template, so it shows nothing.
    /// </summary>
    public class SciChartSurface : Control
    {
        public ObservableCollection<IRenderableSeries> RenderableSeries { get; } = new ObservableCollection<IRenderableSeries>();
        public NumericAxis XAxis { get; set; }
        public NumericAxis YAxis { get; set; }
        public ChartModifierBase ChartModifier { get; set; }
    }
}
