/*
 * Draws an SVG from the assembly's embedded resources, chosen by ControlPath, onto a SkiaSharp
 * canvas and scales it to fit the canvas's shorter side. Each PaintSurface event stores the canvas
 * and its pixel size in fields. Draw then reloads the SVG, clears the canvas to transparent and
 * draws the picture. If the resource is missing, the canvas is only cleared. Draw depends on those
 * fields, so it needs a paint to have happened first.
 */
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using System;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
namespace FenbeTo.Mobile.Controls
{
    public class TrophyView : SKCanvasView
    {
        private SKSvg svg;
        private int width;
        private int height;
        private SKCanvas canvas;

        public BindableProperty ControlPathProperty = BindableProperty.Create(nameof(ControlPath), typeof(string), typeof(TrophyView), default(string), BindingMode.OneWay);

        public string ControlPath
        {
            get { return (string)GetValue(ControlPathProperty); }
            set
            {
                // Ordinal comparison: equal strings, or two nulls, skip SetValue and the
                // notification.
                if (string.Equals(ControlPath, value, StringComparison.Ordinal))
                    return;

                SetValue(ControlPathProperty, value);
                OnPropertyChanged(nameof(ControlPath));
            }
        }


        public TrophyView()
        {
            BackgroundColor = Color.Transparent;
            PaintSurface += Handle_PaintSurface;
            EnableTouchEvents = true;
        }

        private static Stream GetImageStream(string svgName)
        {
            // The resource name is "FenbeTo.Mobile.images." plus the given name, so ControlPath
            // must match the embedded file name, including its extension.
            // GetManifestResourceStream returns null when no resource has that name.
            return typeof(Mobile.Views.MainTabbedPage).GetTypeInfo().Assembly.GetManifestResourceStream("FenbeTo.Mobile.images." + svgName);
        }

        void LoadSvg()
        {
            // A fresh SKSvg is made on each load, so no picture from an earlier path carries over.
            this.svg = new SKSvg();
            using (var stream = GetImageStream(ControlPath))
            {
                // A missing resource leaves svg null, which Draw treats as nothing to draw after
                // clearing.
                if (stream == null)
                {
                    this.svg = null;
                    return;
                }
                svg.Load(stream);
            }
        }

        void Handle_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var surface = e.Surface;
            this.canvas = surface.Canvas;
            this.width = e.Info.Width;
            this.height = e.Info.Height;
            this.Draw();
        }

        private void Draw()
        {
            LoadSvg();
            canvas.Clear(SKColors.Transparent);
            if (svg == null)
                return;


            // minSide is an int and maxSide a float, so the division is in floating point.
            // Example: a 300 by 200 pixel canvas and a 100 by 50 cull rect give 200 / 100 = 2, so
            // the SVG is drawn at 200 by 100.
            var minSide = Math.Min(width, height);
            var maxSide = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
            var scale = minSide / maxSide;
            var matrix = SKMatrix.MakeScale(scale, scale);
            // The picture is drawn from the canvas origin, so it is anchored top-left rather than
            // centered.
            canvas.DrawPicture(svg.Picture, ref matrix);

        }

        private static void RedrawCanvas(BindableObject bindable, object oldValue, object newValue)
        {
            // Compares the two object references, not the string contents.
            if (oldValue != newValue)
            {
                // Draw uses the canvas and size stored by the latest PaintSurface, so this path
                // needs a prior paint.
                TrophyView view = (TrophyView)bindable;
                view.LoadSvg();
                view.Draw();
            }
        }
    }
}
