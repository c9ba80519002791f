/*
 * A plain Xamarin.Forms view that holds a banner size choice and starts with the accent color as
 * its background.
 */
using Xamarin.Forms;

namespace GarteVia.Classes
{
    public class AdBanner1 : View
    {
        /// <summary>
        /// Defaults to Standardbanner, the enum's first member, when never set.
        /// </summary>
        public Sizes Size { get; set; }

        public AdBanner1()
        {
            BackgroundColor = Color.Accent;
        }

        public enum Sizes
        {
            Standardbanner,
            LargeBanner,
            MediumRectangle,
            FullBanner,
            Leaderboard,
            SmartBannerPortrait
        }
    }
}
