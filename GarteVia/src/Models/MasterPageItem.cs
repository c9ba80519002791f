namespace GarteVia.Models
{
    /// <summary>
    /// A row of the drawer menu.
    /// </summary>
    public class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
