using System;
using System.Text.RegularExpressions;
using GarteVia.UI.Views;
using Rg.Plugins.Popup.Services;
using RestSharp;
using SQLite;
using Xamarin.Essentials;

namespace GarteVia.Models
{
    /// <summary>
    /// State shared by the pages: the open database and the chosen place and date.
    /// </summary>
    public static class Global
    {
        public static SQLiteConnection SQLiteConnection;

        public static Rahukaal rahukaal = new Rahukaal();

        /// <summary>
        /// The place and date the Rahukaal is computed for. Timezone is hours.minutes as text
        /// ("05.30"), longitude and latitude are signed, east and north positive, and an empty
        /// city means the phone's own position.
        /// </summary>
        public class Rahukaal
        {
            public DateTime DateTimenow { get; set; }
            public string Timezone { get; set; }
            public double Logitude { get; set; }
            public double Latitude { get; set; }
            public string city { get; set; }
            public bool rahuchecked { get; set; }
        }

        public static int GetDatabaseVersion()
        {
            return SQLiteConnection.ExecuteScalar<int>("PRAGMA user_version");
        }

        public static void UpgradeDB()
        {
            SQLiteConnection.CreateTable<ApplikeModel.Applike>();
            SQLiteConnection.CreateTable<AppUpdateModel.AppUpdate>();
            SQLiteConnection.Execute("PRAGMA user_version = 10");
        }

        /// <summary>
        /// Reads this app's store page and, when the store holds a newer version than the
        /// installed one, tells the user. An unreachable store or a page without a version shows
        /// nothing.
        /// </summary>
        public static void GetAndroidStoreAppVersion()
        {
            string storeUrl = Environment.GetEnvironmentVariable("GARTEVIA_STORE_URL") ?? "http://play.google.com/store/apps/details?id=";
            var client = new RestClient(storeUrl + AppInfo.PackageName) { Timeout = 10000 };
            IRestResponse response = client.Execute(new RestRequest(Method.GET));
            Match match = Regex.Match(response.Content ?? "", @"Current Version</div>(?:\s*<[^>]+>)*\s*([0-9][0-9.]*)");
            if (match.Success && Version.TryParse(match.Groups[1].Value, out Version store)
                && Version.TryParse(AppInfo.VersionString, out Version installed) && store > installed)
            {
                PopupNavigation.Instance.PushAsync(new AlertPopUp("Update Available", "A new version of GarteVia is available on the Play Store."));
            }
        }
    }
}
