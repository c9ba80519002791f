/*
 * Collects a free-text suggestion in a popup and posts it as request parameters to a remote
 * feedback endpoint, along with an app name and this device's host address, then reports the
 * outcome in an alert popup. When Submit is tapped and the network check passes, GetLocalIPAddress
 * fills the IpAdress field first, then load passes the text and that field to Sendfeedback.
 * Sendfeedback returns an ApiProperty, and the click handler maps it to a success or error alert.
 * A loading popup covers the request and is popped before the result alert is pushed.
 */
using System;
using Android.Content;
using GarteVia.UI.Views;
using Calculator202x;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using RestSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Linq;

namespace GarteVia.UI.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendFeedbackPopUp : PopupPage
    {
        /// <summary>
        /// Holds the "result" flag of the most recently parsed reply and is overwritten on each
        /// successful parse.
        /// </summary>
        public bool Value;
        /// <summary>
        /// Set by GetLocalIPAddress and sent as the "ip" parameter; stays null if no address was
        /// ever found.
        /// </summary>
        public string IpAdress;
        public SendFeedbackPopUp()
        {
            InitializeComponent();
            // The label and button texts are set through a main-thread dispatch, so this call may
            // return before they are applied.
            LoadInterface();
        }
        public async Task LoadInterface()
        {
            await Device.InvokeOnMainThreadAsync(() =>
            {
                lblHeading.Text = "GarteVia";
                lblSubheading.Text = "Tell us what we can improve";
                txtFeedback.Placeholder = "Suggestion";
                btnSubmit.Text = "Submit";
                btnClose.Text = "Close";
            });
        }
        public void GetLocalIPAddress()
        {
            // Takes the first address the resolver lists for the host name, whatever its family;
            // an empty list gives null, and the field then keeps its previous value.
            var ip = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault();
            if (ip != null)
            {
                IpAdress = ip.ToString();
            }
        }
        public async Task<ApiProperty> load()
        {
            // Empty text yields null, which the click handler treats like any other failure.
            if (!string.IsNullOrEmpty(txtFeedback.Text))
            {
                return await Sendfeedback(txtFeedback.Text, "rahukaal", IpAdress);
            }
            return null;
        }
        private async void btnSubmit_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFeedback.Text))
            {
                // Proceeds when full internet access is reported, or when a WiFi profile exists
                // even without confirmed access.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet || Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                {
                    feedback.IsVisible = false;
                    await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);
                    // Must run before load, because load reads IpAdress.
                    GetLocalIPAddress();
                    ApiProperty reply = await load();
                    if (reply != null)
                    {
                        // A posted reply with no error is a success, and a transport error shows
                        // its own message. Anything else gets the generic message, such as a
                        // "result" of false or an unparseable body.
                        if (reply.Posted == true && string.IsNullOrEmpty(reply.Error))
                        {
                            // Removes the LoadScreen pushed above, so the result alert takes its
                            // place.
                            await PopupNavigation.Instance.PopAsync(true);
                            await PopupNavigation.Instance.PushAsync(new AlertPopUp("Success", "Thanks for your Suggestion"), true);
                        }
                        else if (reply.Posted == false && !string.IsNullOrEmpty(reply.Error))
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", reply.Error), true);
                        }
                        else
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Something went wrong, please try again after sometime"), true);
                            //Here is the error managment 
                        }
                    }
                    else
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Something went wrong, please try again after sometime"), true);
                    }
                    feedback.IsVisible = true;
                }
                else
                {
                    await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "There is no network connection."), true);
                    //There is no net connection dialog is appeared
                }
            }
            else
            {
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Please enter the feedback first"), true);
            }
        }
        public async Task<ApiProperty> Sendfeedback(string message, string appname, string IpAdress)
        {
            string url = Environment.GetEnvironmentVariable("GARTEVIA_FEEDBACK_URL") ?? "https://feedback.example";
            var client = new RestClient(url);
            // The resource is the full base URL plus the path; without the variable, the built-in
            // base URL is used.
            var request = new RestRequest(url + "/api/feedback");
            request.Method = Method.POST;
            request.AddParameter("secret", "YOUR_FEEDBACK_SECRET");
            request.AddParameter("message", message);
            request.AddParameter("appname", appname);
            request.AddParameter("ip", IpAdress);
            IRestResponse response = await client.ExecuteAsync(request);
            // A non-empty ErrorMessage marks a transport failure such as no response, while an
            // HTTP error status with a body falls through to parsing.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                return new ApiProperty { Posted = false, Error = response.ErrorMessage };
            }
            try
            {
                // A null body, a non-object reply, or a missing or non-boolean "result" all throw
                // here and land in the catch.
                JObject jsonResponse = (JObject)JsonConvert.DeserializeObject(response.Content);
                Value = (bool)jsonResponse["result"];
            }
            catch (Exception)
            {
                // Any other reply (an error page, an empty body) is not posted, and, like a
                // "result" of false, reaches the caller's generic error branch.
                return new ApiProperty { Posted = false, Error = null };
            }
            return new ApiProperty { Posted = Value, Error = null };
        }
        private void btnClose_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the pop animation finishes.
            PopupNavigation.Instance.PopAsync(true);
        }
        /// <summary>
        /// Posted mirrors the server's "result" flag, and Error is filled only from a transport
        /// failure.
        /// </summary>
        public class ApiProperty
        {
            public bool Posted { get; set; }
            public string Error { get; set; }
        }
    }
}
