// Stand-in for Plugin.CurrentActivity (not served): the activity in front, as the app keeps it.
namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
        void Init(Android.App.Activity activity, Android.OS.Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        class CurrentActivityImplementation : ICurrentActivity
        {
            public Android.App.Activity Activity { get; set; }

            public void Init(Android.App.Activity activity, Android.OS.Bundle bundle) => Activity = activity;
        }
    }
}
