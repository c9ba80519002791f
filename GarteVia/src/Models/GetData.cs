namespace GarteVia.Models
{
    public class GetData
    {
        /// <summary>
        /// A row of astrocountry.
        /// </summary>
        public class CountryList
        {
            public string name { get; set; }
        }
    }
}
