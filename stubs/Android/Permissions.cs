// Stand-in for Plugin.Permissions (not served): a request goes to the activity in front, the
// phone answers it (StandIn.Phone.GrantPermissions) through that activity's
// OnRequestPermissionsResult, which hands it back here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using Plugin.Permissions.Abstractions;
using StandIn;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown = 0, Camera = 2, Location = 5, Storage = 14 }

    public enum PermissionStatus { Denied = 0, Disabled = 1, Granted = 2, Restricted = 3, Unknown = 4 }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static PermissionsImplementation Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation
    {
        const int RequestCode = 25;
        TaskCompletionSource<Dictionary<Permission, PermissionStatus>> pending;
        Permission[] requested;

        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var activity = CrossCurrentActivity.Current.Activity ?? throw new InvalidOperationException("No activity to ask the permission from.");
            pending = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
            requested = permissions;
            var task = pending.Task;
            // Names come from the enum name, such as android.permission.Camera, not the upper-case
            // Android manifest names that the real plugin uses.
            Phone.RequestPermissions(activity, RequestCode, permissions.Select(p => "android.permission." + p).ToArray());
            return task;
        }

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode != RequestCode || pending == null)
                return;
            var granted = grantResults.Length > 0 && grantResults.All(r => r == Android.Content.PM.Permission.Granted);
            var done = pending;
            pending = null;
            // Every permission asked gets one shared status, unlike the real plugin, which reports
            // each permission separately.
            done.SetResult(requested.ToDictionary(p => p, p => granted ? PermissionStatus.Granted : PermissionStatus.Denied));
        }
    }
}
