using System;
using System.Linq;
using GarteVia.UI.Views;
using ObralinDat;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xunit;
using static Calculator202x.Calculator;

namespace GarteVia.Tests
{
    public class RahukaalTests
    {
        static string[] Times(DateTime date, double zone, string longitude, string latitude) =>
            AstroManager.GetRahuKaalForDay(date, zone, longitude, latitude, "place", AyanamshName.Lahiri).Split(" To ");

        [Theory]
        [InlineData(2026, 12, 14, 5.3, "77.2090", "28.6139", "8:23 AM", "9:41 AM")]
        [InlineData(2026, 6, 18, 5.3, "77.2090", "28.6139", "2:07 PM", "3:51 PM")]
        [InlineData(2026, 12, 15, 5.3, "72.8777", "19.0760", "3:18 PM", "4:41 PM")]
        [InlineData(2026, 12, 16, -5.0, "-74.0060", "40.7128", "11:52 AM", "1:01 PM")]
        public void KnownDaysGiveTheirRahukaal(int year, int month, int day, double zone, string longitude, string latitude, string start, string end)
        {
            var times = Times(new DateTime(year, month, day), zone, longitude, latitude);

            Run.Near(start, times[0]);
            Run.Near(end, times[1]);
        }

        [Fact]
        public void EachWeekdayHasItsEighthOfTheDay()
        {
            // On the equator in mid-March the day runs about 6:05 to 18:12, eighths of about 1 h 31 min.
            var expected = new[] { "4:41 PM", "7:36 AM", "3:10 PM", "12:09 PM", "1:40 PM", "10:38 AM", "9:07 AM" };
            for (int day = 15; day < 22; day++)
            {
                var date = new DateTime(2026, 3, day);
                // Expected times are indexed by DayOfWeek, with Sunday as 0; 15 to 21 March 2026
                // covers each weekday once.
                Run.Near(expected[(int)date.DayOfWeek], Times(date, 0, "0", "0")[0]);
            }
        }

        [Theory]
        [InlineData(5.45, 5.3, 15)]
        [InlineData(-3.3, -3.0, -30)]
        public void TheZoneIsHoursDotMinutes(double zone, double wholerZone, int minutesLater)
        {
            var date = new DateTime(2026, 12, 14);

            var shifted = DateTime.Parse(Times(date, zone, "0", "20")[0]);
            var plain = DateTime.Parse(Times(date, wholerZone, "0", "20")[0]);

            Assert.Equal(minutesLater, (shifted - plain).TotalMinutes, 1);
        }

        [Fact]
        public void APolarDayHasNoRahukaalAndHomeSaysSo()
        {
            // The midnight sun at Tromso on 21 June leaves no sunset to divide, so the result is
            // empty.
            Assert.Equal("", AstroManager.GetRahuKaalForDay(new DateTime(2026, 6, 21), 1, "18.96", "69.65", "Tromso", AyanamshName.Lahiri));

            Run.Launch();
            Phone.Position = (90, 0);
            Run.Click(Run.Shown, "Click here");

            Assert.IsType<HomePage>(Run.Shown);
            Assert.Contains("Network Error: Please check the internet connection and try again", PopupNavigation.Instance.PopupStack.Select(Run.AlertText));
        }
    }
}
