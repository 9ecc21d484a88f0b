using System.Collections.Generic;
using System.Linq;
using FenbeTo.Mobile.Views.Home.Templates;
using Microcharts;
using SkiaSharp;

namespace FenbeTo.Mobile.Extensions
{
    public static class ChartExtensions
    {
        // The app's gradient colours (App.xaml Grad*), slowest range first.
        static readonly SKColor[] palette =
        {
            SKColor.Parse("#00FF1B"), SKColor.Parse("#5DFF00"), SKColor.Parse("#C7FF00"),
            SKColor.Parse("#FFBD00"), SKColor.Parse("#FF5500"), SKColor.Parse("#FF0000"),
        };

        /// <summary>
        /// One pie slice per item, labelled with its name and percentage.
        /// </summary>
        public static IEnumerable<ChartEntry> ToMicroCharts(this List<PieData> data)
        {
            return data.Select((item, i) => new ChartEntry((float)item.Percentage)
            {
                Label = item.YName,
                ValueLabel = $"{item.Percentage:0.#}%",
                Color = palette[i % palette.Length],
            }).ToList();
        }
    }
}
