using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GarteVia.Droid;
using GarteVia.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarteVia.Tests
{
    /// <summary>
    /// Launches the app on the phone as the example does, and acts through the pages' controls.
    /// </summary>
    static class Run
    {
        /// <summary>
        /// A loopback port expected to have no listener, so the store lookup cannot reach a server.
        /// </summary>
        public const string NoStore = "http://127.0.0.1:1/store/apps/details?id=";

        public static string Home { get; private set; }

        /// <summary>A new process of the app: on a fresh personal folder unless told to keep it.</summary>
        public static Application Launch(bool keepHome = false, string zone = "Asia/Kolkata", string store = NoStore)
        {
            if (!keepHome)
            {
                Home = Path.Combine(Path.GetTempPath(), "gartevia-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Home);
            }
            // HOME, the store address and TZ are process-wide, which is why test parallelization
            // is off for the assembly.
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("GARTEVIA_STORE_URL", store);
            Environment.SetEnvironmentVariable("TZ", zone);
            // Drops the cached local zone so the new TZ takes effect.
            TimeZoneInfo.ClearCachedData();
            // The invariant culture keeps "h:mm tt" parsing and "dd/MM/yyyy" formatting the same
            // on every machine.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The popup stack and Global.rahukaal are static and would otherwise carry over from
            // the previous launch.
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
            Phone.Reset();
            Global.rahukaal = new Global.Rahukaal();
            return Phone.Launch<MainApplication, SplashActivity>();
        }

        public static SideBar Drawer => (SideBar)Application.Current.MainPage;

        public static Page Shown => ((NavigationPage)Drawer.Detail).CurrentPage;

        public static PopupPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Single fails the test if no button, or more than one, carries the text.
        /// </summary>
        public static void Click(Element root, string text) =>
            root.Descendants().OfType<Button>().Single(b => b.Text == text).SendClicked();

        public static void Click(ImageButton button) => ((IButtonController)button).SendClicked();

        public static void Search(string text) => Shown.FindByName<SearchBar>("Searchboxtxtbox").Text = text;

        public static void TapRow(int index)
        {
            var list = Shown.FindByName<ListView>("CityList");
            // The casts follow the row template, so a change to the template breaks them.
            var row = (StackLayout)((Frame)((ViewCell)list.TemplatedItems[index]).View).Content;
            ((TapGestureRecognizer)row.GestureRecognizers[0]).SendTapped(row);
        }

        /// <summary>A first launch that saves the city through city selection; Home is then shown.</summary>
        public static void ChooseCity(string name, string zone = "Asia/Kolkata")
        {
            Launch(zone: zone);
            Search(name);
            TapRow(0);
            Click(Shown, "SUBMIT");
        }

        public static void TapDrawerRow(int index)
        {
            var list = Drawer.FindByName<ListView>("navigationDrawerList");
            list.NotifyRowTapped(index, list.TemplatedItems[index]);
        }

        public static string AlertText(PopupPage popup) =>
            popup.FindByName<Label>("HeadingLbl").Text + ": " + popup.FindByName<Label>("SubHeadingLbl").Text;

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The port is released before the server binds it, so another process could take it in
            // between.
            listener.Stop();
            return port;
        }

        /// <summary>A time to the minute; the phone's calendars keep the seconds they are not given.</summary>
        public static DateTime ToMinute(DateTime time) => new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerMinute, time.Kind);

        /// <summary>"h:mm tt" times within 3 minutes of each other.</summary>
        public static void Near(string expected, string actual) =>
            Assert.True(Math.Abs((DateTime.Parse(expected) - DateTime.Parse(actual)).TotalMinutes) <= 3, expected + " expected, " + actual + " given");
    }
}
