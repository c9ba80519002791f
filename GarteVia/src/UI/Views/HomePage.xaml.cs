/*
 * Looks up and shows today's Rahu Kaal window on the home page. The constructor calls
 * StartProcess, which calls SetData, which calls GetRahuTiming. That step records today's date and
 * the local UTC offset in static fields. It then calls GetData, which stamps
 * Global.rahukaal.DateTimenow with the current time, asks AstroManager for a timings string and
 * splits it at the last " To " into the static firstTime and lastTime. SetData parses those two
 * strings into DateTimes, and StartProcess shows them as "h:mm tt". Submit stores the picked date
 * in Global.rahukaal and opens FindPage.
 */
using System;
using System.Threading.Tasks;
using Android.Text.Format;
using GarteVia.Classes;
using GarteVia.Models;
using GarteVia.UI.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        //Variables for set Calnder
        //For Date On Start
        static int day;
        /// <summary>
        /// With day above and year below, holds today's date as written by GetTodayDate.
        /// </summary>
        static int month;
        static int year;

        private TimeZone timeZone;

        //For Longitude and Latitude
        public static double longitude;
        /// <summary>
        /// Set only by a successful GetLocation, together with longitude.
        /// </summary>
        public static double latitude;
        /// <summary>
        /// Offset text in the "hh.mm" form built by GetTimeZone, such as "05.30" or "-05.30".
        /// </summary>
        public static string timezone;

        public DateTime date = new DateTime();

        //To Display Time From Calendar
        public static string firstTime;
        /// <summary>
        /// Filled by GetData. Because these are static, they keep their previous values when a
        /// split does not assign them.
        /// </summary>
        public static string lastTime;
        /// <summary>
        /// Keeps DateTime's default until SetData assigns it.
        /// </summary>
        DateTime SetStarttime = new DateTime();
        DateTime setendtime = new DateTime();

        public HomePage()
        {
            InitializeComponent();
            try
            {
                StartProcess();

            }
            catch (Exception ex)
            {

                // Any exception from the lookup chain lands here, such as a FormatException from
                // parsing a time string. Its message is shown with a retry hint, and MainGrid is
                // not made visible.
                DisplayAlert("Error Message" ,ex.Message + Environment.NewLine + "Please try again","Ok");
            }
     }

        //For Back Button
        protected override bool OnBackButtonPressed()
        {
            ApplikeModel.Applike applike;
            applike = ApplikeModel.Get();

            // The rating popup shows only if the user has not opted out and LikeCount is at least
            // 6. Otherwise the app closes with a toast.
            if (applike.IsNeverShow == false && applike.LikeCount >= 6)
            {
                PopupNavigation.Instance.PushAsync(new LikeAppPopUp());
            }
            else
            {
                DependencyService.Get<ISQLite>().CloseAppWithToast();
            }

            // Returning true stops the default back navigation in both branches.
            return true;
        }
        /// <summary>
        /// Opens the side menu. This requires the main page to be a NavigationPage whose current
        /// page is a MasterDetailPage.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {


            ((((Application.Current.MainPage) as NavigationPage).CurrentPage) as MasterDetailPage).IsPresented = true;
        }
        public void StartProcess()
        {

            SetData();
           


            // When GetRahuTiming returned null, both fields keep DateTime's default, which formats
            // as "12:00 AM".
            StartTimelbl.Text = SetStarttime.ToString("h:mm tt");
            EndTimelbl.Text = setendtime.ToString("h:mm tt");

            MainGrid.IsVisible = true;
        }

        //To Set the Data
        public void SetData()
        {
            RahukaalModel Rahu = GetRahuTiming();
            if (Rahu != null)
            {
                // Convert.ToDateTime parses a time-only string like "7:30 AM" with the current
                // culture and gives it today's date. A null string gives DateTime.MinValue.
                SetStarttime = Convert.ToDateTime(Rahu.RahuStartTime);
                setendtime = Convert.ToDateTime(Rahu.RahuEndTime);
                
            }
        }
        //Get Rahu Timings
        public static RahukaalModel GetRahuTiming()
        {
            // These fill the static day, month, year and timezone fields before the lookup runs.
            GetTodayDate();

            GetTimeZone();

            if (GetData(" h"))
            {
                return new RahukaalModel()
                {
                 
                    RahuStartTime = firstTime,
                    RahuEndTime = lastTime
                   

                };
            }
            // Null is returned after GetData has already pushed its network error popup.
            return null;
        }

        //Get Today Date
        public static void GetToday()
        {
            Global.rahukaal.DateTimenow = DateTime.Now;

        

        }

        //Get Timings From Api With parameters
        public static bool GetData(string url)
        {

            GetToday();
            string timings = null;
            if (Global.rahukaal.city == "")
            {
                // With no city set, "New Delhi" is passed as the place name. The coordinates and
                // time zone still come from Global.rahukaal.
                timings = ObralinDat.AstroManager.GetRahuKaalForDay(Global.rahukaal.DateTimenow, Convert.ToDouble(Global.rahukaal.Timezone), Global.rahukaal.Logitude.ToString(), Global.rahukaal.Latitude.ToString(), "New Delhi", Calculator202x.Calculator.AyanamshName.Lahiri);

            }
            else
            {
                timings = ObralinDat.AstroManager.GetRahuKaalForDay(Global.rahukaal.DateTimenow, Convert.ToDouble(Global.rahukaal.Timezone), Global.rahukaal.Logitude.ToString(), Global.rahukaal.Latitude.ToString(), Global.rahukaal.city, Calculator202x.Calculator.AyanamshName.Lahiri);

            }


            // For "7:30 AM To 9:00 AM", the last " To " sits at index 7, so firstTime becomes
            // "7:30 AM". A string that ends in "To" leaves firstTime as it was.
            if (!string.IsNullOrEmpty(timings))
            {
                if (!timings.Trim().EndsWith("To"))
                {
                    var pos = timings.LastIndexOf(" To ");

                    if (pos >= 0)
                    {
                        firstTime = timings.Substring(0, pos);
                    }
                }
                if (!timings.Trim().StartsWith("To"))
                {
                    // Adding 4 skips the separator itself, so the end part starts right after " To
                    // ". The example gives "9:00 AM". With no separator the index is 3, and the end
                    // part is not taken.
                    var pos = timings.LastIndexOf(" To ") + 4;

                    if (pos >= 4)
                        lastTime = timings.Substring(pos);
                }
                return true;
            }

            else
            {
                // The popup is pushed without being awaited. False makes GetRahuTiming return
                // null.
                PopupNavigation.Instance.PushAsync(new AlertPopUp("Network Error", "Please check the internet connection and try again"));
                return false;
            }




        }

        //Get Time Format For Device
        private bool CheckIsTwentyFourHourFormat()
        {
            // Reads the Android system 12/24-hour setting through the application context.
            return DateFormat.Is24HourFormat(Android.App.Application.Context);
        }

        //Get Today Date
        public static void GetTodayDate()
        {

            DateTime time = DateTime.Now;
            day = time.Day;
            month = time.Month;
            year = time.Year;
            


        }

        //For Time Zone
        public static void GetTimeZone()


        {
            // TimeSpan.ToString gives "hh:mm:ss", e.g. "05:30:00"; the sign is put back below.
            var offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Duration().ToString();



            // Duration drops the sign, and offsets are under a day, so the hours always sit at
            // positions 0–1 and the minutes at 3–4.
            if (offset != null)
            {
                // For "05:30:00" this takes "05" and "30" and yields "05.30", and "-05.30" west of
                // UTC. The result is a string, not a decimal hour.
                var firstpart = offset.Substring(0, 2);
                var secondpart = offset.Substring(3, 2);
                timezone = (TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow) < TimeSpan.Zero ? "-" : "") + firstpart + "." + secondpart;
            }
        }

        //for Longitude and Latitude
        public async Task<bool> GetLocation()
        {
            try
            {
                // A fresh fix is tried first at default accuracy.
                var request = new GeolocationRequest(GeolocationAccuracy.Default);
                // A fresh fix is awaited; the last known one serves only when no fresh fix comes.
                var location = await Geolocation.GetLocationAsync(request)
                    ?? await Geolocation.GetLastKnownLocationAsync();

                // On success the coordinates go into the static fields. Otherwise an awaited alert
                // comes before the return of false.
                if (location != null)
                {
                    longitude = location.Longitude;
                    latitude = location.Latitude;
                    return true;

                }
                else
                {
                    await DisplayAlert("Error Message", "Location is not available please turn on your location Service", "Ok");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the location calls is shown with its message and gives false.
                await DisplayAlert("Something Went Wrong", ex.Message, "Ok");
                return false;
            }



        }


        //To Find the Ecalandar by pass parameters
        public static string partnercode = "YOUR_PARTNER_CODE";
        public static string partnerpass = "YOUR_PARTNER_PASSWORD";

        /// <summary>
        /// Each argument is appended after its parameter name in the order shown. These parameters
        /// shadow the static fields of the same names, so only the passed values are used.
        /// </summary>
        public static string find(string partnercode, string partnerpass, double latitude, double longitude, string timezones, int day, int month, int year)
        {
            return "https://calendar-service.example/api/rahukaalget/?&partnercode=" + partnercode + "&partnerpass=" + partnerpass + "&latitude=" + latitude + "&longitude=" + longitude + "&timezone=" + timezones + "&day=" + day + "&month=" + month + "&year=" + year;
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
        }


        //Submit button Clicked
        private async void Submit_Clicked(object sender, EventArgs e)
        {


            // The picked date goes into the shared model before FindPage opens. GetData resets
            // this value to DateTime.Now whenever it runs.
            Global.rahukaal.DateTimenow = DatePickerC.Date;

            await Navigation.PushAsync(new FindPage(), false);
        }

        //To Go on the website
        private async void LogoClick(object sender, EventArgs e)
        {
            // Opens the site in the device's external browser rather than inside the app.
            await Xamarin.Essentials.Browser.OpenAsync("https://calendar-service.example/", BrowserLaunchMode.External);
        }

        private async void LogoPublicClick(object sender, EventArgs e)
        {
            await Xamarin.Essentials.Browser.OpenAsync("https://publisher.example/", BrowserLaunchMode.External);
        }

        private async void Information_Clicked(object sender, EventArgs e)
        {
            // Pushes the settings page onto the same navigation stack, with animation.
            await Navigation.PushAsync(new SettingPage());
        }
    }
}
