// Stand-in for FFImageLoading.Transformations (not served here): written from the app's calls.
using FFImageLoading.Forms;

namespace FFImageLoading.Transformations
{
    // Crops the image to a circle with an optional border.
    public class CircleTransformation : ITransformation
    {
        public string BorderHexColor { get; set; }
        public double BorderSize { get; set; }
    }

    // Crops the image to the given width:height ratio with rounded corners.
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
        public double CropWidthRatio { get; set; } = 1;
        public double CropHeightRatio { get; set; } = 1;
        public string BorderHexColor { get; set; }
        public double BorderSize { get; set; }
    }
}
