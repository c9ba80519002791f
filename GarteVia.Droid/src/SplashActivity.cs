/*
 * Launcher splash screen that hands over to MainActivity once it resumes. On creation it
 * initializes the current-activity plugin, and it forwards permission results to the permissions
 * plugin. NoHistory keeps the splash out of the back stack, so going back from MainActivity does
 * not return here.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;


namespace GarteVia.Droid
{
    [Activity(Label = "GarteVia", Icon = "@drawable/ic_launcher", Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        public string[] PermissionsLocation
        {
            set;get;
        }
        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {

            base.OnCreate(savedInstanceState, persistentState);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);
        }
        protected override async void OnResume()
        {
            base.OnResume();
            
            
           
            // MainActivity is launched from a thread-pool task that is started explicitly. Nothing
            // awaits it, so OnResume returns at once.
            Task startupWork = new Task(() => { SimulateStartup(); });

            startupWork.Start();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }
        void SimulateStartup()
        {
          
             var intent = new Intent(Application.Context, typeof(MainActivity));
             StartActivity(intent);
                      
           
            
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {

            // The plugin sees the results before the base activity handles them.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        }
    }
    
}
