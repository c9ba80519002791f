/*
 * Opens the system location-settings screen when the GPS provider is disabled; when GPS is already
 * on, OpenAppSettings does nothing.
 */
using System;
using Android.Content;
using Android.Locations;
using GarteVia.Models;
using Xamarin.Forms;

namespace GarteVia.Droid
{
    public class PermisionSetting : ISettingsHelper
    {
        [Obsolete]
        public void OpenAppSettings()
        {
            LocationManager locationManager = (LocationManager)Forms.Context.GetSystemService(Context.LocationService);
            if (!locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                Forms.Context.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
            }

            
        }
    }
    
}
