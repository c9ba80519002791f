namespace GarteVia.Models
{
    /// <summary>
    /// The stored notification choice, a row of rahuchecked.
    /// </summary>
    public class checkalarm
    {
        public bool ischecked { get; set; }
    }
}
