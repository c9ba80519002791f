using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarteVia.UI.Popups;
using GarteVia.UI.Views;
using Rg.Plugins.Popup.Services;
using StandIn;
using WebServices;
using Xamarin.Forms;
using Xunit;

namespace GarteVia.Tests
{
    public class DrawerTests
    {
        [Fact]
        public void TheDrawersLinksOpenInTheBrowserAndShareSharesTheApp()
        {
            Run.ChooseCity("Mumbai");

            // Row 3 (feedback), row 1 (change city) and row 0 (home) are skipped. One of the six
            // rows shares instead of opening a link, so five links are listed, in tap order.
            foreach (int row in new[] { 2, 4, 5, 6, 7, 8 })
                Run.TapDrawerRow(row);

            Assert.Equal(new[]
            {
                "http://play.google.com/store/apps/details?id=com.obralin.gartevia",
                "https://www.facebook.com/obralin/",
                "https://www.youtube.com/user/obralinweb",
                "https://obralin.example/",
                "https://play.google.com/store/apps/developer?id=Example+App+Studio",
            }, Phone.OpenedLinks);
            // Sharing uses https while the rate link uses http.
            Assert.Equal("https://play.google.com/store/apps/details?id=com.obralin.gartevia", Phone.Shared.Single().Url);
        }

        [Fact]
        public void HomeInTheDrawerShowsHome()
        {
            Run.ChooseCity("Mumbai");
            Run.Click(Run.Shown.FindByName<ImageButton>("Submit"));

            Run.TapDrawerRow(0);

            Assert.IsType<HomePage>(Run.Shown);
        }

        /// <summary>Submits the text, does <paramref name="sent"/> while the answer is awaited, and returns the alert.</summary>
        static string SendFeedback(string text, string url = null, Action sent = null)
        {
            // A null url removes the variable, so a URL from an earlier call does not carry over.
            Environment.SetEnvironmentVariable("GARTEVIA_FEEDBACK_URL", url);
            Run.TapDrawerRow(3);
            var popup = Assert.IsType<SendFeedbackPopUp>(Run.TopPopup);
            popup.FindByName<Editor>("txtFeedback").Text = text;
            popup.FindByName<Button>("btnSubmit").SendClicked();
            // This runs after the click and before waiting, while the request is still
            // outstanding.
            sent?.Invoke();
            // The answer arrives off the test thread; this waits up to 10 s for the alert popup.
            Assert.True(SpinWait.SpinUntil(() => Run.TopPopup is AlertPopUp, 10000));
            return Run.AlertText(Run.TopPopup);
        }

        [Fact]
        public void FeedbackReachesTheServiceAndEndsInSuccess()
        {
            Run.ChooseCity("Mumbai");
            string log = Path.GetTempFileName();
            using var service = new Server(Run.FreePort(), log);

            Assert.Equal("Success: Thanks for your Suggestion", SendFeedback("Please add Pune", service.Url));

            Assert.EndsWith("\tPlease add Pune", File.ReadAllText(log).Trim());
            // The app sends "rahukaal" as appname, the log's first column.
            Assert.StartsWith("rahukaal\t", File.ReadAllText(log));
            // The feedback popup stays under the alert at index 0 and is still visible.
            Assert.Equal(2, PopupNavigation.Instance.PopupStack.Count);
            Assert.True(PopupNavigation.Instance.PopupStack[0].IsVisible);
        }

        [Fact]
        public void OnASlowNetworkTheLoadingScreenShowsUntilTheAnswer()
        {
            Run.ChooseCity("Mumbai");
            string url = "http://127.0.0.1:" + Run.FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            var answer = new ManualResetEventSlim();
            Task.Run(() =>
            {
                var context = listener.GetContext();
                // The reply is held until the test has seen the loading screen; the 3 s limit
                // still answers if that assertion fails.
                answer.Wait(3000);
                var body = Encoding.UTF8.GetBytes("{\"result\":true}");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            string alert = SendFeedback("Please add Pune", url, () =>
            {
                Assert.IsType<LoadScreen>(Run.TopPopup);
                answer.Set();
            });

            Assert.Equal("Success: Thanks for your Suggestion", alert);
        }

        [Theory]
        [InlineData("another secret", "")]
        [InlineData("YOUR_FEEDBACK_SECRET", "/no/such/page")]
        public void AFeedbackPostThatIsRefusedOrNotUnderstoodEndsInTheGenericError(string secret, string path)
        {
            Run.ChooseCity("Mumbai");
            using var service = new Server(Run.FreePort(), Path.GetTempFileName(), secret: secret);

            Assert.Equal("Error: Something went wrong, please try again after sometime", SendFeedback("Please add Pune", service.Url + path));
        }

        [Fact]
        public void AnUnreachableFeedbackServiceEndsInTheTransportError()
        {
            Run.ChooseCity("Mumbai");

            // Nothing listens on a free port, so the request fails in transport rather than
            // getting an answer.
            string alert = SendFeedback("Please add Pune", "http://127.0.0.1:" + Run.FreePort());

            Assert.StartsWith("Error: ", alert);
            Assert.DoesNotContain("Something went wrong", alert);
        }

        [Fact]
        public void EmptyFeedbackAndNoNetworkEndInTheirAlerts()
        {
            Run.ChooseCity("Mumbai");

            // Empty text is refused before any request, so no URL is needed.
            Assert.Equal("Alert: Please enter the feedback first", SendFeedback(""));
            Phone.Online = false;
            Assert.Equal("Alert: There is no network connection.", SendFeedback("Please add Pune"));
        }
    }
}
