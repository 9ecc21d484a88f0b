using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// A filled outline (points in 0..1 of the view's size) that stretches over its cell, drawn
    /// behind the cell's content in ControlColor.
    /// </summary>
    public abstract class BackgroundShapeView : ContentView
    {
        public static readonly BindableProperty ControlColorProperty = BindableProperty.Create(
            nameof(ControlColor), typeof(Color), typeof(BackgroundShapeView), Color.Default,
            propertyChanged: (b, o, n) => ((BackgroundShapeView)b).shape.Fill = new SolidColorBrush((Color)n));

        readonly Polygon shape = new Polygon { Aspect = Stretch.Fill };

        protected BackgroundShapeView(params double[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                shape.Points.Add(new Point(xy[i], xy[i + 1]));
            Content = shape;
            InputTransparent = true;
        }

        public Color ControlColor
        {
            get => (Color)GetValue(ControlColorProperty);
            set => SetValue(ControlColorProperty, value);
        }
    }

    /// <summary>
    /// A card background whose top-right corner is cut off diagonally.
    /// </summary>
    public class TopCutBackgroundView : BackgroundShapeView
    {
        public TopCutBackgroundView() : base(0, 0, 0.9, 0, 1, 0.2, 1, 1, 0, 1) { }
    }

    /// <summary>
    /// A background that ends on the right in a caret (arrow head) pointing right.
    /// </summary>
    public class RightCaretBackgroundView : BackgroundShapeView
    {
        public RightCaretBackgroundView() : base(0, 0, 0.8, 0, 1, 0.5, 0.8, 1, 0, 1) { }
    }
}
