/*
 * Pins the text of the plot's axis and cursor labels and the frequency axis's ticks.
 */
using System.Globalization;
using System.Linq;
using MELSALIX.Plot;
using MELSALIX.Plot.Meters;
using Xunit;

namespace MELSALIX.Tests
{
    public class PlotProviderTests
    {
        public PlotProviderTests()
        {
            // The expected strings use '.' as the decimal point, so every test runs under the
            // invariant culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void Frequency_labels_switch_to_kilohertz_from_1000()
        {
            var x = new XAxisLabelProvider();
            Assert.Equal("500", x.FormatLabel(500.0));
            Assert.Equal("2K", x.FormatLabel(2000.0));
            Assert.Equal("20K", x.FormatLabel(20000.0));
            // Cursor labels differ from axis labels: below 1000 they keep one decimal, and above
            // it they use a lower-case k with one decimal, as in 1.5k.
            Assert.Equal("999.0", x.FormatCursorLabel(999.0));
            Assert.Equal("1.5k", x.FormatCursorLabel(1500.0));
        }

        [Fact]
        public void Gain_and_meter_labels_are_whole_numbers()
        {
            var y = new YAxisLabelProvider();
            Assert.Equal("13", y.FormatLabel(12.7));
            Assert.Equal("-6", y.FormatCursorLabel(-6.2));
            var meter = new YAxis_Meter_Label_Provider();
            // 2.5 gives 2 and 3.5 gives 4, so halves round to the even neighbour, while the
            // meter's axis labels keep their decimals.
            Assert.Equal("2", meter.FormatCursorLabel(2.5));
            Assert.Equal("4", meter.FormatCursorLabel(3.5));
            Assert.Equal("-12.5", meter.FormatLabel(-12.5));
        }

        [Fact]
        public void Ticks_run_from_10_Hz_to_20_kHz_with_minor_ticks_between_the_major_ones()
        {
            var ticks = new PlotTickProvider();
            // The providers are called with a null axis, so neither needs it to give its ticks.
            var major = ticks.GetMajorTicks(null);
            var minor = ticks.GetMinorTicks(null);
            Assert.Equal(new double[] { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 }, major);
            Assert.All(minor, m => Assert.InRange(m, 10, 20000));
            Assert.Empty(minor.Intersect(major));
            Assert.Equal(minor.OrderBy(m => m), minor);
        }
    }
}
