/*
 * Fills the chart view declared in XAML with a fixed three-slice Microcharts pie of sample monthly
 * values, each slice with its own label, value text and colour. InitializeComponent must run first
 * because it creates chartView.
 */
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MiniAttendanceView : ContentView
    {
        public MiniAttendanceView()
        {
            InitializeComponent();
            var entries = new[]{
                new ChartEntry(200){
                        Label="January",
                        ValueLabel="200",
                        Color = SKColor.Parse("#266489")
                    },
                new ChartEntry(400){
                        Label="February",
                        ValueLabel="400",
                        Color = SKColor.Parse("#68B9C0")
                    },
                    new ChartEntry(-100){
                        Label="March",
                        ValueLabel="-100",
                         Color = SKColor.Parse("#90D585")
                    }};
            this.chartView.Chart = new PieChart { Entries = entries };

        }
    }
}
