// The start: does the Android host's part on the phone stand-in. Android starts SplashActivity,
// which starts MainActivity, which loads App; then the alarms due by now are delivered. Prints
// the page shown, the toasts and the notifications. TZ sets the phone's zone, HOME its personal
// folder.
using System;
using System.Linq;
using GarteVia.Droid;
using StandIn;
using Xamarin.Forms;

var app = Phone.Launch<MainApplication, SplashActivity>();
var page = ((NavigationPage)((MasterDetailPage)app.MainPage).Detail).CurrentPage;
Console.WriteLine("Page: " + page.GetType().Name);
foreach (var label in page.Descendants().OfType<Label>().Where(label => !string.IsNullOrWhiteSpace(label.Text)))
    Console.WriteLine("  " + label.Text.Trim());
foreach (var alert in Phone.Alerts)
    Console.WriteLine("Alert: " + alert.Title + ": " + alert.Message);
Phone.FireAlarms(DateTime.Now);
foreach (var toast in Phone.Toasts)
    Console.WriteLine("Toast: " + toast);
foreach (var notification in Phone.Notifications.Values.OrderBy(n => n.Id))
    Console.WriteLine("Notification " + notification.Id + ": " + notification.Title + ": " + notification.Message);
