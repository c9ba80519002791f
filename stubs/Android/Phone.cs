// Stand-in for the phone itself: it does the Android host's part (starting the application and
// activities, delivering alarms, back, pause and resume, rendering Forms elements) and keeps what
// a person would see (toasts, notifications, alerts, opened links, shared messages, armed alarms)
// and what a run may set (network, position, permission answer).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace StandIn
{
    public sealed record Notification(int Id, string Title, string Message, int Icon, DateTime At);

    public sealed record Alert(string Title, string Message, string Cancel);

    public sealed class Alarm
    {
        internal Alarm(long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            TriggerAtMillis = triggerAtMillis;
            IntervalMillis = intervalMillis;
            Operation = operation;
        }

        public long TriggerAtMillis { get; internal set; }
        public long IntervalMillis { get; }
        public PendingIntent Operation { get; }
        public DateTime At => DateTimeOffset.FromUnixTimeMilliseconds(TriggerAtMillis).LocalDateTime;
        public Type Receiver => Operation.Intent.Component;
    }

    public static class Phone
    {
        static readonly BlockingCollection<System.Action> mainQueue = new BlockingCollection<System.Action>();
        static readonly AlarmManager alarmManager = new AlarmManager();
        static Thread mainThread;
        static DateTime? alarmTime;

        public static readonly List<string> Toasts = new List<string>();
        public static readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification>();
        public static readonly List<Notification> NotificationLog = new List<Notification>();
        public static readonly List<Alarm> Alarms = new List<Alarm>();
        public static readonly List<Alert> Alerts = new List<Alert>();
        public static readonly List<string> OpenedLinks = new List<string>();
        public static readonly List<Plugin.Share.Abstractions.ShareMessage> Shared = new List<Plugin.Share.Abstractions.ShareMessage>();
        public static readonly Dictionary<object, object> Renderers = new Dictionary<object, object>();
        public static readonly Dictionary<Cell, Android.Views.View> CellViews = new Dictionary<Cell, Android.Views.View>();

        public static bool Online = true;
        public static (double Latitude, double Longitude)? Position;
        public static Exception PositionError;
        public static bool GrantPermissions = true;
        public static string PackageName = "com.obralin.gartevia";
        public static string VersionString = "1.0";

        public static Android.App.Application App { get; private set; }
        public static Activity CurrentActivity { get; private set; }

        /// <summary>The phone's clock: the due time of the alarm being delivered, else now.</summary>
        public static DateTime Now => alarmTime ?? DateTime.Now;

        /// <summary>Forgets everything seen and set, as on a phone just switched on.</summary>
        public static void Reset()
        {
            Toasts.Clear();
            Notifications.Clear();
            NotificationLog.Clear();
            Alarms.Clear();
            Alerts.Clear();
            OpenedLinks.Clear();
            Shared.Clear();
            Renderers.Clear();
            CellViews.Clear();
            Online = true;
            Position = null;
            PositionError = null;
            GrantPermissions = true;
            CurrentActivity = null;
        }

        /// <summary>
        /// Starts the [Application] class, then the launcher activity; returns once Forms'
        /// Application is loaded.
        /// </summary>
        public static Xamarin.Forms.Application Launch<TApplication, TLauncher>()
            where TApplication : Android.App.Application where TLauncher : Activity
        {
            mainThread = Thread.CurrentThread;
            loaded = null;
            // The app's personal folder ($HOME/Documents here) exists from the install on.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            App = (Android.App.Application)Activator.CreateInstance(typeof(TApplication), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Android.App.Application.Context = App;
            App.OnCreate();
            Start(new Intent(App, typeof(TLauncher)));
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (loaded == null)
            {
                if (mainQueue.TryTake(out var work, 50))
                    work();
                else if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("No activity loaded the Forms application.");
            }
            return loaded;
        }

        static Xamarin.Forms.Application loaded;

        internal static void StartActivity(Intent intent)
        {
            if (Thread.CurrentThread == mainThread)
                Start(intent);
            else
                mainQueue.Add(() => Start(intent));
        }

        static void Start(Intent intent)
        {
            var previous = CurrentActivity;
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Application = App;
            activity.Intent = intent;
            if (previous != null)
            {
                previous.PerformPause();
                Each(c => c.OnActivityPaused(previous));
            }
            CurrentActivity = activity;
            activity.PerformCreate(null);
            Each(c => c.OnActivityCreated(activity, null));
            activity.PerformStart();
            Each(c => c.OnActivityStarted(activity));
            activity.PerformResume();
            Each(c => c.OnActivityResumed(activity));
            if (previous != null)
            {
                previous.PerformStop();
                Each(c => c.OnActivityStopped(previous));
            }
        }

        static void Each(System.Action<Android.App.Application.IActivityLifecycleCallbacks> call)
        {
            foreach (var callback in App.Callbacks.ToArray())
                call(callback);
        }

        /// <summary>The back key, delivered to the activity in front.</summary>
        public static void Back() => CurrentActivity.OnBackPressed();

        /// <summary>The app leaves the screen (home key).</summary>
        public static void Pause()
        {
            CurrentActivity.PerformPause();
            Each(c => c.OnActivityPaused(CurrentActivity));
            CurrentActivity.PerformStop();
            Each(c => c.OnActivityStopped(CurrentActivity));
        }

        /// <summary>The app comes back on screen.</summary>
        public static void Resume()
        {
            CurrentActivity.PerformRestart();
            CurrentActivity.PerformStart();
            Each(c => c.OnActivityStarted(CurrentActivity));
            CurrentActivity.PerformResume();
            Each(c => c.OnActivityResumed(CurrentActivity));
        }

        /// <summary>
        /// Only the alarm and location service names give a service here, and any other name gives
        /// null, whereas Android's getSystemService returns a manager for each system service name
        /// it knows, such as the notification or connectivity service.
        /// </summary>
        internal static object GetSystemService(string name) =>
            name == Context.AlarmService ? alarmManager
            : name == Context.LocationService ? new Android.Locations.LocationManager()
            : (object)null;

        internal static void Arm(long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            Alarms.RemoveAll(alarm => alarm.Operation.Equals(operation));
            Alarms.Add(new Alarm(triggerAtMillis, intervalMillis, operation));
        }

        /// <summary>
        /// Delivers each alarm due by <paramref name="until"/>, in time order, to a new instance
        /// of its receiver; a repeating one is armed again by its interval.
        /// </summary>
        public static void FireAlarms(DateTime until)
        {
            // Alarms go off only when a run calls this, never as the clock passes as on Android,
            // and their receivers run at once on the calling thread; during each delivery Now
            // reads the alarm's due time rather than the real time.
            long limit = new DateTimeOffset(until).ToUnixTimeMilliseconds();
            try
            {
                while (true)
                {
                    var alarm = Alarms.Where(a => a.TriggerAtMillis <= limit).OrderBy(a => a.TriggerAtMillis).FirstOrDefault();
                    if (alarm == null)
                        break;
                    alarmTime = alarm.At;
                    if (alarm.IntervalMillis > 0)
                        alarm.TriggerAtMillis += alarm.IntervalMillis;
                    else
                        Alarms.Remove(alarm);
                    var receiver = (BroadcastReceiver)Activator.CreateInstance(alarm.Receiver, true);
                    receiver.OnReceive(App, alarm.Operation.Intent);
                }
            }
            finally
            {
                alarmTime = null;
            }
        }

        internal static void Notify(Notification notification)
        {
            Notifications[notification.Id] = notification;
            NotificationLog.Add(notification);
        }

        internal static void RequestPermissions(Activity activity, int requestCode, string[] permissions)
        {
            // No dialog is shown: the same answer, set by GrantPermissions, goes back at once and
            // synchronously for every permission asked, where Android lets the person grant or
            // deny each one and reports the result later.
            var answer = GrantPermissions ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
            activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => answer).ToArray());
        }

        /// <summary>
        /// Makes the registered renderer of each element, now and as elements join; a list's rows
        /// get their cell renderers.
        /// </summary>
        internal static void Render(Xamarin.Forms.Application application)
        {
            application.DescendantAdded += (sender, e) => Render(e.Element);
            foreach (var element in application.Descendants().ToArray())
                Render(element);
            loaded = application;
        }

        static void Render(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            var rendererType = Registrar.Registered.GetHandlerType(element.GetType());
            if (element is VisualElement target && rendererType != null && typeof(IVisualElementRenderer).IsAssignableFrom(rendererType) && !Renderers.ContainsKey(element))
            {
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, Forms.Context);
                Renderers[element] = renderer;
                renderer.SetElement(target);
            }
            if (element is ListView list)
                RenderRows(list);
        }

        static void RenderRows(ListView list)
        {
            object selected = list.SelectedItem;
            list.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == ListView.ItemsSourceProperty.PropertyName)
                    RenderCells(list);
            };
            list.ItemSelected += (sender, e) =>
            {
                var previous = selected;
                selected = e.SelectedItem;
                foreach (var item in new[] { previous, selected })
                {
                    var cell = list.TemplatedItems.FirstOrDefault(c => item != null && Equals(c.BindingContext, item));
                    if (cell != null && Renderers.TryGetValue(cell, out var renderer))
                        ((CellRenderer)renderer).SendCellPropertyChanged("IsSelected");
                }
            };
            RenderCells(list);
        }

        static void RenderCells(ListView list)
        {
            foreach (var cell in list.TemplatedItems.ToArray())
            {
                var rendererType = Registrar.Registered.GetHandlerType(cell.GetType());
                if (rendererType == null || !typeof(CellRenderer).IsAssignableFrom(rendererType) || Renderers.ContainsKey(cell))
                    continue;
                var renderer = (CellRenderer)Activator.CreateInstance(rendererType);
                Renderers[cell] = renderer;
                CellViews[cell] = renderer.GetCell(cell, null, null, Forms.Context);
            }
        }
    }
}
