using System;

using Android.App;
using Android.Content;
using Android.Icu.Util;
using Android.OS;
using GarteVia.Models;
using GarteVia.UI.Views;
using Plugin.LocalNotifications;
using Xamarin.Forms;

namespace GarteVia.Droid
{
    /// <summary>
    /// Fired once a day by the alarm MainActivity schedules for 7:00; it posts today's times and
    /// arms the start and end alarms.
    /// </summary>
    [BroadcastReceiver]
    public class AlarmR : BroadcastReceiver
    {
        public string SetStartDate;
        public string SetEndDate;

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                LocalNotificationsImplementation.NotificationIconId = Resource.Mipmap.icon;
                RahukaalModel rahutimimng = HomePage.GetRahuTiming();
                if (rahutimimng != null)
                {
                    // Both times have to be present here, as both are parsed below.
                    if (rahutimimng.RahuStartTime != null && rahutimimng.RahuEndTime != null)
                    {

                        // The time of day of each whole time, AM or PM, e.g. "3:18 PM" is 15:18.
                        TimeSpan startTime = Convert.ToDateTime(rahutimimng.RahuStartTime).TimeOfDay;
                        TimeSpan EndTime = Convert.ToDateTime(rahutimimng.RahuEndTime).TimeOfDay;
                        SetStartDate = Convert.ToDateTime(rahutimimng.RahuStartTime).ToString("h:mm tt");
                        SetEndDate = Convert.ToDateTime(rahutimimng.RahuEndTime).ToString("h:mm tt");
                        string message = SetStartDate + " To " + SetEndDate;
                        CrossLocalNotifications.Current.Show("Today's Rahukaal Timing", message, 101);

                        // The calendar starts at now, so only the clock fields change and the
                        // alarm lands on today's date; a time already past fires at once.
                        Android.Icu.Util.Calendar firecal = new GregorianCalendar();
                        firecal.Set(CalendarField.HourOfDay, startTime.Hours);
                        firecal.Set(CalendarField.Minute, startTime.Minutes);
                        firecal.Set(CalendarField.Second, startTime.Seconds);

                        var intent1 = new Intent(Android.App.Application.Context, typeof(TodayAlarm));
                        PendingIntent pendingIntent1 = PendingIntent.GetBroadcast(Android.App.Application.Context, 1, intent1, PendingIntentFlags.UpdateCurrent);
                        var alarmManager = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
                        // Request code 1 is shared with DeleteAlarm, which cancels this same
                        // repeating alarm; it repeats every 30 minutes.
                        alarmManager.SetRepeating(AlarmType.RtcWakeup, firecal.TimeInMillis, AlarmManager.IntervalHalfHour, pendingIntent1);

                       
                        Android.Icu.Util.Calendar firecal1 = new GregorianCalendar();
                        firecal1.Set(CalendarField.HourOfDay, EndTime.Hours);
                        firecal1.Set(CalendarField.Minute, EndTime.Minutes);
                        firecal1.Set(CalendarField.Second, EndTime.Seconds);

                        var intent2 = new Intent(Android.App.Application.Context, typeof(DeleteAlarm));
                        PendingIntent pendingIntent2 = PendingIntent.GetBroadcast(Android.App.Application.Context, 2, intent2, PendingIntentFlags.UpdateCurrent);
                        // A one-shot alarm at the end time, with request code 2, runs DeleteAlarm
                        // to stop the repeats.
                        alarmManager.Set(AlarmType.RtcWakeup, firecal1.TimeInMillis, pendingIntent2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the device uses 24-hour time, despite the name.
        /// </summary>
        private bool CheckIsTwelveTimeFormat()
        {
            return Android.Text.Format.DateFormat.Is24HourFormat(Android.App.Application.Context);
        }

    }

}
