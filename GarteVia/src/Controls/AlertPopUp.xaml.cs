/*
 * A popup page that shows a heading and subheading passed to its constructor, and closes the top
 * popup when its close button is clicked.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUp : PopupPage
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public AlertPopUp(string heading, string subHeading)
        {
            Heading = heading;
            SubHeading = subHeading;
            // Bind must run after InitializeComponent, because the XAML-generated labels only
            // exist once it has run.
            InitializeComponent();
            Bind();
        }

        /// <summary>
        /// Copies the values only once, so setting Heading or SubHeading later does not change the
        /// labels.
        /// </summary>
        private void Bind()
        {
            HeadingLbl.Text = Heading;
            SubHeadingLbl.Text = SubHeading;
        }

        private void Close_Clicked(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
    }
}
