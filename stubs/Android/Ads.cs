// Stand-in for Google Mobile Ads (Android.Gms.Ads, not served): an AdView that keeps its size,
// unit id and loaded request. No ad is fetched.
namespace Android.Gms.Ads
{
    public sealed class AdSize
    {
        AdSize(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public string Name { get; }
        public int Width { get; }
        public int Height { get; }

        public static AdSize Banner { get; } = new AdSize("BANNER", 320, 50);
        public static AdSize LargeBanner { get; } = new AdSize("LARGE_BANNER", 320, 100);
        public static AdSize MediumRectangle { get; } = new AdSize("MEDIUM_RECTANGLE", 300, 250);
        public static AdSize FullBanner { get; } = new AdSize("FULL_BANNER", 468, 60);
        public static AdSize Leaderboard { get; } = new AdSize("LEADERBOARD", 728, 90);
        public static AdSize SmartBanner { get; } = new AdSize("SMART_BANNER", -1, -2);
    }

    public sealed class AdRequest
    {
        AdRequest()
        {
        }

        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : Android.Views.View
    {
        public AdView(Android.Content.Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdRequest Request { get; private set; }

        public void LoadAd(AdRequest request) => Request = request;
    }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, while the Google Mobile Ads SDK's call would initialize the SDK.
        /// </summary>
        public static void Initialize(Android.Content.Context context, string applicationCode)
        {
        }
    }
}
