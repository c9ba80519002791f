using System;
using System.Collections.Generic;
using System.Linq;
using GarteVia.Models;
using GarteVia.UI.Views;
using StandIn;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace GarteVia.Tests
{
    public class CityTests
    {
        /// <summary>
        /// The list must be bound to GetDirection rows; another item type fails the cast here.
        /// </summary>
        static List<GetDirection> Rows() => ((IEnumerable<GetDirection>)Run.Shown.FindByName<ListView>("CityList").ItemsSource).ToList();

        [Fact]
        public void TypingListsMatchingCitiesWithTheirCountries()
        {
            Run.Launch();

            Run.Search("Del");

            var row = Assert.Single(Rows());
            Assert.Equal(("New Delhi", "India"), (row.name, row.CountryID));
        }

        [Fact]
        public void TheSearchButtonListsCitiesWithoutCountries()
        {
            Run.Launch();
            Run.Search("York");

            Run.Shown.FindByName<SearchBar>("Searchboxtxtbox").OnSearchButtonPressed();

            var row = Assert.Single(Rows());
            Assert.Equal("New York", row.name);
            // Rows from the search button carry no country, unlike rows listed while typing.
            Assert.Null(row.CountryID);
        }

        [Fact]
        public void ChoosingACitySavesItWithThePhonesZoneAndOpensHome()
        {
            Run.Launch();
            Run.Search("Delhi");

            Run.TapRow(0);

            var page = Run.Shown;
            Assert.Equal("28.6139", page.FindByName<Label>("Latitudelbl").Text);
            Assert.Equal("77.2090", page.FindByName<Label>("Longitudelbl").Text);
            Assert.Equal("E", page.FindByName<Label>("Longitudedirectionlbl").Text);
            // The label shows the offset unpadded ("5.30"), while the saved row pads the hour to
            // two digits ("05.30").
            Assert.Equal("5.30", page.FindByName<Label>("TimeZonelbl").Text);

            Run.Click(page, "SUBMIT");

            Assert.IsType<HomePage>(Run.Shown);
            var saved = Global.SQLiteConnection.Query<UserExist>("SELECT * FROM userdata").Single();
            Assert.Equal(("New Delhi", "05.30", 28.6139, 77.2090), (saved.city, saved.timezone, saved.latitude, saved.longitude));

            Run.Launch(keepHome: true);
            Assert.IsType<HomePage>(Run.Shown);
        }

        [Fact]
        public void ThePhonesPositionIsSavedWithoutACity()
        {
            // The saved zone comes from the zone given to Launch, not from the position.
            Run.Launch(zone: "America/New_York");
            Phone.Position = (40.7128, -74.0060);

            Run.Click(Run.Shown, "Click here");

            Assert.IsType<HomePage>(Run.Shown);
            var saved = Global.SQLiteConnection.Query<UserExist>("SELECT * FROM userdata").Single();
            // A position saved without a city stores an empty city and the offset with its sign,
            // "-05.00".
            Assert.Equal(("", "-05.00", 40.7128, -74.0060), (saved.city, saved.timezone, saved.latitude, saved.longitude));
        }

        /// <summary>
        /// Each row pairs the position error with the expected "Title: Message" alert; a null error
        /// means no position and no exception. The texts, doubled spaces included, must match the
        /// app exactly.
        /// </summary>
        public static IEnumerable<object[]> PositionFailures() => new[]
        {
            new object[] { null, "Error: Unable to fetch location please add manually." },
            new object[] { new FeatureNotSupportedException("no gps"), "fnsEx, : This Feature  is not supported" },
            new object[] { new PermissionException("no"), "pEx, : permission  denied  Select city manually" },
            new object[] { new InvalidOperationException("gps off"), "pEx, :  Unable to Fetch location" },
        };

        [Theory]
        [MemberData(nameof(PositionFailures))]
        public void NoPositionEndsInTheCodesAlert(Exception error, string alert)
        {
            Run.Launch();
            var first = Run.Shown;
            Phone.PositionError = error;

            Run.Click(first, "Click here");

            Assert.Equal(alert, Phone.Alerts.Select(a => a.Title + ": " + a.Message).Single());
            Assert.IsType<SelectCityPage>(Run.Shown);
            // A new SelectCityPage replaces the first one rather than the first staying on top.
            Assert.NotSame(first, Run.Shown);
            Assert.Empty(Global.SQLiteConnection.Query<UserExist>("SELECT * FROM userdata"));
        }

        [Fact]
        public void RefusedPermissionIsAskedAgainThenGivenUp()
        {
            Run.Launch();
            var first = Run.Shown;
            Phone.GrantPermissions = false;
            Phone.Position = (28.6139, 77.2090);

            Run.Click(first, "Click here");

            // A refused permission is requested a second time; the second refusal ends in "Sorry
            // we couldn't load" and the page stays.
            Assert.Equal(new[] { "Please grant the location permission from setting", "Sorry we couldn't load" }, Phone.Alerts.Select(a => a.Message));
            Assert.Same(first, Run.Shown);
        }

        [Fact]
        public void PermissionGrantedWhenAskedAgainSavesThePosition()
        {
            Run.Launch();
            Phone.GrantPermissions = false;
            Phone.Position = (28.6139, 77.2090);
            // The person grants the permission once the first refusal's alert is shown.
            var person = new object();
            // Granting on the first alert makes the second request succeed. MessagingCenter is
            // static, so the finally block must unsubscribe, or alerts in later tests would grant
            // too.
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.AlertArguments>(person, Page.AlertSignalName, (page, alert) => Phone.GrantPermissions = true);
            try
            {
                Run.Click(Run.Shown, "Click here");
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, Xamarin.Forms.Internals.AlertArguments>(person, Page.AlertSignalName);
            }

            // Only the first refusal's alert appears; the second request is granted.
            Assert.Equal("Please grant the location permission from setting", Phone.Alerts.Single().Message);
            Assert.IsType<HomePage>(Run.Shown);
            Assert.Equal(28.6139, Global.SQLiteConnection.Query<UserExist>("SELECT * FROM userdata").Single().latitude);
        }

        [Fact]
        public void ChangeCityDeletesTheSavedPlace()
        {
            Run.ChooseCity("Mumbai");

            Run.TapDrawerRow(1);

            Assert.IsType<SelectCityPage>(Run.Shown);
            Assert.Empty(Global.SQLiteConnection.Query<UserExist>("SELECT * FROM userdata"));
            // With the row deleted, a relaunch opens city selection again.
            Run.Launch(keepHome: true);
            Assert.IsType<SelectCityPage>(Run.Shown);
        }
    }
}
