/*
 * Receives the broadcast scheduled for the end of Rahukaal, stops the repeating TodayAlarm and
 * shows a notification that the period has ended.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using GarteVia.Models;
using GarteVia.UI.Views;
using Plugin.LocalNotifications;
using Xamarin.Forms;

namespace GarteVia.Droid
{
    [BroadcastReceiver]
    class DeleteAlarm : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            CrossLocalNotifications.Current.Cancel(102);
            var alarmIntent = new Intent(Android.App.Application.Context, typeof(TodayAlarm));
            // An intent for the same receiver class with the same request code 1 as AlarmR's
            // matches that PendingIntent, which is what lets Cancel remove the alarm.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 1, alarmIntent, PendingIntentFlags.CancelCurrent);
            var alarmManager = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            alarmManager.Cancel(pendingIntent);
            LocalNotificationsImplementation.NotificationIconId = Resource.Mipmap.icon;
            CrossLocalNotifications.Current.Show("Today's Rahukaal", "Your Rahukaal End's Now", 103);

        }
    }

}
