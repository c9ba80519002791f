using SQLite;

namespace GarteVia.Models
{
    /// <summary>
    /// The launch count behind the "do you like" prompt, and the user's choice never to see it.
    /// </summary>
    public static class ApplikeModel
    {
        public class Applike
        {
            [PrimaryKey]
            public int Id { get; set; }
            public int LikeCount { get; set; }
            public bool IsNeverShow { get; set; }
        }

        public static Applike Get()
        {
            Applike applike = Global.SQLiteConnection.Find<Applike>(1);
            if (applike == null)
            {
                applike = new Applike { Id = 1 };
                Global.SQLiteConnection.Insert(applike);
            }
            return applike;
        }

        public static void Update(Applike applike)
        {
            Global.SQLiteConnection.Update(applike);
        }
    }
}
