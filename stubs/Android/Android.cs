// Stand-in for Android itself (Mono.Android): the types and members the app names. Activities,
// receivers and services are run by StandIn.Phone; what a person would see is recorded there.
using System;
using System.Collections.Generic;
using StandIn;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public class PersistableBundle
    {
    }

    public interface IBinder
    {
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string AlarmService = "alarm";
        public const string LocationService = "location";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual void StartActivity(Intent intent) => Phone.StartActivity(intent);

        public virtual object GetSystemService(string name) => Phone.GetSystemService(name);

        /// <summary>
        /// Stops nothing and always answers false, while Android stops the named service and
        /// returns true if it was running.
        /// </summary>
        public virtual bool StopService(Intent name) => false;
    }

    public class ContextWrapper : Context
    {
    }

    public class Intent
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Type Component { get; }
        public string Action { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Application : ContextWrapper
    {
        internal readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();

        public static Context Context { get; internal set; }

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => Callbacks.Remove(callback);

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : ContextWrapper
    {
        public Application Application { get; internal set; }
        public Intent Intent { get; internal set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);

        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728, CancelCurrent = 268435456 }

    /// <summary>A broadcast to send later; two are the same when their request code and target are.</summary>
    public sealed class PendingIntent
    {
        PendingIntent(int requestCode, Intent intent)
        {
            RequestCode = requestCode;
            Intent = intent;
        }

        public int RequestCode { get; }
        public Intent Intent { get; }

        /// <summary>
        /// Context and flags are ignored, and each call gives a new object holding this intent;
        /// Android hands back the matching existing PendingIntent, and UpdateCurrent replaces its
        /// extras.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent);

        /// <summary>
        /// Action and extras are not compared, so two intents for the same component with different
        /// actions match here; Android's comparison also takes in the action.
        /// </summary>
        public override bool Equals(object obj) => obj is PendingIntent other && other.RequestCode == RequestCode && other.Intent.Component == Intent.Component;

        public override int GetHashCode() => RequestCode ^ (Intent.Component?.GetHashCode() ?? 0);
    }

    public sealed class AlarmManager
    {
        public const long IntervalHalfHour = 1800000;

        public const long IntervalDay = 86400000;

        /// <summary>
        /// The alarm type is ignored; only the time and operation go to Phone.Arm, with an interval
        /// of 0.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Phone.Arm(triggerAtMillis, 0, operation);

        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Phone.Arm(triggerAtMillis, intervalMillis, operation);

        public void Cancel(PendingIntent operation) => Phone.Alarms.RemoveAll(alarm => alarm.Operation.Equals(operation));
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color)
        {
            Color = color;
        }

        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Views
{
    using Android.Graphics.Drawables;

    public class View
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }
        public Drawable Background { get; set; }

        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);

        public void SetBackground(Drawable background) => Background = background;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Android.Content.Context context) : base(context)
        {
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Context and duration are ignored.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Phone.Toasts.Add(text);
    }
}

namespace Android.Locations
{
    public class LocationManager
    {
        public const string GpsProvider = "gps";

        /// <summary>
        /// Answers alike for every provider, true whenever Phone.Position is set; Android reports
        /// whether the named provider is switched on.
        /// </summary>
        public bool IsProviderEnabled(string provider) => Phone.Position != null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>
        /// Always false, so times take the 12-hour form; Android returns the user's own setting.
        /// </summary>
        public static bool Is24HourFormat(Android.Content.Context context) => false;
    }
}

namespace Android.Icu.Util
{
    public enum CalendarField { DayOfYear = 6, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

    /// <summary>A calendar on the phone's clock (Phone.Now) and zone, starting at now.</summary>
    public abstract class Calendar
    {
        DateTime value = Phone.Now;

        public long TimeInMillis => new DateTimeOffset(value).ToUnixTimeMilliseconds();

        public void Set(CalendarField field, int amount)
        {
            var date = value.Date;
            int hour = value.Hour, minute = value.Minute, second = value.Second, millisecond = value.Millisecond;
            // DayOfYear, or any field other than these four, leaves the date unchanged, while
            // Android's set would move it.
            switch (field)
            {
                case CalendarField.HourOfDay: hour = amount; break;
                case CalendarField.Minute: minute = amount; break;
                case CalendarField.Second: second = amount; break;
                case CalendarField.Millisecond: millisecond = amount; break;
            }
            value = date.AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(millisecond);
        }

        /// <summary>Moves the calendar on; days keep the clock time, as Android's do.</summary>
        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.DayOfYear: value = value.AddDays(amount); break;
                case CalendarField.HourOfDay: value = value.AddHours(amount); break;
                case CalendarField.Minute: value = value.AddMinutes(amount); break;
                case CalendarField.Second: value = value.AddSeconds(amount); break;
                case CalendarField.Millisecond: value = value.AddMilliseconds(amount); break;
            }
        }
    }

    public class GregorianCalendar : Calendar
    {
    }
}

namespace Java.Util
{
    public enum CalendarField { DayOfYear = 6, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

    /// <summary>Java's calendar: the same date arithmetic as Android.Icu.Util's.</summary>
    public abstract class Calendar
    {
        readonly Android.Icu.Util.Calendar calendar = new Android.Icu.Util.GregorianCalendar();

        public long TimeInMillis => calendar.TimeInMillis;

        public void Set(CalendarField field, int amount) => calendar.Set((Android.Icu.Util.CalendarField)field, amount);

        public void Add(CalendarField field, int amount) => calendar.Add((Android.Icu.Util.CalendarField)field, amount);
    }

    public class GregorianCalendar : Calendar
    {
    }
}
