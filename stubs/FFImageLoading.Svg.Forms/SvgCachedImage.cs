// Stand-in for FFImageLoading.Svg.Forms (not served): the SVG image view RatingUsPop shows.
namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
