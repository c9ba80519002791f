/*
 * Broadcast receiver that, when triggered, shows a local notification announcing that today's
 * Rahukaal has started.
 */
using Android.App;
using Android.Content;
using Plugin.LocalNotifications;

namespace GarteVia.Droid
{
    [BroadcastReceiver]
    public class TodayAlarm : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Set before Show so that this notification uses the rahustar drawable as its icon.
            LocalNotificationsImplementation.NotificationIconId = Resource.Drawable.rahustar;

            CrossLocalNotifications.Current.Show("Today's Rahukaal", "Your Rahukaal Starts Now",102);
        }
    }
}
