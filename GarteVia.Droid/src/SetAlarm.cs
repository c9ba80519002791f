/*
 * Schedules a wakeup alarm at 8:00 that repeats daily and broadcasts to AlarmR, carrying the
 * current rahuchecked flag as a string extra.
 */
using Android.App;
using Android.Content;
using Android.Icu.Util;
using GarteVia.Models;

[assembly: Xamarin.Forms.Dependency(typeof(GarteVia.Droid.SetAlarm))]

namespace GarteVia.Droid
{
    class SetAlarm : Interfaces.ISetAlarm
    {
        public void SetAlarmActivity()
        {
            Calendar dt = new GregorianCalendar();
            dt.Set(CalendarField.HourOfDay, 8);
            // Only the hour and minute are set, so the date, seconds and milliseconds come from
            // the current time.
            dt.Set(CalendarField.Minute, 00);

            Intent alarmIntent = new Intent(Application.Context, typeof(AlarmR));
            alarmIntent.PutExtra("ACheckalarm", Global.rahukaal.rahuchecked.ToString());
            // Request code 0 with UpdateCurrent makes later calls reuse the same pending intent
            // and replace its extra.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);

            AlarmManager manager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;

            // Repeats every day. If 8:00 has already passed today, the first alarm fires at once.
            manager.SetRepeating(AlarmType.RtcWakeup, dt.TimeInMillis, AlarmManager.IntervalDay, pendingIntent);
        }
    }

    
}
