namespace Models
{
    /// <summary>A phrase searched for in the shop, and how often.</summary>
    public class SearchPhrase
    {
        public string Phrase { get; set; }
        public int SearchCount { get; set; }
    }
}
