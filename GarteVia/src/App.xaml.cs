/*
 * Opens the SQLite connection into the shared Global, upgrades the schema if needed and updates
 * two stored rows before the UI is built. It bumps a like counter unless its never-show flag is
 * set. Once per calendar day it stores the date and asks Global for the store's app version. The
 * UI is a SideBar page.
 */
using System;
using System.Threading.Tasks;
using GarteVia.Models;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // CheckDbVersion contains no await, so it runs to completion before MainPage is
            // assigned.
            CheckDbVersion();
            MainPage = new SideBar();
        }        

        public async Task CheckDbVersion()
        {
            // The connection is assigned before the upgrade and row updates that follow it.
            Global.SQLiteConnection = DependencyService.Get<ISQLite>().GetConnectionWithCreateDatabase();
            UpgradeDB();
            UpdateLikeAndUpdateTable();
        }

        private void UpgradeDB()
        {
            double databaseVersion = Global.GetDatabaseVersion();
            // A stored version of 9.5 triggers the upgrade; 10 or higher skips it.
            if (databaseVersion < 10)
            {
                Global.UpgradeDB();
            }
        }

        private void UpdateLikeAndUpdateTable()
        {
            Models.ApplikeModel.Applike applike = Models.ApplikeModel.Get();
            // Once IsNeverShow is true, LikeCount stops growing.
            if (!applike.IsNeverShow)
            {
                applike.LikeCount = applike.LikeCount + 1;
                Models.ApplikeModel.Update(applike);
            }

            AppUpdateModel.AppUpdate appUpdate = AppUpdateModel.Get();
            string date = System.DateTime.Now.ToString("dd/MM/yyyy");
            // ShowDate is compared as a day-level string, so this branch runs at most once per
            // day, and the date is saved before the version lookup.
            if (appUpdate.ShowDate != date)
            {
                appUpdate.ShowDate = date;
                AppUpdateModel.Update(appUpdate);
                Global.GetAndroidStoreAppVersion();
            }
        }
        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Shown on every resume, using the Android toast API directly.
            Android.Widget.Toast.MakeText(Android.App.Application.Context, "Welcome back to GarteVia", Android.Widget.ToastLength.Long).Show();
        }
    }
}
