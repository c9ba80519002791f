/*
 * Page shown without a navigation bar whose click handler pushes a new SideBar page onto the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NointernetPage : ContentPage
    {
        public NointernetPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }


        private void checkinternet_Click(object sender, EventArgs e)
        {
            // Each click creates and pushes a separate SideBar instance.
            Navigation.PushAsync(new SideBar());
        }
    }
}
