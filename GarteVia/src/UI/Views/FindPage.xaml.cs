using ObralinDat;
using GarteVia.Models;
using Calculator202x;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using RestSharp;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindPage : ContentPage
    {
       int day=0,month=0, year = 0;

       public static string partnercode = "PARTNER_CODE", partnerpass = "PARTNER_PASS", url = "https://vendor.example/api/rahukaalget/?";
        public string firstTime;
        public string lastTime;

        public DateTime date;
        public float progress;
        DateTime SetStarttime, setendtime;

        public double latitude;
        public double longitude;

        public static string timezone;

        public FindPage()
        {
            InitializeComponent();
            Datelbl.Text = Global.rahukaal.DateTimenow.ToString("ddd,dd MMM yyyy");
            // The time labels are filled only on success; on failure GetData has already pushed an
            // error popup and the labels stay as they were.
            if(SetData())
            {
                StartTimelbl.Text = SetStarttime.ToString("h:mm tt");
                EndTimelbl.Text = setendtime.ToString("h:mm tt");
            }

        }

        public bool SetData()
        {
            RahukaalModel result =  GetRahuTiming();
            if(result!=null)
            {
                // Convert.ToDateTime parses with the current culture; only the time part is shown,
                // as "h:mm tt".
                SetStarttime = Convert.ToDateTime(result.RahuStartTime);
                setendtime = Convert.ToDateTime(result.RahuEndTime);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Get Time zone hour and minits
        /// </summary>
        public static void GetTimeZone()
        {
            string offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Duration().ToString();
            if (offset != null)
            {
                // The offset text, without its sign, has the form "hh:mm:ss", so an offset of
                // 05:30:00 gives hour "05" and minutes "30", stored as "05.30" ("-05.30" west).
                string hour = offset.Substring(0, 2);
                string minits = offset.Substring(3, 2);
                timezone = (TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow) < TimeSpan.Zero ? "-" : "") + hour + "." + minits;
            }
        }
       
        public RahukaalModel GetRahuTiming()
        {
            GetSelectDate();
            if (GetData("he"))
            {
                return new RahukaalModel()
                {
                    RahuStartTime = firstTime,
                    RahuEndTime = lastTime
                };
            }
            return null;
        }
        /// <summary>
        /// split selected date in day, month, year
        /// </summary>
        public void GetSelectDate()
        {
            // If date was never assigned it holds DateTime.MinValue, which gives day 1, month 1,
            // year 1.
            day = Convert.ToInt32(date.ToString("dd"));
            month = Convert.ToInt32(date.ToString("MM"));
            year = Convert.ToInt32(date.ToString("yyyy"));
        }

        /// <summary>
        /// Builds the request url from the partner data, location, time zone and selected date
        /// </summary>
        /// <param name="partnercode">partner code at the service</param>
        /// <param name="partnerpass">partner password at the service</param>
        /// <param name="latitude">enter the correct latiude data</param>
        /// <param name="longitude">enter the correct longitude data</param>
        /// <param name="timezones">get time zone from your device</param>
        /// <param name="day">Selected Date</param>
        /// <param name="month">Selected Month</param>
        /// <param name="year">Selected Year</param>
        /// <returns></returns>
        public static string find(string partnercode, string partnerpass, double latitude, double longitude, string timezones, int day, int month, int year)
        {
            // The numbers are turned into text with the current culture, giving for example
            // "...&day=7&month=3&year=2024".
            return url + "&partnercode=" + partnercode + "&partnerpass=" + partnerpass + "&latitude=" + latitude + "&longitude=" + longitude + "&timezone=" + timezones + "&day=" + day + "&month=" + month + "&year=" + year;
        }
        /// <summary>
        /// Get the Rahukal timings from the calculator
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>true when the timings were found</returns>
        public bool GetData(string url)
        {
            try
            {
                // The date, time zone and coordinates all come from Global.rahukaal, not from the
                // date, latitude or longitude fields of this page.
                var timings = AstroManager.GetRahuKaalForDay(Global.rahukaal.DateTimenow, Convert.ToDouble(Global.rahukaal.Timezone), Global.rahukaal.Logitude.ToString(), Global.rahukaal.Latitude.ToString(), "New Delhi",Calculator.AyanamshName.Lahiri);
                if (!string.IsNullOrEmpty(timings))
                {

                    // A result ending in "To" carries no start time, so firstTime keeps its
                    // previous value.
                    if (!timings.Trim().EndsWith("To"))
                    {
                        // Splitting at the last " To " turns "6:00 AM To 7:30 AM" into a start of
                        // "6:00 AM" and an end of "7:30 AM".
                        int pos = timings.LastIndexOf(" To ");
                        if (pos >= 0)
                            firstTime = timings.Substring(0, pos);
                    }
                    if (!timings.Trim().StartsWith("To"))
                    {
                        // Adding 4 skips the four characters of " To ", so only the end time after
                        // it is kept; with no separator, pos is 3 and lastTime keeps its value.
                        int pos = timings.LastIndexOf(" To ") + 4;
                        if (pos >= 4)
                            lastTime = timings.Substring(pos);
                    }
                    return true;
                }
                else
                {
                    // The popup is not awaited, so false is returned while it is still opening.
                    PopupNavigation.Instance.PushAsync(new AlertPopUp("Network Error", "Please check the internet connection and try again"));
                    return false;
                }
            }
            catch (Exception e)
            {

                // The exception message is shown to the user, followed by a retry hint on a new
                // line.
                PopupNavigation.Instance.PushAsync(new AlertPopUp("Error Message",e.Message+ Environment.NewLine +"Please try again"));
                return false;

            }
        }
        /// <summary>
        /// This expects MainPage to be a NavigationPage whose current page is a MasterDetailPage,
        /// and it opens that page's menu.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ((Application.Current.MainPage as NavigationPage).CurrentPage as MasterDetailPage).IsPresented = true;
        }

        private async void Back_Clicked(object sender, EventArgs e)
        {
            // The shared date is reset to today before HomePage is pushed, so the next calculation
            // uses today's date.
            Global.rahukaal.DateTimenow = DateTime.Today;
            await Navigation.PushAsync(new HomePage(),false);
        }
        private async void LogoClick(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://vendor.example/", BrowserLaunchMode.External);
        }
        private async void LogoPublicClick(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://publisher.example/", BrowserLaunchMode.External);
        }
        private async void Information_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SettingPage());
        }
    }
}
