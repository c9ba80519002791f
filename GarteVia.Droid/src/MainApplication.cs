/*
 * Application class that registers itself for activity lifecycle callbacks. This keeps the
 * current-activity plugin pointed at the activity most recently created, started or resumed.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Plugin.CurrentActivity;

namespace GarteVia.Droid
{
    //You can specify additional application information in this attribute
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// The runtime calls this handle-based constructor when Android creates the application
        /// object.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
          : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Registration in OnCreate comes before the first activity, so that activity's
            // creation is already reported.
            RegisterActivityLifecycleCallbacks(this);
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        /// <summary>
        /// Destroyed, paused, stopped and save-state events leave the stored activity unchanged.
        /// </summary>
        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
