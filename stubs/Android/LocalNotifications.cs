// Stand-in for Plugin.LocalNotifications (not served): notifications by id on the phone's shade
// (StandIn.Phone.Notifications); showing an id again replaces it, Cancel removes it.
using StandIn;

namespace Plugin.LocalNotifications
{
    public interface ILocalNotifications
    {
        void Show(string title, string body, int id = 0);
        void Cancel(int id);
    }

    public static class CrossLocalNotifications
    {
        public static ILocalNotifications Current { get; } = new LocalNotificationsImplementation();
    }

    public class LocalNotificationsImplementation : ILocalNotifications
    {
        public static int NotificationIconId { get; set; }

        public void Show(string title, string body, int id = 0) => Phone.Notify(new Notification(id, title, body, NotificationIconId, Phone.Now));

        public void Cancel(int id) => Phone.Notifications.Remove(id);
    }
}
