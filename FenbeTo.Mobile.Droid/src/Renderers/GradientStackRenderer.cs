/*
 * Android renderer for GradientStack that paints a left-to-right color gradient behind the stack's
 * children. OnElementChanged copies StartColor and EndColor from the element when it is first
 * attached. DispatchDraw then fills the whole canvas with a linear gradient between those colors
 * before the base class draws the children on top.
 */
using System;
using Android.Content;
using Android.Graphics;
using FenbeTo.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(GradientStack), typeof(FenbeTo.Mobile.Droid.Renderers.GradientStackRenderer))]

namespace FenbeTo.Mobile.Droid.Renderers
{
    public class GradientStackRenderer : VisualElementRenderer<StackLayout>
    {
        public GradientStackRenderer(Context context) : base(context) { }

        #region Properties

        private Xamarin.Forms.Color StartColor { get; set; }
        private Xamarin.Forms.Color EndColor { get; set; }

        #endregion

        protected override void DispatchDraw(Canvas canvas)
        {
            // The gradient runs along x from 0 to the view's Width at y 0, so every row looks the
            // same: StartColor at the left edge and EndColor at the right.
            var gradient = new LinearGradient(
                0,
                0,
                Width,
                0,
                StartColor.ToAndroid(),
                EndColor.ToAndroid(),
                Shader.TileMode.Mirror);
            var paint = new Paint()
            {
                Dither = true,
            };
            paint.SetShader(gradient);
            canvas.DrawPaint(paint);
            // Drawing the children after the paint keeps them above the gradient.
            base.DispatchDraw(canvas);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);

            // Colors are read only on first attach; a replaced or missing element leaves them
            // unchanged.
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }

            // If the element is not a GradientStack, frame is null, and the caught exception
            // leaves the colors as they were.
            try
            {
                var frame = e.NewElement as GradientStack;
                StartColor = frame.StartColor;
                EndColor = frame.EndColor;
            }
            catch (Exception)
            {

            }
        }
    }
}
