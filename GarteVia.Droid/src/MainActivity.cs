/*
 * Main Forms activity. It initialises the popup, Essentials, current-activity and image libraries,
 * loads the shared App, and on each creation schedules a daily AlarmR broadcast at the next 7:00.
 * Reusing request code 0 with UpdateCurrent means each launch replaces the one daily alarm rather
 * than adding another.
 */
using Android.App;

using Android.Content;

using Android.Content.PM;
using Android.Gms.Ads;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading.Forms.Platform;
using Java.Util;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Rg.Plugins.Popup;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace GarteVia.Droid
{
    /// <summary>
    /// The activity is portrait only, and ScreenSize and Orientation changes are handled without
    /// recreating it, so OnCreate and the alarm setup don't rerun on those changes.
    /// </summary>
    [Activity(Label = "GarteVia", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation=ScreenOrientation.Portrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        long _backPressedTime;

        /// <summary>
        /// Results go to the permissions plugin first so its pending permission requests complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Popup.Init(this,savedInstanceState);
            // These layout resources are set before base.OnCreate, which reads them while building
            // the tab bar and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            // Calendar starts at now with the clock set to 7:00:00.000 today; if 7:00 has passed,
            // the first run is tomorrow's.
            Java.Util.Calendar firecal = new GregorianCalendar();
            firecal.Set(CalendarField.HourOfDay, 7);
            firecal.Set(CalendarField.Minute, 00);
            firecal.Set(CalendarField.Second, 00);
            firecal.Set(CalendarField.Millisecond, 00);
            if (firecal.TimeInMillis < System.DateTimeOffset.Now.ToUnixTimeMilliseconds())
                firecal.Add(CalendarField.DayOfYear, 1);
            CrossCurrentActivity.Current.Activity = this;
            var intent = new Intent(Android.App.Application.Context, typeof(AlarmR));
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, intent, PendingIntentFlags.UpdateCurrent);
            var alarmManager = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            // IntervalDay repeats the broadcast every day from the first trigger; since API 19,
            // such repeating alarms are inexact.
            alarmManager.SetRepeating(AlarmType.RtcWakeup, firecal.TimeInMillis, AlarmManager.IntervalDay, pendingIntent);

            MobileAds.Initialize(ApplicationContext, "ca-app-pub-0000000000000000~0000000000");

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
             CrossCurrentActivity.Current.Init(this, savedInstanceState);
              // Forms.Init must come before LoadApplication, which builds the shared App and its
              // pages.
              global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CachedImageRenderer.Init(true);
            LoadApplication(new App());
            // Resize makes the window shrink above the soft keyboard instead of panning.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

        }


    }
}
