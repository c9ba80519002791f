namespace GarteVia.Models
{
    /// <summary>
    /// The saved place, a row of userdata.
    /// </summary>
    public class UserExist
    {
        public int id { get; set; }
        public double longitude { get; set; }
        public double latitude { get; set; }
        public string timezone { get; set; }
        public string city { get; set; }
    }
}
