/*
 * Builds a side-drawer menu and routes taps on its items. The constructor fills menuList with nine
 * items, each with a numeric id, binds the list to navigationDrawerList and picks the first detail
 * page by whether ISQLite reports an existing user. Handle_ItemTapped switches on the tapped
 * item's id, so the ids set in the constructor and the case labels must stay in step. Items 1 and
 * 2 replace the Detail page and close the drawer; the others open an external link, a popup or the
 * share sheet.
 */
using GarteVia.Controls;
using GarteVia.Models;
using GarteVia.UI.Popups;
using GarteVia.UI.Views;
using Plugin.Share;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace GarteVia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideBar : MasterDetailPage
    {
        /// <summary>
        /// The order of this list sets the order shown in the drawer, but the item's id, not its
        /// position, chooses the action.
        /// </summary>
        public List<MasterPageItem> menuList { get; set; }

        public SideBar()
        {
            InitializeComponent();

            // Hides the navigation bar on the drawer page itself; each detail page gets its own
            // NavigationPage wrapper below.
            NavigationPage.SetHasNavigationBar(this, false);

            menuList = new List<MasterPageItem>();

            // Adding menu items to menuList
            var menuHome = new MasterPageItem() { id = 1, Title = "Home", Icon = "home.png" };
            var menuChangeCity = new MasterPageItem() { id = 2, Title = "Change City", Icon = "home.png" };
            var menuRateUs = new MasterPageItem() { id = 3, Title = "Rate US", Icon = "feedback.png" };
            var menuSendFeedback = new MasterPageItem() { id = 4, Title = "Send Feedback", Icon = "feedbackrahu.png" };
            var menuFacebook = new MasterPageItem() { id = 5, Title = "Facebook Page", Icon = "Facebook.png" };
            var menuYoutube = new MasterPageItem() { id = 6, Title = "Youtube Channel", Icon = "youtube.png" };
            var menuAstroWebSite = new MasterPageItem() { id = 7, Title = "Obralin Website", Icon = "obralin.png" };
            var menuAstroApps = new MasterPageItem() { id = 8, Title = "Other Apps", Icon = "otherapp.png" };
            var menuShareApplication = new MasterPageItem() { id = 9, Title = "Share Application", Icon = "Share.png" };

            menuList.Add(menuHome);
            menuList.Add(menuChangeCity);
            menuList.Add(menuRateUs);
            menuList.Add(menuSendFeedback);
            menuList.Add(menuFacebook);
            menuList.Add(menuYoutube);
            menuList.Add(menuAstroWebSite);
            menuList.Add(menuAstroApps);
            menuList.Add(menuShareApplication);

            // Relies on InitializeComponent having run first, since navigationDrawerList comes
            // from the XAML.
            navigationDrawerList.ItemsSource = menuList;

            Detail = new NavigationPage(new HomePage());



            // When no user is stored, city selection is shown first; otherwise the home page is
            // shown.
            bool isuser = DependencyService.Get<ISQLite>().IsUserexist();
            if (isuser == false)
            {
                Detail = new NavigationPage(new SelectCityPage());
            }
            else
            {
                Detail = new NavigationPage(new HomePage());
            }
        }

        /// <summary>
        /// Raised by the drawer list; e.Item is the MasterPageItem bound through ItemsSource.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as MasterPageItem;

            switch (item.id)
            {
                case (1):
                    // Repeats the constructor's check, so Home leads to city selection until a
                    // user exists.
                    bool isuser = DependencyService.Get<ISQLite>().IsUserexist();
                    if (isuser == false)
                    {
                        Detail = new NavigationPage(new SelectCityPage());
                    }
                    else
                    {
                        Detail = new NavigationPage(new HomePage());
                    }
                    IsPresented = false;
                    break;
                case (2):
                    // The stored data is cleared before city selection is shown, so the city is
                    // chosen again from scratch.
                    DependencyService.Get<ISQLite>().Deletedata();
                    Detail = new NavigationPage(new SelectCityPage());
                    IsPresented = false;
                    break;
                case (3):
                    // The store link is built from the running app's package name, e.g. package
                    // com.a.b gives details?id=com.a.b.
                    Device.OpenUri(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
                    break;
                case (4):
                    // Shown as an animated popup over the current page; the drawer is left as it
                    // is.
                    await PopupNavigation.Instance.PushAsync(new SendFeedbackPopUp(), true);
                    break;
                case (5):
                    await Browser.OpenAsync("https://www.facebook.com/obralin/", BrowserLaunchMode.SystemPreferred);
                    break;
                case (6):
                    await Browser.OpenAsync("https://www.youtube.com/user/obralinweb", BrowserLaunchMode.SystemPreferred);
                    break;
                case (7):
                    await Browser.OpenAsync("https://obralin.example/", BrowserLaunchMode.SystemPreferred);
                    break;
                case (8):
                    await Browser.OpenAsync("https://play.google.com/store/apps/developer?id=Example+App+Studio", BrowserLaunchMode.SystemPreferred);

                    break;
                case (9):
                    // Unlike case 3, the shared link uses a fixed package id rather than
                    // AppInfo.PackageName.
                    await CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage
                    {
                        Text = "I liked this app 'GarteVia' for Android phones! Click on the link below to try it out" + System.Environment.NewLine + "URL:" ,
                        Title = "GarteVia",
                        Url = "https://play.google.com/store/apps/details?id=" + "com.obralin.gartevia"
                    });
                    break;
            }
        }


    }
}
