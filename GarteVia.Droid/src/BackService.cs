/*
 * Android service that, once started, shows a notification and then shows another every two
 * seconds from a thread-pool timer, all under the same id 101.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Plugin.LocalNotifications;
namespace GarteVia.Droid
{
    [Service]
    public class BackService : Service
    {
        private System.Threading.Timer _check_timer_Data;

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public void DebugMyMessage()
        {
           
            // A due time of 0 fires the first callback at once, and the field keeps the timer
            // referenced.
            _check_timer_Data = new System.Threading.Timer((o) =>
            {
                CrossLocalNotifications.Current.Show("SS", "Hello World", 101);
            },
                null,
                0,
                2000);
        }


        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            CrossLocalNotifications.Current.Show("SS", "Success", 101);
            DebugMyMessage();
            // Sticky asks Android to recreate the service if its process is killed.
            return StartCommandResult.Sticky;
        }

        public override bool StopService(Intent name)
        {
            
            return base.StopService(name);
        }
    }
}
