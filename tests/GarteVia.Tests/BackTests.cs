using GarteVia.Models;
using GarteVia.UI.Popups;
using GarteVia.UI.Views;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace GarteVia.Tests
{
    public class BackTests
    {
        [Fact]
        public void SixLaunchesThenBackAsksWhetherTheUserLikesTheApp()
        {
            Run.ChooseCity("Mumbai");
            // ChooseCity was launch one, so this makes six launches, the count the test name gives
            // for the like question; keepHome keeps the saved city, so each launch opens home.
            for (int launch = 2; launch <= 6; launch++)
                Run.Launch(keepHome: true);

            Phone.Back();
            var like = Assert.IsType<LikeAppPopUp>(Run.TopPopup);
            like.FindByName<Button>("btnYes").SendClicked();

            var rate = Assert.IsType<RatingUsPop>(Assert.Single(PopupNavigation.Instance.PopupStack));
            // The count is already back to 0 after "yes", before any rating button is pressed.
            Assert.Equal(0, ApplikeModel.Get().LikeCount);
            rate.FindByName<Button>("RateBtn").SendClicked();
            Assert.Equal("http://play.google.com/store/apps/details?id=com.obralin.gartevia", Assert.Single(Phone.OpenedLinks));
            rate.FindByName<Button>("RateLaterBtn").SendClicked();
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Empty(Phone.Toasts);
        }

        [Theory]
        [InlineData("btnNo", typeof(SendFeedbackPopUp))]
        [InlineData("btnCantDecide", null)]
        public void TheLikePopupsOtherAnswersResetTheCount(string answer, System.Type next)
        {
            Run.Launch();
            // Overwriting row 1 with a count of 7 puts this single launch past the six needed for
            // the question.
            ApplikeModel.Update(new ApplikeModel.Applike { Id = 1, LikeCount = 7 });

            Phone.Back();
            Run.TopPopup.FindByName<Button>(answer).SendClicked();

            // A null expected type means "can't decide" leaves no popup at all.
            Assert.Equal(next, Run.TopPopup?.GetType());
            Assert.Equal(0, ApplikeModel.Get().LikeCount);
        }

        [Fact]
        public void BackBelowSixLaunchesAsksForASecondBack()
        {
            Run.Launch();

            Phone.Back();

            // Below six launches, back only toasts and opens no popup.
            Assert.Equal(new[] { "Press back again to exit" }, Phone.Toasts);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
