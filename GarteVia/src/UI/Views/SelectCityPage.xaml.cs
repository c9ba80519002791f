using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using GarteVia.Models;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCityPage : ContentPage
    {
        /// <summary>
        ///  The SelectCityPage is used for searching the data for particular city in the database
        /// </summary>
        List<GetDirection> Enteries = new List<GetDirection>();
        public SelectCityPage()
        {
            InitializeComponent();
            SubmenuGrid.IsVisible = false;
        }

        /// <summary>
        /// Overriding the defalut back button
        /// It checks whether the like popup should be shown
        /// Shows the popup for liking the application, otherwise closes the app
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ApplikeModel.Applike applike = ApplikeModel.Get();

            // The like popup appears only once the stored count reaches 6 and the user has not
            // opted out; otherwise back closes the app.
            if (!applike.IsNeverShow && applike.LikeCount >= 6)
            {
                PopupNavigation.Instance.PushAsync(new Popups.LikeAppPopUp());
            }
            else
            {
                DependencyService.Get<ISQLite>().CloseAppWithToast();
            }
            // Returning true always suppresses default back navigation, in both branches.
            return true;
        }

        /// <summary>
        /// This function is triggered when searchbox's text is changed
        /// It filters and shows the result in listview.
        /// </summary>
        private void Searchboxtxtbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            SubmenuGrid.IsVisible = false;
            CityList.IsVisible = true;
            // The "not in the list" option is made visible on every text change, so the
            // empty-result check below never changes what is shown.
            checkgrid.IsVisible = true;
            // Clearing the box leaves the previous results in the list.
            if (!string.IsNullOrWhiteSpace(Searchboxtxtbox.Text))
            {
                Enteries = DependencyService.Get<ISQLite>().FindDirection(Searchboxtxtbox.Text);

                List<GetDirection> cities = new List<GetDirection>();
                foreach (var item in Enteries)
                {
                    // The country column holds the country ID as text; it is replaced by the
                    // country name for display. A non-numeric ID throws here.
                    cities.Add(new GetDirection() { name = item.name, id = item.id, CountryID = DependencyService.Get<ISQLite>().GetCountryName(Convert.ToInt32(item.CountryID)) });
                }
                CityList.ItemsSource = cities;
                if (cities.Count == 0)
                {
                    checkgrid.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// This function is triggered when searchbox's search button is pressed
        /// It filters and shows the result in listview.
        /// </summary>
        private void SearchBar_SearchButtonPressed(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Searchboxtxtbox.Text))
            {
                Enteries = DependencyService.Get<ISQLite>().FindDirection(Searchboxtxtbox.Text);

                List<GetDirection> cities = new List<GetDirection>();
                foreach (var item in Enteries)
                {
                    // Unlike the text-changed handler, this leaves CountryID unset, so the second
                    // label of each row is blank.
                    cities.Add(new GetDirection() { name = item.name, id = item.id });
                }
                CityList.ItemsSource = cities;
            }
        }

        /// <summary>
        /// This function is used for getting the information from the table based on the index passed.
        /// </summary>
        /// <param name="index"> 
        /// index Argument  
        /// </param>
        public void GetData(int index)
        {
            Enteries = DependencyService.Get<ISQLite>().GetDirectionById(index);

            // If several rows share the ID, the last one wins; if none match, labels and global
            // state keep their old values.
            foreach (var item in Enteries)
            {
                Searchboxtxtbox.Text = item.name;
                Global.rahukaal.city = item.name;
                Latitudedirectionlbl.Text = item.latDir;
                Latitudelbl.Text = item.latitude;
                Global.rahukaal.Latitude = Convert.ToDouble(item.latitude);

                Longitudedirectionlbl.Text = item.longDir;
                Longitudelbl.Text = item.longitude;
                Global.rahukaal.Logitude = Convert.ToDouble(item.longitude);

                TimeZonelbl.Text = item.gmtdiff;
                Global.rahukaal.Timezone = item.gmtdiff;
            }
        }

        /// <summary>
        /// This function  is triggered when user taps on any item in listview.
        /// We are getting the id of the selected item and passing to GetData function.   
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            checkgrid.IsVisible = false;
            SubmenuGrid.IsVisible = true;
            CityList.IsVisible = false;
            var tappedGrid = (StackLayout)sender;
            // The row's ClassId carries the city id bound in the template; it must be numeric
            // text.
            int id = Convert.ToInt32(tappedGrid.ClassId);
            GetData(id);
           
        }

        /// <summary>
        /// This function  is used for getting latest date from the device.
        /// </summary>
        public static void GetTodayDate()
        {
            Global.rahukaal.DateTimenow = DateTime.Now;
        }

        /// <summary>
        /// This function  is used for getting timezone from the device.
        /// </summary>
        public static void GetTimeZone()
        {
            // The offset is read for the current instant, so on a daylight-saving day it reflects
            // whichever rule is in force now, not a fixed standard offset.
            var offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
            // Duration() drops the sign so the hour and minute digits can be cut from fixed
            // positions; the sign is added back below. Example: -05:30:00 becomes "05:30:00",
            // giving "-05.30".
            var offsetText = offset.Duration().ToString();
            // Assumes the offset string starts with two hour digits, which holds for offsets under
            // one day.
            var hours = offsetText.Substring(0, 2);
            var minutes = offsetText.Substring(3, 2);
            // Minutes are kept as written, so a 30-minute offset gives ".30", not ".5".
            Global.rahukaal.Timezone = (offset < TimeSpan.Zero ? "-" : "") + hours + "." + minutes;
        }

        /// <summary>
        /// This function  is triggered when user select a city from the list.
        /// it perform -
        /// 1. Getting latest date from device
        /// 2. Getting timezone from device
        /// 3. Saving the place in Sqlitedb
        /// 4. Move to Home page
        /// </summary>
        private async void Submit_Clicked(object sender, EventArgs e)
        {
            // Date and zone are captured at submit time, not when the city was tapped.
            GetTodayDate();
            // This overwrites the Timezone that GetData stored from the chosen city, so the device
            // zone is what reaches the home screen.
            GetTimeZone();
            DependencyService.Get<ISQLite>().SaveUser();

            // Push before removing this page so the navigation stack is never empty; afterwards
            // back from HomePage does not return here.
            await Navigation.PushAsync(new HomePage(), false);
            Navigation.RemovePage(this);
        }

        /// <summary>
        /// This function is used for accessing the users location of the device
        /// it perform -
        /// 1. ask for Location permission
        /// 2. if permission is not granted then it will ask again 
        /// 3. if permission is granted then users location will be fetched using Geolocation Essential
        /// 4. Getting latest date from device
        /// 5. Getting timezone from device
        /// 6. Saving the place in Sqlitedb
        /// 7. Move to Home page
        /// In case exception occurs it will take the user to SelectCity page
        /// </summary>
        private async void GetLocation_Click(object sender, EventArgs e)
        {
            try
            {
                // The result dictionary is indexed by the requested permission, which is always
                // present in it.
                var status = (await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location))[Permission.Location];
                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    await DisplayAlert("Location Denied", "Please grant the location permission from setting", "OK");
                    // After a second refusal the handler returns without taking the user anywhere.
                    status = (await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location))[Permission.Location];
                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        await DisplayAlert("Location Denied", "Sorry we couldn't load", "OK");
                        return;
                    }
                }
                {
                    // Reached once the first or the second request was granted.
                    Location location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                    if (location != null)
                    {
                        Global.rahukaal.Latitude = location.Latitude;
                        Global.rahukaal.Logitude = location.Longitude;
                        // An empty city name marks that coordinates came from the device, not the
                        // list.
                        Global.rahukaal.city = "";

                        GetTodayDate();
                        GetTimeZone();
                        DependencyService.Get<ISQLite>().SaveUser();

                        await Navigation.PushAsync(new HomePage());
                        Navigation.RemovePage(this);
                    }
                    else
                    {
                        await DisplayAlert("Error","Unable to fetch location please add manually.","OK");

                        // A fresh selection page is pushed on top of this one rather than
                        // replacing it.
                        await Navigation.PushAsync(new SelectCityPage());
                    }
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
                await DisplayAlert("fnsEx, ", "This Feature  is not supported", "ok");
                await Navigation.PushAsync(new SelectCityPage());
            }
            catch (Xamarin.Essentials.PermissionException)
            {
                await DisplayAlert("pEx, ", "permission  denied  Select city manually", "ok");
                await Navigation.PushAsync(new SelectCityPage());
            }
            catch (Exception)
            {
                await DisplayAlert("pEx, ", " Unable to Fetch location", "ok");
                await Navigation.PushAsync(new SelectCityPage());
            }
        }
    }
}
