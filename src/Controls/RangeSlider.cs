/*
 * Draws a two-thumb range slider on a Canvas: a gray track, a blue bar between the thumbs, and two
 * Thumbs placed by Canvas.Left. Dragging a thumb turns its pixel change into a value change
 * through Value_Per_Pixel and clamps the result between Minimum, the other thumb's value and
 * Maximum. Every change to any of the four dependency properties, and every resize, calls
 * Arrange_Thumbs, which maps the values back to pixels with X_Of. Values set from outside are
 * clamped only when drawn, not when stored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MELSALIX.Controls
{
    /// <summary>
    /// A horizontal slider with two thumbs: LowerValue and UpperValue between Minimum and Maximum,
    /// the lower never above the upper. Both values bind two-way by default.
    /// </summary>
    public class RangeSlider : Canvas
    {
        const double thumb_width = 10;
        const double thumb_height = 20;

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(RangeSlider),
            new PropertyMetadata(0.0, Values_Changed));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(RangeSlider),
            new PropertyMetadata(100.0, Values_Changed));
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register("LowerValue", typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, Values_Changed));
        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register("UpperValue", typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, Values_Changed));

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double LowerValue { get => (double)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public double UpperValue { get => (double)GetValue(UpperValueProperty); set => SetValue(UpperValueProperty, value); }

        readonly Rectangle track = new Rectangle { Height = 4, Fill = Brushes.Gray };
        readonly Rectangle range = new Rectangle { Height = 4, Fill = Brushes.SteelBlue };
        readonly Thumb lower_thumb = new Thumb { Width = thumb_width, Height = thumb_height };
        readonly Thumb upper_thumb = new Thumb { Width = thumb_width, Height = thumb_height };

        public RangeSlider()
        {
            Height = thumb_height;
            MinWidth = 100;
            Background = Brushes.Transparent;
            Children.Add(track);
            Children.Add(range);
            Children.Add(lower_thumb);
            Children.Add(upper_thumb);
            // Both 4-pixel bars sit at (20 - 4) / 2 = 8, centred in the 20-pixel height.
            SetTop(track, (thumb_height - 4) / 2);
            SetTop(range, (thumb_height - 4) / 2);
            // With Minimum 0, Maximum 100 and a width of 110, travel is 100 and one pixel is one
            // unit, so dragging 5 pixels right from 20 gives 25, capped at UpperValue.
            lower_thumb.DragDelta += (s, e) =>
                LowerValue = Math.Min(UpperValue, Math.Max(Minimum, LowerValue + e.HorizontalChange * Value_Per_Pixel()));
            upper_thumb.DragDelta += (s, e) =>
                UpperValue = Math.Max(LowerValue, Math.Min(Maximum, UpperValue + e.HorizontalChange * Value_Per_Pixel()));
            SizeChanged += (s, e) => Arrange_Thumbs();
        }

        /// <summary>
        /// A thumb's left edge moves from 0 to the width less the thumb width. The floor of 1 keeps
        /// Value_Per_Pixel finite before layout, when ActualWidth is 0.
        /// </summary>
        double Travel() => Math.Max(1, ActualWidth - thumb_width);

        double Value_Per_Pixel() => (Maximum - Minimum) / Travel();

        /// <summary>
        /// Inverse of the drag mapping: with Minimum 0, Maximum 100 and travel 100, a value of 25
        /// puts the thumb's left edge at 25 pixels.
        /// </summary>
        double X_Of(double value) => (value - Minimum) / (Maximum - Minimum) * Travel();

        static void Values_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RangeSlider)d).Arrange_Thumbs();
        }

        void Arrange_Thumbs()
        {
            // An empty or reversed range would make X_Of divide by zero or mirror the thumbs, so
            // nothing moves.
            if (Maximum <= Minimum)
                return;
            // Clamped here so a thumb never leaves the track, even when a bound value lies outside
            // Minimum to Maximum.
            double lower = X_Of(Math.Max(Minimum, Math.Min(Maximum, LowerValue)));
            double upper = X_Of(Math.Max(Minimum, Math.Min(Maximum, UpperValue)));
            // Travel plus one thumb width equals ActualWidth once the slider is at least 11 pixels
            // wide.
            track.Width = Travel() + thumb_width;
            SetLeft(lower_thumb, lower);
            SetLeft(upper_thumb, upper);
            // The bar runs from the lower thumb's centre to the upper thumb's centre. Max(0, …)
            // keeps Width from going negative, which WPF does not accept.
            SetLeft(range, lower + thumb_width / 2);
            range.Width = Math.Max(0, upper - lower);
        }
    }
}
