using System;
using System.Linq;
using GarteVia.Droid;
using StandIn;
using Xunit;

namespace GarteVia.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void TheMorningAlarmAnnouncesTodayAndArmsTheStartAndEndNotices()
        {
            // New Delhi kept on a phone at UTC+10: its Rahukaal falls after noon every day.
            Run.ChooseCity("New Delhi", "Etc/GMT-10");
            var morning = Phone.Alarms.Single(a => a.Receiver == typeof(AlarmR)).At;
            var today = morning.Date;

            Phone.FireAlarms(morning);

            var daily = Phone.Notifications[101];
            Assert.Equal("Today's Rahukaal Timing", daily.Title);
            // The message reads "start To end"; each time is put on the alarm's date before
            // comparing.
            var times = daily.Message.Split(" To ").Select(t => today + DateTime.Parse(t).TimeOfDay).ToArray();
            Assert.True(times[0].Hour >= 12);
            // The alarm times are cut to the minute to match the parsed message.
            Assert.Equal(times[0], Run.ToMinute(Phone.Alarms.Single(a => a.Receiver == typeof(TodayAlarm)).At));
            Assert.Equal(times[1], Run.ToMinute(Phone.Alarms.Single(a => a.Receiver.Name == "DeleteAlarm").At));

            // Firing up to the last second of the day runs the start, repeated start and end
            // alarms.
            Phone.FireAlarms(today.AddDays(1).AddSeconds(-1));

            var starts = Phone.NotificationLog.Where(n => n.Id == 102).ToList();
            Assert.Equal(times[0], Run.ToMinute(starts.First().At));
            Assert.All(starts, n => Assert.Equal("Your Rahukaal Starts Now", n.Message));
            Assert.True(starts.Last().At < times[1]);
            // Notice 102 is gone once the end notice 103 has been posted.
            Assert.False(Phone.Notifications.ContainsKey(102));
            Assert.Equal(("Your Rahukaal End's Now", times[1]), (Phone.Notifications[103].Message, Run.ToMinute(Phone.Notifications[103].At)));
            Assert.DoesNotContain(Phone.Alarms, a => a.Receiver == typeof(TodayAlarm));
        }
    }
}
