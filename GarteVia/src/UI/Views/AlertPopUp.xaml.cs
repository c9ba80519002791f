/*
 * Shows a pop-up with a heading and subheading; the constructor stores both texts, builds the
 * view, then copies them into its labels, and the close button pops the top pop-up.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUp : PopupPage
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public AlertPopUp(string heading,string subHeading)
        {
            Heading = heading;
            SubHeading = subHeading;
            InitializeComponent();
            // Runs after InitializeComponent because the labels are created there.
            Bind();
        }

        private void Bind ()
        {

            // Copied once, so later changes to Heading or SubHeading don't reach the labels.
            HeadingLbl.Text = Heading;
            SubHeadingLbl.Text = SubHeading;

        }

        private void Close_Clicked(object sender,EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
    }
}
