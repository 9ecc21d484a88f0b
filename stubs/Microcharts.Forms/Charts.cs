// Stand-in for Microcharts and Microcharts.Forms (not served here): written from the app's calls.
using System.Collections.Generic;
using SkiaSharp;
using Xamarin.Forms;

namespace Microcharts
{
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
        public bool IsAnimated { get; set; }
        public float MaxValue { get; set; }
    }

    /// <summary>
    /// Draws nothing in this stub, unlike Microcharts, whose PieChart renders its entries as
    /// slices.
    /// </summary>
    public class PieChart : Chart
    {
    }
}

namespace Microcharts.Forms
{
    // The view that shows a Chart.
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty =
            BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView));

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }
    }
}
