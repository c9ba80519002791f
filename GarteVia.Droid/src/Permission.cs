/*
 * Empty activity that only runs the base Activity creation, with no layout of its own.
 */
using Android.App;
using Android.OS;
namespace GarteVia.Droid
{
    [Activity(Label ="Permission")]
    public class Permission : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
