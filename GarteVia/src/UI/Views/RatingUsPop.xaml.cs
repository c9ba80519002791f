/*
 * A popup page that asks the user to rate the app. One button opens the app's Google Play listing,
 * built from the installed package name. The other stores a "LATER" value of false in the
 * application properties and closes the popup.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingUsPop : Rg.Plugins.Popup.Pages.PopupPage
    {
        public int CompleteBW { get; private   set; }

        public RatingUsPop()
        {
           
            InitializeComponent();
            // The popup opens with the rating buttons, feedback and heading shown, and the
            // progress bar hidden.
            RateButtons.IsVisible = true;
            ProgressBarView.IsVisible = false;
            FeedbackGrid.IsVisible = true;
            Heading.IsVisible = true;
        }
     
        async private void Button_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
        }

        private void RateLater_Clicked(object sender, EventArgs e)
        {
            Application.Current.Properties["LATER"] = false;
            Application.Current.SavePropertiesAsync();

            PopupNavigation.Instance.PopAsync(true);
        }
    }


}
