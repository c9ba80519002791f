namespace GarteVia.Models
{
    /// <summary>
    /// A row of astrocity: CountryID holds the country's id as text, or its name once looked up.
    /// </summary>
    public class GetDirection
    {
        public int id { get; set; }
        public string CountryID { get; set; }
        public string name { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
        public string latDir { get; set; }
        public string longDir { get; set; }
        public string gmtdiff { get; set; }
    }
}
