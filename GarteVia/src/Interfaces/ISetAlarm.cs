/*
 * An interface with one method, SetAlarmActivity, which takes no arguments and returns nothing.
 */
namespace GarteVia.Interfaces
{
    public interface ISetAlarm
    {
        void SetAlarmActivity();
    }
}
