/*
 * Implements ISQLite for Android over a sqlite-net connection, registered through the
 * Xamarin.Forms dependency attribute. GetConnectionWithCreateDatabase copies the packaged database
 * file into the app's personal folder on first use and opens it. The other query methods use that
 * connection, so it has to be called first. Results are written into or read from Global.rahukaal:
 * the saved location comes from userdata and the alarm switch from rahuchecked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Android.Widget;
using GarteVia.Models;
using SQLite;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(GarteVia.Droid.ISQLite_Android))]

namespace GarteVia.Droid
{
    public class ISQLite_Android : ISQLite
    {
        /// <summary>
        /// Shared by all instances and overwritten by each method that assigns it, so it holds the
        /// SQL of the last such call; SaveUser, IsUserexist and Deletedata declare their own local
        /// instead.
        /// </summary>
        public static string Query;
        string fileName = "rahukaaldatabase";

        SQLiteConnection con;
        string copyToLocationPath;
        long _backPressedTime;
        public static string chogadiacolor;
        string countryname;

        public SQLiteConnection GetConnectionWithCreateDatabase()
        {
            // The copy runs on the thread pool and is waited for, so the connection opens a
            // complete file without blocking on the calling thread's context.
            Task.Run(connectionAsync).Wait();
            con = new SQLiteConnection(copyToLocationPath);

            return con;
        }

        /// <summary>
        /// With several matches the last row's name wins; with none, the method returns the value
        /// from the previous call, or null, because countryname is a field.
        /// </summary>
        public string GetCountryName(int countryid)
        {
            Query = "SELECT  name FROM astrocountry Where id=?";

            List<Models.GetData.CountryList> result = con.Query<Models.GetData.CountryList>(Query, countryid);
            foreach (var country in result)
            {
                countryname = country.name;
            }

            return countryname;
        }

        

        /// <summary>
        /// The copy only happens when no local file exists, so a database already on the device
        /// keeps its saved rows rather than being replaced by the packaged one.
        /// </summary>
        public async Task connectionAsync()
        {
            copyToLocationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
           using Stream stream =  await FileSystem.OpenAppPackageFileAsync(fileName);
            if (!System.IO.File.Exists(copyToLocationPath))
            {
                using (var assetStream = await FileSystem.OpenAppPackageFileAsync(fileName))
                using (var fileStream = new FileStream(copyToLocationPath, FileMode.Create, FileAccess.Write))
                    await assetStream.CopyToAsync(fileStream);
            }
        }

        /// <summary>
        /// Exits only on a second call within two seconds. A call at 10,000 ms after a stored 0
        /// shows the toast and stores 10,000; a call at 11,500 sees 12,000 &gt; 11,500 and kills
        /// the process.
        /// </summary>
        public void CloseAppWithToast()
        {
            if (_backPressedTime + 2 * 1000 > DateTimeOffset.Now.ToUnixTimeMilliseconds())
            {
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                Toast.MakeText(Xamarin.Forms.Forms.Context, "Press back again to exit", ToastLength.Short).Show();
            }

            _backPressedTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        }

      

      

        public void setchogadiaalarm(string value, bool ischecked)
        {
            Query = " UPDATE rahuchecked SET ischecked =?  WHERE ID=1";
            con.Execute(Query, ischecked);
        }
        public List<GetDirection> GetDirectionById(int Id)
        {
            Query = "SELECT id, name,longitude,latitude,latDir,longDir,gmtdiff FROM astrocity WHERE  id =?";
            return con.Query<GetDirection>(Query, Id);

        }

        /// <summary>
        /// The term is wrapped in % on both sides, so pur matches any city name containing it; % or
        /// _ inside the term also act as wildcards.
        /// </summary>
        public List<GetDirection> FindDirection(string str)
        {
            Query = "SELECT id, CountryID, name,longitude,latitude,latDir,longDir,gmtdiff FROM astrocity WHERE  name Like ?";
            return con.Query<GetDirection>(Query, "%" + str + "%");

        }

        /// <summary>
        /// If no row has ID 1, the switch is left off.
        /// </summary>
        public void checkchogadiaalarm()
        {
            Query = "SELECT ischecked FROM rahuchecked WHERE ID =1";
            List<checkalarm> result = con.Query<checkalarm>(Query);
            if (result.Count > 0)
            {
                Global.rahukaal.rahuchecked = result[0].ischecked;
            }
            else
            {
                Global.rahukaal.rahuchecked = false;
            }
        }

        /// <summary>
        /// Inserts the chosen place as row id 1; a second insert with the same id fails if id is a
        /// key.
        /// </summary>
        public int SaveUser()
        {
                string Query = "INSERT INTO userdata (id,longitude,latitude,timezone,city) " +
                "VALUES(?,?,?,?,?);";
                return con.Execute(Query, 1, Global.rahukaal.Logitude, Global.rahukaal.Latitude, Global.rahukaal.Timezone, Global.rahukaal.city);
            }


        /// <summary>
        /// If userdata holds several rows, each is copied in turn, so Global ends with the last
        /// row's values.
        /// </summary>
        public bool IsUserexist()
        {

           string Query = "SELECT id, longitude, latitude,timezone,city FROM userdata";

            try
            {
                List<UserExist> result = con.Query<UserExist>(Query);
                if (result.Count > 0)
                {
                    foreach (UserExist user in result)
                    {
                        Global.rahukaal.Timezone = user.timezone;
                        Global.rahukaal.Logitude = user.longitude;
                        Global.rahukaal.Latitude = user.latitude;
                        Global.rahukaal.city = user.city;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Deletes every row whose longitude equals the current global value and returns how many
        /// rows went.
        /// </summary>
        public int Deletedata()
        {
          string  Query = "DELETE  FROM userdata  WHERE longitude =?";
          return con.Execute(Query, Global.rahukaal.Logitude);
        }

      

    }
}
