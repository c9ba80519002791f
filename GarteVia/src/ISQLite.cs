/*
 * A contract that groups SQLite connection access, direction lookups, user checks and saving,
 * country names, an alarm setting and closing the app with a toast.
 */
using SQLite;
using System.Collections.Generic;
using GarteVia.Models;

namespace GarteVia
{
    public interface ISQLite
    {
        SQLiteConnection GetConnectionWithCreateDatabase();
        List<GetDirection> FindDirection(string str);
        List<GetDirection> GetDirectionById(int Id);
        int Deletedata();
        bool IsUserexist();
        void CloseAppWithToast();
        int SaveUser();
        string GetCountryName(int id);
        void setchogadiaalarm(string value, bool ischecked);
        void checkchogadiaalarm();
    }
}
