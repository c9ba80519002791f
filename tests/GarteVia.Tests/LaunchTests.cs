using System;
using System.IO;
using System.Linq;
using GarteVia.Droid;
using GarteVia.Models;
using GarteVia.UI.Views;
using StandIn;
using WebServices;
using Xunit;

namespace GarteVia.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void FirstLaunchOpensCitySelectionOnTheUpgradedDatabase()
        {
            // A zone where it is now past noon: today's 7:00 has gone by.
            int offset = 12 - DateTime.UtcNow.Hour;
            // Etc/GMT names flip the sign: Etc/GMT-9 is UTC+9. At 03:xx UTC the offset is 9, so
            // the local clock reads 12:xx.
            Run.Launch(zone: "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));

            Assert.IsType<SelectCityPage>(Run.Shown);
            Assert.True(File.Exists(Path.Combine(Run.Home, "Documents", "rahukaaldatabase")));
            Assert.Equal(10, Global.GetDatabaseVersion());
            Assert.Equal(1, ApplikeModel.Get().LikeCount);
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), AppUpdateModel.Get().ShowDate);
            var daily = Phone.Alarms.Single(a => a.Receiver == typeof(AlarmR));
            // With today's 7:00 gone, the daily alarm is set for 7:00 tomorrow; 86400000 ms is 24
            // hours.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(7), daily.At);
            Assert.Equal(86400000, daily.IntervalMillis);
        }

        [Fact]
        public void ResumingTheAppWelcomesTheUserBack()
        {
            Run.Launch();
            // The welcome toast comes only when the app resumes, not when it launches.
            Assert.Empty(Phone.Toasts);

            Phone.Pause();
            Phone.Resume();

            Assert.Equal(new[] { "Welcome back to GarteVia" }, Phone.Toasts);
        }

        [Fact]
        public void ANewerStoreVersionIsAnnouncedOnceADay()
        {
            using var store = new Server(Run.FreePort(), Path.GetTempFileName(), "1.2");
            string url = store.Url + "/store/apps/details?id=";

            Run.Launch(store: url);
            Assert.Equal("Update Available: A new version of GarteVia is available on the Play Store.", Run.AlertText(Run.TopPopup));
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), AppUpdateModel.Get().ShowDate);

            // Keeping the same home keeps today's ShowDate, so the newer store version is not
            // announced a second time.
            Run.Launch(keepHome: true, store: url);
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void TheInstalledVersionOnTheStoreShowsNothing()
        {
            using var store = new Server(Run.FreePort(), Path.GetTempFileName(), "1.0");

            Run.Launch(store: store.Url + "/store/apps/details?id=");

            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
        }
    }
}
