/*
 * An interface with one method, OpenAppSettings, which takes nothing and returns nothing.
 */
namespace GarteVia
{
    public interface ISettingsHelper
    {
        void OpenAppSettings();
    }
}
