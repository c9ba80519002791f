/*
 * Renders the shared AdBanner1 element on Android as a Google Mobile Ads AdView. It picks the ad
 * size from the element's Size, requests an ad, and makes the AdView the native control; the
 * assembly attribute registers this renderer with Xamarin.Forms.
 */
using GarteVia.Classes;
using Xamarin.Forms.Platform.Android;

using Android.Gms.Ads;
using GarteVia.Droid;
using Xamarin.Forms;

[assembly:ExportRenderer(typeof(AdBanner1), typeof(AdBanner_Droid1) )]

namespace GarteVia.Droid
{
    public class AdBanner_Droid1 : ViewRenderer
    {
        Android.Content.Context context;
        public AdBanner_Droid1(Android.Content.Context _context) : base(_context)
        {
            context = _context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);
            // Only a first attachment builds the AdView; when one element replaces another, the
            // existing native control stays as it is.
            if (e.OldElement == null)
            {
                var adView = new AdView(base.Context);

                var adSize = ((AdBanner1)Element).Size;
                switch (adSize)
                {
                    case AdBanner1.Sizes.Standardbanner: adView.AdSize = AdSize.Banner; break;
                    case AdBanner1.Sizes.LargeBanner: adView.AdSize = AdSize.LargeBanner; break;
                    case AdBanner1.Sizes.MediumRectangle: adView.AdSize = AdSize.MediumRectangle; break;
                    case AdBanner1.Sizes.FullBanner: adView.AdSize = AdSize.FullBanner; break;
                    case AdBanner1.Sizes.Leaderboard: adView.AdSize = AdSize.Leaderboard; break;
                    case AdBanner1.Sizes.SmartBannerPortrait: adView.AdSize = AdSize.SmartBanner; break;
                    // Any Sizes value without its own case gets the standard banner size.
                    default: adView.AdSize = AdSize.Banner; break;

                }

                adView.AdUnitId = "ca-app-pub-0000000000000000/0000000000";
                adView.LoadAd(new AdRequest.Builder().Build());
                SetNativeControl(adView);
            }
        }
    }
}
