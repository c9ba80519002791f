using System;
using System.Linq;
using Android.Gms.Ads;
using Android.Graphics.Drawables;
using GarteVia.Classes;
using GarteVia.Controls;
using GarteVia.Droid;
using GarteVia.Models;
using GarteVia.UI.Views;
using ObralinDat;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace GarteVia.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomeShowsTodaysRahukaalForTheSavedCity()
        {
            Run.ChooseCity("Mumbai");

            var home = Run.Shown;
            // The expected text comes from the same calculation for DateTime.Now; a run across
            // midnight can compare against a different day.
            string expected = AstroManager.GetRahuKaalForDay(DateTime.Now, 5.3, "72.8777", "19.0760", "Mumbai", Calculator202x.Calculator.AyanamshName.Lahiri);
            Assert.Equal(expected, home.FindByName<Label>("StartTimelbl").Text + " To " + home.FindByName<Label>("EndTimelbl").Text);
        }

        [Fact]
        public void APickedDateShowsThatDaysRahukaalAndTodayGoesHome()
        {
            Run.ChooseCity("Mumbai");
            Run.Shown.FindByName<DatePicker>("DatePickerC").Date = new DateTime(2026, 12, 15);

            Run.Click(Run.Shown.FindByName<ImageButton>("Submit"));

            var find = Assert.IsType<FindPage>(Run.Shown);
            // The date format has no space after the comma.
            Assert.Equal("Tue,15 Dec 2026", find.FindByName<Label>("Datelbl").Text);
            // Near allows a small difference from the listed times.
            Run.Near("3:18 PM", find.FindByName<Label>("StartTimelbl").Text);
            Run.Near("4:41 PM", find.FindByName<Label>("EndTimelbl").Text);

            Run.Click(find.FindByName<ImageButton>("Back"));

            Assert.IsType<HomePage>(Run.Shown);
            // Going back resets the shared date to today.
            Assert.Equal(DateTime.Today, Global.rahukaal.DateTimenow.Date);
        }

        [Fact]
        public void HomesAdBannerGetsASmartBannerWithALoadedRequest()
        {
            Run.ChooseCity("Mumbai");

            var banner = Run.Shown.Descendants().OfType<AdBanner1>().Single();

            var ad = Assert.IsType<AdView>(((AdBanner_Droid1)Phone.Renderers[banner]).Control);
            Assert.Same(AdSize.SmartBanner, ad.AdSize);
            Assert.NotNull(ad.Request);
        }

        [Fact]
        public void NotificationSettingsAreStoredAndArmTheMorningAlarm()
        {
            Run.ChooseCity("Mumbai");
            var home = Run.Shown;

            // The title view is a Grid holding one ImageButton, which opens settings.
            Run.Click(((Grid)NavigationPage.GetTitleView(home)).Children.OfType<ImageButton>().Single());

            var settings = Assert.IsType<SettingPage>(Run.Shown);
            var toggle = settings.FindByName<Switch>("alarm");
            Assert.False(toggle.IsToggled);
            toggle.IsToggled = true;
            Run.Click(settings, "SUBMIT");

            // The message text, doubled spaces included, must match exactly.
            Assert.Equal(new Alert("Notification", " Your settings have  been saved", "ok"), Phone.Alerts.Single());
            Assert.Same(home, Run.Shown);
            var alarm = Phone.Alarms.Single(a => a.Receiver == typeof(AlarmR));
            // The alarm fires at 08:00 today and repeats every 86400000 ms (24 h), carrying "True"
            // as ACheckalarm; ToMinute drops the seconds.
            Assert.Equal((DateTime.Today.AddHours(8), 86400000L, "True"), (Run.ToMinute(alarm.At), alarm.IntervalMillis, alarm.Operation.Intent.GetStringExtra("ACheckalarm")));
            // A new SettingPage reads the stored value, so the switch was saved, not only toggled.
            Assert.True(new SettingPage().FindByName<Switch>("alarm").IsToggled);
        }

        [Fact]
        public void FindPagesInfoButtonOpensSettings()
        {
            Run.ChooseCity("Mumbai");
            Run.Click(Run.Shown.FindByName<ImageButton>("Submit"));

            Run.Click(((Grid)NavigationPage.GetTitleView(Run.Shown)).Children.OfType<ImageButton>().Single());

            Assert.IsType<SettingPage>(Run.Shown);
        }

        [Fact]
        public void TheSelectedDrawerRowIsColouredAndThePreviousOneRestored()
        {
            Run.ChooseCity("Mumbai");
            var list = Run.Drawer.FindByName<ListView>("navigationDrawerList");
            var home = (CustomViewCell)list.TemplatedItems[0];
            var rate = (CustomViewCell)list.TemplatedItems[2];
            // The row's original background is kept so the restore can be checked by reference.
            var homeBackground = Phone.CellViews[home].Background;

            Run.TapDrawerRow(0);
            Assert.Equal(home.SelectedItemBackgroundColor.ToAndroid(), Assert.IsType<ColorDrawable>(Phone.CellViews[home].Background).Color);

            Run.TapDrawerRow(2);
            // Selecting another row puts back the previous row's original drawable, not a new
            // colour.
            Assert.Same(homeBackground, Phone.CellViews[home].Background);
            Assert.Equal(rate.SelectedItemBackgroundColor.ToAndroid(), Assert.IsType<ColorDrawable>(Phone.CellViews[rate].Background).Color);
        }
    }
}
