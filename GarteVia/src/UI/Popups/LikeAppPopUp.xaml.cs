/*
 * Asks the user whether they like the app and routes each answer. Every button first resets the
 * stored like count through ApplikeModel, then closes this popup; "No" opens the feedback popup,
 * "Yes" opens the rating popup, and "Can't Decide" opens nothing.
 */
using GarteVia.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;

namespace GarteVia.UI.Popups
{
    public partial class LikeAppPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public LikeAppPopUp()
        {
            InitializeComponent();
            // The call is not awaited, so the texts may be set after the constructor returns.
            LoadInterface();
        }

        public async Task LoadInterface()
        {
            // The texts are set on the main thread, the only one Android lets change a view.
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
            {
                lblHeading.Text = " GarteVia";

                lblSubheading.Text = "Do you like  GarteVia?";

                btnYes.Text = "Yes";

                btnNo.Text = "No";

                btnCantDecide.Text = "Can't Decide";
            });
        }

        private async void btnNo_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();

            // This popup is closed before the next is pushed, so the next one replaces it instead
            // of stacking on top.
            await PopupNavigation.Instance.PopAsync(true);

            await PopupNavigation.Instance.PushAsync(new SendFeedbackPopUp(), true);
        }
        private async void btnYes_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();

            await PopupNavigation.Instance.PopAsync(true);

            await PopupNavigation.Instance.PushAsync(new UI.Views.RatingUsPop(), true);


        }
        private async void btnCantDecide_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();

            await PopupNavigation.Instance.PopAsync(true);



        }
        void UpdateLikeCount()
        {
            ApplikeModel.Applike applike = ApplikeModel.Get();

            // The count is reset and saved only while IsNeverShow is false; otherwise the stored
            // record is left untouched.
            if (applike.IsNeverShow == false)
            {
                applike.LikeCount = 0;

                ApplikeModel.Update(applike);
            }


        }
    }
}
