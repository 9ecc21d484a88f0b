// Stand-in for SkiaSharp.Extended.Svg (not served here): written from the app's calls; the SVG is
// read by the served Svg.Skia package.
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        public SKPicture Picture { get; private set; }

        public SKPicture Load(Stream stream)
        {
            var reader = new global::Svg.Skia.SKSvg();
            return Picture = reader.Load(stream);
        }
    }
}
