// Stand-in for Xamarin.Essentials' device calls (the served net10 build only throws): browser,
// connectivity, position, app info and the app package's files, all answered by StandIn.Phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }
    }

    public enum BrowserLaunchMode { SystemPreferred = 0, External = 1 }

    public static class Browser
    {
        /// <summary>
        /// The launch mode is ignored and nothing opens; the link is only added to
        /// Phone.OpenedLinks.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Phone.OpenedLinks.Add(uri);
            return Task.CompletedTask;
        }
    }

    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }

    public enum ConnectionProfile { Unknown = 0, Bluetooth = 1, Cellular = 2, Ethernet = 3, WiFi = 4 }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => Phone.Online ? NetworkAccess.Internet : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles => Phone.Online ? new[] { ConnectionProfile.WiFi } : new ConnectionProfile[0];
    }

    public enum GeolocationAccuracy { Default = 0, Lowest = 1, Low = 2, Medium = 3, High = 4, Best = 5 }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The accuracy is ignored and the last known position comes back, null when Phone.Position
        /// is unset; Xamarin.Essentials would ask the device for a fresh fix.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => GetLastKnownLocationAsync();

        public static Task<Location> GetLastKnownLocationAsync()
        {
            if (Phone.PositionError != null)
                throw Phone.PositionError;
            var position = Phone.Position;
            return Task.FromResult(position == null ? null : new Location { Latitude = position.Value.Latitude, Longitude = position.Value.Longitude });
        }
    }

    public static class AppInfo
    {
        public static string PackageName => Phone.PackageName;
        public static string VersionString => Phone.VersionString;
    }

    public static class FileSystem
    {
        /// <summary>The app package's assets: the Assets folder beside the app's assemblies.</summary>
        public static Task<Stream> OpenAppPackageFileAsync(string filename) =>
            Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", filename)));
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }
}
