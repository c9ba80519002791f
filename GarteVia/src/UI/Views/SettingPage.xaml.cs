/*
 * Settings screen that shows the stored alarm flag in a toggle and, on save, writes the toggle
 * back to storage and the shared global, confirms, closes the page and calls the alarm setup.
 */
using System;
using GarteVia.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPage : ContentPage
    {

        public SettingPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Runs before the toggle reads the global flag, so the toggle shows whatever state
            // this call leaves there.
            DependencyService.Get<ISQLite>().checkchogadiaalarm() ;
            alarm.IsToggled = GarteVia.Models.Global.rahukaal.rahuchecked;
        }

        private async void SettingSelected_clicked(object sender, EventArgs e)
        {
            DependencyService.Get<ISQLite>().setchogadiaalarm("Checked", alarm.IsToggled);
            GarteVia.Models.Global.rahukaal.rahuchecked = alarm.IsToggled;
            await DisplayAlert("Notification", " Your settings have  been saved", "ok");
            Navigation.PopAsync();
            // Reached only after the user dismisses the alert, when the new value is already in
            // storage and the global.
            DependencyService.Get<ISetAlarm>().SetAlarmActivity();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            
        }
    }
}
