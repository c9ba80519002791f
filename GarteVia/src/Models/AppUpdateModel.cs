/*
 * Keeps a single AppUpdate row, with Id 1, in Global.SQLiteConnection: Get finds it or inserts an
 * empty one on first use, and Update saves the caller's changes to it; the table itself is created
 * by Global.UpgradeDB.
 */
using SQLite;

namespace GarteVia.Models
{
    /// <summary>
    /// The day ("dd/MM/yyyy") the store was last asked for a newer version.
    /// </summary>
    public static class AppUpdateModel
    {
        public class AppUpdate
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string ShowDate { get; set; }
        }

        public static AppUpdate Get()
        {
            AppUpdate appUpdate = Global.SQLiteConnection.Find<AppUpdate>(1);
            if (appUpdate == null)
            {
                // A fresh row has a null ShowDate.
                appUpdate = new AppUpdate { Id = 1 };
                Global.SQLiteConnection.Insert(appUpdate);
            }
            return appUpdate;
        }

        public static void Update(AppUpdate appUpdate)
        {
            Global.SQLiteConnection.Update(appUpdate);
        }
    }
}
