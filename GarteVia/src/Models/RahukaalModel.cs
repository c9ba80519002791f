namespace GarteVia.Models
{
    /// <summary>
    /// A day's Rahukaal as the calculator gives it, e.g. "8:23 AM" and "9:41 AM".
    /// </summary>
    public class RahukaalModel
    {
        public string RahuStartTime { get; set; }
        public string RahuEndTime { get; set; }
    }
}
