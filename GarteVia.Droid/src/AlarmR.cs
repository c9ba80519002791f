/*
 * Runs on each broadcast it receives: it reads today's Rahukaal start and end times, shows them in
 * a notification, and schedules two more broadcasts through AlarmManager. A repeating alarm from
 * the start time targets TodayAlarm under request code 1. A one-shot alarm at the end time targets
 * DeleteAlarm under request code 2, and DeleteAlarm cancels the repeating one. The times come from
 * HomePage.GetRahuTiming, and SetStartDate and SetEndDate keep the formatted strings of the last
 * run.
 */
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
    [BroadcastReceiver]
    public class AlarmR : BroadcastReceiver
    {
        public string SetStartDate;
        public string SetEndDate;

        public override void OnReceive(Context context, Intent intent)
        {
            // Any exception in the block, such as a time string Convert.ToDateTime cannot parse,
            // ends the method with nothing shown or scheduled.
            try
            {
                LocalNotificationsImplementation.NotificationIconId = Resource.Mipmap.icon;
                RahukaalModel rahuTiming = HomePage.GetRahuTiming();
                if (rahuTiming != null)
                {
                    // Both times have to be present here, as both are parsed below.
                    if (rahuTiming.RahuStartTime != null && rahuTiming.RahuEndTime != null)
                    {

                        // The time of day of each whole time, AM or PM, e.g. "3:18 PM" is 15:18.
                        TimeSpan startTime = Convert.ToDateTime(rahuTiming.RahuStartTime).TimeOfDay;
                        TimeSpan endTime = Convert.ToDateTime(rahuTiming.RahuEndTime).TimeOfDay;
                        // The h:mm tt format drops the seconds and the leading hour zero, so
                        // 15:05:40 becomes 3:05 PM and the message reads like 3:05 PM To 4:35 PM.
                        SetStartDate = Convert.ToDateTime(rahuTiming.RahuStartTime).ToString("h:mm tt");
                        SetEndDate = Convert.ToDateTime(rahuTiming.RahuEndTime).ToString("h:mm tt");
                        string message = SetStartDate + " To " + SetEndDate;
                        CrossLocalNotifications.Current.Show("Today's Rahukaal Timing", message, 101);

                        // A new GregorianCalendar starts at the current moment, so only the clock
                        // fields change and the date stays today. A start time that has already
                        // passed gives a trigger in the past, which AlarmManager fires at once.
                        Android.Icu.Util.Calendar startcal = new GregorianCalendar();
                        startcal.Set(CalendarField.HourOfDay, startTime.Hours);
                        startcal.Set(CalendarField.Minute, startTime.Minutes);
                        startcal.Set(CalendarField.Second, startTime.Seconds);

                        var startIntent = new Intent(Android.App.Application.Context, typeof(TodayAlarm));
                        PendingIntent startPendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 1, startIntent, PendingIntentFlags.UpdateCurrent);
                        var alarmManager = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
                        // Request code 1 is shared with DeleteAlarm, which cancels this same
                        // repeating alarm; it repeats every 30 minutes.
                        alarmManager.SetRepeating(AlarmType.RtcWakeup, startcal.TimeInMillis, AlarmManager.IntervalHalfHour, startPendingIntent);

                       
                        Android.Icu.Util.Calendar endcal = new GregorianCalendar();
                        endcal.Set(CalendarField.HourOfDay, endTime.Hours);
                        endcal.Set(CalendarField.Minute, endTime.Minutes);
                        endcal.Set(CalendarField.Second, endTime.Seconds);

                        var endIntent = new Intent(Android.App.Application.Context, typeof(DeleteAlarm));
                        PendingIntent endPendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 2, endIntent, PendingIntentFlags.UpdateCurrent);
                        // Set, not SetRepeating: the end alarm fires once per run of this
                        // receiver.
                        alarmManager.Set(AlarmType.RtcWakeup, endcal.TimeInMillis, endPendingIntent);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the device uses 24-hour time.
        /// </summary>
        private bool CheckIsTwentyFourHourFormat()
        {
            return Android.Text.Format.DateFormat.Is24HourFormat(Android.App.Application.Context);
        }

    }

}
